/*
 * Shows one camera's recorded video inside a WinForms user control by driving a DirectShow-based
 * PlayMovieFilter chapter by chapter, and draws REC, zoom-frame and dealer-mode overlays on top of
 * the picture. Callers load contents with SetContents and then call Play, Pause, Stop or
 * SelectPlay; each of these goes through SetActiveMovieFilter, which builds a filter for the
 * chapter at valueInfo.CurrentIndex, swaps it in and releases the old one. A WinForms timer
 * advances the shared position valueInfo.CurrentValue from elapsed system ticks, and DispFrameSkip
 * then keeps the filter running, paused or seeking to match that position, while graph events
 * arrive as a window message handled in WndProc. For the DALVADEX22 model without file selection,
 * the stop and build paths read the shared PlayMoviePanel to line up the main, left and right
 * camera slots using per-slot time corrections. The control can also be dragged within its parent
 * by its camera label and shown full screen in a modal dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using static DataLibrary.CommonConst;
using DataLibrary.Setting.Types;
using DataLibrary.Util;
using DirectShowLib;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Dialogs;
using SportsDriveRecorder.Interface;
using SportsDriveRecorder.Properties;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// 再生映像表示エリアコントロールクラス
    /// </summary>
    public class PlayMovieControl : UserControl
    {
        #region 定数

        /// <summary>
        /// ボリュームの最大値
        /// </summary>
        public const int VOLUME_MAX = 0;

        /// <summary>
        /// ボリュームの最小値
        /// </summary>
        public const int VOLUME_MIN = -3000;

        /// <summary>
        /// ボリュームの無音
        /// </summary>
        public const int VOLUME_SILENCE = -10000;

        /// <summary>
        /// ガンマの最大値
        /// </summary>
        private const double GAMMA_MAX = 5.0;

        /// <summary>
        /// ガンマの最小値
        /// </summary>
        private const double GAMMA_MIN = 0.1;

        /// <summary>
        /// ガンマの標準値
        /// </summary>
        private const double GAMMA_DEFAULT = 1.0;

        /// <summary>
        /// 再生速度(等速)
        /// </summary>
        private const float PLAY_RATE_NOMAL = 1.0F;

        /// <summary>
        /// 再生速度(スロー)
        /// </summary>
        private const float PLAY_RATE_SLOW = 0.5F;

        /// <summary>
        /// グラフイベント通知メッセージ
        /// </summary>
        private const int WMGraphNotify = 0x8000 + 13;

        /// <summary>
        /// 字幕領域の高さ
        /// </summary>
        private const int SUBTITLE_HEIGHT = 30;

        /// <summary>
        /// 映像を再生できる再生速度の上限
        /// </summary>
        private const double SETTING_RATE_PLAY = 3.0;

        /// <summary>
        /// 音声を切る再生速度
        /// </summary>
        private const double SETTING_RATE_NOT_PLAYSOUND = 3.0;

        /// <summary>
        /// 再生速度の上限を超えた時のタイマーの間隔
        /// </summary>
        private const int SETTING_RATE_TIMER_INTERVAL = 500;

        #endregion

        #region 変数

        /// <summary>
        /// REC描画用
        /// </summary>
        private string REC = Resources.LBL_CuttingScreen;
        /// <summary>
        /// Text painted on the control after SetActiveMovieFilter catches a general exception while
        /// building a filter; backText otherwise holds the loading text or BACK_TEXT_NON.
        /// </summary>
        string BACK_TEXT_RETRY = Resources.BACK_TEXT_RETRY;
        /// <summary>
        /// 初期状態表示フラグ
        /// </summary>
        private bool isIniDisp = true;
        
        /// <summary>
        /// フォント情報(初期ロゴ)
        /// </summary>
        private readonly Font FONT_INIT_LOGO = FontUtil.GetFontEurostileBold(45);

        /// <summary>
        /// フォント情報(背景テキスト)
        /// </summary>
        private readonly Font FONT_BACK_TEXT = FontUtil.GetFontEurostileBold(15);

        /// <summary>
        /// 背景テキスト(ロード中)
        /// </summary>
        private const string BACK_TEXT_LOADING = "Now Loading...";

        /// <summary>
        /// 背景テキスト(なし)
        /// </summary>
        private const string BACK_TEXT_NON = "";

        /// <summary>
        /// 背景テキスト
        /// </summary>
        private string backText = BACK_TEXT_NON;

        /// <summary>
        /// 再生状態
        /// </summary>
        private CommonConst.PlayStatus currentStatus;

        /// <summary>
        /// 拡大縮小状態
        /// </summary>
        private enum ScaleState { Standard, ChangePos, Scale }

        /// <summary>
        /// 再生データ情報
        /// </summary>
        private PlayMovieValueInfo valueInfo = new PlayMovieValueInfo();

        /// <summary>
        /// アクティブなムービーフィルタオブジェクト
        /// </summary>
        private PlayMovieFilter activeMf;

        /// <summary>
        /// 変更中の拡大縮小状態
        /// </summary>
        private ScaleState currentScaleState;

        /// <summary>
        /// 拡大率
        /// </summary>
        private double scale = 1.0;

        /// <summary>
        /// 拡大位置
        /// </summary>
        private PointF centerPos = new PointF(0, 0);

        /// <summary>
        /// フルスクリーン用ダイアログ
        /// </summary>
        private Form dialogFullscreen;

        /// <summary>
        /// 再生速度
        /// </summary>
        private float playRate = PLAY_RATE_NOMAL;

        /// <summary>
        /// 直近に再生フレーム更新した時のシステム時間
        /// </summary>
        private int prevPlayFrameSysTime;

        /// <summary>
        /// 直近に設定された再生時間
        /// </summary>
        private int prevSumFrameTimeSpan = -1;

        /// <summary>
        /// ボリューム
        /// </summary>
        private int volume;

        /// <summary>
        /// ガンマ
        /// </summary>
        private double gamma = GAMMA_DEFAULT;

        /// <summary>
        /// REC表示フラグ
        /// </summary>
        private bool isRec;

        /// <summary>
        /// 初期背景表示
        /// </summary>
        private Image iniBackgroundImage;

        /// <summary>
        /// 初期背景表示レイアウト
        /// </summary>
        private ImageLayout iniBackgroundImageLayout;

        /// <summary>
        /// 初期背景表示色
        /// </summary>
        private Color iniBackColor;

        /// <summary>
        /// 初期タイマー間隔
        /// </summary>
        private int iniTimerInterval = 100;

        //現在選択しているかどうかのフラグ
        private bool RearSelected = false;
        //リアウィンドウのようにドラッグさせるために1回目のクリックした時点のマウスの座標の記録
        private Point initial_mouse_pos = new Point();
        //再生速度の設定
        private double settingRate = 1;

        /// <summary>
        /// Dealer-mode flag; when it is set, UpdateAlphaBitmap draws the paraArray rectangles after
        /// the mode overlay and replaces that overlay with them.
        /// </summary>
        private bool isDealerMode = false;
        /// <summary>
        /// Setting this redraws the overlay at once, so ParaArray should already be assigned; while
        /// paraArray is null no dealer drawing is applied.
        /// </summary>
        [Browsable(false)]
        public bool IsDealerMode { get { return this.isDealerMode; } set { isDealerMode = value; UpdateAlphaBitmap(); } }

        /// <summary>
        /// Read by SetBlackScreen: when true, the not-found label gets the longer message that asks
        /// the user to switch with the sub window or pick another chapter.
        /// </summary>
        private bool isMainBlackScreen = false;

        /// <summary>
        /// Value returned by MainFilterAspectRate while no filter is active.
        /// </summary>
        private double mainFilterAspectRate = 0;

        /// <summary>
        /// Proxies for the main-switch button; SetBlackScreen also sets Enabled, so a value set
        /// here is overwritten by the next SetContents.
        /// </summary>
        public bool IsChangeToMainBtnVisible { get { return this.btnChangeToMain.Visible; } set { btnChangeToMain.Visible = value; } }
        public bool IsChangeToMainBtnEnabled { get { return this.btnChangeToMain.Enabled; } set { btnChangeToMain.Enabled = value; } }
        /// <summary>
        /// Reads the active filter's aspect rate each time; with no filter it returns the stored
        /// field instead.
        /// </summary>
        public double MainFilterAspectRate { get { if (activeMf != null) { return activeMf.FilterAspectRate; } else { return mainFilterAspectRate; } } }

        /// <summary>
        /// Proxies for the camera-type label at the top of the control, which also serves as the
        /// handle for dragging the control.
        /// </summary>
        public bool IsCameraTypeVisible { get { return this.lblCameraType.Visible; } set { lblCameraType.Visible = value; } }
        public string LblCameraType { get { return this.lblCameraType.Text; } set { lblCameraType.Text = value; } }

        /// <summary>
        /// Write-only; UpdateAlphaBitmap reads 28 entries (indexes 0 to 27) as percentages of the
        /// display width and height, so a shorter array makes dealer-mode drawing throw. A new
        /// array takes effect at the next overlay redraw.
        /// </summary>
        public double[] ParaArray { set { this.paraArray = value; } }
        private double[] paraArray;

        /// <summary>
        /// Set together with the SetBlackScreen calls in SetContents and
        /// StopDALVADEX22StartChapter; the latter reads it so a slot that is already blacked out is
        /// not blacked out and released a second time.
        /// </summary>
        private bool isBlackScreen = false;

        public bool IsBlackScreen { get { return this.isBlackScreen; } set { this.isBlackScreen = value; } }

        /// <summary>
        /// Chooses which not-found text SetBlackScreen writes; the control only reads it.
        /// </summary>
        public bool IsMainBlackScreen { get { return isMainBlackScreen; } set { isMainBlackScreen = value; } } 

        /// <summary>
        /// ファイル名の識別子とカメラの対応
        /// </summary>
        private static readonly KeyValuePair<string, CameraScreen>[] CAMERA_FILE_SUFFIXES = new KeyValuePair<string, CameraScreen>[]
        {
            new KeyValuePair<string, CameraScreen>("_M", CameraScreen.Front),
            new KeyValuePair<string, CameraScreen>("_S", CameraScreen.Rear),
            new KeyValuePair<string, CameraScreen>("_C", CameraScreen.InVehicle)
        };

        #endregion 変数

        #region プロパティ

        #region Volume

        /// <summary>
        /// ボリュームを取得または設定します。
        /// </summary>
        /// <remarks>
        /// -10,000 <= Volume <= 0
        /// </remarks>
        [Browsable(true)]
        [Category("QTENカスタム")]
        [Description("ボリュームを -10,000 ～ 0 の数値で示します。\n最大ボリュームは 0、無音は -10,000。\n標準は 0。")]
        [DefaultValue(typeof(int), "0")]
        public int Volume
        {
            get
            {
                return this.volume;
            }
            set
            {
                // Clamps to the range -10000 to 0; for example 500 becomes 0 and -20000 becomes
                // -10000. Values between VOLUME_SILENCE and VOLUME_MIN are kept as given.
                this.volume = Math.Max(Math.Min(value, VOLUME_MAX), VOLUME_SILENCE);
                // Without a filter only the field is stored; a newly built filter receives it when
                // SetActiveMovieFilter assigns Volume to itself after the swap.
                if (this.activeMf != null)
                {
                    // A setting rate of exactly 3 mutes the filter while the stored volume stays
                    // unchanged, so switching to another rate restores the sound.
                    if (3 == this.settingRate)
                    {
                        this.activeMf.SetVolume(VOLUME_SILENCE);
                    }
                    else
                    {
                        this.activeMf.SetVolume(this.volume);
                    }

                }
            }
        }

        #endregion Volume

        #region Gamma

        /// <summary>
        /// ガンマ値を取得または設定します。
        /// </summary>
        /// <remarks>
        /// 範囲：0.1 ～ 5.0
        /// </remarks>
        [Browsable(true)]
        [Category("QTENカスタム")]
        [Description("ガンマ値を 0.1 ～ 5.0 の数値で示します。\n標準は 1.0。")]
        [DefaultValue(typeof(double), "1.0")]
        public double Gamma
        {
            get
            {
                return gamma;
            }
            set
            {
                //ガンマを所定の範囲内に収める
                this.gamma = Math.Max(Math.Min(value, GAMMA_MAX), GAMMA_MIN);
                // Maps the clamped gamma onto a brightness percentage from -100 to 100 for the
                // filter, piecewise linear with 1.0 mapping to 0.
                int gammaPercentage = 0;
                // Below 1 the range 0.1 to 1.0 maps to -100 to 0: gamma 0.55 gives ((0.1 - 0.55) /
                // -0.9 - 1) * 100 = -50. Above 1 the range 1.0 to 5.0 maps to 0 to 100: gamma 3
                // gives (1 - 2 / 4) * 100 = 50. The int cast truncates toward zero.
                if (this.gamma == 1)
                {
                    gammaPercentage = 0;
                }
                else if (this.gamma < 1)
                {
                    //ガンマ値を計算
                    gammaPercentage = (int)(((GAMMA_MIN - this.gamma) / -0.9 - 1) * 100);
                }
                else
                {
                    //ガンマ値を計算
                    gammaPercentage = (int)((1 - (GAMMA_MAX - this.gamma) / (GAMMA_MAX - 1)) * 100);
                }

                // As with Volume, a value set while no filter exists is applied later when the new
                // filter is swapped in and Gamma is assigned to itself.
                if (this.activeMf != null)
                {
                    this.activeMf.SetBrightness(gammaPercentage);
                    // A running graph repaints by itself; a paused or stopped one must redraw the
                    // current frame for the new brightness to show.
                    if (this.activeMf.CurrentStatus != FilterState.Running)
                    {
                        this.activeMf.UpdateVideo();
                    }
                }
            }
        }

        #endregion Gamma

        /// <summary>
        /// 再生速度を設定します
        /// </summary>
        [Browsable(false)]
        public double SettingRate
        {
            get { return this.settingRate; }
            set
            {
                // The rate is stored even without a filter; SetActiveMovieFilter applies it by
                // assigning SettingRate to itself when a new filter starts playing.
                this.settingRate = value;
                if (this.activeMf != null)
                {
                    // Above 3x the graph is held at rate 1.0 and paused, the timer fires every 500
                    // ms, and DispFrameSkip seeks the filter to each new position instead of
                    // letting it play.
                    if (!this.IsSettingRatePlay)
                    {
                        //上限を超える再生速度ではRate1で再生するようにする
                        this.activeMf.SetRate(1.0);
                        this.timer.Interval = SETTING_RATE_TIMER_INTERVAL;
                        if (this.activeMf.CurrentStatus == FilterState.Running)
                        {
                            this.activeMf.PauseClip(false);
                        }
                    }
                    else
                    {

                        // At 3x or below the filter plays at the requested rate and the timer
                        // returns to the interval recorded in PlayMovieControl_Load.
                        this.activeMf.SetRate(value);
                        this.timer.Interval = this.iniTimerInterval;
                    }
                }
                //3倍再生では音を切る
                if (this.activeMf != null)
                {
                    // Same muting rule as in Volume: only a rate equal to 3 silences the filter;
                    // any other rate, including those above 3, gets the stored volume.
                    if (3 == this.settingRate)
                    {
                        this.activeMf.SetVolume(VOLUME_SILENCE);
                    }
                    else
                    {
                        this.activeMf.SetVolume(this.volume);
                    }
                }
            }
        }

        /// <summary>
        /// 再生速度が3倍以下か
        /// </summary>
        [Browsable(false)]
        public bool IsSettingRatePlay
        {
            get
            {
                bool ret;

                // Example: a rate of 3.0 gives true and 4.0 gives false; the property setter,
                // DispFrameSkip and the play paths use this to choose between real playback and
                // stepping by seek.
                if (SETTING_RATE_PLAY < this.settingRate)
                {
                    ret = false;
                    return ret;
                }

                ret = true;

                return ret;
            }
        }

        /// <summary>
        /// 再生状態を取得します。
        /// 取得のみ可能。
        /// </summary>
        [Browsable(false)]
        public CommonConst.PlayStatus PlayStatus
        {
            get
            {
                // The field is assigned only in mf_Played, mf_Paused, mf_Stoped,
                // ReleaseMovieObject and the failure branch of SetContents.
                return this.currentStatus;
            }
        }

        /// <summary>
        /// 表示ムービーの元のサイズを取得します。
        /// 取得のみ可能。
        /// </summary>
        [Browsable(false)]
        public Size OriginalSize
        {
            get
            {
                // Returns an empty 0 x 0 size while no filter is active.
                if (this.activeMf == null)
                {
                    return new Size();
                }
                return this.activeMf.OriginalSize;
            }
        }

        /// <summary>
        /// 表示ムービーの FrameRate を取得します。
        /// 取得のみ可能。
        /// </summary>
        [Browsable(false)]
        public int AvgFrameRate
        {
            get
            {
                // Stays 0 while no filter is active.
                int avgFrameRate = 0;
                if (this.activeMf != null)
                {
                    avgFrameRate = this.activeMf.AvgFrameRate;
                }
                return avgFrameRate;
            }
        }

        /// <summary>
        /// 変更中の拡大縮小状態を取得または設定します。
        /// </summary>
        [Browsable(false)]
        private ScaleState CurrentScaleState
        {
            get
            {
                return this.currentScaleState;
            }
            set
            {
                // Assigning the current state again is ignored, so the zoom timer and the
                // ChangeZoomState event react only to a real change.
                if (this.currentScaleState != value)
                {
                    this.currentScaleState = value;
                    //背景描画切替
                    this.UpdateAlphaBitmap();
                    //拡大拡張イベント個別実行
                    switch (value)
                    {
                        case ScaleState.Standard:       //基本  
                            this.timerZoomArea.Stop();
                            break;
                        case ScaleState.ChangePos:      //表示位置変更
                            // Only ChangePos runs the zoom-area timer, whose ticks move the white
                            // frame with the cursor; Standard and Scale stop it.
                            this.timerZoomArea.Start();
                            break;
                        case ScaleState.Scale:          //拡大率変更
                            this.timerZoomArea.Stop();
                            break;
                    }

                    // Raised after the timer has been switched, so handlers already see the new
                    // state through IsZoom.
                    this.OnChangeZoomState(new EventArgs());
                }
            }
        }

        /// <summary>
        /// 現在のフレーム再生時間(ミリ秒)を取得または設定します。
        /// </summary>
        /// <remarks>
        /// 0以上にする必要 あり
        /// </remarks>
        [Browsable(false)]
        private int CurrentSumFrameTimeSpan
        {
            get
            {
                return this.valueInfo.CurrentValue;
            }
            set
            {
                // The comparison is against prevSumFrameTimeSpan, the last committed position, not
                // the stored CurrentValue; SelectPlay writes CurrentValue first and then assigns
                // here, and the change still registers.
                if (this.prevSumFrameTimeSpan != value)
                {
                    // With no active filter nothing is stored and OnChangeCurrentPosition raises
                    // nothing, so the assignment has no effect.
                    if (this.activeMf != null)
                    {
                        int prevSumFrameTimeSpanFrameTimeSpan = this.prevSumFrameTimeSpan;
                        // The new position is committed before the build so SetActiveMovieFilter
                        // works from it; the build returns at once when that chapter's filter is
                        // already active.
                        this.valueInfo.CurrentValue = value;
                        this.prevSumFrameTimeSpan = this.valueInfo.CurrentValue;
                        // When the build fails, for example because the chapter file is missing or
                        // has the wrong size, the previous position is restored and listeners are
                        // told about the restored value.
                        if (!this.SetActiveMovieFilter())
                        {
                            //元のフレームに戻す
                            this.valueInfo.CurrentValue = prevSumFrameTimeSpanFrameTimeSpan;
                            this.prevSumFrameTimeSpan = this.valueInfo.CurrentValue;
                            this.OnChangeCurrentPosition(new EventArgs());
                            return;
                        }

                    }

                    // On success listeners receive the new position through the getter.
                    this.OnChangeCurrentPosition(new EventArgs());

                }
            }
        }

        /// <summary>
        /// REC表示を設定します。
        /// </summary>
        [Browsable(false)]
        public bool IsRec
        {
            set
            {
                // The overlay is redrawn at once; with no filter UpdateAlphaBitmap returns and the
                // flag takes effect when the next filter is built.
                this.isRec = value;
                this.UpdateAlphaBitmap();
            }
        }
        /// <summary>
        /// 明るさ調整ができるかを判定
        /// </summary>
        [Browsable(false)]
        public bool IsBrightnessSupport
        {
            get
            {
                bool isSupport = false;
                if (this.activeMf != null)
                {
                    // Returns false while no filter is active.
                    isSupport = this.activeMf.IsBrightnessSupport();
                }
                return isSupport;
            }
        }
        /// <summary>
        /// フィルタが存在するかを判定
        /// </summary>
        [Browsable(false)]
        public bool IsFilter
        {
            get
            {
                if (this.activeMf != null)
                {
                    return true;
                }
                return false;
            }
        }

        #endregion プロパティ

        #region イベント

        /// <summary>
        /// 動画の再生状態が変わったときに発生するイベント
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム")]
        [Description("再生状態が変わった時に発生します。")]
        public event EventHandler ChangePlayState;

        /// <summary>
        /// 動画の再生状態が変わったとき時に発生するイベントを起動します
        /// </summary>
        /// <param name="e">
        /// EventArgsクラス</param>
        protected virtual void OnChangePlayState(EventArgs e)
        {
            // Raised after every status change in the mf_ handlers and after ReleaseMovieObject.
            if (this.ChangePlayState != null)
            {
                this.ChangePlayState(this, e);
            }
        }

        /// <summary>
        /// 動画の再生位置が変わったときに発生するイベント
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム")]
        [Description("再生位置が変わった時に発生します。")]
        public event ChangeCurrentPositionHandler ChangeCurrentPosition;
        
        /// <summary>
        /// ChangeCurrentPosition イベントのデリゲートを表します。
        /// </summary>
        /// <param name="sender">イベントの送信元</param>
        /// <param name="sumFrameTimeSpan">現在のフレーム位置(ミリ秒)</param>
        public delegate void ChangeCurrentPositionHandler(object sender, int sumFrameTimeSpan);

        /// <summary>
        /// 動画の再生位置が変わったとき時に発生するイベントを起動します
        /// </summary>
        /// <param name="e">
        /// EventArgsクラス</param>
        protected virtual void OnChangeCurrentPosition(EventArgs e)
        {
            // Raised only while a filter is active; handlers receive CurrentSumFrameTimeSpan,
            // which is valueInfo.CurrentValue in milliseconds.
            if (this.ChangeCurrentPosition != null && this.activeMf != null)
            {
                this.ChangeCurrentPosition(this, this.CurrentSumFrameTimeSpan);
            }
        }

        /// <summary>
        /// 動画のズーム状態が変わったときに発生するイベント
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム")]
        [Description("ズーム状態が変わった時に発生します。")]
        public event EventHandler ChangeZoomState;

        /// <summary>
        /// 動画のズーム状態が変わったとき時に発生するイベントを起動します
        /// </summary>
        /// <param name="e">EventArgsクラス</param>
        protected virtual void OnChangeZoomState(EventArgs e)
        {
            if (this.ChangeZoomState != null)
            {
                this.ChangeZoomState(this, e);
            }
        }

        /// <summary>
        /// 再生ファイルが存在しない時に発生するイベント
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム")]
        [Description("再生ファイルが存在しない時に発生します。")]
        public event EventHandler PlayMoveNotFound;

        /// <summary>
        /// 再生ファイルが存在しない時に発生するイベントを起動します
        /// </summary>
        /// <param name="e">EventArgsクラス</param>
        protected virtual void OnPlayMoveNotFound(EventArgs e)
        {
            // Raised by SetActiveMovieFilter when the chapter file is missing, has the wrong size
            // for the model, or belongs to a DALVADEX22 short-trip slot.
            if (this.PlayMoveNotFound != null)
            {
                this.PlayMoveNotFound(this, e);
            }
        }

        /// <summary>
        /// Raised when SetActiveMovieFilter creates a filter for a chapter, and by SelectPlay when
        /// it only redraws the chapter that is already active.
        /// </summary>
        public event EventHandler PlayMoveFound;
        protected virtual void OnPlayMoveFound(EventArgs e)
        {
            if (this.PlayMoveFound != null)
            {
                this.PlayMoveFound(this, e);
            }
        }

        /// <summary>
        /// 映像再生領域がクリックされた時に発生するイベント
        /// </summary>
        [Browsable(true)]
        [Category("QTENカスタム")]
        [Description("映像再生領域がクリックされた時に発生します。")]
        public event EventHandler ClickPlayMoveArea;

        /// <summary>
        /// 映像再生領域がクリックされた時に発生するイベントを起動します
        /// </summary>
        /// <param name="e">
        /// EventArgsクラス</param>
        protected virtual void OnClickPlayMoveArea(object sender, EventArgs e)
        {
            // The original sender is forwarded, which may be the movie panel, the black bar or the
            // control itself, because pnlMovie_Click is wired to all three.
            if (this.ClickPlayMoveArea != null)
            {
                this.ClickPlayMoveArea(sender, e);
            }

            
        }

        /// <summary>
        /// メイン切り替えボタンがクリックされた時に発生します
        /// </summary>
        public event EventHandler BtnChangeToMainClick;

        /// <summary>
        /// メイン切り替えボタンがクリックされた時に発生します
        /// </summary>
        /// <param name="e">EventArgsクラス</param>
        protected virtual void OnBtnChangeToMainClick(EventArgs e)
        {
            // Raised only for clicks that carry a sender, see btnChangeToMain_Click.
            if (this.BtnChangeToMainClick != null)
            {
                this.BtnChangeToMainClick(this, e);
            }
        }

        #endregion イベント

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PlayMovieControl()
        {
            // Background image, layout and colour are captured right after InitializeComponent,
            // before PlayMovieControl_Load replaces them with the startup image; ClearContents
            // restores these captured values.
            this.InitializeComponent();
            this.iniBackgroundImage = this.BackgroundImage;
            this.iniBackgroundImageLayout = this.BackgroundImageLayout;
            this.iniBackColor = this.BackColor;

            // Double buffering with all painting done in WM_PAINT draws the centred background
            // text in one pass on each repaint.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        #endregion コンストラクタ

        #region デストラクタ

        /// <summary>
        /// コンポーネントの後始末を行います。
        /// </summary>
        /// <param name="disposing">マネージリソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // ClearContents(true) runs on every Dispose call, so the filter is released and its
            // graph notifications detached before the designer components are disposed.
            this.ClearContents(true);
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion デストラクタ

        #region メソッド

        #region 親フォームのイベント

        private void PlayMovieControl_Load(object sender, EventArgs e)
        {
            // The movie panel stays hidden until a filter is built, and the startup image is shown
            // stretched over black.
            this.pnlMovie.Visible = false;
            this.BackgroundImage = Resources.parts_init_back;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.BackColor = Color.Black;
            // Records the designer's timer interval; SettingRate restores it when leaving the
            // above-3x mode, which uses 500 ms.
            this.iniTimerInterval = this.timer.Interval;
        }

        private void PlayMovieControl_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            StringFormat sfMeasure = new StringFormat();
            sfMeasure.Alignment = StringAlignment.Center;
            sfMeasure.LineAlignment = StringAlignment.Center;

            // During the startup display the text uses the large logo font; after ClearContents it
            // uses the smaller font for loading or retry text, centred in the whole control.
            if (this.isIniDisp)
            {
                e.Graphics.DrawString(this.backText, this.FONT_INIT_LOGO, Brushes.White, new Rectangle(0, 0, this.Width, this.Height), sfMeasure);
            }
            else
            {
                e.Graphics.DrawString(this.backText, this.FONT_BACK_TEXT, Brushes.White, new Rectangle(0, 0, this.Width, this.Height), sfMeasure);
            }
        }

        private void PlayMovieControl_Resize(object sender, EventArgs e)
        {
            if (this.activeMf != null)
            {
                // Overlay bitmaps are sized from DispRct, and a Bitmap with zero width or height
                // throws, so the redraw waits until the display rectangle has a positive size.
                if (this.activeMf.DispRct.Size.Width > 0)
                {
                    if (this.activeMf.DispRct.Size.Height > 0)
                    {
                        this.UpdateAlphaBitmap();
                    }
                }
            }
        }

        #endregion 親フォームのイベント


        /// <summary>
        /// ウィンドウメッセージを処理します
        /// </summary>
        /// <param name="m">ウィンドウメッセージ</param>
        protected override void WndProc(ref Message m)
        {
            //再生終了イベント処理
            if (m.Msg == WMGraphNotify)
            {
                // The filter signals queued graph events with this message id, which
                // SetActiveMovieFilter registers through SetNotifyWindow when it swaps a filter
                // in.
                this.HandleGraphEvent();
            }

            // Every message, including the graph notification, still goes on to the base handler.
            base.WndProc(ref m);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Ticks do nothing unless a filter is active and PlayStatus is Play.
            if (this.activeMf == null)
            {
                return;
            }

            if (this.PlayStatus != CommonConst.PlayStatus.Play)
            {
                return;
            }

            int sysTime = Environment.TickCount;

            // Position advance in milliseconds from real elapsed time times both rates; for
            // example 100 ms elapsed at playRate 1 and settingRate 2 advances 200 ms.
            int frameDiff = (int)((sysTime - this.prevPlayFrameSysTime) * playRate * this.settingRate);
            // 終わりのフレームになったらframeDiffの値を減らす調整
            if (this.valueInfo.CurrentChapterData.FrameTimeSpan - (this.valueInfo.CurrentFrame + frameDiff) < timer.Interval)
            {
                // イレギュラーな残りフレームを調整する
                frameDiff += ((this.valueInfo.CurrentChapterData.FrameTimeSpan - (this.valueInfo.CurrentFrame + frameDiff)) + 1);
            }

            // Trace of the end adjustment above: chapter length 60000, CurrentFrame 59850 and
            // frameDiff 100 leave 50, less than an interval of 100, so frameDiff becomes 151 and
            // the position lands 1 ms past the chapter end; a negative remainder shrinks frameDiff
            // to reach the same end + 1 point.
            this.CurrentSumFrameTimeSpan += frameDiff;

            //frameSkip
            this.DispFrameSkip(this.CurrentSumFrameTimeSpan);
            // Stored after the update so the next tick measures only the time since this one;
            // mf_Played resets it when playback starts.
            prevPlayFrameSysTime = sysTime;
        }

        private void timerZoomArea_Tick(object sender, EventArgs e)
        {
            // While a zoom position is being chosen, the cursor becomes a fraction of the display
            // rectangle: with DispRct at x 0 and width 640, cursor x 160 gives 0.25. Values
            // outside 0 to 1 occur when the cursor is off the video; UpdateAlphaBitmap clamps the
            // frame inside the display.
            if (this.CurrentScaleState == ScaleState.ChangePos && this.activeMf != null)
            {
                Rectangle dispRct = this.activeMf.DispRct;
                Point cursorPos = this.pnlMovie.PointToClient(Cursor.Position);
                float adjustX = ((float)cursorPos.X - dispRct.X) / dispRct.Width;
                float adjustY = ((float)cursorPos.Y - dispRct.Y) / dispRct.Height;
                this.centerPos = new PointF(adjustX, adjustY);
            }
            // Redraws the overlay each tick so the white frame follows the cursor.
            this.UpdateAlphaBitmap();
        }

        private void pnlMovie_Click(object sender, EventArgs e)
        {
            // Clicks are ignored without a filter, and ClickPlayMoveArea is not raised in that
            // case.
            if (this.activeMf == null)
            {
                return;
            }
            // In full screen a click closes the dialog, and dialogFullscreen_FormClosed moves the
            // panel back into this control.
            if (this.dialogFullscreen != null)
            {
                this.playMovPnl.ChangeSubCameraSize = false;
                this.dialogFullscreen.Close();
            }
            else if (this.CurrentScaleState == ScaleState.ChangePos)
            {
                // A click while positioning fixes the zoom centre at the cursor and switches to
                // Scale, which stops the tracking timer and makes UpdateAlphaBitmap apply SetZoom.
                Rectangle dispRct = this.activeMf.DispRct;
                Point cursorPos = this.pnlMovie.PointToClient(Cursor.Position);
                float adjustX = ((float)cursorPos.X - dispRct.X) / dispRct.Width;
                float adjustY = ((float)cursorPos.Y - dispRct.Y) / dispRct.Height;
                this.centerPos = new PointF(adjustX, adjustY);
                this.CurrentScaleState = ScaleState.Scale;
                this.UpdateAlphaBitmap();
            }
            else if (this.CurrentScaleState == ScaleState.Scale)
            {
                // A click on a zoomed picture returns to the unzoomed Standard state.
                this.ResetScale();
            }
            // 親コントロールにクリックイベントを返す
            this.OnClickPlayMoveArea(sender, e);
            
        }

        private void dialogFullscreen_Load(object sender, EventArgs e)
        {
            // Reparenting moves the live video panel into the full-screen dialog, so the same
            // filter keeps drawing into it.
            this.pnlMovie.Parent = this.dialogFullscreen;
        }

        private void dialogFullscreen_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Moving the panel back, disposing the dialog and clearing the field lets
            // ShowFullScreen open a new dialog later; the owning form is shown and refreshed
            // afterwards.
            this.pnlMovie.Parent = this;
            this.dialogFullscreen.Dispose();
            this.dialogFullscreen = null;
            this.FindForm().Show();
            //mainFormが隠れたときに背景が描画されないので、Refreshする。
            this.FindForm().Refresh();

        }

        private void btnChangeToMain_Click(object sender, EventArgs e)
        {
            // Only clicks with a sender are forwarded as BtnChangeToMainClick.
            if (sender != null)
            {
                this.OnBtnChangeToMainClick(e);
            }
        }

        /// <summary>
        /// ムービーの再生がスタートしたときのイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントの送信元</param>
        /// <param name="e">イベントデータ。</param>
        private void mf_Played(object sender, EventArgs e)
        {
            // Events from a filter that is not the active one, such as one being replaced, are
            // ignored.
            if (sender != this.activeMf)
            {
                return;
            }
            if (this.PlayStatus != CommonConst.PlayStatus.Play)
            {
                // Resetting the tick baseline here keeps timer_Tick from counting the time spent
                // paused or stopped into its first advance.
                this.prevPlayFrameSysTime = Environment.TickCount;
                this.currentStatus = CommonConst.PlayStatus.Play;
                this.OnChangePlayState(new EventArgs());
            }
        }

        /// <summary>
        /// ムービーが一時停止したときのイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントの送信元</param>
        /// <param name="e">イベントデータ。</param>
        private void mf_Paused(object sender, EventArgs e)
        {
            if (sender != this.activeMf)
            {
                return;
            }
            if (this.PlayStatus != CommonConst.PlayStatus.Pause)
            {
                this.currentStatus = CommonConst.PlayStatus.Pause;
                this.OnChangePlayState(new EventArgs());
            }
        }

        /// <summary>
        /// When true, chapters come from files picked by the user: SetActiveMovieFilter uses the
        /// path as given without the parent-folder lookup and size check, and all DALVADEX22 slot
        /// logic is skipped.
        /// </summary>
        bool fileSelection = false;
        public bool FileSelection
        {
            get { return this.fileSelection; }
            set { this.fileSelection = value; }
        }

        /// <summary>
        /// Shared panel with the camera-slot assignments, disable and short-trip flags, MainSeek
        /// and time corrections; the REC overlay and the DALVADEX22 paths dereference it without a
        /// null check, so it must be set before they run.
        /// </summary>
        PlayMoviePanel playMovPnl;
        public PlayMoviePanel PlayMovPnl
        {
            get { return this.playMovPnl; }
            set { this.playMovPnl = value; }
        }

        /// <summary>
        /// Used only to read IsChangeChapter during a build; while null, the start-time check in
        /// SetActiveMovieFilter lets every build through.
        /// </summary>
        frmMain mainForm;
        public frmMain MainForm
        {
            get { return this.mainForm; }
            set { this.mainForm = value; }
        }

        /// <summary>
        /// Position stored by StopDALVADEX22OtherChapter and copied into the panel's MainSeek.
        /// </summary>
        private int setMainSeek;
        public int SetMainSeek
        {
            get { return this.setMainSeek; }
            set { this.setMainSeek = value; }
        }

        /// <summary>
        /// Set to true on every mouse release over the camera label; this control only ever sets it
        /// to true.
        /// </summary>
        public bool subWindowMoved = false;

        /// <summary>
        /// ムービーの再生が停止状態になったときのイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントの送信元</param>
        /// <param name="e">イベントデータ。</param>
        private void mf_Stoped(object sender, EventArgs e)
        {
            if (sender != this.activeMf)
            {
                return;
            }

            // On a stop the position rewinds: in the starting chapter to StartValue, in later
            // chapters to the start of the current chapter (offset 0).
            if(this.valueInfo.PlayType == CommonConst.PlayType.Movie || this.valueInfo.PlayType == CommonConst.PlayType.Adventure)
            {
                // For DALVADEX22 slots only a file whose suffix matches the main camera (_M front,
                // _S rear, _C in-vehicle, as in CAMERA_FILE_SUFFIXES) rewinds by its own chapters;
                // other slots take the main slot's position from playMovPnl.MainSeek.
                if(DALVADEXModel.DALVADEX22 == VersionInfo.dalvadexModel && !this.FileSelection)
                {
                    CameraScreen who = this.playMovPnl.WhoIsMainCamera;
                    if (this.valueInfo.CurrentIndex <= this.valueInfo.StartFrameIndex)
                    {
                        if ((who.ToString().Contains("Front") && this.valueInfo.CurrentChapterData.PathMp4.Contains("_M")) || (who.ToString().Contains("Rear") && this.valueInfo.CurrentChapterData.PathMp4.Contains("_S")) || (who.ToString().Contains("InVehicle") && this.valueInfo.CurrentChapterData.PathMp4.Contains("_C")))
                        {
                            this.CurrentSumFrameTimeSpan = this.valueInfo.StartValue;
                        }
                        else
                        {
                            //front
                            this.CurrentSumFrameTimeSpan = this.playMovPnl.MainSeek;
                        }
                    }
                    else
                    {
                        if ((who.ToString().Contains("Front") && this.valueInfo.CurrentChapterData.PathMp4.Contains("_M")) || (who.ToString().Contains("Rear") && this.valueInfo.CurrentChapterData.PathMp4.Contains("_S")) || (who.ToString().Contains("InVehicle") && this.valueInfo.CurrentChapterData.PathMp4.Contains("_C")))
                        {
                            this.CurrentSumFrameTimeSpan = PictureDataUtil.GetSumFrameTimeSpan(this.valueInfo.ChapterDataList, this.valueInfo.CurrentIndex, 0);
                        }
                        else
                        {
                            //front
                            CurrentSumFrameTimeSpan = this.playMovPnl.MainSeek;
                        }
                    }
                }
                else
                {
                    if (this.valueInfo.CurrentIndex <= this.valueInfo.StartFrameIndex)
                    {
                        this.CurrentSumFrameTimeSpan = this.valueInfo.StartValue;
                    }
                    else
                    {
                        this.CurrentSumFrameTimeSpan = PictureDataUtil.GetSumFrameTimeSpan(this.valueInfo.ChapterDataList, this.valueInfo.CurrentIndex, 0);
                    }
                }
            }

            else
            {
                // Other play types always return to StartValue.
                this.CurrentSumFrameTimeSpan = this.valueInfo.StartValue;
            }
            // The status is set after the position, and the position event is raised again even
            // when the setter already raised one.
            this.currentStatus = CommonConst.PlayStatus.Stop;
            this.OnChangePlayState(new EventArgs());
            this.OnChangeCurrentPosition(new EventArgs());
        }

        /// <summary>
        /// 映像下部の確認領域が更新された時に黒帯パネルを調整します。
        /// </summary>
        /// <param name="sender">イベントの送信元</param>
        /// <param name="dispCheckAreaBottom">確認領域</param>
        private void activeMf_UpdateCheckAreaBottom(object sender, Rectangle dispCheckAreaBottom)
        {
            // A zero-height check area hides the black bar; otherwise the bar covers from the
            // area's top to the panel bottom, for example panel height 360 with top 330 gives a
            // 30-pixel bar.
            if (dispCheckAreaBottom.Height == 0)
            {
                this.pnlBlack.Visible = false;
            }
            else
            {
                this.pnlBlack.Visible = true;
                this.pnlBlack.Height = this.pnlMovie.Height - dispCheckAreaBottom.Top;
                this.pnlBlack.Refresh();
            }
        }

        /// <summary>
        /// When true, SetContents keeps the current filter instead of releasing it, and opens a
        /// positive position paused instead of stopped.
        /// </summary>
        private bool setPlaybackScreen;
        public bool SetPlaybackScreen
        {
            get { return this.setPlaybackScreen; }

            set { this.setPlaybackScreen = value; }
        }


        /// <summary>
        /// ムービーの設定を行います。
        /// </summary>
        /// <param name="info">PlayMovieValueInfo 情報。</param>
        public void SetContents(PlayMovieValueInfo info)
        {
            // Normally all movie state, including the filter and valueInfo, is released before the
            // new contents are stored.
            if (!SetPlaybackScreen)
            {
                this.ReleaseMovieObject();
            }

            // An empty chapter list shows the black not-found screen and disables the main-switch
            // button; a non-empty list clears that screen.
            if (info.ChapterDataList.Count == 0)
            {
                this.SetBlackScreen(true);
                this.isBlackScreen = true;
            }
            else
            {
                this.SetBlackScreen(false);
                this.isBlackScreen = false;
            }

            this.valueInfo = info;

            // A positive start position is opened through SelectPlay; otherwise the chapter's
            // filter is built and stopped at its start, and a failed build leaves the status Stop
            // with nothing shown.
            if (this.valueInfo.CurrentValue > 0)
            {
                if (SetPlaybackScreen)
                {
                    this.SelectPlay(CommonConst.PlayStatus.Pause, this.valueInfo.CurrentValue);
                }
                else
                {
                    this.SelectPlay(CommonConst.PlayStatus.Stop, this.valueInfo.CurrentValue);
                }
            }
            else
            {
                if (!this.SetActiveMovieFilter())
                {
                    this.currentStatus = CommonConst.PlayStatus.Stop;
                    return;
                }

                this.Stop();
            }
        }

        /// <summary>
        /// 初期表示に戻す
        /// </summary>
        /// <param name="isLoadVisible">ロード中テキストを表示するならtrue</param>
        public void ClearContents(bool isLoadVisible)
        {
            // First call only: the startup image and logo font give way to the designer background
            // captured in the constructor.
            if (this.isIniDisp)
            {
                this.BackgroundImage = this.iniBackgroundImage;
                this.BackgroundImageLayout = this.iniBackgroundImageLayout;
                this.BackColor = this.iniBackColor;
                this.backText = BACK_TEXT_NON;

                this.isIniDisp = false;
                // Repaints once in the cleared state before the loading or empty text is chosen
                // below.
                this.Refresh();
            }

            if (isLoadVisible)
            {
                this.backText = BACK_TEXT_LOADING;
            }
            else
            {
                this.backText = BACK_TEXT_NON;
            }

            // Hiding the panel and releasing the filter leave only the background text visible
            // until the next build shows the panel again.
            this.pnlMovie.Visible = false;
            this.ReleaseMovieObject();
            this.Refresh();
        }

        /// <summary>
        /// ブラックスクリーンモードを設定します。
        /// </summary>
        /// <param name="isSet">ブラックスクリーンにするならtrue</param>
        public void SetBlackScreen(bool isSet)
        {
            // In black-screen mode the movie panel stays visible on black with the not-found label
            // over it, and switching to main is disabled.
            if (isSet)
            {
                this.pnlBlack.Visible = false;
                this.pnlMovie.Visible = true;
                this.pnlMovie.BackColor = Color.Black;
                if (isMainBlackScreen)
                {

                    // The label keeps this text afterwards; the false branch only hides the label.
                    lblVideoNotFound.Text = "映像がありません。\nサブウインドウの再生されている映像と切り替えるか、\n別のチャプターと切り替えてください。";
                }
                this.lblVideoNotFound.Visible = true;
                this.btnChangeToMain.Enabled = false;
                this.Refresh();
            }
            else
            {
                // Leaving black-screen mode hides the label and the bar, and enables the
                // main-switch button again.
                this.pnlBlack.Visible = false;
                this.pnlMovie.BackColor = Color.Black;
                this.lblVideoNotFound.Visible = false;
                this.btnChangeToMain.Enabled = true;
                this.Refresh();
            }
        }

        /// <summary>
        /// ムービーの再生を開始します。
        /// </summary>
        public void Play()
        {
            // Play builds a filter when none exists; if that fails activeMf stays null and nothing
            // plays.
            if (this.activeMf == null)
            {
                SetActiveMovieFilter();
            }

            // A request while already playing is ignored.
            if (this.activeMf != null && this.PlayStatus != CommonConst.PlayStatus.Play)
            {
                SetActiveMovieFilterPlayState(CommonConst.PlayStatus.Play);
            }
        }

        /// <summary>
        /// ムービーの再生状態を一時停止に設定します。
        /// </summary>
        public void Pause()
        {
            // Does nothing without a filter or when already paused.
            if (this.activeMf != null && this.PlayStatus != CommonConst.PlayStatus.Pause)
            {
                SetActiveMovieFilterPlayState(CommonConst.PlayStatus.Pause);
            }
        }

        /// <summary>
        /// ムービーの再生を停止します。
        /// </summary>
        public void Stop()
        {
            if (this.activeMf != null)
            {
                // Movie playback is stopped through SetActiveMovieFilterPlayState; other play
                // types seek back to StartValue and stop there through SelectPlay.
                if (this.valueInfo.PlayType == CommonConst.PlayType.Movie)
                {
                    SetActiveMovieFilterPlayState(CommonConst.PlayStatus.Stop);
                }
                else
                {
                    this.SelectPlay(CommonConst.PlayStatus.Stop, this.valueInfo.StartValue);
                }
                // Checked again because the DALVADEX22 stop path can release the filter.
                if (this.activeMf != null)
                {
                    this.activeMf.UpdateVideo();
                }

            }
        }

        /// <summary>
        /// 指定の再生状態で指定のフレームを再生します。
        /// </summary>
        /// <param name="playState">PlayState 状態。</param>
        /// <param name="sumFrameTimeSpan">フレーム位置(ミリ秒)。</param>
        public void SelectPlay(CommonConst.PlayStatus playState, int sumFrameTimeSpan)
        {
            // With no chapters nothing changes, not even CurrentValue.
            if (this.valueInfo.ChapterDataList.Count <= 0)
            {
                return;
            }

            this.valueInfo.CurrentValue = sumFrameTimeSpan;

            // Same chapter, same state and same committed position: the picture is only redrawn
            // and the found event raised, with no rebuild and no seek.
            if (this.activeMf != null
                && this.activeMf.ChapterData == this.valueInfo.CurrentChapterData
                && this.PlayStatus == playState
                && this.prevSumFrameTimeSpan == this.valueInfo.CurrentValue)
            {
                this.activeMf.UpdateVideo();
                this.OnPlayMoveFound(new EventArgs());
                return;
            }

            // On a failed build CurrentValue goes back to the last committed position.
            if (!this.SetActiveMovieFilter())
            {
                this.valueInfo.CurrentValue = this.prevSumFrameTimeSpan;
                return;
            }

            // Commits through the setter, which raises ChangeCurrentPosition, then seeks the
            // filter to the frame and applies the requested state; the seek and the state both
            // read valueInfo's current frame, so this order is needed.
            this.CurrentSumFrameTimeSpan = this.valueInfo.CurrentValue;

            this.SetActiveMovieFilterPosition();

            this.SetActiveMovieFilterPlayState(playState);
        }

        /// <summary>
        /// 画像を拡大縮小します。
        /// </summary>
        /// <param name="scale">scale 拡大率。</param>
        public void ChangeScale(double scale)
        {
            if (this.activeMf != null)
            {
                // Scales below 1 are raised to 1.
                this.scale = Math.Max(scale, 1.0);
                // The first zoom request enters ChangePos and runs one tick at once so the frame
                // appears under the cursor without waiting for the timer; once in Scale the new
                // factor is applied at once through SetZoom.
                if (this.CurrentScaleState != ScaleState.Scale)
                {
                    this.CurrentScaleState = ScaleState.ChangePos;
                    this.timerZoomArea_Tick(this.pnlMovie, null);
                }
                else
                {
                    this.UpdateAlphaBitmap();
                }
            }
        }

        /// <summary>
        /// 画像を元のサイズに戻します。
        /// </summary>
        public void ResetScale()
        {
            // Scale 1 with centre (0, 0) is the value pair the Standard branch of
            // UpdateAlphaBitmap passes to SetZoom after a reset.
            this.scale = 1;
            this.centerPos = new PointF(0, 0);
            // The state change stops the zoom timer; the extra redraw covers the case where the
            // state was already Standard and the setter did nothing.
            this.CurrentScaleState = ScaleState.Standard;
            this.UpdateAlphaBitmap();
        }

        /// <summary>
        /// 拡大縮小状態を取得します。
        /// </summary>
        /// <returns>
        /// 拡大縮小されているならtrue、されていないならfalse
        /// </returns>
        public bool IsZoom()
        {
            bool ret = false;

            // ChangePos already counts as zoomed, although SetZoom is applied only once Scale is
            // reached.
            switch (this.CurrentScaleState)
            {
                case ScaleState.Standard:     //基本
                    ret = false;
                    break;
                case ScaleState.ChangePos:      //表示位置変更
                case ScaleState.Scale:          //拡大率変更
                    ret = true;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// 画像をフルスクリーン化します。
        /// </summary>
        public void ShowFullScreen()
        {
            // Only one dialog at a time; ShowDialog blocks until it closes, and the panel moves in
            // and out through the dialog's Load and FormClosed handlers.
            if (this.activeMf != null)
            {
                if (this.dialogFullscreen == null)
                {
                    this.dialogFullscreen = new FullscreenDialog();
                    this.dialogFullscreen.Load +=
                        new EventHandler(this.dialogFullscreen_Load);
                    this.dialogFullscreen.FormClosed +=
                        new FormClosedEventHandler(this.dialogFullscreen_FormClosed);
                    this.dialogFullscreen.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// 現フレームに対応した映像のキャプチャを取得する
        /// </summary>
        /// <returns>画像</returns>
        public Bitmap GetCurrentOrgImage()
        {
            Bitmap orgImage = null;

            // Without a filter null is returned.
            if (this.activeMf != null)
            {
                //一旦描画オブジェクトを取り外し
                this.activeMf.SetAlphaBitmap(null, Color.Empty, 1);
                // The frame is redrawn without overlay so the snapshot holds no REC text, zoom
                // frame or dealer rectangles; the overlay is rebuilt afterwards.
                this.activeMf.UpdateVideo();

                //更新を待つ
                this.activeMf.WaitStatusChanging(1000);

                //画像情報を取得
                orgImage = this.activeMf.GetSnapImage();

                //描画オブジェクトを再度セットする
                this.UpdateAlphaBitmap();
            }

            return orgImage;
        }

        #region 映像再生ファイル操作に関わるメソッド

        /// <summary>
        /// ムービーフィルタを解放します。
        /// </summary>
        /// <param name="mf">解放するムービーフィルタ。</param>
        private void ReleasePlayMovieFilter(ref PlayMovieFilter mf)
        {
            // A null reference returns at once.
            if (mf == null)
            {
                return;
            }

            // The notify window is detached first so no graph messages arrive for a filter about
            // to be disposed; the ref parameter makes the caller's variable, such as activeMf, end
            // up null.
            mf.MediaEventEx.SetNotifyWindow(IntPtr.Zero, 0, IntPtr.Zero);
            mf.Played -= new EventHandler(this.mf_Played);
            mf.Paused -= new EventHandler(this.mf_Paused);
            mf.Stoped -= new EventHandler(this.mf_Stoped);

            mf.Dispose();
            mf = null;
        }

        /// <summary>
        /// ムービーオブジェクトを全て解放します。
        /// </summary>
        private void ReleaseMovieObject()
        {
            // Resets zoom, stops the timer, disposes the filter and replaces valueInfo with an
            // empty instance; prevSumFrameTimeSpan of -1 makes the next assignment of any
            // non-negative position count as a change.
            this.ResetScale();
            this.timer.Stop();
            this.currentStatus = CommonConst.PlayStatus.NotReady;
            this.ReleasePlayMovieFilter(ref this.activeMf);
            this.valueInfo = new PlayMovieValueInfo();
            this.prevSumFrameTimeSpan = -1;
            GC.Collect();
            this.currentStatus = CommonConst.PlayStatus.NotReady;
            // Listeners are notified even when nothing had been loaded.
            this.OnChangePlayState(new EventArgs());
        }

        /// <summary>
        /// グラフイベントを処理します。
        /// </summary>
        private void HandleGraphEvent()
        {
            if (this.activeMf == null)
            {
                return;
            }

            try
            {
                EventCode evCode;
                IntPtr param1, param2;
                // GetEvent with a zero timeout drains the queue until it returns a non-zero
                // result; each event's parameters are freed before it is acted on.
                while (this.activeMf.MediaEventEx.GetEvent(out evCode, out param1, out param2, 0) == 0)
                {
                    this.activeMf.MediaEventEx.FreeEventParams(evCode, param1, param2);
                    // Events act only while playing: Complete pauses the graph without changing
                    // PlayStatus, and any other event with the position at or past EndValue pauses
                    // at EndValue through SelectPlay.
                    if (this.PlayStatus == CommonConst.PlayStatus.Play)
                    {
                        if (evCode == EventCode.Complete)
                        {
                            this.activeMf.PauseClip(false);
                        }
                        else if (this.CurrentSumFrameTimeSpan >= this.valueInfo.EndValue)
                        {
                            this.SelectPlay(CommonConst.PlayStatus.Pause, this.valueInfo.EndValue);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception is logged and the events still queued are left for the next
                // notification.
                new Loggers().Debug(ex);
            }
        }

        /// <summary>
        /// 映像に重ねる描画を更新します。
        /// </summary>
        private void UpdateAlphaBitmap()
        {
            if (this.activeMf == null)
            {
                return;
            }
            // Every overlay bitmap below has the size of the display rectangle.
            Size dispSize = this.activeMf.DispRct.Size;
            //REC意匠
            if (this.isRec)
            {
                // REC overlay: drawn on dark gray, which is also passed to the filter as the
                // colour argument; the text is drawn four times in black, offset by one pixel each
                // way, then once in red on top, giving an outline.
                using (Bitmap recBmp = new Bitmap(dispSize.Width, dispSize.Height))
                {
                    using (Graphics g = Graphics.FromImage(recBmp))
                    {
                        using (Brush recBrush = new SolidBrush(Color.Red))
                        {
                            using (Brush recBackBrush = new SolidBrush(Color.Black))
                            {
                                using (Font f = new Font("Meiryo UI", 15, FontStyle.Bold))
                                {
                                    g.Clear(Color.DarkGray);
                                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;

                                    // The text sits 5 pixels above the bottom of
                                    // playMovPnl.PlayMovieMain, measured with the font height, so
                                    // playMovPnl must be set whenever isRec is true.
                                    PointF drawPos = new PointF(1,this.playMovPnl.PlayMovieMain.Height - f.Height - 5);

                                    g.DrawString(REC, f, recBackBrush, drawPos.X - 1, drawPos.Y, StringFormat.GenericDefault);
                                    g.DrawString(REC, f, recBackBrush, drawPos.X + 1, drawPos.Y, StringFormat.GenericDefault);
                                    g.DrawString(REC, f, recBackBrush, drawPos.X, drawPos.Y - 1, StringFormat.GenericDefault);
                                    g.DrawString(REC, f, recBackBrush, drawPos.X, drawPos.Y + 1, StringFormat.GenericDefault);

                                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                                    g.DrawString(REC, f, recBrush, drawPos, StringFormat.GenericDefault);
                                    this.activeMf.SetAlphaBitmap(recBmp, Color.DarkGray, 1F);
                                }
                            }
                        }
                    }
                }
            }
            //ドラッグで領域を移動する意匠
            else if (this.CurrentScaleState == ScaleState.ChangePos)
            {
                // A zero-sized display skips drawing, the dealer overlay and the final
                // UpdateVideo.
                if (dispSize.Width == 0 || dispSize.Height == 0)
                {
                    return;
                }

                using (Bitmap frameBmp = new Bitmap(dispSize.Width, dispSize.Height))
                {
                    using (Graphics g = Graphics.FromImage(frameBmp))
                    {
                        using (Brush frameBrush = new SolidBrush(Color.White))
                        {
                            // The height of a visible black check bar is removed from the usable
                            // height so the frame stays above it.
                            int checkAreaBottom = 0;
                            if (this.pnlBlack.Visible)
                            {
                                checkAreaBottom = this.pnlBlack.Height;
                            }
                            // The frame is the display size divided by scale, centred on centerPos
                            // and clamped inside the display. Example: 640 x 360, scale 2, centre
                            // (0.5, 0.5) gives a 320 x 180 frame at (160, 90); centre x 0.9 gives
                            // x 416, clamped to 640 - 320 - 1 = 319.
                            int width = (int)(dispSize.Width / this.scale);
                            int height = (int)(dispSize.Height / this.scale);
                            int x = (int)(dispSize.Width * this.centerPos.X) - width / 2;
                            int y = (int)(dispSize.Height * this.centerPos.Y) - height / 2;
                            x = Math.Min(Math.Max(x, 0), dispSize.Width - width - 1);
                            y = Math.Min(Math.Max(y, 0), dispSize.Height - height - 1 - checkAreaBottom);
                            g.Clear(Color.Black);
                            g.FillRectangle(frameBrush, x, y, width, height);
                            // White frame on black, handed to the filter with white and 0.4 as
                            // colour and alpha arguments.
                            this.activeMf.SetAlphaBitmap(frameBmp, Color.White, 0.4F);
                        }
                    }
                }
            }
            //標準
            else
            {
                // Standard and Scale both land here: the overlay is removed and the current zoom
                // values are applied.
                this.activeMf.SetAlphaBitmap(null, Color.Empty, 1);
                this.activeMf.SetZoom(this.centerPos, this.scale);
            }

            // Dealer drawing runs after the mode overlay, and its SetAlphaBitmap call replaces
            // that overlay.
            if (isDealerMode)
            {


                using (Bitmap frameBmp = new Bitmap(dispSize.Width, dispSize.Height))
                {
                    using (Graphics g = Graphics.FromImage(frameBmp))
                    {
                        g.Clear(Color.DarkGray);
                        if (paraArray != null)
                        {
                            // Each entry is a percentage: with width 640, paraArray[0] = 10 gives
                            // x1 = 64. Points 1 and 2 form the red rectangle, and the pairs from
                            // 3-4 through 13-14 give the six blue rectangles.
                            int x1 = (int)(dispSize.Width * (paraArray[0] / 100));      //1点目のx座標
                            int y1 = (int)(dispSize.Height * (paraArray[1] / 100));     //1点目のy座標
                            int x2 = (int)(dispSize.Width * (paraArray[2] / 100));      //2点目のx座標
                            int y2 = (int)(dispSize.Height * (paraArray[3] / 100));     //2点目のy座標

                            int x3 = (int)(dispSize.Width * (paraArray[4] / 100));      //1点目のx座標
                            int y3 = (int)(dispSize.Height * (paraArray[5] / 100));     //1点目のy座標
                            int x4 = (int)(dispSize.Width * (paraArray[6] / 100));      //2点目のx座標
                            int y4 = (int)(dispSize.Height * (paraArray[7] / 100));     //2点目のy座標

                            int x5 = (int)(dispSize.Width * (paraArray[8] / 100));      //1点目のx座標
                            int y5 = (int)(dispSize.Height * (paraArray[9] / 100));     //1点目のy座標
                            int x6 = (int)(dispSize.Width * (paraArray[10] / 100));     //2点目のx座標
                            int y6 = (int)(dispSize.Height * (paraArray[11] / 100));    //2点目のy座標

                            int x7 = (int)(dispSize.Width * (paraArray[12] / 100));     //1点目のx座標
                            int y7 = (int)(dispSize.Height * (paraArray[13] / 100));    //1点目のy座標
                            int x8 = (int)(dispSize.Width * (paraArray[14] / 100));     //2点目のx座標
                            int y8 = (int)(dispSize.Height * (paraArray[15] / 100));    //2点目のy座標

                            int x9 = (int)(dispSize.Width * (paraArray[16] / 100));     //1点目のx座標
                            int y9 = (int)(dispSize.Height * (paraArray[17] / 100));    //1点目のy座標
                            int x10 = (int)(dispSize.Width * (paraArray[18] / 100));    //2点目のx座標
                            int y10 = (int)(dispSize.Height * (paraArray[19] / 100));   //2点目のy座標

                            int x11 = (int)(dispSize.Width * (paraArray[20] / 100));    //1点目のx座標
                            int y11 = (int)(dispSize.Height * (paraArray[21] / 100));   //1点目のy座標
                            int x12 = (int)(dispSize.Width * (paraArray[22] / 100));    //2点目のx座標
                            int y12 = (int)(dispSize.Height * (paraArray[23] / 100));   //2点目のy座標

                            int x13 = (int)(dispSize.Width * (paraArray[24] / 100));    //1点目のx座標
                            int y13 = (int)(dispSize.Height * (paraArray[25] / 100));   //1点目のy座標
                            int x14 = (int)(dispSize.Width * (paraArray[26] / 100));    //2点目のx座標
                            int y14 = (int)(dispSize.Height * (paraArray[27] / 100));   //2点目のy座標

                            Pen penBlue = new Pen(Color.Blue, 1);
                            Rectangle[] recs = new Rectangle[] 
                               { new Rectangle(x7, y7, x8 - x7, y8 - y7),
                                 new Rectangle(x5, y5, x6 - x5, y6 - y5),
                                 new Rectangle(x3, y3, x4 - x3, y4 - y3),
                                 new Rectangle(x9, y9, x10 - x9, y10 - y9),
                                 new Rectangle(x11, y11, x12 - x11, y12 - y11),
                                 new Rectangle(x13, y13, x14 - x13, y14 - y13)
                               };

                            g.DrawRectangles(penBlue, recs);
                            Pen penRed = new Pen(Color.Red, 1);
                            g.DrawRectangle(penRed, x1, y1, x2 - x1, y2 - y1);

                            this.activeMf.SetAlphaBitmap(frameBmp, Color.DarkGray, 1F);
                        }
                    }
                }
            }


            // One UpdateVideo at the end shows whichever overlay was set last.
            this.activeMf.UpdateVideo();
        }

        /// <summary>
        /// FrameSkipを開始
        /// </summary>
        private void DispFrameSkip(int sumFrameTimeSpan)
        {
            // Runs only while PlayStatus is Play, and resets playRate to normal speed on each
            // call.
            if(this.PlayStatus == CommonConst.PlayStatus.Play)
            {
                this.playRate = PLAY_RATE_NOMAL;

                int currentSeek = this.activeMf.CurrentPosition;
                int currentIndex;
                int currentChapterFrameTimeSpan;
                PictureDataUtil.GetPictureIndex(this.valueInfo.ChapterDataList, sumFrameTimeSpan, out currentIndex, out currentChapterFrameTimeSpan);
                // Timestamps are looked up at the position and 50 ms and 150 ms ahead; when the
                // two later ones match, there is no further frame within reach and the clip is
                // treated as at its last frame.
                int currentMTS = (int)PictureDataUtil.GetMovieTimeStamp(this.valueInfo.ChapterDataList, sumFrameTimeSpan);
                int currentPlusFiftyMTS = (int)PictureDataUtil.GetMovieTimeStamp(this.valueInfo.ChapterDataList, sumFrameTimeSpan + 50);
                int currentPlusHundredMTS = (int)PictureDataUtil.GetMovieTimeStamp(this.valueInfo.ChapterDataList, sumFrameTimeSpan + 150);

                //再生速度が3.0を超える
                if(this.IsSettingRatePlay == false)
                {
                    // Above 3x the graph is never left running: each tick pauses it if needed and
                    // seeks it to the new position.
                    if (this.activeMf.CurrentStatus == FilterState.Running)
                    {
                        this.activeMf.PauseClip(false);
                    }
                    SetActiveMovieFilterPosition();
                    return;
                }
                //最終フレームになったら、一時停止を実施
                if (currentPlusFiftyMTS == currentPlusHundredMTS)
                {
                    // At the last frame a running graph is paused and set to the current timestamp
                    // so it stops on that frame.
                    if (this.activeMf.CurrentStatus == FilterState.Running)
                    {
                        this.activeMf.PauseClip(false);
                        this.activeMf.SetPositions(currentMTS);
                    }
                }
                else if (currentMTS >= this.GetActiveFilterDuration())
                {
                    // A target at or past the usable duration only pauses a running graph.
                    if (this.activeMf.CurrentStatus == FilterState.Running)
                    {
                        this.activeMf.PauseClip(false);
                    }
                }

                else if (currentMTS > currentSeek && this.activeMf.CurrentStatus != FilterState.Running)
                {
                    // Otherwise a paused graph whose target timestamp is ahead of the filter's
                    // position is set running again.
                    this.activeMf.PlayClip(false);
                }
            }
        }
        #endregion 映像再生ファイル操作に関わるメソッド


        /// <summary>
        /// Re-entrancy guard: while a build is in progress any nested call returns true at once;
        /// since the guard returns before the save, the saved value is always false and the finally
        /// clears it.
        /// </summary>
        private bool isSetActiveMovieFilter = false;
        /// <summary>
        /// Set when DALVADEX22 finds a chapter missing or when the start-time check rejects a
        /// build; while set, the next check adds 30 seconds to the target time. Cleared when a
        /// filter is built.
        /// </summary>
        private bool increment_flag = false; //字幕加算フラグ
        /// <summary>
        /// ムービーフィルタを構築します。
        /// </summary>
        /// <returns>成功時 true。失敗時 false。</returns>
        private bool SetActiveMovieFilter()
        {
            bool ret = false;

            if (this.isSetActiveMovieFilter)
            {
                return true;
            }

            bool prevIsSetActiveMovieFilter = this.isSetActiveMovieFilter;
            this.isSetActiveMovieFilter = true;

            try
            {
                //今回の設定対象
                int index = this.valueInfo.CurrentIndex;
                //解除対象
                PlayMovieFilter inactiveMf = this.activeMf;

                // An index beyond the list leaves ret false and changes nothing.
                if (this.valueInfo.ChapterDataList.Count > index)
                {
                    // The chapter already has the active filter, so the call succeeds without a
                    // rebuild.
                    if (inactiveMf != null
                       && inactiveMf.ChapterData == (this.valueInfo.ChapterDataList[index]))
                    {
                        ret = true;
                        return ret;
                    }

                    String filePath = this.valueInfo.ChapterDataList[index].PathMp4;
                    String dirPath;
                    String fileName;
                    bool isChangeFileSize = true;

                    // Without file selection, a rear (_S) or in-vehicle (_C) file sets all three
                    // camera-disable flags of every slot (main, left, right) that currently shows
                    // that camera.
                    if (!this.fileSelection)
                    {
                        FileUtil.GetFileName(filePath, out dirPath, out fileName);
                        if (fileName.Contains("_S"))
                        {
                            //全部disabled
                            if (this.playMovPnl.WhoIsMainCamera == CameraScreen.Rear)
                            {
                                this.playMovPnl.frontCamDisabled_M = true;
                                this.playMovPnl.rearCamDisabled_M = true;
                                this.playMovPnl.invehicleCamDisabled_M = true;
                            }

                            if (this.playMovPnl.WhoIsLeftCamera == CameraScreen.Rear)
                            {
                                this.playMovPnl.frontCamDisabled_L = true;
                                this.playMovPnl.rearCamDisabled_L = true;
                                this.playMovPnl.invehicleCamDisabled_L = true;
                            }

                            if (this.playMovPnl.WhoIsRightCamera == CameraScreen.Rear)
                            {
                                this.playMovPnl.frontCamDisabled_R = true;
                                this.playMovPnl.rearCamDisabled_R = true;
                                this.playMovPnl.invehicleCamDisabled_R = true;
                            }
                        }
                        if (fileName.Contains("_C"))
                        {
                            //全部disabled
                            if (this.playMovPnl.WhoIsMainCamera == CameraScreen.InVehicle)
                            {
                                this.playMovPnl.frontCamDisabled_M = true;
                                this.playMovPnl.rearCamDisabled_M = true;
                                this.playMovPnl.invehicleCamDisabled_M = true;
                            }

                            if (this.playMovPnl.WhoIsLeftCamera == CameraScreen.InVehicle)
                            {
                                this.playMovPnl.frontCamDisabled_L = true;
                                this.playMovPnl.rearCamDisabled_L = true;
                                this.playMovPnl.invehicleCamDisabled_L = true;
                            }

                            if (this.playMovPnl.WhoIsRightCamera == CameraScreen.InVehicle)
                            {
                                this.playMovPnl.frontCamDisabled_R = true;
                                this.playMovPnl.rearCamDisabled_R = true;
                                this.playMovPnl.invehicleCamDisabled_R = true;
                            }
                        }
                        // The file is then looked up by the same name in the parent of its listed
                        // folder, so dir/sub/name becomes dir/name.
                        DirectoryInfo dirInfo = new DirectoryInfo(dirPath);
                        filePath = FileUtil.GetFilePath(dirInfo.Parent.FullName, fileName);

                        if (File.Exists(filePath))
                        {
                            // Size check: for DALVADEX22 and DALVADEX17 an existing file whose
                            // length differs from the model's constant counts as wrong and is
                            // rejected below like a missing one.
                            FileInfo info = new FileInfo(filePath);
                            long size = info.Length;
                            if (DALVADEXModel.DALVADEX22 == VersionInfo.dalvadexModel && CommonConst.MOVE_FILE_SIZE_22DALVADEX != size)
                            {
                                    isChangeFileSize = false;
                            }
                            if (VersionInfo.dalvadexModel == DALVADEXModel.DALVADEX17 && CommonConst.MOVE_FILE_SIZE_17DALVADEX != size)
                            {
                                isChangeFileSize = false;
                            }
                        }
                    }

                    // A missing last chapter fails quietly, with no not-found event and no stop,
                    // when the first chapter's listed file exists.
                    if (!File.Exists(filePath) && index + 1 == this.valueInfo.ChapterDataList.Count && File.Exists(this.valueInfo.ChapterDataList[0].PathMp4))
                    {
                        return false;
                    }

                    // For the 22 model, a slot whose camera is marked as a short trip on the left
                    // or right never gets a filter. The not-found event fires, the current filter
                    // is paused and released, and the build fails.
                    if(DALVADEXModel.DALVADEX22 == VersionInfo.dalvadexModel && !this.FileSelection)
                    {
                        if(filePath.Contains("_M"))
                        {
                            if(this.playMovPnl.WhoIsLeftCamera == CameraScreen.Front && this.playMovPnl.LeftIsShortTrip)
                            {
                                this.OnPlayMoveNotFound(new EventArgs());
                                //mfはnull
                                if (this.activeMf != null)
                                {
                                    this.activeMf.PauseClip(false);
                                    this.ReleasePlayMovieFilter(ref this.activeMf);
                                }

                                return false;
                                
                            }
                            if (this.playMovPnl.WhoIsRightCamera == CameraScreen.Front && this.playMovPnl.RightIsShortTrip)
                            {
                                this.OnPlayMoveNotFound(new EventArgs());
                                //mfはnull
                                if (this.activeMf != null)
                                {
                                    this.activeMf.PauseClip(false);
                                    this.ReleasePlayMovieFilter(ref this.activeMf);
                                }
                                return false;
                            }
                           
                        }
                        if (filePath.Contains("_S"))
                        {
                            if (this.playMovPnl.WhoIsLeftCamera == CameraScreen.Rear && this.playMovPnl.LeftIsShortTrip)
                            {
                                this.OnPlayMoveNotFound(new EventArgs());
                                //mfはnull
                                if (this.activeMf != null)
                                {
                                    this.activeMf.PauseClip(false);
                                    this.ReleasePlayMovieFilter(ref this.activeMf);
                                }

                                return false;

                            }
                            if (this.playMovPnl.WhoIsRightCamera == CameraScreen.Rear && this.playMovPnl.RightIsShortTrip)
                            {
                                this.OnPlayMoveNotFound(new EventArgs());
                                //mfはnull
                                if (this.activeMf != null)
                                {
                                    this.activeMf.PauseClip(false);
                                    this.ReleasePlayMovieFilter(ref this.activeMf);
                                }

                                return false;
                            }
                        }
                        if (filePath.Contains("_C"))
                        {
                            if (this.playMovPnl.WhoIsLeftCamera == CameraScreen.InVehicle && this.playMovPnl.LeftIsShortTrip)
                            {
                                this.OnPlayMoveNotFound(new EventArgs());
                                //mfはnull
                                if (this.activeMf != null)
                                {
                                    this.activeMf.PauseClip(false);
                                    this.ReleasePlayMovieFilter(ref this.activeMf);
                                }

                                return false;

                            }
                            if (this.playMovPnl.WhoIsRightCamera == CameraScreen.InVehicle && this.playMovPnl.RightIsShortTrip)
                            {
                                this.OnPlayMoveNotFound(new EventArgs());
                                //mfはnull
                                if (this.activeMf != null)
                                {
                                    this.activeMf.PauseClip(false);
                                    this.ReleasePlayMovieFilter(ref this.activeMf);
                                }

                                return false;
                            }
                        }
                    }
                    // ファイルが存在しない or ファイルサイズが異なる
                    if (!File.Exists(filePath) || !isChangeFileSize)
                    {
                        // For DALVADEX17 or file selection the current filter is stopped and the
                        // timer halted; for DALVADEX22 slots the chapter is marked not found and
                        // increment_flag set, leaving the current filter as it is. The not-found
                        // event is raised in every case.
                        if (VersionInfo.dalvadexModel == DALVADEXModel.DALVADEX17 ||
                           this.fileSelection)
                        {
                            if (this.activeMf != null)
                            {
                                this.activeMf.StopClip(true);
                            }
                        }
                        if (VersionInfo.dalvadexModel == DALVADEXModel.DALVADEX17 ||
                           this.fileSelection)
                        {
                            this.timer.Stop();
                        }
                        if (DALVADEXModel.DALVADEX22 == VersionInfo.dalvadexModel && !this.FileSelection)
                        {
                            this.valueInfo.IsVideoNotFound = true;
                            this.increment_flag = true;
                        }
                        this.OnPlayMoveNotFound(new EventArgs());
                        return ret;
                    }

                    // 新規に再生オブジェクトを生成
                    PlayMovieFilter newMfSafe = null;
                    try
                    {
                        long dateTimeNext = 0;
                        long dateTimeCurrent = 0;

                        // With a main form that is not changing chapter, the target time is the
                        // first chapter's start plus the position in milliseconds (plus 30 s while
                        // increment_flag is set), and the build goes ahead only if that is not
                        // earlier than this chapter's start. Both are compared as yyyyMMddHHmmss
                        // numbers, so one second is the finest unit.
                        if(this.MainForm != null)
                        {
                            if (!MainForm.IsChangeChapter)
                            {
                                DateTime startTime = this.valueInfo.ChapterDataList[0].StartTime;
                                DateTime nextDateTime = startTime.AddMilliseconds(this.CurrentSumFrameTimeSpan);
                                DateTime currentDateTimeIndex = this.valueInfo.ChapterDataList[index].StartTime;
                                if (this.increment_flag)
                                {
                                    TimeSpan tsp = new TimeSpan(0, 0, 30);
                                    nextDateTime = nextDateTime + tsp;
                                }
                                dateTimeNext = long.Parse(nextDateTime.ToString("yyyyMMddHHmmss"));
                                dateTimeCurrent = long.Parse(currentDateTimeIndex.ToString("yyyyMMddHHmmss"));
                            }
                        }

                        // Example: first chapter starts at 10:00:00 and the position is 65000 ms,
                        // giving 10:01:05; a chapter starting 10:01:00 builds, one starting
                        // 10:01:30 fails and sets increment_flag, and a retry at the same position
                        // compares 10:01:35 and builds. With no main form or during a chapter
                        // change both numbers stay 0 and the build proceeds.
                        if (dateTimeNext >= dateTimeCurrent)
                        {

                            newMfSafe = new PlayMovieFilter(this.valueInfo.ChapterDataList[index], this.pnlMovie);

                            // Video updates of the new filter stay suspended until it is wired up
                            // below.
                            newMfSafe.SuspendUpdateVideo = true;
                            newMfSafe.ChapterIndex = index;

                            this.OnPlayMoveFound(new EventArgs());
                            this.increment_flag = false;
                        }
                        else
                        {
                            this.increment_flag = true;
                            return false;
                        }
                    }
                    catch (FilterNotFoundException ex)
                    {
                        if (this.dialogFullscreen != null)
                        {
                            this.playMovPnl.ChangeSubCameraSize = false;
                            this.dialogFullscreen.Hide();
                            this.dialogFullscreen.Close();
                        }

                        new Loggers().Debug(ex);
                        this.Pause();
                        this.pnlMovie.Visible = false;
                        this.backText = BACK_TEXT_NON;
                        this.Refresh();
                        if (newMfSafe != null)
                        {
                            newMfSafe.Dispose();
                        }

                        MessageBox.Show(this, Resources.MessageBoxFailedToReplay, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        Settings.Default.axInstalled = false;
                        return false;
                    }
                    catch (Exception ex)
                    {
                        if (this.dialogFullscreen != null)
                        {
                            this.playMovPnl.ChangeSubCameraSize = false;
                            this.dialogFullscreen.Hide();
                            this.dialogFullscreen.Close();
                        }

                        Loggers log = new Loggers();
                        log.Warn(String.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                        log.Debug(ex);
                        this.Pause();
                        this.pnlMovie.Visible = false;
                        this.backText = this.BACK_TEXT_RETRY;
                        this.Refresh();
                        if (newMfSafe != null)
                        {
                            newMfSafe.Dispose();
                        }

                        MessageBox.Show(this, Resources.MessageBoxCannotBeRead, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        return false;
                    }

                    // The timer's enabled state is saved and the timer stopped so no tick runs
                    // against the new filter before it is configured; the Play case restores the
                    // saved state, Pause and Stop leave it stopped.
                    bool prevEnabledTimer = this.timer.Enabled;
                    this.timer.Stop();
                    this.activeMf = newMfSafe;
                    this.pnlMovie.Visible = true;
                    // Assigning each property to itself pushes the stored volume and gamma into
                    // the new filter through the setters.
                    this.Volume = this.Volume;
                    this.Gamma = this.Gamma;
                    this.UpdateAlphaBitmap();

                    // Graph events of the new filter now arrive as WMGraphNotify in WndProc, and
                    // its play, pause and stop events reach the mf_ handlers.
                    this.activeMf.MediaEventEx.SetNotifyWindow(this.Handle, WMGraphNotify, (IntPtr)0);
                    this.activeMf.Played += new EventHandler(this.mf_Played);
                    this.activeMf.Paused += new EventHandler(this.mf_Paused);
                    this.activeMf.Stoped += new EventHandler(this.mf_Stoped);

                    this.activeMf.UpdateCheckAreaBottom += new PlayMovieFilter.UpdateCheckAreaBottomHandler(this.activeMf_UpdateCheckAreaBottom);
                    // Cut videos get a check area of SUBTITLE_HEIGHT at the bottom; other videos
                    // get none.
                    if (this.activeMf.ChapterData.Parent.IsCutVideo)
                    {
                        this.activeMf.CheckAreaBottom = SUBTITLE_HEIGHT;
                    }
                    else
                    {
                        this.activeMf.CheckAreaBottom = 0;
                    }

                    this.activeMf.SuspendUpdateVideo = false;
                    // The new filter takes over the current PlayStatus: playback continues (paused
                    // above 3x, where the timer steps by seeking), pause and stop are applied
                    // directly, and NotReady leaves the graph as created.
                    switch (this.PlayStatus)
                    {
                        case CommonConst.PlayStatus.Play:

                            if (!this.IsSettingRatePlay)
                            {
                                this.activeMf.PauseClip(false);
                            }
                            else
                            {
                                this.activeMf.PlayClip(false);
                                //新movの再生速度拡張
                                this.SettingRate = this.SettingRate;

                            }
                            this.timer.Enabled = prevEnabledTimer;
                            break;
                        case CommonConst.PlayStatus.Pause:
                            this.activeMf.PauseClip(false);
                            break;
                        case CommonConst.PlayStatus.Stop:
                            this.activeMf.StopClip(false);
                            break;
                    }

                    // The previous filter is released only once the new one is in place; the
                    // earlier failure paths keep it, except the short-trip branch that releases
                    // it.
                    this.ReleasePlayMovieFilter(ref inactiveMf);
                    ret = true;
                }
            }
            finally
            {
                this.isSetActiveMovieFilter = prevIsSetActiveMovieFilter;
            }
            return ret;
        }

        /// <summary>
        /// Filterの再生位置を設定します
        /// </summary>
        private void SetActiveMovieFilterPosition()
        {
            if (this.activeMf == null)
            {
                return;
            }

            // The end is the filter duration, less 100 ms on the last chapter.
            int endPosition = this.GetActiveFilterDuration();

            int currentSeek = this.activeMf.CurrentPosition;
            System.Console.WriteLine("Current Chapter Data: " + this.valueInfo.CurrentChapterData.PathMp4 + ", Current MF Position: " + this.activeMf.CurrentPosition);
            // Target timestamp for the current frame in the current picture data, capped at the
            // end; nextSeek is the timestamp 100 ms later, and equal values mean the clip has no
            // further frame there.
            int newSeek = (int)PictureDataUtil.GetMovieTimeStamp(this.valueInfo.CurrentPictureData, this.valueInfo.CurrentFrame);
 
            System.Console.WriteLine("Current Chapter Data: " + this.valueInfo.CurrentChapterData.PathMp4 + ", Current Frame: " + this.valueInfo.CurrentFrame);
            newSeek = Math.Min(newSeek, endPosition);

            int nextSeek = (int)PictureDataUtil.GetMovieTimeStamp(this.valueInfo.CurrentPictureData, this.valueInfo.CurrentFrame + 100);

            // A running graph is paused when the target is the end or has no later frame; the seek
            // itself happens in every case.
            if (this.activeMf.CurrentStatus == FilterState.Running)
            {
                if (newSeek == endPosition)
                {
                    this.activeMf.PauseClip(false);
                }
                else if (newSeek == nextSeek) 
                {
                    this.activeMf.PauseClip(false);
                }
            }

            System.Console.WriteLine("Current Filter Position: " + this.activeMf.ChapterData.PathMp4
                + ",End Seek: " + endPosition + ",Current Seek: " + currentSeek
                +",New Seek: " + newSeek + ",Next Seek: " + nextSeek);

            this.activeMf.SetPositions(newSeek);
            
        }

        /// <summary>
        /// Filterの再生状態を設定します。
        /// </summary>
        /// <param name="playState">状態。</param>
        private void SetActiveMovieFilterPlayState(CommonConst.PlayStatus playState)
        {
            // Needs both a filter and current picture data; otherwise the request is dropped and
            // PlayStatus stays as it was.
            if (this.activeMf == null || this.valueInfo.CurrentPictureData == null)
            {
                return;
            }

            int endPosition = this.GetActiveFilterDuration();
            int currentSeek = this.activeMf.CurrentPosition;

            switch (playState)
            {
                case CommonConst.PlayStatus.Play:
                    
                    System.Console.WriteLine("Current Filter PlayState: " + this.activeMf.ChapterData.PathMp4 + ",End Seek: " + endPosition + ",New Seek: " + currentSeek);
                    // Before the end: above 3x, or when the filter already sits at or past the
                    // frame 100 ms ahead, the graph stays paused but mf_Played is called directly
                    // so PlayStatus becomes Play and the timer drives the position; otherwise the
                    // graph plays and the rate is reapplied.
                    if (currentSeek < endPosition)
                    {
                        int nextSeek = (int)PictureDataUtil.GetMovieTimeStamp(this.valueInfo.CurrentPictureData, this.valueInfo.CurrentFrame + 100);
                        if (this.IsSettingRatePlay == false)
                        {
                            this.activeMf.PauseClip(false);
                            this.mf_Played(this.activeMf, new EventArgs());
                        }
                        else
                        {
                            if (currentSeek >= nextSeek)
                            {
                                this.activeMf.PauseClip(false);
                                this.mf_Played(this.activeMf, new EventArgs());
                            }
                            else
                            {
                                this.activeMf.PlayClip(true);
                                //新movの再生速度拡張
                                this.SettingRate = this.SettingRate;
                            }
                        }
                        System.Console.WriteLine("Current Filter PlayState: " + this.activeMf.ChapterData.PathMp4 + ",Next Seek: " + nextSeek);
                    }
                    else
                    {
                        // At or past the end the graph is paused without a status change here, yet
                        // the timer still starts; its ticks do nothing unless the status is Play.
                        this.activeMf.PauseClip(false);
                    }
                    this.timer.Start();
                    break;


                
                case CommonConst.PlayStatus.Pause:
                    // Pausing halts the timer, so the position no longer advances.
                    this.activeMf.PauseClip(true);
                    this.timer.Stop();
                    break;


                case CommonConst.PlayStatus.Stop:
                    // The 22 model without file selection stops each camera slot at its own offset
                    // position, using StopDALVADEX22.
                    if (DALVADEXModel.DALVADEX22 == VersionInfo.dalvadexModel && !this.FileSelection)
                    {
                        this.StopDALVADEX22();
                    }
                    else
                    {
                        // 終了ファイルの場合終了フレームまで減らす
                        if (this.valueInfo.CurrentIndex == this.valueInfo.StartFrameIndex)
                        {
                            // 最終フレームに到達した場合MTSが到達してない可能性があるため、
                            // MTSをスタートフレームで設定
                            int newSeek = (int)PictureDataUtil.GetMovieTimeStamp(this.valueInfo.ChapterDataList, this.valueInfo.StartValue);
                            // In the starting chapter the stop is placed at StartValue's
                            // timestamp; in other chapters the filter stops without a given
                            // position.
                            this.activeMf.StopClip(newSeek, true);
                        }
                        else
                        {
                            this.activeMf.StopClip(true);
                        }
                    }

                    // The timer is stopped on every stop, including the DALVADEX22 path.
                    this.timer.Stop();
                    break;


            }
        }

        /// <summary>
        /// 22年型の停止処理を行います。
        /// </summary>
        private void StopDALVADEX22()
        {
            // A chapter without a path is skipped; the caller still stops the timer.
            if (this.valueInfo.CurrentChapterData.PathMp4 == null)
            {
                return;
            }

            string dirPath;
            string fileName;
            FileUtil.GetFileName(this.valueInfo.CurrentChapterData.PathMp4, out dirPath, out fileName);

            bool isMovie = this.valueInfo.PlayType == CommonConst.PlayType.Movie;
            bool isStartChapter = this.valueInfo.CurrentIndex == this.valueInfo.StartFrameIndex;
            if (isMovie)
            {
                // For Movie play both evmedor flags on the panel are set before the slots are
                // stopped.
                this.playMovPnl.evmedor3 = true;
                this.playMovPnl.evmedor4 = true;
            }

            // Every suffix found in the file name is handled, so a name with two suffixes is
            // processed twice. Non-Movie types stop at StartValue, the starting chapter aligns
            // side slots to the main one, and later chapters rewind per slot.
            foreach (KeyValuePair<string, CameraScreen> pair in CAMERA_FILE_SUFFIXES)
            {
                if (!fileName.Contains(pair.Key))
                {
                    continue;
                }

                if (!isMovie)
                {
                    this.StopDALVADEX22AtStartValue(pair.Value);
                }
                else if (isStartChapter)
                {
                    this.StopDALVADEX22StartChapter(pair.Value);
                }
                else
                {
                    this.StopDALVADEX22OtherChapter(pair.Value);
                }
            }
        }

        /// <summary>
        /// 開始チャプターでの停止処理を行います。
        /// </summary>
        /// <param name="camera">ファイルのカメラ</param>
        private void StopDALVADEX22StartChapter(CameraScreen camera)
        {
            // Main slot: stops at StartValue's timestamp and publishes it as MainSeek for the side
            // slots.
            if (this.playMovPnl.WhoIsMainCamera == camera)
            {
                int mainSeek = (int)PictureDataUtil.GetMovieTimeStamp(this.valueInfo.ChapterDataList, this.valueInfo.StartValue);
                this.activeMf.StopClip(mainSeek, true);
                this.playMovPnl.MainSeek = mainSeek;
            }

            if (this.playMovPnl.WhoIsLeftCamera == camera)
            {
                int leftSeek = (int)PictureDataUtil.GetMovieTimeStamp(this.valueInfo.ChapterDataList, this.playMovPnl.MainSeek);
                // A side slot stops at the main position plus its correction. A negative result at
                // value 0 means this recording starts later than the main one: the slot is marked
                // as a short trip and blacked out, and its filter is released.
                this.activeMf.StopClip(leftSeek + this.playMovPnl.HoseiDeltaTLeft, true);
                if (leftSeek + this.playMovPnl.HoseiDeltaTLeft < 0 && !this.IsBlackScreen && this.playMovPnl.Value == 0)
                {
                    this.playMovPnl.LeftIsShortTrip = true;
                    this.SetBlackScreen(true);
                    this.IsBlackScreen = true;
                    this.ReleasePlayMovieFilter(ref this.activeMf);
                }
            }

            // Right slot follows the same rule as the left one with HoseiDeltaTRight. Example: a
            // main timestamp of 2000 with a correction of -3000 gives -1000, so at panel value 0
            // the slot becomes a short trip and is blacked out.
            if (this.playMovPnl.WhoIsRightCamera == camera)
            {
                int rightSeek = (int)PictureDataUtil.GetMovieTimeStamp(this.valueInfo.ChapterDataList, this.playMovPnl.MainSeek);
                this.activeMf.StopClip(rightSeek + this.playMovPnl.HoseiDeltaTRight, true);
                if (rightSeek + this.playMovPnl.HoseiDeltaTRight < 0 && !this.IsBlackScreen && this.playMovPnl.Value == 0)
                {
                    this.playMovPnl.RightIsShortTrip = true;
                    this.SetBlackScreen(true);
                    this.IsBlackScreen = true;
                    this.ReleasePlayMovieFilter(ref this.activeMf);
                }
            }
        }

        /// <summary>
        /// 開始チャプター以外での停止処理を行います。
        /// </summary>
        /// <param name="camera">ファイルのカメラ</param>
        private void StopDALVADEX22OtherChapter(CameraScreen camera)
        {
            // Main slot rewinds to the current chapter's start (offset 0) and publishes that
            // summed position as MainSeek.
            if (this.playMovPnl.WhoIsMainCamera == camera)
            {
                this.activeMf.StopClip(true);
                this.SetMainSeek = PictureDataUtil.GetSumFrameTimeSpan(this.valueInfo.ChapterDataList, this.valueInfo.CurrentIndex, 0);
                this.playMovPnl.MainSeek = this.SetMainSeek;
            }

            // Side slots seek, paused, to the main position plus their correction through
            // SelectPlay, which may build a filter for another chapter in this control.
            if (this.playMovPnl.WhoIsLeftCamera == camera)
            {
                this.SelectPlay(CommonConst.PlayStatus.Pause, this.playMovPnl.MainSeek + this.playMovPnl.HoseiDeltaTLeft);
            }

            if (this.playMovPnl.WhoIsRightCamera == camera)
            {
                this.SelectPlay(CommonConst.PlayStatus.Pause, this.playMovPnl.MainSeek + this.playMovPnl.HoseiDeltaTRight);
            }
        }

        /// <summary>
        /// 開始位置で停止します。
        /// </summary>
        /// <param name="camera">ファイルのカメラ</param>
        private void StopDALVADEX22AtStartValue(CameraScreen camera)
        {
            // Every slot showing this camera stops at StartValue's timestamp.
            int startSeek = (int)PictureDataUtil.GetMovieTimeStamp(this.valueInfo.ChapterDataList, this.valueInfo.StartValue);

            if (this.playMovPnl.WhoIsMainCamera == camera)
            {
                this.activeMf.StopClip(startSeek, true);
            }

            if (this.playMovPnl.WhoIsLeftCamera == camera)
            {
                this.activeMf.StopClip(startSeek, true);
            }

            if (this.playMovPnl.WhoIsRightCamera == camera)
            {
                this.activeMf.StopClip(startSeek, true);
            }
        }

        /// <summary>
        /// ActiveFilterの終わりを返す
        /// </summary>
        /// <returns>終了位置</returns>
        private int GetActiveFilterDuration()
        {
            // Example: a 60000 ms duration on the last chapter gives 59900; other chapters return
            // the full duration.
            int endPosition = this.activeMf.Duration;

            // 最終チャプターの場合は100ミリ秒減らしエラーが起こらないようにする
            if(this.valueInfo.ChapterDataList.Count <= this.valueInfo.CurrentIndex + 1)
            {
                endPosition -= 100;
            }

            return endPosition;
        }

        #endregion メソッド

        #region 前準備

        private void pnlMovie_MouseDown(object sender, MouseEventArgs e)
        {
            // These mouse handlers are wired to the camera label: a left press starts a drag and
            // records the press point in label coordinates.
            if (e.Button == MouseButtons.Left)
            {
                //RearSelected(最初のクリック地点)がtrueなら(クリックさてれいる間は基本的にtrueのまま)
                //今のマウスの位置もに専念
                RearSelected = true;
                initial_mouse_pos = e.Location;
                this.Cursor = System.Windows.Forms.Cursors.SizeAll;
            }
        }


        private void pnlMovie_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the left button ends the drag and restores the arrow cursor.
            if (e.Button == MouseButtons.Left)
            {
                //クリックを離せばフラグがfalseに
                RearSelected = false;
                this.Cursor = System.Windows.Forms.Cursors.Arrow;
            }
            this.Refresh();
            // Set on the release of any button, whether or not the control actually moved.
            subWindowMoved = true;
        }

        private void pnlMovie_MouseMove(object sender, MouseEventArgs e)
        {
            // The label moves with the control, so e.Location minus the press point stays the drag
            // delta; the new position is clamped inside the parent. Example: parent width 800 and
            // control width 208 turn a computed left of 650 into 592, and -20 into 0.
            if (RearSelected)
            {
                int mouse_now_pos_x = this.Location.X + (e.Location.X - initial_mouse_pos.X);
                int mouse_now_pos_y = this.Location.Y + (e.Location.Y - initial_mouse_pos.Y);

                if (mouse_now_pos_x >= 0 && mouse_now_pos_x <= this.Parent.Width - this.Width)
                {
                    //現在地の記録
                    this.Left = mouse_now_pos_x;
                }
                else if (mouse_now_pos_x < 0)
                {
                    this.Left = 0;
                }
                else if (mouse_now_pos_x > this.Parent.Width - this.Width)
                {
                    this.Left = this.Parent.Width - this.Width;
                }

                //縦方向
                if (mouse_now_pos_y >= 0 && mouse_now_pos_y <= this.Parent.Height - this.Height)
                {
                    //現在地の記録
                    this.Top = mouse_now_pos_y;
                }
                else if (mouse_now_pos_y < 0)
                {
                    this.Top = 0;
                }
                else if (mouse_now_pos_y > this.Parent.Height - this.Height)
                {
                    this.Top = this.Parent.Height - this.Height;
                }

            }
        }

        #endregion

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// Designer-created child controls and timers; the two timers and the tooltip are owned by
        /// components, which Dispose releases.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Panel pnlMovie;
        private PictureButton btnChangeToMain;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Timer timerZoomArea;
        private Panel pnlBlack;
        private CustomLabel lblCameraType;
        private CustomLabel lblVideoNotFound;
        private ToolTip toolTip;

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlayMovieControl));
            this.pnlMovie = new Panel();
            this.lblVideoNotFound = new CustomLabel();
            this.pnlBlack = new Panel();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.timerZoomArea = new System.Windows.Forms.Timer(this.components);
            this.btnChangeToMain = new PictureButton();
            this.lblCameraType = new CustomLabel();
            this.toolTip = new ToolTip(this.components);
            this.pnlMovie.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMovie
            // 
            this.pnlMovie.Controls.Add(this.lblVideoNotFound);
            this.pnlMovie.Controls.Add(this.pnlBlack);
            this.pnlMovie.Dock = DockStyle.Fill;
            this.pnlMovie.Location = new Point(0, 26);
            this.pnlMovie.Name = "pnlMovie";
            this.pnlMovie.Size = new Size(208, 91);
            this.pnlMovie.TabIndex = 0;
            this.pnlMovie.Click += new EventHandler(this.pnlMovie_Click);
            // 
            // lblVideoNotFound
            // 
            this.lblVideoNotFound.Dock = DockStyle.Fill;
            this.lblVideoNotFound.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            this.lblVideoNotFound.ForeColor = Color.White;
            this.lblVideoNotFound.ImeMode = ImeMode.NoControl;
            this.lblVideoNotFound.Location = new Point(0, 0);
            this.lblVideoNotFound.Name = "lblVideoNotFound";
            this.lblVideoNotFound.Size = new Size(208, 61);
            this.lblVideoNotFound.TabIndex = 9;
            this.lblVideoNotFound.Text = "映像がありません。";
            this.lblVideoNotFound.TextAlign = ContentAlignment.MiddleCenter;
            this.lblVideoNotFound.Visible = false;
            // 
            // pnlBlack
            // 
            this.pnlBlack.BackColor = Color.Black;
            this.pnlBlack.Dock = DockStyle.Bottom;
            this.pnlBlack.Location = new Point(0, 61);
            this.pnlBlack.Name = "pnlBlack";
            this.pnlBlack.Size = new Size(208, 30);
            this.pnlBlack.TabIndex = 0;
            this.pnlBlack.Click += new EventHandler(this.pnlMovie_Click);
            // 
            // timer
            // 
            this.timer.Tick += new EventHandler(this.timer_Tick);
            // 
            // timerZoomArea
            // 
            this.timerZoomArea.Tick += new EventHandler(this.timerZoomArea_Tick);
            // 
            // btnChangeToMain
            // 
            resources.ApplyResources(this.btnChangeToMain, "btnChangeToMain,");
            this.btnChangeToMain.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnChangeToMain.Image = Resources.button_switching;
            this.btnChangeToMain.ImageInactive = Resources.button_switching_tonedown;
            this.btnChangeToMain.ImagePushed = Resources.button_switching_click;
            this.btnChangeToMain.Location = new Point(170, 0);
            this.btnChangeToMain.Name = "btnChangeToMain";
            this.btnChangeToMain.Size = new Size(39, 26);
            this.toolTip.SetToolTip(this.btnChangeToMain, "メイン画面切り替え");
            this.btnChangeToMain.TabIndex = 0;
            this.btnChangeToMain.TabStop = false;
            this.btnChangeToMain.Click += new EventHandler(this.btnChangeToMain_Click);
            // 
            // lblCameraType
            // 
            this.lblCameraType.BackColor = Color.Black;
            this.lblCameraType.Dock = DockStyle.Top;
            this.lblCameraType.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblCameraType.ForeColor = SystemColors.Control;
            this.lblCameraType.Location = new Point(0, 0);
            this.lblCameraType.Margin = new Padding(0);
            this.lblCameraType.Name = "lblCameraType";
            this.lblCameraType.Size = new Size(208, 26);
            this.lblCameraType.TabIndex = 0;
            this.lblCameraType.Text = "Camera Type";
            this.lblCameraType.TextAlign = ContentAlignment.MiddleCenter;
            this.lblCameraType.MouseDown += new MouseEventHandler(this.pnlMovie_MouseDown);
            this.lblCameraType.MouseMove += new MouseEventHandler(this.pnlMovie_MouseMove);
            this.lblCameraType.MouseUp += new MouseEventHandler(this.pnlMovie_MouseUp);
            // 
            // PlayMovieControl
            // 
            this.BackColor = Color.Black;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.btnChangeToMain);
            this.Controls.Add(this.pnlMovie);
            this.Controls.Add(this.lblCameraType);
            this.Name = "PlayMovieControl";
            this.Size = new Size(208, 117);
            this.Load += new EventHandler(this.PlayMovieControl_Load);
            this.Click += new EventHandler(this.pnlMovie_Click);
            this.Paint += new PaintEventHandler(this.PlayMovieControl_Paint);
            this.Resize += new EventHandler(this.PlayMovieControl_Resize);
            this.pnlMovie.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
