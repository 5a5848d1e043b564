// Stand-in for the maker's DataLibrary video information: the frame table of one movie file,
// its format version and, for a cut movie, the overlay flags.
using System.Collections.Generic;
using System.Linq;

namespace DataLibrary.Pictures.Types
{
    /// <summary>
    /// 映像情報
    /// </summary>
    public class VideoInfo
    {
        /// <summary>
        /// Frames by camera channel, each keyed by its position in the chapter (ms).
        /// </summary>
        private readonly Dictionary<int, SortedDictionary<int, VideoFrame>> cameraFrames = new Dictionary<int, SortedDictionary<int, VideoFrame>>();

        internal VideoInfo(string fileVersion, RecType recMode)
        {
            FileVersion = fileVersion;
            RecMode = recMode;
        }

        /// <summary>
        /// Format version of the file, e.g. "0718".
        /// </summary>
        public string FileVersion { get; private set; }

        /// <summary>
        /// Type the file was read as.
        /// </summary>
        public RecType RecMode { get; private set; }

        /// <summary>
        /// The file was written by the cut.
        /// </summary>
        public bool IsCutVideo { get; internal set; }

        /// <summary>
        /// Cut movie: date and time are burned in.
        /// </summary>
        public bool IsDatetime { get; internal set; }

        /// <summary>
        /// Cut movie: speed is burned in.
        /// </summary>
        public bool IsSpeed { get; internal set; }

        /// <summary>
        /// Cut movie: acceleration is burned in.
        /// </summary>
        public bool IsAcceleration { get; internal set; }

        /// <summary>
        /// Cut movie: position is burned in.
        /// </summary>
        public bool IsPoint { get; internal set; }

        /// <summary>
        /// Frames of a camera channel by position (ms), in order; empty when it has none.
        /// </summary>
        public SortedDictionary<int, VideoFrame> GetCameraFrames(int camera)
        {
            SortedDictionary<int, VideoFrame> frames;
            if (!cameraFrames.TryGetValue(camera, out frames))
            {
                frames = new SortedDictionary<int, VideoFrame>();
            }
            return frames;
        }

        /// <summary>
        /// The frame of a camera channel at a position (ms): with <paramref name="isBefore"/> the
        /// last frame at or before it (else the first frame), otherwise the first frame at or
        /// after it (else the last frame); null when the channel has no frames.
        /// </summary>
        public VideoFrame GetCameraFrames(int camera, int frameTimeSpan, bool isBefore)
        {
            SortedDictionary<int, VideoFrame> frames = GetCameraFrames(camera);
            KeyValuePair<int, VideoFrame> found;
            if (isBefore)
            {
                found = frames.LastOrDefault(pair => pair.Key <= frameTimeSpan);
                if (found.Value == null)
                {
                    found = frames.FirstOrDefault();
                }
            }
            else
            {
                found = frames.FirstOrDefault(pair => pair.Key >= frameTimeSpan);
                if (found.Value == null)
                {
                    found = frames.LastOrDefault();
                }
            }
            return found.Value;
        }

        /// <summary>
        /// Camera channels present, in order.
        /// </summary>
        internal IEnumerable<int> Cameras
        {
            get { return cameraFrames.Keys.OrderBy(camera => camera); }
        }

        internal void AddFrame(int camera, int key, VideoFrame frame)
        {
            if (!cameraFrames.ContainsKey(camera))
            {
                cameraFrames.Add(camera, new SortedDictionary<int, VideoFrame>());
            }
            cameraFrames[camera][key] = frame;
        }

        /// <summary>
        /// Movie position (ms) of a chapter position on a camera channel, counted from the frame
        /// at or before it (the first frame if none).
        /// </summary>
        internal long GetMovieTimeStamp(int camera, int key)
        {
            SortedDictionary<int, VideoFrame> frames = GetCameraFrames(camera);
            KeyValuePair<int, VideoFrame> found = frames.LastOrDefault(pair => pair.Key <= key);
            if (found.Value == null)
            {
                found = frames.First();
            }
            return found.Value.MovieTimeStamp + (key - found.Key);
        }
    }
}
