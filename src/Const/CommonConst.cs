/*
 * Holds the application's fixed settings as static read-only values and nested enums: movie size
 * and timing limits in bytes and milliseconds, window title format strings, working and output
 * folder paths, data file names, and regular-expression patterns for recorded movie names. Static
 * fields initialize in declaration order, so any path built from the temporary folder must stay
 * below it, and resource-backed strings are read when the class is first touched.
 */
using SportsDriveRecorder.Properties;
using SportsDriveRecorder.Util;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace SportsDriveRecorder.Const {
	/// <summary>
	/// Version markers used for file checks; CommonConst.DEFAULT_FILE_VERSION copies FILE_VERSION.
	/// </summary>
	class ResTemplId {
		// ファイルチェック用
		public static readonly uint ID_FILE_VERSION = 104;
		public static readonly string FILE_VERSION = "0715";
		public static readonly string FILE_VERSION_22 = "0718";
	}
	public class CommonConst {
		/// <summary>
		/// バージョンチェック用
		/// </summary>
		public static readonly string URL_VER_CHECK = "https://updates.example/driverecorder/DR_Viewer_N17/ver.txt";
		public static readonly string URL_DOWNLOAD_SITE = Resources.URL_DOWNLOAD_SITE;

		public static readonly string DEFAULT_FILE_VERSION = ResTemplId.FILE_VERSION;
		public static readonly int DEVICETYPE_ALLINONE = 0;
		/// <summary>
		/// Reuses DispMode's numbering, so this equals 1.
		/// </summary>
		public static readonly int DEVICETYPE_SEPARATE = (int)DispMode.Separate;

		/// <summary>
		/// The product is computed in int and then widened, giving 37,748,736 bytes; the 40 MB
		/// value below gives 41,943,040.
		/// </summary>
		public static readonly long MOVE_FILE_SIZE_17DALVADEX = 36 * 1024 * 1024;      // MOVE配下のファイルサイズ 17Dalvadex(36MB)
		public static readonly long MOVE_FILE_SIZE_22DALVADEX = 40 * 1024 * 1024;      // MOVE配下のファイルサイズ 22Dalvadex(40MB)
		public static readonly int MOVE_FILE_SIZE = 36;       // MOVE配下のファイルサイズ(36MB)
		/// <summary>
		/// Spans are in milliseconds, so 40000 is 40 seconds; the cut limits below use the same
		/// unit, 2,000 to 1,800,000.
		/// </summary>
		public static readonly int REC_SPAN_HIGH_QUALITY = 40000;         // 録画時間Span(高画質：40秒)
		public static readonly int REC_SPAN_NOMAL = 52000;                // 録画時間Span(通常：52秒)
		public static readonly int REC_SPAN_LONG = 79000;                 // 録画時間Span(長時間：79秒)
		public static readonly int MIN_CUTMOVIE = 2000;                   // カット画像の最小値(2秒)
		public static readonly int MAX_CUTMOVIE = 1800000;                // カット画像の最大値(30分:1800秒)
		public static readonly string APP_TITLE = "DR_Viewer_N17";
		public static readonly string FMT_FORM_TITLE_DEFAULT = APP_TITLE;
		/// <summary>
		/// The {0} slot takes a string.Format argument, producing the resource title, that
		/// argument, a dash and the app title.
		/// </summary>
		public static readonly string FMT_FORM_TITLE_MOVIE = Resources.TitleAlways + " {0} - " + FMT_FORM_TITLE_DEFAULT;
		public static readonly string FMT_FORM_TITLE_EVENT = Resources.TitleEvent + " {0} - " + FMT_FORM_TITLE_DEFAULT;

		// 01.アプリケーション配置フォルダ
		public static readonly string DIR_PATH_APP = Path.GetDirectoryName(Application.ExecutablePath);
		// 02.作業フォルダ
		public static readonly string DIR_PATH_FILEPC = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures).Replace("Pictures", "Videos");
		public static readonly string DIR_PATH_TMP = FileUtil.CreateTempFolder();
		// ---- キャッシュ用フォルダ：作業フォルダ配下
		public static readonly string DIR_PATH_THUMB = FileUtil.CombinePath(DIR_PATH_TMP, Path.GetRandomFileName());
		public static readonly string DIR_PATH_FONT = FileUtil.CombinePath(DIR_PATH_TMP, Path.GetRandomFileName());
		// ---- キャッシュ用フォルダ終わり
		public static readonly string DIR_PATH_MAP = FileUtil.CombinePath(DIR_PATH_TMP, Path.GetRandomFileName());
		// 03.バックアップ先フォルダ，04.シップショット保存先フォルダ，05.CUTMOVIE保存先フォルダ
		public static readonly string DIR_PATH_BACKUP = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures).Replace("Pictures", "Videos");
		public static readonly string DIR_PATH_SNAPSHOT = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
		public static readonly string DIR_PATH_CUT = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures).Replace("Pictures", "Videos");
		// 06.GoogleEarthファイル出力フォルダ
		public static readonly string DIR_PATH_GOOGLEEARTH = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
		// 07.RAMDISKカード内サブディレクトリ
		public static readonly string DIR_PATH_CARD_SUBDIR = "MOVE";
		// TimeLabelのNoData用
		public static readonly string DATETIME_LABEL_NODATA = "----/--/-- --:--";
		// 各種設定ファイル
		public static readonly string FILE_NAME_VREC = "VREC_MOV_MNG.DAT";
		public static readonly string FILE_NAME_PRCT = "MOV_PRCT.DAT";
		public static readonly string FILE_NAME_ADVP = "ADV_PRCT.DAT";
		public static readonly string FILE_NAME_SETTING_WRITE = "GROUP.DAT";
		public static readonly string FILE_NAME_CARNUM = "CARNUM.DAT";
		public static readonly string FILE_NAME_JIN_TAI = "JIN_TAI_MNG.DAT";
		/// <summary>
		/// Size of the GROUP.DAT settings file, 32,768 bytes.
		/// </summary>
		public static readonly int FILE_SIZE_SETTING_WRITE = 32 * 1024;
		public static readonly string FILE_NAME_SETTING_READ = "SETINF.DAT";
		// SportsDrive設定情報
		#region SportsDrive設定情報
		// 動画用正規表現
		public static readonly string PATTERN_MOVE = "*.MP4";
		public static readonly string PATTERN_MOVE_REGEX_DIR = @"^[\\/]*move[0-9]+[\\/]\w+[.mp4]";
		public static readonly string PATTERN_MOVE_REGEX_FILE = @"m[0-9]{16}[.mp4]";
		public static readonly string PATTERN_MOVE_REGEX_FILE2 = @"[0-9]{12}_[0-9]{4}[.mp4]";
		public static readonly string PATTERN_MOVE_REGEX_FILE3 = @"[0-9]{12}_[MSC]{1}[0-9]{4}[.mp4]";
		// カメラごとの動画ファイル名の記録日時
		public static readonly string PATTERN_MOVE_REGEX_INFO = @"[0-9]{16}";
		// イベント動画のカット時間（秒数×1000）
		public static readonly int EVENT_TIME_SPAN_FRONT = 12 * 1000;
		public static readonly int EVENT_TIME_SPAN_BACK = 8 * 1000;
		// 連続での時間（秒数×1000）
		public static readonly int SURV_TIME_SPAN_BACK = 60 * 1000;
		public static readonly string DIR_PATH_COMPANY_NAME = "Fabrikam";
		#endregion

		// 表示モード
		public enum DispMode {
			/// <summary>
			/// Implicit values 0, 1 and 2; DEVICETYPE_SEPARATE relies on Separate being 1.
			/// </summary>
			Init,
			Separate,
			AllInOne
		}

		// 再生状態
		public enum PlayStatus {
			/// <summary>
			/// Playback states; NotReady is the default value 0.
			/// </summary>
			NotReady,
			Play,
			Pause,
			Stop
		}

		// 再生対象情報
		public enum PlayType {
			Event,
			Movie,
			Surveillance,
			Adventure
		}

		// アセンブリからの情報
		public static AssemblyTitleAttribute asmttl = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute));
	}
}
