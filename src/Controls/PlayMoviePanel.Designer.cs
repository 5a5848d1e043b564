namespace SportsDriveRecorder.Controls
{
    partial class PlayMoviePanel
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlayMoviePanel));
            this.timerKomaGo = new System.Windows.Forms.Timer(this.components);
            this.timerKomaBack = new System.Windows.Forms.Timer(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlBlackScreen = new CustomPanel();
            this.lblBlackScreenLoading = new CustomLabel();
            this.pnlPlayMovies = new CustomPanel();
            this.playMovieInVehicle = new PlayMovieControl();
            this.playMovieRear = new PlayMovieControl();
            this.playMovie = new PlayMovieControl();
            this.pnlConsole = new CustomPanel();
            this.pnlButton = new System.Windows.Forms.Panel();
            this.lblPlaySpeedRate = new CustomLabel();
            this.lblPlaySpeedFast = new CustomLabel();
            this.lblPlaySpeedSlow = new CustomLabel();
            this.trcPlaySpeed = new ImageTrackBar();
            this.trcGamma = new ImageTrackBar();
            this.btnVolume = new PictureButton();
            this.btnGamma = new PictureButton();
            this.btnMoviePlay = new PictureButton();
            this.trcVolume = new ImageTrackBar();
            this.btnMovieKomaGo = new PictureButton();
            this.btnMovieFirst = new PictureButton();
            this.btnMovieKomaBack = new PictureButton();
            this.btnMovieLast = new PictureButton();
            this.btnMovieStop = new PictureButton();
            this.btnMoviePause = new PictureButton();
            this.pnlDiffSecBack = new System.Windows.Forms.Panel();
            this.lblDiffSec = new CustomLabel();
            this.btnMovieForward = new PictureButton();
            this.btnMovieRewind = new PictureButton();
            this.trcPlayMovie = new PlayTrackBar();
            this.pnlBlackScreen.SuspendLayout();
            this.pnlPlayMovies.SuspendLayout();
            this.pnlConsole.SuspendLayout();
            this.pnlButton.SuspendLayout();
            this.pnlDiffSecBack.SuspendLayout();
            this.SuspendLayout();
            // 
            // timerKomaGo
            // 
            this.timerKomaGo.Tick += new System.EventHandler(this.timerKomaGo_Tick);
            // 
            // timerKomaBack
            // 
            this.timerKomaBack.Tick += new System.EventHandler(this.timerKomaBack_Tick);
            // 
            // toolTip
            // 
            this.toolTip.ShowAlways = true;
            // 
            // pnlBlackScreen
            // 
            resources.ApplyResources(this.pnlBlackScreen, "pnlBlackScreen");
            this.pnlBlackScreen.BorderColor = System.Drawing.SystemColors.Control;
            this.pnlBlackScreen.Controls.Add(this.lblBlackScreenLoading);
            this.pnlBlackScreen.Name = "pnlBlackScreen";
            this.pnlBlackScreen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolTip.SetToolTip(this.pnlBlackScreen, resources.GetString("pnlBlackScreen.ToolTip"));
            // 
            // lblBlackScreenLoading
            // 
            resources.ApplyResources(this.lblBlackScreenLoading, "lblBlackScreenLoading");
            this.lblBlackScreenLoading.Name = "lblBlackScreenLoading";
            this.lblBlackScreenLoading.Text = "Loading Content...";
            this.lblBlackScreenLoading.AutoSize = true;
            this.lblBlackScreenLoading.Location = new System.Drawing.Point(20, 20);
            this.lblBlackScreenLoading.Font = new System.Drawing.Font("MS Gothic UI", 16F);
            this.lblBlackScreenLoading.Size = new System.Drawing.Size(200, 30);
            this.toolTip.SetToolTip(this.lblBlackScreenLoading, resources.GetString("lblBlackScreenLoading.ToolTip"));
            // 
            // pnlPlayMovies
            // 
            resources.ApplyResources(this.pnlPlayMovies, "pnlPlayMovies");
            this.pnlPlayMovies.BorderColor = System.Drawing.SystemColors.Control;
            this.pnlPlayMovies.Controls.Add(this.playMovieInVehicle);
            this.pnlPlayMovies.Controls.Add(this.playMovieRear);
            this.pnlPlayMovies.Controls.Add(this.playMovie);
            this.pnlPlayMovies.Name = "pnlPlayMovies";
            this.pnlPlayMovies.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolTip.SetToolTip(this.pnlPlayMovies, resources.GetString("pnlPlayMovies.ToolTip"));
            // 
            // playMovieInVehicle
            // 
            resources.ApplyResources(this.playMovieInVehicle, "playMovieInVehicle");
            this.playMovieInVehicle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.playMovieInVehicle.BackColor = System.Drawing.Color.Black;
            this.playMovieInVehicle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.playMovieInVehicle.FileSelection = false;
            this.playMovieInVehicle.IsCameraTypeVisible = true;
            this.playMovieInVehicle.IsChangeToMainBtnEnabled = true;
            this.playMovieInVehicle.IsChangeToMainBtnVisible = true;
            this.playMovieInVehicle.LblCameraType = "車内映像";
            this.playMovieInVehicle.MainForm = null;
            this.playMovieInVehicle.Name = "playMovieInVehicle";
            this.playMovieInVehicle.PlayMovPnl = null;
            this.playMovieInVehicle.SetMainSeek = 0;
            this.playMovieInVehicle.SetPlaybackScreen = false;
            this.playMovieInVehicle.SettingRate = 1D;
            this.playMovieInVehicle.TabStop = false;
            this.playMovieInVehicle.Visible = false;
            this.toolTip.SetToolTip(this.playMovieInVehicle, resources.GetString("playMovieInVehicle.ToolTip"));
            this.playMovieInVehicle.ChangePlayState += new System.EventHandler(this.playMovie_ChangePlayState);
            this.playMovieInVehicle.PlayMoveNotFound += new System.EventHandler(this.playMovieInVehicle_PlayMoveNotFound);
            this.playMovieInVehicle.PlayMoveFound += new System.EventHandler(this.playMovieInVehicle_PlayMoveFound);
            this.playMovieInVehicle.ClickPlayMoveArea += new System.EventHandler(this.playMovie_ClickPlayMoveArea);
            this.playMovieInVehicle.BtnChangeToMainClick += new System.EventHandler(this.playMovieInVehicle_btnChangeToMainClick);
            this.playMovieInVehicle.LocationChanged += new System.EventHandler(this.playMovieInVehicle_LocationChanged);
            // 
            // playMovieRear
            // 
            resources.ApplyResources(this.playMovieRear, "playMovieRear");
            this.playMovieRear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.playMovieRear.BackColor = System.Drawing.Color.Black;
            this.playMovieRear.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.playMovieRear.FileSelection = false;
            this.playMovieRear.IsCameraTypeVisible = true;
            this.playMovieRear.IsChangeToMainBtnEnabled = true;
            this.playMovieRear.IsChangeToMainBtnVisible = true;
            this.playMovieRear.LblCameraType = "後方映像";
            this.playMovieRear.MainForm = null;
            this.playMovieRear.Name = "playMovieRear";
            this.playMovieRear.PlayMovPnl = null;
            this.playMovieRear.SetMainSeek = 0;
            this.playMovieRear.SetPlaybackScreen = false;
            this.playMovieRear.SettingRate = 1D;
            this.playMovieRear.TabStop = false;
            this.playMovieRear.Visible = false;
            this.toolTip.SetToolTip(this.playMovieRear, resources.GetString("playMovieRear.ToolTip"));
            this.playMovieRear.ChangePlayState += new System.EventHandler(this.playMovie_ChangePlayState);
            this.playMovieRear.PlayMoveNotFound += new System.EventHandler(this.playMovieRear_PlayMoveNotFound);
            this.playMovieRear.PlayMoveFound += new System.EventHandler(this.playMovieRear_PlayMoveFound);
            this.playMovieRear.ClickPlayMoveArea += new System.EventHandler(this.playMovie_ClickPlayMoveArea);
            this.playMovieRear.BtnChangeToMainClick += new System.EventHandler(this.playMovieRear_btnChangeToMainClick);
            this.playMovieRear.LocationChanged += new System.EventHandler(this.playMovieRear_LocationChanged);
            // 
            // playMovie
            // 
            resources.ApplyResources(this.playMovie, "playMovie");
            this.playMovie.BackColor = System.Drawing.Color.Black;
            this.playMovie.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.playMovie.Dock = System.Windows.Forms.DockStyle.Fill;
            this.playMovie.FileSelection = false;
            this.playMovie.IsCameraTypeVisible = false;
            this.playMovie.IsChangeToMainBtnEnabled = false;
            this.playMovie.IsChangeToMainBtnVisible = false;
            this.playMovie.LblCameraType = "前方映像";
            this.playMovie.MainForm = null;
            this.playMovie.Name = "playMovie";
            this.playMovie.PlayMovPnl = null;
            this.playMovie.SetMainSeek = 0;
            this.playMovie.SetPlaybackScreen = false;
            this.playMovie.SettingRate = 1D;
            this.playMovie.TabStop = false;
            this.toolTip.SetToolTip(this.playMovie, resources.GetString("playMovie.ToolTip"));
            this.playMovie.ChangePlayState += new System.EventHandler(this.playMovie_ChangePlayState);
            this.playMovie.ChangeCurrentPosition += new PlayMovieControl.ChangeCurrentPositionHandler(this.playMovie_ChangeCurrentPosition);
            this.playMovie.ChangeZoomState += new System.EventHandler(this.playMovie_ChangeZoomState);
            this.playMovie.PlayMoveNotFound += new System.EventHandler(this.playMovie_PlayMoveNotFound);
            this.playMovie.PlayMoveFound += new System.EventHandler(this.playMovie_PlayMoveFound);
            this.playMovie.ClickPlayMoveArea += new System.EventHandler(this.playMovie_ClickPlayMoveArea);
            // 
            // pnlConsole
            // 
            resources.ApplyResources(this.pnlConsole, "pnlConsole");
            this.pnlConsole.BackColor = System.Drawing.Color.FromArgb(16, 17, 18);
            this.pnlConsole.BackgroundImage = global::SportsDriveRecorder.Properties.Resources.trackcontrol_bak;
            this.pnlConsole.BorderColor = System.Drawing.SystemColors.Control;
            this.pnlConsole.Controls.Add(this.pnlButton);
            this.pnlConsole.Controls.Add(this.pnlDiffSecBack);
            this.pnlConsole.Controls.Add(this.btnMovieForward);
            this.pnlConsole.Controls.Add(this.btnMovieRewind);
            this.pnlConsole.Controls.Add(this.trcPlayMovie);
            this.pnlConsole.Name = "pnlConsole";
            this.toolTip.SetToolTip(this.pnlConsole, resources.GetString("pnlConsole.ToolTip"));
            this.pnlConsole.Resize += new System.EventHandler(this.pnlConsole_Resize);
            // 
            // pnlButton
            // 
            resources.ApplyResources(this.pnlButton, "pnlButton");
            this.pnlButton.BackColor = System.Drawing.Color.Transparent;
            this.pnlButton.Controls.Add(this.lblPlaySpeedRate);
            this.pnlButton.Controls.Add(this.lblPlaySpeedFast);
            this.pnlButton.Controls.Add(this.lblPlaySpeedSlow);
            this.pnlButton.Controls.Add(this.trcPlaySpeed);
            this.pnlButton.Controls.Add(this.trcGamma);
            this.pnlButton.Controls.Add(this.btnVolume);
            this.pnlButton.Controls.Add(this.btnGamma);
            this.pnlButton.Controls.Add(this.btnMoviePlay);
            this.pnlButton.Controls.Add(this.trcVolume);
            this.pnlButton.Controls.Add(this.btnMovieKomaGo);
            this.pnlButton.Controls.Add(this.btnMovieFirst);
            this.pnlButton.Controls.Add(this.btnMovieKomaBack);
            this.pnlButton.Controls.Add(this.btnMovieLast);
            this.pnlButton.Controls.Add(this.btnMovieStop);
            this.pnlButton.Controls.Add(this.btnMoviePause);
            this.pnlButton.Name = "pnlButton";
            this.toolTip.SetToolTip(this.pnlButton, resources.GetString("pnlButton.ToolTip"));
            // 
            // lblPlaySpeedRate
            // 
            resources.ApplyResources(this.lblPlaySpeedRate, "lblPlaySpeedRate");
            this.lblPlaySpeedRate.Name = "lblPlaySpeedRate";
            this.toolTip.SetToolTip(this.lblPlaySpeedRate, resources.GetString("lblPlaySpeedRate.ToolTip"));
            // 
            // lblPlaySpeedFast
            // 
            resources.ApplyResources(this.lblPlaySpeedFast, "lblPlaySpeedFast");
            this.lblPlaySpeedFast.Name = "lblPlaySpeedFast";
            this.toolTip.SetToolTip(this.lblPlaySpeedFast, resources.GetString("lblPlaySpeedFast.ToolTip"));
            // 
            // lblPlaySpeedSlow
            // 
            resources.ApplyResources(this.lblPlaySpeedSlow, "lblPlaySpeedSlow");
            this.lblPlaySpeedSlow.Name = "lblPlaySpeedSlow";
            this.toolTip.SetToolTip(this.lblPlaySpeedSlow, resources.GetString("lblPlaySpeedSlow.ToolTip"));
            // 
            // trcPlaySpeed
            // 
            resources.ApplyResources(this.trcPlaySpeed, "trcPlaySpeed");
            this.trcPlaySpeed.BackColor = System.Drawing.Color.Transparent;
            this.trcPlaySpeed.BackImage = global::SportsDriveRecorder.Properties.Resources.trackbar_02;
            this.trcPlaySpeed.MarginLeftWidth = 2;
            this.trcPlaySpeed.MarginRightWidth = 2;
            this.trcPlaySpeed.MaxValue = new decimal(new int[] { 5, 0, 0, 0 });
            this.trcPlaySpeed.Name = "trcPlaySpeed";
            this.trcPlaySpeed.SlideImage = global::SportsDriveRecorder.Properties.Resources.trackbar;
            this.trcPlaySpeed.SlideLocationY = 2;
            this.trcPlaySpeed.SlidePastImage = global::SportsDriveRecorder.Properties.Resources.trackbar_active;
            this.trcPlaySpeed.TabStop = false;
            this.trcPlaySpeed.ThumbImage = global::SportsDriveRecorder.Properties.Resources.trackbar_thumb_min;
            this.trcPlaySpeed.ThumbLocationY = 0;
            this.toolTip.SetToolTip(this.trcPlaySpeed, resources.GetString("trcPlaySpeed.ToolTip"));
            this.trcPlaySpeed.TooltipVisible = false;
            this.trcPlaySpeed.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.trcPlaySpeed.ValueChanged += new System.EventHandler(this.trcPlaySpeed_ValueChanged);
            // 
            // trcGamma
            // 
            resources.ApplyResources(this.trcGamma, "trcGamma");
            this.trcGamma.BackColor = System.Drawing.Color.Transparent;
            this.trcGamma.BackImage = global::SportsDriveRecorder.Properties.Resources.trackbar_02;
            this.trcGamma.DecimalPlaces = 1;
            this.trcGamma.MarginLeftWidth = 2;
            this.trcGamma.MarginRightWidth = 2;
            this.trcGamma.MaxValue = new decimal(new int[] { 5, 0, 0, 0 });
            this.trcGamma.MinValue = new decimal(new int[] { 1, 0, 0, 65536 });
            this.trcGamma.Name = "trcGamma";
            this.trcGamma.SlideImage = global::SportsDriveRecorder.Properties.Resources.trackbar;
            this.trcGamma.SlideLocationY = 2;
            this.trcGamma.SlidePastImage = global::SportsDriveRecorder.Properties.Resources.trackbar_active;
            this.trcGamma.SlidePastImageInactive = global::SportsDriveRecorder.Properties.Resources.trackbar_off;
            this.trcGamma.TabStop = false;
            this.trcGamma.ThumbImage = global::SportsDriveRecorder.Properties.Resources.trackbar_thumb_min;
            this.trcGamma.ThumbLocationY = 0;
            this.toolTip.SetToolTip(this.trcGamma, resources.GetString("trcGamma.ToolTip"));
            this.trcGamma.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.trcGamma.ValueChanged += new System.EventHandler(this.trcGamma_ValueChanged);
            // 
            // btnVolume
            // 
            resources.ApplyResources(this.btnVolume, "btnVolume");
            this.btnVolume.Image = global::SportsDriveRecorder.Properties.Resources.parts_vol;
            this.btnVolume.Name = "btnVolume";
            this.toolTip.SetToolTip(this.btnVolume, resources.GetString("btnVolume.ToolTip"));
            this.btnVolume.Click += new System.EventHandler(this.btnVolume_Click);
            this.btnVolume.DoubleClick += new System.EventHandler(this.btnVolume_Click);
            // 
            // btnGamma
            // 
            resources.ApplyResources(this.btnGamma, "btnGamma");
            this.btnGamma.Image = global::SportsDriveRecorder.Properties.Resources.parts_light;
            this.btnGamma.ImageInactive = global::SportsDriveRecorder.Properties.Resources.parts_light_off;
            this.btnGamma.Name = "btnGamma";
            this.toolTip.SetToolTip(this.btnGamma, resources.GetString("btnGamma.ToolTip"));
            this.btnGamma.Click += new System.EventHandler(this.btnGamma_Click);
            // 
            // btnMoviePlay
            // 
            resources.ApplyResources(this.btnMoviePlay, "btnMoviePlay");
            this.btnMoviePlay.BackColor = System.Drawing.Color.FromArgb(16, 17, 19);
            this.btnMoviePlay.Image = global::SportsDriveRecorder.Properties.Resources.button_play;
            this.btnMoviePlay.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_play_off;
            this.btnMoviePlay.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_play_on;
            this.btnMoviePlay.Name = "btnMoviePlay";
            this.toolTip.SetToolTip(this.btnMoviePlay, resources.GetString("btnMoviePlay.ToolTip"));
            this.btnMoviePlay.Click += new System.EventHandler(this.btnMoviePlay_Click);
            this.btnMoviePlay.DoubleClick += new System.EventHandler(this.btnMoviePlay_Click);
            // 
            // trcVolume
            // 
            resources.ApplyResources(this.trcVolume, "trcVolume");
            this.trcVolume.BackColor = System.Drawing.Color.Transparent;
            this.trcVolume.BackImage = global::SportsDriveRecorder.Properties.Resources.trackbar_02;
            this.trcVolume.MarginLeftWidth = 2;
            this.trcVolume.MarginRightWidth = 2;
            this.trcVolume.MaxValue = new decimal(new int[] { 16, 0, 0, 0 });
            this.trcVolume.Name = "trcVolume";
            this.trcVolume.SlideImage = global::SportsDriveRecorder.Properties.Resources.trackbar;
            this.trcVolume.SlideLocationY = 2;
            this.trcVolume.SlidePastImage = global::SportsDriveRecorder.Properties.Resources.trackbar_active;
            this.trcVolume.TabStop = false;
            this.trcVolume.ThumbImage = global::SportsDriveRecorder.Properties.Resources.trackbar_thumb_min;
            this.trcVolume.ThumbLocationY = 0;
            this.toolTip.SetToolTip(this.trcVolume, resources.GetString("trcVolume.ToolTip"));
            this.trcVolume.Value = new decimal(new int[] { 16, 0, 0, 0 });
            this.trcVolume.ValueChanged += new System.EventHandler(this.trcVolume_ValueChanged);
            // 
            // btnMovieKomaGo
            // 
            resources.ApplyResources(this.btnMovieKomaGo, "btnMovieKomaGo");
            this.btnMovieKomaGo.BackColor = System.Drawing.Color.FromArgb(16, 17, 19);
            this.btnMovieKomaGo.Image = global::SportsDriveRecorder.Properties.Resources.button_koma_go;
            this.btnMovieKomaGo.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_koma_go_off;
            this.btnMovieKomaGo.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_koma_go_on;
            this.btnMovieKomaGo.Name = "btnMovieKomaGo";
            this.toolTip.SetToolTip(this.btnMovieKomaGo, resources.GetString("btnMovieKomaGo.ToolTip"));
            this.btnMovieKomaGo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMovieKomaGo_KeyDown);
            this.btnMovieKomaGo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.btnMovieKomaGo_KeyUp);
            this.btnMovieKomaGo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnMovieKomaGo_MouseDown);
            this.btnMovieKomaGo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnMovieKomaGo_MouseUp);
            // 
            // btnMovieFirst
            // 
            resources.ApplyResources(this.btnMovieFirst, "btnMovieFirst");
            this.btnMovieFirst.BackColor = System.Drawing.Color.FromArgb(16, 17, 19);
            this.btnMovieFirst.Image = global::SportsDriveRecorder.Properties.Resources.button_mback;
            this.btnMovieFirst.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_mback_off;
            this.btnMovieFirst.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_mback_on;
            this.btnMovieFirst.Name = "btnMovieFirst";
            this.toolTip.SetToolTip(this.btnMovieFirst, resources.GetString("btnMovieFirst.ToolTip"));
            this.btnMovieFirst.Click += new System.EventHandler(this.btnMovieFirst_Click);
            this.btnMovieFirst.DoubleClick += new System.EventHandler(this.btnMovieFirst_Click);
            // 
            // btnMovieKomaBack
            // 
            resources.ApplyResources(this.btnMovieKomaBack, "btnMovieKomaBack");
            this.btnMovieKomaBack.BackColor = System.Drawing.Color.FromArgb(16, 17, 19);
            this.btnMovieKomaBack.Image = global::SportsDriveRecorder.Properties.Resources.button_koma_back;
            this.btnMovieKomaBack.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_koma_back_off;
            this.btnMovieKomaBack.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_koma_back_on;
            this.btnMovieKomaBack.Name = "btnMovieKomaBack";
            this.toolTip.SetToolTip(this.btnMovieKomaBack, resources.GetString("btnMovieKomaBack.ToolTip"));
            this.btnMovieKomaBack.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnMovieKomaBack_KeyDown);
            this.btnMovieKomaBack.KeyUp += new System.Windows.Forms.KeyEventHandler(this.btnMovieKomaBack_KeyUp);
            this.btnMovieKomaBack.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnMovieKomaBack_MouseDown);
            this.btnMovieKomaBack.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnMovieKomaBack_MouseUp);
            // 
            // btnMovieLast
            // 
            resources.ApplyResources(this.btnMovieLast, "btnMovieLast");
            this.btnMovieLast.BackColor = System.Drawing.Color.FromArgb(16, 17, 19);
            this.btnMovieLast.Image = global::SportsDriveRecorder.Properties.Resources.button_mgo;
            this.btnMovieLast.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_mgo_off;
            this.btnMovieLast.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_mgo_on;
            this.btnMovieLast.Name = "btnMovieLast";
            this.toolTip.SetToolTip(this.btnMovieLast, resources.GetString("btnMovieLast.ToolTip"));
            this.btnMovieLast.Click += new System.EventHandler(this.btnMovieLast_Click);
            this.btnMovieLast.DoubleClick += new System.EventHandler(this.btnMovieLast_Click);
            // 
            // btnMovieStop
            // 
            resources.ApplyResources(this.btnMovieStop, "btnMovieStop");
            this.btnMovieStop.BackColor = System.Drawing.Color.FromArgb(16, 17, 19);
            this.btnMovieStop.Image = global::SportsDriveRecorder.Properties.Resources.button_stop;
            this.btnMovieStop.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_stop_off;
            this.btnMovieStop.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_stop_on;
            this.btnMovieStop.Name = "btnMovieStop";
            this.toolTip.SetToolTip(this.btnMovieStop, resources.GetString("btnMovieStop.ToolTip"));
            this.btnMovieStop.Click += new System.EventHandler(this.btnMovieStop_Click);
            this.btnMovieStop.DoubleClick += new System.EventHandler(this.btnMovieStop_Click);
            // 
            // btnMoviePause
            // 
            resources.ApplyResources(this.btnMoviePause, "btnMoviePause");
            this.btnMoviePause.BackColor = System.Drawing.Color.FromArgb(16, 17, 19);
            this.btnMoviePause.Image = global::SportsDriveRecorder.Properties.Resources.button_temp;
            this.btnMoviePause.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_temp_off;
            this.btnMoviePause.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_temp_on;
            this.btnMoviePause.Name = "btnMoviePause";
            this.toolTip.SetToolTip(this.btnMoviePause, resources.GetString("btnMoviePause.ToolTip"));
            this.btnMoviePause.Click += new System.EventHandler(this.btnMoviePause_Click);
            this.btnMoviePause.DoubleClick += new System.EventHandler(this.btnMoviePause_Click);
            // 
            // pnlDiffSecBack
            // 
            resources.ApplyResources(this.pnlDiffSecBack, "pnlDiffSecBack");
            this.pnlDiffSecBack.Controls.Add(this.lblDiffSec);
            this.pnlDiffSecBack.Name = "pnlDiffSecBack";
            this.toolTip.SetToolTip(this.pnlDiffSecBack, resources.GetString("pnlDiffSecBack.ToolTip"));
            // 
            // lblDiffSec
            // 
            resources.ApplyResources(this.lblDiffSec, "lblDiffSec");
            this.lblDiffSec.BackColor = System.Drawing.Color.Transparent;
            this.lblDiffSec.ForeColor = System.Drawing.Color.White;
            this.lblDiffSec.Name = "lblDiffSec";
            this.toolTip.SetToolTip(this.lblDiffSec, resources.GetString("lblDiffSec.ToolTip"));
            // 
            // btnMovieForward
            // 
            resources.ApplyResources(this.btnMovieForward, "btnMovieForward");
            this.btnMovieForward.Image = global::SportsDriveRecorder.Properties.Resources.button_go;
            this.btnMovieForward.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_go_off;
            this.btnMovieForward.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_go_on;
            this.btnMovieForward.Name = "btnMovieForward";
            this.toolTip.SetToolTip(this.btnMovieForward, resources.GetString("btnMovieForward.ToolTip"));
            this.btnMovieForward.Click += new System.EventHandler(this.btnMovieForward_Click);
            this.btnMovieForward.DoubleClick += new System.EventHandler(this.btnMovieForward_Click);
            // 
            // btnMovieRewind
            // 
            resources.ApplyResources(this.btnMovieRewind, "btnMovieRewind");
            this.btnMovieRewind.Image = global::SportsDriveRecorder.Properties.Resources.button_back;
            this.btnMovieRewind.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_back_off;
            this.btnMovieRewind.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_back_on;
            this.btnMovieRewind.Name = "btnMovieRewind";
            this.toolTip.SetToolTip(this.btnMovieRewind, resources.GetString("btnMovieRewind.ToolTip"));
            this.btnMovieRewind.Click += new System.EventHandler(this.btnMovieRewind_Click);
            this.btnMovieRewind.DoubleClick += new System.EventHandler(this.btnMovieRewind_Click);
            // 
            // trcPlayMovie
            // 
            resources.ApplyResources(this.trcPlayMovie, "trcPlayMovie");
            this.trcPlayMovie.BackColor = System.Drawing.Color.Transparent;
            this.trcPlayMovie.BackImage = global::SportsDriveRecorder.Properties.Resources.trackbar_back;
            this.trcPlayMovie.MarginLeftWidth = 5;
            this.trcPlayMovie.MarginRightWidth = 5;
            this.trcPlayMovie.Marker.CutStart = global::SportsDriveRecorder.Properties.Resources.parts_marker_s;
            this.trcPlayMovie.Marker.ExtSW = global::SportsDriveRecorder.Properties.Resources.parts_marker_sw;
            this.trcPlayMovie.Marker.GSensor = global::SportsDriveRecorder.Properties.Resources.parts_marker_g;
            this.trcPlayMovie.Marker.Lap = new System.Drawing.Image[] {
                global::SportsDriveRecorder.Properties.Resources.parts_marker_n1,
                global::SportsDriveRecorder.Properties.Resources.parts_marker_n2,
                global::SportsDriveRecorder.Properties.Resources.parts_marker_n3,
                global::SportsDriveRecorder.Properties.Resources.parts_marker_n4,
                global::SportsDriveRecorder.Properties.Resources.parts_marker_n5,
                global::SportsDriveRecorder.Properties.Resources.parts_marker_n6,
                global::SportsDriveRecorder.Properties.Resources.parts_marker_n7,
                global::SportsDriveRecorder.Properties.Resources.parts_marker_n8,
                global::SportsDriveRecorder.Properties.Resources.parts_marker_n9};
            this.trcPlayMovie.Marker.LapStart = global::SportsDriveRecorder.Properties.Resources.parts_marker_start;
            this.trcPlayMovie.Marker.LapStop = global::SportsDriveRecorder.Properties.Resources.parts_marker_end;
            this.trcPlayMovie.Name = "trcPlayMovie";
            this.trcPlayMovie.SelectFrame = false;
            this.trcPlayMovie.SlideImage = global::SportsDriveRecorder.Properties.Resources.trackbar;
            this.trcPlayMovie.SlideLocationY = 5;
            this.trcPlayMovie.SlidePastImage = global::SportsDriveRecorder.Properties.Resources.trackbar_active;
            this.trcPlayMovie.SlideSelectImage = global::SportsDriveRecorder.Properties.Resources.trackbar_select;
            this.trcPlayMovie.TabStop = false;
            this.trcPlayMovie.ThumbImage = global::SportsDriveRecorder.Properties.Resources.trackbar_thumb;
            this.trcPlayMovie.ThumbLocationY = 3;
            this.toolTip.SetToolTip(this.trcPlayMovie, resources.GetString("trcPlayMovie.ToolTip"));
            this.trcPlayMovie.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.trcPlayMovie.PictureDataIndexChanged += new System.EventHandler(this.trcPlayMovie_PictureDataIndexChanged);
            this.trcPlayMovie.ValueChanged += new System.EventHandler(this.trcPlayMovie_ValueChanged);
            this.trcPlayMovie.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trcPlayMovie_MouseDown);
            this.trcPlayMovie.MouseMove += new System.Windows.Forms.MouseEventHandler(this.trcPlayMovie_MouseMove);
            this.trcPlayMovie.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trcPlayMovie_MouseUp);
            // 
            // PlayMoviePanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pnlBlackScreen);
            this.Controls.Add(this.pnlPlayMovies);
            this.Controls.Add(this.pnlConsole);
            this.Name = "PlayMoviePanel";
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Resize += new System.EventHandler(this.PlayMoviePanel_Resize);
            this.pnlBlackScreen.ResumeLayout(false);
            this.pnlPlayMovies.ResumeLayout(false);
            this.pnlConsole.ResumeLayout(false);
            this.pnlButton.ResumeLayout(false);
            this.pnlButton.PerformLayout();
            this.pnlDiffSecBack.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private PlayMovieControl playMovie;
        private CustomPanel pnlConsole;
        private System.Windows.Forms.Panel pnlButton;
        private ImageTrackBar trcGamma;
        private PictureButton btnVolume;
        private PictureButton btnGamma;
        private PictureButton btnMoviePlay;
        private ImageTrackBar trcVolume;
        private PictureButton btnMovieKomaGo;
        private PictureButton btnMovieFirst;
        private PictureButton btnMovieKomaBack;
        private PictureButton btnMovieLast;
        private PictureButton btnMovieStop;
        private PictureButton btnMoviePause;
        private CustomLabel lblDiffSec;
        private PictureButton btnMovieForward;
        private PictureButton btnMovieRewind;
        private PlayTrackBar trcPlayMovie;
        private System.Windows.Forms.Timer timerKomaGo;
        private System.Windows.Forms.Timer timerKomaBack;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel pnlDiffSecBack;
        private ImageTrackBar trcPlaySpeed;
        private CustomLabel lblPlaySpeedFast;
        private CustomLabel lblPlaySpeedSlow;
        private CustomLabel lblPlaySpeedRate;
        private PlayMovieControl playMovieRear;
        private PlayMovieControl playMovieInVehicle;
        private CustomPanel pnlPlayMovies;
        private CustomPanel pnlBlackScreen;
        private CustomLabel lblBlackScreenLoading;
    }
}
