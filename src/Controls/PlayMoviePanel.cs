/*
 * Runs three PlayMovieControl players together: a main view that fills the panel and two small
 * side views placed at its top left (playMovieRear) and top right (playMovieInVehicle). A console
 * of play, pause, stop, frame-step, chapter-jump, speed, brightness and volume controls drives all
 * three through one PlayTrackBar. The trackbar value is the shared timeline, and each side player
 * is sought to Value plus its own offset: hoseiDeltaTLeft/Right are added for trip movies, and the
 * ...Event offsets are subtracted for event recordings. A SetContents overload must run before
 * Play does anything, because it builds a PlayMovieValueInfo for each slot, works out the offsets
 * from the chapters' first timestamps or MinValues, and then sets IsSetContentsComplete. The
 * isProcessing and isMouseDown flags keep player callbacks, thumb drags and button handlers from
 * re-entering one another; "DALVADEX path" below means the DALVADEX model with no single file
 * selected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Dialogs;
using SportsDriveRecorder.Properties;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;
using static DataLibrary.CommonConst;
using DataLibrary.Setting.Types;
using DataLibrary.Util;
using System.IO;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// 映像再生パネルコントロールクラス。
    /// </summary>
    public partial class PlayMoviePanel : UserControl
    {

        /// <summary>
        /// Timeline model for the main slot. Each SetContents overload rebuilds it, and
        /// ClearContents replaces it with an empty instance. The trackbar range, EndValue, the
        /// chapter lists and the difference label all read from it, so it must be in place before
        /// anything seeks.
        /// </summary>
        PlayMovieValueInfo valueInfo = new PlayMovieValueInfo();
        /// <summary>
        /// Once a load finishes, this refers to the same object as valueInfo. The trip and event
        /// overloads read it before they reassign it, so during a camera swap it still holds the
        /// previous main model. Its first timestamp or MinValue gives the amount by which the
        /// carried position shifts for the new main camera.
        /// </summary>
        public PlayMovieValueInfo valueInfoShared = new PlayMovieValueInfo();
        /// <summary>
        /// Timeline model for the left slot (the playMovieRear control). It is rebuilt only on the
        /// DALVADEX model, from whichever camera WhoIsLeftCamera names, and otherwise keeps its
        /// previous contents.
        /// </summary>
        PlayMovieValueInfo valueInfoLeft = new PlayMovieValueInfo();
        /// <summary>
        /// Public alias that is set to valueInfoLeft after the left model is built in the trip and
        /// event overloads.
        /// </summary>
        public PlayMovieValueInfo valueInfoLeftShared = new PlayMovieValueInfo();
        /// <summary>
        /// Timeline model for the right slot (the playMovieInVehicle control), built in the same
        /// way as the left one from WhoIsRightCamera.
        /// </summary>
        PlayMovieValueInfo valueInfoRight = new PlayMovieValueInfo();
        /// <summary>
        /// Public alias that is set to valueInfoRight after the right model is built.
        /// </summary>
        public PlayMovieValueInfo valueInfoRightShared = new PlayMovieValueInfo();

        /// <summary>
        /// Delay in milliseconds before the second step while a frame-step button is held. The key
        /// or mouse handler takes the first step at once, the timer waits this long, and each later
        /// tick sets the interval it computes itself.
        /// </summary>
        private const int KOMA_START_INTERVAL = 200;
        /// <summary>
        /// Fallback step used when playMovie.AvgFrameRate is not positive. With INTERVALPLUS added,
        /// both the step and the timer interval become 135.
        /// </summary>
        private const int KOMA_INTERVAL = 35;
        /// <summary>
        /// Added to every computed step. The same sum is both the trackbar distance moved per tick
        /// and the next timer interval: with AvgFrameRate 3000, ceil(100000 / 3000) = 34, plus 100
        /// gives 134.
        /// </summary>
        private const int INTERVALPLUS = 100;
        /// <summary>
        /// Last rate picked on trcPlaySpeed. It is copied to SettingRate on all three players so
        /// they advance at the same speed.
        /// </summary>
        private double playRate = 1;

        /// <summary>
        /// Title strings shown on the players. The found and not-found handlers also compare them
        /// with each control's LblCameraType to tell which camera a control is currently showing,
        /// so the three strings must stay distinct and match what GetCameraTitle and
        /// GetMainCameraText return.
        /// </summary>
        const string frontCamTitle = "前方映像";
        const string rearCamTitle = "後方映像";
        const string invehicleCamTitle = "車内映像";

        /// <summary>
        /// Tooltip texts for the first and last buttons, one pair per content type.
        /// UpdateConsoleButtons compares the first button's current text with the target type's
        /// text and rewrites both only when they differ.
        /// </summary>
        private string TOOLTIP_MOVIE_FIRST_EVENT = Resources.TOOLTIP_MOVIE_FIRST_EVENT;
        private string TOOLTIP_MOVIE_FIRST_TRIP = Resources.TOOLTIP_MOVIE_FIRST_TRIP;
        private string TOOLTIP_MOVIE_FIRST_ADVENTURE = Resources.TOOLTIP_MOVIE_FIRST_ADVENTURE;
        private string TOOLTIP_MOVIE_LAST_EVENT = Resources.TOOLTIP_MOVIE_LAST_EVENT;
        private string TOOLTIP_MOVIE_LAST_TRIP = Resources.TOOLTIP_MOVIE_LAST_TRIP;
        private string TOOLTIP_MOVIE_LAST_ADVENTURE = Resources.TOOLTIP_MOVIE_LAST_ADVENTURE;
        /// <summary>
        /// Volume button tooltips for the normal and muted states. btnVolume_Click switches between
        /// them and then copies the new text to otherTooltip.
        /// </summary>
        private string TOOLTIO_BTN_VOLUME = Resources.TOOLTIO_BTN_VOLUME;
        private string TOOLTIO_BTN_VOLUME_MUTE = Resources.TOOLTIO_BTN_VOLUME_MUTE;

        /// <summary>
        /// Cameras assigned to the left and right slots. The controls keep their names while the
        /// camera shown in them can change after a swap, so code finds a camera's slot with
        /// LocateCamera rather than by control name.
        /// </summary>
        private CameraScreen leftCamera = CameraScreen.Rear;
        private CameraScreen rightCamera = CameraScreen.InVehicle;
        private CameraScreen prevLeftCamera = CameraScreen.Rear;
        private CameraScreen prevRightCamera = CameraScreen.InVehicle;

        /// <summary>
        /// One-shot resync flags read in trcPlayMovie_ValueChanged. evmedor1 and evmedor2 fire
        /// Synchronous 3000 and 10000 trackbar units after a chapter change. evmedor3 and evmedor4
        /// reseek the left and right players once, when their offset position turns positive during
        /// play. trcPlayMovie_PictureDataIndexChanged sets all four back to true.
        /// </summary>
        public bool evmedor1 = true;
        public bool evmedor2 = true;
        public bool evmedor3 = true;
        public bool evmedor4 = true;

        /// <summary>
        /// True until the first ChangeControlSize call records the three players' sizes. Later
        /// resizes scale the side views against those recorded sizes.
        /// </summary>
        private bool initPos = true;

        /// <summary>
        /// Per-slot flags that mark a camera's video as unavailable; the _M, _L and _R suffixes
        /// follow the main, left and right controls in the handlers below. playMovie_CamFlagsReset
        /// sets every flag to true, and each PlayMoveFound handler clears the flag for the camera
        /// its control is currently titled with.
        /// </summary>
        public bool frontCamDisabled_M = true;
        public bool rearCamDisabled_M = true;
        public bool invehicleCamDisabled_M = true;
        public bool frontCamDisabled_L = true;
        public bool rearCamDisabled_L = true;
        public bool invehicleCamDisabled_L = true;
        public bool frontCamDisabled_R = true;
        public bool rearCamDisabled_R = true;
        public bool invehicleCamDisabled_R = true;

        #region イベント宣言

        /// <summary>
        /// 再生状態が変わった時に発生します。
        /// </summary>
        [Browsable(true), Category("QTENカスタム"), Description("再生状態が変わった時に発生します。")]
        public event System.EventHandler ChangePlayState;
        /// <summary>
		/// 再生状態が変わった時に発生します。
		/// </summary>
        protected virtual void OnChangePlayState(object sender, System.EventArgs e)
        {
            // Raised from playMovie_ChangePlayState after the console buttons have been refreshed,
            // so subscribers see Play/Pause visibility and enabled states that match the new
            // status.
            if (ChangePlayState != null)
                ChangePlayState(sender, e);
        }

        /// <summary>
        /// ユーザ操作によりトラックバーのValueが変わった時に発生します。
        /// </summary>
        [Browsable(true), Category("QTENカスタム"), Description("ユーザ操作によりトラックバーのValueが変わった時に発生します。")]
        public event System.EventHandler UserValueChanged;
        /// <summary>
        /// ユーザ操作によりトラックバーのValueが変わった時に発生します。
        /// </summary>
        protected virtual void OnUserValueChanged(object sender, System.EventArgs e)
        {
            // Raised for trackbar moves made by a drag, at the mouse-up that ends a drag, and by
            // the chapter jump buttons. trcPlayMovie_ValueChanged picks this or OnValueChanged by
            // checking isMouseDown and the trackbar's mouse capture.
            if (UserValueChanged != null)
                UserValueChanged(sender, e);
        }

        /// <summary>
        /// ユーザ操作以外(再生など)によりトラックバーのValueが変わった時に発生します。
        /// </summary>
        [Browsable(true), Category("QTENカスタム"), Description("ユーザ操作以外(再生など)によりトラックバーのValueが変わった時に発生します。")]
        public event System.EventHandler ValueChanged;
        /// <summary>
        /// ユーザ操作以外(再生など)によりトラックバーのValueが変わった時に発生します。
        /// </summary>
        protected virtual void OnValueChanged(object sender, System.EventArgs e)
        {
            // Raised from the main player's position callback and from trackbar changes made with
            // no mouse involvement, such as playback progress or programmatic seeks.
            if (ValueChanged != null)
                ValueChanged(sender, e);
        }

        /// <summary>
        /// チャプタIndexが変わった時に発生します。
        /// </summary>
        [Browsable(true), Category("QTENカスタム"), Description("チャプタIndexが変わった時に発生します。")]
        public event System.EventHandler IndexChanged;
        /// <summary>
        /// チャプタIndexが変わった時に発生します。
        /// </summary>
        protected virtual void OnIndexChanged(object sender, System.EventArgs e)
        {
            // Raised only after indexChangedTime and the four resync flags have been reset for the
            // new chapter.
            if (IndexChanged != null)
                IndexChanged(sender, e);
        }

        /// <summary>
        /// トリップの末尾から先頭に戻る前に発生します。
        /// </summary>
        [Browsable(true), Category("QTENカスタム"), Description("トリップの末尾から先頭に戻る前に発生します。")]
        public event System.EventHandler ValuePlayFirstChanged;
        /// <summary>
        /// トリップの末尾から先頭に戻る前に発生します。
        /// </summary>
        protected virtual void OnValuePlayFirstChanged(object sender, System.EventArgs e)
        {
            // Raised before play restarts from 0 at the end of the timeline and before the stop
            // button stops the players, so subscribers act while the players are still at their
            // old position.
            if (ValuePlayFirstChanged != null)
                ValuePlayFirstChanged(sender, e);
        }

        /// <summary>
        /// ズーム状態が変わった時に発生します。
        /// </summary>
        [Browsable(true), Category("QTENカスタム"), Description("ズーム状態が変わった時に発生します。")]
        public event System.EventHandler ChangeZoomState;
        /// <summary>
        /// ズーム状態が変わった時に発生します。
        /// </summary>
        protected virtual void OnChangeZoomState(object sender, System.EventArgs e)
        {
            // Forwarded from the main player only; the side players' zoom state is not reported
            // through the panel.
            if (ChangeZoomState != null)
                ChangeZoomState(sender, e);
        }

        /// <summary>
        /// 前のトリップボタンが押下された時に発生します。
        /// </summary>
        [Browsable(true), Category("QTENカスタム"), Description("前のトリップボタンが押下された時に発生します。")]
        public event System.EventHandler PrevTrip;
        /// <summary>
        /// 前のトリップボタンが押下された時に発生します。
        /// </summary>
        protected virtual void OnPrevTrip(object sender, System.EventArgs e)
        {
            // Raised by the first button. The panel does not change trips itself, and the button
            // is enabled only while IsPrevTrip was last set to true.
            if (PrevTrip != null)
                PrevTrip(sender, e);
        }

        /// <summary>
        /// 次のトリップボタンが押下された時に発生します。
        /// </summary>
        [Browsable(true), Category("QTENカスタム"), Description("次のトリップボタンが押下された時に発生します。")]
        public event System.EventHandler NextTrip;
        /// <summary>
        /// 次のトリップボタンが押下された時に発生します。
        /// </summary>
        protected virtual void OnNextTrip(object sender, System.EventArgs e)
        {
            // Raised by the last button; subscribers load the next trip. The button follows the
            // last value written to IsNextTrip.
            if (NextTrip != null)
                NextTrip(sender, e);
        }

        /// <summary>
        /// 再生ファイルが存在しない時に発生します。
        /// </summary>
        [Browsable(true), Category("QTENカスタム"), Description("再生ファイルが存在しない時に発生します。")]
        public event System.EventHandler PlayMoveNotFound;
        /// <summary>
        /// 再生ファイルが存在しない時に発生します。
        /// </summary>
        protected virtual void OnPlayMoveNotFound(object sender, System.EventArgs e)
        {
            // Raised after any of the three players reports its file as not found, once the
            // matching disabled flag and slot index have been updated.
            if (PlayMoveNotFound != null)
                PlayMoveNotFound(sender, e);
        }

        public event System.EventHandler PlayMoveFound;
        protected virtual void OnPlayMoveFound(object sender, System.EventArgs e)
        {
            // Counterpart of OnPlayMoveNotFound, raised after a found handler has cleared the
            // disabled flag for its camera and refreshed the slot index.
            if (PlayMoveFound != null)
                PlayMoveFound(sender, e);
        }

        public event System.EventHandler CountOpenScreensCountChanged;
        protected virtual void OnCountOpenScreensCountChanged(object sender, System.EventArgs e)
        {
            if (CountOpenScreensCountChanged != null)
                CountOpenScreensCountChanged(sender, e);
        }

        /// <summary>
        /// 映像再生領域がクリックされた時に発生します。
        /// </summary>
        [Browsable(true), Category("QTENカスタム"), Description("映像再生領域がクリックされた時に発生します。")]
        public event System.EventHandler ClickPlayMoveArea;
        /// <summary>
        /// 映像再生領域がクリックされた時に発生します。
        /// </summary>
        protected virtual void OnClickPlayMoveArea(object sender, System.EventArgs e)
        {
            // Forwarded unchanged from whichever of the three players was clicked; sender is that
            // player control.
            if (ClickPlayMoveArea != null)
                ClickPlayMoveArea(sender, e);
        }

        #endregion

        #region 構築・破棄

        /// <summary>
        /// コンポーネントを初期化しします。
        /// </summary>
        public PlayMoviePanel()
        {
            // Creates the designer controls and wires their handlers. The panel has no content
            // until a SetContents overload runs, so Play does nothing before then.
            InitializeComponent();
        }

        #endregion

        #region イベントハンドラ

        /// <summary>
        /// Load時に動作するイベントハンドラです。
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            // The base OnLoad runs first. Fonts for the difference and speed labels come from
            // FontUtil, and UpdateConsoleButtons then sets the buttons from the main player's
            // status.
            base.OnLoad(e);
            lblDiffSec.Font = FontUtil.GetFontEurostile(13f);
            lblPlaySpeedSlow.Font = FontUtil.GetFontEurostile(8f);
            lblPlaySpeedFast.Font = FontUtil.GetFontEurostile(8f);
            lblPlaySpeedRate.Font = FontUtil.GetFontEurostile(9f);
            UpdateConsoleButtons();
        }

        /// <summary>
        /// ズーム状態が変わった時に動作するイベントハンドラです。
        /// </summary>
        private void playMovie_ChangeZoomState(object sender, EventArgs e)
        {
            // Exceptions from subscribers are logged and shown in a warning box instead of
            // escaping into the player's event. Most handlers below use the same log-and-warn
            // block.
            try
            {
                OnChangeZoomState(sender, e);
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 再生状態が変わった時に動作するイベントハンドラです。
        /// </summary>
        private void playMovie_ChangePlayState(object sender, EventArgs e)
        {
            try
            {
                // Buttons are updated before subscribers run, so any subscriber that reads the
                // panel sees controls consistent with the new status.
                UpdateConsoleButtons();
                OnChangePlayState(sender, e);
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        #region Play State Class

        /// <summary>
        /// Re-entrancy guard shared by the position callbacks, the trackbar handlers, the chapter
        /// jump buttons and Stopfor22DALVADEXMoive. A trackbar ValueChanged that arrives while it
        /// is set skips the reseek half of trcPlayMovie_ValueChanged. There is no finally, so a
        /// handler that returns at its own flag check leaves the flag exactly as the other holder
        /// set it.
        /// </summary>
        bool isProcessing;

        /// <summary>
        /// 再生位置が変わった時に動作するイベントハンドラです。
        /// </summary>
        private void playMovie_ChangeCurrentPosition(object sender, int sumFrameTimeSpan)
        {
            try
            {
                // While a thumb drag is in progress the player's progress is ignored, so the thumb
                // stays under the mouse instead of jumping back.
                if (this.isMouseDown)
                    return;
                // Skips the update when another guarded handler is part-way through a seek,
                // because that handler is moving the trackbar itself.
                if (isProcessing)
                    return;
                this.isProcessing = true;

                // Puts the thumb at the player's cumulative time. trcPlayMovie_ValueChanged still
                // runs its end-of-range pause and the one-shot side resyncs, but its reseek half
                // returns early because isProcessing is set.
                trcPlayMovie.Value = sumFrameTimeSpan;

                UpdateConsoleButtons();
                UpdateDiffSecLabel();
                // Reported as a change not made by the user, after the buttons and the difference
                // label have caught up.
                OnValueChanged(sender, new EventArgs());
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
            // Also cleared after an exception, so one failed update does not block later
            // callbacks.
            this.isProcessing = false;
        }

        /// <summary>
        /// Same steps as the main position callback, for the left player. The left player's own
        /// time is written straight into the shared trackbar, with no hoseiDeltaTLeft removed.
        /// </summary>
        private void playMovieRear_ChangeCurrentPosition(object sender, int sumFrameTimeSpan)
        {
            try
            {
                if (this.isMouseDown)
                    return;
                if (isProcessing)
                    return;
                this.isProcessing = true;

                trcPlayMovie.Value = sumFrameTimeSpan;

                UpdateConsoleButtons();
                UpdateDiffSecLabel();
                OnValueChanged(sender, new EventArgs());
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
            this.isProcessing = false;
        }

        /// <summary>
        /// Same steps for the right player; its time goes into the trackbar as reported, with no
        /// hoseiDeltaTRight removed.
        /// </summary>
        private void playMovieInVehicle_ChangeCurrentPosition(object sender, int sumFrameTimeSpan)
        {
            try
            {
                if (this.isMouseDown)
                    return;
                if (isProcessing)
                    return;
                this.isProcessing = true;

                trcPlayMovie.Value = sumFrameTimeSpan;

                UpdateConsoleButtons();
                UpdateDiffSecLabel();
                OnValueChanged(sender, new EventArgs());
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
            this.isProcessing = false;
        }

        #endregion

        /// <summary>
        /// 映像再生領域がクリックされた時に動作するイベントハンドラです。
        /// </summary>
        private void playMovie_ClickPlayMoveArea(object sender, EventArgs e)
        {
            OnClickPlayMoveArea(sender, e);
        }

        /// <summary>
        /// トラックバーのValueが変わった時に動作するイベントハンドラです。
        /// </summary>
        private void trcPlayMovie_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Reaching or passing EndValue pauses all three players, so playback stops at the
                // end of the playable range even if a player could keep running.
                if (this.valueInfo.EndValue <= this.trcPlayMovie.Value)
                {
                    this.playMovie.Pause();
                    this.playMovieRear.Pause();
                    this.playMovieInVehicle.Pause();
                }

                // Status is read before any seek below so that SelectPlay leaves each player
                // playing or paused as it was.
                CommonConst.PlayStatus playStatus = this.playMovie.PlayStatus;

                // These side checks apply only to movie content with a picture loaded; other
                // content types seek with the event offsets further down.
                if (this.valueInfo.CurrentPictureData != null && this.valueInfo.PlayType == CommonConst.PlayType.Movie)
                {
                    // Value + hoseiDeltaTLeft below 0 means the left player's position would come
                    // before its start. Example: hoseiDeltaTLeft -3000 at Value 1000 gives -2000,
                    // so leftIsShortTrip is set. At Value 3500 the sum is 500, the flag clears
                    // and, once per chapter while main plays, the left player is sought to 500.
                    if (this.trcPlayMovie.Value + hoseiDeltaTLeft < 0)
                    {
                        leftIsShortTrip = true;
                    }
                    else if (this.trcPlayMovie.Value + hoseiDeltaTLeft > 0 && evmedor3)
                    {
                        leftIsShortTrip = false;
                        if (this.playMovie.PlayStatus == CommonConst.PlayStatus.Play)
                        {
                            evmedor3 = false;
                            // evmedor3 is cleared before the seek so later value changes in this
                            // chapter do not reseek the left player again.
                            this.playMovieRear.SelectPlay(playStatus, this.Value + hoseiDeltaTLeft);
                        }
                    }

                    // Same test for the right player using hoseiDeltaTRight, with evmedor4 as its
                    // one-shot flag.
                    if (this.trcPlayMovie.Value + hoseiDeltaTRight < 0)
                    {
                        rightIsShortTrip = true;
                    }
                    else if (this.trcPlayMovie.Value + hoseiDeltaTRight > 0 && evmedor4)
                    {
                        rightIsShortTrip = false;
                        if (this.playMovie.PlayStatus == CommonConst.PlayStatus.Play)
                        {
                            evmedor4 = false;
                            this.playMovieInVehicle.SelectPlay(playStatus, this.Value + hoseiDeltaTRight);
                        }
                    }

                    // チャプタ切り替え後、一定時間経過した時点でサブカメラを同期します。
                    if (this.trcPlayMovie.Value >= indexChangedTime + 3000 && evmedor1)
                    {
                        // Flag cleared first so this resync runs once per chapter, at the first
                        // value that is at least 3000 past indexChangedTime.
                        evmedor1 = false;
                        Synchronous(playStatus);
                    }

                    // Second one-shot resync of the side players, 10000 past the chapter change,
                    // with its own flag.
                    if (this.trcPlayMovie.Value >= indexChangedTime + 10000 && evmedor2)
                    {
                        evmedor2 = false;
                        Synchronous(playStatus);
                    }
                }

                // Everything above runs on every value change. The reseek below runs only when no
                // guarded handler is already moving the players.
                if (isProcessing)
                    return;
                this.isProcessing = true;

                if (this.valueInfo.CurrentPictureData != null && this.valueInfo.PlayType == CommonConst.PlayType.Movie)
                {
                    // isStop is true only while Stopfor22DALVADEXMoive runs, so stop-driven value
                    // changes reseek all three players with their offsets. Other changes pause the
                    // main player and resync the others.
                    if (this.isStop)
                    {
                        this.playMovie.SelectPlay(playStatus, this.Value + hoseiDeltaT);
                        this.playMovieRear.SelectPlay(playStatus, this.Value + hoseiDeltaTLeft);
                        this.playMovieInVehicle.SelectPlay(playStatus, this.Value + hoseiDeltaTRight);
                    }
                    else
                    {
                        this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, this.Value);
                        Synchronous(CommonConst.PlayStatus.Pause);
                        // The main form's IsChangeChapter is reset after every reseek of this
                        // kind, whether or not a chapter actually changed.
                        this.frmMain.IsChangeChapter = false;
                    }
                }
                else
                {
                    // Non-movie content subtracts the event offsets. Example: Value 6000 with
                    // hoseiDeltaTLeftEvent 1000 puts the left player at 5000; hoseiDeltaTEvent
                    // stays 0 for the main player.
                    this.playMovie.SelectPlay(playStatus, this.Value - hoseiDeltaTEvent);
                    this.playMovieRear.SelectPlay(playStatus, this.Value - hoseiDeltaTLeftEvent);
                    this.playMovieInVehicle.SelectPlay(playStatus, this.Value - hoseiDeltaTRighEvent);
                }

                UpdateConsoleButtons();
                UpdateDiffSecLabel();

                // A change counts as the user's while a drag is active or the trackbar holds mouse
                // capture; the second test covers presses that trcPlayMovie_MouseDown did not
                // accept as drags.
                if (this.isMouseDown || this.trcPlayMovie.IsMouseCapture)
                    OnUserValueChanged(sender, e);
                else
                    OnValueChanged(sender, e);

                // Repaints the visible players unless the model is None or a file is selected; see
                // RefreshPlayMovieControls.
                RefreshPlayMovieControls();
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
            this.isProcessing = false;
        }

        /// <summary>
        /// サブカメラの再生位置をメインの再生位置に合わせます。
        /// </summary>
        private void Synchronous(CommonConst.PlayStatus playStatus)
        {
            // Both side players are sent to the shared Value plus their trip offset, keeping the
            // given status; the main player is not touched. Used by the timed one-shot resyncs and
            // after a trackbar reseek.
            this.playMovieRear.SelectPlay(playStatus, this.Value + hoseiDeltaTLeft);
            this.playMovieInVehicle.SelectPlay(playStatus, this.Value + hoseiDeltaTRight);
        }

        /// <summary>
        /// チャプタIndexが変わった時に動作するイベントハンドラです。
        /// </summary>
        private void trcPlayMovie_PictureDataIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The trackbar value at the chapter change becomes the base for the 3000 and 10000
                // resync thresholds in trcPlayMovie_ValueChanged.
                this.indexChangedTime = this.trcPlayMovie.Value;
                // Re-arms all four one-shot resyncs so they can fire again in the new chapter.
                evmedor1 = true;
                evmedor2 = true;
                evmedor3 = true;
                evmedor4 = true;

                OnIndexChanged(sender, e);
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// トラックバー上でマウスが押下された時に動作するイベントハンドラです。
        /// </summary>
        private void trcPlayMovie_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // A drag starts only on an enabled trackbar, with the left button, on the thumb's
                // move rectangle, and when no drag is already in progress.
                if (!this.trcPlayMovie.Enabled)
                    return;
                if (e.Button != MouseButtons.Left)
                    return;
                if (!this.trcPlayMovie.IsCursorToThumbMoveRectangle())
                    return;
                if (this.isMouseDown)
                    return;

                // Status before the drag is kept so trcPlayMovie_MouseUp can resume playback if
                // the players were playing.
                this.tmpPlayStatus = this.playMovie.PlayStatus;
                // From here on, the player position callbacks stop moving the thumb until the
                // mouse is released.
                this.isMouseDown = true;
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// トラックバー上でマウスが移動した時に動作するイベントハンドラです。
        /// </summary>
        private void trcPlayMovie_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Acts only during a drag that started on the thumb; plain mouse movement over the
                // trackbar does nothing.
                if (!this.isMouseDown)
                    return;
                if (isProcessing)
                    return;
                this.isProcessing = true;

                // At or below the minimum the players are stopped rather than paused, so dragging
                // to the start leaves them in Stop; anywhere else they are paused while the thumb
                // moves. This handler holds isProcessing, so the trackbar change inside the
                // aligned stop does not reseek through ValueChanged.
                if (this.Value <= this.trcPlayMovie.MinValue)
                {
                    // Same test that Stop and btnMovieStop_Click use to choose the aligned stop:
                    // DALVADEX path, movie content and a picture loaded.
                    if (DALVADEXModel.DALVADEX == VersionInfo.dalvadexModel && this.frmMain.IsFileSelected == false && this.valueInfo.CurrentPictureData != null && this.valueInfo.PlayType == CommonConst.PlayType.Movie)
                    {
                        this.Stopfor22DALVADEXMoive();
                    }
                    else
                    {
                        this.playMovie.Stop();
                        this.playMovieRear.Stop();
                        this.playMovieInVehicle.Stop();
                    }
                }
                else
                {
                    this.playMovie.Pause();
                    this.playMovieRear.Pause();
                    this.playMovieInVehicle.Pause();
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
            this.isProcessing = false;
        }

        /// <summary>
        /// トラックバー上でマウスが離された時に動作するイベントハンドラです。
        /// </summary>
        private void trcPlayMovie_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // Ignores releases that do not end a thumb drag.
                if (!this.isMouseDown)
                    return;
                // Cleared before the isProcessing check, so a release always ends the drag even
                // when the rest of the handler is skipped.
                this.isMouseDown = false;

                if (isProcessing)
                    return;
                this.isProcessing = true;

                // Playback resumes only if it was playing when the drag began and the thumb was
                // released before EndValue. Play itself still does nothing until
                // IsSetContentsComplete.
                if (this.tmpPlayStatus == CommonConst.PlayStatus.Play && this.Value < this.EndValue)
                    this.Play();
                // Raised once more at the end of the drag, in addition to the events raised while
                // it was in progress.
                OnUserValueChanged(sender, e);
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
            this.isProcessing = false;
        }

        /// <summary>
        /// 明るさボタンが押下された時に動作するイベントハンドラです。
        /// </summary>
        private void btnGamma_Click(object sender, EventArgs e)
        {
            // Resets brightness to 1.0; trcGamma_ValueChanged then passes the new value to all
            // three players.
            this.trcGamma.Value = 1.0m;
        }

        /// <summary>
        /// 明るさの値が変わった時に動作するイベントハンドラです。
        /// </summary>
        private void trcGamma_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // All three players get the same gamma. trcGamma runs from 0.1 to 5 with one
                // decimal place, and the value is passed as a double.
                this.playMovie.Gamma = (double)this.trcGamma.Value;
                this.playMovieRear.Gamma = (double)this.trcGamma.Value;
                this.playMovieInVehicle.Gamma = (double)this.trcGamma.Value;
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// ボリュームボタンが押下された時に動作するイベントハンドラです。
        /// </summary>
        private void btnVolume_Click(object sender, EventArgs e)
        {
            // Unmute: the level saved in wkVolume goes back on the bar, and the bar, icon and
            // tooltip return to their normal state.
            if (this.isMute)
            {
                this.trcVolume.Value = this.wkVolume;
                this.btnVolume.Image = Resources.parts_vol;
                this.toolTip.SetToolTip(this.btnVolume, TOOLTIO_BTN_VOLUME);
                this.trcVolume.Enabled = true;
                this.isMute = false;
            }
            else
            {
                // Mute: the current level is saved, the bar drops to its minimum (which
                // trcVolume_ValueChanged turns into the lowest volume through AjustmentSound), and
                // the bar is then disabled so it cannot move while muted.
                this.wkVolume = this.trcVolume.Value;
                this.trcVolume.Value = this.trcVolume.MinValue;
                this.btnVolume.Image = Resources.parts_vol_off;
                this.toolTip.SetToolTip(this.btnVolume, TOOLTIO_BTN_VOLUME_MUTE);
                this.trcVolume.Enabled = false;
                this.isMute = true;
            }
            // Copies the changed volume tooltip into otherTooltip, if one has been supplied.
            this.SetOtherToolTip(this);
        }

        /// <summary>
        /// ボリュームの値が変わった時に動作するイベントハンドラです。
        /// </summary>
        private void trcVolume_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Ignored until MainForm is assigned, because AjustmentSound reads
                // frmMain.IsFileSelected.
                if (this.frmMain == null)
                    return;

                AjustmentSound();
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 再生速度の値が変わった時に動作するイベントハンドラです。
        /// </summary>
        private void trcPlaySpeed_ValueChanged(object sender, EventArgs e)
        {
            string rateText = "";

            // Trackbar positions 0 to 5 map to rates 0.5, 1, 2, 3, 5 and 10. Position 1, which the
            // designer sets as the default, and any other value take the default case with rate 1.
            switch ((int)this.trcPlaySpeed.Value)
            {
                case 0:
                    rateText = Resources.TEXT_PLAY_SPEED_005;
                    playRate = 0.5;
                    break;

                case 2:
                    rateText = Resources.TEXT_PLAY_SPEED_020;
                    playRate = 2;
                    break;

                case 3:
                    rateText = Resources.TEXT_PLAY_SPEED_030;
                    playRate = 3;
                    break;

                case 4:
                    rateText = Resources.TEXT_PLAY_SPEED_050;
                    playRate = 5;
                    break;

                case 5:
                    rateText = Resources.TEXT_PLAY_SPEED_100;
                    playRate = 10;
                    break;

                default:
                    rateText = Resources.TEXT_PLAY_SPEED_010;
                    playRate = 1;
                    break;
            }

            // The label and all three players' SettingRate are updated together, so every view
            // runs at the same rate.
            this.lblPlaySpeedRate.Text = rateText;
            this.playMovie.SettingRate = playRate;
            this.playMovieRear.SettingRate = playRate;
            this.playMovieInVehicle.SettingRate = playRate;
        }

        /// <summary>
        /// 前のトリップボタンが押下された時に動作するイベントハンドラです。
        /// </summary>
        private void btnMovieFirst_Click(object sender, EventArgs e)
        {
            // The panel does not load the previous trip itself; it only raises PrevTrip for
            // subscribers.
            OnPrevTrip(sender, e);
        }

        /// <summary>
        /// 次のトリップボタンが押下された時に動作するイベントハンドラです。
        /// </summary>
        private void btnMovieLast_Click(object sender, EventArgs e)
        {
            OnNextTrip(sender, e);
        }

        /// <summary>
        /// 再生ボタンが押下された時に動作するイベントハンドラです。
        /// </summary>
        private void btnMoviePlay_Click(object sender, EventArgs e)
        {
            try
            {
                System.Console.WriteLine("[PLAY] button press");

                // Pressing Play while the main player is already playing does nothing.
                if (this.playMovie.PlayStatus == CommonConst.PlayStatus.Play)
                    return;

                // At the end of the timeline play restarts from 0. ValuePlayFirstChanged is raised
                // first, then each player whose model does not report IsVideoNotFound is started
                // at position 0 with no offset applied.
                if (this.trcPlayMovie.Value >= this.trcPlayMovie.MaxValue)
                {
                    OnValuePlayFirstChanged(sender, e);

                    if (!this.valueInfo.IsVideoNotFound)
                        this.playMovie.SelectPlay(CommonConst.PlayStatus.Play, 0);
                    if (!this.valueInfoLeft.IsVideoNotFound)
                        this.playMovieRear.SelectPlay(CommonConst.PlayStatus.Play, 0);
                    if (!this.valueInfoRight.IsVideoNotFound)
                        this.playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Play, 0);
                }
                else
                {
                    // Otherwise each player with a found video resumes from its own position;
                    // players whose video was not found are left alone.
                    if (!this.valueInfo.IsVideoNotFound)
                        this.playMovie.Play();
                    if (!this.valueInfoLeft.IsVideoNotFound)
                        this.playMovieRear.Play();
                    if (!this.valueInfoRight.IsVideoNotFound)
                        this.playMovieInVehicle.Play();
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 一時停止ボタンが押下された時に動作するイベントハンドラです。
        /// </summary>
        private void btnMoviePause_Click(object sender, EventArgs e)
        {
            try
            {
                System.Console.WriteLine("[PAUSE] button press");

                // Acts only while the main player is playing; then all three pause together.
                if (this.playMovie.PlayStatus == CommonConst.PlayStatus.Play)
                {
                    this.playMovie.Pause();
                    this.playMovieRear.Pause();
                    this.playMovieInVehicle.Pause();
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 停止ボタンが押下された時に動作するイベントハンドラです。
        /// </summary>
        private void btnMovieStop_Click(object sender, EventArgs e)
        {
            try
            {
                System.Console.WriteLine("[STOP] button press");

                // Nothing happens if the main player is already stopped. Otherwise
                // ValuePlayFirstChanged is raised before the stop, and on the DALVADEX path with
                // movie content the aligned stop replaces stopping each player.
                if (this.playMovie.PlayStatus != CommonConst.PlayStatus.Stop)
                {
                    OnValuePlayFirstChanged(sender, e);

                    if (DALVADEXModel.DALVADEX == VersionInfo.dalvadexModel && this.frmMain.IsFileSelected == false && this.valueInfo.CurrentPictureData != null && this.valueInfo.PlayType == CommonConst.PlayType.Movie)
                    {
                        this.Stopfor22DALVADEXMoive();
                    }
                    else
                    {
                        this.playMovie.Stop();
                        this.playMovieRear.Stop();
                        this.playMovieInVehicle.Stop();
                    }
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// コマ戻しボタンでキーが押下された時に動作するイベントハンドラです。
        /// </summary>
        private void btnMovieKomaBack_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // A step runs only while the button has focus and no step timer is running, so key
                // auto-repeat does not restart the timer or add extra steps.
                if (!this.btnMovieKomaBack.Focused || this.timerKomaBack.Enabled)
                    return;

                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space)
                {
                    // The first step is taken at once. The timer then waits KOMA_START_INTERVAL,
                    // and every tick after that sets its own interval.
                    timerKomaBack_Tick(sender, e);
                    this.timerKomaBack.Interval = KOMA_START_INTERVAL;
                    this.timerKomaBack.Start();
                    // Enter or Space is marked handled so the key is not processed any further.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// コマ戻しボタンでマウスが押下された時に動作するイベントハンドラです。
        /// </summary>
        private void btnMovieKomaBack_MouseDown(object sender, MouseEventArgs e)
        {
            // A left press acts like pressing Enter on the focused button. A right press while the
            // left button is still held stops the repeat, like releasing the key.
            if (e.Button == MouseButtons.Left)
            {
                btnMovieKomaBack_KeyDown(sender, new KeyEventArgs(Keys.Enter));
            }
            else if (e.Button == MouseButtons.Right && (Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left)
            {
                btnMovieKomaBack_KeyUp(sender, new KeyEventArgs(Keys.Enter));
            }
        }

        /// <summary>
        /// コマ送りボタンでキーが押下された時に動作するイベントハンドラです。
        /// </summary>
        private void btnMovieKomaGo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Same focus and timer checks as the frame-back key handler, for the forward
                // button and its timer.
                if (!this.btnMovieKomaGo.Focused || this.timerKomaGo.Enabled)
                    return;

                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space)
                {
                    timerKomaGo_Tick(sender, e);
                    this.timerKomaGo.Interval = KOMA_START_INTERVAL;
                    this.timerKomaGo.Start();
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// コマ送りボタンでマウスが押下された時に動作するイベントハンドラです。
        /// </summary>
        private void btnMovieKomaGo_MouseDown(object sender, MouseEventArgs e)
        {
            // Same mouse mapping as the frame-back button: a left press starts stepping, and a
            // right press while the left is held stops it.
            if (e.Button == MouseButtons.Left)
            {
                btnMovieKomaGo_KeyDown(sender, new KeyEventArgs(Keys.Enter));
            }
            else if (e.Button == MouseButtons.Right && (Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left)
            {
                btnMovieKomaGo_KeyUp(sender, new KeyEventArgs(Keys.Enter));
            }
        }

        /// <summary>
        /// コマ戻しタイマーのイベントハンドラです。
        /// </summary>
        private void timerKomaBack_Tick(object sender, EventArgs e)
        {
            try
            {
                // The repeat stops as soon as the back button is disabled, for example once
                // UpdateConsoleButtons finds the value at or below StartValue.
                if (!this.btnMovieKomaBack.Enabled)
                {
                    this.timerKomaBack.Stop();
                    return;
                }

                // Step size and next timer interval are ceil(100000 / AvgFrameRate) +
                // INTERVALPLUS, or 35 + 100 = 135 when no frame rate is known. With AvgFrameRate
                // 3000 this gives 34 + 100 = 134.
                int interval = KOMA_INTERVAL;
                if (this.playMovie.AvgFrameRate > 0)
                    interval = (int)Math.Ceiling(100000d / this.playMovie.AvgFrameRate);
                interval += INTERVALPLUS;

                // One step back on the shared timeline. It is not clamped, so it can fall below
                // MinValue.
                int value = this.Value - interval;

                if (this.valueInfo.CurrentPictureData != null && this.valueInfo.PlayType == CommonConst.PlayType.Movie)
                {
                    // Above the minimum, all three pause at the target plus their trip offsets; at
                    // or below it, they are sent to the same targets in Stop state instead.
                    if (value > this.trcPlayMovie.MinValue)
                    {
                        this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, value + hoseiDeltaT);
                        this.playMovieRear.SelectPlay(CommonConst.PlayStatus.Pause, value + hoseiDeltaTLeft);
                        this.playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Pause, value + hoseiDeltaTRight);
                    }
                    else
                    {
                        this.playMovie.SelectPlay(CommonConst.PlayStatus.Stop, value + hoseiDeltaT);
                        this.playMovieRear.SelectPlay(CommonConst.PlayStatus.Stop, value + hoseiDeltaTLeft);
                        this.playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Stop, value + hoseiDeltaTRight);
                    }
                }
                else if (value > this.trcPlayMovie.MinValue)
                {
                    // Non-movie content subtracts the event offsets, with the same choice between
                    // pause and stop.
                    this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, value - hoseiDeltaTEvent);
                    this.playMovieRear.SelectPlay(CommonConst.PlayStatus.Pause, value - hoseiDeltaTLeftEvent);
                    this.playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Pause, value - hoseiDeltaTRighEvent);
                }
                else
                {
                    this.playMovie.SelectPlay(CommonConst.PlayStatus.Stop, value - hoseiDeltaTEvent);
                    this.playMovieRear.SelectPlay(CommonConst.PlayStatus.Stop, value - hoseiDeltaTLeftEvent);
                    this.playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Stop, value - hoseiDeltaTRighEvent);
                }

                // The interval set here applies from the next tick onward; the first repeat after
                // the press still waited KOMA_START_INTERVAL.
                this.timerKomaBack.Interval = interval;
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// コマ送りタイマーのイベントハンドラです。
        /// </summary>
        private void timerKomaGo_Tick(object sender, EventArgs e)
        {
            try
            {
                // The repeat ends once the forward button is disabled, which UpdateConsoleButtons
                // does when the value reaches EndValue.
                if (!this.btnMovieKomaGo.Enabled)
                {
                    this.timerKomaGo.Stop();
                    return;
                }

                int interval = KOMA_INTERVAL;
                if (this.playMovie.AvgFrameRate > 0)
                    interval = (int)Math.Ceiling(100000d / this.playMovie.AvgFrameRate);
                interval += INTERVALPLUS;

                // If the main player is playing, the first tick only pauses all three players, and
                // stepping starts on the next tick.
                if (this.playMovie.PlayStatus == CommonConst.PlayStatus.Play)
                {
                    this.playMovie.Pause();
                    this.playMovieRear.Pause();
                    this.playMovieInVehicle.Pause();
                }
                else
                {
                    // Clamped to MaxValue, so holding the button stops advancing at the end.
                    // Example: Value 599900 with step 134 and MaxValue 600000 gives 600000.
                    int value = Math.Min(this.Value + interval, this.MaxValue);

                    if (this.valueInfo.CurrentPictureData != null && this.valueInfo.PlayType == CommonConst.PlayType.Movie)
                    {
                        this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, value + hoseiDeltaT);
                        this.playMovieRear.SelectPlay(CommonConst.PlayStatus.Pause, value + hoseiDeltaTLeft);
                        this.playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Pause, value + hoseiDeltaTRight);
                    }
                    else
                    {
                        this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, value - hoseiDeltaTEvent);
                        this.playMovieRear.SelectPlay(CommonConst.PlayStatus.Pause, value - hoseiDeltaTLeftEvent);
                        this.playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Pause, value - hoseiDeltaTRighEvent);
                    }
                }

                // The same computed value serves as both the step and the wait until the next
                // tick.
                this.timerKomaGo.Interval = interval;
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// コマ戻しボタンでキーが離された時に動作するイベントハンドラです。
        /// </summary>
        private void btnMovieKomaBack_KeyUp(object sender, KeyEventArgs e)
        {
            // Releasing Enter or Space stops the repeat. The mouse handlers call this with a
            // made-up Enter key event.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space)
            {
                this.timerKomaBack.Stop();
                e.Handled = true;
            }
        }

        /// <summary>
        /// コマ戻しボタンでマウスが離された時に動作するイベントハンドラです。
        /// </summary>
        private void btnMovieKomaBack_MouseUp(object sender, MouseEventArgs e)
        {
            // Only releasing the left button ends the repeat; releasing the right button does
            // nothing.
            if (e.Button == MouseButtons.Left)
                btnMovieKomaBack_KeyUp(sender, new KeyEventArgs(Keys.Enter));
        }

        /// <summary>
        /// コマ送りボタンでキーが離された時に動作するイベントハンドラです。
        /// </summary>
        private void btnMovieKomaGo_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space)
            {
                this.timerKomaGo.Stop();
                e.Handled = true;
            }
        }

        /// <summary>
        /// コマ送りボタンでマウスが離された時に動作するイベントハンドラです。
        /// </summary>
        private void btnMovieKomaGo_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                btnMovieKomaGo_KeyUp(sender, new KeyEventArgs(Keys.Enter));
        }

        /// <summary>
        /// 前のチャプタボタンが押下された時に動作するイベントハンドラです。
        /// </summary>
        private void btnMovieRewind_Click(object sender, EventArgs e)
        {
            try
            {
                System.Console.WriteLine("[NEXT CHAPTER] button press");

                // mediaPos 0 is passed to SetTrackBarValue together with the target chapter index.
                int mediaPos = 0;
                int chapIndex = 0;
                CommonConst.PlayStatus playStatus;

                // On the DALVADEX path, when the front camera is not in the main slot, the target
                // chapter is counted on the front camera's list. GetPictureIndex finds the chapter
                // at Value plus that side's offset, and its difference from the main index is
                // added. Example: main index 5 and front chapter 7 give 5 - 1 + 7 - 5 = 6.
                if (DALVADEXModel.DALVADEX == VersionInfo.dalvadexModel && this.frmMain.IsFileSelected == false)
                {
                    int wkIndex = 0;
                    int wkFrame = 0;
                    int nowIndex = this.valueInfo.CurrentIndex;

                    if (this.WhoIsMainCamera == CameraScreen.Front)
                    {
                        chapIndex = this.valueInfo.CurrentIndex - 1;
                    }
                    else if (this.WhoIsLeftCamera == CameraScreen.Front)
                    {
                        SportsDriveRecorder.Util.PictureDataUtil.GetPictureIndex(this.ChapterDataListLeft, this.Value + this.HoseiDeltaTLeft, out wkIndex, out wkFrame);
                        chapIndex = this.valueInfo.CurrentIndex - 1 + wkIndex - nowIndex;
                    }
                    else if (this.WhoIsRightCamera == CameraScreen.Front)
                    {
                        SportsDriveRecorder.Util.PictureDataUtil.GetPictureIndex(this.ChapterDataListRight, this.Value + this.HoseiDeltaTRight, out wkIndex, out wkFrame);
                        chapIndex = this.valueInfo.CurrentIndex - 1 + wkIndex - nowIndex;
                    }
                    else if (this.LocateCamera(CameraScreen.Front) > 2)
                    {
                        // With the front camera in no slot, tmpfrontLeft tells whether SetContents
                        // put its list into the left or the right model, so the lookup uses that
                        // side.
                        if (this.tmpfrontLeft)
                            SportsDriveRecorder.Util.PictureDataUtil.GetPictureIndex(this.ChapterDataListLeft, this.Value + this.HoseiDeltaTLeft, out wkIndex, out wkFrame);
                        else
                            SportsDriveRecorder.Util.PictureDataUtil.GetPictureIndex(this.ChapterDataListRight, this.Value + this.HoseiDeltaTRight, out wkIndex, out wkFrame);
                        chapIndex = this.valueInfo.CurrentIndex - 1 + wkIndex - nowIndex;
                    }
                }
                else
                {
                    chapIndex = this.valueInfo.CurrentIndex - 1;
                }

                // Returns before taking the guard when there is no earlier chapter.
                if (chapIndex < 0)
                    return;

                if (isProcessing)
                    return;
                this.isProcessing = true;

                playStatus = this.playMovie.PlayStatus;
                // The trackbar moves while isProcessing is set, so trcPlayMovie_ValueChanged does
                // not reseek; the branches below seek the players with the chosen offsets.
                this.trcPlayMovie.SetTrackBarValue(chapIndex, mediaPos);

                if (this.valueInfo.CurrentPictureData != null && this.valueInfo.PlayType == CommonConst.PlayType.Movie)
                {
                    if (DALVADEXModel.DALVADEX == VersionInfo.dalvadexModel && this.frmMain.IsFileSelected == false)
                    {
                        int tmpV = 0;
                        int tmpV2 = 0;
                        int camIndex = this.LocateCamera(CameraScreen.Front);

                        // With no side lists, only the main player is sought to the new Value,
                        // keeping its status.
                        if (this.ChapterDataListLeft.Count == 0 && this.ChapterDataListRight.Count == 0)
                        {
                            this.playMovie.SelectPlay(playStatus, Value);
                        }
                        else if (this.ChapterDataListLeft.Count != 0 && this.ChapterDataListRight.Count != 0)
                        {
                            // tmpV and tmpV2 are the gaps between the main chapter's timestamp and
                            // the left and right chapters' timestamps at the target index. Value
                            // is pulled back by the gap of the side holding the front camera, less
                            // 36. Example: tmpV 500 with the front camera on the left moves Value
                            // back by 464.
                            tmpV = (int)(ChapterDataList[chapIndex].TimeStamp - ChapterDataListLeft[chapIndex].TimeStamp);
                            tmpV2 = (int)(ChapterDataList[chapIndex].TimeStamp - ChapterDataListRight[chapIndex].TimeStamp);
                            if (this.WhoIsLeftCamera == CameraScreen.Front)
                            {
                                Value = Value - (tmpV - 36);
                            }
                            else if (this.WhoIsRightCamera == CameraScreen.Front)
                            {
                                Value = Value - (tmpV2 - 36);
                            }
                            else if (camIndex > 2)
                            {
                                if (tmpfrontLeft == true)
                                    Value = Value - (tmpV - 36);
                                else
                                    Value = Value - (tmpV2 - 36);
                            }
                            // After the adjustment all three players are paused at Value plus
                            // their trip offsets, whatever status they had before.
                            this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaT);
                            this.playMovieRear.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTLeft);
                            this.playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTRight);
                        }
                        else if (this.ChapterDataListLeft.Count == 0)
                        {
                            // Only a right list: the gap is taken against the right chapter, and
                            // the left player is not sought.
                            tmpV2 = (int)(ChapterDataList[chapIndex].TimeStamp - ChapterDataListRight[chapIndex].TimeStamp);
                            Value = Value - (tmpV2 - 36);
                            this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaT);
                            this.playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTRight);
                        }
                        else if (this.ChapterDataListRight.Count == 0)
                        {
                            // Only a left list: the same as the case above with the left chapter,
                            // and the right player is not sought.
                            tmpV = (int)(ChapterDataList[chapIndex].TimeStamp - ChapterDataListLeft[chapIndex].TimeStamp);
                            Value = Value - (tmpV - 36);
                            this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaT);
                            this.playMovieRear.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTLeft);
                        }
                    }
                    else
                    {
                        // Movie content off the DALVADEX path: only the main player is sought,
                        // keeping its status.
                        this.playMovie.SelectPlay(playStatus, Value);
                    }
                }
                else
                {
                    // Non-movie content reseeks all three players with the event offsets
                    // subtracted, keeping their previous status.
                    this.playMovie.SelectPlay(playStatus, Value - hoseiDeltaTEvent);
                    this.playMovieRear.SelectPlay(playStatus, Value - hoseiDeltaTLeftEvent);
                    this.playMovieInVehicle.SelectPlay(playStatus, Value - hoseiDeltaTRighEvent);
                }

                // A chapter jump is reported as a user change, followed by a repaint of the
                // visible players.
                UpdateConsoleButtons();
                UpdateDiffSecLabel();
                OnUserValueChanged(sender, e);
                RefreshPlayMovieControls();
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
            this.isProcessing = false;
        }

        /// <summary>
        /// 次のチャプタボタンが押下された時に動作するイベントハンドラです。
        /// </summary>
        private void btnMovieForward_Click(object sender, EventArgs e)
        {
            try
            {
                System.Console.WriteLine("[NEXT CHAPTER] button press");

                int mediaPos = 0;
                int chapIndex = 1;
                // Upper limit for the next chapter. It is replaced by the front camera's side
                // model MaxIndex when the front camera is not in the main slot.
                int maxChapIndex = this.valueInfo.MaxIndex;
                CommonConst.PlayStatus playStatus;

                // Uses the same front-camera chapter counting as btnMovieRewind_Click in the
                // forward direction, also taking maxChapIndex from that side's model.
                if (DALVADEXModel.DALVADEX == VersionInfo.dalvadexModel && this.frmMain.IsFileSelected == false)
                {
                    int wkIndex = 0;
                    int wkFrame = 0;
                    int nowIndex = this.valueInfo.CurrentIndex;
                    System.Console.WriteLine("メインの再生番号：" + this.valueInfo.CurrentIndex);

                    if (this.WhoIsMainCamera == CameraScreen.Front)
                    {
                        chapIndex = this.valueInfo.CurrentIndex + 1;
                    }
                    else if (this.WhoIsLeftCamera == CameraScreen.Front)
                    {
                        SportsDriveRecorder.Util.PictureDataUtil.GetPictureIndex(this.ChapterDataListLeft, this.Value + this.HoseiDeltaTLeft, out wkIndex, out wkFrame);
                        chapIndex = this.valueInfo.CurrentIndex + 1 + wkIndex - nowIndex;
                        maxChapIndex = this.valueInfoLeft.MaxIndex;
                    }
                    else if (this.WhoIsRightCamera == CameraScreen.Front)
                    {
                        SportsDriveRecorder.Util.PictureDataUtil.GetPictureIndex(this.ChapterDataListRight, this.Value + this.HoseiDeltaTRight, out wkIndex, out wkFrame);
                        chapIndex = this.valueInfo.CurrentIndex + 1 + wkIndex - nowIndex;
                        maxChapIndex = this.valueInfoRight.MaxIndex;
                    }
                    else if (this.LocateCamera(CameraScreen.Front) > 2)
                    {
                        if (this.tmpfrontLeft)
                        {
                            SportsDriveRecorder.Util.PictureDataUtil.GetPictureIndex(this.ChapterDataListLeft, this.Value + this.HoseiDeltaTLeft, out wkIndex, out wkFrame);
                            maxChapIndex = this.valueInfoLeft.MaxIndex;
                        }
                        else
                        {
                            SportsDriveRecorder.Util.PictureDataUtil.GetPictureIndex(this.ChapterDataListRight, this.Value + this.HoseiDeltaTRight, out wkIndex, out wkFrame);
                            maxChapIndex = this.valueInfoRight.MaxIndex;
                        }
                        chapIndex = this.valueInfo.CurrentIndex + 1 + wkIndex - nowIndex;
                    }
                }
                else
                {
                    chapIndex = this.valueInfo.CurrentIndex + 1;
                }

                // Returns without taking the guard when already at the last chapter.
                if (chapIndex > maxChapIndex)
                    return;

                if (isProcessing)
                    return;
                this.isProcessing = true;

                playStatus = this.playMovie.PlayStatus;
                this.trcPlayMovie.SetTrackBarValue(chapIndex, mediaPos);

                if (this.valueInfo.CurrentPictureData != null && this.valueInfo.PlayType == CommonConst.PlayType.Movie)
                {
                    if (DALVADEXModel.DALVADEX == VersionInfo.dalvadexModel && this.frmMain.IsFileSelected == false)
                    {
                        int tmpV = 0;
                        int tmpV2 = 0;
                        int camIndex = this.LocateCamera(CameraScreen.Front);

                        if (this.ChapterDataListLeft.Count == 0 && this.ChapterDataListRight.Count == 0)
                        {
                            this.playMovie.SelectPlay(playStatus, Value);
                        }
                        else if (this.ChapterDataListLeft.Count != 0 && this.ChapterDataListRight.Count != 0)
                        {
                            // Before the last chapter, and only when all three chapter files at
                            // the target index exist, the timestamp-gap adjustment from the rewind
                            // handler is used.
                            if (chapIndex < maxChapIndex)
                            {
                                if (System.IO.File.Exists(this.ChapterDataList[chapIndex].PathMp4) &&
                                    System.IO.File.Exists(this.ChapterDataListLeft[chapIndex].PathMp4) &&
                                        System.IO.File.Exists(this.ChapterDataListRight[chapIndex].PathMp4))
                                {
                                    tmpV = (int)(ChapterDataList[chapIndex].TimeStamp - ChapterDataListLeft[chapIndex].TimeStamp);
                                    tmpV2 = (int)(ChapterDataList[chapIndex].TimeStamp - ChapterDataListRight[chapIndex].TimeStamp);
                                    if (this.WhoIsLeftCamera == CameraScreen.Front)
                                    {
                                        Value = Value - (tmpV - 36);
                                    }
                                    else if (this.WhoIsRightCamera == CameraScreen.Front)
                                    {
                                        Value = Value - (tmpV2 - 36);
                                    }
                                    else if (camIndex > 2)
                                    {
                                        if (tmpfrontLeft == true)
                                            Value = Value - (tmpV - 36);
                                        else
                                            Value = Value - (tmpV2 - 36);
                                    }
                                    this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaT);
                                    this.playMovieRear.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTLeft);
                                    this.playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTRight);
                                }
                                else
                                {
                                    // If any of the three chapter files does not exist, Value is
                                    // placed relative to the end instead: MaxValue minus the front
                                    // camera's chapter FrameTimeSpan plus 36. Example: MaxValue
                                    // 600000 and FrameTimeSpan 60000 give 540036.
                                    int tmpfts = 0;
                                    if (this.WhoIsLeftCamera == CameraScreen.Front)
                                    {
                                        tmpfts = ChapterDataListLeft[chapIndex].FrameTimeSpan;
                                        Value = MaxValue - tmpfts + 36;
                                    }
                                    else if (this.WhoIsRightCamera == CameraScreen.Front)
                                    {
                                        tmpfts = ChapterDataListRight[chapIndex].FrameTimeSpan;
                                        Value = MaxValue - tmpfts + 36;
                                    }
                                    else if (camIndex > 2)
                                    {
                                        if (tmpfrontLeft == true)
                                        {
                                            tmpfts = ChapterDataListLeft[chapIndex].FrameTimeSpan;
                                            Value = MaxValue - tmpfts + 36;
                                        }
                                        else
                                        {
                                            tmpfts = ChapterDataListRight[chapIndex].FrameTimeSpan;
                                            Value = MaxValue - tmpfts + 36;
                                        }
                                    }
                                    this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaT);
                                    this.playMovieRear.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTLeft);
                                    this.playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTRight);
                                }
                            }
                            else
                            {
                                // At the last chapter the same end-relative placement is used,
                                // with no check for files.
                                int tmpfts = 0;
                                if (this.WhoIsLeftCamera == CameraScreen.Front)
                                {
                                    tmpfts = ChapterDataListLeft[chapIndex].FrameTimeSpan;
                                    Value = MaxValue - tmpfts + 36;
                                }
                                else if (this.WhoIsRightCamera == CameraScreen.Front)
                                {
                                    tmpfts = ChapterDataListRight[chapIndex].FrameTimeSpan;
                                    Value = MaxValue - tmpfts + 36;
                                }
                                else if (camIndex > 2)
                                {
                                    if (tmpfrontLeft == true)
                                    {
                                        tmpfts = ChapterDataListLeft[chapIndex].FrameTimeSpan;
                                        Value = MaxValue - tmpfts + 36;
                                    }
                                    else
                                    {
                                        tmpfts = ChapterDataListRight[chapIndex].FrameTimeSpan;
                                        Value = MaxValue - tmpfts + 36;
                                    }
                                }
                                this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaT);
                                this.playMovieRear.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTLeft);
                                this.playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTRight);
                            }
                        }
                        else if (this.ChapterDataListLeft.Count == 0)
                        {
                            // Only a right list: the same two-stage choice (timestamp gap when
                            // both files exist, otherwise end-relative), seeking only the main and
                            // right players.
                            if (chapIndex < maxChapIndex)
                            {
                                if (System.IO.File.Exists(this.ChapterDataList[chapIndex].PathMp4) &&
                                    System.IO.File.Exists(this.ChapterDataListRight[chapIndex].PathMp4))
                                {
                                    tmpV2 = (int)(ChapterDataList[chapIndex].TimeStamp - ChapterDataListRight[chapIndex].TimeStamp);
                                    Value = Value - (tmpV2 - 36);
                                    this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaT);
                                    this.playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTRight);
                                }
                                else
                                {
                                    int tmpfts = 0;
                                    tmpfts = ChapterDataListRight[chapIndex].FrameTimeSpan;
                                    Value = MaxValue - tmpfts + 36;
                                    this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaT);
                                    this.playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTRight);
                                }
                            }
                            else
                            {
                                int tmpfts = 0;
                                tmpfts = ChapterDataListRight[chapIndex].FrameTimeSpan;
                                Value = MaxValue - tmpfts + 36;
                                this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaT);
                                this.playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTRight);
                            }
                        }
                        else if (this.ChapterDataListRight.Count == 0)
                        {
                            // Only a left list: the same as the case above, seeking only the main
                            // and left players.
                            if (chapIndex < maxChapIndex)
                            {
                                if (System.IO.File.Exists(this.ChapterDataList[chapIndex].PathMp4) &&
                                    System.IO.File.Exists(this.ChapterDataListLeft[chapIndex].PathMp4))
                                {
                                    tmpV = (int)(ChapterDataList[chapIndex].TimeStamp - ChapterDataListLeft[chapIndex].TimeStamp);
                                    Value = Value - (tmpV - 36);
                                    this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaT);
                                    this.playMovieRear.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTLeft);
                                }
                                else
                                {
                                    int tmpfts = 0;
                                    tmpfts = ChapterDataListLeft[chapIndex].FrameTimeSpan;
                                    Value = MaxValue - tmpfts + 36;
                                    this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaT);
                                    this.playMovieRear.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTLeft);
                                }
                            }
                            else
                            {
                                int tmpfts = 0;
                                tmpfts = ChapterDataListLeft[chapIndex].FrameTimeSpan;
                                Value = MaxValue - tmpfts + 36;
                                this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaT);
                                this.playMovieRear.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTLeft);
                            }
                        }
                    }
                    else
                    {
                        this.playMovie.SelectPlay(playStatus, Value);
                    }
                }
                else
                {
                    this.playMovie.SelectPlay(playStatus, Value - hoseiDeltaTEvent);
                    this.playMovieRear.SelectPlay(playStatus, Value - hoseiDeltaTLeftEvent);
                    this.playMovieInVehicle.SelectPlay(playStatus, Value - hoseiDeltaTRighEvent);
                }

                UpdateConsoleButtons();
                UpdateDiffSecLabel();
                OnUserValueChanged(sender, e);
                RefreshPlayMovieControls();
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
            this.isProcessing = false;
        }

        /// <summary>
        /// コンソールパネルのサイズが変わった時に、ボタン群を中央に配置します。
        /// </summary>
        private void pnlConsole_Resize(object sender, EventArgs e)
        {
            // Centres the button strip horizontally in the console and keeps its Y. Example:
            // console 1000 wide and strip 600 wide give X 200.
            Point location = this.pnlButton.Location;
            location.X = (this.pnlConsole.Width - this.pnlButton.Width) / 2;
            this.pnlButton.Location = location;
        }

        /// <summary>
        /// 各カメラ映像の無効フラグを初期化します。
        /// </summary>
        public void playMovie_CamFlagsReset()
        {
            // Marks every camera in every slot as unavailable. The PlayMoveFound handlers then
            // clear the flags as each player reports its file. Called at the start of each camera
            // swap.
            frontCamDisabled_M = true;
            rearCamDisabled_M = true;
            invehicleCamDisabled_M = true;
            frontCamDisabled_L = true;
            rearCamDisabled_L = true;
            invehicleCamDisabled_L = true;
            frontCamDisabled_R = true;
            rearCamDisabled_R = true;
            invehicleCamDisabled_R = true;
        }

        private void playMovie_PlayMoveNotFound(object sender, EventArgs e)
        {
            // The flag and index are chosen from the control's current title rather than from the
            // control itself, because a swap can put any camera in any slot. indexMain becomes
            // LocateCamera's slot for that camera, where 3 means it is in no slot.
            if (playMovie.LblCameraType.Equals(frontCamTitle))
            {
                frontCamDisabled_M = true;
                indexMain = LocateCamera(CameraScreen.Front);
            }
            else if (playMovie.LblCameraType.Equals(rearCamTitle))
            {
                rearCamDisabled_M = true;
                indexMain = LocateCamera(CameraScreen.Rear);
            }
            else if (playMovie.LblCameraType.Equals(invehicleCamTitle))
            {
                invehicleCamDisabled_M = true;
                indexMain = LocateCamera(CameraScreen.InVehicle);
            }
            // Raised even when the title matches none of the three constants; in that case no flag
            // or index changes.
            OnPlayMoveNotFound(sender, e);
        }

        private void playMovieRear_PlayMoveNotFound(object sender, EventArgs e)
        {
            // Same as playMovie_PlayMoveNotFound for the left control, updating an _L flag and
            // indexLeft.
            if (playMovieRear.LblCameraType.Equals(frontCamTitle))
            {
                frontCamDisabled_L = true;
                indexLeft = LocateCamera(CameraScreen.Front);
            }
            else if (playMovieRear.LblCameraType.Equals(rearCamTitle))
            {
                rearCamDisabled_L = true;
                indexLeft = LocateCamera(CameraScreen.Rear);
            }
            else if (playMovieRear.LblCameraType.Equals(invehicleCamTitle))
            {
                invehicleCamDisabled_L = true;
                indexLeft = LocateCamera(CameraScreen.InVehicle);
            }
            OnPlayMoveNotFound(sender, e);
        }

        private void playMovieInVehicle_PlayMoveNotFound(object sender, EventArgs e)
        {
            // Same as playMovie_PlayMoveNotFound for the right control, updating an _R flag and
            // indexRight.
            if (playMovieInVehicle.LblCameraType.Equals(frontCamTitle))
            {
                frontCamDisabled_R = true;
                indexRight = LocateCamera(CameraScreen.Front);
            }
            else if (playMovieInVehicle.LblCameraType.Equals(rearCamTitle))
            {
                rearCamDisabled_R = true;
                indexRight = LocateCamera(CameraScreen.Rear);
            }
            else if (playMovieInVehicle.LblCameraType.Equals(invehicleCamTitle))
            {
                invehicleCamDisabled_R = true;
                indexRight = LocateCamera(CameraScreen.InVehicle);
            }
            OnPlayMoveNotFound(sender, e);
        }

        private void playMovie_PlayMoveFound(object sender, EventArgs e)
        {
            // Clears the disabled flag for the camera this control now shows and refreshes
            // indexMain.
            if (playMovie.LblCameraType.Equals(frontCamTitle))
            {
                frontCamDisabled_M = false;
                indexMain = LocateCamera(CameraScreen.Front);
            }
            else if (playMovie.LblCameraType.Equals(rearCamTitle))
            {
                rearCamDisabled_M = false;
                indexMain = LocateCamera(CameraScreen.Rear);
            }
            else if (playMovie.LblCameraType.Equals(invehicleCamTitle))
            {
                invehicleCamDisabled_M = false;
                indexMain = LocateCamera(CameraScreen.InVehicle);
            }
            OnPlayMoveFound(sender, e);
        }

        private void playMovieRear_PlayMoveFound(object sender, EventArgs e)
        {
            // Left-control counterpart, clearing an _L flag and refreshing indexLeft.
            if (playMovieRear.LblCameraType.Equals(frontCamTitle))
            {
                frontCamDisabled_L = false;
                indexLeft = LocateCamera(CameraScreen.Front);
            }
            else if (playMovieRear.LblCameraType.Equals(rearCamTitle))
            {
                rearCamDisabled_L = false;
                indexLeft = LocateCamera(CameraScreen.Rear);
            }
            else if (playMovieRear.LblCameraType.Equals(invehicleCamTitle))
            {
                invehicleCamDisabled_L = false;
                indexLeft = LocateCamera(CameraScreen.InVehicle);
            }
            OnPlayMoveFound(sender, e);
        }

        private void playMovieInVehicle_PlayMoveFound(object sender, EventArgs e)
        {
            // Right-control counterpart, clearing an _R flag and refreshing indexRight.
            if (playMovieInVehicle.LblCameraType.Equals(frontCamTitle))
            {
                frontCamDisabled_R = false;
                indexRight = LocateCamera(CameraScreen.Front);
            }
            else if (playMovieInVehicle.LblCameraType.Equals(rearCamTitle))
            {
                rearCamDisabled_R = false;
                indexRight = LocateCamera(CameraScreen.Rear);
            }
            else if (playMovieInVehicle.LblCameraType.Equals(invehicleCamTitle))
            {
                invehicleCamDisabled_R = false;
                indexRight = LocateCamera(CameraScreen.InVehicle);
            }
            OnPlayMoveFound(sender, e);
        }

        /// <summary>
        /// Slot order is 0 main, 1 left (playMovieRear), 2 right (playMovieInVehicle), the same
        /// numbering LocateCamera returns. Index 3, which LocateCamera uses for an unassigned
        /// camera, is outside the array, so callers check index &lt;= 2 first. A new array is built
        /// on each call.
        /// </summary>
        public PlayMovieControl playMovieArr(int index)
        {
            PlayMovieControl[] arr = { playMovie, playMovieRear, playMovieInVehicle };
            return arr[index];
        }

        /// <summary>
        /// Play status captured just before a camera swap. RestorePlaySts reapplies it after each
        /// load on the DALVADEX path, so it keeps applying until the next swap.
        /// </summary>
        private CommonConst.PlayStatus tmpPlaySts;

        public CommonConst.PlayStatus TmpPlaySts
        {
            get { return tmpPlaySts; }
        }

        /// <summary>
        /// Set just before SetContents by a swap or by SetPlayMovContents, so that SetContents
        /// shifts positions relative to the previous main model through valueInfoShared;
        /// SetContents then clears it.
        /// </summary>
        private bool IsChangeToMainClick;

        #region Playback Screen Class

        private void playMovieRear_btnChangeToMainClick(object sender, System.EventArgs e)
        {
            // A null sender skips the swap. SetContents calls this with the panel as sender when
            // the main player shows a black screen.
            if (sender != null)
            {
                if (frmMain != null)
                {
                    // The swap is abandoned if the main form's LapResetAndMessage returns false.
                    if (!frmMain.LapResetAndMessage())
                    {
                        return;
                    }
                }
                // Zoom is reset and every camera flag marked unavailable before anything moves.
                // The current status is saved for RestorePlaySts and all players are paused.
                ResetScale();
                playMovie_CamFlagsReset();
                tmpPlaySts = this.PlayStatus;
                this.Pause();

                CameraScreen tmpMain = this.WhoIsMainCamera;
                CameraScreen tmpLeft = this.WhoIsLeftCamera;

                // The left and main cameras trade places; the right camera stays where it is.
                this.WhoIsMainCamera = tmpLeft;
                this.WhoIsLeftCamera = tmpMain;

                this.frmMain.UpdateDateTimeLabel();

                // The new layout is saved to user settings at once, with all three slots written
                // together.
                SportsDriveRecorder.Properties.Settings.Default["whoIsMain"] = this.WhoIsMainCamera.ToString();
                SportsDriveRecorder.Properties.Settings.Default["whoIsLeft"] = this.WhoIsLeftCamera.ToString();
                SportsDriveRecorder.Properties.Settings.Default["whoIsRight"] = this.WhoIsRightCamera.ToString();
                SportsDriveRecorder.Properties.Settings.Default.Save();

                // Turns on the players' SetPlaybackScreen state for the reload;
                // CameraScreenDisplay turns it off again at the end of the load.
                SetPlaybackScreen(true);

                // The left control is cleared and titled with the camera that was in the main
                // slot; SetContents below reloads it.
                playMovieRear.ClearContents(true);
                playMovieRear.LblCameraType = GetMainCameraText(tmpMain.ToString());

                // Position to carry over: cumulative time on the trip list up to the current
                // Value. For event and parking content it is recomputed on the current main
                // model's list, and the matching SetContents overload runs with the entry at the
                // main form's EventIndex or SurveillanceIndex.
                int sumFrameTimeSpan = SportsDriveRecorder.Util.PictureDataUtil.GetSumFrameTimeSpan(this.TripMain.ChapterDataList, 0, this.Value);
                IsChangeToMainClick = true;

                if (cardData.DispActiveType.Equals(CardData.ActiveType.EventRec))
                {
                    sumFrameTimeSpan = SportsDriveRecorder.Util.PictureDataUtil.GetSumFrameTimeSpan(valueInfo.ChapterDataList, 0, this.Value);
                    this.SetContents(cardData, cardData.MoveProtectList[frmMain.EventIndex], sumFrameTimeSpan);
                }
                else if (cardData.DispActiveType.Equals(CardData.ActiveType.ParkRec))
                {
                    sumFrameTimeSpan = SportsDriveRecorder.Util.PictureDataUtil.GetSumFrameTimeSpan(valueInfo.ChapterDataList, 0, this.Value);
                    this.SetContents(cardData, cardData.ParkingRecListFront[frmMain.SurveillanceIndex], sumFrameTimeSpan);
                }
                else
                {
                    this.SetContents(cardData, this.TripMain.ChapterDataList, sumFrameTimeSpan);
                }
                // Volume is reapplied because AjustmentSound routes sound by the front camera's
                // slot, and the swap may have moved it.
                AjustmentSound();
            }
        }

        /// <summary>
        /// Same as playMovieRear_btnChangeToMainClick with the right slot: the right and main
        /// cameras swap, and the right control is cleared and reloaded.
        /// </summary>
        private void playMovieInVehicle_btnChangeToMainClick(object sender, System.EventArgs e)
        {
            if (sender != null)
            {
                if (frmMain != null)
                {
                    if (!frmMain.LapResetAndMessage())
                    {
                        return;
                    }
                }
                ResetScale();
                playMovie_CamFlagsReset();
                tmpPlaySts = this.PlayStatus;
                this.Pause();

                CameraScreen tmpMain = this.WhoIsMainCamera;
                CameraScreen tmpRight = this.WhoIsRightCamera;

                this.WhoIsMainCamera = tmpRight;
                this.WhoIsRightCamera = tmpMain;

                this.frmMain.UpdateDateTimeLabel();

                SportsDriveRecorder.Properties.Settings.Default["whoIsMain"] = this.WhoIsMainCamera.ToString();
                SportsDriveRecorder.Properties.Settings.Default["whoIsRight"] = this.WhoIsRightCamera.ToString();
                SportsDriveRecorder.Properties.Settings.Default["whoIsLeft"] = this.WhoIsLeftCamera.ToString();
                SportsDriveRecorder.Properties.Settings.Default.Save();

                SetPlaybackScreen(true);

                playMovieInVehicle.ClearContents(true);
                playMovieInVehicle.LblCameraType = GetMainCameraText(tmpMain.ToString());

                int sumFrameTimeSpan = SportsDriveRecorder.Util.PictureDataUtil.GetSumFrameTimeSpan(this.TripMain.ChapterDataList, 0, this.Value);
                IsChangeToMainClick = true;
                if (cardData.DispActiveType.Equals(CardData.ActiveType.EventRec))
                {
                    sumFrameTimeSpan = SportsDriveRecorder.Util.PictureDataUtil.GetSumFrameTimeSpan(valueInfo.ChapterDataList, 0, this.Value);
                    this.SetContents(cardData, cardData.MoveProtectList[frmMain.EventIndex], sumFrameTimeSpan);
                }
                else if (cardData.DispActiveType.Equals(CardData.ActiveType.ParkRec))
                {
                    sumFrameTimeSpan = SportsDriveRecorder.Util.PictureDataUtil.GetSumFrameTimeSpan(valueInfo.ChapterDataList, 0, this.Value);
                    this.SetContents(cardData, cardData.ParkingRecListFront[frmMain.SurveillanceIndex], sumFrameTimeSpan);
                }
                else
                {
                    this.SetContents(cardData, this.TripMain.ChapterDataList, sumFrameTimeSpan);
                }
                AjustmentSound();
            }
        }

        /// <summary>
        /// Maps enum name text to a title constant. Any other text, such as "None", returns an
        /// empty string; GetCameraTitle does the same starting from the enum value.
        /// </summary>
        public string GetMainCameraText(string mainText)
        {
            string mainTitle = "";
            if (mainText == "Front")
            {
                mainTitle = frontCamTitle;
            }
            else if (mainText == "Rear")
            {
                mainTitle = rearCamTitle;
            }
            else if (mainText == "InVehicle")
            {
                mainTitle = invehicleCamTitle;
            }
            return mainTitle;
        }

        // 表示カメラの誤表示解消用
        private bool changeCameraSize = false;
        /// <summary>
        /// Player sizes recorded on the first ChangeControlSize call. The side views are scaled by
        /// the ratio of the main player's current size to these.
        /// </summary>
        private double _originalHeight;
        private double _originalWidth;
        private double _originalRearHeight;
        private double _originalRearWidth;
        private double _originalInVehicleHeight;
        private double _originalInVehicleWidth;
        private int mainSeek;
        private int mainPosSeek;
        private int mainFrameTimeSpan;
        /// <summary>
        /// Trip offsets added to the shared Value before seeking each player. hoseiDeltaT is only
        /// ever set to 0 in this class; hoseiDeltaTLeft and hoseiDeltaTRight come from
        /// first-chapter timestamp gaps in the trip SetContents.
        /// </summary>
        private int hoseiDeltaT = 0;
        private int hoseiDeltaTLeft = 0;
        private int hoseiDeltaTRight = 0;
        /// <summary>
        /// Event offsets, subtracted from Value before seeking. They are the MinValue gaps worked
        /// out in the MoveProtectInfo SetContents.
        /// </summary>
        private int hoseiDeltaTEvent = 0;
        private int hoseiDeltaTLeftEvent = 0;
        private int hoseiDeltaTRighEvent = 0;
        private PlaybackScreenSettingDialog playbackscrn;
        private int mainSumFrameTimeSpan;
        private int mainNextFrameTimeSpan;
        private int mainIndex;
        private TripData tripMain;
        private int chpIndexMain;
        /// <summary>
        /// frontNone_flag is set by SetContents when the front camera is in no slot. Its list then
        /// goes into a side model (left first), tmpfrontNone_flag marks that it has been placed,
        /// and tmpfrontLeft records the side. Chapter jumps, the aligned stop and the button
        /// updates then follow the front camera on that side.
        /// </summary>
        private bool leftNone_flag = false;
        private bool rightNone_flag = false;
        private bool frontNone_flag = false;
        private bool tmpfrontNone_flag = false;
        public bool tmpfrontLeft = false;
        private PlayMovieControl playMovCtrl;
        private PlayMovieControl playMovCtrlR;
        private PlayMovieControl playMovCtrlIV;
        /// <summary>
        /// Main form, assigned through MainForm. Loading content, stopping, the volume handler and
        /// the chapter buttons read its IsFileSelected, so it must be set before any of them run.
        /// </summary>
        private frmMain frmMain;
        /// <summary>
        /// Slot (0 to 2, or 3 for none) of the camera each control last reported as found or not
        /// found; -1 until the first report.
        /// </summary>
        public int indexMain = -1;
        public int indexLeft = -1;
        public int indexRight = -1;

        /// <summary>
        /// Camera shown in the main player. Setting it moves no content; callers reload through
        /// SetContents or SetPlayMovContents afterwards.
        /// </summary>
        public CameraScreen WhoIsMainCamera
        {
            get { return mainCamera; }
            set { mainCamera = value; }
        }
        private CameraScreen mainCamera;

        public CameraScreen PrevWhoIsMainCamera
        {
            get { return prevMainCamera; }
            set { prevMainCamera = value; }
        }
        private CameraScreen prevMainCamera;

        public CameraScreen WhoIsLeftCamera
        {
            get { return leftCamera; }
            set
            {
                leftCamera = value;

            }
        }


        public CameraScreen PrevWhoIsLeftCamera
        {
            get { return prevLeftCamera; }
            set { prevLeftCamera = value; }
        }

        public CameraScreen WhoIsRightCamera
        {
            get { return rightCamera; }
            set { rightCamera = value; }
        }
        public CameraScreen PrevWhoIsRightCamera
        {
            get { return prevRightCamera; }
            set { prevRightCamera = value; }
        }
        /// <summary>
        /// Screen-setting dialog. When it is not null, its camera checkboxes replace the saved
        /// settings and the main form's checks in CameraScreenDisplay and CountOpenScreens.
        /// </summary>
        public PlaybackScreenSettingDialog PlaybackScrn
        {
            get { return playbackscrn; }
            set { playbackscrn = value; }
        }
        private bool isScreenSettingError;
        private CardData cardData;
        /// <summary>
        /// False from the start of the trip and event overloads of SetContents until they finish.
        /// Play does nothing while it is false, and an early return for a black main screen leaves
        /// it false.
        /// </summary>
        private bool isSetContentsComplete;
        public bool IsSetContentsComplete
        {
            get { return isSetContentsComplete; }
            set { isSetContentsComplete = value; }
        }
        public int MainSeek
        {
            get { return mainSeek; }
            set { mainSeek = value; }
        }
        public int MainPosSeek
        {
            get { return mainPosSeek; }
            set { mainPosSeek = value; }
        }
        public int MainFrameTimeSpan
        {
            get { return mainFrameTimeSpan; }
            set { mainFrameTimeSpan = value; }
        }
        public int MainSumFrameTimeSpan
        {
            get { return mainSumFrameTimeSpan; }
            set { mainSumFrameTimeSpan = value; }
        }
        public int MainNextFrameTimeSpan
        {
            get { return mainNextFrameTimeSpan; }
            set { mainNextFrameTimeSpan = value; }
        }
        public int MainIndex
        {
            get { return mainIndex; }
            set { mainIndex = value; }
        }
        public TripData TripMain
        {
            get { return tripMain; }
            set { tripMain = value; }
        }
        public int ChpIndexMain
        {
            get { return chpIndexMain; }
            set { chpIndexMain = value; }
        }

        /// <summary>
        /// PlayMovieLeft and PlayMovieRight expose the controls named Rear and InVehicle by slot,
        /// whatever cameras those controls now show.
        /// </summary>
        public PlayMovieControl PlayMovieMain
        {
            get { return playMovie; }
        }
        public PlayMovieControl PlayMovieLeft
        {
            get { return playMovieRear; }
        }
        public PlayMovieControl PlayMovieRight
        {
            get { return playMovieInVehicle; }
        }
        public bool FrontNone_flag
        {
            get { return frontNone_flag; }
            set { frontNone_flag = value; }
        }
        public bool LeftNone_flag
        {
            get { return leftNone_flag; }
            set { leftNone_flag = value; }
        }
        public bool RightNone_flag
        {
            get { return rightNone_flag; }
            set { rightNone_flag = value; }
        }
        public PlayMovieControl PlayMovCtrl
        {
            get { return playMovCtrl; }
            set { playMovCtrl = value; }
        }
        public PlayMovieControl PlayMovCtrlR
        {
            get { return playMovCtrlR; }
            set { playMovCtrlR = value; }
        }
        public PlayMovieControl PlayMovCtrlIV
        {
            get { return playMovCtrlIV; }
            set { playMovCtrlIV = value; }
        }
        public frmMain MainForm
        {
            get { return this.frmMain; }
            set
            {
                this.frmMain = value;
            }
        }
        public bool IsScreenSettingError
        {
            get { return isScreenSettingError; }
            set { isScreenSettingError = value; }
        }

        private int countOpenScreens;
        public int CountOpenScreens
        {
            get
            {
                // Counts the cameras switched on: from the saved frontCamera, rearCamera and
                // invehicleCamera settings when no dialog is attached, otherwise from the dialog's
                // checkboxes. Each read recomputes and stores the count, so a value written
                // through the setter lasts only until the next read.
                int count = 0;

                if (this.playbackscrn == null)
                {
                    if (SportsDriveRecorder.Properties.Settings.Default.frontCamera)
                    {
                        count++;
                    }
                    if (SportsDriveRecorder.Properties.Settings.Default.rearCamera)
                    {
                        count++;
                    }
                    if (SportsDriveRecorder.Properties.Settings.Default.invehicleCamera)
                    {
                        count++;
                    }
                }
                else
                {
                    if (this.playbackscrn.FrontCamera)
                    {
                        count++;
                    }
                    if (this.playbackscrn.RearCamera)
                    {
                        count++;
                    }
                    if (this.playbackscrn.InvehicleCamera)
                    {
                        count++;
                    }
                }
                this.countOpenScreens = count;

                return this.countOpenScreens;
            }
            set
            {
                this.countOpenScreens = value;
            }
        }

        #endregion

        /// <summary>
        /// Set while Value plus that side's offset is negative, meaning the side's position would
        /// come before its start. Recomputed on each load and, for movie content, on every trackbar
        /// change.
        /// </summary>
        bool leftIsShortTrip = false;
        bool rightIsShortTrip = false;
        /// <summary>
        /// Offset of the side that holds the front camera when the front camera is not in the main
        /// slot, read by callers through LineChartHosei; it stays 0 when the front camera is in the
        /// main slot.
        /// </summary>
        int lineChartHosei;




        #endregion

        #region プロパティ宣言

        public bool LeftIsShortTrip
        {
            get { return leftIsShortTrip; }
            set { leftIsShortTrip = value; }
        }

        public bool RightIsShortTrip
        {
            get { return rightIsShortTrip; }
            set { rightIsShortTrip = value; }
        }

        public int LineChartHosei
        {
            get { return lineChartHosei; }
            set { lineChartHosei = value; }
        }

        public int HoseiDeltaT
        {
            get { return hoseiDeltaT; }
        }

        public int HoseiDeltaTLeft
        {
            get { return hoseiDeltaTLeft; }
        }

        public int HoseiDeltaTRight
        {
            get { return hoseiDeltaTRight; }
        }

        public int HoseiDeltaTEvent
        {
            get { return hoseiDeltaTEvent; }
        }

        public int HoseiDeltaTLeftEvent
        {
            get { return hoseiDeltaTLeftEvent; }
        }

        public int HoseiDeltaTRighEvent
        {
            get { return hoseiDeltaTRighEvent; }
        }

        /// <summary>
        /// 再生種別を取得します。
        /// </summary>
        [Browsable(false)]
        public CommonConst.PlayType PlayType
        {
            get { return this.valueInfo.PlayType; }
        }

        /// <summary>
        /// 再生状態を取得します。
        /// </summary>
        [Browsable(false)]
        public CommonConst.PlayStatus PlayStatus
        {
            // Status of the main player only; the side players' status is not consulted.
            get { return this.playMovie.PlayStatus; }
        }

        /// <summary>
        /// 選択開始位置(累積時間)を取得します。
        /// </summary>
        [Browsable(false)]
        public int SelectStartSumFrameTS
        {
            get { return this.trcPlayMovie.SelectStartSumFrameTS; }
        }

        /// <summary>
        /// 選択終了位置(累積時間)を取得します。
        /// </summary>
        [Browsable(false)]
        public int SelectEndSumFrameTS
        {
            get { return this.trcPlayMovie.SelectEndSumFrameTS; }
        }

        /// <summary>
        /// 選択モードの設定、取得を行います。
        /// true:選択モード、false:非選択モード
        /// </summary>
        [Browsable(false)]
        public bool SelectFrame
        {
            // Turning selection mode on or off also sets IsRec on the main player and refreshes
            // the buttons.
            get { return this.trcPlayMovie.SelectFrame; }
            set
            {
                trcPlayMovie.SelectFrame = value;
                playMovie.IsRec = value;
                UpdateConsoleButtons();
            }
        }

        /// <summary>
        /// チャプタ情報を取得します。
        /// </summary>
        [Browsable(false)]
        public List<ChapterData> ChapterDataList
        {
            get { return this.valueInfo.ChapterDataList; }
        }
        [Browsable(false)]
        public List<ChapterData> ChapterDataListLeft
        {
            get { return this.valueInfoLeft.ChapterDataList; }
        }
        [Browsable(false)]
        public List<ChapterData> ChapterDataListRight
        {
            get { return this.valueInfoRight.ChapterDataList; }
        }

        /// <summary>
        /// 開始値、終了値を含む現在値を取得、及び設定します。
        /// </summary>
        [Browsable(false)]
        public int Value
        {
            // Decimal.ToInt32 truncates toward zero and throws OverflowException outside the int
            // range. Writing Value sets the trackbar directly, so the panel's ValueChanged
            // handling runs as for any other trackbar change.
            get { return Decimal.ToInt32(this.trcPlayMovie.Value); }
            set { this.trcPlayMovie.Value = value; }
        }

        /// <summary>
        /// 最小値を取得します。
        /// </summary>
        [Browsable(false)]
        public int MinValue
        {
            get { return Decimal.ToInt32(this.trcPlayMovie.MinValue); }
        }

        /// <summary>
        /// 最大値を取得します。
        /// </summary>
        [Browsable(false)]
        public int MaxValue
        {
            get { return Decimal.ToInt32(this.trcPlayMovie.MaxValue); }
        }

        /// <summary>
        /// 終了値を取得します。
        /// </summary>
        [Browsable(false)]
        public int EndValue
        {
            // End of the playable range, from the main model. At or past it
            // trcPlayMovie_ValueChanged pauses all players, and frame-forward is disabled.
            get { return this.valueInfo.EndValue; }
        }

        /// <summary>
        /// 表示する映像のチャプタ番号を取得します。
        /// </summary>
        [Browsable(false)]
        public int CurrentIndex
        {
            get { return this.valueInfo.CurrentIndex; }
        }
        [Browsable(false)]
        public int CurrentIndexLeft
        {
            get { return this.valueInfoLeft.CurrentIndex; }
        }
        [Browsable(false)]
        public int CurrentIndexRight
        {
            get { return this.valueInfoRight.CurrentIndex; }
        }
        /// <summary>
        /// 表示する映像のチャプタのフレーム番号を取得します。
        /// </summary>
        [Browsable(false)]
        public int CurrentFrame
        {
            get { return this.valueInfo.CurrentFrame; }
        }
        [Browsable(false)]
        public int CurrentFrameLeft
        {
            get { return this.valueInfoLeft.CurrentFrame; }
        }
        [Browsable(false)]
        public int CurrentFrameRight
        {
            get { return this.valueInfoRight.CurrentFrame; }
        }
        /// <summary>
        /// 表示中のチャプタ情報を取得します。
        /// </summary>
        [Browsable(false)]
        public ChapterData CurrentChapterData
        {
            get { return this.valueInfo.CurrentChapterData; }
        }

        /// <summary>
        /// 表示中のチャプタに格納されている画像情報を取得します。
        /// </summary>
        [Browsable(false)]
        public DataLibrary.Pictures.Types.PictureData CurrentPictureData
        {
            get { return this.valueInfo.CurrentPictureData; }
        }
        [Browsable(false)]
        public DataLibrary.Pictures.Types.PictureData CurrentPictureDataLeft
        {
            get { return this.valueInfoLeft.CurrentPictureData; }
        }
        [Browsable(false)]
        public DataLibrary.Pictures.Types.PictureData CurrentPictureDataRight
        {
            get { return this.valueInfoRight.CurrentPictureData; }
        }

        /// <summary>
        /// プチプロテクトList情報を取得します。
        /// </summary>
        [Browsable(false)]
        public MoveProtectInfo ProtectInfo
        {
            get { return this.valueInfo.ProtectInfo; }
        }

        /// <summary>
        /// アドベンチャーデータ情報を取得します。
        /// </summary>
        [Browsable(false)]
        public AdvMoveProtectInfo AdvProtectInfo
        {
            get { return this.valueInfo.AdvProtectInfo; }
        }

        /// <summary>
        /// トリップの末尾になった時にゼロ時間地点へ戻るかどうかを設定します。
        /// </summary>
        [Browsable(false)]
        public bool IsNextTrip
        {
            // Write-only. The value becomes the last button's enabled state at once, because
            // UpdateConsoleButtons is called here.
            set { this.isNextTrip = value; UpdateConsoleButtons(); }
        }

        /// <summary>
        /// 先頭チャプタでゼロ時間地点以下になる箇所をもっている場合に、末尾チャプタへ飛ぶかどうかを設定します。
        /// </summary>
        [Browsable(false)]
        public bool IsPrevTrip
        {
            set { this.isPrevTrip = value; UpdateConsoleButtons(); }
        }

        /// <summary>
        /// 本来の映像サイズを取得します。
        /// </summary>
        [Browsable(false)]
        public Size OriginalSize
        {
            get { return this.playMovie.OriginalSize; }
        }

        /// <summary>
        /// フィルタ設定済みかどうかを取得します。
        /// </summary>
        [Browsable(false)]
        public bool IsFilter
        {
            get { return this.playMovie.IsFilter; }
        }

        /// <summary>
        /// コントロールに表示する、その他のボタンのツールチップ情報を設定します。
        /// </summary>
        [Browsable(false)]
        public ToolTip OtherTooltip
        {
            set
            {
                // The given tooltip receives a copy of every non-empty tooltip in this panel now,
                // and again whenever the first/last or volume tooltips change.
                this.otherTooltip = value;
                this.SetOtherToolTip(this);
            }
        }

        /// <summary>
        /// 再生コントロールが管理するQuickTimeが倍速再生状態にあるかを取得します。
        /// </summary>
        [Browsable(false)]
        public bool IsSettingRatePlay
        {
            get { return this.playMovie.IsSettingRatePlay; }
        }

        /// <summary>
        /// ガンマの値を取得、及び設定します。
        /// </summary>
        [Browsable(false)]
        public decimal Gamma
        {
            get { return this.trcGamma.Value; }
            set { this.trcGamma.Value = value; }
        }

        /// <summary>
        /// ボリュームの値を取得、及び設定します。
        /// </summary>
        [Browsable(false)]
        public decimal Volume
        {
            // While muted the bar sits at its minimum, so the saved level in wkVolume is read and
            // written instead, and unmuting restores it.
            get
            {
                if (!this.isMute)
                    return this.trcVolume.Value;
                else
                    return this.wkVolume;
            }
            set
            {
                if (!this.isMute)
                    this.trcVolume.Value = value;
                else
                    this.wkVolume = value;
            }
        }

        /// <summary>
        /// 消音状態かどうか
        /// </summary>
        [Browsable(false)]
        public bool IsMute
        {
            get { return this.isMute; }
            set
            {
                // Goes through the button so the icon, tooltip and bar change exactly as they do
                // for a user click; setting the current state again does nothing.
                if (this.isMute != value)
                    this.btnVolume.PerformClick();
            }
        }

        #endregion

        #region フィールド宣言

        /// <summary>
        /// True from an accepted left press on the thumb until the mouse is released; the position
        /// callbacks ignore the players while it is set.
        /// </summary>
        bool isMouseDown;
        CommonConst.PlayStatus tmpPlayStatus;
        /// <summary>
        /// Trackbar value at the last chapter change, used as the base for the one-shot resync
        /// thresholds.
        /// </summary>
        decimal indexChangedTime;

        decimal wkVolume;
        bool isMute;

        /// <summary>
        /// Last values written through IsNextTrip and IsPrevTrip; UpdateConsoleButtons copies them
        /// to the last and first buttons.
        /// </summary>
        bool isNextTrip;
        bool isPrevTrip;

        ToolTip otherTooltip;
        /// <summary>
        /// Held true across the SetTrackBarValue call in Stopfor22DALVADEXMoive and cleared after
        /// its own seeks.
        /// </summary>
        private bool isStop;

        #endregion

        /// <summary>
        /// 映像を再生します。
        /// </summary>
        public void Play()
        {
            // Does nothing until a SetContents overload has finished. Then all three players are
            // started, whether or not their video was found, unlike btnMoviePlay_Click.
            if (IsSetContentsComplete == true)
            {
                this.playMovie.Play();
                this.playMovieRear.Play();
                this.playMovieInVehicle.Play();
            }
        }

        /// <summary>
        /// 映像を一時停止します。
        /// </summary>
        public void Pause()
        {
            // Pauses all three players with no content or status check.
            this.playMovie.Pause();
            this.playMovieRear.Pause();
            this.playMovieInVehicle.Pause();
        }

        /// <summary>
        /// 映像を停止します。
        /// </summary>
        public void Stop()
        {

            // Same aligned-stop choice as the stop button, but without raising
            // ValuePlayFirstChanged and without first checking whether the players are already
            // stopped.
            if (DALVADEXModel.DALVADEX == VersionInfo.dalvadexModel && this.frmMain.IsFileSelected == false && this.CurrentPictureData != null && this.valueInfo.PlayType == CommonConst.PlayType.Movie)
            {
                this.Stopfor22DALVADEXMoive();
            }
            else
            {
                this.playMovie.Stop();
                this.playMovieRear.Stop();
                this.playMovieInVehicle.Stop();
            }
        }

        /// <summary>
        /// 現在のPlayMovieControlがズーム済み状態かどうかを返却します。
        /// </summary>
        public bool IsZoom()
        {
            // Zoom applies to the main player only; ChangeScale, ResetScale and ShowFullScreen
            // below also act on it alone.
            return this.playMovie.IsZoom();
        }

        /// <summary>
        /// ズーム率を変更します。
        /// </summary>
        public void ChangeScale(double scale)
        {
            this.playMovie.ChangeScale(scale);
        }

        /// <summary>
        /// ズーム率を元のサイズへ戻します。
        /// </summary>
        public void ResetScale()
        {
            this.playMovie.ResetScale();
        }

        /// <summary>
        /// 全画面表示を行います。
        /// 全画面中はキーロックや倍数再生といった機能が動きません。
        /// </summary>
        public void ShowFullScreen()
        {

            this.playMovie.ShowFullScreen();
        }

        /// <summary>
        /// コンテンツ情報を設定し、映像再生フォルダの設定を行います。
        /// </summary>
        public void SetContents(CardData cardData, List<ChapterData> list, int sumTimeSpan)
        {
            // Trip overload: it builds the side lists from the main chapter list, makes a model
            // per slot with offsets from first-chapter timestamps, and loads the players. cardData
            // is kept for the swap handlers and for GetCheckedRelate1/2, which search its
            // TripList.
            this.cardData = cardData;

            // Play is held off from here until the last step sets this back to true.
            this.IsSetContentsComplete = false;
            List<ChapterData> tripList = new List<ChapterData>();
            List<ChapterData> chapterList = new List<ChapterData>();
            List<ChapterData> chapterList2 = new List<ChapterData>();
            // A single chapter opened as a selected file keeps only the main list, and both side
            // lists stay empty.
            if (list.Count == 1 && this.frmMain.IsFileSelected)
            {
                tripList = list;
            }
            else if (list.Count > 0)
            {
                tripList = list;

                // Side lists are built only on the DALVADEX model. From the card they come from
                // the main chapters' file names; from a backup they come from the chapters'
                // related-file records.
                if (VersionInfo.dalvadexModel == DALVADEXModel.DALVADEX)
                {
                    var filePath = "";
                    var fileName = "";
                    DirectoryInfo DInfo;
                    DirectoryInfo DInfo2;
                    string relative;

                    // For each main chapter, _M in the file name becomes _S for chapterList (used
                    // for Rear) and _C for chapterList2 (used for InVehicle). GetFilePath's path
                    // under the parent of the chapter's folder is used if the file exists there;
                    // otherwise the same-folder path is used without checking it.
                    if (MainForm.IsCardSelected)
                    {
                        for (int j = 0; j < list.Count; j++)
                        {
                            filePath = tripList[j].PathMp4;
                            SportsDriveRecorder.Util.FileUtil.GetFileName(filePath, out filePath, out fileName);
                            fileName = fileName.Replace("_M", "_S");
                            DInfo = new DirectoryInfo(filePath);
                            DInfo2 = DInfo.Parent;
                            relative = DInfo2.FullName;
                            var tmpfilePath2 = SportsDriveRecorder.Util.FileUtil.GetFilePath(relative, fileName);

                            if (!File.Exists(tmpfilePath2))
                            {
                                fileName = Path.Combine(filePath, fileName);
                            }
                            else
                            {
                                fileName = tmpfilePath2;
                            }

                            // Every new side chapter takes its Parent from the first main chapter.
                            ChapterData chap = new ChapterData(tripList[0].Parent, fileName);
                            chapterList.Add(chap);

                            SportsDriveRecorder.Util.FileUtil.GetFileName(tripList[j].PathMp4, out filePath, out fileName);
                            fileName = fileName.Replace("_M", "_C");
                            var tmpfilePath = SportsDriveRecorder.Util.FileUtil.GetFilePath(relative, fileName);

                            if (!File.Exists(tmpfilePath))
                            {
                                fileName = Path.Combine(filePath, fileName);
                            }
                            else
                            {
                                fileName = tmpfilePath;
                            }

                            ChapterData chap2 = new ChapterData(tripList[0].Parent, fileName);
                            chapterList2.Add(chap2);
                        }
                    }
                    // From a backup, GetCheckedRelate1 and GetCheckedRelate2 give the S and C
                    // paths recorded for each main chapter. A candidate that does not exist under
                    // the parent folder is skipped while its list is still empty, and otherwise
                    // its listed path is used as is.
                    if (MainForm.IsBackupSelected)
                    {
                        IEnumerable<ChapterData> resultChap;
                        IEnumerable<ChapterData> resultChap2;
                        var resultList1 = new List<string>();
                        var resultList2 = new List<string>();
                        filePath = "";
                        fileName = "";

                        for (int i = 0; i < list.Count; i++)
                        {
                            filePath = tripList[i].PathMp4;

                            resultList1 = GetCheckedRelate1(filePath);
                            foreach (var elem in resultList1)
                            {
                                SportsDriveRecorder.Util.FileUtil.GetFileName(elem, out filePath, out fileName);
                                DInfo = new DirectoryInfo(filePath);
                                DInfo2 = DInfo.Parent;
                                relative = DInfo2.FullName;
                                var tmpfilePath2 = SportsDriveRecorder.Util.FileUtil.GetFilePath(relative, fileName);

                                if (!File.Exists(tmpfilePath2))
                                {
                                    if (chapterList.Count == 0)
                                    {
                                        continue;
                                    }

                                    fileName = elem;
                                }
                                else
                                {
                                    fileName = tmpfilePath2;
                                }

                                ChapterData chap = new ChapterData(tripList[0].Parent, fileName);
                                chapterList.Add(chap);
                            }

                            resultList2 = GetCheckedRelate2(tripList[i].PathMp4);
                            foreach (var elem in resultList2)
                            {
                                SportsDriveRecorder.Util.FileUtil.GetFileName(elem, out filePath, out fileName);
                                DInfo = new DirectoryInfo(filePath);
                                DInfo2 = DInfo.Parent;
                                relative = DInfo2.FullName;
                                var tmpfilePath = SportsDriveRecorder.Util.FileUtil.GetFilePath(relative, fileName);

                                if (!File.Exists(tmpfilePath))
                                {
                                    if (chapterList2.Count == 0)
                                    {
                                        continue;
                                    }

                                    fileName = elem;
                                }
                                else
                                {
                                    fileName = tmpfilePath;
                                }

                                ChapterData chap2 = new ChapterData(tripList[0].Parent, fileName);
                                chapterList2.Add(chap2);
                            }
                        }

                        // Duplicates, as TestEqualityComparer judges them, are removed from both
                        // side lists.
                        resultChap = chapterList.Distinct(new TestEqualityComparer());
                        resultChap2 = chapterList2.Distinct(new TestEqualityComparer());

                        chapterList = resultChap.ToList<ChapterData>();
                        chapterList2 = resultChap2.ToList<ChapterData>();
                    }
                }
            }
            // All trip offsets and the chart offset start at 0 on every load; only the side
            // calculations below change them.
            hoseiDeltaT = hoseiDeltaTLeft = hoseiDeltaTRight = lineChartHosei = 0;
            int tmpleftV = 0;
            int tmprightV = 0;
            int tmpV = 0;

            if (VersionInfo.dalvadexModel == DALVADEXModel.DALVADEX && this.frmMain.IsFileSelected == false)
            {
                // Working model on the main list, read only for the first chapter's RelatedFile1
                // and RelatedFile2 values. It needs at least one chapter in tripList on this path.
                PlayMovieValueInfo wkvalueinfo = new PlayMovieValueInfo(tripList);
                // With the front camera in no slot, its list is still placed in a side model below
                // so side-based lookups can follow it.
                if (LocateCamera(CameraScreen.Front) > 2)
                {
                    frontNone_flag = true;
                    tmpfrontNone_flag = false;
                }
                else
                {
                    frontNone_flag = false;
                }

                // Main model by camera: Front uses the trip list, Rear chapterList and InVehicle
                // chapterList2. A main slot of None keeps the previous valueInfo.
                if (this.WhoIsMainCamera == CameraScreen.Front)
                {
                    this.valueInfo = new PlayMovieValueInfo(tripList);
                }
                else if (this.WhoIsMainCamera == CameraScreen.Rear)
                {
                    this.valueInfo = new PlayMovieValueInfo(chapterList);
                }
                else if (this.WhoIsMainCamera == CameraScreen.InVehicle)
                {
                    this.valueInfo = new PlayMovieValueInfo(chapterList2);
                }

                // 左リア、右リアカメラを非表示した場合
                if (wkvalueinfo.ChapterDataList[0].RelatedFile1 == 255 && wkvalueinfo.ChapterDataList[0].RelatedFile2 == 255)
                {
                }
                else
                {
                    // なし案件かつ左リアかつ右リアなしの場合、sumTimeSpanは取得できず、左右リアカメラ描画時にずれるので除外
                    if (!(this.WhoIsMainCamera == CameraScreen.InVehicle && wkvalueinfo.ChapterDataList[0].RelatedFile2 == 255))
                    {
                        // On a swap, the carried position is shifted by the gap between the
                        // previous main's first timestamp and the new main's. Example: first
                        // stamps 12000 and 10000 turn sumTimeSpan 10000 into 12000. sumTimeSpan
                        // itself changes, so the side values below use the shifted time.
                        if (valueInfoShared.ChapterDataList.Count == 0) { }
                        else if (valueInfo.ChapterDataList.Count == 0) { }
                        else if (IsChangeToMainClick)
                        {
                            tmpV = (int)(valueInfoShared.ChapterDataList[0].TimeStamp - valueInfo.ChapterDataList[0].TimeStamp);
                            sumTimeSpan += tmpV;

                            valueInfo.CurrentValue = sumTimeSpan;
                        }
                    }
                }

                // From here valueInfoShared refers to the new main model.
                valueInfoShared = valueInfo;

                // Left model by camera, using the same mapping as main. With the front camera in
                // no slot, an empty left slot takes the trip list and tmpfrontLeft is set to true.
                if (this.WhoIsLeftCamera == CameraScreen.Front)
                {
                    this.valueInfoLeft = new PlayMovieValueInfo(tripList);
                }
                else if (this.WhoIsLeftCamera == CameraScreen.Rear)
                {
                    this.valueInfoLeft = new PlayMovieValueInfo(chapterList);
                }
                else if (this.WhoIsLeftCamera == CameraScreen.InVehicle)
                {
                    this.valueInfoLeft = new PlayMovieValueInfo(chapterList2);
                }
                else if (this.WhoIsLeftCamera == CameraScreen.None && frontNone_flag == true)
                {
                    this.valueInfoLeft = new PlayMovieValueInfo(tripList);
                    tmpfrontNone_flag = true;
                    tmpfrontLeft = true;
                }

                // 左リア、右リアカメラを非表示した場合
                if (wkvalueinfo.ChapterDataList[0].RelatedFile1 == 255 && wkvalueinfo.ChapterDataList[0].RelatedFile2 == 255)
                {
                }
                else
                {
                    // なし案件かつ左リアかつ右リアなしの場合、sumTimeSpanは取得できず、左右リアカメラ描画時にずれるので除外
                    if (!(this.WhoIsLeftCamera == CameraScreen.InVehicle && wkvalueinfo.ChapterDataList[0].RelatedFile2 == 255))
                    {
                        if (valueInfo.ChapterDataList.Count == 0) { }
                        else if (valueInfoLeft.ChapterDataList.Count == 0) { }
                        else
                        {
                            // On a swap the left gap is measured from the previous main's first
                            // timestamp and always applied; otherwise it is measured from the new
                            // main's, and CurrentValue and StartValue shift only when the gap is
                            // positive. Either way hoseiDeltaTLeft takes the gap. Example: stamps
                            // 10000 and 8000 with sumTimeSpan 5000 give gap 2000 and left
                            // CurrentValue 7000.
                            if (IsChangeToMainClick)
                            {
                                tmpleftV = (int)(valueInfoShared.ChapterDataList[0].TimeStamp - valueInfoLeft.ChapterDataList[0].TimeStamp);
                                valueInfoLeft.CurrentValue = sumTimeSpan + tmpleftV;

                                valueInfoLeft.StartValue = valueInfoLeft.StartValue + tmpleftV;
                            }
                            else
                            {
                                tmpleftV = (int)(valueInfo.ChapterDataList[0].TimeStamp - valueInfoLeft.ChapterDataList[0].TimeStamp);
                                if (tmpleftV > 0)
                                {
                                    valueInfoLeft.CurrentValue = sumTimeSpan + tmpleftV;

                                    valueInfoLeft.StartValue = valueInfoLeft.StartValue + tmpleftV;
                                }
                            }
                            // lineChartHosei follows the side that shows the front camera, either
                            // assigned there or placed there as the front list.
                            if (this.WhoIsLeftCamera == CameraScreen.Front || (frontNone_flag == true && this.WhoIsLeftCamera == CameraScreen.None))
                            {
                                lineChartHosei = tmpleftV;
                            }
                            hoseiDeltaTLeft = tmpleftV;
                        }
                    }
                }

                // valueInfoLeftShared now refers to the new left model.
                valueInfoLeftShared = valueInfoLeft;

                // Right model. The front-list fallback applies only if the left side has not
                // already taken it, that is, while tmpfrontNone_flag is still false.
                if (this.WhoIsRightCamera == CameraScreen.Front)
                {
                    this.valueInfoRight = new PlayMovieValueInfo(tripList);
                }
                else if (this.WhoIsRightCamera == CameraScreen.Rear)
                {
                    this.valueInfoRight = new PlayMovieValueInfo(chapterList);
                }
                else if (this.WhoIsRightCamera == CameraScreen.InVehicle)
                {
                    this.valueInfoRight = new PlayMovieValueInfo(chapterList2);
                }
                else if (this.WhoIsRightCamera == CameraScreen.None && frontNone_flag == true && tmpfrontNone_flag == false)
                {
                    this.valueInfoRight = new PlayMovieValueInfo(tripList);
                    tmpfrontNone_flag = true;
                    tmpfrontLeft = false;
                }

                // 左リア、右リアカメラを非表示した場合
                if (wkvalueinfo.ChapterDataList[0].RelatedFile1 == 255 && wkvalueinfo.ChapterDataList[0].RelatedFile2 == 255)
                {
                }
                else
                {
                    // なし案件かつ左リアかつ右リアなしの場合、sumTimeSpanは取得できず、左右リアカメラ描画時にずれるので除外
                    if (!(this.WhoIsRightCamera == CameraScreen.InVehicle && wkvalueinfo.ChapterDataList[0].RelatedFile2 == 255))
                    {
                        if (valueInfo.ChapterDataList.Count == 0) { }
                        else if (valueInfoRight.ChapterDataList.Count == 0) { }
                        else
                        {
                            // Same offset rules as the left side, producing hoseiDeltaTRight and,
                            // when this side holds the front camera, lineChartHosei.
                            if (IsChangeToMainClick)
                            {
                                tmprightV = (int)(valueInfoShared.ChapterDataList[0].TimeStamp - valueInfoRight.ChapterDataList[0].TimeStamp);
                                valueInfoRight.CurrentValue = sumTimeSpan + tmprightV;

                                valueInfoRight.StartValue = valueInfoRight.StartValue + tmprightV;
                            }
                            else
                            {
                                tmprightV = (int)(valueInfo.ChapterDataList[0].TimeStamp - valueInfoRight.ChapterDataList[0].TimeStamp);
                                if (tmprightV > 0)
                                {
                                    valueInfoRight.CurrentValue = sumTimeSpan + tmprightV;

                                    valueInfoRight.StartValue = valueInfoRight.StartValue + tmprightV;
                                }

                            }
                            if (this.WhoIsRightCamera == CameraScreen.Front || (frontNone_flag == true && this.WhoIsRightCamera == CameraScreen.None))
                            {
                                lineChartHosei = tmprightV;
                            }
                            hoseiDeltaTRight = tmprightV;
                        }
                    }
                }

                valueInfoRightShared = valueInfoRight;

            }
            else
            {
                // Off the DALVADEX path only the main model is rebuilt. The side models keep
                // whatever they held, while the offsets stay at the 0 set above.
                this.valueInfo = new PlayMovieValueInfo(tripList);
            }
            // The trackbar's range and chapters always follow the main model.
            this.trcPlayMovie.SetContents(this.valueInfo);

            // A main slot set to None leaves the main player with its previous content.
            if (this.WhoIsMainCamera != CameraScreen.None)
            {
                this.playMovie.SetContents(this.valueInfo);
            }

            if (VersionInfo.dalvadexModel == DALVADEXModel.DALVADEX && this.frmMain.IsFileSelected == false)
            {
                if (this.WhoIsLeftCamera != CameraScreen.None)
                {
                    // A side whose start lies after the load position is flagged as short.
                    // Example: sumTimeSpan 1000 and tmpleftV -3000 give -2000, so leftIsShortTrip
                    // becomes true.
                    if ((sumTimeSpan + tmpleftV) < 0)
                    {
                        leftIsShortTrip = true;
                    }
                    else
                        leftIsShortTrip = false;

                    this.playMovieRear.SetContents(this.valueInfoLeft);
                }

                if (this.WhoIsRightCamera != CameraScreen.None)
                {
                    if ((sumTimeSpan + tmprightV) < 0)
                    {
                        rightIsShortTrip = true;
                    }
                    else
                        rightIsShortTrip = false;

                    this.playMovieInVehicle.SetContents(this.valueInfoRight);
                }
                // The swap marker is cleared before the black-screen fallback, which may start
                // another swap and come back into this method.
                IsChangeToMainClick = false;
                // If the main player reports a black screen, main swaps with the right slot when
                // that player has a picture and a camera, otherwise with the left. Each swap
                // reloads through SetContents. With no usable view, front-only camera settings are
                // saved, the main form closes, and the method returns with IsSetContentsComplete
                // still false.
                if (playMovie.IsBlackScreen == true)
                {
                    if (playMovieInVehicle.IsBlackScreen == false
                        && this.WhoIsRightCamera != CameraScreen.None)
                    {
                        playMovieInVehicle_btnChangeToMainClick(this, System.EventArgs.Empty);

                    }
                    else if (playMovieRear.IsBlackScreen == false
                            && this.WhoIsLeftCamera != CameraScreen.None)
                    {
                        playMovieRear_btnChangeToMainClick(this, System.EventArgs.Empty);

                    }
                    else
                    {
                        isScreenSettingError = true;
                        MessageBox.Show(this,
                                            "表示中のカメラ映像が見つかりません。アプリを終了します。" + "\n" +
                                            "再生画面設定で、もう一度選択してください。",
                                            Resources.MessageBoxInformation,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information,
                                            MessageBoxDefaultButton.Button1);
                        SportsDriveRecorder.Properties.Settings.Default.frontCamera = true;
                        SportsDriveRecorder.Properties.Settings.Default.rearCamera = false;
                        SportsDriveRecorder.Properties.Settings.Default.invehicleCamera = false;
                        SportsDriveRecorder.Properties.Settings.Default.Save();
                        this.MainForm.Close();

                        return;
                    }
                }
                // Shows or hides each camera's slot from the dialog or the main form's checks,
                // then ends the playback-screen state.
                CameraScreenDisplay();
            }

            // Volume, the difference label and the buttons are refreshed for the new content
            // before the players are linked back to this panel.
            this.AjustmentSound();
            this.UpdateDiffSecLabel();
            this.UpdateConsoleButtons();

            // PlayMovCtrl, PlayMovCtrlR and PlayMovCtrlIV, and each player's PlayMovPnl, are
            // pointed at this panel's controls after every load.
            playMovCtrl = playMovie;

            playMovCtrlR = playMovieRear;
            playMovCtrlIV = playMovieInVehicle;

            playMovCtrl.PlayMovPnl = this;
            playMovCtrlR.PlayMovPnl = this;
            playMovCtrlIV.PlayMovPnl = this;
            IsSetContentsComplete = true;

            if (VersionInfo.dalvadexModel == DALVADEXModel.DALVADEX && this.frmMain.IsFileSelected == false)
            {
                // On the DALVADEX path the status saved at the last swap is reapplied at each
                // model's CurrentValue.
                RestorePlaySts();
            }
        }

        private void RestorePlaySts()
        {
            // NotReady is treated as Play, so all three players start at their CurrentValue. Any
            // other status value skips the seeks and only repaints.
            switch (TmpPlaySts)
            {
                case CommonConst.PlayStatus.NotReady:
                case CommonConst.PlayStatus.Play:
                    playMovie.SelectPlay(CommonConst.PlayStatus.Play, valueInfo.CurrentValue);
                    playMovieRear.SelectPlay(CommonConst.PlayStatus.Play, valueInfoLeft.CurrentValue);
                    playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Play, valueInfoRight.CurrentValue);
                    break;

                case CommonConst.PlayStatus.Pause:
                    playMovie.SelectPlay(CommonConst.PlayStatus.Pause, valueInfo.CurrentValue);
                    playMovieRear.SelectPlay(CommonConst.PlayStatus.Pause, valueInfoLeft.CurrentValue);
                    playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Pause, valueInfoRight.CurrentValue);
                    break;

                case CommonConst.PlayStatus.Stop:
                    playMovie.SelectPlay(CommonConst.PlayStatus.Stop, valueInfo.CurrentValue);
                    playMovieRear.SelectPlay(CommonConst.PlayStatus.Stop, valueInfoLeft.CurrentValue);
                    playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Stop, valueInfoRight.CurrentValue);
                    break;
            }
            RefreshPlayMovieControls();
        }

        public void RefreshPlayMovieControls()
        {
            // Nothing is repainted when the model is None or a file is selected; otherwise each
            // visible player is refreshed.
            if (VersionInfo.dalvadexModel == DALVADEXModel.None || this.frmMain.IsFileSelected == true)
            {
                ;
            }
            else
            {
                for (int i = 0; i <= 2; i++)
                {
                    if (this.playMovieArr(i).Visible)
                    {
                        this.playMovieArr(i).Refresh();
                    }
                }
            }
        }

        private void CameraScreenDisplay()
        {
            // Without the dialog, the main form's camera checks decide what is visible; with the
            // dialog, its checkboxes decide. Every camera goes through ShowScreen or CloseScreen,
            // and both of these skip cameras that are in no slot.
            if (this.playbackscrn == null)
            {
                if (this.frmMain.IsFrontCameraChecked == false)
                {
                    CloseScreen(CameraScreen.Front);
                }
                else
                {
                    ShowScreen(CameraScreen.Front);
                }

                if (this.frmMain.IsRearCameraChecked == false)
                {
                    CloseScreen(CameraScreen.Rear);
                }
                else
                {
                    ShowScreen(CameraScreen.Rear);
                }

                if (this.frmMain.IsInvehicleCameraChecked == false)
                {
                    CloseScreen(CameraScreen.InVehicle);
                }
                else
                {
                    ShowScreen(CameraScreen.InVehicle);
                }
            }
            else
            {
                if (this.playbackscrn.FrontCamera == true)
                {
                    ShowScreen(CameraScreen.Front);
                }
                else
                {
                    CloseScreen(CameraScreen.Front);
                }

                if (this.playbackscrn.RearCamera == true)
                {
                    ShowScreen(CameraScreen.Rear);
                }
                else
                {
                    CloseScreen(CameraScreen.Rear);
                }

                if (this.playbackscrn.InvehicleCamera == true)
                {
                    ShowScreen(CameraScreen.InVehicle);
                }
                else
                {
                    CloseScreen(CameraScreen.InVehicle);
                }
            }

            SetPlaybackScreen(false);
        }

        public int ShowScreen(CameraScreen cam)
        {
            // Returns the camera's slot, or 3 without touching any control. A slot that is shown
            // also has its title reset to the camera's title.
            int index = LocateCamera(cam);
            if (index > 2)
            {
                return index;
            }
            this.playMovieArr(index).Visible = true;

            this.playMovieArr(index).LblCameraType = GetCameraTitle(cam);
            return index;
        }
        public int LocateCamera(CameraScreen cam)
        {
            // Slots are checked in the order main, left, right. A camera in two slots reports the
            // first, and for None the first slot set to None is returned.
            int sCamIndex = 0;

            if (this.WhoIsMainCamera == cam)
            {
                sCamIndex = 0;
            }
            else if (this.WhoIsLeftCamera == cam)
            {
                sCamIndex = 1;
            }
            else if (this.WhoIsRightCamera == cam)
            {
                sCamIndex = 2;
            }
            else
            {
                sCamIndex = 3;
            }
            return sCamIndex;
        }

        private void CloseScreen(CameraScreen cam)
        {
            // Side cameras have their content cleared before the slot is hidden; the front
            // camera's player is only hidden, so its content stays loaded.
            int index = LocateCamera(cam);
            if (index <= 2)
            {
                if (cam != CameraScreen.Front)
                {
                    this.playMovieArr(index).ClearContents(true);
                }

                this.playMovieArr(index).Visible = false;
            }
        }

        /// <summary>
        /// イベント映像のコンテンツ情報を設定し、映像再生フォルダの設定を行います。
        /// </summary>
        public void SetContents(CardData cardData, MoveProtectInfo info, int sumTimeSpan)
        {
            // MoveProtectInfo overload for event and parking recordings. The offsets here are
            // MinValue gaps that are subtracted when seeking, in place of the trip timestamp gaps
            // that are added.
            this.IsSetContentsComplete = false;
            this.cardData = cardData;

            if (VersionInfo.dalvadexModel == DALVADEXModel.DALVADEX)
            {
                if (LocateCamera(CameraScreen.Front) > 2)
                {
                    frontNone_flag = true;
                    tmpfrontNone_flag = false;
                }
                else
                {
                    frontNone_flag = false;
                }

                MoveProtectInfo tmpMPI1 = null;
                MoveProtectInfo tmpMPI2 = null;
                MoveProtectInfo tmpMPI3 = null;
                // A surveillance entry is found by file name in ParkingRecListFront, and its index
                // f picks the rear and in-vehicle entries at the same position and becomes the
                // main form's SurveillanceIndex. Other events are matched by DateTime in
                // MoveProtectList, and f is stored as EventIndex.
                if (info.Detect == MoveProtectInfo.DetectStatus.SURV)
                {
                    tmpMPI1 = info;
                    int f = 0;

                    for (int i = 0; i <= this.cardData.ParkingRecListFront.Count; i++)
                    {
                        if (info.FileName == this.cardData.ParkingRecListFront[i].FileName)
                        {
                            f = i;
                            break;
                        }
                    }

                    tmpMPI2 = this.cardData.ParkingRecListRear[f];
                    tmpMPI3 = this.cardData.ParkingRecListInvehicle[f];

                    frmMain.SurveillanceIndex = f;
                }
                else
                {
                    tmpMPI1 = info;
                    int f = 0;

                    for (int i = 0; i <= this.cardData.MoveProtectList.Count; i++)
                    {
                        if (info.DateTime == this.cardData.MoveProtectList[i].DateTime)
                        {
                            f = i;
                            break;
                        }
                    }

                    tmpMPI2 = this.cardData.MoveProtectListRear[f];
                    tmpMPI3 = this.cardData.MoveProtectListInvehicle[f];

                    frmMain.EventIndex = f;
                }

                // Event offsets and the chart offset restart at 0 for each load.
                hoseiDeltaTEvent = hoseiDeltaTLeftEvent = hoseiDeltaTRighEvent = lineChartHosei = 0;
                if (this.WhoIsMainCamera == CameraScreen.Front)
                {
                    this.valueInfo = new PlayMovieValueInfo(this.cardData, tmpMPI1);
                }
                else if (this.WhoIsMainCamera == CameraScreen.Rear)
                {
                    this.valueInfo = new PlayMovieValueInfo(this.cardData, tmpMPI2);
                }
                else if (this.WhoIsMainCamera == CameraScreen.InVehicle)
                {
                    this.valueInfo = new PlayMovieValueInfo(this.cardData, tmpMPI3);
                }

                int Diff = 0;
                int Diff2 = 0;
                // On a swap, the new main's current value is the carried position less the gap
                // between the previous and new MinValue. Example: previous MinValue 5000, new 4000
                // and sumTimeSpan 9000 give Diff 1000 and CurrentValue 8000.
                if (IsChangeToMainClick)
                {
                    Diff = (int)(valueInfoShared.MinValue - valueInfo.MinValue);
                    Diff2 = sumTimeSpan - Diff;
                    valueInfo.CurrentValue = Diff2;
                }
                valueInfoShared = valueInfo;

                if (this.WhoIsLeftCamera == CameraScreen.Front)
                {
                    this.valueInfoLeft = new PlayMovieValueInfo(this.cardData, tmpMPI1);
                }
                else if (this.WhoIsLeftCamera == CameraScreen.Rear)
                {
                    this.valueInfoLeft = new PlayMovieValueInfo(this.cardData, tmpMPI2);
                }
                else if (this.WhoIsLeftCamera == CameraScreen.InVehicle)
                {
                    this.valueInfoLeft = new PlayMovieValueInfo(this.cardData, tmpMPI3);
                }
                else if (this.WhoIsLeftCamera == CameraScreen.None && frontNone_flag == true)
                {
                    this.valueInfoLeft = new PlayMovieValueInfo(this.cardData, tmpMPI1);
                    tmpfrontNone_flag = true;
                    tmpfrontLeft = true;
                }

                // leftDiff is the MinValue gap from main to left, and the left current value is
                // the main position (Diff2 on a swap, sumTimeSpan otherwise) less that gap.
                // Example: main 5000, left 4000, sumTimeSpan 9000 give leftDiff 1000, left
                // CurrentValue 8000, and later seeks to Value - 1000.
                int leftDiff = 0;
                if (IsChangeToMainClick)
                {
                    leftDiff = (int)(valueInfo.MinValue - valueInfoLeft.MinValue);
                    int leftDiff2 = Diff2 - leftDiff;
                    valueInfoLeft.CurrentValue = leftDiff2;
                }
                else
                {
                    leftDiff = (int)(valueInfo.MinValue - valueInfoLeft.MinValue);
                    int leftDiff2 = sumTimeSpan - leftDiff;
                    valueInfoLeft.CurrentValue = leftDiff2;
                }

                // The chart offset takes the left gap only when the left slot is assigned the
                // front camera.
                if (this.WhoIsLeftCamera == CameraScreen.Front)
                {
                    lineChartHosei = leftDiff;
                }
                hoseiDeltaTLeftEvent = leftDiff;

                valueInfoLeftShared = valueInfoLeft;

                if (this.WhoIsRightCamera == CameraScreen.Front)
                {
                    this.valueInfoRight = new PlayMovieValueInfo(this.cardData, tmpMPI1);
                }
                else if (this.WhoIsRightCamera == CameraScreen.Rear)
                {
                    this.valueInfoRight = new PlayMovieValueInfo(this.cardData, tmpMPI2);
                }
                else if (this.WhoIsRightCamera == CameraScreen.InVehicle)
                {
                    this.valueInfoRight = new PlayMovieValueInfo(this.cardData, tmpMPI3);
                }
                else if (this.WhoIsRightCamera == CameraScreen.None && frontNone_flag == true && tmpfrontNone_flag == false)
                {
                    this.valueInfoRight = new PlayMovieValueInfo(this.cardData, tmpMPI1);
                    tmpfrontNone_flag = true;
                    tmpfrontLeft = false;
                }

                // Same calculation for the right side, giving hoseiDeltaTRighEvent and, when the
                // right slot holds the front camera, lineChartHosei.
                int rightDiff = 0;
                if (IsChangeToMainClick)
                {
                    rightDiff = (int)(valueInfo.MinValue - valueInfoRight.MinValue);
                    int rightDiff2 = Diff2 - rightDiff;
                    valueInfoRight.CurrentValue = rightDiff2;
                }
                else
                {
                    rightDiff = (int)(valueInfo.MinValue - valueInfoRight.MinValue);
                    int rightDiff2 = sumTimeSpan - rightDiff;
                    valueInfoRight.CurrentValue = rightDiff2;
                }

                if (this.WhoIsRightCamera == CameraScreen.Front)
                {
                    lineChartHosei = rightDiff;
                }
                hoseiDeltaTRighEvent = rightDiff;

                valueInfoRightShared = valueInfoRight;
                // The swap marker is cleared before the players load, so a black-screen swap below
                // starts fresh.
                IsChangeToMainClick = false;
            }
            else
            {
                // Other models build only the main model from info, and the side players are not
                // loaded.
                this.valueInfo = new PlayMovieValueInfo(this.cardData, info);
            }

            // The main player loads here even when the main slot is None, unlike the trip
            // overload.
            this.playMovie.SetContents(this.valueInfo);

            if (VersionInfo.dalvadexModel == DALVADEXModel.DALVADEX)
            {
                // 表示カメラの誤表示解消用
                #region カメラ表示判定

                PlayMovieLeft.SetContents(valueInfoLeft);
                // Both side players load their models before the black-screen check, which uses
                // the same fallback as the trip overload.
                PlayMovieRight.SetContents(valueInfoRight);

                if (playMovie.IsBlackScreen == true)
                {
                    if (playMovieInVehicle.IsBlackScreen == false
                        && this.WhoIsRightCamera != CameraScreen.None)
                    {
                        playMovieInVehicle_btnChangeToMainClick(this, System.EventArgs.Empty);
                    }
                    else if (playMovieRear.IsBlackScreen == false
                            && this.WhoIsLeftCamera != CameraScreen.None)
                    {
                        playMovieRear_btnChangeToMainClick(this, System.EventArgs.Empty);

                    }
                    else
                    {
                        isScreenSettingError = true;
                        MessageBox.Show(this,
                                            "表示中のカメラ映像が見つかりません。アプリを終了します。" + "\n" +
                                            "再生画面設定で、もう一度選択してください。",
                                            Resources.MessageBoxInformation,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information,
                                            MessageBoxDefaultButton.Button1);
                        SportsDriveRecorder.Properties.Settings.Default.frontCamera = true;
                        SportsDriveRecorder.Properties.Settings.Default.rearCamera = false;
                        SportsDriveRecorder.Properties.Settings.Default.invehicleCamera = false;
                        SportsDriveRecorder.Properties.Settings.Default.Save();

                        this.MainForm.Close();

                        return;
                    }
                }
                CameraScreenDisplay();
                #endregion
            }
            // Here the trackbar is set after the players, always from the main model.
            this.trcPlayMovie.SetContents(this.valueInfo);
            AjustmentSound();
            this.UpdateDiffSecLabel();
            this.UpdateConsoleButtons();

            playMovCtrl = playMovie;
            playMovCtrl.PlayMovPnl = this;

            // Side players are linked back to the panel only on the DALVADEX model.
            if (VersionInfo.dalvadexModel == DALVADEXModel.DALVADEX)
            {
                playMovCtrlR = playMovieRear;
                playMovCtrlIV = playMovieInVehicle;
                playMovCtrlR.PlayMovPnl = this;
                playMovCtrlIV.PlayMovPnl = this;

            }


            IsSetContentsComplete = true;

            if (VersionInfo.dalvadexModel == DALVADEXModel.DALVADEX && this.frmMain.IsFileSelected == false)
            {
                RestorePlaySts();
            }

        }

        /// <summary>
        /// 疑似GセンサーイベントMP4ファイルのコンテンツ情報を設定し、映像再生フォルダの設定を行います。
        /// </summary>
        public void SetContents(CardData cardData, AdvMoveProtectInfo info, int sumTimeSpan)
        {
            // AdvMoveProtectInfo overload: only the main model is built, starting at sumTimeSpan.
            // It changes neither IsSetContentsComplete nor the side models or offsets.
            this.cardData = cardData;
            this.valueInfo = new PlayMovieValueInfo(cardData, info);
            this.valueInfo.CurrentValue = sumTimeSpan;


            this.playMovie.SetContents(this.valueInfo);
            this.trcPlayMovie.SetContents(this.valueInfo);

            this.UpdateDiffSecLabel();

            this.UpdateConsoleButtons();
        }

        /// <summary>
        /// コンテンツ情報をクリアします。
        /// </summary>
        public void ClearContents()
        {
            // Clears with isLoadVisible set to true.
            this.ClearContents(true);
        }
        /// <summary>
        /// コンテンツ情報をクリアします。
        /// </summary>
        public void ClearContents(bool isLoadVisible)
        {
            // Drops the card and replaces the main model with an empty one; the side models and
            // offsets are left as they were. Setting SelectFrame to false also clears the main
            // player's IsRec.
            this.cardData = null;
            this.valueInfo = new PlayMovieValueInfo();

            this.playMovie.ClearContents(isLoadVisible);
            this.playMovieRear.ClearContents(isLoadVisible);
            this.playMovieInVehicle.ClearContents(isLoadVisible);

            this.SelectFrame = false;
            this.trcPlayMovie.SetContents(this.valueInfo);

            this.UpdateDiffSecLabel();
            this.UpdateConsoleButtons();
        }

        /// <summary>
        /// HACでファイル選択以外の時の停止
        /// </summary>
        private void Stopfor22DALVADEXMoive()
        {
            try
            {

                int chapIndex = 0;
                int MediaPos = 0;
                // Aligned stop for movie trips on the DALVADEX path. The trackbar goes to the
                // front camera's current chapter with position 0, then each player is paused at a
                // matching point. maxChapIndex starts from the main list's last index.
                int maxChapIndex = this.ChapterDataList.Count - 1;
                int hokan = 0;
                int hokan2 = 0;
                int tmpIndex = this.valueInfo.CurrentIndex;
                System.Console.WriteLine(" this.valueInfo.CurrentIndex：" + this.valueInfo.CurrentIndex);

                int camIndex = this.LocateCamera(CameraScreen.Front);


                // When the front camera is in a side slot, or was placed there while in no slot,
                // the chapter found at Value plus that side's offset is used, and the last index
                // comes from that side's list.
                if (this.WhoIsLeftCamera == CameraScreen.Front)
                {
                    PictureDataUtil.GetPictureIndex(this.ChapterDataListLeft, this.Value + this.HoseiDeltaTLeft, out hokan, out hokan2);
                    tmpIndex = hokan;
                    maxChapIndex = this.ChapterDataListLeft.Count - 1;
                }
                else if (this.WhoIsRightCamera == CameraScreen.Front)
                {
                    PictureDataUtil.GetPictureIndex(this.ChapterDataListRight, this.Value + this.HoseiDeltaTRight, out hokan, out hokan2);
                    tmpIndex = hokan;
                    maxChapIndex = this.ChapterDataListRight.Count - 1;
                }
                else if (camIndex > 2)
                {
                    if (tmpfrontLeft == true)
                    {
                        PictureDataUtil.GetPictureIndex(this.ChapterDataListLeft, this.Value + this.HoseiDeltaTLeft, out hokan, out hokan2);
                        tmpIndex = hokan;
                        maxChapIndex = this.ChapterDataListLeft.Count - 1;
                    }
                    else
                    {
                        PictureDataUtil.GetPictureIndex(this.ChapterDataListRight, this.Value + this.HoseiDeltaTRight, out hokan, out hokan2);
                        tmpIndex = hokan;
                        maxChapIndex = this.ChapterDataListRight.Count - 1;
                    }
                }
                chapIndex = tmpIndex;
                System.Console.WriteLine("CurrentIndex：" + chapIndex);

                // isStop makes the trackbar change below reseek all three players with offsets in
                // trcPlayMovie_ValueChanged, unless the caller already holds isProcessing, as the
                // drag handler does.
                this.isStop = true;

                this.trcPlayMovie.SetTrackBarValue(chapIndex, MediaPos);
                System.Console.WriteLine("進捗バーの位置設定：" + Value);

                #region STOP

                int tmpV = 0;
                int tmpV2 = 0;

                // After the trackbar move, Value is refined with the chapter-button rules: the
                // timestamp gap less 36 when the chapter files exist and this is not the last
                // chapter, otherwise MaxValue minus the front chapter's FrameTimeSpan plus 36.
                // Each write to Value sets the trackbar again.
                if (this.ChapterDataListLeft.Count == 0 && this.ChapterDataListRight.Count == 0)
                {
                    // With no side lists all three players are simply stopped.
                    this.playMovie.Stop();
                    this.playMovieRear.Stop();
                    this.playMovieInVehicle.Stop();
                }
                else if (this.ChapterDataListLeft.Count != 0 && this.ChapterDataListRight.Count != 0)
                {
                    if (chapIndex < maxChapIndex)
                    {
                        if (System.IO.File.Exists(this.ChapterDataList[chapIndex].PathMp4) &&
                            System.IO.File.Exists(this.ChapterDataListLeft[chapIndex].PathMp4) &&
                                System.IO.File.Exists(this.ChapterDataListRight[chapIndex].PathMp4))
                        {
                            tmpV = (int)(ChapterDataList[chapIndex].TimeStamp - ChapterDataListLeft[chapIndex].TimeStamp);
                            tmpV2 = (int)(ChapterDataList[chapIndex].TimeStamp - ChapterDataListRight[chapIndex].TimeStamp);
                            if (this.WhoIsLeftCamera == CameraScreen.Front)
                            {
                                Value = Value - (tmpV - 36);
                            }
                            else if (this.WhoIsRightCamera == CameraScreen.Front)
                            {
                                Value = Value - (tmpV2 - 36);
                            }
                            else if (camIndex > 2)
                            {
                                if (tmpfrontLeft == true)
                                {
                                    Value = Value - (tmpV - 36);
                                }
                                else
                                {
                                    Value = Value - (tmpV2 - 36);
                                }
                            }
                            this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaT);
                            this.playMovieRear.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTLeft);
                            this.playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTRight);
                        }
                        else
                        {
                            int tmpfts = 0;
                            if (this.WhoIsLeftCamera == CameraScreen.Front)
                            {
                                tmpfts = ChapterDataListLeft[chapIndex].FrameTimeSpan;
                                this.Value = MaxValue - tmpfts + 36;
                            }
                            else if (this.WhoIsRightCamera == CameraScreen.Front)
                            {
                                tmpfts = ChapterDataListRight[chapIndex].FrameTimeSpan;
                                this.Value = MaxValue - tmpfts + 36;
                            }
                            else if (camIndex > 2)
                            {
                                if (tmpfrontLeft == true)
                                {
                                    tmpfts = ChapterDataListLeft[chapIndex].FrameTimeSpan;
                                    this.Value = MaxValue - tmpfts + 36;
                                }
                                else
                                {
                                    tmpfts = ChapterDataListRight[chapIndex].FrameTimeSpan;
                                    this.Value = MaxValue - tmpfts + 36;
                                }
                            }

                            this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaT);
                            this.playMovieRear.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTLeft);
                            this.playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTRight);
                        }
                    }
                    else
                    {
                        int tmpfts = 0;
                        if (this.WhoIsLeftCamera == CameraScreen.Front)
                        {
                            tmpfts = ChapterDataListLeft[chapIndex].FrameTimeSpan;
                            Value = MaxValue - tmpfts + 36;
                        }
                        else if (this.WhoIsRightCamera == CameraScreen.Front)
                        {
                            tmpfts = ChapterDataListRight[chapIndex].FrameTimeSpan;
                            Value = MaxValue - tmpfts + 36;
                        }
                        else if (camIndex > 2)
                        {
                            if (tmpfrontLeft == true)
                            {
                                tmpfts = ChapterDataListLeft[chapIndex].FrameTimeSpan;
                                Value = MaxValue - tmpfts + 36;
                            }
                            else
                            {
                                tmpfts = ChapterDataListRight[chapIndex].FrameTimeSpan;
                                Value = MaxValue - tmpfts + 36;
                            }
                        }
                        this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaT);
                        this.playMovieRear.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTLeft);
                        this.playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTRight);
                    }
                }
                else if (this.ChapterDataListLeft.Count == 0)
                {
                    if (chapIndex < maxChapIndex)
                    {
                        if (System.IO.File.Exists(this.ChapterDataList[chapIndex].PathMp4) &&
                            System.IO.File.Exists(this.ChapterDataListRight[chapIndex].PathMp4))
                        {
                            tmpV2 = (int)(ChapterDataList[chapIndex].TimeStamp - ChapterDataListRight[chapIndex].TimeStamp);
                            Value = Value - (tmpV2 - 36);
                            this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaT);
                            this.playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTRight);
                        }
                        else
                        {
                            int tmpfts = 0;
                            tmpfts = ChapterDataListRight[chapIndex].FrameTimeSpan;
                            Value = MaxValue - tmpfts + 36;
                            this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaT);
                            this.playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTRight);
                        }
                    }
                    else
                    {
                        int tmpfts = 0;
                        tmpfts = ChapterDataListRight[chapIndex].FrameTimeSpan;
                        Value = MaxValue - tmpfts + 36;
                        this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaT);
                        this.playMovieInVehicle.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTRight);
                    }
                }
                else if (this.ChapterDataListRight.Count == 0)
                {
                    if (chapIndex < maxChapIndex)
                    {
                        if (System.IO.File.Exists(this.ChapterDataList[chapIndex].PathMp4) &&
                            System.IO.File.Exists(this.ChapterDataListLeft[chapIndex].PathMp4))
                        {
                            tmpV = (int)(ChapterDataList[chapIndex].TimeStamp - ChapterDataListLeft[chapIndex].TimeStamp);
                            this.Value = Value - (tmpV - 36);
                            this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaT);
                            this.playMovieRear.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTLeft);
                        }
                        else
                        {
                            int tmpfts = 0;
                            tmpfts = ChapterDataListLeft[chapIndex].FrameTimeSpan;
                            Value = MaxValue - tmpfts + 36;
                            this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaT);
                            this.playMovieRear.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTLeft);
                        }
                    }
                    else
                    {
                        int tmpfts = 0;
                        tmpfts = ChapterDataListLeft[chapIndex].FrameTimeSpan;
                        Value = MaxValue - tmpfts + 36;
                        this.playMovie.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaT);
                        this.playMovieRear.SelectPlay(CommonConst.PlayStatus.Pause, Value + hoseiDeltaTLeft);
                    }
                }
                #endregion
                // After the seeks isStop is cleared and the buttons refreshed. Stop is then
                // disabled, including on the paths that left the players paused.
                this.isStop = false;
                this.UpdateConsoleButtons();
                this.UpdateDiffSecLabel();
                this.RefreshPlayMovieControls();

                btnMovieStop.Enabled = false;

            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(this,
                    ex.Message,
                    Resources.MessageBoxWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
            // Clears the guard even though this method never set it, so a caller that holds it,
            // such as trcPlayMovie_MouseMove, has it released here.
            this.isProcessing = false;
        }

        /// <summary>
        /// コントローラー側に保持する、ストップウォッチ周りの情報を設定します。
        /// </summary>
        public void SetStopWatchData(StopWatchStatus status, int startSumFrameTimeSpan, List<int> lapSumFrameTimeSpanList, int stoptLapSumFrameTimeSpan, int lastLapSumFrameTimeSpan)
        {
            // Stopwatch markers are kept by the trackbar; the buttons are refreshed afterwards.
            this.trcPlayMovie.SetStopWatchData(status, startSumFrameTimeSpan, lapSumFrameTimeSpanList, stoptLapSumFrameTimeSpan, lastLapSumFrameTimeSpan);
            UpdateConsoleButtons();
        }

        /// <summary>
        /// 画像ファイルに出力する為のBitmapを取得します。
        /// </summary>
        public Bitmap GetCurrentOrgImage()
        {
            // The image comes from the main player only.
            return this.playMovie.GetCurrentOrgImage();
        }

        /// <summary>
        /// トラックバーの文字列表現を返却します。
        /// </summary>
        public override string ToString()
        {
            // The text comes from the trackbar.
            return this.trcPlayMovie.ToString();
        }

        /// <summary>
        /// メイン映像の現在位置の撮影日時を文字列で返却します。
        /// </summary>
        public string MainToString()
        {
            string text = "";
            // Returns an empty string while no picture is loaded. Otherwise it formats the
            // timestamp of the main frame at Value with en-US culture, so the text does not depend
            // on the user's locale.
            if (this.valueInfo.CurrentPictureData != null)
            {
                CultureInfo culture = new CultureInfo("en-US");
                text = SportsDriveRecorder.Util.PictureDataUtil.GetCameraFrame(this.valueInfo.ChapterDataList, this.Value).MovieTimeStamp.ToString(culture);
            }
            return text;
        }

        /// <summary>
        /// 左映像の現在位置の撮影日時を文字列で返却します。
        /// </summary>
        public string LeftToString()
        {
            string text = "";
            // Looks up the left list at the shared Value with no offset added.
            if (this.valueInfoLeft.CurrentPictureData != null)
            {
                CultureInfo culture = new CultureInfo("en-US");
                text = SportsDriveRecorder.Util.PictureDataUtil.GetCameraFrame(this.valueInfoLeft.ChapterDataList, this.Value).MovieTimeStamp.ToString(culture);
            }
            return text;
        }

        /// <summary>
        /// 右映像の現在位置の撮影日時を文字列で返却します。
        /// </summary>
        public string RightToString()
        {
            string text = "";
            // Looks up the right list at the shared Value with no offset added.
            if (this.valueInfoRight.CurrentPictureData != null)
            {
                CultureInfo culture = new CultureInfo("en-US");
                text = SportsDriveRecorder.Util.PictureDataUtil.GetCameraFrame(this.valueInfoRight.ChapterDataList, this.Value).MovieTimeStamp.ToString(culture);
            }
            return text;
        }


        #region 再生画面折り返し

        /// <summary>
        /// 再生画面側から、指定したカメラ映像を表示します。
        /// </summary>
        public void ShowCameraScreen(CameraScreen camera)
        {
            // Turns on the playback-screen state and pauses the players before showing the slot. A
            // camera in no slot returns here without a reload.
            SetPlaybackScreen(true);
            int nowIndex;

            this.Pause();

            nowIndex = ShowScreen(camera);

            if (nowIndex > 2)
            {
                return;
            }

            SetPlayMovContents();

        }

        public void SetPlayMovContents()
        {
            // Reloads with the position carried over, like the swap handlers but without swapping.
            // IsChangeToMainClick makes SetContents shift positions against the current main
            // model.
            int sumFrameTimeSpan = SportsDriveRecorder.Util.PictureDataUtil.GetSumFrameTimeSpan(this.TripMain.ChapterDataList, 0, this.Value);
            IsChangeToMainClick = true;

            if (cardData.DispActiveType.Equals(CardData.ActiveType.EventRec))
            {
                sumFrameTimeSpan = SportsDriveRecorder.Util.PictureDataUtil.GetSumFrameTimeSpan(valueInfo.ChapterDataList, 0, this.Value);
                this.SetContents(cardData, cardData.MoveProtectList[frmMain.EventIndex], sumFrameTimeSpan);
            }
            else if (cardData.DispActiveType.Equals(CardData.ActiveType.ParkRec))
            {
                sumFrameTimeSpan = SportsDriveRecorder.Util.PictureDataUtil.GetSumFrameTimeSpan(valueInfo.ChapterDataList, 0, this.Value);
                this.SetContents(cardData, cardData.ParkingRecListFront[frmMain.SurveillanceIndex], sumFrameTimeSpan);
            }
            else
            {
                this.SetContents(cardData, this.TripMain.ChapterDataList, sumFrameTimeSpan);
            }

            AjustmentSound();
        }


        public void CloseCameraScreen(CameraScreen camera)
        {
            // Turns off the playback-screen state, then hides the camera's slot.
            SetPlaybackScreen(false);
            CloseScreen(camera);
        }

        /// <summary>
        /// 画面変更処理時の黒塗りを制御します。
        /// </summary>
        public void SetPlaybackScreen(bool display)
        {
            if (display == true)
            {
                // All three players get the same flag.
                this.playMovie.SetPlaybackScreen = true;
                this.playMovieRear.SetPlaybackScreen = true;
                this.playMovieInVehicle.SetPlaybackScreen = true;
            }
            else
            {
                this.playMovie.SetPlaybackScreen = false;
                this.playMovieRear.SetPlaybackScreen = false;
                this.playMovieInVehicle.SetPlaybackScreen = false;
            }
        }

        /// <summary>
        /// 各映像カメラの名称初期化
        /// </summary>
        public void InitializeCameraTitle()
        {
            // Restores the default titles (front on main, rear on left, in-vehicle on right)
            // without changing the camera assignments.
            this.playMovie.LblCameraType = PlayMoviePanel.frontCamTitle;
            this.playMovieRear.LblCameraType = PlayMoviePanel.rearCamTitle;
            this.playMovieInVehicle.LblCameraType = PlayMoviePanel.invehicleCamTitle;
        }

        public string GetCameraTitle(CameraScreen cam)
        {
            string name = "";
            // Compares the enum's name text; None or any other value gives an empty string.
            if (cam.ToString() == "Front")
            {
                name = frontCamTitle;
            }
            else if (cam.ToString() == "Rear")
            {
                name = rearCamTitle;
            }
            else if (cam.ToString() == "InVehicle")
            {
                name = invehicleCamTitle;
            }
            return name;
        }

        /// <summary>
        /// 黒塗り画面に関する制御
        /// </summary>
        public void ShowBlackScreen(Boolean isSet)
        {
            // The panel and its loading label are shown and hidden together; the panel fills the
            // control when visible.
            if (isSet)
            {
                this.pnlBlackScreen.Visible = true;
                this.lblBlackScreenLoading.Visible = true;
            }
            else
            {
                this.pnlBlackScreen.Visible = false;
                this.lblBlackScreenLoading.Visible = false;
            }
        }

        #endregion

        #region 再生コントロールの活性・非活性、表示・非表示処理

        /// <summary>
        /// 再生コントロールの活性・非活性状態を更新します。
        /// </summary>
        private void UpdateConsoleButtons()
        {
            // The chapter position for the chapter buttons defaults to the main model's. When the
            // front camera is in a side slot, or placed there, that side's chapter at Value plus
            // its offset and that side's frame range are used instead.
            int wkIndex;
            int wkFrame;
            int nowIndex = this.valueInfo.CurrentIndex;
            int frameEndIndex = this.valueInfo.EndFrameIndex;
            int frameStartIndex = this.valueInfo.StartFrameIndex;

            // 左リア、右リアカメラの判定
            int camIndex = LocateCamera(CameraScreen.Front);

            if (VersionInfo.dalvadexModel == DALVADEXModel.DALVADEX)
            {
                if (this.WhoIsLeftCamera == CameraScreen.Front)
                {
                    PictureDataUtil.GetPictureIndex(this.ChapterDataListLeft, this.Value + this.HoseiDeltaTLeft, out wkIndex, out wkFrame);
                    nowIndex = wkIndex;
                    frameEndIndex = valueInfoLeft.EndFrameIndex;
                    frameStartIndex = valueInfoLeft.StartFrameIndex;
                }
                else if (this.WhoIsRightCamera == CameraScreen.Front)
                {
                    PictureDataUtil.GetPictureIndex(this.ChapterDataListRight, this.Value + this.HoseiDeltaTRight, out wkIndex, out wkFrame);
                    nowIndex = wkIndex;
                    frameEndIndex = valueInfoRight.EndFrameIndex;
                    frameStartIndex = valueInfoRight.StartFrameIndex;
                }
                else if (camIndex > 2)
                {
                    if (this.tmpfrontLeft == true)
                    {
                        PictureDataUtil.GetPictureIndex(this.ChapterDataListLeft, this.Value + this.HoseiDeltaTLeft, out wkIndex, out wkFrame);
                        nowIndex = wkIndex;
                        frameEndIndex = valueInfoLeft.EndFrameIndex;
                        frameStartIndex = valueInfoLeft.StartFrameIndex;
                    }
                    else
                    {
                        PictureDataUtil.GetPictureIndex(this.ChapterDataListRight, this.Value + this.HoseiDeltaTRight, out wkIndex, out wkFrame);
                        nowIndex = wkIndex;
                        frameEndIndex = valueInfoRight.EndFrameIndex;
                        frameStartIndex = valueInfoRight.StartFrameIndex;
                    }
                }
            }

            // NotReady shows Play, hides Pause, disables every transport control and returns. A
            // status outside the listed ones returns without changing anything.
            switch (this.playMovie.PlayStatus)
            {
                case CommonConst.PlayStatus.NotReady:
                    this.btnMoviePlay.Visible = true;
                    this.btnMoviePause.Visible = false;

                    this.trcPlayMovie.Enabled = false;
                    this.btnMoviePlay.Enabled = false;
                    this.btnMoviePause.Enabled = false;
                    this.btnMovieStop.Enabled = false;

                    this.btnMovieKomaBack.Enabled = false;
                    this.btnMovieKomaGo.Enabled = false;
                    this.btnMovieRewind.Enabled = false;
                    this.btnMovieForward.Enabled = false;

                    this.btnMovieFirst.Enabled = false;
                    this.btnMovieLast.Enabled = false;
                    return;

                case CommonConst.PlayStatus.Play:
                case CommonConst.PlayStatus.Pause:
                case CommonConst.PlayStatus.Stop:
                    break;

                default:
                    return;
            }

            bool isFocus;

            // Play and Pause occupy one spot: the one matching the status is shown, and focus
            // moves to it if the hidden button had focus.
            if (this.playMovie.PlayStatus == CommonConst.PlayStatus.Play)
            {
                isFocus = this.btnMoviePlay.Focused;
                this.btnMoviePause.Visible = true;
                this.btnMoviePlay.Visible = false;

                if (isFocus == true)
                    this.btnMoviePause.Select();
            }
            else
            {
                isFocus = this.btnMoviePause.Focused;
                this.btnMoviePlay.Visible = true;
                this.btnMoviePause.Visible = false;

                if (isFocus == true)
                    this.btnMoviePlay.Select();
            }

            // Convert.ToInt32 on a decimal rounds to the nearest integer, with ties to even,
            // unlike the truncating Value property.
            int iValue = Convert.ToInt32(this.trcPlayMovie.Value);

            this.trcPlayMovie.Enabled = true;

            // Example: EndValue 50000, MaxValue 60000 and value 55000 disable Play; with MaxValue
            // 50000 it stays enabled.
            if (iValue < this.valueInfo.EndValue)
                this.btnMoviePlay.Enabled = true;
            else if (this.valueInfo.MaxValue <= this.valueInfo.EndValue)
                this.btnMoviePlay.Enabled = true;   // 再生中が最大値だと再生させられないので、ここでコントロールを押下可能にしておく
            else
                this.btnMoviePlay.Enabled = false;

            this.btnMoviePause.Enabled = true;

            // Stop is disabled only in Stop status.
            if (this.playMovie.PlayStatus == CommonConst.PlayStatus.Stop)
                this.btnMovieStop.Enabled = false;
            else
                this.btnMovieStop.Enabled = true;

            // Frame-back needs the value above StartValue and frame-forward needs it below
            // EndValue. Their timers stop on the next tick once the button is disabled.
            if (iValue > this.valueInfo.StartValue)
                btnMovieKomaBack.Enabled = true;
            else
                btnMovieKomaBack.Enabled = false;

            if (iValue < this.valueInfo.EndValue)
                btnMovieKomaGo.Enabled = true;
            else
                btnMovieKomaGo.Enabled = false;

            // Movie content compares the chapter index with the frame start and end indexes chosen
            // above. Adventure content checks for neighbouring chapters, and other types have no
            // chapter jumps.
            if (this.valueInfo.PlayType == CommonConst.PlayType.Movie)
            {
                if (nowIndex > frameStartIndex)
                    btnMovieRewind.Enabled = true;
                else
                    btnMovieRewind.Enabled = false;

                if (nowIndex < frameEndIndex)
                    btnMovieForward.Enabled = true;
                else
                    btnMovieForward.Enabled = false;
            }
            else if (this.valueInfo.PlayType == CommonConst.PlayType.Adventure)
            {
                ChapterData frontChapter = GetFrontChapter();
                ChapterData backChapter = GetBackChapter();

                if (frontChapter != null)
                    btnMovieRewind.Enabled = true;
                else
                    btnMovieRewind.Enabled = false;

                if (backChapter != null)
                    btnMovieForward.Enabled = true;
                else
                    btnMovieForward.Enabled = false;
            }
            else
            {
                btnMovieRewind.Enabled = false;
                btnMovieForward.Enabled = false;
            }

            // The first and last buttons take their state only from IsPrevTrip and IsNextTrip.
            this.btnMovieFirst.Enabled = this.isPrevTrip;
            this.btnMovieLast.Enabled = this.isNextTrip;

            // Tooltips are rewritten only when the first button's text differs from the target
            // type's, so otherTooltip is not recopied on every call.
            switch (this.valueInfo.PlayType)
            {
                case CommonConst.PlayType.Event:
                case CommonConst.PlayType.Surveillance:
                    if (this.toolTip.GetToolTip(btnMovieFirst) != TOOLTIP_MOVIE_FIRST_EVENT)
                    {
                        this.toolTip.SetToolTip(btnMovieFirst, TOOLTIP_MOVIE_FIRST_EVENT);
                        this.toolTip.SetToolTip(btnMovieLast, TOOLTIP_MOVIE_LAST_EVENT);

                        this.SetOtherToolTip(this);
                    }
                    break;

                case CommonConst.PlayType.Adventure:
                    if (this.toolTip.GetToolTip(btnMovieFirst) != TOOLTIP_MOVIE_FIRST_ADVENTURE)
                    {
                        this.toolTip.SetToolTip(btnMovieFirst, TOOLTIP_MOVIE_FIRST_ADVENTURE);
                        this.toolTip.SetToolTip(btnMovieLast, TOOLTIP_MOVIE_LAST_ADVENTURE);

                        this.SetOtherToolTip(this);
                    }
                    break;

                default:
                    if (this.toolTip.GetToolTip(btnMovieFirst) != TOOLTIP_MOVIE_FIRST_TRIP)
                    {
                        this.toolTip.SetToolTip(btnMovieFirst, TOOLTIP_MOVIE_FIRST_TRIP);
                        this.toolTip.SetToolTip(btnMovieLast, TOOLTIP_MOVIE_LAST_TRIP);

                        this.SetOtherToolTip(this);
                    }
                    break;
            }

            // The brightness button and bar follow the main player's IsBrightnessSupport.
            if (this.playMovie.IsBrightnessSupport)
            {
                this.btnGamma.Enabled = true;
                this.trcGamma.Enabled = true;
            }
            else
            {
                this.btnGamma.Enabled = false;
                this.trcGamma.Enabled = false;
            }
        }

        /// <summary>
        /// プチプロテクト映像再生時の差分秒数表示ラベルの値を更新します。
        /// </summary>
        private void UpdateDiffSecLabel()
        {
            string displayText = "";

            // With an empty main list the label is left unchanged.
            if (this.ChapterDataList.Count == 0)
                return;

            switch (this.playMovie.PlayStatus)
            {
                case CommonConst.PlayStatus.NotReady:
                    displayText = "±00.0";
                    break;

                case CommonConst.PlayStatus.Play:
                case CommonConst.PlayStatus.Pause:
                case CommonConst.PlayStatus.Stop:
                    // Only Event content shows a difference, in seconds from the event frame:
                    // (Value - GetEventFrame) / 1000. Example: Value 12500 with event frame 10000
                    // gives "+02.5", and Value 8800 gives "- 01.2". Anything that rounds to 0.0
                    // shows "±00.0", and other types clear the label.
                    if (this.valueInfo.PlayType == CommonConst.PlayType.Event)
                    {
                        int eventFrame = this.cardData.GetEventFrame(this.ProtectInfo, this.ChapterDataList[0]);
                        double indexDiffSec = ((int)this.trcPlayMovie.Value - eventFrame) / 1000d;

                        if (Math.Abs(indexDiffSec).ToString("0.0") == "0.0")
                            displayText = "±00.0";
                        else if (indexDiffSec > 0)
                            displayText = indexDiffSec.ToString("+00.0");
                        else if (indexDiffSec < 0)
                            displayText = Math.Abs(indexDiffSec).ToString("- 00.0");


                    }

                    break;
            }
            this.lblDiffSec.Text = displayText;
            this.lblDiffSec.Refresh();
        }

        #endregion

        /// <summary>
        /// その他のボタンのツールチップ情報を再設定します。
        /// </summary>
        private void SetOtherToolTip(Control ctrl)
        {
            // Without an external tooltip nothing is copied.
            if (this.otherTooltip == null)
                return;

            // Walks this control and all its children recursively, copying each non-empty tooltip
            // into otherTooltip.
            string tooltipText = this.toolTip.GetToolTip(ctrl);
            if (!string.IsNullOrEmpty(tooltipText))
            {
                otherTooltip.SetToolTip(ctrl, tooltipText);
            }

            foreach (Control c in ctrl.Controls)
            {
                this.SetOtherToolTip(c);
            }
        }

        /// <summary>
        /// アドベンチャーイベントの場合、その前のチャプタ情報を取り出します。
        /// </summary>
        /// <returns></returns>
        private ChapterData GetFrontChapter()
        {
            ChapterData frontChapter = null;

            // Returns the chapter before the current one, or null when the current chapter is
            // first or is not matched with ==.
            for (int i = this.ChapterDataList.Count - 1; i > 0; i--)
            {
                if (this.CurrentChapterData == this.ChapterDataList[i])
                {
                    frontChapter = this.ChapterDataList[i - 1];
                }
            }

            return frontChapter;
        }

        /// <summary>
        /// アドベンチャーイベントの場合、その次のチャプタ情報を取り出します。
        /// </summary>
        /// <returns></returns>
        private ChapterData GetBackChapter()
        {
            ChapterData backChapter = null;

            // Returns the chapter after the current one, or null when it is last or is not
            // matched.
            for (int i = 0; i < this.ChapterDataList.Count - 1; i++)
            {
                if (this.CurrentChapterData == this.ChapterDataList[i])
                {
                    backChapter = this.ChapterDataList[i + 1];
                }
            }

            return backChapter;
        }

        /// <summary>
        /// 映像サイズが変更された時に動作するイベントハンドラです。
        /// </summary>
        private void PlayMoviePanel_Resize(object sender, EventArgs e)
        {
            // Repositions and resizes the side views on every resize of the panel.
            ChangeControlSize();
        }

        public void ChangeControlSize()
        {
            // The rear view starts 15 from the left and 10 from the top, and the in-vehicle view
            // 15 from the panel's right edge, before any scaling.
            int subCameraDefaultLocateX = 15;
            int subCameraDefaultLocateY = 10;

            // フロントガラスのレートを取得
            double aspectRate = playMovie.MainFilterAspectRate;

            double diffWidth = 0;
            double diffHeight = 0;

            this.playMovieRear.Location = new System.Drawing.Point(subCameraDefaultLocateX, subCameraDefaultLocateY);
            this.playMovieInVehicle.Location = new System.Drawing.Point(this.Width - this.playMovieInVehicle.Width - subCameraDefaultLocateX, subCameraDefaultLocateY);

            // 初回のチェックで縦横の大きさを記録しておきます。
            if (initPos == true)
            {
                // Sizes are recorded on the first call only. If the main player is 0 wide or high
                // then, that ratio stays 0, and in scaled mode the side views shrink to 0 along
                // it.
                _originalWidth = playMovie.Size.Width;
                _originalHeight = playMovie.Size.Height;


                _originalRearWidth = playMovieRear.Size.Width;
                _originalRearHeight = playMovieRear.Size.Height;

                _originalInVehicleWidth = playMovieInVehicle.Size.Width;
                _originalInVehicleHeight = playMovieInVehicle.Size.Height;
            }

            // 元々の横の大きさが0じゃなければ計算をします。
            if (_originalWidth != 0)
            {
                // 表示が変化した割合をもとめます。
                diffWidth = ((playMovie.Size.Width - _originalWidth) / _originalWidth) + 1;
            }

            // 元々の縦の大きさが0じゃなければ計算をします。
            if (_originalHeight != 0)
            {
                // 表示が変化した割合をもとめます。
                diffHeight = ((playMovie.Size.Height - _originalHeight) / _originalHeight) + 1;
            }

            // Scaled mode: positions use the truncated ratio and sizes the exact ratio. Example:
            // main grown from 800 to 1200 wide gives diffWidth 1.5, so the left offset stays 15
            // (15 * 1) and a rear view first 208 wide becomes 312.
            if (changeCameraSize == true)
            {
                this.playMovieRear.Location = new System.Drawing.Point(subCameraDefaultLocateX * (int)diffWidth, subCameraDefaultLocateY * (int)diffHeight);
                this.playMovieInVehicle.Location = new System.Drawing.Point(this.Width - this.playMovieInVehicle.Width - subCameraDefaultLocateX * (int)diffWidth, subCameraDefaultLocateY * (int)diffHeight);

                // 動画の大きさが変化した割合にあわせて、変更をかけます。
                this.playMovieRear.Width = (int)(_originalRearWidth * diffWidth);
                this.playMovieRear.Height = (int)(_originalRearHeight * diffHeight);

                this.playMovieInVehicle.Width = (int)(_originalInVehicleWidth * diffWidth);
                this.playMovieInVehicle.Height = (int)(_originalInVehicleHeight * diffHeight);

            }
            else
            {
                // Fixed mode: both side views are 208 by 148.
                this.playMovieRear.Width = 208;
                this.playMovieRear.Height = 148;

                this.playMovieInVehicle.Width = 208;
                this.playMovieInVehicle.Height = 148;
            }

            // The side views are then clamped inside the main player and anchored, and initPos is
            // cleared last.
            BeyondParentDimensions();
            initPos = false;
        }

        public bool ChangeSubCameraSize
        {
            get { return changeCameraSize; }
            set { changeCameraSize = value; }
        }

        private void BeyondParentDimensions()
        {
            // Skipped while the main form is minimized.
            if ((this.frmMain != null) && (this.frmMain.WindowState == FormWindowState.Minimized))
            {
                return;
            }

            int posX1 = 0;
            int posY1 = 0;
            int posX2 = 0;
            int posY2 = 0;

            // Each side view is clamped to the main player's area: a negative coordinate becomes
            // 0, and one reaching the far edge is pulled back. Example: main 800 wide, rear 208
            // wide at X 700 ends at 908, so X becomes 592.
            if (this.playMovieRear.Location.X < 0)
                posX1 = 0;
            else if ((playMovieRear.Location.X + playMovieRear.Size.Width) >= playMovie.Size.Width)
                posX1 = playMovie.Size.Width - playMovieRear.Size.Width;
            else
                posX1 = playMovieRear.Location.X;

            if (this.playMovieRear.Location.Y < 0)
                posY1 = 0;
            else if ((playMovieRear.Location.Y + playMovieRear.Size.Height) >= playMovie.Size.Height)
                posY1 = playMovie.Size.Height - playMovieRear.Size.Height;
            else
                posY1 = playMovieRear.Location.Y;

            if (this.playMovieInVehicle.Location.X < 0)
                posX2 = 0;
            else if ((playMovieInVehicle.Location.X + playMovieInVehicle.Size.Width) >= playMovie.Size.Width)
                posX2 = playMovie.Size.Width - playMovieInVehicle.Size.Width;
            else
                posX2 = playMovieInVehicle.Location.X;

            if (this.playMovieInVehicle.Location.Y < 0)
                posY2 = 0;
            else if ((playMovieInVehicle.Location.Y + playMovieInVehicle.Size.Height) >= playMovie.Size.Height)
                posY2 = playMovie.Size.Height - playMovieInVehicle.Size.Height;
            else
                posY2 = playMovieInVehicle.Location.Y;

            // Moving the views raises their LocationChanged handlers, which anchor them again in
            // addition to the explicit calls below.
            playMovieRear.Location = new System.Drawing.Point(posX1, posY1);
            playMovieInVehicle.Location = new System.Drawing.Point(posX2, posY2);

            AnchorSubWindow(playMovieRear);
            AnchorSubWindow(playMovieInVehicle);
        }

        public void Show22DALVADEXDisplay(bool result)
        {
            // The side views and the playback-screen button appear only when true is passed and no
            // single file is selected; otherwise both side players are hidden.
            if (result == true)
            {
                if (this.frmMain.IsFileSelected == false)
                {
                    MainForm.IsBtnPlayBackScreenVisible = true;
                    CameraScreenDisplay();
                }
                else
                {
                    MainForm.IsBtnPlayBackScreenVisible = false;
                    playMovieRear.Visible = false;
                    playMovieInVehicle.Visible = false;
                }
            }
            else
            {
                MainForm.IsBtnPlayBackScreenVisible = false;
                playMovieRear.Visible = false;
                playMovieInVehicle.Visible = false;
            }
        }

        private void playMovieRear_LocationChanged(object sender, EventArgs e)
        {
            // Re-anchors whenever the view moves, including moves made by BeyondParentDimensions.
            AnchorSubWindow(playMovieRear);
        }

        private void playMovieInVehicle_LocationChanged(object sender, EventArgs e)
        {
            AnchorSubWindow(playMovieInVehicle);
        }

        private void AnchorSubWindow(PlayMovieControl selectedControl)
        {
            // Anchors a side view to the corner of whichever quarter of the main player its
            // top-left point is in, so a resize keeps it near that corner. Example: main 800 by
            // 450 and a view at (600, 10), right of 400 and above 225, gives Top|Right.
            if ((this.frmMain != null) && (this.frmMain.WindowState == FormWindowState.Minimized))
            {
                return;
            }

            /*
             " 左上｜右上 "
             " 左下｜右下 " 
             */

            // 左上に位置しているとき
            if (selectedControl.Location.X < playMovie.Size.Width / 2)
            {
                if (selectedControl.Location.Y < playMovie.Size.Height / 2)
                {
                    selectedControl.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
                    return;
                }
            }

            // 右上に位置しているとき
            if (selectedControl.Location.X >= playMovie.Size.Width / 2)
            {
                if (selectedControl.Location.Y < playMovie.Size.Height / 2)
                {
                    selectedControl.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
                    return;
                }
            }

            // 左下に位置しているとき
            if (selectedControl.Location.X < playMovie.Size.Width / 2)
            {
                if (selectedControl.Location.Y >= playMovie.Size.Height / 2)
                {
                    selectedControl.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
                    return;
                }
            }

            // 右下に位置しているとき
            if (selectedControl.Location.X >= playMovie.Size.Width / 2)
            {
                if (selectedControl.Location.Y >= playMovie.Size.Height / 2)
                {
                    selectedControl.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
                    return;
                }
            }

            // 見つからない場合は左上に固定
            selectedControl.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
        }

        /// <summary>
        /// Sends sound to one player and silences the others. With the bar at its minimum, the main
        /// player is set to -10000, and on the DALVADEX path all three are.
        /// </summary>
        private void AjustmentSound()
        {
            // ボリュームの調整
            if (this.trcVolume.Value == this.trcVolume.MinValue)
            {
                this.playMovie.Volume = -10000;

                if ((VersionInfo.dalvadexModel == DALVADEXModel.DALVADEX) && (this.frmMain.IsFileSelected == false))
                {
                    this.playMovie.Volume = -10000;
                    this.playMovieRear.Volume = -10000;
                    this.playMovieInVehicle.Volume = -10000;
                }
            }
            else
            {
                // Other levels map linearly: diffAmount = 3000 / (MaxValue - MinValue - 1) and
                // volume = level * diffAmount - 3000. With MinValue 0 and MaxValue 16, diffAmount
                // is 200, so level 16 gives 200 and level 1 gives -2800.
                double diffAmount = 3000f / (double)(trcVolume.MaxValue - (trcVolume.MinValue + 1));
                // On the DALVADEX path the front camera's slot gets the level and the rear and
                // in-vehicle slots get -10000. If the front camera is in no slot, whichever of
                // rear or in-vehicle is in the main slot gets the level instead.
                if ((VersionInfo.dalvadexModel == DALVADEXModel.DALVADEX) && (this.frmMain.IsFileSelected == false))
                {
                    int camIndex = this.LocateCamera(CameraScreen.Front);

                    int leftCamIndex = this.LocateCamera(CameraScreen.Rear);

                    int rightCamIndex = this.LocateCamera(CameraScreen.InVehicle);

                    if (camIndex <= 2)
                    {
                        if (leftCamIndex <= 2)
                        {
                            this.playMovieArr(leftCamIndex).Volume = -10000;
                        }

                        if (rightCamIndex <= 2)
                        {
                            this.playMovieArr(rightCamIndex).Volume = -10000;
                        }

                        this.playMovieArr(camIndex).Volume = (int)(((double)trcVolume.Value) * diffAmount) - 3000;

                        return;
                    }

                    if (leftCamIndex == 0)
                    {
                        if (rightCamIndex <= 2)
                        {
                            this.playMovieArr(rightCamIndex).Volume = -10000;
                        }

                        this.playMovieArr(leftCamIndex).Volume = (int)(((double)trcVolume.Value) * diffAmount) - 3000;
                    }

                    if (rightCamIndex == 0)
                    {
                        if (leftCamIndex <= 2)
                        {
                            this.playMovieArr(leftCamIndex).Volume = -10000;
                        }

                        this.playMovieArr(rightCamIndex).Volume = (int)(((double)trcVolume.Value) * diffAmount) - 3000;

                    }
                }
                else
                {
                    // Off the DALVADEX path only the main player's volume is set.
                    this.playMovie.Volume = (int)(((double)trcVolume.Value) * diffAmount) - 3000;
                }
            }
        }

        /// <summary>
        /// Lists the S-file paths recorded for frontfile. Each chapter in any trip whose PathMp4
        /// equals frontfile adds RelatedFile1 + 1 names, numbered up from the last four digits of
        /// RelatedFileName1, each replacing the last nine characters of frontfile. Example: a
        /// related name ending in 0012 with RelatedFile1 2 gives S0012.MP4, S0013.MP4 and
        /// S0014.MP4.
        /// </summary>
        private List<string> GetCheckedRelate1(string frontfile)
        {
            List<string> resultList = new List<string>();

            for (int i = 0; i < cardData.TripList.Count; i++)
            {
                for (int j = 0; j < cardData.TripList[i].ChapterDataList.Count; j++)
                {
                    int length = cardData.TripList[i].ChapterDataList.Count;
                    string tmpName = cardData.TripList[i].ChapterDataList[j].PathMp4;
                    string relatedname = null;
                    int relatedFile = -1;
                    int relatedIndex = 0;

                    if (frontfile == tmpName)
                    {
                        relatedname = cardData.TripList[i].ChapterDataList[j].RelatedFileName1;
                        // An empty related name stops scanning that trip's chapters; the remaining
                        // trips are still searched.
                        if (string.IsNullOrEmpty(relatedname))
                        {
                            break;
                        }
                        relatedname = relatedname.Substring(relatedname.Length - 4, 4);
                        // Int32.Parse throws if those four characters are not digits, and the
                        // exception passes out through SetContents.
                        relatedIndex = Int32.Parse(relatedname);
                        relatedFile = cardData.TripList[i].ChapterDataList[j].RelatedFile1;
                        for (int k = 0; k <= relatedFile; k++)
                        {
                            string chapterNumber1 = "S" + String.Format("{0:D4}", (relatedIndex + k)) + ".MP4";
                            string fileName1 = frontfile.Substring(0, frontfile.Length - 9) + chapterNumber1;
                            resultList.Add(fileName1);
                        }
                    }
                }
            }
            return resultList;
        }

        /// <summary>
        /// Same as GetCheckedRelate1 but reads RelatedFileName2 and RelatedFile2 and builds
        /// C-prefixed names, which feed the in-vehicle list.
        /// </summary>
        private List<string> GetCheckedRelate2(string frontfile)
        {
            List<string> resultList = new List<string>();

            for (int i = 0; i < cardData.TripList.Count; i++)
            {
                for (int j = 0; j < cardData.TripList[i].ChapterDataList.Count; j++)
                {
                    int length = cardData.TripList[i].ChapterDataList.Count;
                    string tmpName = cardData.TripList[i].ChapterDataList[j].PathMp4;
                    string relatedname = null;
                    int relatedFile = -1;
                    int relatedIndex = 0;
                    if (frontfile == tmpName)
                    {
                        relatedname = cardData.TripList[i].ChapterDataList[j].RelatedFileName2;
                        if (string.IsNullOrEmpty(relatedname))
                        {
                            break;
                        }
                        relatedname = relatedname.Substring(relatedname.Length - 4, 4);
                        relatedIndex = Int32.Parse(relatedname);
                        relatedFile = cardData.TripList[i].ChapterDataList[j].RelatedFile2;
                        for (int k = 0; k <= relatedFile; k++)
                        {
                            string chapterNumber1 = "C" + String.Format("{0:D4}", (relatedIndex + k)) + ".MP4";
                            string fileName1 = frontfile.Substring(0, frontfile.Length - 9) + chapterNumber1;
                            resultList.Add(fileName1);
                        }

                    }
                }
            }

            return resultList;
        }
    }
}
