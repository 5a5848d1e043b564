/*
 * Holds a settings file for the recorder as a set of fixed 8-byte records and converts between
 * that binary layout and typed values. Each record is a 2-byte group code, up to five payload
 * bytes padded with 0xFF, and a last byte that is the XOR of the first seven. Most numbers are
 * packed BCD. Load and Load_SETINF clear the stored fields and pass each 8-byte slice to
 * SetByteData, which checks the checksum and routes the payload by group code, or keeps
 * unrecognised records aside. Setters and getters convert values to and from these bytes, Marge
 * fills fields still null from another instance, and Save and SaveCarnum rebuild the records
 * through GetDataToBcd in DataType order and pad the file with 0xFF.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using DataLibrary.Util;
using SportsDriveRecorder.Properties;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Types
{
    /// <summary>
    /// 本体設定ファイルの値を格納するクラス
    /// </summary>
    public class SettingInfo
    {
        /// <summary>設定値</summary>
        private enum DataType
        {
            /// <summary>
            /// The order of these members is the order in which GetOutputData and
            /// GetOutputCarnumData emit records. Enum.GetValues returns members sorted by value,
            /// and the values run upward from 0 in declaration order. A new member also needs a
            /// case in GetDataToBcd. Without one, the switch leaves the result null and the member
            /// is never written.
            /// </summary>
            FileInfo = 0,
            /// <summary>
            /// CarType has no backing field. GetDataToBcd returns a fixed 8-byte literal for it, so
            /// GetOutputData writes that record on every Save whatever was loaded.
            /// GetOutputCarnumData leaves it out.
            /// </summary>
            CarType,
            DateTime,
            /// <summary>
            /// VehicleNum and the eight WiFiPass members are filtered out of GetOutputData and are
            /// written only by GetOutputCarnumData. This is how Save and SaveCarnum produce
            /// different files from the same instance.
            /// </summary>
            VehicleNum,
            WiFiPass1,
            WiFiPass2,
            WiFiPass3,
            WiFiPass4,
            WiFiPass5,
            WiFiPass6,
            WiFiPass7,
            WiFiPass8,
            BuzzAction,
            GuidanceVolume,
            BuzzOperation,
            BuzzNoCard,
            BuzzSurv,
            /// <summary>
            /// This member is paired with the gGdcLevel field and GRP_CD_GGDC_LEVEL in
            /// GetDataToBcd. Its spelling is what the switch there matches on.
            /// </summary>
            GGdcLelvel,
            GGdcTime,
            RearRec,
            RearDist,
            RearSpd,
            GTrgLevel,
            GTrgTime,
            PTrgLevel,
            PTrgTime,
            GtrgCross,
            ModAngle,
            QualityMode,
            RecSound,
            InVehicleRec,
            SurvRec,
            OpeTime,
            SurvGSensorX,
            SurvGSensorY,
            SurvAccOffTime,
            SurvAccOnTime,
            ParkRecSet,
            AdvMode,
            RecFileCnt,
        }

        /// <summary>1セット分のレングス</summary>
        private const int ITEM_BYTE_COUNT = 8;
        /// <summary>nullを表す数値</summary>
        private const byte NODATA = 0xFF;
        /// <summary>
        /// These are plain numbers, 10 to 50 in steps of 10, and some setters store them directly.
        /// SetRearDist stores GTRG_CROSS_1 (10) and GTRG_CROSS_2 (20) as distances.
        /// SetSurvAccOffTime and SetSurvAccOnTime store GTRG_CROSS_3 (30) as a time. Editing these
        /// constants therefore changes what those settings write.
        /// </summary>
        private const int GTRG_CROSS_1 = 10;
        private const int GTRG_CROSS_2 = 20;
        private const int GTRG_CROSS_3 = 30;
        private const int GTRG_CROSS_4 = 40;
        private const int GTRG_CROSS_5 = 50;

        /// <summary>
        /// These are the two-byte group codes that open each record. SetByteData compares bytes 0
        /// and 1 of a record against them with SequenceEqual, and CreateItemBytes writes them back
        /// in the same two positions. Each code has to be distinct, because SetByteData tests them
        /// in an if/else chain and only the first match is taken. GRP_CD_DEVICETYPE has no DataType
        /// member, so a device type is read but never produced.
        /// </summary>
        private readonly byte[] GRP_CD_FILE_INFO = { 0x00, 0x01};
        private readonly byte[] GRP_CD_DATETIME = { 0x01, 0x01 };
        private readonly byte[] GRP_CD_VEHICLENUM = { 0x01, 0x03 };
        private readonly byte[] GRP_CD_DEVICETYPE = { 0x01, 0x09 };
        private readonly byte[] GRP_CD_WIFI_PASS1 = { 0x01, 0x55 };
        private readonly byte[] GRP_CD_WIFI_PASS2 = { 0x01, 0x56 };
        private readonly byte[] GRP_CD_WIFI_PASS3 = { 0x01, 0x57 };
        private readonly byte[] GRP_CD_WIFI_PASS4 = { 0x01, 0x58 };
        private readonly byte[] GRP_CD_WIFI_PASS5 = { 0x01, 0x59 };
        private readonly byte[] GRP_CD_WIFI_PASS6 = { 0x01, 0x60 };
        private readonly byte[] GRP_CD_WIFI_PASS7 = { 0x01, 0x61 };
        private readonly byte[] GRP_CD_WIFI_PASS8 = { 0x01, 0x62 };
        private readonly byte[] GRP_CD_BUZZ_ACTION = { 0x03, 0x01 };
        private readonly byte[] GRP_CD_GDC_VOLUME = { 0x03, 0x03 };
        private readonly byte[] GRP_CD_BUZZ_OPERATION = { 0x03, 0x06 };
        private readonly byte[] GRP_CD_BUZZ_NOCARD = { 0x03, 0x07 };
        private readonly byte[] GRP_CD_BUZZ_SURV = { 0x03, 0x08 };
        private readonly byte[] GRP_CD_GGDC_LEVEL = { 0x07, 0x24 };
        private readonly byte[] GRP_CD_GGDC_TIME = { 0x07, 0x25 };
        private readonly byte[] GRP_CD_REAR_RECORD = { 0x07, 0x48 };
        private readonly byte[] GRP_CD_REAR_DIST = { 0x07, 0x49 };
        private readonly byte[] GRP_CD_REAR_SPD = { 0x07, 0x50 };
        private readonly byte[] GRP_CD_GTRG_LEVEL = { 0x08, 0x01 };
        private readonly byte[] GRP_CD_GTRG_TIME = { 0x08, 0x02 };
        private readonly byte[] GRP_CD_PTRG_LEVEL = { 0x08, 0x03 };
        private readonly byte[] GRP_CD_PTRG_TIME = { 0x08, 0x04 };
        private readonly byte[] GRP_CD_GTRG_CROSS = { 0x08, 0x11 };
        private readonly byte[] GRP_CD_MOD_ANGL = { 0x08, 0x12 };
        private readonly byte[] GRP_CD_QLT_MODE = { 0x10, 0x03 };
        private readonly byte[] GRP_CD_REC_SOUND = { 0x10, 0x06 };
        private readonly byte[] GRP_CD_INVEHICLE_REC = { 0x10, 0x50 };
        private readonly byte[] GRP_CD_SURV_REC = { 0x20, 0x00 };
        private readonly byte[] GRP_CD_OPE_TIME = { 0x20, 0x01 };
        private readonly byte[] GRP_CD_SURV_G_SENSOR_X = { 0x20, 0x02 };
        private readonly byte[] GRP_CD_SURV_G_SENSOR_Y = { 0x20, 0x03 };
        private readonly byte[] GRP_CD_SURV_ACC_OFF_TIME = { 0x20, 0x04 };
        private readonly byte[] GRP_CD_SURV_ACC_ON_TIME = { 0x20, 0x05 };
        private readonly byte[] GRP_CD_PARK_REC_SET = { 0x20, 0x06 };
        private readonly byte[] GRP_CD_ADV_MODE = { 0x30, 0x00 };
        private readonly byte[] GRP_CD_REC_FILE = { 0x30, 0x01 };

        /// <summary>ファイルバージョン</summary>
        private byte[] fileInfo;
        /// <summary>年月日時分</summary>
        private byte[] datetime;
        /// <summary>車番</summary>
        private byte[] vehicleNum = null;
        /// <summary>デバイスタイプ</summary>
        private byte[] deviceType = null;
        /// <summary>無線LAN設定番号1</summary>
        private byte[] wifiPass1;
        /// <summary>無線LAN設定番号2</summary>
        private byte[] wifiPass2;
        /// <summary>無線LAN設定番号3</summary>
        private byte[] wifiPass3;
        /// <summary>無線LAN設定番号4</summary>
        private byte[] wifiPass4;
        /// <summary>無線LAN設定番号5</summary>
        private byte[] wifiPass5;
        /// <summary>無線LAN設定番号6</summary>
        private byte[] wifiPass6;
        /// <summary>無線LAN設定番号7</summary>
        private byte[] wifiPass7;
        /// <summary>無線LAN設定番号8</summary>
        private byte[] wifiPass8;
        /// <summary>記録動作音</summary>
        private byte[] buzzAction;
        /// <summary>実践用ガイダンス・ボリューム</summary>
        private byte[] guidanceVolume;
        /// <summary>動作通報音</summary>
        private byte[] buzzOperation;
        /// <summary>未挿入時警告鳴動</summary>
        private byte[] buzzNoCard;
        /// <summary>無通信時警告鳴動</summary>
        private byte[] buzzSurv;
        /// <summary>G記録濃度レベル</summary>
        private byte[] gGdcLevel;
        /// <summary>G記録時間</summary>
        private byte[] gGdcTime;
        /// <summary>後方記録</summary>
        private byte[] rearRec;   //0 OFF
        /// <summary>後方記録開始距離</summary>
        private byte[] rearDist;
        /// <summary>後方記録開始速度</summary>
        private byte[] rearSpd;
        /// <summary>実践用GTRGレベル</summary>
        private byte[] gTrgLevel;
        /// <summary>実践用G記録時間</summary>
        private byte[] gTrgTime;
        /// <summary>PTRGレベル</summary>
        private byte[] pTrgLevel;
        /// <summary>PTRG記録時間</summary>
        private byte[] pTrgTime;
        /// <summary>GTRG交差点配慮停止</summary>
        private byte[] gTrgCross;
        /// <summary>速度感応OFF設定</summary>
        private byte[] modAngle;
        /// <summary>動画画質設定</summary>
        private byte[] qualityMode;
        /// <summary>動画記録音声オン</summary>
        private byte[] recSound;
        /// <summary>エンジンオフ後モード継続機能</summary>
        private byte[] inVehicleRec;
        /// <summary>駐車監視・長時間モードOn-Off設定</summary>
        private byte[] survRec;   //0 0:OFF 1:ON 2:長時間
        /// <summary>長時間記録ステップ数設定</summary>
        private byte[] opeTime;
        /// <summary>G強度X</summary>
        private byte[] survGSensorX;
        /// <summary>G強度Y</summary>
        private byte[] survGSensorY;   //0 0:OFF 1:ON
        /// <summary>電源OFFからの経過時間</summary>
        private byte[] survAccOffTime;
        /// <summary>電源ON中の合計走行時間</summary>
        private byte[] survAccOnTime;
        /// <summary>駐車監視Gセンサー補正設定</summary>
        private byte[] parkRecSet;   //0 0:OFF 1:ON
        /// <summary>上級者向け設定</summary>
        private byte[] advMode;   //0 0:OFF 1:ON
        /// <summary>最大記録ファイル数</summary>
        private byte[] recFileCnt;
        /// <summary>
        /// Holds the raw 8-byte records whose group code SetByteData did not recognise, including
        /// the checksum byte as loaded. GetOutputData and GetOutputCarnumData append them after the
        /// known records, so they pass through a load and save unchanged. Load and Load_SETINF
        /// clear the list. Marge can replace it with another instance's list object.
        /// </summary>
        private List<byte[]> unknownData = new List<byte[]>();

        /// <summary>
        /// ファイルバージョン
        /// </summary>
        public byte[] FileInfoData
        {
            // Returns the FILE_INFO record as it would be written, not the two raw version bytes.
            // For major 1 and minor 2, GetDataToBcd yields 00 01 01 02 FF FF FF FD. The last byte
            // is the XOR of the first seven: 00^01^01^02 = 02, the three 0xFF bytes turn it into
            // FD. The result is null when fileInfo is null, for example after loading a file that
            // has no FILE_INFO record.
            get
            {
                return GetDataToBcd(DataType.FileInfo);
            }
        }

        /// <summary>
        /// ファイルバージョン
        /// </summary>
        public byte[] FileInfo
        {
            // This getter, like the ones below, hands back the field's own array rather than a
            // copy. A caller that writes into it changes what this instance saves and how Equals
            // compares it.
            get { return fileInfo; }
        }

        /// <summary>
        /// 年月日時分
        /// </summary>
        public byte[] Datetime
        {
            // Holds five BCD bytes (two-digit year, month, day, hour, minute) in UTC as built by
            // SetDateTime. After SetDateTimeNone it holds five 0xFF bytes. It is null until one of
            // these is called or a DATETIME record is loaded or merged.
            get { return datetime; }
        }

        /// <summary>
        /// 車番
        /// </summary>
        public byte[] VehicleNum
        {
            // Holds four bytes, each with two BCD digits, read one by one by GetVehicleNumber1 to
            // GetVehicleNumber4. A byte of 0xFF marks that part as empty.
            get { return vehicleNum; }
        }

        /// <summary>
        /// デバイスタイプ
        /// </summary>
        public byte[] DeviceType
        {
            // Assigned only by SetByteData, from a record with group code 01 09, and nothing in
            // this class sets it otherwise. GetDataToBcd has no case for it, so neither Save nor
            // SaveCarnum writes it back.
            get { return deviceType; }
        }

        /// <summary>
        /// 無線LAN設定番号1
        /// </summary>
        public byte[] WifiPass1
        {
            // Each of the eight Wi-Fi fields holds five payload bytes, which fill the whole
            // payload area of a record. SetWifiPass sets all of them to 0xFF. GetOutputCarnumData
            // writes them only when its wifiReset argument is true.
            get { return wifiPass1; }
        }

        /// <summary>
        /// 無線LAN設定番号2
        /// </summary>
        public byte[] WifiPass2
        {
            get { return wifiPass2; }
        }

        /// <summary>
        /// 無線LAN設定番号3
        /// </summary>
        public byte[] WifiPass3
        {
            get { return wifiPass3; }
        }

        /// <summary>
        /// 無線LAN設定番号4
        /// </summary>
        public byte[] WifiPass4
        {
            get { return wifiPass4; }
        }

        /// <summary>
        /// 無線LAN設定番号5
        /// </summary>
        public byte[] WifiPass5
        {
            get { return wifiPass5; }
        }

        /// <summary>
        /// 無線LAN設定番号6
        /// </summary>
        public byte[] WifiPass6
        {
            get { return wifiPass6; }
        }

        /// <summary>
        /// 無線LAN設定番号7
        /// </summary>
        public byte[] WifiPass7
        {
            get { return wifiPass7; }
        }

        /// <summary>
        /// 無線LAN設定番号8
        /// </summary>
        public byte[] WifiPass8
        {
            get { return wifiPass8; }
        }

        /// <summary>
        /// 記録動作音
        /// </summary>
        public byte[] BuzzAction
        {
            get { return buzzAction; }
        }

        /// <summary>
        /// 実践用ガイダンス・ボリューム
        /// </summary>
        public byte[] GuidanceVolume
        {
            get { return guidanceVolume; }
        }

        /// <summary>
        /// 動作通知音
        /// </summary>
        public byte[] BuzzOperation
        {
            get { return buzzOperation; }
        }

        /// <summary>
        /// カードなし鳴動
        /// </summary>
        public byte[] BuzzNoCard
        {
            get { return buzzNoCard; }
        }

        /// <summary>
        /// 無線未接続アラート鳴動
        /// </summary>
        public byte[] BuzzSurv
        {
            get { return buzzSurv; }
        }

        /// <summary>
        /// G記録濃度レベル
        /// </summary>
        public byte[] GGdcLevel
        {
            get { return gGdcLevel; }
        }

        /// <summary>
        /// G記録時間レベル
        /// </summary>
        public byte[] GGdcTime
        {
            get { return gGdcTime; }
        }

        /// <summary>
        /// 後方記録機能
        /// </summary>
        public byte[] RearRec
        {
            get { return rearRec; }
        }

        /// <summary>
        /// 後方記録開始距離
        /// </summary>
        public byte[] RearDist
        {
            get { return rearDist; }
        }

        /// <summary>
        /// 後方記録開始速度
        /// </summary>
        public byte[] RearSpd
        {
            get { return rearSpd; }
        }

        /// <summary>
        /// 実践用GTRGレベル
        /// </summary>
        public byte[] GTrgLevel
        {
            get { return gTrgLevel; }
        }

        /// <summary>
        /// 実践用G記録時間
        /// </summary>
        public byte[] GTrgTime
        {
            get { return gTrgTime; }
        }

        /// <summary>
        /// PTRGレベル
        /// </summary>
        public byte[] PTrgLevel
        {
            get { return pTrgLevel; }
        }

        /// <summary>
        /// PTRG記録時間
        /// </summary>
        public byte[] PTrgTime
        {
            get { return pTrgTime; }
        }

        /// <summary>
        /// GTRG交差点配慮停止
        /// </summary>
        public byte[] GTrgCross
        {
            get { return gTrgCross; }
        }

        /// <summary>
        /// モディファイ角度
        /// </summary>
        public byte[] ModAngle
        {
            get { return modAngle; }
        }

        /// <summary>
        /// 動画画質設定
        /// </summary>
        public byte[] QualityMode
        {
            get { return qualityMode; }
        }

        /// <summary>
        /// 動画記録音声オン
        /// </summary>
        public byte[] RecSound
        {
            get { return recSound; }
        }

        /// <summary>
        /// エンジンオフ後モード継続
        /// </summary>
        public byte[] InVehicleRec
        {
            get { return inVehicleRec; }
        }

        /// <summary>
        /// セキュリティレコーディングモード
        /// </summary>
        public byte[] SurvRec
        {
            // The payload byte is 0 for off, 1 for on and 2 for the long-time mode, as decoded by
            // GetSurvRec.
            get { return survRec; }
        }

        /// <summary>
        /// ステップ数
        /// </summary>
        public byte[] OpeTime
        {
            get { return opeTime; }
        }

        /// <summary>
        /// G記録濃度レベルX
        /// </summary>
        public byte[] SurvGSensorX
        {
            get { return survGSensorX; }
        }

        /// <summary>
        /// G記録濃度レベルY
        /// </summary>
        public byte[] SurvGSensorY
        {
            get { return survGSensorY; }
        }

        /// <summary>
        /// 電源OFFからの経過時間
        /// </summary>
        public byte[] SurvAccOffTime
        {
            get { return survAccOffTime; }
        }

        /// <summary>
        /// 電源中の合計走行時間
        /// </summary>
        public byte[] SurvAccOnTime
        {
            get { return survAccOnTime; }
        }

        /// <summary>
        /// センサー補正後振動判定レベル 
        /// </summary>
        public byte[] ParkRecSet
        {
            get { return parkRecSet; }
        }

        /// <summary>
        /// 上級者向け設定
        /// </summary>
        public byte[] AdvMode
        {
            get { return advMode; }
        }

        /// <summary>
        /// 最大記録ファイル設定
        /// </summary>
        public byte[] RecFileCnt
        {
            get { return recFileCnt; }
        }

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingInfo()
        {
            // A new instance carries only the file version, taken from AppUtil.FileVersionMajor
            // and FileVersionMinor. Every setting field starts null, so GetOutputData on a fresh
            // instance yields just the FILE_INFO record and the fixed car-type record, 16 bytes.
            // The version bytes are raw casts, not BCD: minor version 10 is stored as 0x0A. In the
            // default unchecked context, values above 255 keep only their low 8 bits.
            this.fileInfo = new byte[2];
            this.fileInfo[0] = (byte)AppUtil.FileVersionMajor;
            this.fileInfo[1] = (byte)AppUtil.FileVersionMinor;
        }

        #endregion

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (!(obj is SettingInfo))
            {
                return false;
            }

            // Two instances are equal when their serialized records match byte for byte. That
            // output leaves out the vehicle number, the Wi-Fi fields and the device type, so
            // instances that differ only in those compare equal. The same settings with unknown
            // records in a different order compare unequal.
            byte[] bytes = this.GetOutputData();
            byte[] bytes2 = ((SettingInfo)obj).GetOutputData();

            // SequenceEqual requires equal lengths and the same byte at each index. ToArray only
            // makes copies of the two arrays before comparing them.
            return bytes.ToArray().SequenceEqual(bytes2.ToArray());
        }

        public override int GetHashCode()
        {
            return GetOutputData().GetHashCode();
        }

        /// <summary>
        /// 年月日時分を設定
        /// </summary>
        /// <param name="value"></param>
        public void SetDateTime(DateTime value)
        {
            // 時刻情報を付加
            value = DateTime.SpecifyKind(value, DateTimeKind.Local);
            // UTC時刻に変換
            DateTimeOffset t = value;

            //年月日時分を格納
            this.datetime = new byte[5] {
                NumToBcd(t.UtcDateTime.Year % 100, 1)[0],
                NumToBcd(t.UtcDateTime.Month, 1)[0],
                NumToBcd(t.UtcDateTime.Day, 1)[0],
                NumToBcd(t.UtcDateTime.Hour, 1)[0],
                NumToBcd(t.UtcDateTime.Minute, 1)[0]
            };
        }

        /// <summary>
        /// 日時なしを設定
        /// </summary>
        public void SetDateTimeNone()
        {
            //ファイル設定値を更新
            this.datetime = new byte[5] {
                SettingInfo.NODATA,
                SettingInfo.NODATA,
                SettingInfo.NODATA,
                SettingInfo.NODATA,
                SettingInfo.NODATA
            };
        }

        #region VehicleNum

        /// <summary>
        /// 車番1を取得
        /// </summary>
        public int? GetVehicleNumber1()
        {
            // Formats the byte as two hex digits and parses them as decimal, which reads a BCD
            // byte back as its number: 0x42 gives "42" and then 42. A byte of 0xFF means no value
            // and returns null. A byte with a nibble above 9, such as 0x3A, makes int.Parse throw
            // FormatException. Index 0 exists whenever vehicleNum comes from SetByteData or
            // SaveCarnum, which both give four bytes.
            if (this.vehicleNum != null && this.vehicleNum[0] != NODATA)
            {
                return int.Parse(this.vehicleNum[0].ToString("X2"));
            }
            else
            {
                return null;
            };
        }

        /// <summary>
        /// 車番2を取得
        /// </summary>
        public int? GetVehicleNumber2()
        {
            // Decodes byte 1 the same way. Each of the four parts is checked against 0xFF
            // separately, so some parts can be null while others have numbers.
            if (this.vehicleNum != null && this.vehicleNum[1] != NODATA)
            {
                return int.Parse(this.vehicleNum[1].ToString("X2"));
            }
            else
            {
                return null;
            };
        }

        /// <summary>
        /// 車番3を取得
        /// </summary>
        public int? GetVehicleNumber3()
        {
            if (this.vehicleNum != null && this.vehicleNum[2] != NODATA)
            {
                return int.Parse(this.vehicleNum[2].ToString("X2"));
            }
            else
            {
                return null;
            };
        }

        /// <summary>
        /// 車番4を取得
        /// </summary>
        public int? GetVehicleNumber4()
        {
            if (this.vehicleNum != null && this.vehicleNum[3] != NODATA)
            {
                return int.Parse(this.vehicleNum[3].ToString("X2"));
            }
            else
            {
                return null;
            };
        }

        #endregion VehicleNum

        #region DeviceType

        /// <summary>
        /// DeviceType
        /// </summary>
        public int? GetDeviceType()
        {
            // Unlike the vehicle number getters, this one has no 0xFF check. A device type byte of
            // 0xFF produces "FF", which int.Parse rejects with FormatException.
            if (this.deviceType != null)
            {
                return int.Parse(this.deviceType[0].ToString("X2"));
            }
            else
            {
                return null;
            };
        }

        #endregion

        #region BuzzAction

        /// <summary>
        /// 記録動作音を取得
        /// </summary>
        public int? GetBuzzAction()
        {
            // Reads the single payload byte as BCD through its hex text, so 0x01 gives 1. A null
            // result means the value was never loaded, set or merged into this instance.
            if (this.buzzAction != null)
            {
                return int.Parse(this.buzzAction[0].ToString("X2"));
            }
            else
            {
                return null;
            };
        }

        /// <summary>
        /// 記録動作音を設定
        /// </summary>
        /// <param name="value"></param>
        public void SetBuzzAction(int value)
        {
            //ファイル設定値を更新
            this.buzzAction = NumToBcd(value, 1);                    //記録動作音
        }

        #endregion

        #region GuidanceVolume

        /// <summary>
        /// 実践用ガイダンス・ボリュームを取得
        /// </summary>
        public int? GetGuidanceVolume()
        {
            if (this.guidanceVolume != null)
            {
                // BcdToString with size 1 does the same hex-text conversion as ToString("X2") on
                // byte 0, so 0x07 gives 7.
                return int.Parse(BcdToString(this.guidanceVolume, 1));
            }
            else
            {
                return null;
            };
        }

        /// <summary>
        /// 実践用ガイダンス・ボリュームを設定
        /// </summary>
        /// <param name="value"></param>
        public void SetGuidanceVolume(int value)
        {
            // One BCD byte holds two decimal digits, so values 0 to 99 round-trip. For 105,
            // NumToBcd keeps only the last two digits and stores 0x05, which reads back as 5.
            this.guidanceVolume = NumToBcd(value, 1);
        }

        #endregion

        #region BuzzOperation

        /// <summary>
        /// 動作通知音を取得
        /// </summary>
        public int? GetBuzzOperation()
        {
            if (this.buzzOperation != null)
            {
                // A stored 0x02 reads back as 2. A non-BCD byte here throws FormatException from
                // int.Parse.
                return int.Parse(this.buzzOperation[0].ToString("X2"));
            }
            else
            {
                return null;
            };
        }

        /// <summary>
        /// 動作通知音を設定
        /// </summary>
        /// <param name="value"></param>
        public void SetBuzzOperation(int value)
        {
            this.buzzOperation = NumToBcd(value, 1);                  //動作通知音
        }

        #endregion

        #region BuzzNoCard

        /// <summary>
        /// カードなし鳴動を取得
        /// </summary>
        public int? GetBuzzNoCard()
        {
            if (this.buzzNoCard != null)
            {
                return int.Parse(this.buzzNoCard[0].ToString("X2"));
            }
            else
            {
                return null;
            };
        }

        /// <summary>
        /// カードなし鳴動を設定
        /// </summary>
        public void SetBuzzNoCard(int value)
        {
            // Setting 1 gives the payload 0x01. When saved, the record is 03 07 01 FF FF FF FF 05:
            // 03^07^01 = 05, and the four 0xFF bytes cancel out of the XOR.
            this.buzzNoCard = NumToBcd(value, 1);
        }

        #endregion

        #region GGdcLevel

        /// <summary>
        /// G記録濃度レベルを取得
        /// </summary>
        public int? GetGGdcLevel()
        {
            if (this.gGdcLevel != null)
            {
                // Two BCD bytes carry four digits. {0x01, 0x50} becomes "0150", and int.Parse
                // gives 150 because the leading zero does not matter to it.
                return int.Parse(BcdToString(this.gGdcLevel, 2));
            }
            else
            {
                return null;
            };
        }

        /// <summary>
        /// G記録濃度レベルを設定
        /// </summary>
        public void SetGGdcLevel(int value)
        {
            //ファイル設定値を更新
            this.gGdcLevel = NumToBcd(value, 2);
        }

        #endregion

        #region GGdcTime

        /// <summary>
        /// G記録時間を設定
        /// </summary>
        public void SetGGdcTime(int value)
        {
            // Stored as one BCD byte, so only 0 to 99 survive. No decoding getter exists here; the
            // GGdcTime property exposes the raw byte.
            this.gGdcTime = NumToBcd(value, 1);
        }

        #endregion

        #region RearRec

        /// <summary>
        /// 後方記録を設定
        /// </summary>
        public void SetRearRec(bool valueOn, bool valueOff)
        {
            // valueOff is tested first, so when both flags are true the result is off (0). When
            // both are false, the default 0 also means off. Only valueOn alone gives 1. NumToBcd
            // of 0 or 1 with size 1 yields the byte 0x00 or 0x01.
            int value = 0;
            if (valueOff)
            {
                value = 0;
            }
            else if (valueOn)
            {
                value = 1;
            }
            this.rearRec = NumToBcd(value, 1);
        }

        /// <summary>
        /// 後方記録を取得
        /// </summary>
        public void GetRearRec(out bool? valueOn, out bool? valueOff)
        {
            // A null field sets both outputs to null, which lets a caller tell a setting absent
            // from the file apart from an explicit on or off.
            if (this.rearRec == null)
            {
                valueOn = null;
                valueOff = null;
                return;
            }

            // Byte 0x00 maps to (false, true) and 0x01 to (true, false). Any other byte, such as
            // 0xFF, gives (null, null) instead of throwing.
            if (this.rearRec[0] == 0)
            {
                valueOn = false; valueOff = true;
            }
            else if (this.rearRec[0] == 1)
            {
                valueOn = true; valueOff = false;
            }
            else
            {
                valueOn = null; valueOff = null;
            }
        }

        #endregion

        #region RearDist

        /// <summary>
        /// 後方記録開始距離
        /// </summary>
        public void SetRearDist(int value)
        {
            // The argument is an index, not a distance. Index 0 stores 10, 1 stores 15 and 2
            // stores 20, and any other index falls back to 15. The distance is kept as one BCD
            // byte, so 15 becomes 0x15. GetRearDist then returns 15, not the index 1, so a caller
            // needing the index back has to map the distance itself.
            int setVluea = 15;

            if (value == 0) { setVluea = SettingInfo.GTRG_CROSS_1; }
            else if (value == 1) { setVluea = 15; }
            else if (value == 2) { setVluea = SettingInfo.GTRG_CROSS_2; }

            this.rearDist = NumToBcd(setVluea, 1);
        }

        /// <summary>
        /// 後方記録開始距離を取得
        /// </summary>
        public int? GetRearDist()
        {
            if (this.rearDist != null)
            {
                // Returns the stored distance: byte 0x20 gives 20 and 0x10 gives 10.
                return int.Parse(BcdToString(this.rearDist, 1));
            }
            else
            {
                return null;
            };
        }

        #endregion

        #region RearSpd

        /// <summary>
        /// 後方記録開始速度を設定
        /// </summary>
        public void SetRearSpd(int value)
        {
            // The argument is an index: 0, 1, 2 and 3 store 60, 80, 100 and 120, and any other
            // index stores 60. Two BCD bytes are needed because 100 and 120 have three digits, so
            // 120 is stored as 0x01 0x20.
            int setVluea = 60;

            if (value == 0) { setVluea = 60; }
            else if (value == 1) { setVluea = 80; }
            else if (value == 2) { setVluea = 100; }
            else if (value == 3) { setVluea = 120; }

            this.rearSpd = NumToBcd(setVluea, 2);
        }

        /// <summary>
        /// 後方記録開始速度を取得
        /// </summary>
        public int? GetRearSpd()
        {
            if (this.rearSpd != null)
            {
                // Reads both bytes: {0x01, 0x00} becomes "0100" and then 100. Like GetRearDist, it
                // returns the stored speed rather than the index passed to SetRearSpd.
                return int.Parse(BcdToString(this.rearSpd, 2));
            }
            else
            {
                return null;
            };
        }

        #endregion

        #region GTrgLevel

        /// <summary>
        /// 実践用GTRGレベルを取得
        /// </summary>
        public int? GetGTrgLevel()
        {
            if (this.gTrgLevel != null)
            {
                // Reads two BCD bytes, so stored levels run from 0 to 9999. For example, {0x02,
                // 0x50} gives 250.
                return int.Parse(BcdToString(this.gTrgLevel, 2));
            }
            else
            {
                return null;
            };

        }

        /// <summary>
        /// 実践用GTRGレベルを設定
        /// </summary>
        public void SetGTrgLevel(int value)
        {
            // NumToBcd with size 2 covers 0 to 9999: 250 becomes 0x02 0x50. A larger value loses
            // its upper digits, so 12345 is stored as 0x23 0x45.
            this.gTrgLevel = NumToBcd(value, 2);
        }

        #endregion

        #region GTrgTime

        /// <summary>
        /// 実践用G記録時間を設定
        /// </summary>
        public void SetGTrgTime(int value)
        {
            // Stored in one BCD byte, 0 to 99. The raw byte is readable through the GTrgTime
            // property.
            this.gTrgTime = NumToBcd(value, 1);
        }

        #endregion

        #region PTrgLevel

        /// <summary>
        /// PTRGレベルを設定
        /// </summary>
        public void SetPTrgLevel(int value)
        {
            // Unlike GTrgLevel, this is one byte, so only 0 to 99 survive. SetByteData also reads
            // a single payload byte for this group code.
            this.pTrgLevel = NumToBcd(value, 1);
        }

        #endregion

        #region PTrgTime

        /// <summary>
        /// PTRG記録時間を設定
        /// </summary>
        public void SetPTrgTime(int value)
        {
            // Stored in one BCD byte, 0 to 99, matching the one-byte read in SetByteData.
            this.pTrgTime = NumToBcd(value, 1);
        }

        #endregion

        #region GTrgCross

        /// <summary>
        /// GTRG交差点配慮停止を取得
        /// </summary>
        public int? GetGTrgCross()
        {
            if (this.gTrgCross != null)
            {
                // Two BCD bytes: {0x00, 0x30} gives "0030" and then 30.
                return int.Parse(BcdToString(this.gTrgCross, 2));
            }
            else
            {
                return null;
            };
        }

        /// <summary>
        /// GTRG交差点配慮停止を設定
        /// </summary>
        public void SetGTrgCross(int value)
        {
            // Stored in two BCD bytes, so 0 to 9999 round-trip through GetGTrgCross.
            this.gTrgCross = NumToBcd(value, 2);
        }

        #endregion

        #region ModAngle

        /// <summary>
        /// 速度感応OFF設定を取得する
        /// </summary>
        /// <param name="isAuto">true = 自動設定（リセット）</param>
        public void GetModAngle(out bool? isAuto, out int? value)
        {
            // A field that was never loaded, set or merged gives null for both outputs.
            if (this.modAngle == null)
            {
                isAuto = null;
                value = null;
                return;
            }

            // Byte 0 is a mode and sign marker and byte 1 holds the magnitude as one BCD byte,
            // matching the layout SetModAngle writes.
            switch (this.modAngle[0])
            {
                // 0x80 means automatic. The value is reported as 0 and byte 1 is not read.
                case 0x80:
                    // 自動設定
                    isAuto = true;
                    value = 0;
                    break;
                case 0:
                case 1:
                    // 設定値
                    isAuto = false;
                    // Byte 1 is decoded as a BCD magnitude, and byte 0 equal to 1 makes it
                    // negative. {0x01, 0x25} gives -25 and {0x00, 0x25} gives 25. A non-BCD byte 1
                    // makes int.Parse throw FormatException out of this method.
                    int numValue = int.Parse(this.modAngle[1].ToString("X2"));
                    value = numValue * ((this.modAngle[0] == 1) ? -1 : 1);
                    break;
                // Any other first byte, for example 0xFF, leaves both outputs null.
                default:
                    isAuto = null;
                    value = null;
                    break;
            }
        }

        /// <summary>
        /// 速度感応OFF設定を設定する
        /// </summary>
        /// <param name="isAuto">true = 自動設定（リセット）</param>
        public void SetModAngle(bool isAuto, int value)
        {
            // When isAuto is true, value is ignored and {0x80, 0x00} is stored, which GetModAngle
            // reads back as (true, 0).
            if (isAuto)
            {
                // 自動設定（リセット）
                this.modAngle = new byte[] { 0x80, 0x00 };
            }
            else
            {
                this.modAngle = new byte[2];
                // The sign goes into byte 0 and the magnitude into byte 1, because NumToBcd is
                // given Math.Abs(value): -25 becomes {0x01, 0x25}. A magnitude above 99 keeps only
                // its last two digits, so -130 is stored as {0x01, 0x30}. Math.Abs throws
                // OverflowException for int.MinValue.
                this.modAngle[0] = (byte)((value >= 0) ? 0x00 : 0x01);
                this.modAngle[1] = NumToBcd(Math.Abs(value), 1)[0];
            }
        }

        #endregion

        #region QualityMode

        /// <summary>
        /// 動画画質設定を取得
        /// </summary>
        /// <returns></returns>
        public int? GetQualityMode()
        {
            if (this.qualityMode != null)
            {
                // Reads one BCD byte: 0x02 gives 2. A null field gives null.
                return int.Parse(BcdToString(this.qualityMode, 1));
            }
            else
            {
                return null;
            };
        }

        /// <summary>
        /// 動画画質設定を設定
        /// </summary>
        /// <param name="value"></param>
        public void SetQualityMode(int value)
        {
            // Stored as one BCD byte, so only 0 to 99 round-trip.
            this.qualityMode = NumToBcd(value, 1);
        }

        #endregion

        #region RecSound

        /// <summary>
        /// 動画記録音声オンを取得
        /// </summary>
        /// <returns></returns>
        public int? GetRecSound()
        {
            if (this.recSound != null)
            {
                // Reads one BCD byte, so 0x01 gives 1. Values 0 and 1 are what a flag-like setting
                // would store, though any BCD byte decodes.
                return int.Parse(BcdToString(this.recSound, 1));
            }
            else
            {
                return null;
            };
        }

        /// <summary>
        /// 動画記録音声オンを設定
        /// </summary>
        /// <param name="value"></param>
        public void SetRecSound(int value)
        {
            // Stored as one BCD byte. Values above 99 lose their hundreds digit.
            this.recSound = NumToBcd(value, 1);
        }

        #endregion

        #region WifiPass

        /// <summary>
        /// 無線LAN設定番号1～8を設定
        /// </summary>
        public void SetWifiPass()
        {
            // Sets all eight Wi-Fi fields to five NODATA bytes each. They reach a file only
            // through SaveCarnum with wifiReset true, where the first becomes 01 55 FF FF FF FF FF
            // AB. Here 01^55 = 54, and the odd count of five 0xFF bytes flips it to AB.
            this.wifiPass1 = new byte[5] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };          //無線LAN設定番号1
            this.wifiPass2 = new byte[5] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };          //無線LAN設定番号2
            this.wifiPass3 = new byte[5] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };          //無線LAN設定番号3
            this.wifiPass4 = new byte[5] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };          //無線LAN設定番号4
            this.wifiPass5 = new byte[5] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };          //無線LAN設定番号5
            this.wifiPass6 = new byte[5] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };          //無線LAN設定番号6
            this.wifiPass7 = new byte[5] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };          //無線LAN設定番号7
            this.wifiPass8 = new byte[5] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };          //無線LAN設定番号8
        }

        #endregion

        #region buzzSurv

        /// <summary>
        /// 無通信アラート鳴動を設定
        /// </summary>
        /// <param name="value"></param>
        public void SetBuzzSurv(int value)
        {
            //ファイル設定値を更新
            this.buzzSurv = NumToBcd(value, 1);
        }

        /// <summary>
        /// 無通信アラート鳴動を取得
        /// </summary>
        public int? GetBuzzSurv()
        {
            // Reads one BCD byte through its hex text. A stored 0xFF would throw FormatException
            // from int.Parse.
            if (this.buzzSurv != null)
            {
                return int.Parse(this.buzzSurv[0].ToString("X2"));
            }
            else
            {
                return null;
            };
        }

        #endregion

        #region SurvRec

        /// <summary>
        /// セキュリティレコーディングモードを設定する
        /// </summary>
        public void SetSurvRec(bool valueOn, bool valueOff)
        {
            // Uses the same precedence as SetRearRec, so off wins over on. This setter writes only
            // 0 or 1. The long-time value 2 can reach the field only from a loaded file or through
            // Marge.
            int value = 0;
            if (valueOff)
            {
                value = 0;
            }
            else if (valueOn)
            {
                value = 1;
            }
            this.survRec = NumToBcd(value, 1);
        }

        /// <summary>
        /// セキュリティレコーディングモードを取得する
        /// </summary>
        public void GetSurvRec(out bool? valueOn, out bool? valueOff, out int? valueMode)
        {
            if (this.survRec == null)
            {
                valueOn = null;
                valueOff = null;
                valueMode = null;
                return;
            }

            // 0 maps to off, 1 to on with mode 0, and 2 to on with mode 1. Any other byte makes
            // all three outputs null.
            if (this.survRec[0] == 0)
            {
                valueOn = false; valueOff = true; valueMode =0;
            }
            else if (this.survRec[0] == 1)
            {
                valueOn = true; valueOff = false; valueMode = 0;
            }
            else if (this.survRec[0] == 2)
            {
                valueOn = true; valueOff = false; valueMode = 1;
            }
            else
            {
                valueOn = null; valueOff = null; valueMode = null;
            }
        }

        #endregion

        #region ParkRecSet

        /// <summary>
        /// センサー補正機能を設定する
        /// </summary>
        public void SetParkRecSet(bool valueOn, bool valueOff)
        {
            // Stores 0x00 for off and 0x01 for on, with valueOff taking precedence when both are
            // true.
            int value = 0;
            if (valueOff)
            {
                value = 0;
            }
            else if (valueOn)
            {
                value = 1;
            }
            this.parkRecSet = NumToBcd(value, 1);
        }

        /// <summary>
        /// センサー補正機能を取得する
        /// </summary>
        public void GetParkRecSet(out bool? valueOn, out bool? valueOff)
        {
            if (this.parkRecSet == null)
            {
                valueOn = null;
                valueOff = null;
                return;
            }

            // Reading the flag back: 0x00 gives (false, true), 0x01 gives (true, false), and any
            // other byte gives (null, null).
            if (this.parkRecSet[0] == 0)
            {
                valueOn = false; valueOff = true;
            }
            else if (this.parkRecSet[0] == 1)
            {
                valueOn = true; valueOff = false;
            }
            else
            {
                valueOn = null; valueOff = null;
            }
        }

        #endregion

        #region InVehicleRec

        /// <summary>
        /// エンジンオフ後モード継続機能を設定する
        /// </summary>
        public void SetInVehicleRec(bool valueOn, bool valueOff)
        {
            // Uses the same on/off encoding as the other flag setters: one BCD byte, 0 or 1, with
            // off winning a tie.
            int value = 0;
            if (valueOff)
            {
                value = 0;
            }
            else if (valueOn)
            {
                value = 1;
            }
            this.inVehicleRec = NumToBcd(value, 1);
        }

        /// <summary>
        /// エンジンオフ後モード継続機能を取得する
        /// </summary>
        public void GetInVehicleRec(out bool? valueOn, out bool? valueOff)
        {
            if (this.inVehicleRec == null)
            {
                valueOn = null;
                valueOff = null;
                return;
            }

            // A byte other than 0 or 1, such as a 0xFF padding byte, gives (null, null).
            if (this.inVehicleRec[0] == 0)
            {
                valueOn = false; valueOff = true;
            }
            else if (this.inVehicleRec[0] == 1)
            {
                valueOn = true; valueOff = false;
            }
            else
            {
                valueOn = null; valueOff = null;
            }
        }

        #endregion

        #region OpeTime

        /// <summary>
        /// 長時間記録機能を設定する
        /// </summary>
        public void SetOpeTime(bool valueOn, bool valueOff)
        {
            // Although this is written through the same one-byte BCD path as the numeric settings,
            // it only ever stores 0 or 1 from the two flags.
            int value = 0;
            if (valueOff)
            {
                value = 0;
            }
            else if (valueOn)
            {
                value = 1;
            }
            this.opeTime = NumToBcd(value, 1);
        }

        /// <summary>
        /// 長時間記録機能を取得する
        /// </summary>
        public void GetOpeTime(out bool? valueOn, out bool? valueOff)
        {
            if (this.opeTime == null)
            {
                valueOn = null;
                valueOff = null;
                return;
            }

            // Decodes byte 0 only. SetByteData loads one payload byte for this code.
            if (this.opeTime[0] == 0)
            {
                valueOn = false; valueOff = true;
            }
            else if (this.opeTime[0] == 1)
            {
                valueOn = true; valueOff = false;
            }
            else
            {
                valueOn = null; valueOff = null;
            }
        }

        #endregion

        #region survAccOffTime

        /// <summary>
        /// 電源OFFからの経過時間を設定する
        /// </summary>
        public void SetSurvAccOffTime(int value)
        {
            // The argument is an index: 0, 1, 2 and 3 store 0, 30, 60 and 180, and any other index
            // stores 30. The value 180 has three digits, which is why two BCD bytes are used: 0x01
            // 0x80.
            int setVluea = SettingInfo.GTRG_CROSS_3;

            if (value == 0) { setVluea = 0; }
            else if (value == 1) { setVluea = SettingInfo.GTRG_CROSS_3; }
            else if (value == 2) { setVluea = 60; }
            else if (value == 3) { setVluea = 180; }

            this.survAccOffTime = NumToBcd(setVluea, 2);
        }

        /// <summary>
        /// 電源OFFからの経過時間を取得する
        /// </summary>
        public int? GetSurvAccOffTime()
        {
            if (this.survAccOffTime != null)
            {
                // Returns the stored number, not the index. {0x01, 0x80} becomes "0180" and then
                // 180.
                return int.Parse(BcdToString(this.survAccOffTime, 2));
            }
            else
            {
                return null;
            };
        }

        #endregion

        #region survAccOnTime

        /// <summary>
        /// 電源ON中の合計走行時間を設定する
        /// </summary>
        public void SetSurvAccOnTime(int value)
        {
            // Uses the same index table as SetSurvAccOffTime, 0, 30, 60 or 180, with 30 as the
            // fallback for unknown indexes.
            int setVluea = SettingInfo.GTRG_CROSS_3;

            if (value == 0) { setVluea = 0; }
            else if (value == 1) { setVluea = SettingInfo.GTRG_CROSS_3; }
            else if (value == 2) { setVluea = 60; }
            else if (value == 3) { setVluea = 180; }

            this.survAccOnTime = NumToBcd(setVluea, 2);
        }

        /// <summary>
        /// 電源ON中の合計走行時間を取得する
        /// </summary>
        public int? GetSurvAccOnTime()
        {
            if (this.survAccOnTime != null)
            {
                // Reads both bytes: {0x00, 0x60} gives 60.
                return int.Parse(BcdToString(this.survAccOnTime, 2));
            }
            else
            {
                return null;
            };
        }

        #endregion

        #region SurvGSensor

        /// <summary>
        /// 駐車記録G補正Xを設定する
        /// </summary>
        public void SetSurvGSensorX(int value)
        {
            // Stored as two BCD bytes, so 0 to 9999 round-trip. For example, 1200 becomes 0x12
            // 0x00.
            this.survGSensorX = NumToBcd(value, 2);
        }

        /// <summary>
        /// 駐車記録G補正Xを取得する
        /// </summary>
        public int? GetSurvGSensorX()
        {
            if (this.survGSensorX != null)
            {
                return int.Parse(BcdToString(this.survGSensorX, 2));
            }
            else
            {
                return null;
            };
        }

        /// <summary>
        /// 駐車記録G補正Yを設定する
        /// </summary>
        public void SetSurvGSensorY(bool valueOn, bool valueOff)
        {
            // Although the field is a G-sensor setting, this setter writes an on/off flag of 0 or
            // 1 in a single BCD byte.
            int value = 0;
            if (valueOff)
            {
                value = 0;
            }
            else if (valueOn)
            {
                value = 1;
            }
            this.survGSensorY = NumToBcd(value, 1);
        }

        /// <summary>
        /// 駐車記録G補正Yを取得する
        /// </summary>
        public void GetSurvGSensorY(out bool? valueOn, out bool? valueOff)
        {
            if (this.survGSensorY == null)
            {
                valueOn = null;
                valueOff = null;
                return;
            }

            // Only byte 0 is inspected, however many payload bytes the field holds.
            if (this.survGSensorY[0] == 0)
            {
                valueOn = false; valueOff = true;
            }
            else if (this.survGSensorY[0] == 1)
            {
                valueOn = true; valueOff = false;
            }
            else
            {
                valueOn = null; valueOff = null;
            }
        }

        #endregion

        #region AdvMode

        /// <summary>
        /// 上級者向け設定を設定する
        /// </summary>
        public void SetAdvMode(bool valueOn, bool valueOff)
        {
            // Stores 0x00 for off and 0x01 for on. valueOff is checked first.
            int value = 0;
            if (valueOff)
            {
                value = 0;
            }
            else if (valueOn)
            {
                value = 1;
            }
            this.advMode = NumToBcd(value, 1);
        }

        /// <summary>
        /// 上級者向け設定を取得する
        /// </summary>
        public void GetAdvMode(out bool? valueOn, out bool? valueOff)
        {
            if (this.advMode == null)
            {
                valueOn = null;
                valueOff = null;
                return;
            }

            // Any value other than 0 or 1 yields (null, null), so a caller can detect a byte it
            // does not understand.
            if (this.advMode[0] == 0)
            {
                valueOn = false; valueOff = true;
            }
            else if (this.advMode[0] == 1)
            {
                valueOn = true; valueOff = false;
            }
            else
            {
                valueOn = null; valueOff = null;
            }
        }

        #endregion

        #region RecFileCnt

        /// <summary>
        /// 最大記録ファイル設定を設定する
        /// </summary>
        public void SetRecFileCnt(int value)
        {
            // Two BCD bytes allow counts up to 9999: 500 is stored as 0x05 0x00.
            this.recFileCnt = NumToBcd(value, 2);
        }

        /// <summary>
        /// 最大記録ファイル設定を取得する
        /// </summary>
        public int? GetRecFileCnt()
        {
            if (this.recFileCnt != null)
            {
                // {0x05, 0x00} becomes "0500" and then 500.
                return int.Parse(BcdToString(this.recFileCnt, 2));
            }
            else
            {
                return null;
            };
        }

        #endregion

        #region marge

        /// <summary>
        /// 設定値をマージ（設定ファイルで更新していない場合補填する）
        /// </summary>
        /// <param name="info"></param>
        public void Marge(SettingInfo info)
        {
            //情報取得が未設定の場合、旧設定をセットする
            if (this.datetime == null)
            {
                // Values already present on this instance win. Only null fields take the value
                // from info, and if info's field is also null the field stays null. Arrays are
                // assigned by reference, so after merging both instances share those arrays.
                // fileInfo, deviceType and the Wi-Fi fields are not part of the merge.
                this.datetime = info.Datetime;
            }

            if (this.vehicleNum == null)
            {
                this.vehicleNum = info.VehicleNum;
            }

            if (this.buzzAction == null)
            {
                this.buzzAction = info.BuzzAction;
            }

            if (this.guidanceVolume == null)
            {
                this.guidanceVolume = info.GuidanceVolume;
            }

            if (this.buzzOperation == null)
            {
                this.buzzOperation = info.BuzzOperation;
            }

            if (this.buzzNoCard == null)
            {
                this.buzzNoCard = info.BuzzNoCard;
            }

            // Reads info's private field directly, which has the same effect as the BuzzSurv
            // property.
            if (this.buzzSurv == null)
            {
                this.buzzSurv = info.buzzSurv;
            }

            if (this.gGdcLevel == null)
            {
                this.gGdcLevel = info.GGdcLevel;
            }

            if (this.gGdcTime == null)
            {
                this.gGdcTime = info.GGdcTime;
            }

            if (this.rearRec == null)
            {
                this.rearRec = info.rearRec;
            }

            if (this.rearDist == null)
            {
                this.rearDist = info.rearDist;
            }

            if (this.rearSpd == null)
            {
                this.rearSpd = info.rearSpd;
            }


            if (this.gTrgLevel == null)
            {
                this.gTrgLevel = info.GTrgLevel;
            }

            if (this.gTrgTime == null)
            {
                this.gTrgTime = info.GTrgTime;
            }

            if (this.pTrgLevel == null)
            {
                this.pTrgLevel = info.PTrgLevel;
            }

            if (this.pTrgTime == null)
            {
                this.pTrgTime = info.PTrgTime;
            }

            if (this.gTrgCross == null)
            {
                this.gTrgCross = info.GTrgCross;
            }

            if (this.modAngle == null)
            {
                this.modAngle = info.ModAngle;
            }

            if (this.qualityMode == null)
            {
                this.qualityMode = info.QualityMode;
            }

            if (this.recSound == null)
            {
                this.recSound = info.RecSound;
            }

            if (this.inVehicleRec == null)
            {
                this.inVehicleRec = info.inVehicleRec;
            }

            if (this.survRec == null)
            {
                this.survRec = info.survRec;
            }

            if (this.opeTime == null)
            {
                this.opeTime = info.opeTime;
            }

            if (this.survGSensorX == null)
            {
                this.survGSensorX = info.survGSensorX;
            }

            if (this.survGSensorY == null)
            {
                this.survGSensorY = info.survGSensorY;
            }

            if (this.survAccOffTime == null)
            {
                this.survAccOffTime = info.survAccOffTime;
            }

            if (this.survAccOnTime == null)
            {
                this.survAccOnTime = info.survAccOnTime;
            }

            if (this.parkRecSet == null)
            {
                this.parkRecSet = info.parkRecSet;
            }

            if (this.advMode == null)
            {
                this.advMode = info.advMode;
            }

            if (this.recFileCnt == null)
            {
                this.recFileCnt = info.recFileCnt;
            }

            //未定義領域はそのままにしておく
            if (this.unknownData.Count == 0)
            {
                // The unknown records from info are taken only when this instance has none of its
                // own. The list object itself is assigned, not copied.
                this.unknownData = info.unknownData;
            }
        }

        #endregion

        /// <summary>
        /// ファイルから読み込み（Sport属性あり読込み）
        /// </summary>
        /// <param name="path"></param>
        public void Load_SETINF(string path)
        {
            // Every listed field is reset before reading, so a record absent from the file leaves
            // its field null rather than keeping an earlier value. Marge depends on null to find
            // such gaps. fileInfo is cleared too, so the constructor's version is replaced only if
            // the file contains a FILE_INFO record.
            this.fileInfo = null;
            this.datetime = null;
            this.vehicleNum = null;
            this.wifiPass1 = null;
            this.wifiPass2 = null;
            this.wifiPass3 = null;
            this.wifiPass4 = null;
            this.wifiPass5 = null;
            this.wifiPass6 = null;
            this.wifiPass7 = null;
            this.wifiPass8 = null;
            this.buzzAction = null;
            this.guidanceVolume = null;
            this.buzzOperation = null;
            this.buzzNoCard = null;
            this.buzzSurv = null;
            this.gGdcLevel = null;
            this.gGdcTime = null;
            this.rearRec = null;
            this.rearDist = null;
            this.rearSpd = null;
            this.gTrgLevel = null;
            this.gTrgTime = null;
            this.pTrgLevel = null;
            this.pTrgTime = null;
            this.gTrgCross = null;
            this.modAngle = null;
            this.qualityMode = null;
            this.recSound = null;
            this.inVehicleRec = null;
            this.survRec = null;
            this.opeTime = null;
            this.survGSensorX = null;
            this.survGSensorY = null;
            this.survAccOffTime = null;
            this.survAccOnTime = null;
            this.parkRecSet = null;
            this.advMode = null;
            this.recFileCnt = null;
            this.unknownData.Clear();

            byte[] bs = null;

            // バイナリファイルとして開く
            using (FileStream fsr = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                // FileStream の Length プロパティで ファイルサイズを取得し
                // その Byte数分の Byte配列を用意
                bs = new byte[fsr.Length];

                // Byte配列 に読み込む
                fsr.Read(bs, 0, bs.Length);
            }

            if (bs != null)
            {
                //ヘッダ情報より項目数を取得
                int size = (int)bs[8];

                // Byte 8 of the header holds the record count, and records start at offset 24,
                // eight bytes each. A count of 3 gives cursors 24, 32 and 40, stopping before 48.
                // One byte allows at most 255 records. A file under 9 bytes fails at bs[8], and
                // one shorter than 24 plus the count times 8 makes Array.Copy throw
                // ArgumentException after the fields have been cleared.
                for (int cursol = 24; cursol < 24 + size * 8; cursol += 8)
                {
                    // A fresh array is made per record because SetByteData may keep the array
                    // itself in unknownData. Reusing one buffer would make every kept record refer
                    // to the same bytes.
                    byte[] data = new byte[8];
                    Array.Copy(bs, cursol, data, 0, 8);

                    // Records with a bad checksum are skipped and records with an unknown group
                    // code are kept aside; SetByteData returns false for both.
                    SetByteData(data);
                };
            }
        }

        /// <summary>
        /// ファイルから読み込み
        /// </summary>
        /// <param name="path"></param>
        public void Load(string path)
        {
            // Clears the fields the same way as Load_SETINF, so that fields missing from this file
            // stay null.
            this.fileInfo = null;
            this.datetime = null;
            this.vehicleNum = null;
            this.wifiPass1 = null;
            this.wifiPass2 = null;
            this.wifiPass3 = null;
            this.wifiPass4 = null;
            this.wifiPass5 = null;
            this.wifiPass6 = null;
            this.wifiPass7 = null;
            this.wifiPass8 = null;
            this.buzzAction = null;
            this.guidanceVolume = null;
            this.buzzOperation = null;
            this.buzzNoCard = null;
            this.buzzSurv = null;
            this.gGdcLevel = null;
            this.gGdcTime = null;
            this.rearRec = null;
            this.rearDist = null;
            this.rearSpd = null;
            this.gTrgLevel = null;
            this.gTrgTime = null;
            this.pTrgLevel = null;
            this.pTrgTime = null;
            this.gTrgCross = null;
            this.modAngle = null;
            this.qualityMode = null;
            this.recSound = null;
            this.inVehicleRec = null;
            this.survRec = null;
            this.opeTime = null;
            this.survGSensorX = null;
            this.survGSensorY = null;
            this.survAccOffTime = null;
            this.survAccOnTime = null;
            this.parkRecSet = null;
            this.advMode = null;
            this.recFileCnt = null;
            this.unknownData.Clear();

            byte[] bs = null;

            // バイナリファイルとして開く
            using (FileStream fsr = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                // FileStream の Length プロパティで ファイルサイズを取得し
                // その Byte数分の Byte配列を用意
                bs = new byte[fsr.Length];

                // Byte配列 に読み込む
                fsr.Read(bs, 0, bs.Length);
            }

            if (bs != null)
            {
                // Reads the whole file as back-to-back records from offset 0, with no header,
                // which matches the layout Save writes. The 0xFF padding from Save parses as
                // records with code FF FF and a matching checksum, since seven 0xFF bytes XOR to
                // 0xFF; SetByteData drops them. A length that is not a multiple of 8 makes the
                // last Array.Copy throw ArgumentException.
                for (int cursol = 0; cursol < bs.Length; cursol += 8)
                {
                    // A new array per slice, for the same reason as in Load_SETINF: unknown
                    // records are kept by reference.
                    byte[] data = new byte[8];
                    Array.Copy(bs, cursol, data, 0, 8);

                    // 各項目の値を保持
                    SetByteData(data);
                };
            }
        }

        /// <summary>
        /// ファイル保存
        /// </summary>
        /// <param name="path"></param>
        public void Save(string path)
        {
            // Builds the records before touching the file, so an exception while building leaves
            // any existing file as it was.
            byte[] writeData = this.GetOutputData();

            if (File.Exists(path) == true)
            {
                // This local is System.IO.FileInfo and shadows the byte[] field named fileInfo
                // inside this block, so the field is not changed. Setting Attributes to Normal
                // clears the read-only flag, without which File.Create on a read-only file throws
                // UnauthorizedAccessException.
                FileInfo fileInfo = new FileInfo(path);
                fileInfo.Attributes = FileAttributes.Normal;
            }

            // バイナリファイルとして開く
            using (BinaryWriter br = new BinaryWriter(File.Create(path)))
            {
                // データを書込む
                br.Write(writeData, 0, writeData.Length);

                //規定サイズまで0xFFで埋める
                int count = SportsDriveRecorder.Const.CommonConst.FILE_SIZE_SETTING_WRITE - writeData.Length;
                // Pads one 0xFF byte at a time up to CommonConst.FILE_SIZE_SETTING_WRITE. If the
                // records already reach or pass that size, count is zero or negative, no padding
                // is written and the records are not cut.
                Byte[] d = { 0xFF };
                for (int num = 0; num < count; num++)
                {
                    br.Write(d);
                };
            }
        }

        /// <summary>
        /// ファイル保存
        /// </summary>
        /// <param name="path"></param>
        public void SaveCarnum(string path, bool wifiReset)
        {
            // A missing vehicle number is written as four NODATA bytes, so this file always
            // carries a vehicle-number record that GetVehicleNumber1 to 4 read as null. The
            // assignment stays on the instance after saving.
            if (this.vehicleNum == null)
            {
                this.vehicleNum = new byte[] {0xff,0xff,0xff,0xff};
            }

            // This output holds only the FILE_INFO record, the vehicle number, the Wi-Fi records
            // when wifiReset is true, and then the unknown records. The other settings are
            // omitted.
            byte[] writeData = this.GetOutputCarnumData(wifiReset);

            if (File.Exists(path) == true)
            {
                // As in Save, this local FileInfo is the file-system class and not the field.
                // Clearing the attributes lets File.Create overwrite a read-only file.
                FileInfo fileInfo = new FileInfo(path);
                fileInfo.Attributes = FileAttributes.Normal;
            }

            // バイナリファイルとして開く
            using (BinaryWriter br = new BinaryWriter(File.Create(path)))
            {
                // データを書込む
                br.Write(writeData, 0, writeData.Length);

                //規定サイズまで0xFFで埋める
                int count = SportsDriveRecorder.Const.CommonConst.FILE_SIZE_SETTING_WRITE - writeData.Length;
                // Pads with single 0xFF bytes to the same fixed size as Save, so Load can read the
                // result as 8-byte records.
                Byte[] d = { 0xFF };
                for (int num = 0; num < count; num++)
                {
                    br.Write(d);
                };
            }

        }

        #region Util



        /// <summary>
        /// value: 読込み対象
        /// low:   下限値
        /// high:  上限値
        /// 指定される値が範囲内かどうか
        /// isAccept = true
        ///   low  <= value and value <= high
        /// isAccept = false
        ///   low  <  value and value <  high
        /// </summary>
        public static bool checkRange<Type>(Type tTarget, Type tLow, Type tHigh, bool isPermission) where Type : IComparable
        {
            // iLow compares the target to low, and iHigh compares high to the target. Both being
            // at least 0 means low <= target <= high. checkRange(5, 1, 5, true) is true because
            // the bounds are included. checkRange(5, 1, 5, false) is false because iHigh is 0 and
            // the bounds are excluded.
            bool blnResult = false;
            int iLow = tTarget.CompareTo(tLow);
            int iHigh = tHigh.CompareTo(tTarget);
            if (isPermission && (iLow >= 0 && iHigh >= 0))
            {
                // 範囲にあり
                blnResult = true;
            }
            else if (!isPermission && (iLow > 0 && iHigh > 0))
            {
                // 範囲にあり
                blnResult = true;
            }
            return blnResult;
        }
        #endregion

        #region Privater

        /// <summary>
        /// ヘッダー情報のバイナリを返します
        /// </summary>
        /// <returns></returns>
        private byte[] GetOutputData()
        {
            // Builds the 8-byte records in DataType order, leaving out null fields, the vehicle
            // number and the Wi-Fi fields. Save, Equals and GetHashCode use it.
            List<byte[]> allItem = new List<byte[]>();

            foreach (DataType type in Enum.GetValues(typeof(DataType)))
            {
                byte[] value = GetDataToBcd(type);
                // A null value means the field was never set, loaded or merged. Such a record is
                // left out of the file entirely rather than written as 0xFF.
                if (value != null
                    && type.Equals(DataType.VehicleNum) == false
                    && type.Equals(DataType.WiFiPass1) == false
                    && type.Equals(DataType.WiFiPass2) == false
                    && type.Equals(DataType.WiFiPass3) == false
                    && type.Equals(DataType.WiFiPass4) == false
                    && type.Equals(DataType.WiFiPass5) == false
                    && type.Equals(DataType.WiFiPass6) == false
                    && type.Equals(DataType.WiFiPass7) == false
                    && type.Equals(DataType.WiFiPass8) == false)
                {
                    allItem.Add(value);
                }
            }

            // Unknown records always follow the known ones, whatever their position in the loaded
            // file. A load and save can therefore change the record order.
            allItem.AddRange(this.unknownData);

            // Each entry is exactly ITEM_BYTE_COUNT bytes: CreateItemBytes and the CarType literal
            // produce 8, and unknown records come from 8-byte slices. The buffer is count times 8
            // with no gaps; FILE_INFO, the car type and one setting make 24 bytes.
            byte[] bytes = new byte[allItem.Count * ITEM_BYTE_COUNT];
            int i = 0;

            foreach (byte[] item in allItem)
            {
                Array.Copy(item, 0, bytes, i, ITEM_BYTE_COUNT);
                i += ITEM_BYTE_COUNT;
            }

            return bytes;
        }
        /// <summary>
        /// ヘッダー情報のバイナリを返します
        /// </summary>
        /// <returns></returns>
        private byte[] GetOutputCarnumData(bool wifiReset)
        {
            // Uses the same walk over DataType as GetOutputData, but keeps only the members tested
            // below.
            List<byte[]> allItem = new List<byte[]>();

            foreach (DataType type in Enum.GetValues(typeof(DataType)))
            {
                byte[] value = GetDataToBcd(type);
                // FILE_INFO and the vehicle number are written whenever they are non-null,
                // whatever wifiReset is.
                if (value != null && type.Equals(DataType.FileInfo))
                {
                    allItem.Add(value);
                }
                else if (value != null && type.Equals(DataType.VehicleNum))
                {
                    allItem.Add(value);
                }
                else if (value != null && type.Equals(DataType.WiFiPass1)
                    || value != null && type.Equals(DataType.WiFiPass2)
                    || value != null && type.Equals(DataType.WiFiPass3)
                    || value != null && type.Equals(DataType.WiFiPass4)
                    || value != null && type.Equals(DataType.WiFiPass5)
                    || value != null && type.Equals(DataType.WiFiPass6)
                    || value != null && type.Equals(DataType.WiFiPass7)
                    || value != null && type.Equals(DataType.WiFiPass8))
                {
                    // && binds tighter than ||, so the condition above means "non-null and one of
                    // the Wi-Fi members". With wifiReset false those records are skipped, so no
                    // Wi-Fi record appears in the file.
                    if (wifiReset)
                    {
                        allItem.Add(value);
                    }
                }
            }

            // Unknown records are appended here as well, after the vehicle and Wi-Fi records.
            allItem.AddRange(this.unknownData);

            byte[] bytes = new byte[allItem.Count * ITEM_BYTE_COUNT];
            int i = 0;

            foreach (byte[] item in allItem)
            {
                Array.Copy(item, 0, bytes, i, ITEM_BYTE_COUNT);
                i += ITEM_BYTE_COUNT;
            }

            return bytes;
        }

        /// <summary>
        /// 設定値のByte配列を取得します
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private byte[] GetDataToBcd(DataType type)
        {
            // Starts as null and stays null for a field that is unset, or for a DataType with no
            // case. Each case wraps its field with its group code through CreateItemBytes, which
            // adds the 0xFF fill and the checksum.
            byte[] bcd = null;
            switch (type)
            {
                case DataType.FileInfo:
                    if (this.fileInfo != null)
                    {
                        // The two version bytes fill payload positions 2 and 3, and positions 4 to
                        // 6 stay 0xFF.
                        bcd = CreateItemBytes(GRP_CD_FILE_INFO, this.fileInfo);
                    }
                    break;
                // The car-type record is this fixed literal whatever was loaded. It does not go
                // through CreateItemBytes.
                case DataType.CarType:
                    //車種は固定値
                    bcd = new byte[] { 0x00, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                    break;
                case DataType.DateTime:
                    if (this.datetime != null)
                    {
                        // The five date bytes fill the whole payload area, so the checksum is the
                        // only byte after them.
                        bcd = CreateItemBytes(GRP_CD_DATETIME, this.datetime);
                    }
                    break;
                case DataType.VehicleNum:
                    if (this.vehicleNum != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_VEHICLENUM, this.vehicleNum);
                    }
                    break;
                case DataType.WiFiPass1:
                    if (this.wifiPass1 != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_WIFI_PASS1, this.wifiPass1);
                    }
                    break;
                case DataType.WiFiPass2:
                    if (this.wifiPass2 != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_WIFI_PASS2, this.wifiPass2);
                    }
                    break;
                case DataType.WiFiPass3:
                    if (this.wifiPass3 != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_WIFI_PASS3, this.wifiPass3);
                    }
                    break;
                case DataType.WiFiPass4:
                    if (this.wifiPass4 != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_WIFI_PASS4, this.wifiPass4);
                    }
                    break;
                case DataType.WiFiPass5:
                    if (this.wifiPass5 != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_WIFI_PASS5, this.wifiPass5);
                    }
                    break;
                case DataType.WiFiPass6:
                    if (this.wifiPass6 != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_WIFI_PASS6, this.wifiPass6);
                    }
                    break;
                case DataType.WiFiPass7:
                    if (this.wifiPass7 != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_WIFI_PASS7, this.wifiPass7);
                    }
                    break;
                case DataType.WiFiPass8:
                    if (this.wifiPass8 != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_WIFI_PASS8, this.wifiPass8);
                    }
                    break;
                case DataType.BuzzAction:
                    if (this.buzzAction != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_BUZZ_ACTION, this.buzzAction);
                    }
                    break;
                case DataType.GuidanceVolume:
                    if (this.guidanceVolume != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_GDC_VOLUME, this.guidanceVolume);
                    }
                    break;
                case DataType.BuzzOperation:
                    if (this.buzzOperation != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_BUZZ_OPERATION, this.buzzOperation);
                    }
                    break;
                case DataType.BuzzNoCard:
                    if (this.buzzNoCard != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_BUZZ_NOCARD, this.buzzNoCard);
                    }
                    break;
                case DataType.BuzzSurv:
                    if (this.buzzSurv != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_BUZZ_SURV, this.buzzSurv);
                    }
                    break;
                case DataType.GGdcLelvel:
                    if (this.gGdcLevel != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_GGDC_LEVEL, this.gGdcLevel);
                    }
                    break;
                case DataType.GGdcTime:
                    if (this.gGdcTime != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_GGDC_TIME, this.gGdcTime);
                    }
                    break;
                case DataType.RearRec:
                    if (this.rearRec != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_REAR_RECORD, this.rearRec);
                    }
                    break;
                case DataType.RearDist:
                    if (this.rearDist != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_REAR_DIST, this.rearDist);
                    }
                    break;
                case DataType.RearSpd:
                    if (this.rearSpd != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_REAR_SPD, this.rearSpd);
                    }
                    break;
                case DataType.GTrgLevel:
                    if (this.gTrgLevel != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_GTRG_LEVEL, this.gTrgLevel);
                    }
                    break;
                case DataType.GTrgTime:
                    if (this.gTrgTime != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_GTRG_TIME, this.gTrgTime);
                    }
                    break;
                case DataType.PTrgLevel:
                    if (this.pTrgLevel != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_PTRG_LEVEL, this.pTrgLevel);
                    }
                    break;
                case DataType.PTrgTime:
                    if (this.pTrgTime != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_PTRG_TIME, this.pTrgTime);
                    }
                    break;
                case DataType.GtrgCross:
                    if (this.gTrgCross != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_GTRG_CROSS, this.gTrgCross);
                    }
                    break;
                case DataType.ModAngle:
                    if (this.modAngle != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_MOD_ANGL, this.modAngle);
                    }
                    break;
                case DataType.QualityMode:
                    if (this.qualityMode != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_QLT_MODE, this.qualityMode);
                    }
                    break;
                case DataType.RecSound:
                    if (this.recSound != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_REC_SOUND, this.recSound);
                    }
                    break;
                case DataType.InVehicleRec:
                    if (this.inVehicleRec != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_INVEHICLE_REC, this.inVehicleRec);
                    }
                    break;
                case DataType.SurvRec:
                    if (this.survRec != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_SURV_REC, this.survRec);
                    }
                    break;
                case DataType.OpeTime:
                    if (this.opeTime != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_OPE_TIME, this.opeTime);
                    }
                    break;
                case DataType.SurvGSensorX:
                    if (this.survGSensorX != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_SURV_G_SENSOR_X, this.survGSensorX);
                    }
                    break;
                case DataType.SurvGSensorY:
                    if (this.survGSensorY != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_SURV_G_SENSOR_Y, this.survGSensorY);
                    }
                    break;
                case DataType.SurvAccOffTime:
                    if (this.survAccOffTime != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_SURV_ACC_OFF_TIME, this.survAccOffTime);
                    }
                    break;
                case DataType.SurvAccOnTime:
                    if (this.survAccOnTime != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_SURV_ACC_ON_TIME, this.survAccOnTime);
                    }
                    break;
                case DataType.ParkRecSet:
                    if (this.parkRecSet != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_PARK_REC_SET, this.parkRecSet);
                    }
                    break;
                case DataType.AdvMode:
                    if (this.advMode != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_ADV_MODE, this.advMode);
                    }
                    break;
                case DataType.RecFileCnt:
                    if (this.recFileCnt != null)
                    {
                        bcd = CreateItemBytes(GRP_CD_REC_FILE, this.recFileCnt);
                    }
                    break;
            };

            return bcd;
        }

        /// <summary>
        /// 読込んだデータを解析し項目にセットします
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private bool SetByteData(byte[] item)
        {
            // Slices from Load and Load_SETINF are always 8 bytes long, so this only rejects input
            // of another length.
            if (item.Length != 8)
            {
                return false;
            }

            // The checksum, the XOR of bytes 0 to 6, must equal byte 7. On a mismatch the record
            // is dropped silently, the field keeps its earlier value (null right after a load),
            // and the record is not added to the unknown list. For example, 03 01 01 FF FF FF FF
            // 03 passes.
            try
            {
                // チェックサムのチェック
                if (CalculateCheckSum(item, 7) != item.Last())
                {
                    return false;
                }

                // 項目の改定
                byte[] code = new byte[2];
                // Bytes 0 and 1 are the group code that selects the target field.
                Array.Copy(item, 0, code, 0, 2);

                // The payload always starts at byte 2. Its length per group code is fixed by the
                // branches below as 1, 2, 4 or 5 bytes. Bytes after it, up to the checksum, are
                // ignored, and when the field is saved CreateItemBytes refills them with 0xFF. A
                // later record with the same code overwrites an earlier one.
                if (code.SequenceEqual(GRP_CD_FILE_INFO))
                {
                    // Holds two bytes, major and minor version, replacing the constructor's
                    // values.
                    byte[] value = new byte[2];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.fileInfo = value;
                }
                else if (code.SequenceEqual(GRP_CD_DATETIME))
                {
                    // Holds five bytes of year, month, day, hour and minute as SetDateTime builds
                    // them.
                    byte[] value = new byte[5];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.datetime = value;
                }
                else if (code.SequenceEqual(GRP_CD_VEHICLENUM))
                {
                    // Holds four bytes, one per part read by GetVehicleNumber1 to 4.
                    byte[] value = new byte[4];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.vehicleNum = value;
                }
                else if (code.SequenceEqual(GRP_CD_DEVICETYPE))
                {
                    byte[] value = new byte[1];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.deviceType = value;
                }
                else if (code.SequenceEqual(GRP_CD_WIFI_PASS1))
                {
                    // Five bytes per Wi-Fi record, the same for all eight codes.
                    byte[] value = new byte[5];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.wifiPass1 = value;
                }
                else if (code.SequenceEqual(GRP_CD_WIFI_PASS2))
                {
                    byte[] value = new byte[5];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.wifiPass2 = value;
                }
                else if (code.SequenceEqual(GRP_CD_WIFI_PASS3))
                {
                    byte[] value = new byte[5];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.wifiPass3 = value;
                }
                else if (code.SequenceEqual(GRP_CD_WIFI_PASS4))
                {
                    byte[] value = new byte[5];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.wifiPass4 = value;
                }
                else if (code.SequenceEqual(GRP_CD_WIFI_PASS5))
                {
                    byte[] value = new byte[5];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.wifiPass5 = value;
                }
                else if (code.SequenceEqual(GRP_CD_WIFI_PASS6))
                {
                    byte[] value = new byte[5];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.wifiPass6 = value;
                }
                else if (code.SequenceEqual(GRP_CD_WIFI_PASS7))
                {
                    byte[] value = new byte[5];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.wifiPass7 = value;
                }
                else if (code.SequenceEqual(GRP_CD_WIFI_PASS8))
                {
                    byte[] value = new byte[5];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.wifiPass8 = value;
                }
                else if (code.SequenceEqual(GRP_CD_BUZZ_ACTION))
                {
                    byte[] value = new byte[1];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.buzzAction = value;
                }
                else if (code.SequenceEqual(GRP_CD_GDC_VOLUME))
                {
                    byte[] value = new byte[1];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.guidanceVolume = value;
                }
                else if (code.SequenceEqual(GRP_CD_BUZZ_OPERATION))
                {
                    byte[] value = new byte[1];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.buzzOperation = value;
                }
                else if (code.SequenceEqual(GRP_CD_BUZZ_NOCARD))
                {
                    byte[] value = new byte[1];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.buzzNoCard = value;
                }
                else if (code.SequenceEqual(GRP_CD_BUZZ_SURV))
                {
                    byte[] value = new byte[1];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.buzzSurv = value;
                }
                else if (code.SequenceEqual(GRP_CD_GGDC_LEVEL))
                {
                    byte[] value = new byte[2];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.gGdcLevel = value;
                }
                else if (code.SequenceEqual(GRP_CD_GGDC_TIME))
                {
                    byte[] value = new byte[1];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.gGdcTime = value;
                }
                else if (code.SequenceEqual(GRP_CD_REAR_RECORD))
                {
                    byte[] value = new byte[1];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.rearRec = value;
                }
                else if (code.SequenceEqual(GRP_CD_REAR_DIST))
                {
                    byte[] value = new byte[1];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.rearDist = value;
                }
                else if (code.SequenceEqual(GRP_CD_REAR_SPD))
                {
                    // Holds two bytes because SetRearSpd stores up to three digits.
                    byte[] value = new byte[2];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.rearSpd = value;
                }
                else if (code.SequenceEqual(GRP_CD_GTRG_LEVEL))
                {
                    byte[] value = new byte[2];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.gTrgLevel = value;
                }
                else if (code.SequenceEqual(GRP_CD_GTRG_TIME))
                {
                    byte[] value = new byte[1];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.gTrgTime = value;
                }
                else if (code.SequenceEqual(GRP_CD_PTRG_LEVEL))
                {
                    byte[] value = new byte[1];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.pTrgLevel = value;
                }
                else if (code.SequenceEqual(GRP_CD_PTRG_TIME))
                {
                    byte[] value = new byte[1];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.pTrgTime = value;
                }
                else if (code.SequenceEqual(GRP_CD_GTRG_CROSS))
                {
                    byte[] value = new byte[2];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.gTrgCross = value;
                }
                else if (code.SequenceEqual(GRP_CD_MOD_ANGL))
                {
                    // Holds two bytes: the mode or sign marker and the BCD magnitude decoded by
                    // GetModAngle.
                    byte[] value = new byte[2];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.modAngle = value;
                }
                else if (code.SequenceEqual(GRP_CD_QLT_MODE))
                {
                    byte[] value = new byte[1];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.qualityMode = value;
                }
                else if (code.SequenceEqual(GRP_CD_REC_SOUND))
                {
                    byte[] value = new byte[1];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.recSound = value;
                }
                else if (code.SequenceEqual(GRP_CD_INVEHICLE_REC))
                {
                    byte[] value = new byte[1];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.inVehicleRec = value;
                }
                else if (code.SequenceEqual(GRP_CD_SURV_REC))
                {
                    byte[] value = new byte[1];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.survRec = value;
                }
                else if (code.SequenceEqual(GRP_CD_OPE_TIME))
                {
                    byte[] value = new byte[1];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.opeTime = value;
                }
                else if (code.SequenceEqual(GRP_CD_SURV_G_SENSOR_X))
                {
                    byte[] value = new byte[2];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.survGSensorX = value;
                }
                else if (code.SequenceEqual(GRP_CD_SURV_G_SENSOR_Y))
                {
                    byte[] value = new byte[2];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.survGSensorY = value;
                }
                else if (code.SequenceEqual(GRP_CD_SURV_ACC_OFF_TIME))
                {
                    byte[] value = new byte[2];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.survAccOffTime = value;
                }
                else if (code.SequenceEqual(GRP_CD_SURV_ACC_ON_TIME))
                {
                    byte[] value = new byte[2];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.survAccOnTime = value;
                }
                else if (code.SequenceEqual(GRP_CD_PARK_REC_SET))
                {
                    byte[] value = new byte[1];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.parkRecSet = value;
                }
                else if (code.SequenceEqual(GRP_CD_ADV_MODE))
                {
                    byte[] value = new byte[1];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.advMode = value;
                }
                else if (code.SequenceEqual(GRP_CD_REC_FILE))
                {
                    // Holds two bytes, matching the size used by SetRecFileCnt.
                    byte[] value = new byte[2];
                    Array.Copy(item, 2, value, 0, value.Length);
                    this.recFileCnt = value;
                }
                else
                {
                    // Unrecognized group codes are kept as they are, to be written back on save,
                    // and reported as false. The 0xFF padding that Save leaves after the records,
                    // group code FF FF, is not a record and is not kept.
                    if (code[0] != NODATA || code[1] != NODATA)
                    {
                        // The item array is stored as it is, checksum included, and written back
                        // unchanged by the output methods.
                        this.unknownData.Add(item);
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception while parsing a record is logged as a warning with its message,
                // plus debug detail. The method returns false so the calling loop moves on to the
                // next record.
                Loggers log = new Loggers();
                log.Warn(Loggers.GetMethodName() + " " + Resources.WARNING + ":" + ex.Message);
                log.Debug(ex);
                return false;
            }

            // True only for a record of length 8 with a matching checksum and a recognised group
            // code.
            return true;
        }

        /// <summary>
        /// 1つのセットのバイナリを返します
        /// </summary>
        /// <returns></returns>
        private byte[] CreateItemBytes(byte[] groupCd, byte[] param)
        {
            // Starts from eight NODATA bytes, so payload positions the parameter does not supply
            // stay 0xFF. Bytes 2 to 6 form the payload area and index 7 receives the checksum, so
            // param is expected to be at most 5 bytes. For example, group 03 01 with {0x01}
            // becomes 03 01 01 FF FF FF FF 03.
            List<byte> list = new List<byte>();
            for (int size = 0; size < ITEM_BYTE_COUNT; size++)
            {
                list.Add(NODATA);
            }
            int i = 0;
            list[i++] = groupCd[0];
            list[i++] = groupCd[1];

            foreach (byte value in param)
            {
                list[i++] = value;
            }

            //チェックサムを設定する
            list[list.Count - 1] = CalculateCheckSum(list.ToArray(), 7);
            return list.ToArray();
        }

        /// <summary>
        /// 指定された数値から指定されたサイズのBCDを作成する
        /// </summary>
        /// <param name="value"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        private byte[] NumToBcd(long value, int size)
        {
            // Produces size bytes, two decimal digits per byte, most significant first. Digits
            // come off the right with % 10 and / 10 and fill buf from its end, so 120 with size 2
            // gives buf {0,1,2,0} and the bytes 0x01 0x20. Digits beyond size times 2 are lost:
            // 12345 with size 2 gives 0x23 0x45. A size of 0 or less returns an empty array.
            byte[] result = new byte[size];
            // BCD用の領域確保
            if (size <= 0)
                return result;
            int bcdLen = size * 2;
            int[] buf = new int[bcdLen];
            for (int i = 0; i < bcdLen; i++)
            {
                buf[bcdLen - i - 1] = (int)(value % 10);
                value /= 10;
            }

            // BCD化
            for (int i = 0; i < size; i++)
            {
                // The digit at the even index becomes the high nibble and the next digit the low
                // nibble, so buf {1,2} gives 0x12.
                result[i] = (byte)((buf[i * 2] << 4) | buf[i * 2 + 1]);
            }
            return result;
        }

        /// <summary>
        /// BCDを指定された値に変換
        /// </summary>
        /// <param name="param"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        private string BcdToString(byte[] param, int size)
        {
            // The hex digits of a BCD byte are its decimal digits, so joining them gives decimal
            // text: {0x01, 0x80} becomes "0180". Only the first size bytes are read, and a shorter
            // param throws IndexOutOfRangeException. Callers parse the text with int.Parse, which
            // fails on bytes such as 0xFF.
            StringBuilder stb = new StringBuilder();
            for (int i = 0; i < size; i++)
            {
                stb.Append(param[i].ToString("X2"));
            }
            return stb.ToString();
        }


        /// <summary>
        /// 指定個分をXOR演算を行い返します
        /// </summary>
        /// <param name="p"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        private byte CalculateCheckSum(byte[] p, int size)
        {
            // XORs p[0] through p[size - 1], and a size of 0 gives 0. Order does not matter and
            // equal pairs cancel, so 03 01 01 FF FF FF FF gives 03. The callers pass 7 so that the
            // checksum byte at index 7 is left out of its own calculation.
            if (size == 0)
            {
                return 0;
            }

            byte result = p[0];

            for (int i = 1; i < size; i++)
            {
                result ^= p[i];
            }

            return result;
        }

        #endregion
    }
}
