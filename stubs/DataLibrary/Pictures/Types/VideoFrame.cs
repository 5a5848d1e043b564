// Stand-in for the maker's DataLibrary video frame: the sensor and GPS sample stored with one
// frame of a movie file (see README.md for the 40-byte record).
using System;
using DataLibrary.Util;

namespace DataLibrary.Pictures.Types
{
    /// <summary>
    /// フレーム情報
    /// </summary>
    public class VideoFrame
    {
        /// <summary>
        /// Size of one frame record.
        /// </summary>
        internal const int RecordSize = 40;

        private const double KmPerMile = 1.609344;

        public VideoFrame()
        {
            Ex = new VideoFrameEx();
        }

        /// <summary>
        /// Recorder's millisecond counter at this frame (the tables' TimeStamp).
        /// </summary>
        public uint TimeStamp { get; internal set; }

        /// <summary>
        /// Position of this frame in the movie, in milliseconds.
        /// </summary>
        public long MovieTimeStamp { get; internal set; }

        /// <summary>
        /// Date and time of this frame (recorder clock).
        /// </summary>
        public DateTime Time { get; internal set; }

        /// <summary>
        /// Latitude in 1/10 arc-seconds, north positive; 0 with no position.
        /// </summary>
        public int Latitude { get; internal set; }

        /// <summary>
        /// Longitude in 1/10 arc-seconds, east positive; 0 with no position.
        /// </summary>
        public int Longitude { get; internal set; }

        /// <summary>
        /// GPS fix at this frame.
        /// </summary>
        public bool GPS { get; internal set; }

        /// <summary>
        /// Speed in km/h.
        /// </summary>
        public double Speed { get; internal set; }

        /// <summary>
        /// Speed in miles per hour, one decimal.
        /// </summary>
        public double SpeedMPH
        {
            get { return Math.Round(Speed / KmPerMile, 1); }
        }

        /// <summary>
        /// Acceleration, front/back axis, in G.
        /// </summary>
        public double GX { get; internal set; }

        /// <summary>
        /// Acceleration, left/right axis, in G.
        /// </summary>
        public double GY { get; internal set; }

        /// <summary>
        /// Acceleration, up/down axis, in G, less the 1 G of gravity.
        /// </summary>
        public double GZ { get; internal set; }

        /// <summary>
        /// Size of the horizontal acceleration (GX, GY), in G.
        /// </summary>
        public double GValue
        {
            get { return Math.Sqrt(GX * GX + GY * GY); }
        }

        /// <summary>
        /// Flags of this frame.
        /// </summary>
        public VideoFrameEx Ex { get; private set; }

        /// <summary>
        /// Reads one record; gives its camera channel and its position in the chapter (ms).
        /// </summary>
        internal static VideoFrame Read(byte[] data, int offset, out int camera, out int key)
        {
            uint o = (uint)offset;
            VideoFrame frame = new VideoFrame();
            camera = data[offset];
            frame.GPS = (data[offset + 1] & 0x04) != 0;
            frame.Ex.Direction = (IconId)data[offset + 2];
            frame.Ex.IsFrameEnable = (data[offset + 3] & 0x01) != 0;
            key = DataUtility.to4ByteInt32(data, o + 4);
            frame.TimeStamp = DataUtility.toUInt32(data, o + 8);
            frame.MovieTimeStamp = DataUtility.toUInt32(data, o + 12);
            frame.Time = DataUtility.toDateTime(data, o + 16).AddMilliseconds(DataUtility.toUShort(data, o + 20));
            frame.Latitude = DataUtility.to4ByteInt32(data, o + 22);
            frame.Longitude = DataUtility.to4ByteInt32(data, o + 26);
            frame.Speed = DataUtility.toUShort(data, o + 30) / 10.0;
            frame.GX = DataUtility.ConvertToDecimalG(DataUtility.toHexString(data, offset + 32, 2)) / 1000.0;
            frame.GY = DataUtility.ConvertToDecimalG(DataUtility.toHexString(data, offset + 34, 2)) / 1000.0;
            frame.GZ = (DataUtility.ConvertToDecimalG(DataUtility.toHexString(data, offset + 36, 2)) - 1000) / 1000.0;
            return frame;
        }

        /// <summary>
        /// Writes this frame as one record.
        /// </summary>
        internal void Write(byte[] data, int offset, int camera, int key)
        {
            TimeSpan sinceOrigin = Time - DataUtility.DateOrigin;
            data[offset] = (byte)camera;
            data[offset + 1] = (byte)(GPS ? 0x04 : 0x00);
            data[offset + 2] = (byte)Ex.Direction;
            data[offset + 3] = (byte)(Ex.IsFrameEnable ? 0x01 : 0x00);
            PutBigEndian(data, offset + 4, 4, key);
            PutBigEndian(data, offset + 8, 4, TimeStamp);
            PutBigEndian(data, offset + 12, 4, MovieTimeStamp);
            PutBigEndian(data, offset + 16, 4, (long)Math.Floor(sinceOrigin.TotalSeconds));
            PutBigEndian(data, offset + 20, 2, (long)(sinceOrigin.Ticks % TimeSpan.TicksPerSecond / TimeSpan.TicksPerMillisecond));
            PutBigEndian(data, offset + 22, 4, Latitude);
            PutBigEndian(data, offset + 26, 4, Longitude);
            PutBigEndian(data, offset + 30, 2, (long)Math.Round(Speed * 10));
            PutBigEndian(data, offset + 32, 2, (long)Math.Round(GX * 1000));
            PutBigEndian(data, offset + 34, 2, (long)Math.Round(GY * 1000));
            PutBigEndian(data, offset + 36, 2, (long)Math.Round(GZ * 1000) + 1000);
        }

        /// <summary>
        /// Copy of this frame placed at another movie position.
        /// </summary>
        internal VideoFrame CopyAt(long movieTimeStamp)
        {
            VideoFrame frame = (VideoFrame)MemberwiseClone();
            frame.MovieTimeStamp = movieTimeStamp;
            return frame;
        }

        /// <summary>
        /// Writes the low <paramref name="size"/> bytes of a value, big-endian.
        /// </summary>
        internal static void PutBigEndian(byte[] data, int offset, int size, long value)
        {
            for (int i = size - 1; i >= 0; i--)
            {
                data[offset + i] = (byte)value;
                value >>= 8;
            }
        }
    }

    /// <summary>
    /// フレーム付加情報
    /// </summary>
    public class VideoFrameEx
    {
        /// <summary>
        /// The frame carries a valid sensor/GPS sample (used for the map and the track).
        /// </summary>
        public bool IsFrameEnable { get; internal set; }

        /// <summary>
        /// Heading of the car.
        /// </summary>
        public IconId Direction { get; internal set; }
    }
}
