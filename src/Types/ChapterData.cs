/*
 * Represents one recorded movie chapter of a TripData, matched at construction to a
 * VrecMoveManagerInfo entry by trip name, chapter number and camera letter. Start time and
 * timestamp come from that entry when one matched, otherwise from PictureData decoded on demand,
 * and are cached with the frame span after the first read. GetPictureData and GetPathThumbnail
 * build results lazily, count each attempt, and raise CreatedPictureData or CreatedThumbnail once
 * a result is stored. Neighbouring chapters are found by position in the parent's ChapterDataList;
 * Dispose kills the ffmpeg process used for thumbnails.
 */
using System;
using System.Linq;
using System.IO;

using SportsDriveRecorder.Util;
using DataLibrary.Util;
using DataLibrary.Pictures.Types;
using SportsDriveRecorder.Const;

namespace SportsDriveRecorder.Types
{
	public class ChapterData : IDisposable
	{
		public delegate void CreatedPictureDataHandler(ChapterData sender , EventArgs e);
		public delegate void CreatedThumbnailHandler(ChapterData sender , EventArgs e);
		/// <summary>
		/// Each event fires at most once per instance, when the picture data or the thumbnail path
		/// is first stored, because neither value is ever reset.
		/// </summary>
		public event CreatedPictureDataHandler CreatedPictureData;
		public event CreatedThumbnailHandler CreatedThumbnail;

		private TripData parent;

		/// <summary>
		/// Both paths receive the constructor path; picture data is decoded from pathMove, while
		/// thumbnails, chapter number and camera letter come from pathMp4.
		/// </summary>
		private String pathMove;
		private String pathMp4;
		private String pathRearMp4;
		private String pathInvehiclevMp4;

		// 画像データ生成時に情報が変更されるプロパティのフィールド値
		private VrecMoveManagerInfo vmmInfo;
		/// <summary>
		/// Nullable caches: null means not yet computed; the getters fill them on first access and
		/// never clear them.
		/// </summary>
		private DateTime? startTime;
		private UInt32? timeStamp;
		private int? frameTimeSpan;
		private PictureData picture;
		private String pathThumbnail;

		// リトライ回数
		private int retryCntPictureData;
		/// <summary>
		/// Incremented on every creation attempt, successful or failed, so callers can see how
		/// often creation was tried.
		/// </summary>
		private int retryCntThumbnail;

		private FfmpegUtil ffmpeg = new FfmpegUtil();

		#region プロパティ

		public TripData Parent
		{
			get { return parent; }
		}

		public String PathMove
		{
			get { return pathMove; }
		}

		/// <summary>
		/// MPEG-4ファイルのパスを取得
		/// </summary>
		public String PathMp4
		{
			get { return (pathMp4); }
		}

		public String RelatedFileName1
		{
			get { return (this.VrecMoveManagerInfo.FileNameRelated1); }
		}

		public String RelatedFileName2
		{
			get { return (this.VrecMoveManagerInfo.FileNameRelated2); }
		}

		public int Oiban
		{
			// Parsed from pathMp4 on each read; the constructor sets pathMp4 before matching
			// because EqualsFileName compares against this value.
			get { return (FileUtil.GetOiban(pathMp4)); }
		}

		public ChapterData PrevChapterData
		{
			get
			{
				// チャプター番号が一番最初のチャプター
				if (parent.ChapterDataList.First() == this)
				{
					return (null);
				}

				int idx = parent.ChapterDataList.IndexOf(this);
				// Covers both index 0 and -1, so a chapter missing from the list also yields null.
				if (idx <= 0)
				{
					// indexオブジェクトでは無い
					return (null);
				}

				// １つ前のインデックスからChapterDataを取得
				return (parent.ChapterDataList[idx - 1]);
			}
		}

		public ChapterData NextChapterData
		{
			get
			{
				// チャプター番号が一番最後のチャプター
				if (parent.ChapterDataList.Last() == this)
				{
					return (null);
				}

				int idx = parent.ChapterDataList.IndexOf(this);

				// １つ後のインデックスからChapterDataを取得
				return (parent.ChapterDataList[idx + 1]);
			}
		}

		public VrecMoveManagerInfo VrecMoveManagerInfo
		{
			get { return (vmmInfo); }
		}


		// 画像データ生成時に情報が変更されるプロパティ
		public DateTime StartTime
		{
			get
			{
				// Falls back to decoding the movie only when no entry matched; that first decode
				// also raises CreatedPictureData.
				if (startTime == null)
				{
					VrecMoveManagerInfo vmmInfo = this.VrecMoveManagerInfo;
					if (vmmInfo == null)
					{
						startTime = GetPictureData(true).StartTime;
					}
					else
					{
						startTime = vmmInfo.DateTime;
					}
				}
				return ((DateTime)startTime);
			}
		}

