// Stand-in for the web map control's marker-click event data.
using System;

namespace WebMapControl
{
    /// <summary>
    /// Data of a click on a marker: its kind and the indexes it was added with.
    /// </summary>
    public class MapEventArgs : EventArgs
    {
        public MapEventArgs(MarkerType marker, int tripIndex, int chapterIndex, int eventIndex)
        {
            this.Marker = marker;
            this.TripIndex = tripIndex;
            this.ChapterIndex = chapterIndex;
            this.EventIndex = eventIndex;
        }

        public MarkerType Marker { get; private set; }

        public int TripIndex { get; private set; }

        public int ChapterIndex { get; private set; }

        public int EventIndex { get; private set; }
    }
}
