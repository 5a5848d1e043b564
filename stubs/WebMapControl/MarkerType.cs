// Stand-in for the web map control's marker kinds.
namespace WebMapControl
{
    /// <summary>
    /// Kind of a marker on the map: the start of a chapter, a shock event or a parking event.
    /// </summary>
    public enum MarkerType
    {
        CHAPTER_TIME,
        EVENT_TIME,
        SURVEILLANCE_TIME,
        Chapter = CHAPTER_TIME,
        Event = EVENT_TIME,
        Surveillance = SURVEILLANCE_TIME
    }
}
