/*
 * Parses one fixed-layout binary record from a VREC file's Move DT data into read-only fields. The
 * constructor stores the layout flag and runs ReadData once, so all state is set during
 * construction and nothing changes it afterwards. ReadData parses only records whose first byte is
 * 0x17. It reads fixed offsets for date and time, position, speed, three-axis acceleration, switch
 * and status bytes, camera type, timestamp and a 16-byte ASCII file name, and the DALVADEX22
 * layout also reads two related file names and attribute bytes. The record counts as valid only
 * when FileUtil gets a non-empty trip name and a nonzero GetOiban value from that file name.
 */
using System;
using System.Text;

using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Types
{
    /// <summary>
    /// VRECファイルMove DT情報取得用クラス
    /// </summary>
    public class VrecMoveManagerInfo
    {
        #region メンバ変数

        /// <summary>
        /// 情報が有効か判定
        /// </summary>
        bool isInfoEnable = false;

        /// <summary>
        /// リード停止フラグ
        /// </summary>
        bool isReadStopFlag = false;

        /// <summary>
        /// 検知種別
        /// </summary>
        byte detectType;

        /// <summary>
        /// 日時
        /// </summary>
        DateTime datetime;

        /// <summary>
        /// 東西
        /// </summary>
        ushort posWest;

        /// <summary>
        /// 南北
        /// </summary>
        ushort posSouth;
        /// <summary>
        /// 経度
        /// </summary>
        int longitude;

        /// <summary>
        /// 緯度
        /// </summary>
        int latitude;

        /// <summary>
        /// 速度
        /// </summary>
        double speed;

        /// <summary>
        /// 加速度X軸
        /// </summary>
        double gX;

        /// <summary>
        /// 加速度Y軸
        /// </summary>
        double gY;

        /// <summary>
        /// 加速度Z軸
        /// </summary>
        double gZ;

        /// <summary>
        /// スイッチ状態
        /// </summary>
        int sw;

        /// <summary>
        /// ステータス
        /// </summary>
        int status;

        /// <summary>
        /// タイムスタンプ
        /// </summary>
        uint timeStamp;

        /// <summary>
        /// カメラ種
        /// </summary>
        byte cameraType;

        /// <summary>
        /// その他映像情報
        /// </summary>
        byte otherImageInfo;

        /// <summary>
        /// 関連ファイル属性1
        /// </summary>
        byte relatedFile1;

        /// <summary>
        /// 関連ファイル属性2
        /// </summary>
        byte relatedFile2;

        /// <summary>
        /// ファイル名
        /// </summary>
        string fileName;

        /// <summary>
        /// 関連ファイル名1
        /// </summary>
        string fileNameRelated1;

        /// <summary>
        /// 関連ファイル名2
        /// </summary>
        string fileNameRelated2;


        /// <summary>
        /// Selects the layout ReadData parses. True means 32-bit coordinates at offsets 8 and 12
        /// plus related file names. False means 24-bit sign-flagged coordinates at offsets 6 and 9
        /// and no related files.
        /// </summary>
        bool IsDALVADEX22 = false;
        #endregion

        #region アクセサ

        /// <summary>
        /// 情報が有効か取得する
        /// </summary>
        public bool IsInfoEnable
        {
            // Holds ReadData's result. It is true only when a 0x17 record was read and its file
            // name passed the FileUtil trip-name and GetOiban check.
            get { return isInfoEnable; }
        }


        /// <summary>
        /// リード停止フラグ
        /// </summary>
        public bool IsReadStopFlag
        {
            // Set when the first data byte is 0xFF. Such a record fails the 0x17 test, so no
            // fields are read and IsInfoEnable stays false.
            get { return isReadStopFlag; }
        }

        /// <summary>
        /// 検知種別を取得する
        /// </summary>
        public byte DetectType
        {
            // Decoded with toByteBCD1 from byte 0, the same byte that must equal 0x17 before any
            // field is read.
            get { return detectType; }
        }

        /// <summary>
        /// 日時を取得する
        /// </summary>
        public DateTime DateTime
        {
            // Read from offset 2 in both layouts. It keeps DateTime's default value when the
            // record was not parsed.
            get { return datetime; }
        }

        /// <summary>
        /// 東西を取得する
        /// </summary>
        public ushort PosWest
        {
            // Set only by the non-DALVADEX22 layout. A value of 1 means the stored longitude was
            // negated.
            get { return posWest; }
        }

        /// <summary>
        /// 南北を取得する
        /// </summary>
        public ushort PosSouth
        {
            // Set only by the non-DALVADEX22 layout. A value of 1 means the stored latitude was
            // negated.
            get { return posSouth; }
        }

        /// <summary>
        /// 経度を取得する
        /// </summary>
        public int Longitude
        {
            // The units differ by layout. The DALVADEX22 branch stores the raw value divided by
            // 128 and then times 10, while the other branch stores the signed 24-bit value
            // unscaled. It is 0 when the record carries its no-coordinates marker.
            get { return longitude; }
        }

        /// <summary>
        /// 緯度を取得する
        /// </summary>
        public int Latitude
        {
            get { return latitude; }
        }

        /// <summary>
        /// 速度を取得する
        /// </summary>
        public double Speed
        {
            // Stored as an unsigned 16-bit count of tenths, at offset 28 or 12 depending on the
            // layout. A raw 523 becomes 52.3.
            get { return speed; }
        }

        /// <summary>
        /// 加速度X軸を取得する
        /// </summary>
        public double GX
        {
            // GX, GY and GZ come from two-byte fields at offsets 16, 18 and 20 in both layouts.
            get { return gX; }
        }

        /// <summary>
        /// 加速度Y軸を取得する
        /// </summary>
        public double GY
        {
            get { return gY; }
        }

        /// <summary>
        /// 加速度Z軸を取得する
        /// </summary>
        public double GZ
        {
            get { return gZ; }
        }

        /// <summary>
        /// スイッチ状態を取得する
        /// ビット4：ACC
        /// </summary>
        public bool ACC
        {
            // sw is byte 6 in the DALVADEX22 layout and byte 30 otherwise. For example, sw 0x13
            // has 0x10 set, so ACC is true.
            get { return (sw & 0x10) != 0; }
        }

        /// <summary>
        /// GPS1状態を取得する
        /// ビット2：GPS1
        /// </summary>
        public bool GPS
        {
            get
            {
                // status is byte 7 in the DALVADEX22 layout and byte 31 otherwise. For example,
                // status 0x05 makes GPS and PowerDown true and GPS2 false.
                if ((status & 0x04) == 0)
                { return false; }
                return true;
            }
        }

        /// <summary>
        /// GPS2状態を取得する
        /// ビット1：GPS2
        /// </summary>
        public bool GPS2
        {
            get
            {
                // Tests only mask 0x02, independent of the GPS bit.
                if ((status & 0x02) == 0)
                { return false; }
                return true;
            }
        }

        /// <summary>
        /// 電源OFF状態を取得する
        /// ビット0：電源OFF
        /// </summary>
        public bool PowerDown
        {
            get
            {
                // Tests only the lowest bit, so any odd status value reports true.
                if ((status & 0x01) == 0)
                { return false; }
                return true;
            }
        }

        /// <summary>
        /// タイムスタンプを取得する
        /// </summary>
        public uint TimeStamp
        {
            // Read as an unsigned 32-bit value at offset 40 in both layouts.
            get { return timeStamp; }
        }

        /// <summary>
        /// ファイル名を取得する
        /// </summary>
        public string FileName
        {
            // Holds the 16 ASCII bytes at offset 64 as read, with no trimming of padding bytes. It
            // is null when the record was not parsed.
            get { return fileName; }
        }

        /// <summary>
        /// 関連サムネイル名を取得する
        /// </summary>
        public string FileNameRelated1
        {
            // This is null when the record marks related file 1 as absent with 0xFF bytes. It is
            // never set by the non-DALVADEX22 layout.
            get { return fileNameRelated1; }
        }

        /// <summary>
        /// 関連GPSのファイル名を取得する
        /// </summary>
        public string FileNameRelated2
        {
            // This is null when the record marks related file 2 as absent with 0xFF bytes. It is
            // never set by the non-DALVADEX22 layout.
            get { return fileNameRelated2; }
        }

        /// <summary>
        /// カメラ種別を取得する
        /// </summary>
        public byte CameraType
        {
            // Byte 32 in both layouts.
            get { return cameraType; }
        }

        /// <summary>
        /// その他映像情報を取得する
        /// </summary>
        public byte OtherImageInfo
        {
            get { return otherImageInfo; }
        }

        /// <summary>
        /// 関連ファイル属性１を取得する
        /// </summary>
        public byte RelatedFile1
        {
            // RelatedFile1, RelatedFile2 and OtherImageInfo come from bytes 112, 113 and 115. They
            // are read only in the DALVADEX22 layout and otherwise stay 0.
            get { return relatedFile1; }
        }

        /// <summary>
        /// 関連ファイル属性２を取得する
        /// </summary>
        public byte RelatedFile2
        {
            get { return relatedFile2; }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VrecMoveManagerInfo(byte[] data,Boolean model)
        {
            IsDALVADEX22 = model;
            // IsDALVADEX22 must be assigned before ReadData runs, because it chooses which record
            // layout is parsed.
            isInfoEnable = this.ReadData(data);
        }

        #endregion

        #region メソッド群

        /// <summary>
        /// データを読み込む
        /// </summary>
        /// <param name="data">データ</param>
        bool ReadData(byte[] data)
        {
            // Stays false unless a 0x17 record is read and its file name passes the check at the
            // end of either branch.
            bool bRet = false;

            // The stop flag is only recorded here. A 0xFF record then fails both 0x17 checks
            // below, so it returns false with no fields read.
            if (data != null && 0 < data.Length && data[0] == 0xFF)
            {
                isReadStopFlag = true;
            }

            // Both branches share the acceleration, camera type, timestamp and file-name offsets.
            // They place coordinates, speed, switch and status bytes differently.
            if (IsDALVADEX22)
            {
                // This layout reads up to byte 115, so the array needs at least 116 bytes; a
                // shorter one makes the indexing throw.
                if (data != null && 0 < data.Length && data[0] == 0x17)
                {
                    // 検知種別
                    detectType = DataLibrary.Util.DataUtility.toByteBCD1(data, 0);
                    // 日時
                    datetime = DataLibrary.Util.DataUtility.toDateTime(data, 2);

                    // Only the longitude field is tested for the marker 0x7F FF FF FF. When it
                    // matches, both coordinates are set to 0.
                    if (data[8] == 0x7f && data[9] == 0xff && data[10] == 0xff && data[11] == 0xff)
                    {
                        longitude = 0;
                        latitude = 0;
                    }
                    else
                    {
                        int intLongitude = DataLibrary.Util.DataUtility.to4ByteInt32(data, 8);
                        int intLatitude = DataLibrary.Util.DataUtility.to4ByteInt32(data, 12);

                        // Integer division truncates before the multiply, so a raw 1000 gives 1000
                        // / 128 = 7 and then 70.
                        longitude = intLongitude / 128 * 10;
                        latitude = intLatitude / 128 * 10;

                    }

                    // スイッチ状態
                    sw = DataLibrary.Util.DataUtility.toByte(data, 6);
                    // ステータス
                    status = DataLibrary.Util.DataUtility.toByte(data, 7);

                    // 加速度X軸	
                    uint len = 2;
                    // Each axis's two bytes become a four-digit hex string: bytes 0x03 0xE8 give
                    // "03-E8" and then "03E8". That string is passed to ConvertToDecimalG, and the
                    // result is divided by 1000. The buffer is reused and overwritten for Y and Z.
                    Byte[] tmpByte = new Byte[len];
                    Array.Copy(data, 16, tmpByte, 0, len);
                    string tmpS = BitConverter.ToString(tmpByte);
                    tmpS = tmpS.Replace("-", string.Empty);
                    gX = (double)DataLibrary.Util.DataUtility.ConvertToDecimalG(tmpS) / 1000.0;

                    // 加速度Y軸	
                    Array.Copy(data, 18, tmpByte, 0, len);
                    tmpS = BitConverter.ToString(tmpByte);
                    tmpS = tmpS.Replace("-", string.Empty);
                    gY = (double)DataLibrary.Util.DataUtility.ConvertToDecimalG(tmpS) / 1000.0;

                    // 加速度Z軸	
                    Array.Copy(data, 20, tmpByte, 0, len);
                    tmpS = BitConverter.ToString(tmpByte);
                    tmpS = tmpS.Replace("-", string.Empty);
                    // Only Z subtracts 1000 before scaling, so a converted value of 1000 yields
                    // 0.0 and 2000 yields 1.0.
                    gZ = ((double)DataLibrary.Util.DataUtility.ConvertToDecimalG(tmpS) - 1000) / 1000.0;
                    // 速度
                    speed = DataLibrary.Util.DataUtility.toUShort(data, 28) / 10.0;
                    // カメラ種別
                    cameraType = DataLibrary.Util.DataUtility.toByte(data, 32);
                    // タイムスタンプ
                    timeStamp = DataLibrary.Util.DataUtility.toUInt32(data, 40);
                    // ファイル名
                    fileName = Encoding.ASCII.GetString(data, 64, 16);
                    // その他関連情報
                    if (data[80] == 0xff && data[81] == 0xff && data[82] == 0xff && data[83] == 0xff)
                    {
                        // The four-0xFF check looks only at the first four bytes of the 16-byte
                        // name field. Any other pattern is decoded as ASCII.
                        fileNameRelated1 = null;
                    }
                    else
                    {
                        fileNameRelated1 = Encoding.ASCII.GetString(data, 80, 16);
                    }
                    // その他関連情報２   
                    if (data[96] == 0xff && data[97] == 0xff && data[98] == 0xff && data[99] == 0xff)
                    {
                        fileNameRelated2 = null;
                    }
                    else
                    {
                        fileNameRelated2 = Encoding.ASCII.GetString(data, 96, 16);
                    }
                    // 関連ファイル属性
                    relatedFile1 = DataLibrary.Util.DataUtility.toByte(data, 112);
                    // Byte 114 is not read.
                    relatedFile2 = DataLibrary.Util.DataUtility.toByte(data, 113);
                    // その他情報
                    otherImageInfo = DataLibrary.Util.DataUtility.toByte(data, 115);
                    // All fields above are filled even when this check fails, so they are
                    // meaningful only when IsInfoEnable is true.
                    if (String.IsNullOrEmpty(FileUtil.GetTripName(fileName)) || (FileUtil.GetOiban(fileName) == 0))
                    {
                        //ファイル名が存在しないとき
                        bRet = false;
                    }
                    else
                    {

                        bRet = true;
                    }
                }
            }
            else
            {
                // This layout reads up to byte 79 (the file name at 64 to 79), so at least 80
                // bytes are needed. The related file names and attribute bytes keep their
                // defaults.
                if (data != null && 0 < data.Length && data[0] == 0x17)
                {
                    // 検知種別
                    detectType = DataLibrary.Util.DataUtility.toByteBCD1(data, 0);
                    // 日時
                    datetime = DataLibrary.Util.DataUtility.toDateTime(data, 2);

                    // Three 0xFF bytes at offset 6 mark missing coordinates. Both coordinates
                    // become 0, and posWest and posSouth keep their initial 0.
                    if (data[6] == 0xff && data[7] == 0xff && data[8] == 0xff)
                    {
                        //SNデータ形式
                        longitude = 0;
                        latitude = 0;
                    }
                    else
                    {
                        int intLongitude = 0;
                        int intLatitude = 0;
                        // The top bit of the 24-bit field is a hemisphere flag. A value of
                        // 0x800064 sets posWest to 1 and leaves 0x64 = 100, which is negated below
                        // to -100.
                        if (0x00800000 <= DataLibrary.Util.DataUtility.to3ByteInt32(data, 6))
                        {
                            posWest = 1;
                            intLongitude = DataLibrary.Util.DataUtility.to3ByteInt32(data, 6) - 0x00800000;
                        }
                        else
                        {
                            posWest = 0;
                            intLongitude = DataLibrary.Util.DataUtility.to3ByteInt32(data, 6);
                        }

                        // Latitude at offset 9 follows the same rule, with posSouth as its flag.
                        if (0x00800000 <= DataLibrary.Util.DataUtility.to3ByteInt32(data, 9))
                        {
                            posSouth = 1;
                            intLatitude = DataLibrary.Util.DataUtility.to3ByteInt32(data, 9) - 0x00800000;
                        }
                        else
                        {
                            posSouth = 0;
                            intLatitude = DataLibrary.Util.DataUtility.to3ByteInt32(data, 9);
                        }

                        // The flags set above decide the sign. The magnitude stays in raw record
                        // units, unlike the scaled DALVADEX22 values.
                        longitude = (posWest == 0) ? intLongitude : intLongitude * (-1);
                        latitude = (posSouth == 0) ? intLatitude : intLatitude * (-1);

                    }
                    // 速度
                    speed = DataLibrary.Util.DataUtility.toUShort(data, 12) / 10.0;

                    // 加速度X軸	
                    uint len = 2;
                    Byte[] tmpByte = new Byte[len];
                    Array.Copy(data, 16, tmpByte, 0, len);
                    string tmpS = BitConverter.ToString(tmpByte);
                    tmpS = tmpS.Replace("-", string.Empty);
                    gX = (double)DataLibrary.Util.DataUtility.ConvertToDecimalG(tmpS) / 1000.0;

                    // 加速度Y軸	
                    Array.Copy(data, 18, tmpByte, 0, len);
                    tmpS = BitConverter.ToString(tmpByte);
                    tmpS = tmpS.Replace("-", string.Empty);
                    gY = (double)DataLibrary.Util.DataUtility.ConvertToDecimalG(tmpS) / 1000.0;

                    // 加速度Z軸	
                    Array.Copy(data, 20, tmpByte, 0, len);
                    tmpS = BitConverter.ToString(tmpByte);
                    tmpS = tmpS.Replace("-", string.Empty);
                    // Uses the same 1000 offset for Z as the other layout.
                    gZ = ((double)DataLibrary.Util.DataUtility.ConvertToDecimalG(tmpS) - 1000) / 1000.0;

                    // スイッチ状態
                    sw = DataLibrary.Util.DataUtility.toByte(data, 30);
                    // ステータス
                    status = DataLibrary.Util.DataUtility.toByte(data, 31);
                    // カメラ種別
                    cameraType = DataLibrary.Util.DataUtility.toByte(data, 32);
                    // タイムスタンプ
                    timeStamp = DataLibrary.Util.DataUtility.toUInt32(data, 40);
                    // ファイル名
                    fileName = Encoding.ASCII.GetString(data, 64, 16);
                    // Uses the same validity rule as the DALVADEX22 branch. The fields are
                    // populated whether or not it passes.
                    if (String.IsNullOrEmpty(FileUtil.GetTripName(fileName)) || (FileUtil.GetOiban(fileName) == 0))
                    {
                        //ファイル名が存在しないとき
                        bRet = false;
                    }
                    else
                    {

                        bRet = true;
                    }
                }

            }
            // Null or empty data, or a first byte other than 0x17, returns false with every field
            // still at its default.
            return bRet;
        }

        #endregion
    }
}
