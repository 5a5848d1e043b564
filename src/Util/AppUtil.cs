using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using DirectShowLib;
using SportsDriveRecorder.Const;

namespace SportsDriveRecorder.Util
{
    /// <summary>
    /// アプリケーション情報
    /// </summary>
    public static class AppUtil
    {
        /// <summary>
        /// 実行中のプログラムのファイルバージョン
        /// </summary>
        public static FileVersionInfo FileVerInfo
        {
            get { return FileVersionInfo.GetVersionInfo(typeof(AppUtil).Assembly.Location); }
        }

        /// <summary>
        /// The file format version this program writes, as the two BCD bytes of
        /// ResTemplId.FILE_VERSION_22: "0718" gives 0x07.
        /// </summary>
        public static byte FileVersionMajor
        {
            get { return Convert.ToByte(ResTemplId.FILE_VERSION_22.Substring(0, 2), 16); }
        }

        /// <summary>
        /// "0718" gives 0x18.
        /// </summary>
        public static byte FileVersionMinor
        {
            get { return Convert.ToByte(ResTemplId.FILE_VERSION_22.Substring(2, 2), 16); }
        }

        /// <summary>
        /// 再生に使うビデオレンダラ(VMR9)が使えるか
        /// </summary>
        public static bool CheckVMR9Supported()
        {
            try
            {
                CreateVMR9();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Kept apart so that a missing renderer assembly fails inside the try above, when this
        /// method is compiled, and not when CheckVMR9Supported is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CreateVMR9()
        {
            new VideoMixingRenderer9();
        }
    }
}