		public UInt32 TimeStamp
		{
			get
			{
				if (timeStamp == null)
				{
					VrecMoveManagerInfo vmmInfo = this.VrecMoveManagerInfo;
					if (vmmInfo == null)
					{
						timeStamp = GetPictureData(true).Video.GetCameraFrames(0, 0, true).TimeStamp;
					}
					else
					{
						timeStamp = vmmInfo.TimeStamp;
					}
				}
				return ((UInt32)timeStamp);
			}
		}

		public int FrameTimeSpan
		{
			get
			{
				if (frameTimeSpan == null)
				{
					// Always derived from the picture data, so the first read may decode the movie
					// file.
					frameTimeSpan = GetPictureData(true).GetFrameTimeSpan;
				}
				return ((int)frameTimeSpan);
			}
		}

		public int RetryCntPictureData
		{
			get { return (retryCntPictureData); }
		}

		/// <summary>
		/// 他のファイルの情報〇でイベントファイルであることを確認する。
		/// 使用方法 OtherImageInfo == true）
		/// </summary>
		public Boolean OtherImageInfo
		{
			get
			{
				Boolean retFlg = false;

				int otherFileInfo = 0x20;

				// Tests bit 0x20 of the entry's flags: flags 0x21 give true, 0x01 give false.
				if ((this.vmmInfo.OtherImageInfo & otherFileInfo) != 0)
				{
					retFlg = true;
				}
				return (retFlg);
			}
		}

		public int RelatedFile1
		{
			get { return (this.vmmInfo.RelatedFile1); }
		}

		public int RelatedFile2
		{
			get { return (this.vmmInfo.RelatedFile2); }
		}

		public int RetryCntThumbnail
		{
			get { return (retryCntThumbnail); }
		}

		#endregion // プロパティ

		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ChapterData(TripData parent, String path)
		{
			// 親を設定
			this.parent = parent;
			this.pathMove = path;
			this.pathMp4 = path;
			// Every entry is checked with no early exit, so the last match in VrecList wins; with
			// no match vmmInfo stays null.
			foreach (VrecMoveManagerInfo vmmInfo in parent.Parent . VrecList)
			{
				if (this.EqualsFileName(vmmInfo.FileName) && this.EqualsCameraType(vmmInfo.CameraType))
				{
					this.vmmInfo = vmmInfo;
				}
			}
		}

		#endregion // コンストラクタ

		public void Dispose()
		{
			ffmpeg.KillProcess();
			ffmpeg = null;
		}

		/// <summary>
		/// ファイル名の比較を行う 
		/// </summary>
		public Boolean EqualsFileName(String path)
		{
			Boolean result = false;

			String tripName = FileUtil.GetTripName(path);
			int oiban = FileUtil.GetOiban(path);

			if (tripName == parent.TripName && oiban == this.Oiban)
			{
				result = true;
			}

			return (result);
		}

		/// <summary>
		/// 引数に渡された親番が、現在の親番と１つ後の連番であること
		/// 4K時ファイルが差異あり
		/// </summary>
		public Boolean IsOibanContinuFront(int oiban)
		{
			Boolean retFlg = false;
			// Wraps from 9999 to 1: for Oiban 9999, continuOiban becomes 10000, is reset to 1, and
			// an argument of 1 returns true.
			int continuOiban = (Oiban + 1);
			if (continuOiban >= 10000)
			{
				continuOiban = 1;
			}

			if (oiban == continuOiban)
			{
				retFlg = true;
			}
			return (retFlg);
		}

		/// <summary>
		/// 引数に渡された親番が、現在の親番と１つ前の連番であること
		/// 4K時ファイルが差異あり
		/// </summary>
		public Boolean IsOibanContinuBack(int oiban)
		{
			Boolean retFlg = false;
			// Wraps from 1 to 9999: for Oiban 1, continuOiban becomes 0, is reset to 9999, and an
			// argument of 9999 returns true.
			int continuOiban = (Oiban - 1);
			if (continuOiban < 1)
			{
				continuOiban = (9999);
			}

			if (oiban == continuOiban)
			{
				retFlg = true;
			}
			return (retFlg);
		}

		/// <summary>
		/// カメラ種別の比較を行う
		/// </summary>
		public Boolean EqualsCameraType(Byte cam)
		{
			Boolean result = false;

			// The path's camera letter must pair with the byte code, M with 1, S with 2, C with 3;
			// M with 2 returns false.
			String camType = FileUtil.GetCamType(this.PathMp4);

			if (camType == "M" && cam == 1 ||
				camType == "S" && cam == 2 ||
				camType == "C" && cam == 3)
			{
				result = true;
			}

			return (result);
		}

