// Stand-in for the maker's DataLibrary cut information: the chapters a cut movie is made of,
// the part of each that is kept, and the overlay flags.
using System.Collections.Generic;

namespace DataLibrary.Pictures.Types
{
    /// <summary>
    /// 切り取り基本情報
    /// </summary>
    public class CutVideoKihonInfo
    {
        /// <summary>
        /// One source chapter of the cut.
        /// </summary>
        internal class Part
        {
            internal VideoInfo Video;

            /// <summary>
            /// First kept position in the chapter (ms).
            /// </summary>
            internal int StartIndex;

            /// <summary>
            /// Last kept position in the chapter (ms).
            /// </summary>
            internal int EndIndex;

            /// <summary>
            /// Length of the chapter's movie (ms).
            /// </summary>
            internal int OriginalFramesTimeSpan;
        }

        internal readonly List<Part> Parts = new List<Part>();

        /// <param name="video">first chapter</param>
        /// <param name="startIndex">start of the cut in the first chapter (ms)</param>
        /// <param name="endIndex">end of the cut in the first chapter (ms)</param>
        /// <param name="originalFramesTimeSpan">length of the first chapter's movie (ms)</param>
        public CutVideoKihonInfo(VideoInfo video, int startIndex, int endIndex, int originalFramesTimeSpan,
            bool isDatetime, bool isSpeed, bool isAcceleration, bool isPoint)
        {
            IsDatetime = isDatetime;
            IsSpeed = isSpeed;
            IsAcceleration = isAcceleration;
            IsPoint = isPoint;
            Parts.Add(new Part { Video = video, StartIndex = startIndex, EndIndex = endIndex, OriginalFramesTimeSpan = originalFramesTimeSpan });
        }

        internal bool IsDatetime { get; private set; }

        internal bool IsSpeed { get; private set; }

        internal bool IsAcceleration { get; private set; }

        internal bool IsPoint { get; private set; }

        /// <summary>
        /// Adds the next chapter, kept from its start to <paramref name="endIndex"/> (ms).
        /// </summary>
        public void Add(VideoInfo video, int endIndex, int originalFramesTimeSpan)
        {
            Parts.Add(new Part { Video = video, StartIndex = 0, EndIndex = endIndex, OriginalFramesTimeSpan = originalFramesTimeSpan });
        }
    }
}
