// Stand-in for the maker's DataLibrary map icon id: the heading of the car at a frame.
namespace DataLibrary.Pictures.Types
{
    /// <summary>
    /// 地図アイコン (the car's heading in eight steps; ICON_NONE when unknown)
    /// </summary>
    public enum IconId
    {
        ICON_NONE = 0,
        ICON_N = 1,
        ICON_NE = 2,
        ICON_E = 3,
        ICON_SE = 4,
        ICON_S = 5,
        ICON_SW = 6,
        ICON_W = 7,
        ICON_NW = 8,
    }
}
