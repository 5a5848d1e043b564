// Stand-in for the maker's DataLibrary cut data writer/reader: the bytes the cut appends to its
// movie after the file-info record, and how a cut movie's frame table is rebuilt from them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DataLibrary.Util;

namespace DataLibrary.Pictures.Types
{
    /// <summary>
    /// 切り取り情報のバイナリ変換
    /// </summary>
    public static class CutVideoUtility
    {
        private const byte FlagDatetime = 0x01;
        private const byte FlagSpeed = 0x02;
        private const byte FlagAcceleration = 0x04;
        private const byte FlagPoint = 0x08;

        /// <summary>
        /// "CUTV", flags, part count, then per part its range, its movie length and all its frames.
        /// </summary>
        public static byte[] WriteBinaryData(CutVideoKihonInfo info)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                ms.Write(Encoding.ASCII.GetBytes(PictureData.TagCut), 0, 4);
                byte flags = 0;
                if (info.IsDatetime)
                {
                    flags |= FlagDatetime;
                }
                if (info.IsSpeed)
                {
                    flags |= FlagSpeed;
                }
                if (info.IsAcceleration)
                {
                    flags |= FlagAcceleration;
                }
                if (info.IsPoint)
                {
                    flags |= FlagPoint;
                }
                ms.WriteByte(flags);
                WriteNumber(ms, 2, info.Parts.Count);
                foreach (CutVideoKihonInfo.Part part in info.Parts)
                {
                    WriteNumber(ms, 4, part.StartIndex);
                    WriteNumber(ms, 4, part.EndIndex);
                    WriteNumber(ms, 4, part.OriginalFramesTimeSpan);
                    List<byte[]> records = new List<byte[]>();
                    foreach (int camera in part.Video.Cameras)
                    {
                        foreach (KeyValuePair<int, VideoFrame> pair in part.Video.GetCameraFrames(camera))
                        {
                            byte[] record = new byte[VideoFrame.RecordSize];
                            pair.Value.Write(record, 0, camera, pair.Key);
                            records.Add(record);
                        }
                    }
                    WriteNumber(ms, 4, records.Count);
                    foreach (byte[] record in records)
                    {
                        ms.Write(record, 0, record.Length);
                    }
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Reads what WriteBinaryData wrote (from <paramref name="offset"/>) into the frame table of
        /// the cut movie. Each part's kept frames follow the previous part's: a frame's position
        /// and movie time become its distance from the part's start in the movie plus the length
        /// of the parts before. A part runs in the movie from its start to its end, or to the end
        /// of its chapter's movie when a later part follows (the cut takes those whole).
        /// </summary>
        internal static void ReadBinaryData(byte[] data, int offset, VideoInfo video)
        {
            offset += 4;
            byte flags = data[offset];
            video.IsCutVideo = true;
            video.IsDatetime = (flags & FlagDatetime) != 0;
            video.IsSpeed = (flags & FlagSpeed) != 0;
            video.IsAcceleration = (flags & FlagAcceleration) != 0;
            video.IsPoint = (flags & FlagPoint) != 0;
            int partCount = DataUtility.toUShort(data, (uint)offset + 1);
            offset += 3;

            long movieOffset = 0;
            for (int i = 0; i < partCount; i++)
            {
                int startIndex = DataUtility.to4ByteInt32(data, (uint)offset);
                int endIndex = DataUtility.to4ByteInt32(data, (uint)offset + 4);
                int originalFramesTimeSpan = DataUtility.to4ByteInt32(data, (uint)offset + 8);
                offset += 12;
                VideoInfo source = new VideoInfo(video.FileVersion, video.RecMode);
                PictureData.ReadFrames(data, ref offset, source);

                long partLength = 0;
                foreach (int camera in source.Cameras)
                {
                    SortedDictionary<int, VideoFrame> frames = source.GetCameraFrames(camera);
                    long movieStart = source.GetMovieTimeStamp(camera, startIndex);
                    long movieEnd = (i == partCount - 1) ? source.GetMovieTimeStamp(camera, endIndex) : originalFramesTimeSpan;
                    foreach (KeyValuePair<int, VideoFrame> pair in frames.Where(p => p.Key >= startIndex && p.Key <= endIndex))
                    {
                        long movieTimeStamp = movieOffset + pair.Value.MovieTimeStamp - movieStart;
                        video.AddFrame(camera, (int)movieTimeStamp, pair.Value.CopyAt(movieTimeStamp));
                    }
                    partLength = Math.Max(partLength, movieEnd - movieStart);
                }
                movieOffset += partLength;
            }
        }

        private static void WriteNumber(Stream stream, int size, long value)
        {
            byte[] bytes = new byte[size];
            VideoFrame.PutBigEndian(bytes, 0, size, value);
            stream.Write(bytes, 0, size);
        }
    }
}