		#region イベントメソッド（内部）

		protected virtual void OnCreatedPictureData(EventArgs e)
		{
			if (this.CreatedPictureData != null)
			{
				// A WinForms Control subscriber that needs it is called through Control.Invoke on
				// its UI thread with exceptions swallowed; other subscribers run on the current
				// thread via DynamicInvoke.
				foreach (Delegate d in this.CreatedPictureData.GetInvocationList())
				{
					if (d.Target is System.Windows.Forms.Control && ((System.Windows.Forms.Control)d.Target).InvokeRequired)
					{
						try
						{
							((System.Windows.Forms.Control)d.Target).Invoke(d, new object[] { this, e });
						}
						catch { }
					}
					else
					{
						d.DynamicInvoke(new object[] { this, e });
					}
				}
			}
		}

		protected virtual void OnCreatedThumbnail(EventArgs e)
		{
			if (this.CreatedThumbnail != null)
			{
				foreach (Delegate d in this.CreatedThumbnail.GetInvocationList())
				{
					if (d.Target is System.Windows.Forms.Control && ((System.Windows.Forms.Control)d.Target).InvokeRequired)
					{
						try
						{
							((System.Windows.Forms.Control)d.Target).Invoke(d, new object[] { this, e });
						}
						catch { }
					}
					else
					{
						d.DynamicInvoke(new object[] { this, e });
					}
				}
			}
		}
		#endregion // イベントメソッド（内部）

		#region メソッド

		/// <summary>
		/// 画像データの取得を行う
		/// </summary>
		public PictureData GetPictureData(Boolean isCreate)
		{
			
			if (this.picture == null)
			{
				if (isCreate)
				{
					// リトライ回数をプラス
					this.retryCntPictureData++;

					PictureData data = null;
					// A failed constructor is logged and leaves data null, so the caller gets null
					// and may call again later.
					try
					{
						data = new PictureData(this.pathMove, RecType.MOVE, new SettingInfo().FileInfoData);
					}
					catch (Exception ex)
					{
						new Loggers().Debug(ex);
					}

					// Data is stored and the event raised only if no picture was stored while
					// constructing.
					if (this.picture == null)
					{
						if (data != null)
						{
							this.picture = data;
							OnCreatedPictureData(new EventArgs());
						}
						else
						{
							new Loggers().Debug(new Exception("画像データの生成に失敗しました。path=" + this.pathMove));
						}
					}
				}
			}
			return (this.picture);
		}
		
		/// <summary>
		/// サムネイルパスを取得する
		/// </summary>
		public String GetPathThumbnail(Boolean isCreate)
		{
			if (String.IsNullOrEmpty(pathThumbnail))
			{
				if (isCreate)
				{
					// リトライ回数をプラス
					retryCntThumbnail++;

					String path = null;
					try
					{
						// Extracts a frame at position 0 into the thumbnail directory; an error
						// leaves path null, which then fails File.Exists.
						path = ffmpeg.SaveThumbnail(this.pathMp4, 0, CommonConst.DIR_PATH_THUMB);
					}
					catch (Exception ex)
					{
						new Loggers().Debug(ex);
					}

					if (this.pathThumbnail == null)
					{
						if (File.Exists(path))
						{
							// FX-4Kモデル対応のCutの場合対象画像に補正を入れる、串刺画像のみ更新する
							PictureData pictureData = GetPictureData(true);
							if(pictureData != null && pictureData.Video.IsCutVideo == true)
							{
								using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(path))
								{
									using (System.Drawing.Graphics gp = System.Drawing.Graphics.FromImage(bmp))
									{
										System.Drawing.Brush brush = System.Drawing.Brushes.Black;
										gp.FillRectangle(brush, 0, bmp.Height - 10, bmp.Width, 10);
									}

									// The edited copy is saved beside the original under a name
									// ending in _edit.jpeg and becomes the stored path, leaving
									// the file the Bitmap was loaded from untouched.
									path = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + "_edit.jpeg");

									bmp.Save(path, System.Drawing.Imaging.ImageFormat.Jpeg);
								}
							}

							this.pathThumbnail = path;
							OnCreatedThumbnail(new EventArgs());
						}
						else
						{
							new Loggers().Debug(new Exception("サムネイルの生成に失敗しました。path=" + this.pathMp4));
						}
					}

				}
			}

			return (pathThumbnail);

		}

		#endregion // メソッド

	}
}
