// Stand-in for the web map control's constants (the real control is a browser-hosted map page).
namespace WebMapControl
{
    /// <summary>
    /// Constants of the map.
    /// </summary>
    public static class MapConst
    {
        /// <summary>
        /// Zoom level used when none is stored (the settings keep it as a string).
        /// </summary>
        public static readonly string DEFAULT_ZOOM = "15";
    }
}
