// Stand-in for the maker's DataLibrary picture data: reads a movie file's length from its MP4
// boxes and its frame table from the top-level "udat" box (see README.md).
using System;
using System.IO;
using System.Linq;
using System.Text;
using DataLibrary.Util;

namespace DataLibrary.Pictures.Types
{
    /// <summary>
    /// 画像データ
    /// </summary>
    public class PictureData
    {
        /// <summary>
        /// Tag of a udat box that holds the frame records of a recorded chapter.
        /// </summary>
        internal const string TagFrames = "FRMS";

        /// <summary>
        /// Tag of a udat box written by the cut.
        /// </summary>
        internal const string TagCut = "CUTV";

        /// <summary>
        /// Size of the file-info record at the start of the udat box.
        /// </summary>
        private const int FileInfoSize = 8;

        /// <param name="path">MP4 file</param>
        /// <param name="recType">type to read the file as</param>
        /// <param name="fileInfoData">the program's 8-byte file-info record; the file's record
        /// must have the same group code</param>
        public PictureData(string path, RecType recType, byte[] fileInfoData)
        {
            if (!File.Exists(path))
            {
                // A chapter whose movie is missing has no frames and no length.
                Video = new VideoInfo(null, recType);
                StartTime = DateTime.MinValue;
                return;
            }
            byte[] udat = null;
            long movieLength = -1;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                long position = 0;
                while (position + 8 <= fs.Length)
                {
                    byte[] header = ReadBytes(fs, position, 16);
                    long size = DataUtility.toUInt32(header, 0);
                    string type = Encoding.ASCII.GetString(header, 4, 4);
                    int headerSize = 8;
                    if (size == 1)
                    {
                        size = ((long)DataUtility.toUInt32(header, 8) << 32) | DataUtility.toUInt32(header, 12);
                        headerSize = 16;
                    }
                    else if (size == 0)
                    {
                        size = fs.Length - position;
                    }
                    if (size < headerSize)
                    {
                        throw new InvalidDataException("Broken box in " + path);
                    }
                    if (type == "moov")
                    {
                        movieLength = ReadMovieLength(ReadBytes(fs, position + headerSize, (int)(size - headerSize)));
                    }
                    else if (type == "udat")
                    {
                        udat = ReadBytes(fs, position + headerSize, (int)(size - headerSize));
                    }
                    position += size;
                }
            }
            if (movieLength < 0)
            {
                throw new InvalidDataException("No moov/mvhd box in " + path);
            }
            if (udat == null || udat.Length < FileInfoSize + 4)
            {
                throw new InvalidDataException("No udat box in " + path);
            }
            if (udat[0] != fileInfoData[0] || udat[1] != fileInfoData[1])
            {
                throw new InvalidDataException("No file-info record in the udat box of " + path);
            }

            GetFrameTimeSpan = (int)movieLength;
            Video = new VideoInfo(DataUtility.toHexString(udat, 2, 2), recType);
            string tag = Encoding.ASCII.GetString(udat, FileInfoSize, 4);
            if (tag == TagFrames)
            {
                int offset = FileInfoSize + 4;
                ReadFrames(udat, ref offset, Video);
            }
            else if (tag == TagCut)
            {
                CutVideoUtility.ReadBinaryData(udat, FileInfoSize, Video);
            }
            else
            {
                throw new InvalidDataException("Unknown data in the udat box of " + path);
            }

            VideoFrame first = Video.Cameras
                .Select(camera => Video.GetCameraFrames(camera).FirstOrDefault())
                .Where(pair => pair.Value != null)
                .OrderBy(pair => pair.Key)
                .Select(pair => pair.Value)
                .FirstOrDefault();
            StartTime = first == null ? DateTime.MinValue : first.Time;
        }

        /// <summary>
        /// Frame table and flags of the file.
        /// </summary>
        public VideoInfo Video { get; private set; }

        /// <summary>
        /// Length of the chapter in ms (the movie's length).
        /// </summary>
        public int GetFrameTimeSpan { get; private set; }

        /// <summary>
        /// Date and time of the first frame.
        /// </summary>
        public DateTime StartTime { get; private set; }

        /// <summary>
        /// Reads a frame count and that many records into a VideoInfo.
        /// </summary>
        internal static void ReadFrames(byte[] data, ref int offset, VideoInfo video)
        {
            uint count = DataUtility.toUInt32(data, (uint)offset);
            offset += 4;
            for (uint i = 0; i < count; i++)
            {
                int camera;
                int key;
                VideoFrame frame = VideoFrame.Read(data, offset, out camera, out key);
                video.AddFrame(camera, key, frame);
                offset += VideoFrame.RecordSize;
            }
        }

        /// <summary>
        /// Length in ms from the moov box's mvhd (version 0 or 1).
        /// </summary>
        private static long ReadMovieLength(byte[] moov)
        {
            int position = 0;
            while (position + 8 <= moov.Length)
            {
                uint size = DataUtility.toUInt32(moov, (uint)position);
                string type = Encoding.ASCII.GetString(moov, position + 4, 4);
                if (type == "mvhd")
                {
                    uint body = (uint)position + 8;
                    uint timeScale;
                    long duration;
                    if (moov[body] == 1)
                    {
                        timeScale = DataUtility.toUInt32(moov, body + 20);
                        duration = ((long)DataUtility.toUInt32(moov, body + 24) << 32) | DataUtility.toUInt32(moov, body + 28);
                    }
                    else
                    {
                        timeScale = DataUtility.toUInt32(moov, body + 12);
                        duration = DataUtility.toUInt32(moov, body + 16);
                    }
                    return duration * 1000 / timeScale;
                }
                if (size < 8)
                {
                    break;
                }
                position += (int)size;
            }
            return -1;
        }

        private static byte[] ReadBytes(FileStream fs, long position, int count)
        {
            byte[] buffer = new byte[count];
            fs.Seek(position, SeekOrigin.Begin);
            int done = 0;
            while (done < count)
            {
                int read = fs.Read(buffer, done, count - done);
                if (read == 0)
                {
                    break;
                }
                done += read;
            }
            return buffer;
        }
    }
}
