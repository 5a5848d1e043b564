/*
 * Runs the main window of the drive-recording viewer. The constructor registers the window for
 * session lock/unlock notices, turns on double buffering, creates a named mutex and hooks the line
 * chart's change event. Load fills the zoom list, fills empty folder settings with defaults,
 * clamps the circle chart's max G, applies fonts, restores map and player settings and shows
 * either the km/h or the mph meters. Shown checks whether the video codec filter is registered and
 * current, may run a setup batch file elevated, checks the runtime version, starts an update check
 * and tests VMR9 support. Cell-state changes in the four list grids go through ChangeRow to that
 * grid's SelectionChanged handler, unless isSelectRowChanging is set.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using DataLibrary.Db.Types;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Dialogs;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;
using SportsDriveRecorder.Properties;
using System.Text;
using DataLibrary.Db;

namespace SportsDriveRecorder
{
    /// <summary>
    /// メイン画面
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// Win32 Terminal Services calls: registering this window's handle makes Windows send it
        /// WM_WTSSESSION_CHANGE messages, and the unregister call stops them.
        /// </summary>
        [DllImport("WtsApi32.dll")]
        static extern bool WTSRegisterSessionNotification(IntPtr hWnd, [MarshalAs(UnmanagedType.U4)] int dwFlags);
        [DllImport("WtsApi32.dll")]
        static extern bool WTSUnRegisterSessionNotification(IntPtr hWnd);
        /// <summary>
        /// Win32 values for session notification: flag 0 limits notices to the current session,
        /// 0x2B1 is the message, and 7, 8 and 9 are the lock, unlock and remote-control codes
        /// carried in its wParam.
        /// </summary>
        const int NOTIFY_FOR_THIS_SESSION = 0;
        const int WM_WTSSESSION_CHANGE = 0x2B1;
        const int WTS_SESSION_LOCK = 0x7;
        const int WTS_SESSION_UNLOCK = 0x8;
        const int WTS_SESSION_REMOTE_CONTROL = 0x9;

        /// <summary>
        /// One-character identifiers, one for each tab kind named in the constant.
        /// </summary>
        const String TABID_CHAPTER = "C";
        const String TABID_EVENT = "E";
        const String TABID_SURVEILLANCE = "S";
        const String TABID_ADVENTURE = "A";

        /// <summary>
        /// Bounds for the circle chart's maximum G, applied in Load: a stored 5.0 becomes 3.0 and
        /// 0.2 becomes 0.5, while values inside the range are kept.
        /// </summary>
        const double CIRCLE_MIN_G = 0.5;
        const double CIRCLE_MAX_G = 3d;
        /// <summary>
        /// Two-line layout with the date on the first line and the time on the second, each padded
        /// with trailing spaces.
        /// </summary>
        const String TAB_DATE_FORMAT = "yyyy.MM.dd         \r\nHH:mm:ss         ";
        const int LONG_MODE_IMAGE_WIDTH = 640;
        const int DELTAT_HOSEI_VALUE = 100;

        private CardData cardData;
        private bool isLoading;
        private CommonConst.DispMode dispMode;
        private CustomDialog webMapForm;
        private bool isMapZoomAndCenter;
        private FullscreenDialog dialogFullscreen;
        /// <summary>
        /// Named after the entry assembly's full name and created without initial ownership, so
        /// every process of the same assembly opens the same mutex.
        /// </summary>
        private System.Threading.Mutex mutex;
        private Font fontEventDetectType;
        private CommonConst.PlayStatus tmpPlayStatus;
        private bool isMouseDown;
        private SpeedMeterType speedMeter;
        /// <summary>
        /// Copies of the ini settings taken in Load, so later code can compare them against the
        /// current Settings values.
        /// </summary>
        private int settingLanguage;
        private int settingSpeedMeter;
        private bool isRestart;
        private ModelSelectDialog modelConfig;
        private TripData tripMain;
        private int chpIndexMain;
        private bool fileSelected;
        private bool camInit_flag;
        private bool mDealerMode;
        private int clickCounter;
        private DateTime firstTime;
        private DateTime lastTime;
        private int IndexofA;
        private int IndexofB;
        private int IndexofC;
        private bool isCardSelected;
        private bool isBackupSelected;
        private bool isChangeChapter;
        private bool tabTmpIsLoading;
        private PlayMovieControl playMovieCtrl;
        private PlayMovieControl playMovieCtrlR;
        private PlayMovieControl playMovieCtrlIV;
        /// <summary>
        /// While true, dgv_CellStateChanged ignores cell-state changes, so a selection set from
        /// code does not reload the row through ChangeRow.
        /// </summary>
        private bool isSelectRowChanging;

        /// <summary>
        /// Plain wrapper over eventIndex, which starts at 255 until it is assigned.
        /// </summary>
        public int EventIndex
        {
            get
            {
                return eventIndex;
            }
            set
            {
                eventIndex = value;
            }
        }
        /// <summary>
        /// Plain wrapper over surveillanceIndex, which also starts at 255.
        /// </summary>
        public int SurveillanceIndex
        {
            get
            {
                return surveillanceIndex;
            }
            set
            {
                surveillanceIndex = value;
            }
        }
        /// <summary>
        /// Reads and writes the playback-screen button's Visible property directly, so setting it
        /// changes the control at once.
        /// </summary>
        public bool IsBtnPlayBackScreenVisible
        {
            get
            {
                return this.btnPlaybackScrn.Visible;
            }
            set
            {
                this.btnPlaybackScrn.Visible = value;
            }
        }
        /// <summary>
        /// Forwards straight to the playback-screen button's Enabled property.
        /// </summary>
        public bool IsBtnPlayBackScreenEnabled
        {
            get
            {
                return this.btnPlaybackScrn.Enabled;
            }
            set
            {
                this.btnPlaybackScrn.Enabled = value;
            }
        }
        /// <summary>
        /// The setter changes only the field; the saved frontCamera setting read at construction is
        /// not written back here.
        /// </summary>
        public bool IsFrontCameraChecked
        {
            get
            {
                return frontCam;
            }
            set
            {
                frontCam = value;
            }
        }
        /// <summary>
        /// Like the front flag, this starts from the rearCamera setting and the setter touches only
        /// the field.
        /// </summary>
        public bool IsRearCameraChecked
        {
            get
            {
                return rearCam;
            }
            set
            {
                rearCam = value;
            }
        }
        /// <summary>
        /// Starts from the invehicleCamera setting; the setter touches only the field.
        /// </summary>
        public bool IsInvehicleCameraChecked
        {
            get
            {
                return invehicleCam;
            }
            set
            {
                invehicleCam = value;
            }
        }
        public bool IsFileSelected
        {
            get
            {
                return fileSelected;
            }
            set
            {
                fileSelected = value;
            }
        }
        /// <summary>
        /// Read-only; isCardSelected can be changed only inside this class.
        /// </summary>
        public bool IsCardSelected
        {
            get { return isCardSelected; }
        }
        /// <summary>
        /// Read-only; isBackupSelected can be changed only inside this class.
        /// </summary>
        public bool IsBackupSelected
        {
            get { return isBackupSelected; }
        }
        public TripData TripMain
        {
            get
            {
                return tripMain;
            }
            set
            {
                tripMain = value;
            }
        }
        public int ChpIndexMain
        {
            get
            {
                return chpIndexMain;
            }
            set
            {
                chpIndexMain = value;
            }
        }
        /// <summary>
        /// The setter replaces only the field reference; it does not add the new panel to the form
        /// or remove the old one.
        /// </summary>
        public PlayMoviePanel PlayMov
        {
            get
            {
                return playMoviePanel;
            }
            set
            {
                playMoviePanel = value;
            }
        }
        /// <summary>
        /// Read-only access to the fullscreen dialog held in dialogFullscreen.
        /// </summary>
        public FullscreenDialog DialogFullscreen
        {
            get
            {
                return dialogFullscreen;
            }
        }
        /// <summary>
        /// Write-only, so other classes can report the fullscreen dialog's closing state into
        /// isFullscreenClosing.
        /// </summary>
        public bool IsFullscreenClosing
        {
            set
            {
                isFullscreenClosing = value;
            }
        }
        public ModelSelectDialog ModelConfig
        {
            get
            {
                return modelConfig;
            }
            set
            {
                modelConfig = value;
            }
        }
        public bool IsChangeChapter
        {
            get
            {
                return isChangeChapter;
            }
            set
            {
                isChangeChapter = value;
            }
        }
        private bool isMapVisible = true;
        private bool isFullscreenClosing = true;
        /// <summary>
        /// Defaults to the YMD_HMS layouts; Load replaces both formats with those for the stored
        /// iniDateFormat.
        /// </summary>
        private String dateFormat = DateFormatTypeUtil.DateTimeFormatDotList[DateFormatType.YMD_HMS];
        private String tabDateFormat = DateFormatTypeUtil.TabDateFormatList[DateFormatType.YMD_HMS];
        /// <summary>
        /// Stays fixed at en-US, while cultureInfo below starts as en-US and is replaced in Load
        /// with the thread's UI culture.
        /// </summary>
        private System.Globalization.CultureInfo dateTimeCultureInfo = new System.Globalization.CultureInfo("en-US");
        private int settingDateFormat = (int)DateFormatType.YMD_HMS;
        /// <summary>
        /// Starting values only; Load overwrites both from iniTimeZone and iniSummerTime.
        /// </summary>
        private int settingTimeZone = 8; // GMT+08:00北京(東八区)
        private int settingSummerTime = 1; // 有  
        private System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("en-US");
        /// <summary>
        /// Field initializers run before the constructor body, so the camera flags hold the saved
        /// settings even before InitializeComponent.
        /// </summary>
        private bool frontCam = Properties.Settings.Default.frontCamera;
        private bool rearCam = Properties.Settings.Default.rearCamera;
        private bool invehicleCam = Properties.Settings.Default.invehicleCamera;
        private int eventIndex = 255;
        private int surveillanceIndex = 255;
        /// <summary>
        /// One ffmpeg helper created with the form and kept for the form's lifetime.
        /// </summary>
        private FfmpegUtil ffmpegMovieCut = new FfmpegUtil();

        /// <summary>
        /// Controls and data objects created by InitializeComponent; Load and the handlers refer to
        /// them by these names.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Panel pnlRight;
        private System.Windows.Forms.Panel pnlCenter;
        private PictureButton btnOpenFile;
        private PictureButton btnSnapShot;
        private CircleChart circleChart;
        private SMeterAnalog sMeterAnalog;
        private CustomPanel pnlBottom;
        private SportsDriveRecorder.Controls.DataGridView dgvEvent;
        private SportsDriveRecorder.Controls.DataGridView dgvSurveillance;
        private LineChart lineChart;
        private WebMapControl.WebMapControl webMapControl;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem tsmiFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileOpen;
        private System.Windows.Forms.ToolStripSeparator tssFile1;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileExit;
        private System.Windows.Forms.ToolStripMenuItem tsmiSetting;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmiSettingGthreshold;
        private System.Windows.Forms.ToolStripMenuItem tsmiSettingBackupDirectory;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelpHelp;
        private System.Windows.Forms.ToolStripSeparator tssHelp1;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelpAbout;
        private SportsDriveRecorder.Controls.TabControl tabControl;
        private CustomTabPage tabRec;
        private CustomTabPage tabChapter;
        private CustomTabPage tabEvent;
        private CustomTabPage tabSurveillance;
        private PictureToggleButton btnZoom;
        private PictureToggleButton btnCut;
        private PictureToggleButton btnStopWatch;
        private PictureButton btnSetting;
        private PictureButton btnGoogleEarth;
        private PictureToggleButton btnFullScreen;
        private System.Windows.Forms.Panel pnlMap;
        private System.Windows.Forms.Panel pnlMapButton;
        private System.Windows.Forms.Panel pnlGraphBottom;
        private CustomPanel pnlSpeed;
        private CustomPanel pnlCircleChart;
        private PictureToggleButton btnCircleChart;
        private PictureToggleButton btnSpeed;
        private PictureButton btnMap;
        private CustomPanel pnlDateTime;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private SportsDriveRecorder.Controls.DataGridView dgvChapter;
        private SportsDriveRecorder.Controls.DataGridView dgvRec;
        private CustomLabel lblDateTime;
        private System.Windows.Forms.ComboBox cmbZoom;
        private CustomPanel pnlMapBar;
        private System.Windows.Forms.Panel pnlMapMain;
        /// <summary>
        /// Holds one table per list (recordings, chapters, events, surveillance, adventure), each
        /// with a date-string column and a thumbnail column bound to the matching grid.
        /// </summary>
        private System.Data.DataSet dataSet;
        private System.Data.DataTable tblEvent;
        private System.Data.DataTable tblSurveillance;
        private System.Data.DataTable tblAdventure;
        private System.Data.DataColumn colEventThumb;
        private System.Data.DataColumn colSurveillanceThumb;
        private System.Data.DataColumn colAdventureThumb;
        private PictureButton btnMaxG;
        private System.Data.DataTable tblRec;
        private System.Data.DataColumn colRecThumb;
        private System.Data.DataTable tblChapter;
        private System.Data.DataColumn colChapterDateString;
        private System.Data.DataColumn colChapterThumb;
        private System.Data.DataColumn colEventDateString;
        private System.Data.DataColumn colSurveillanceDateString;
        private System.Data.DataColumn colAdventureDateString;
        private System.Data.DataColumn colRecDateString;
        private PictureButton btnMapHide;
        private PictureButton btnPopup;
        private System.Windows.Forms.Label lblMapTitle;
        private System.Data.DataColumn colChapterChapterData;
        private System.Data.DataColumn colEventMoveProtectInfo;
        private System.Data.DataColumn colSurveillanceMoveProtectInfo;
        private System.Data.DataColumn colAdventureMoveProtectInfo;
        private PlayMoviePanel playMoviePanel;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.PictureBox pctGps;
        private System.Windows.Forms.Panel pnlGraphButton;
        private System.Windows.Forms.Panel pnlGps;
        private System.Windows.Forms.PictureBox pctKmh;
        private SMeterDigital sMeterDigital;
        private System.Windows.Forms.ToolStripMenuItem tsmiBackup;
        private System.Windows.Forms.ToolStripMenuItem tsmiBackupBackup;
        private System.Windows.Forms.ToolStripMenuItem tsmiBackupCleanup;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private CustomPanel pnlLineChart;
        private StopWatchDialog stopWatchDialog;
        private System.Windows.Forms.Panel pnlPlayMoviePanel;
        private System.Windows.Forms.ToolStripMenuItem tsmiSaveAs;
        private PictureButton btnSave;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn1;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn2;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn3;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn4;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn5;
        private SMeterMPHAnalog sMeterMPHAnalog;
        private System.Windows.Forms.PictureBox pctMPH;
        private SMeterMPHDigital sMeterMPHDigital;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn6;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn7;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn8;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn9;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn10;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn11;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn12;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn13;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn14;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn15;
        private CustomDataGridViewTextBoxColumn colDgvRecDateString;
        private CustomDataGridViewImageColumn colDgvRecThumb;
        private CustomDataGridViewTextBoxColumn colDgvEventDateString;
        private CustomDataGridViewImageColumn colDgvEventThumb;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn16;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn17;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn18;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn19;
        private PictureButton btnPlaybackScrn;
        private System.Data.DataColumn colRecData;
        private System.Windows.Forms.Button btnGhost;
        private System.Windows.Forms.Button btnSetTitl;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn20;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn21;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn22;
        private CustomDataGridViewImageColumn customDataGridViewImageColumn23;
        private CustomDataGridViewTextBoxColumn colDgvChapterDateString;
        private CustomDataGridViewImageColumn colDgvChapterThumb;
        private CustomDataGridViewTextBoxColumn colDgvSurveillanceDateString;
        private CustomDataGridViewImageColumn colDgvSurveillanceThumb;

        public frmMain()
        {
            // Must run first, because every later line uses controls that this call creates.
            InitializeComponent();

            // Reading Handle creates the window handle if none exists yet, so registration works
            // even before the form is shown.
            WTSRegisterSessionNotification(this.Handle, NOTIFY_FOR_THIS_SESSION);
            // With UserPaint and AllPaintingInWmPaint, the background erase is skipped and all
            // painting happens in one buffered pass, which keeps the window from flickering.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            this.mutex = new System.Threading.Mutex(false, Assembly.GetEntryAssembly().FullName);

            // The line chart's LineChartChanged event runs LineChartStartTimeChanged for the rest
            // of the form's life.
            lineChart.LineChartChanged += new EventHandler(LineChartStartTimeChanged);
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // 950 x 730 is both the starting size and the smallest size the user can shrink the
            // window to.
            MinimumSize = new Size(950, 730);
            Size = new Size(950, 730);
            // Zoom choices are built in code: ID holds the factor as a Double and NAME holds the
            // shown text, so picking "x3.0" gives SelectedValue 3.0, and index 0 selects x1.0.
            DataTable dt = new DataTable();
            dt.Columns.Add("ID", typeof(Double));
            dt.Columns.Add("NAME", typeof(String));
            dt.Rows.Add(1, "x1.0(標準)");
            dt.Rows.Add(2, "x2.0");
            dt.Rows.Add(3, "x3.0");
            dt.Rows.Add(4, "x4.0");
            dt.Rows.Add(5, "x5.0");
            dt.AcceptChanges();
            this.cmbZoom.DataSource = dt;
            this.cmbZoom.DisplayMember = "NAME";
            this.cmbZoom.ValueMember = "ID";
            this.cmbZoom.SelectedIndex = 0;
            // With OwnerDrawFixed the items are painted by a DrawItem handler, not by the combo
            // box; their height and the drop-down width follow the button_zoom_10 image.
            this.cmbZoom.DrawMode = DrawMode.OwnerDrawFixed;
            this.cmbZoom.ItemHeight = Properties.Resources.button_zoom_10.Height;
            this.cmbZoom.DropDownWidth = Properties.Resources.button_zoom_10.Width;
            UpdateTopButtons();

            // Each empty path setting gets its CommonConst default, but card and setting folders
            // get string.Empty, which only turns a null into an empty string and gives them no
            // default folder.
            if (string.IsNullOrEmpty(Settings.Default.pathFilePC))
            {
                Settings.Default.pathFilePC = CommonConst.DIR_PATH_FILEPC;
            }
            if (string.IsNullOrEmpty(Settings.Default.pathDirCard))
            {
                Settings.Default.pathDirCard = string.Empty;
            }
            if (string.IsNullOrEmpty(Settings.Default.pathDirSetting))
            {
                Settings.Default.pathDirSetting = string.Empty;
            }
            if (string.IsNullOrEmpty(Settings.Default.pathDirSnapShot))
            {
                Settings.Default.pathDirSnapShot = CommonConst.DIR_PATH_SNAPSHOT;
            }
            if (string.IsNullOrEmpty(Settings.Default.pathDirCut))
            {
                Settings.Default.pathDirCut = CommonConst.DIR_PATH_CUT;
            }
            if (string.IsNullOrEmpty(Settings.Default.pathDirGoogleEarth))
            {
                Settings.Default.pathDirGoogleEarth = CommonConst.DIR_PATH_GOOGLEEARTH;
            }
            if (string.IsNullOrEmpty(Settings.Default.pathBackup))
            {
                Settings.Default.pathBackup = CommonConst.DIR_PATH_BACKUP;
            }
            // Clamps the stored max G into [CIRCLE_MIN_G, CIRCLE_MAX_G] before it feeds both the
            // chart and the button image below.
            Settings.Default.dispMaxG = Math.Max(Math.Min(Settings.Default.dispMaxG, CIRCLE_MAX_G), CIRCLE_MIN_G);

            lblDateTime.Font = FontUtil.GetFontEurostile(15f);

            dgvRec.DefaultCellStyle.Font = FontUtil.GetFontEurostile(15f);
            dgvChapter.DefaultCellStyle.Font = FontUtil.GetFontEurostile(15f);
            dgvEvent.DefaultCellStyle.Font = FontUtil.GetFontEurostile(15f);
            dgvSurveillance.DefaultCellStyle.Font = FontUtil.GetFontEurostile(15f);
            // Kept in a field for later drawing of the event detection type; the other fonts go
            // straight onto their controls.
            fontEventDetectType = FontUtil.GetFontEurostileBold(9f, FontStyle.Bold);

            btnMap.Font = FontUtil.GetFontEurostileBold(15f);
            lblMapTitle.Font = FontUtil.GetFontEurostileBold(15f);

            // An empty map zoom setting falls back to the map control's default zoom.
            if (string.IsNullOrEmpty(Settings.Default.iniMapZoom))
            {
                Settings.Default.iniMapZoom = WebMapControl.MapConst.DEFAULT_ZOOM;
            }
            // The map's balloon display and language come from the saved settings before anything
            // is loaded into the map.
            webMapControl.SetDispBalloon(Settings.Default.iniMapDispBalloon);
            webMapControl.SetLanguage(Settings.Default.iniLanguage);

            UpdateFormTitle();

            // 左下
            btnSpeed.Checked = Settings.Default.dispSpeed;
            
            // 右下
            btnCircleChart.Checked = Settings.Default.dispCircleChart;
            
            // GetMaxGImage returns the normal and pushed images for the clamped value, and the
            // same value goes to circleChart.MaxG, so the button shows the scale the chart uses.
            Image normal, pushed;
            GetMaxGImage(Settings.Default.dispMaxG, out normal, out pushed);
            circleChart.MaxG = Settings.Default.dispMaxG;
            btnMaxG.Image = normal;
            btnMaxG.ImagePushed = pushed;


            // Restores volume, mute and gamma, and gives the panel a back-reference to this form
            // before the black screen is turned off.
            playMoviePanel.Volume = Settings.Default.iniVolume;
            playMoviePanel.IsMute = Settings.Default.iniIsMute;
            playMoviePanel.Gamma = Settings.Default.iniGamma;
            playMoviePanel.MainForm = this;
            playMoviePanel.ShowBlackScreen(false);
            // The flag is set before InitialCameraAssignment runs.
            camInit_flag = true;
            InitialCameraAssignment();


           // Snapshot of the language, date format, time zone, summer time and speed unit settings
           // as they stood at load.
           settingLanguage = Settings.Default.iniLanguage;
           settingDateFormat = Settings.Default.iniDateFormat;
           settingTimeZone = Settings.Default.iniTimeZone;
           settingSummerTime = Settings.Default.iniSummerTime;
           settingSpeedMeter = Settings.Default.iniSpeedMeter;

            // The stored integer is cast to DateFormatType and used as the key into both format
            // lists, replacing the YMD_HMS defaults.
            dateFormat = DateFormatTypeUtil.DateTimeFormatDotList[(DateFormatType)Settings.Default.iniDateFormat];
            tabDateFormat = DateFormatTypeUtil.TabDateFormatList[(DateFormatType)Settings.Default.iniDateFormat];
            speedMeter = (SpeedMeterType)Settings.Default.iniSpeedMeter;

            // KM shows the analog and digital km/h meters with their unit picture; any other
            // stored unit shows the three mph controls instead.
            if (speedMeter == SpeedMeterType.KM)
            {
                sMeterAnalog.Visible = true;
                sMeterDigital.Visible = true;
                pctKmh.Visible = true;
                sMeterMPHAnalog.Visible = false;
                sMeterMPHDigital.Visible = false;
                pctMPH.Visible = false;

            }
            else
            {
                sMeterAnalog.Visible = false;
                sMeterDigital.Visible = false;
                pctKmh.Visible = false;
                sMeterMPHAnalog.Visible = true;
                sMeterMPHDigital.Visible = true;
                pctMPH.Visible = true;
            }


            // The label is updated while cultureInfo still holds its en-US starting value; the UI
            // culture is assigned only afterwards.
            UpdateDateTimeLabel();
            cultureInfo = Thread.CurrentThread.CurrentUICulture;
        }

        private void frmMain_Shown(Object sender, EventArgs e)
        {
            // Sets the display mode first, before the codec checks and their possible dialogs.
            UpdateDispMode();

            try
            {
                // A 32-bit process on 64-bit Windows sees PROCESSOR_ARCHITECTURE as "x86" and the
                // real architecture in PROCESSOR_ARCHITEW6432, so is64Bit stays false only when
                // both are missing or "x86"; only that pure 32-bit case checks the registered
                // filter.
                Boolean is64Bit = false;
                String architecture = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
                String file = Path.GetDirectoryName(Application.ExecutablePath);
                if (architecture == null || architecture == "x86")
                {
                    String architecture2 = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432");
                    if (architecture2 == null || architecture2 == "x86")
                    {
                        is64Bit = false;
                        // The CLSID key is opened read-only; if it is missing, the filter counts
                        // as not installed.
                        RegistryKey key1 = Registry.ClassesRoot.OpenSubKey(@"CLSID\{EE30215D-164F-4A92-A4EB-9D4C13390F9F}\InprocServer32", false);
                        if (key1 == null)
                        {
                            Settings.Default.axInstalled = false;
                        }
                        else
                        {
                            String installpath = Path.GetDirectoryName(Application.ExecutablePath);
                            // Version of the bundled LAVVideo.ax in Codec\x86\LAVFilters under the
                            // parent of the install folder, used as the minimum the registered
                            // copy must reach.
                            FileVersionInfo cVerInfo = FileVersionInfo.GetVersionInfo(Path.Combine(Directory.GetParent(installpath).ToString(), Path.Combine("Codec", Path.Combine("x86\\LAVFilters", "LAVVideo.ax"))));
                            int cMajor = cVerInfo.FileMajorPart;
                            int cMinorPart = cVerInfo.FileMinorPart;
                            int cPrivatePart = cVerInfo.FilePrivatePart;
                            int cBuildPart = cVerInfo.FileBuildPart;

                            // The key's default value is the path of the registered file; if that
                            // file no longer exists, the filter counts as not installed.
                            String file1 = (String)key1.GetValue("");
                            if (!File.Exists(file1))
                            {
                                Settings.Default.axInstalled = false;
                            }
                            else
                            {
                                FileVersionInfo verInfo = FileVersionInfo.GetVersionInfo(file1);
                                int major = verInfo.FileMajorPart;
                                int minorPart = verInfo.FileMinorPart;
                                int privatePart = verInfo.FilePrivatePart;
                                int buildPart = verInfo.FileBuildPart;

                                if (major == cMajor)
                                {
                                    if (minorPart == cMinorPart)
                                    {
                                        if (buildPart == cBuildPart)
                                        {
                                            if (privatePart < cPrivatePart)
                                            {
                                                Settings.Default.axInstalled = false;
                                            }
                                        }
                                        else if (buildPart < cBuildPart)
                                        {
                                            Settings.Default.axInstalled = false;
                                        }
                                    }
                                    else if (minorPart < cMinorPart)
                                    {
                                        Settings.Default.axInstalled = false;
                                    }
                                }
                                else if (major < cMajor)
                                {
                                    Settings.Default.axInstalled = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        is64Bit = true;
                    }
                }
                else
                {
                    is64Bit = true;
                }
                // The batch file is picked from the executable's folder by the architecture found
                // above.
                if (is64Bit)
                {
                    file = Path.Combine(file, "setup64.bat");
                }
                else
                {
                    file = Path.Combine(file, "setup.bat");
                }
                int major1 = 0;
                int minorPart1 = 0;
                int privatePart1 = 0;
                int buildPart1 = 0;
                // The stored version is split on '.' and any missing part counts as 0, so an empty
                // setting reads as 0.0.0.0. A non-numeric part makes int.Parse throw, the
                // exception lands in the catch below, and the setup step is skipped.
                String version = Settings.Default.version;
                if (!String.IsNullOrEmpty(version))
                {
                    String[] array = version.Split('.');
                    major1 = array.Length > 0 ? int.Parse(array[0]) : 0;
                    minorPart1 = array.Length > 1 ? int.Parse(array[1]) : 0;
                    privatePart1 = array.Length > 2 ? int.Parse(array[2]) : 0;
                    buildPart1 = array.Length > 3 ? int.Parse(array[3]) : 0;
                }
                // The third stored number is compared with FileBuildPart and the fourth with
                // FilePrivatePart, the same order used when the version is saved below. Any
                // difference, including the empty first-run value, forces setup to run again.
                if (AppUtil.FileVerInfo.FileMajorPart != major1 || AppUtil.FileVerInfo.FileMinorPart != minorPart1 || AppUtil.FileVerInfo.FileBuildPart != privatePart1 || AppUtil.FileVerInfo.FilePrivatePart != buildPart1)
                {
                    Settings.Default.axInstalled = false;
                }
                if (!Settings.Default.axInstalled)
                {
                    // Verb "runas" with UseShellExecute asks Windows for elevation. WaitForExit
                    // blocks the UI thread until the batch ends. A refused elevation prompt makes
                    // Process.Start throw, and the catch below absorbs it.
                    ProcessStartInfo procInfo = new ProcessStartInfo();
                    procInfo.CreateNoWindow = false;
                    procInfo.UseShellExecute = true;
                    procInfo.WorkingDirectory = Path.GetDirectoryName(Application.ExecutablePath);
                    procInfo.FileName = file;
                    procInfo.Verb = "runas";
                    Process proc = Process.Start(procInfo);
                    proc.WaitForExit();
                    // Only exit code 0 marks the filter installed and records the current version;
                    // any other code leaves axInstalled false.
                    if (proc.ExitCode == 0)
                    {
                        Settings.Default.axInstalled = true;
                        Settings.Default.version = string.Format("{0}.{1}.{2}.{3}", AppUtil.FileVerInfo.FileMajorPart
                            , AppUtil.FileVerInfo.FileMinorPart
                            , AppUtil.FileVerInfo.FileBuildPart
                            , AppUtil.FileVerInfo.FilePrivatePart);
                    }
                }
            }
            catch
            {
                //システムエラーはスルーする
            }

            // 実行環境のバージョンチェック（.net framework 4.0以上が必須）
            Version version1 = Environment.Version;
            // Environment.Version is the CLR version, so any 4.x runtime reports Major 4 and
            // passes; below that the user sees a warning and the form is closed after OK.
            try
            {
                if (version1 == null || version1.Major < 4)
                {
                    StringBuilder msg = new StringBuilder();
                    msg.AppendFormat(Resources.MessageBoxOldFramework, CommonConst.APP_TITLE);
                    msg.AppendLine();

                    if (MessageBox.Show(msg.ToString(), Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
                        this.Close();
                    }
                }
            }
            catch (System.Exception)
            {

            }
            //アップグレード監視開始
            VersionCheck verCheck = new VersionCheck();
            // The update check reports back through verCheck_DownloadFileCompleted.
            verCheck.DownloadFileCompleted += new VersionCheck.DownloadFileCompletedHandler(verCheck_DownloadFileCompleted);
            verCheck.Start();

            // VMR9チェック
            if (!AppUtil.CheckVMR9Supported())
            {
                // Without VMR9 support the video can't be played, so the form shows a warning and
                // closes; the viewer-settings dialog is reached only when VMR9 is supported and
                // dispViewerSettings is set.
                MessageBox.Show(this, Resources.MessageBoxUnableToReplay, Resources.MessageBoxWarning
                    , MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                this.Close();
            }
            else if (Settings.Default.dispViewerSettings)
            {
                // 初回起動時はビューア設定を表示する
                DispViewerSettings();
            }
        }

        /// <summary>
        /// Handles cell-state changes for the list grids, so one handler serves all four of them.
        /// </summary>
        private void dgv_CellStateChanged(Object sender, DataGridViewCellStateChangedEventArgs e)
        {
            Controls.DataGridView dgv = (Controls.DataGridView)sender;
            // Skips the reload while a selection is being set from code, when no row is selected,
            // or when the cell is a row header (ColumnIndex -1).
            if (!isSelectRowChanging && dgv.SelectedRows.Count > 0 && e.Cell.ColumnIndex >= 0)
            {
                // The chapter-change flag is cleared before the row loads, so a selection made by
                // the user loads as a fresh selection rather than a chapter switch.
                isChangeChapter = false;
                ChangeRow(dgv);
            }
        }

        /// <summary>
        /// 選択行の変更: loads the selected row of the given list as its SelectionChanged handler does.
        /// </summary>
        private void ChangeRow(Controls.DataGridView dgv)
        {
            // Each call passes the grid as sender and EventArgs.Empty, as if that grid had raised
            // SelectionChanged itself; a grid that matches none of the four does nothing.
            if (dgv == dgvRec)
            {
                dgvRec_SelectionChanged(dgv, EventArgs.Empty);
            }
            else if (dgv == dgvChapter)
            {
                dgvChapter_SelectionChanged(dgv, EventArgs.Empty);
            }
            else if (dgv == dgvEvent)
            {
                dgvEvent_SelectionChanged(dgv, EventArgs.Empty);
            }
            else if (dgv == dgvSurveillance)
            {
                dgvSurveillance_SelectionChanged(dgv, EventArgs.Empty);
            }
        }
    }

}
