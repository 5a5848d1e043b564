using System;
using System.Text;

using DataLibrary.Util;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Types
{
    /// <summary>
    /// Decodes one 512-byte slot of ADV_PRCT.DAT (an adventure clip). The slot is laid out as a
    /// flat MOV_PRCT.DAT slot (see MoveProtectInfo): lead byte at 0, date at 2, file name at 64.
    /// </summary>
    public class AdvMoveProtectInfo
    {
        private Boolean isInfoEnable;
        private DateTime datetime;
        private String fileName;
        private ChapterData eventChapter;

        // サムネイル関連のプロパティ
        private String pathThumbnail;
        private int retryCntThumbnail;

        #region プロパティ

        /// <summary>
        /// データの正常判定
        /// true:正常 false:異常
        /// </summary>
        public Boolean IsInfoEnable
        {
            get { return (isInfoEnable); }
        }

        public DateTime DateTime
        {
            get { return datetime; }
        }

        public String FileName
        {
            get { return fileName; }
        }

        public int Oiban
        {
            get { return (FileUtil.GetOiban(fileName)); }
        }

        public String PathThumbnail
        {
            get { return (pathThumbnail); }
            set { pathThumbnail = value; }
        }

        public int RetryCntThumbnail
        {
            get { return (retryCntThumbnail); }
            set { this.retryCntThumbnail = value; }
        }

        public ChapterData EventChapter
        {
            get { return (this.eventChapter); }
            set { this.eventChapter = value; }
        }

        #endregion // プロパティ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="data">1件分のデータ</param>
        public AdvMoveProtectInfo(byte[] data)
        {
            this.isInfoEnable = this.ReadData(data);
        }

        /// <summary>
        /// 引数に渡された追番が、現在の追番の１つ後の連番であること（9999の次は1）
        /// </summary>
        public Boolean IsOibanContinuFront(int oiban)
        {
            int continuOiban = (Oiban + 1);
            if (continuOiban >= 10000)
            {
                continuOiban = 1;
            }
            return (oiban == continuOiban);
        }

        /// <summary>
        /// 引数に渡された追番が、現在の追番の１つ前の連番であること（1の前は9999）
        /// </summary>
        public Boolean IsOibanContinuBack(int oiban)
        {
            int continuOiban = (Oiban - 1);
            if (continuOiban < 1)
            {
                continuOiban = 9999;
            }
            return (oiban == continuOiban);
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
                    // 日時
                    datetime = DataUtility.toDateTime(data, 2);

                    // ファイル名
                    fileName = Encoding.ASCII.GetString(data, 64, 16);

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
