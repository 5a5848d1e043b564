// Stand-in for the maker's DataLibrary byte decoders used by the card's record parsers.
// Multi-byte fields are big-endian.
using System;
using System.Text;

namespace DataLibrary.Util
{
    /// <summary>
    /// データ変換ユーティリティ
    /// </summary>
    public static class DataUtility
    {
        /// <summary>
        /// Origin of the 4-byte date fields: seconds since 2000-01-01 00:00:00.
        /// </summary>
        public static readonly DateTime DateOrigin = new DateTime(2000, 1, 1, 0, 0, 0);

        public static byte toByte(byte[] data, uint offset)
        {
            return data[offset];
        }

        /// <summary>
        /// One BCD byte to its value, e.g. 0x17 gives 17.
        /// </summary>
        public static byte toByteBCD1(byte[] data, uint offset)
        {
            return (byte)((data[offset] >> 4) * 10 + (data[offset] & 0x0F));
        }

        public static ushort toUShort(byte[] data, uint offset)
        {
            return (ushort)((data[offset] << 8) | data[offset + 1]);
        }

        /// <summary>
        /// 3 bytes, unsigned (0 to 0xFFFFFF).
        /// </summary>
        public static int to3ByteInt32(byte[] data, uint offset)
        {
            return (data[offset] << 16) | (data[offset + 1] << 8) | data[offset + 2];
        }

        public static int to4ByteInt32(byte[] data, uint offset)
        {
            return (int)toUInt32(data, offset);
        }

        public static uint toUInt32(byte[] data, uint offset)
        {
            return ((uint)data[offset] << 24) | ((uint)data[offset + 1] << 16) | ((uint)data[offset + 2] << 8) | data[offset + 3];
        }

        /// <summary>
        /// A 4-byte array to its value.
        /// </summary>
        public static uint toHexUInt(byte[] data)
        {
            return toUInt32(data, 0);
        }

        /// <summary>
        /// Bytes as upper-case hex digits, e.g. { 0x03 } gives "03".
        /// </summary>
        public static string toHexString(byte[] data, int start, int count)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = start; i < start + count; i++)
            {
                sb.Append(data[i].ToString("X2"));
            }
            return sb.ToString();
        }

        public static byte[] toBytes(byte[] data, uint offset, int count)
        {
            byte[] result = new byte[count];
            Array.Copy(data, offset, result, 0, count);
            return result;
        }

        /// <summary>
        /// 4 bytes: seconds since 2000-01-01 00:00:00 (recorder clock).
        /// </summary>
        public static DateTime toDateTime(byte[] data, uint offset)
        {
            return DateOrigin.AddSeconds(toUInt32(data, offset));
        }

        /// <summary>
        /// Four hex digits as a 16-bit two's complement value in milli-G, e.g. "FC18" gives -1000.
        /// </summary>
        public static int ConvertToDecimalG(string hex)
        {
            return Convert.ToInt16(hex, 16);
        }
    }
}
