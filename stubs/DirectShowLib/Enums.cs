// Stands in for the DirectShowLib enums (the managed DirectShow wrapper) that the player uses.
using System;

namespace DirectShowLib
{
    /// <summary>
    /// State of a filter graph.
    /// </summary>
    public enum FilterState
    {
        Stopped = 0,
        Paused = 1,
        Running = 2
    }

    /// <summary>
    /// Graph event codes.
    /// </summary>
    public enum EventCode
    {
        Complete = 0x01
    }

    /// <summary>
    /// How a position given to IMediaSeeking.SetPositions is read.
    /// </summary>
    [Flags]
    public enum AMSeekingSeekingFlags
    {
        NoPositioning = 0x00,
        AbsolutePositioning = 0x01
    }
}
