// Part of the DirectShowLib stand-in (the managed DirectShow wrapper): reads the few values the
// stand-in graph needs from an MP4 file's moov box, in place of a real source and decoder filter.
using System;
using System.IO;
using System.Text;

namespace DirectShowLib
{
    internal class Mp4Header
    {
        /// <summary>
        /// Movie length from mvhd, in 100 ns units.
        /// </summary>
        public long Duration;

        /// <summary>
        /// Frame size from the tkhd of the first track that has one.
        /// </summary>
        public int Width;

        public int Height;

        /// <summary>
        /// Seconds per frame of that track (mdhd length / stts sample count); 0 when unknown.
        /// </summary>
        public double AvgTimePerFrame;

        /// <summary>
        /// Returns null when the file has no moov box with an mvhd.
        /// </summary>
        public static Mp4Header Read(string path)
        {
            byte[] moov = null;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // Top-level boxes are walked by their sizes; data after moov (such as padding) is
                // never read.
                byte[] head = new byte[16];
                long pos = 0;
                while (pos + 8 <= fs.Length)
                {
                    fs.Position = pos;
                    fs.Read(head, 0, 16);
                    long size = ReadUInt32(head, 0);
                    string type = Encoding.ASCII.GetString(head, 4, 4);
                    int headerSize = 8;
                    if (size == 1)
                    {
                        size = ((long)ReadUInt32(head, 8) << 32) | ReadUInt32(head, 12);
                        headerSize = 16;
                    }
                    else if (size == 0)
                    {
                        size = fs.Length - pos;
                    }
                    if (size < headerSize || pos + size > fs.Length)
                    {
                        break;
                    }
                    if (type == "moov")
                    {
                        moov = new byte[size - headerSize];
                        fs.Position = pos + headerSize;
                        fs.Read(moov, 0, moov.Length);
                        break;
                    }
                    pos += size;
                }
            }
            if (moov == null)
            {
                return null;
            }

            int end;
            int mvhd = FindBox(moov, 0, moov.Length, "mvhd", out end);
            if (mvhd < 0)
            {
                return null;
            }
            Mp4Header header = new Mp4Header();
            long timeScale, duration;
            ReadTimes(moov, mvhd, out timeScale, out duration);
            if (timeScale > 0)
            {
                header.Duration = duration * 10000000L / timeScale;
            }

            int trakEnd;
            int trak = FindBox(moov, 0, moov.Length, "trak", out trakEnd);
            while (trak >= 0)
            {
                int tkhdEnd;
                int tkhd = FindBox(moov, trak, trakEnd, "tkhd", out tkhdEnd);
                if (tkhd >= 0)
                {
                    // Width and height are the last two 16.16 fixed-point fields of tkhd.
                    int width = (int)(ReadUInt32(moov, tkhdEnd - 8) >> 16);
                    int height = (int)(ReadUInt32(moov, tkhdEnd - 4) >> 16);
                    if (width > 0 && height > 0)
                    {
                        header.Width = width;
                        header.Height = height;
                        header.AvgTimePerFrame = ReadAvgTimePerFrame(moov, trak, trakEnd);
                        break;
                    }
                }
                trak = FindBox(moov, trakEnd, moov.Length, "trak", out trakEnd);
            }
            return header;
        }

        private static double ReadAvgTimePerFrame(byte[] data, int trak, int trakEnd)
        {
            int mdiaEnd, minfEnd, stblEnd, boxEnd;
            int mdia = FindBox(data, trak, trakEnd, "mdia", out mdiaEnd);
            if (mdia < 0)
            {
                return 0;
            }
            int mdhd = FindBox(data, mdia, mdiaEnd, "mdhd", out boxEnd);
            int minf = FindBox(data, mdia, mdiaEnd, "minf", out minfEnd);
            if (mdhd < 0 || minf < 0)
            {
                return 0;
            }
            int stbl = FindBox(data, minf, minfEnd, "stbl", out stblEnd);
            if (stbl < 0)
            {
                return 0;
            }
            int stts = FindBox(data, stbl, stblEnd, "stts", out boxEnd);
            if (stts < 0)
            {
                return 0;
            }
            long timeScale, duration;
            ReadTimes(data, mdhd, out timeScale, out duration);
            // stts: version/flags, entry count, then (sample count, sample delta) pairs.
            long samples = 0;
            long entries = ReadUInt32(data, stts + 4);
            for (int i = 0; i < entries; i++)
            {
                samples += ReadUInt32(data, stts + 8 + i * 8);
            }
            if (timeScale <= 0 || samples == 0)
            {
                return 0;
            }
            return (double)duration / timeScale / samples;
        }

        /// <summary>
        /// Time scale and duration of an mvhd or mdhd box (version 0: 32-bit fields, version 1:
        /// 64-bit times).
        /// </summary>
        private static void ReadTimes(byte[] data, int box, out long timeScale, out long duration)
        {
            if (data[box] == 1)
            {
                timeScale = ReadUInt32(data, box + 20);
                duration = ((long)ReadUInt32(data, box + 24) << 32) | ReadUInt32(data, box + 28);
            }
            else
            {
                timeScale = ReadUInt32(data, box + 12);
                duration = ReadUInt32(data, box + 16);
            }
        }

        /// <summary>
        /// Looks for a box of the given type among the boxes between start and end. Returns the
        /// offset of its contents (after the 8-byte header), or -1.
        /// </summary>
        private static int FindBox(byte[] data, int start, int end, string type, out int boxEnd)
        {
            int pos = start;
            while (pos + 8 <= end)
            {
                int size = (int)ReadUInt32(data, pos);
                if (size < 8 || pos + size > end)
                {
                    break;
                }
                if (Encoding.ASCII.GetString(data, pos + 4, 4) == type)
                {
                    boxEnd = pos + size;
                    return pos + 8;
                }
                pos += size;
            }
            boxEnd = end;
            return -1;
        }

        private static uint ReadUInt32(byte[] data, int offset)
        {
            return (uint)(data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3]);
        }
    }
}
