using System;
using System.Text;

using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Types
{
    /// <summary>
    /// Decodes one 512-byte slot of JIN_TAI_MNG.DAT. The slot is laid out as a MOV_PRCT.DAT slot
    /// (see MoveProtectInfo): lead byte at 0, then the file name at 64 in the flat layout, or at
    /// 160 (the front camera block from 96) in the MOVEINFO layout.
    /// </summary>
    public class JinTaiMoveProtectInfo
    {
        private Boolean isInfoEnable;
        private String fileName;

        private Boolean IsDALVADEX22 = false;

        #region プロパティ

        /// <summary>
        /// データの正常判定
        /// true:正常 false:異常
        /// </summary>
        public Boolean IsInfoEnable
        {
            get { return (isInfoEnable); }
        }

        public String FileName
        {
            get { return fileName; }
        }

        #endregion // プロパティ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="data">1件分のデータ</param>
        /// <param name="model">MOVEINFO配下の形式</param>
        public JinTaiMoveProtectInfo(byte[] data, Boolean model)
        {
            this.IsDALVADEX22 = model;
            this.isInfoEnable = this.ReadData(data);
        }

        /// <summary>
        /// Only lead bytes 0x10, 0x12, 0x17 and 0x20 are decoded, as in MoveProtectInfo. The slot
        /// is valid when its file name gives a trip name and a nonzero chapter number.
        /// </summary>
        private Boolean ReadData(byte[] data)
        {
            Boolean retValue = false;

            if (data != null && data.Length != 0)
            {
                if ((data[0] == 0x10) || (data[0] == 0x12) || (data[0] == 0x17) || (data[0] == 0x20))
                {
                    // ファイル名
                    if (this.IsDALVADEX22)
                    {
                        fileName = Encoding.ASCII.GetString(data, 160, 16);
                    }
                    else
                    {
                        fileName = Encoding.ASCII.GetString(data, 64, 16);
                    }

                    if (!String.IsNullOrEmpty(FileUtil.GetTripName(fileName)) && FileUtil.GetOiban(fileName) != 0)
                    {
                        retValue = true;
                    }
                }
            }
            return (retValue);
        }
    }
}
