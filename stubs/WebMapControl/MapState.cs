// Stand-in for the web map control's page state (the real control loads a map page in a browser).
namespace WebMapControl
{
    /// <summary>
    /// State of the map page.
    /// </summary>
    public enum MapState
    {
        /// <summary>Not loaded yet; Reload loads it.</summary>
        NotLoad,
        /// <summary>Loading; Reload starts it again.</summary>
        Wait,
        /// <summary>Loaded and drawing.</summary>
        Complete
    }
}
