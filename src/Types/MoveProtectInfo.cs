/*
 * Decodes one fixed-layout binary record about a recorded movie file into read-only fields:
 * detection time, position, speed, three-axis G values, status bits, camera type, frame size,
 * timestamps, file name and protect flag. The constructor stores the model flag and detection
 * kind, then runs ReadData once; its result becomes IsInfoEnable. Byte offsets depend on the model
 * flag and, for that model, on the camera string "rear", "invehicle" or any other value. Thumbnail
 * path, thumbnail retry count and EventChapter are the only settable members, filled by callers
 * after parsing.
 */
using System;
using System.IO;
using System.Text;

using DataLibrary.Util;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Types
{
	public class MoveProtectInfo
	{
		/// <summary>
		/// 検知方法
		/// </summary>
		public enum DetectStatus
		{
			NON,    // なし
			G,      // G検知
			SURV,   // 常時録画検知
			/// <summary>
			/// Supplied by the caller rather than read from the record.
			/// </summary>
			SW,     // イベント検知
		}

		private Boolean isInfoEnable;
		/// <summary>
		/// Set when the first byte is 0xFF; such a record is not parsed further because 0xFF is not
		/// an accepted leading byte, so IsInfoEnable is false.
		/// </summary>
		private Boolean isReadStopFlag;
		private Byte detectType;
		private DateTime datetime;
		/// <summary>
		/// Hemisphere flags, set only in the layout used when the model flag is false; they stay 0
		/// otherwise.
		/// </summary>
		private UInt16 posWest;
		private UInt16 posSouth;
		/// <summary>
		/// Signed coordinates; both are 0 when the record marks the position as absent.
		/// </summary>
		private int longitude;
		private int latitude;
		private Double speed;
		private Double gX;
		private Double gY;
		private Double gZ;
		private int sw;
		private int status;
		private int cameraType;
		private UInt32 frameSize;
		private UInt32 timeStamp;
		private Byte id;
		private UInt32 timeStamp2;
		private String fileName;
		private int protectType;
		private int survRecValidData;
		private ChapterData eventChapter;

		// サムネイル関連のプロパティ
		private String pathThumbnail;
		private int retryCntThumbnail;

		/// <summary>
		/// Selects the record layout in ReadData; set once from the constructor.
		/// </summary>
		private Boolean IsDALVADEX22 = false;

		private DetectStatus detect;


		#region プロパティ
		// 読込み関連

		/// <summary>
		/// 検知方法
		/// </summary>
		public DetectStatus Detect
		{
			get { return (detect); }
		}

		/// <summary>
		/// データの正常判定
		/// true:正常 false:異常
		/// </summary>
		public Boolean IsInfoEnable
		{
			get
			{
				return (isInfoEnable);
			}
		}

		public Boolean IsReadStopFlag
		{
			get { return (isReadStopFlag); }
		}

		public Byte DetectType
		{
			get { return detectType; }
		}

		public DateTime DateTime
		{
			get { return datetime; }
		}

		public UInt16 PosWest
		{
			get { return posWest; }
		}

		public UInt16 PosSouth
		{
			get { return posSouth; }
		}

		public int Longitude
		{
			get { return longitude; }
		}

		public int Latitude
		{
			get { return latitude; }
		}

		public Double Speed
		{
			get { return speed; }
		}

		public Double GX
		{
			get { return gX; }
		}

		public Double GY
		{
			get { return gY; }
		}

		public Double GZ
		{
			get { return gZ; }
		}

		public Boolean ACC
		{
			// Bit 0x10 of the SW byte: sw 0x12 gives true, 0x02 gives false.
			get { return ((sw & 0x10) != 0 ? true : false); }
		}

		public Boolean GPS
		{
			// GPS, GPS2 and PowerDown test bits 0x04, 0x02 and 0x01 of the status byte: status
			// 0x05 makes GPS and PowerDown true and GPS2 false.
			get { return (((status & 0x04) == 0) ? false : true); }
		}

		public Boolean GPS2
		{
			get { return (((status & 0x02) == 0) ? false : true); }
		}

		public Boolean PowerDown
		{
			get { return (((status & 0x01) == 0) ? false : true); }
		}

		public int CameraType
		{
			get { return cameraType; }
		}

		public UInt32 FrameSize
		{
			get { return frameSize; }
		}

		public UInt32 TimeStamp
		{
			get { return timeStamp; }
		}

		public Byte Id
		{
			get { return id; }
		}

		public UInt32 TimeStamp2
		{
			get { return timeStamp2; }
		}

		public String FileName
		{
			get { return fileName; }
		}

		public Boolean Protect
		{
			// Bit 0x01 of the protect byte.
			get { return (((protectType & 0x01) == 0) ? false : true); }
		}

		public int SurvRecValidData
		{
			get { return (survRecValidData); }
		}

		public String PathThumbnail
		{
			get { return (pathThumbnail); }
			// Nothing in this class fills the thumbnail fields; callers set and read them.
			set { pathThumbnail = value; }
		}

		public int RetryCntThumbnail
		{
			get { return (retryCntThumbnail); }
			set { this.retryCntThumbnail = value; }
		}

		public int Oiban
		{
			get
			{
				String fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
				// Parses the last four characters of the name without extension, so a name ending
				// 0123 before its extension yields 123; int.Parse throws if those characters are
				// not digits, and the getter throws when fileName was never parsed.
				return (int.Parse(fileNameWithoutExtension.Substring(fileNameWithoutExtension.Length - 4, 4)));
			}
		}

		public ChapterData EventChapter
		{
			get { return (this.eventChapter); }
			// Set by callers to link the record to a chapter; not read within this class.
			set { this.eventChapter = value; }
		}
		#endregion // プロパティ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="data">MOVEファイルの全属性を含んだデータ</param>
		public MoveProtectInfo(byte[] data, DetectStatus detect, Boolean model, string cam)
		{
			this.IsDALVADEX22 = model;

			this.detect = detect;
			// Parsing happens only here; when ReadData rejects the data early, every field keeps
			// its default.
			this.isInfoEnable = this.ReadData(data , cam);
		}

		#region メソッド

		#region データを読む
		private Boolean ReadData(byte[] data , string cam)
		{

			Boolean retValue = false;

			// 停止要求フラグをチェック
			if (data != null && data.Length != 0 && data[0] == 0xFF)
			{
				isReadStopFlag = true;
			}

			if (data != null && data.Length != 0)
			{

				// Only records starting with 0x10, 0x12, 0x17 or 0x20 are parsed; null, empty or
				// any other leading byte returns false.
				if ((data[0] == 0x10) || (data[0] == 0x12) || (data[0] == 0x17) || (data[0] == 0x20))
				{
						
					//-------------------------------------
					// 解析実行
					//-------------------------------------

					//検知種別
					detectType = DataUtility.toByteBCD1(data, 0);

					// 日時
					datetime = DataUtility.toDateTime(data, 2);

					//------------------------------------------
					// 位置座標
					//------------------------------------------

					if (this.IsDALVADEX22)
					{
						// The three blocks of this model share one field order: the rear block
						// sits 96 bytes after the default block and the invehicle block 192 bytes
						// after it, so longitude lies at 104, 200 or 296. Reads reach byte 176,
						// 272 or 368, so data must hold at least 177, 273 or 369 bytes.
						if(cam == "rear")
						{
							// 位置座標
							if ((data[200] == 0x7F) & (data[201] == 0xFF) & (data[202] == 0xFF) & (data[203] == 0xFF))
							{
								// Bytes 7F FF FF FF at the longitude offset mean no position,
								// stored as 0 for both coordinates.
								longitude = 0;
								latitude = 0;
							}
							else
							{
								int longitudeRaw = DataUtility.to4ByteInt32(data, 200);
								int latitudeRaw = DataUtility.to4ByteInt32(data, 204);
								// Integer division truncates before scaling: raw 1000 gives 7
								// times 10 = 70, and raw -1000 gives -70.
								longitude = (longitudeRaw / 128) * 10;
								latitude = (latitudeRaw / 128) * 10;
							}

							// 速度
							speed = DataUtility.toUShort(data, 220) / 10.0;

							// 加速度（2の補数を求める変換）
							// X軸
							UInt32 gIndex = 2;
							// Speed above is in tenths, so 523 gives 52.3. Each axis copies two
							// bytes into this buffer and turns them into hex text, bytes 0x03 0xE8
							// becoming "03E8", for ConvertToDecimalG; every copy overwrites both
							// bytes, so Y and Z never see X's bytes.
							Byte[] gX_byte = new Byte[gIndex];

							Array.Copy(data, 208, gX_byte, 0, gIndex);
							string gX_hexString = BitConverter.ToString(gX_byte).Replace("-", "");
							gX = DataUtility.ConvertToDecimalG(gX_hexString) / 1000.0;

							// Y軸
							Array.Copy(data, 210, gX_byte, 0, gIndex);
							string gY_hexString = BitConverter.ToString(gX_byte).Replace("-", "");
							gY = DataUtility.ConvertToDecimalG(gY_hexString) / 1000.0;

							// Z軸
							Array.Copy(data, 212, gX_byte, 0, gIndex);
							string gZ_hexString = BitConverter.ToString(gX_byte).Replace("-", "");
							// Unlike X and Y, Z subtracts 1000 before scaling: a converted 1000
							// gives 0.0 and 1500 gives 0.5.
							gZ = (DataUtility.ConvertToDecimalG(gZ_hexString) - 1000) / 1000.0;

							// SW/SW2ステータス
							sw = DataUtility.toByte(data, 198);
							// GPS/IGNステータス
							status = DataUtility.toByte(data, 199);
							// カメラ映像取得機能・カメラタイプ
							cameraType = data[224];
							// フレームサイズ
							byte[] frameSize_byte = new byte[4];
							Array.Copy(data, 228, frameSize_byte, 0, 4);
							// The frame size is copied into its own four-byte array and converted
							// with toHexUInt, unlike the timestamps read in place.
							frameSize = DataUtility.toHexUInt(frameSize_byte);
							// タイムスタンプ
							timeStamp = DataUtility.toUInt32(data, 232);
							// 記録ファイル番号
							id = data[236];
							// タイムスタンプ2
							timeStamp2 = DataUtility.toUInt32(data, 248);
							// ファイル名
							fileName = Encoding.ASCII.GetString(data, 256, 16);
							// プロテクト情報
							protectType = DataUtility.toByte(data, 272);
						}
                        else if (cam == "invehicle")
						{
							// 位置座標
							if ((data[296] == 0x7F) & (data[297] == 0xFF) & (data[298] == 0xFF) & (data[299] == 0xFF))
							{
								longitude = 0;
								latitude = 0;
							}
							else
							{
								// Same scaling as the rear block, taken from offsets 296 and 300.
								int longitudeRaw = DataUtility.to4ByteInt32(data, 296);
								int latitudeRaw = DataUtility.to4ByteInt32(data, 300);
								longitude = (longitudeRaw / 128) * 10;
								latitude = (latitudeRaw / 128) * 10;
							}

							// 速度
							speed = DataUtility.toUShort(data, 316) / 10.0;

							// 加速度（2の補数を求める変換）
							// X軸
							UInt32 gIndex = 2;
							Byte[] gX_byte = new Byte[gIndex];

							Array.Copy(data, 304, gX_byte, 0, gIndex);
							string gX_hexString = BitConverter.ToString(gX_byte).Replace("-", "");
							gX = DataUtility.ConvertToDecimalG(gX_hexString) / 1000.0;

							// Y軸
							Array.Copy(data, 306, gX_byte, 0, gIndex);
							string gY_hexString = BitConverter.ToString(gX_byte).Replace("-", "");
							gY = DataUtility.ConvertToDecimalG(gY_hexString) / 1000.0;

							// Z軸
							Array.Copy(data, 308, gX_byte, 0, gIndex);
							string gZ_hexString = BitConverter.ToString(gX_byte).Replace("-", "");
							gZ = (DataUtility.ConvertToDecimalG(gZ_hexString) - 1000) / 1000.0;

							// SW/SW2ステータス
							sw = DataUtility.toByte(data, 294);
							// GPS/IGNステータス
							status = DataUtility.toByte(data, 295);
							// カメラ映像取得機能・カメラタイプ
							cameraType = data[320];
							// フレームサイズ
							byte[] frameSize_byte = new byte[4];
							Array.Copy(data, 324, frameSize_byte, 0, 4);
							frameSize = DataUtility.toHexUInt(frameSize_byte);
							// タイムスタンプ
							timeStamp = DataUtility.toUInt32(data, 328);
							// 記録ファイル番号
							id = data[332];
							// タイムスタンプ2
							timeStamp2 = DataUtility.toUInt32(data, 344);
							// ファイル名
							fileName = Encoding.ASCII.GetString(data, 352, 16);
							// プロテクト情報
							protectType = DataUtility.toByte(data, 368);
						}
						else
						{
							// 位置座標
							if ((data[104] == 0x7F) & (data[105] == 0xFF) & (data[106] == 0xFF) & (data[107] == 0xFF))
							{
								longitude = 0;
								latitude = 0;
							}
							else
							{
								// Same decoding as the rear block, 96 bytes earlier.
								int longitudeRaw = DataUtility.to4ByteInt32(data, 104);
								int latitudeRaw = DataUtility.to4ByteInt32(data, 108);
								longitude = (longitudeRaw / 128) * 10;
								latitude = (latitudeRaw / 128) * 10;
							}

							// 速度
							speed = DataUtility.toUShort(data, 124) / 10.0;

							// 加速度（2の補数を求める変換）
							// X軸
							UInt32 gIndex = 2;
							Byte[] gX_byte = new Byte[gIndex];

							Array.Copy(data, 112, gX_byte, 0, gIndex);
							string gX_hexString = BitConverter.ToString(gX_byte).Replace("-", "");
							gX = DataUtility.ConvertToDecimalG(gX_hexString) / 1000.0;

							// Y軸
							Array.Copy(data, 114, gX_byte, 0, gIndex);
							string gY_hexString = BitConverter.ToString(gX_byte).Replace("-", "");
							gY = DataUtility.ConvertToDecimalG(gY_hexString) / 1000.0;

							// Z軸
							Array.Copy(data, 116, gX_byte, 0, gIndex);
							string gZ_hexString = BitConverter.ToString(gX_byte).Replace("-", "");
							gZ = (DataUtility.ConvertToDecimalG(gZ_hexString) - 1000) / 1000.0;

							// SW/SW2ステータス
							sw = DataUtility.toByte(data, 102);
							// GPS/IGNステータス
							status = DataUtility.toByte(data, 103);
							// カメラ映像取得機能・カメラタイプ
							cameraType = data[128];
							// フレームサイズ
							byte[] frameSize_byte = new byte[4];
							Array.Copy(data, 132, frameSize_byte, 0, 4);
							frameSize = DataUtility.toHexUInt(frameSize_byte);
							// タイムスタンプ
							timeStamp = DataUtility.toUInt32(data, 136);
							// 記録ファイル番号
							id = data[140];
							// タイムスタンプ2
							timeStamp2 = DataUtility.toUInt32(data, 152);
							// ファイル名
							fileName = Encoding.ASCII.GetString(data, 160, 16);
							// プロテクト情報
							protectType = DataUtility.toByte(data, 176);
						}

					}
					else
					{
						// 位置座標
						if ((data[6] == 0xFF) & (data[7] == 0xFF) & (data[8] == 0xFF))
						{
							// FF FF FF at offset 6 marks no position; only the longitude bytes are
							// checked, yet both coordinates become 0.
							longitude = 0;
							latitude = 0;
						}
						else
						{
							int longitudeAbs;
							// The top bit of each 3-byte value is a hemisphere flag and the rest
							// the magnitude: 0x800064 sets posWest and gives longitude -100, while
							// 0x000064 gives 100.
							if (0x800000 <= DataUtility.to3ByteInt32(data, 6))
							{
								posWest = 1;
								longitudeAbs = DataUtility.to3ByteInt32(data, 6) - 0x800000;
							}
							else
							{
								posWest = 0;
								longitudeAbs = DataUtility.to3ByteInt32(data, 6);
							}

							int latitudeAbs;
							if (0x800000 <= DataUtility.to3ByteInt32(data, 9))
							{
								posSouth = 1;
								latitudeAbs = DataUtility.to3ByteInt32(data, 9) - 0x800000;
							}
							else
							{
								posSouth = 0;
								latitudeAbs = DataUtility.to3ByteInt32(data, 9);
							}

							longitude = (PosWest == 0) ? longitudeAbs : longitudeAbs * -1;
							latitude = (PosSouth == 0) ? latitudeAbs : latitudeAbs * -1;
						}

						// 速度
						speed = DataUtility.toUShort(data, 12) / 10.0;

						// 加速度（2の補数を求める変換）
						// X軸
						UInt32 gIndex = 2;
						// Same two-byte G conversion as the other model, from offsets 16, 18 and
						// 20; this layout reads up to byte 81, so data must hold at least 82
						// bytes.
						Byte[] gX_byte = new Byte[gIndex];

						Array.Copy(data, 16, gX_byte, 0, gIndex);
						string gX_hexString = System.BitConverter.ToString(gX_byte).Replace("-", "");
						gX = DataUtility.ConvertToDecimalG(gX_hexString) / 1000.0;

						// Y軸
						Array.Copy(data, 18, gX_byte, 0, gIndex);
						string gY_hexString = System.BitConverter.ToString(gX_byte).Replace("-", "");
						gY = DataUtility.ConvertToDecimalG(gY_hexString) / 1000.0;

						// Z軸
						Array.Copy(data, 20, gX_byte, 0, gIndex);
						string gZ_hexString = System.BitConverter.ToString(gX_byte).Replace("-", "");
						gZ = (DataUtility.ConvertToDecimalG(gZ_hexString) - 1000) / 1000.0;

						// GPS/IGNステータス
						status = DataUtility.toByte(data, 29);
						// SW/SW2ステータス
						sw = DataUtility.toByte(data, 30);

						// カメラ映像取得機能・カメラタイプ
						status = DataUtility.toByte(data, 31);
						cameraType = data[32];

						// フレームサイズ
						byte[] frameSize_byte = new byte[4];
						Array.Copy(data, 36, frameSize_byte, 0, 4);
						frameSize = DataUtility.toHexUInt(frameSize_byte);

						// タイムスタンプ
						timeStamp = DataUtility.toUInt32(data, 40);

						// 記録ファイル番号
						id = data[44];

						// タイムスタンプ2
						timeStamp2 = DataUtility.toUInt32(data, 56);

						// ファイル名
						fileName = Encoding.ASCII.GetString(data, 64, 16);

						// プロテクト情報
						protectType = DataUtility.toByte(data, 80);
						// Read only in this layout; it stays 0 for the other model.
						survRecValidData = DataUtility.toByte(data, 81);

						if ((DetectStatus.SURV == this.detect) && (0 == survRecValidData))
						{
							retValue = false;
						}
					}

					// Validity rests on the 16-byte ASCII file name: the record is enabled only
					// when FileUtil finds a non-empty trip name and a nonzero chapter number in
					// it.
					if (String.IsNullOrEmpty(FileUtil.GetTripName(fileName)) || FileUtil.GetOiban(fileName) == 0)
					{
						retValue = false;
					}
					else
					{
						retValue = true;
					}
				}
			}
			return (retValue);
		}
		#endregion // データを読む

		#endregion // メソッド

	}

}
