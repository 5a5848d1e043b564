namespace SportsDriveRecorder
{
    partial class frmMain
    {
        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle28 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle32 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle33 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle34 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle35 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle36 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle37 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle38 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnGhost = new System.Windows.Forms.Button();
            this.btnSetTitl = new System.Windows.Forms.Button();
            this.btnStopWatch = new SportsDriveRecorder.Controls.PictureToggleButton();
            this.btnZoom = new SportsDriveRecorder.Controls.PictureToggleButton();
            this.cmbZoom = new System.Windows.Forms.ComboBox();
            this.btnCut = new SportsDriveRecorder.Controls.PictureToggleButton();
            this.btnGoogleEarth = new SportsDriveRecorder.Controls.PictureButton();
            this.btnSave = new SportsDriveRecorder.Controls.PictureButton();
            this.btnOpenFile = new SportsDriveRecorder.Controls.PictureButton();
            this.btnSetting = new SportsDriveRecorder.Controls.PictureButton();
            this.btnSnapShot = new SportsDriveRecorder.Controls.PictureButton();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.tsmiFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.tssFile1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSettingGthreshold = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSettingBackupDirectory = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBackup = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBackupBackup = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBackupCleanup = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelpHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tssHelp1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.tabControl = new SportsDriveRecorder.Controls.TabControl();
            this.tabRec = new SportsDriveRecorder.Controls.CustomTabPage();
            this.dgvRec = new SportsDriveRecorder.Controls.DataGridView();
            this.colDgvRecDateString = new SportsDriveRecorder.Controls.CustomDataGridViewTextBoxColumn();
            this.colDgvRecThumb = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.dataSet = new System.Data.DataSet();
            this.tblRec = new System.Data.DataTable();
            this.colRecDateString = new System.Data.DataColumn();
            this.colRecThumb = new System.Data.DataColumn();
            this.colRecData = new System.Data.DataColumn();
            this.tblChapter = new System.Data.DataTable();
            this.colChapterDateString = new System.Data.DataColumn();
            this.colChapterThumb = new System.Data.DataColumn();
            this.colChapterChapterData = new System.Data.DataColumn();
            this.tblEvent = new System.Data.DataTable();
            this.colEventDateString = new System.Data.DataColumn();
            this.colEventThumb = new System.Data.DataColumn();
            this.colEventMoveProtectInfo = new System.Data.DataColumn();
            this.tblSurveillance = new System.Data.DataTable();
            this.colSurveillanceDateString = new System.Data.DataColumn();
            this.colSurveillanceThumb = new System.Data.DataColumn();
            this.colSurveillanceMoveProtectInfo = new System.Data.DataColumn();
            this.tblAdventure = new System.Data.DataTable();
            this.colAdventureDateString = new System.Data.DataColumn();
            this.colAdventureThumb = new System.Data.DataColumn();
            this.colAdventureMoveProtectInfo = new System.Data.DataColumn();
            this.tabChapter = new SportsDriveRecorder.Controls.CustomTabPage();
            this.dgvChapter = new SportsDriveRecorder.Controls.DataGridView();
            this.colDgvChapterDateString = new SportsDriveRecorder.Controls.CustomDataGridViewTextBoxColumn();
            this.colDgvChapterThumb = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.tabEvent = new SportsDriveRecorder.Controls.CustomTabPage();
            this.dgvEvent = new SportsDriveRecorder.Controls.DataGridView();
            this.colDgvEventDateString = new SportsDriveRecorder.Controls.CustomDataGridViewTextBoxColumn();
            this.colDgvEventThumb = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.tabSurveillance = new SportsDriveRecorder.Controls.CustomTabPage();
            this.dgvSurveillance = new SportsDriveRecorder.Controls.DataGridView();
            this.colDgvSurveillanceDateString = new SportsDriveRecorder.Controls.CustomDataGridViewTextBoxColumn();
            this.colDgvSurveillanceThumb = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.pnlMap = new System.Windows.Forms.Panel();
            this.pnlMapMain = new System.Windows.Forms.Panel();
            this.webMapControl = new WebMapControl.WebMapControl();
            this.pnlMapBar = new SportsDriveRecorder.Controls.CustomPanel();
            this.btnMapHide = new SportsDriveRecorder.Controls.PictureButton();
            this.btnPopup = new SportsDriveRecorder.Controls.PictureButton();
            this.lblMapTitle = new System.Windows.Forms.Label();
            this.pnlMapButton = new System.Windows.Forms.Panel();
            this.btnMap = new SportsDriveRecorder.Controls.PictureButton();
            this.pnlCenter = new System.Windows.Forms.Panel();
            this.pnlPlayMoviePanel = new System.Windows.Forms.Panel();
            this.playMoviePanel = new SportsDriveRecorder.Controls.PlayMoviePanel();
            this.pnlDateTime = new SportsDriveRecorder.Controls.CustomPanel();
            this.btnPlaybackScrn = new SportsDriveRecorder.Controls.PictureButton();
            this.btnFullScreen = new SportsDriveRecorder.Controls.PictureToggleButton();
            this.lblDateTime = new SportsDriveRecorder.Controls.CustomLabel();
            this.pnlBottom = new SportsDriveRecorder.Controls.CustomPanel();
            this.pnlLineChart = new SportsDriveRecorder.Controls.CustomPanel();
            this.lineChart = new SportsDriveRecorder.Controls.LineChart();
            this.pnlSpeed = new SportsDriveRecorder.Controls.CustomPanel();
            this.sMeterAnalog = new SportsDriveRecorder.Controls.SMeterAnalog();
            this.sMeterDigital = new SportsDriveRecorder.Controls.SMeterDigital();
            this.pctKmh = new System.Windows.Forms.PictureBox();
            this.sMeterMPHAnalog = new SportsDriveRecorder.Controls.SMeterMPHAnalog();
            this.pctMPH = new System.Windows.Forms.PictureBox();
            this.sMeterMPHDigital = new SportsDriveRecorder.Controls.SMeterMPHDigital();
            this.pnlCircleChart = new SportsDriveRecorder.Controls.CustomPanel();
            this.circleChart = new SportsDriveRecorder.Controls.CircleChart();
            this.btnMaxG = new SportsDriveRecorder.Controls.PictureButton();
            this.pnlGraphBottom = new System.Windows.Forms.Panel();
            this.pnlGps = new System.Windows.Forms.Panel();
            this.pctGps = new System.Windows.Forms.PictureBox();
            this.pnlGraphButton = new System.Windows.Forms.Panel();
            this.btnSpeed = new SportsDriveRecorder.Controls.PictureToggleButton();
            this.btnCircleChart = new SportsDriveRecorder.Controls.PictureToggleButton();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.stopWatchDialog = new SportsDriveRecorder.Dialogs.StopWatchDialog();
            this.customDataGridViewImageColumn1 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn2 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn3 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn4 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn5 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn6 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn7 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn8 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn9 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn10 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn11 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn12 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn13 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn14 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn15 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn16 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn17 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn18 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn19 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn20 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn21 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn22 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.customDataGridViewImageColumn23 = new SportsDriveRecorder.Controls.CustomDataGridViewImageColumn();
            this.pnlTop.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.pnlRight.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabRec.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblRec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblChapter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblEvent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblSurveillance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblAdventure)).BeginInit();
            this.tabChapter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvChapter)).BeginInit();
            this.tabEvent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvEvent)).BeginInit();
            this.tabSurveillance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSurveillance)).BeginInit();
            this.pnlMap.SuspendLayout();
            this.pnlMapMain.SuspendLayout();
            this.pnlMapBar.SuspendLayout();
            this.pnlMapButton.SuspendLayout();
            this.pnlCenter.SuspendLayout();
            this.pnlPlayMoviePanel.SuspendLayout();
            this.pnlDateTime.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.pnlLineChart.SuspendLayout();
            this.pnlSpeed.SuspendLayout();
            this.sMeterAnalog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctKmh)).BeginInit();
            this.sMeterMPHAnalog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctMPH)).BeginInit();
            this.pnlCircleChart.SuspendLayout();
            this.circleChart.SuspendLayout();
            this.pnlGraphBottom.SuspendLayout();
            this.pnlGps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctGps)).BeginInit();
            this.pnlGraphButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.btnGhost);
            this.pnlTop.Controls.Add(this.btnSetTitl);
            this.pnlTop.Controls.Add(this.btnStopWatch);
            this.pnlTop.Controls.Add(this.btnZoom);
            this.pnlTop.Controls.Add(this.cmbZoom);
            this.pnlTop.Controls.Add(this.btnCut);
            this.pnlTop.Controls.Add(this.btnGoogleEarth);
            this.pnlTop.Controls.Add(this.btnSave);
            this.pnlTop.Controls.Add(this.btnOpenFile);
            this.pnlTop.Controls.Add(this.btnSetting);
            this.pnlTop.Controls.Add(this.btnSnapShot);
            resources.ApplyResources(this.pnlTop, "pnlTop");
            this.pnlTop.Name = "pnlTop";
            // 
            // btnGhost
            // 
            this.btnGhost.BackColor = System.Drawing.Color.Black;
            this.btnGhost.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnGhost.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Black;
            this.btnGhost.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.btnGhost, "btnGhost");
            this.btnGhost.ForeColor = System.Drawing.Color.Black;
            this.btnGhost.Name = "btnGhost";
            this.btnGhost.UseVisualStyleBackColor = false;
            this.btnGhost.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnGhost_MouseClick);
            // 
            // btnSetTitl
            // 
            this.btnSetTitl.BackColor = System.Drawing.SystemColors.Control;
            this.btnSetTitl.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.btnSetTitl, "btnSetTitl");
            this.btnSetTitl.Name = "btnSetTitl";
            this.btnSetTitl.UseVisualStyleBackColor = false;
            this.btnSetTitl.Click += new System.EventHandler(this.btnSetTitl_Click);
            // 
            // btnStopWatch
            // 
            this.btnStopWatch.Checked = false;
            this.btnStopWatch.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_stop_watch_off;
            this.btnStopWatch.ImageOff = global::SportsDriveRecorder.Properties.Resources.button_stop_watch;
            this.btnStopWatch.ImageOn = global::SportsDriveRecorder.Properties.Resources.button_stop_watch_on;
            resources.ApplyResources(this.btnStopWatch, "btnStopWatch");
            this.btnStopWatch.Name = "btnStopWatch";
            this.toolTip.SetToolTip(this.btnStopWatch, resources.GetString("btnStopWatch.ToolTip"));
            this.btnStopWatch.CheckedChanged += new System.EventHandler(this.btnStopWatch_CheckedChanged);
            // 
            // btnZoom
            // 
            this.btnZoom.Checked = false;
            this.btnZoom.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_zoom_off;
            this.btnZoom.ImageOff = global::SportsDriveRecorder.Properties.Resources.button_zoom;
            this.btnZoom.ImageOn = global::SportsDriveRecorder.Properties.Resources.button_zoom_on;
            resources.ApplyResources(this.btnZoom, "btnZoom");
            this.btnZoom.Name = "btnZoom";
            this.toolTip.SetToolTip(this.btnZoom, resources.GetString("btnZoom.ToolTip"));
            this.btnZoom.CheckedChanged += new System.EventHandler(this.btnZoom_CheckedChanged);
            this.btnZoom.Click += new System.EventHandler(this.btnZoom_Click);
            // 
            // cmbZoom
            // 
            this.cmbZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbZoom.FormattingEnabled = true;
            resources.ApplyResources(this.cmbZoom, "cmbZoom");
            this.cmbZoom.Name = "cmbZoom";
            this.cmbZoom.TabStop = false;
            this.cmbZoom.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cmbZoom_DrawItem);
            this.cmbZoom.SelectedIndexChanged += new System.EventHandler(this.cmbZoom_SelectedIndexChanged);
            this.cmbZoom.DropDownClosed += new System.EventHandler(this.cmbZoom_DropDownClosed);
            this.cmbZoom.Leave += new System.EventHandler(this.cmbZoom_Leave);
            // 
            // btnCut
            // 
            this.btnCut.Checked = false;
            this.btnCut.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_cut_off;
            this.btnCut.ImageOff = global::SportsDriveRecorder.Properties.Resources.button_cut;
            this.btnCut.ImageOn = global::SportsDriveRecorder.Properties.Resources.button_cut_on;
            resources.ApplyResources(this.btnCut, "btnCut");
            this.btnCut.Name = "btnCut";
            this.toolTip.SetToolTip(this.btnCut, resources.GetString("btnCut.ToolTip"));
            this.btnCut.CheckedChanged += new System.EventHandler(this.btnCut_CheckedChanged);
            this.btnCut.Click += new System.EventHandler(this.btnCut_Click);
            // 
            // btnGoogleEarth
            // 
            this.btnGoogleEarth.Image = global::SportsDriveRecorder.Properties.Resources.button_google_eath;
            this.btnGoogleEarth.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_google_eath_off;
            this.btnGoogleEarth.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_google_eath_on;
            resources.ApplyResources(this.btnGoogleEarth, "btnGoogleEarth");
            this.btnGoogleEarth.Name = "btnGoogleEarth";
            this.toolTip.SetToolTip(this.btnGoogleEarth, resources.GetString("btnGoogleEarth.ToolTip"));
            this.btnGoogleEarth.Click += new System.EventHandler(this.btnGoogleEarth_Click);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Image = global::SportsDriveRecorder.Properties.Resources.button_save;
            this.btnSave.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_save_off;
            this.btnSave.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_save_on;
            this.btnSave.Name = "btnSave";
            this.toolTip.SetToolTip(this.btnSave, resources.GetString("btnSave.ToolTip"));
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.Image = global::SportsDriveRecorder.Properties.Resources.button_open;
            this.btnOpenFile.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_open_off;
            this.btnOpenFile.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_open_on;
            resources.ApplyResources(this.btnOpenFile, "btnOpenFile");
            this.btnOpenFile.Name = "btnOpenFile";
            this.toolTip.SetToolTip(this.btnOpenFile, resources.GetString("btnOpenFile.ToolTip"));
            this.btnOpenFile.Click += new System.EventHandler(this.btnFileOpen_Click);
            // 
            // btnSetting
            // 
            this.btnSetting.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnSetting.Image = global::SportsDriveRecorder.Properties.Resources.button_setting;
            this.btnSetting.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_setting_off;
            this.btnSetting.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_setting_on;
            resources.ApplyResources(this.btnSetting, "btnSetting");
            this.btnSetting.Name = "btnSetting";
            this.toolTip.SetToolTip(this.btnSetting, resources.GetString("btnSetting.ToolTip"));
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // btnSnapShot
            // 
            this.btnSnapShot.Image = global::SportsDriveRecorder.Properties.Resources.button_snap_shot;
            this.btnSnapShot.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_snap_shot_off;
            this.btnSnapShot.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_snap_shot_on;
            resources.ApplyResources(this.btnSnapShot, "btnSnapShot");
            this.btnSnapShot.Name = "btnSnapShot";
            this.toolTip.SetToolTip(this.btnSnapShot, resources.GetString("btnSnapShot.ToolTip"));
            this.btnSnapShot.Click += new System.EventHandler(this.btnSnapShot_Click);
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFile,
            this.tsmiSetting,
            this.tsmiBackup,
            this.tsmiHelp});
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // tsmiFile
            // 
            this.tsmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFileOpen,
            this.tsmiSaveAs,
            this.tssFile1,
            this.tsmiFileExit});
            this.tsmiFile.Name = "tsmiFile";
            resources.ApplyResources(this.tsmiFile, "tsmiFile");
            // 
            // tsmiFileOpen
            // 
            this.tsmiFileOpen.Name = "tsmiFileOpen";
            resources.ApplyResources(this.tsmiFileOpen, "tsmiFileOpen");
            this.tsmiFileOpen.Click += new System.EventHandler(this.tsmiOpenFile_Click);
            // 
            // tsmiSaveAs
            // 
            resources.ApplyResources(this.tsmiSaveAs, "tsmiSaveAs");
            this.tsmiSaveAs.Name = "tsmiSaveAs";
            this.tsmiSaveAs.Click += new System.EventHandler(this.tsmiSaveAs_Click);
            // 
            // tssFile1
            // 
            this.tssFile1.Name = "tssFile1";
            resources.ApplyResources(this.tssFile1, "tssFile1");
            // 
            // tsmiFileExit
            // 
            this.tsmiFileExit.Name = "tsmiFileExit";
            resources.ApplyResources(this.tsmiFileExit, "tsmiFileExit");
            this.tsmiFileExit.Click += new System.EventHandler(this.tsmiFileExit_Click);
            // 
            // tsmiSetting
            // 
            this.tsmiSetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSettingGthreshold,
            this.tsmiSettingBackupDirectory});
            this.tsmiSetting.Name = "tsmiSetting";
            resources.ApplyResources(this.tsmiSetting, "tsmiSetting");
            // 
            // tsmiSettingGthreshold
            // 
            this.tsmiSettingGthreshold.Name = "tsmiSettingGthreshold";
            resources.ApplyResources(this.tsmiSettingGthreshold, "tsmiSettingGthreshold");
            this.tsmiSettingGthreshold.Click += new System.EventHandler(this.tsmiSetting_Click);
            // 
            // tsmiSettingBackupDirectory
            // 
            this.tsmiSettingBackupDirectory.Name = "tsmiSettingBackupDirectory";
            resources.ApplyResources(this.tsmiSettingBackupDirectory, "tsmiSettingBackupDirectory");
            this.tsmiSettingBackupDirectory.Click += new System.EventHandler(this.tsmiSettingBackupDirectory_Click);
            // 
            // tsmiBackup
            // 
            this.tsmiBackup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiBackupBackup,
            this.tsmiBackupCleanup});
            this.tsmiBackup.Name = "tsmiBackup";
            resources.ApplyResources(this.tsmiBackup, "tsmiBackup");
            // 
            // tsmiBackupBackup
            // 
            resources.ApplyResources(this.tsmiBackupBackup, "tsmiBackupBackup");
            this.tsmiBackupBackup.Name = "tsmiBackupBackup";
            this.tsmiBackupBackup.Click += new System.EventHandler(this.tsmiBackupBackup_Click);
            // 
            // tsmiBackupCleanup
            // 
            this.tsmiBackupCleanup.Name = "tsmiBackupCleanup";
            resources.ApplyResources(this.tsmiBackupCleanup, "tsmiBackupCleanup");
            this.tsmiBackupCleanup.Click += new System.EventHandler(this.tsmiBackupCleanup_Click);
            // 
            // tsmiHelp
            // 
            this.tsmiHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiHelpHelp,
            this.tssHelp1,
            this.tsmiHelpAbout});
            this.tsmiHelp.Name = "tsmiHelp";
            resources.ApplyResources(this.tsmiHelp, "tsmiHelp");
            // 
            // tsmiHelpHelp
            // 
            this.tsmiHelpHelp.Name = "tsmiHelpHelp";
            resources.ApplyResources(this.tsmiHelpHelp, "tsmiHelpHelp");
            this.tsmiHelpHelp.Click += new System.EventHandler(this.tsmiHelpHelp_Click);
            // 
            // tssHelp1
            // 
            this.tssHelp1.Name = "tssHelp1";
            resources.ApplyResources(this.tssHelp1, "tssHelp1");
            // 
            // tsmiHelpAbout
            // 
            this.tsmiHelpAbout.Name = "tsmiHelpAbout";
            resources.ApplyResources(this.tsmiHelpAbout, "tsmiHelpAbout");
            this.tsmiHelpAbout.Click += new System.EventHandler(this.tsmiHelpAbout_Click);
            // 
            // pnlRight
            // 
            this.pnlRight.Controls.Add(this.tabControl);
            this.pnlRight.Controls.Add(this.pnlMap);
            this.pnlRight.Controls.Add(this.pnlMapButton);
            resources.ApplyResources(this.pnlRight, "pnlRight");
            this.pnlRight.Name = "pnlRight";
            // 
            // tabControl
            // 
            this.tabControl.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tabControl.Controls.Add(this.tabRec);
            this.tabControl.Controls.Add(this.tabChapter);
            this.tabControl.Controls.Add(this.tabEvent);
            this.tabControl.Controls.Add(this.tabSurveillance);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Multiline = true;
            this.tabControl.Name = "tabControl";
            this.tabControl.OutBorderColor = System.Drawing.Color.Black;
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl.TabFromGradation = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(93)))), ((int)(((byte)(93)))));
            this.tabControl.TabHighlightFromGradation = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(94)))), ((int)(((byte)(143)))));
            this.tabControl.TabHighlightTextColor = System.Drawing.Color.White;
            this.tabControl.TabHighlightToGradation = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(120)))), ((int)(((byte)(171)))));
            this.tabControl.TabTextColor = System.Drawing.Color.White;
            this.tabControl.TabToGradation = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(19)))));
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            this.tabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl_Selecting);
            // 
            // tabRec
            // 
            this.tabRec.Controls.Add(this.dgvRec);
            resources.ApplyResources(this.tabRec, "tabRec");
            this.tabRec.Image = global::SportsDriveRecorder.Properties.Resources.tab2;
            this.tabRec.ImageSelected = global::SportsDriveRecorder.Properties.Resources.tab2_click;
            this.tabRec.Name = "tabRec";
            this.toolTip.SetToolTip(this.tabRec, resources.GetString("tabRec.ToolTip"));
            this.tabRec.UseVisualStyleBackColor = true;
            // 
            // dgvRec
            // 
            this.dgvRec.AllowUserToAddRows = false;
            this.dgvRec.AllowUserToDeleteRows = false;
            this.dgvRec.AllowUserToResizeColumns = false;
            this.dgvRec.AllowUserToResizeRows = false;
            this.dgvRec.AutoGenerateColumns = false;
            this.dgvRec.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(47)))), ((int)(((byte)(47)))));
            this.dgvRec.BackgroundGradation = System.Drawing.Color.Empty;
            this.dgvRec.CellGradation = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), DELTAT_HOSEI_VALUE, ((int)(((byte)(227)))));
            this.dgvRec.ChannelColor = System.Drawing.Color.Black;
            this.dgvRec.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(47)))), ((int)(((byte)(47)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Navy;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvRec.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvRec.ColumnHeadersGradation = System.Drawing.Color.Empty;
            resources.ApplyResources(this.dgvRec, "dgvRec");
            this.dgvRec.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvRec.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDgvRecDateString,
            this.colDgvRecThumb});
            this.dgvRec.DataMember = "tblRec";
            this.dgvRec.DataSource = this.dataSet;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(47)))), ((int)(((byte)(47)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(47)))), ((int)(((byte)(47)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvRec.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvRec.DownArrowImage = global::SportsDriveRecorder.Properties.Resources.downarrow;
            this.dgvRec.EnableHeadersVisualStyles = false;
            this.dgvRec.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dgvRec.MultiSelect = false;
            this.dgvRec.Name = "dgvRec";
            this.dgvRec.ReadOnly = true;
            this.dgvRec.RowHeadersVisible = false;
            this.dgvRec.RowTemplate.Height = 69;
            this.dgvRec.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRec.StandardTab = true;
            this.dgvRec.TabStop = false;
            this.dgvRec.ThumbBottomImage = global::SportsDriveRecorder.Properties.Resources.ThumbBottom;
            this.dgvRec.ThumbBottomSpanImage = global::SportsDriveRecorder.Properties.Resources.ThumbSpanBottom;
            this.dgvRec.ThumbMiddleImage = global::SportsDriveRecorder.Properties.Resources.ThumbMiddle;
            this.dgvRec.ThumbTopImage = global::SportsDriveRecorder.Properties.Resources.ThumbTop;
            this.dgvRec.ThumbTopSpanImage = global::SportsDriveRecorder.Properties.Resources.ThumbSpanTop;
            this.dgvRec.UpArrowImage = global::SportsDriveRecorder.Properties.Resources.uparrow;
            this.dgvRec.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvRec_CellPainting);
            this.dgvRec.SelectionChanged += new System.EventHandler(this.dgvRec_SelectionChanged);
            // 
            // colDgvRecDateString
            // 
            this.colDgvRecDateString.DataPropertyName = "colRecDateString";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colDgvRecDateString.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.colDgvRecDateString, "colDgvRecDateString");
            this.colDgvRecDateString.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_kirokunitiji_obi;
            this.colDgvRecDateString.Name = "colDgvRecDateString";
            this.colDgvRecDateString.ReadOnly = true;
            this.colDgvRecDateString.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colDgvRecDateString.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colDgvRecThumb
            // 
            this.colDgvRecThumb.DataPropertyName = "colRecThumb";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.NullValue = null;
            this.colDgvRecThumb.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.colDgvRecThumb, "colDgvRecThumb");
            this.colDgvRecThumb.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_samuneiru_obi_moji;
            this.colDgvRecThumb.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.colDgvRecThumb.Name = "colDgvRecThumb";
            this.colDgvRecThumb.ReadOnly = true;
            this.colDgvRecThumb.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataSet
            // 
            this.dataSet.DataSetName = "NewDataSet";
            this.dataSet.Tables.AddRange(new System.Data.DataTable[] {
            this.tblRec,
            this.tblChapter,
            this.tblEvent,
            this.tblSurveillance,
            this.tblAdventure});
            // 
            // tblRec
            // 
            this.tblRec.Columns.AddRange(new System.Data.DataColumn[] {
            this.colRecDateString,
            this.colRecThumb,
            this.colRecData});
            this.tblRec.TableName = "tblRec";
            // 
            // colRecDateString
            // 
            this.colRecDateString.ColumnName = "colRecDateString";
            // 
            // colRecThumb
            // 
            this.colRecThumb.Caption = "colRecThumb";
            this.colRecThumb.ColumnName = "colRecThumb";
            this.colRecThumb.DataType = typeof(object);
            // 
            // colRecData
            // 
            this.colRecData.ColumnName = "colRecData";
            this.colRecData.DataType = typeof(object);
            // 
            // tblChapter
            // 
            this.tblChapter.Columns.AddRange(new System.Data.DataColumn[] {
            this.colChapterDateString,
            this.colChapterThumb,
            this.colChapterChapterData});
            this.tblChapter.TableName = "tblChapter";
            // 
            // colChapterDateString
            // 
            this.colChapterDateString.ColumnName = "colChapterDateString";
            // 
            // colChapterThumb
            // 
            this.colChapterThumb.ColumnName = "colChapterThumb";
            this.colChapterThumb.DataType = typeof(object);
            // 
            // colChapterChapterData
            // 
            this.colChapterChapterData.ColumnName = "colChapterChapterData";
            this.colChapterChapterData.DataType = typeof(object);
            // 
            // tblEvent
            // 
            this.tblEvent.Columns.AddRange(new System.Data.DataColumn[] {
            this.colEventDateString,
            this.colEventThumb,
            this.colEventMoveProtectInfo});
            this.tblEvent.TableName = "tblEvent";
            // 
            // colEventDateString
            // 
            this.colEventDateString.Caption = "colEventDateString";
            this.colEventDateString.ColumnName = "colEventDateString";
            // 
            // colEventThumb
            // 
            this.colEventThumb.Caption = "colEventThumb";
            this.colEventThumb.ColumnName = "colEventThumb";
            this.colEventThumb.DataType = typeof(object);
            // 
            // colEventMoveProtectInfo
            // 
            this.colEventMoveProtectInfo.ColumnName = "colEventMoveProtectInfo";
            this.colEventMoveProtectInfo.DataType = typeof(object);
            // 
            // tblSurveillance
            // 
            this.tblSurveillance.Columns.AddRange(new System.Data.DataColumn[] {
            this.colSurveillanceDateString,
            this.colSurveillanceThumb,
            this.colSurveillanceMoveProtectInfo});
            this.tblSurveillance.TableName = "tblSurveillance";
            // 
            // colSurveillanceDateString
            // 
            this.colSurveillanceDateString.Caption = "colSurveillanceDateString";
            this.colSurveillanceDateString.ColumnName = "colSurveillanceDateString";
            // 
            // colSurveillanceThumb
            // 
            this.colSurveillanceThumb.Caption = "colSurveillanceThumb";
            this.colSurveillanceThumb.ColumnName = "colSurveillanceThumb";
            this.colSurveillanceThumb.DataType = typeof(object);
            // 
            // colSurveillanceMoveProtectInfo
            // 
            this.colSurveillanceMoveProtectInfo.ColumnName = "colSurveillanceMoveProtectInfo";
            this.colSurveillanceMoveProtectInfo.DataType = typeof(object);
            // 
            // tblAdventure
            // 
            this.tblAdventure.Columns.AddRange(new System.Data.DataColumn[] {
            this.colAdventureDateString,
            this.colAdventureThumb,
            this.colAdventureMoveProtectInfo});
            this.tblAdventure.TableName = "tblAdventure";
            // 
            // colAdventureDateString
            // 
            this.colAdventureDateString.Caption = "colAdventureDateString";
            this.colAdventureDateString.ColumnName = "colAdventureDateString";
            // 
            // colAdventureThumb
            // 
            this.colAdventureThumb.Caption = "colAdventureThumb";
            this.colAdventureThumb.ColumnName = "colAdventureThumb";
            this.colAdventureThumb.DataType = typeof(object);
            // 
            // colAdventureMoveProtectInfo
            // 
            this.colAdventureMoveProtectInfo.ColumnName = "colAdventureMoveProtectInfo";
            this.colAdventureMoveProtectInfo.DataType = typeof(object);
            // 
            // tabChapter
            // 
            this.tabChapter.Controls.Add(this.dgvChapter);
            resources.ApplyResources(this.tabChapter, "tabChapter");
            this.tabChapter.Image = global::SportsDriveRecorder.Properties.Resources.tab2;
            this.tabChapter.ImageSelected = global::SportsDriveRecorder.Properties.Resources.tab2_click;
            this.tabChapter.Name = "tabChapter";
            this.toolTip.SetToolTip(this.tabChapter, resources.GetString("tabChapter.ToolTip"));
            this.tabChapter.UseVisualStyleBackColor = true;
            // 
            // dgvChapter
            // 
            this.dgvChapter.AllowUserToAddRows = false;
            this.dgvChapter.AllowUserToDeleteRows = false;
            this.dgvChapter.AllowUserToResizeColumns = false;
            this.dgvChapter.AllowUserToResizeRows = false;
            this.dgvChapter.AutoGenerateColumns = false;
            this.dgvChapter.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(47)))), ((int)(((byte)(47)))));
            this.dgvChapter.BackgroundGradation = System.Drawing.Color.Empty;
            this.dgvChapter.CellGradation = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), DELTAT_HOSEI_VALUE, ((int)(((byte)(227)))));
            this.dgvChapter.ChannelColor = System.Drawing.Color.Black;
            this.dgvChapter.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(47)))), ((int)(((byte)(47)))));
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Navy;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvChapter.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvChapter.ColumnHeadersGradation = System.Drawing.Color.Empty;
            resources.ApplyResources(this.dgvChapter, "dgvChapter");
            this.dgvChapter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvChapter.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDgvChapterDateString,
            this.colDgvChapterThumb});
            this.dgvChapter.DataMember = "tblChapter";
            this.dgvChapter.DataSource = this.dataSet;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(47)))), ((int)(((byte)(47)))));
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(47)))), ((int)(((byte)(47)))));
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvChapter.DefaultCellStyle = dataGridViewCellStyle6;
            this.dgvChapter.DownArrowImage = global::SportsDriveRecorder.Properties.Resources.downarrow;
            this.dgvChapter.EnableHeadersVisualStyles = false;
            this.dgvChapter.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dgvChapter.MultiSelect = false;
            this.dgvChapter.Name = "dgvChapter";
            this.dgvChapter.ReadOnly = true;
            this.dgvChapter.RowHeadersVisible = false;
            this.dgvChapter.RowTemplate.Height = 69;
            this.dgvChapter.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvChapter.StandardTab = true;
            this.dgvChapter.TabStop = false;
            this.dgvChapter.ThumbBottomImage = global::SportsDriveRecorder.Properties.Resources.ThumbBottom;
            this.dgvChapter.ThumbBottomSpanImage = global::SportsDriveRecorder.Properties.Resources.ThumbSpanBottom;
            this.dgvChapter.ThumbMiddleImage = global::SportsDriveRecorder.Properties.Resources.ThumbMiddle;
            this.dgvChapter.ThumbTopImage = global::SportsDriveRecorder.Properties.Resources.ThumbTop;
            this.dgvChapter.ThumbTopSpanImage = global::SportsDriveRecorder.Properties.Resources.ThumbSpanTop;
            this.dgvChapter.UpArrowImage = global::SportsDriveRecorder.Properties.Resources.uparrow;
            this.dgvChapter.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvChapter_CellPainting);
            this.dgvChapter.SelectionChanged += new System.EventHandler(this.dgvChapter_SelectionChanged);
            // 
            // colDgvChapterDateString
            // 
            this.colDgvChapterDateString.DataPropertyName = "colChapterDateString";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colDgvChapterDateString.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.colDgvChapterDateString, "colDgvChapterDateString");
            this.colDgvChapterDateString.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_kirokunitiji_obi;
            this.colDgvChapterDateString.Name = "colDgvChapterDateString";
            this.colDgvChapterDateString.ReadOnly = true;
            this.colDgvChapterDateString.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colDgvChapterDateString.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colDgvChapterThumb
            // 
            this.colDgvChapterThumb.DataPropertyName = "colChapterThumb";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.NullValue = null;
            this.colDgvChapterThumb.DefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(this.colDgvChapterThumb, "colDgvChapterThumb");
            this.colDgvChapterThumb.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_samuneiru_obi_moji;
            this.colDgvChapterThumb.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.colDgvChapterThumb.Name = "colDgvChapterThumb";
            this.colDgvChapterThumb.ReadOnly = true;
            this.colDgvChapterThumb.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // tabEvent
            // 
            this.tabEvent.Controls.Add(this.dgvEvent);
            resources.ApplyResources(this.tabEvent, "tabEvent");
            this.tabEvent.Image = global::SportsDriveRecorder.Properties.Resources.tab2;
            this.tabEvent.ImageSelected = global::SportsDriveRecorder.Properties.Resources.tab2_click;
            this.tabEvent.Name = "tabEvent";
            this.toolTip.SetToolTip(this.tabEvent, resources.GetString("tabEvent.ToolTip"));
            this.tabEvent.UseVisualStyleBackColor = true;
            // 
            // dgvEvent
            // 
            this.dgvEvent.AllowUserToAddRows = false;
            this.dgvEvent.AllowUserToDeleteRows = false;
            this.dgvEvent.AllowUserToResizeColumns = false;
            this.dgvEvent.AllowUserToResizeRows = false;
            this.dgvEvent.AutoGenerateColumns = false;
            this.dgvEvent.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(47)))), ((int)(((byte)(47)))));
            this.dgvEvent.BackgroundGradation = System.Drawing.Color.Empty;
            this.dgvEvent.CellGradation = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), DELTAT_HOSEI_VALUE, ((int)(((byte)(227)))));
            this.dgvEvent.ChannelColor = System.Drawing.Color.Black;
            this.dgvEvent.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(47)))), ((int)(((byte)(47)))));
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            dataGridViewCellStyle9.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.Color.Navy;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvEvent.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.dgvEvent.ColumnHeadersGradation = System.Drawing.Color.Empty;
            resources.ApplyResources(this.dgvEvent, "dgvEvent");
            this.dgvEvent.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvEvent.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDgvEventDateString,
            this.colDgvEventThumb});
            this.dgvEvent.DataMember = "tblEvent";
            this.dgvEvent.DataSource = this.dataSet;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(47)))), ((int)(((byte)(47)))));
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            dataGridViewCellStyle10.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(47)))), ((int)(((byte)(47)))));
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvEvent.DefaultCellStyle = dataGridViewCellStyle10;
            this.dgvEvent.DownArrowImage = global::SportsDriveRecorder.Properties.Resources.downarrow;
            this.dgvEvent.EnableHeadersVisualStyles = false;
            this.dgvEvent.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dgvEvent.MultiSelect = false;
            this.dgvEvent.Name = "dgvEvent";
            this.dgvEvent.ReadOnly = true;
            this.dgvEvent.RowHeadersVisible = false;
            this.dgvEvent.RowTemplate.Height = 69;
            this.dgvEvent.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvEvent.StandardTab = true;
            this.dgvEvent.TabStop = false;
            this.dgvEvent.ThumbBottomImage = global::SportsDriveRecorder.Properties.Resources.ThumbBottom;
            this.dgvEvent.ThumbBottomSpanImage = global::SportsDriveRecorder.Properties.Resources.ThumbSpanBottom;
            this.dgvEvent.ThumbMiddleImage = global::SportsDriveRecorder.Properties.Resources.ThumbMiddle;
            this.dgvEvent.ThumbTopImage = global::SportsDriveRecorder.Properties.Resources.ThumbTop;
            this.dgvEvent.ThumbTopSpanImage = global::SportsDriveRecorder.Properties.Resources.ThumbSpanTop;
            this.dgvEvent.UpArrowImage = global::SportsDriveRecorder.Properties.Resources.uparrow;
            this.dgvEvent.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvEvent_CellPainting);
            this.dgvEvent.SelectionChanged += new System.EventHandler(this.dgvEvent_SelectionChanged);
            // 
            // colDgvEventDateString
            // 
            this.colDgvEventDateString.DataPropertyName = "colEventDateString";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colDgvEventDateString.DefaultCellStyle = dataGridViewCellStyle11;
            resources.ApplyResources(this.colDgvEventDateString, "colDgvEventDateString");
            this.colDgvEventDateString.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_kentinitiji_obi;
            this.colDgvEventDateString.Name = "colDgvEventDateString";
            this.colDgvEventDateString.ReadOnly = true;
            this.colDgvEventDateString.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colDgvEventDateString.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colDgvEventThumb
            // 
            this.colDgvEventThumb.DataPropertyName = "colEventThumb";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle12.NullValue = null;
            this.colDgvEventThumb.DefaultCellStyle = dataGridViewCellStyle12;
            resources.ApplyResources(this.colDgvEventThumb, "colDgvEventThumb");
            this.colDgvEventThumb.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_samuneiru_obi_moji;
            this.colDgvEventThumb.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.colDgvEventThumb.Name = "colDgvEventThumb";
            this.colDgvEventThumb.ReadOnly = true;
            this.colDgvEventThumb.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // tabSurveillance
            // 
            this.tabSurveillance.Controls.Add(this.dgvSurveillance);
            resources.ApplyResources(this.tabSurveillance, "tabSurveillance");
            this.tabSurveillance.Image = global::SportsDriveRecorder.Properties.Resources.tab2;
            this.tabSurveillance.ImageSelected = global::SportsDriveRecorder.Properties.Resources.tab2_click;
            this.tabSurveillance.Name = "tabSurveillance";
            this.tabSurveillance.UseVisualStyleBackColor = true;
            // 
            // dgvSurveillance
            // 
            this.dgvSurveillance.AllowUserToAddRows = false;
            this.dgvSurveillance.AllowUserToDeleteRows = false;
            this.dgvSurveillance.AllowUserToResizeColumns = false;
            this.dgvSurveillance.AllowUserToResizeRows = false;
            this.dgvSurveillance.AutoGenerateColumns = false;
            this.dgvSurveillance.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(47)))), ((int)(((byte)(47)))));
            this.dgvSurveillance.BackgroundGradation = System.Drawing.Color.Empty;
            this.dgvSurveillance.CellGradation = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), DELTAT_HOSEI_VALUE, ((int)(((byte)(227)))));
            this.dgvSurveillance.ChannelColor = System.Drawing.Color.Black;
            this.dgvSurveillance.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(47)))), ((int)(((byte)(47)))));
            dataGridViewCellStyle13.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            dataGridViewCellStyle13.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.Color.Navy;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSurveillance.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle13;
            this.dgvSurveillance.ColumnHeadersGradation = System.Drawing.Color.Empty;
            resources.ApplyResources(this.dgvSurveillance, "dgvSurveillance");
            this.dgvSurveillance.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvSurveillance.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDgvSurveillanceDateString,
            this.colDgvSurveillanceThumb});
            this.dgvSurveillance.DataMember = "tblSurveillance";
            this.dgvSurveillance.DataSource = this.dataSet;
            this.dgvSurveillance.DefaultCellStyle = dataGridViewCellStyle10;
            this.dgvSurveillance.DownArrowImage = global::SportsDriveRecorder.Properties.Resources.downarrow;
            this.dgvSurveillance.EnableHeadersVisualStyles = false;
            this.dgvSurveillance.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dgvSurveillance.MultiSelect = false;
            this.dgvSurveillance.Name = "dgvSurveillance";
            this.dgvSurveillance.ReadOnly = true;
            this.dgvSurveillance.RowHeadersVisible = false;
            this.dgvSurveillance.RowTemplate.Height = 69;
            this.dgvSurveillance.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSurveillance.StandardTab = true;
            this.dgvSurveillance.TabStop = false;
            this.dgvSurveillance.ThumbBottomImage = global::SportsDriveRecorder.Properties.Resources.ThumbBottom;
            this.dgvSurveillance.ThumbBottomSpanImage = global::SportsDriveRecorder.Properties.Resources.ThumbSpanBottom;
            this.dgvSurveillance.ThumbMiddleImage = global::SportsDriveRecorder.Properties.Resources.ThumbMiddle;
            this.dgvSurveillance.ThumbTopImage = global::SportsDriveRecorder.Properties.Resources.ThumbTop;
            this.dgvSurveillance.ThumbTopSpanImage = global::SportsDriveRecorder.Properties.Resources.ThumbSpanTop;
            this.dgvSurveillance.UpArrowImage = global::SportsDriveRecorder.Properties.Resources.uparrow;
            this.dgvSurveillance.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvSurveillance_CellPainting);
            this.dgvSurveillance.SelectionChanged += new System.EventHandler(this.dgvSurveillance_SelectionChanged);
            // 
            // colDgvSurveillanceDateString
            // 
            this.colDgvSurveillanceDateString.DataPropertyName = "colSurveillanceDateString";
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colDgvSurveillanceDateString.DefaultCellStyle = dataGridViewCellStyle14;
            resources.ApplyResources(this.colDgvSurveillanceDateString, "colDgvSurveillanceDateString");
            this.colDgvSurveillanceDateString.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_kentinitiji_obi;
            this.colDgvSurveillanceDateString.Name = "colDgvSurveillanceDateString";
            this.colDgvSurveillanceDateString.ReadOnly = true;
            this.colDgvSurveillanceDateString.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colDgvSurveillanceDateString.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colDgvSurveillanceThumb
            // 
            this.colDgvSurveillanceThumb.DataPropertyName = "colSurveillanceThumb";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle15.NullValue = null;
            this.colDgvSurveillanceThumb.DefaultCellStyle = dataGridViewCellStyle15;
            resources.ApplyResources(this.colDgvSurveillanceThumb, "colDgvSurveillanceThumb");
            this.colDgvSurveillanceThumb.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_samuneiru_obi_moji;
            this.colDgvSurveillanceThumb.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.colDgvSurveillanceThumb.Name = "colDgvSurveillanceThumb";
            this.colDgvSurveillanceThumb.ReadOnly = true;
            this.colDgvSurveillanceThumb.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // pnlMap
            // 
            this.pnlMap.Controls.Add(this.pnlMapMain);
            this.pnlMap.Controls.Add(this.pnlMapBar);
            resources.ApplyResources(this.pnlMap, "pnlMap");
            this.pnlMap.Name = "pnlMap";
            // 
            // pnlMapMain
            // 
            this.pnlMapMain.Controls.Add(this.webMapControl);
            resources.ApplyResources(this.pnlMapMain, "pnlMapMain");
            this.pnlMapMain.Name = "pnlMapMain";
            // 
            // webMapControl
            // 
            resources.ApplyResources(this.webMapControl, "webMapControl");
            this.webMapControl.Name = "webMapControl";
            this.webMapControl.TabStop = false;
            this.webMapControl.MarkerClick += new WebMapControl.WebMapControl.MarkerClickHandler(this.webMapControl_MarkerClick);
            this.webMapControl.VisibleChanged += new System.EventHandler(this.webMapControl_VisibleChanged);
            // 
            // pnlMapBar
            // 
            this.pnlMapBar.BackgroundImage = global::SportsDriveRecorder.Properties.Resources.parts_map_obi_kahen;
            resources.ApplyResources(this.pnlMapBar, "pnlMapBar");
            this.pnlMapBar.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pnlMapBar.BorderStyle = SportsDriveRecorder.Controls.BorderStyle.Solid;
            this.pnlMapBar.Controls.Add(this.btnMapHide);
            this.pnlMapBar.Controls.Add(this.btnPopup);
            this.pnlMapBar.Controls.Add(this.lblMapTitle);
            this.pnlMapBar.Name = "pnlMapBar";
            // 
            // btnMapHide
            // 
            resources.ApplyResources(this.btnMapHide, "btnMapHide");
            this.btnMapHide.Image = global::SportsDriveRecorder.Properties.Resources.button_map_hide;
            this.btnMapHide.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_map_hide_click;
            this.btnMapHide.Name = "btnMapHide";
            this.btnMapHide.TabStop = false;
            this.btnMapHide.Click += new System.EventHandler(this.btnMapHide_Click);
            // 
            // btnPopup
            // 
            resources.ApplyResources(this.btnPopup, "btnPopup");
            this.btnPopup.Image = global::SportsDriveRecorder.Properties.Resources.button_map_popup;
            this.btnPopup.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_map_popup_click;
            this.btnPopup.Name = "btnPopup";
            this.btnPopup.TabStop = false;
            this.btnPopup.Click += new System.EventHandler(this.btnMapPopup_Click);
            // 
            // lblMapTitle
            // 
            this.lblMapTitle.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblMapTitle, "lblMapTitle");
            this.lblMapTitle.Name = "lblMapTitle";
            // 
            // pnlMapButton
            // 
            this.pnlMapButton.Controls.Add(this.btnMap);
            resources.ApplyResources(this.pnlMapButton, "pnlMapButton");
            this.pnlMapButton.Name = "pnlMapButton";
            // 
            // btnMap
            // 
            resources.ApplyResources(this.btnMap, "btnMap");
            this.btnMap.Image = global::SportsDriveRecorder.Properties.Resources.button_map_hyouji;
            this.btnMap.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_map_hyouji_click;
            this.btnMap.Name = "btnMap";
            this.btnMap.TabStop = false;
            this.btnMap.Click += new System.EventHandler(this.btnMap_Click);
            // 
            // pnlCenter
            // 
            this.pnlCenter.Controls.Add(this.pnlPlayMoviePanel);
            this.pnlCenter.Controls.Add(this.pnlBottom);
            resources.ApplyResources(this.pnlCenter, "pnlCenter");
            this.pnlCenter.Name = "pnlCenter";
            // 
            // pnlPlayMoviePanel
            // 
            this.pnlPlayMoviePanel.Controls.Add(this.playMoviePanel);
            this.pnlPlayMoviePanel.Controls.Add(this.pnlDateTime);
            resources.ApplyResources(this.pnlPlayMoviePanel, "pnlPlayMoviePanel");
            this.pnlPlayMoviePanel.Name = "pnlPlayMoviePanel";
            // 
            // playMoviePanel
            // 
            this.playMoviePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.playMoviePanel.ChangeSubCameraSize = false;
            this.playMoviePanel.ChpIndexMain = 0;
            this.playMoviePanel.CountOpenScreens = 1;
            resources.ApplyResources(this.playMoviePanel, "playMoviePanel");
            this.playMoviePanel.FrontNone_flag = false;
            this.playMoviePanel.Gamma = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.playMoviePanel.IsMute = false;
            this.playMoviePanel.IsScreenSettingError = false;
            this.playMoviePanel.IsSetContentsComplete = false;
            this.playMoviePanel.LeftNone_flag = false;
            this.playMoviePanel.MainForm = null;
            this.playMoviePanel.MainFrameTimeSpan = 0;
            this.playMoviePanel.MainIndex = 0;
            this.playMoviePanel.MainNextFrameTimeSpan = 0;
            this.playMoviePanel.MainPosSeek = 0;
            this.playMoviePanel.MainSeek = 0;
            this.playMoviePanel.MainSumFrameTimeSpan = 0;
            this.playMoviePanel.Name = "playMoviePanel";
            this.playMoviePanel.PlaybackScrn = null;
            this.playMoviePanel.PlayMovCtrl = null;
            this.playMoviePanel.PlayMovCtrlIV = null;
            this.playMoviePanel.PlayMovCtrlR = null;
            this.playMoviePanel.PrevWhoIsLeftCamera = DataLibrary.CommonConst.CameraScreen.CENTER_CAMERA;
            this.playMoviePanel.PrevWhoIsMainCamera = DataLibrary.CommonConst.CameraScreen.FRONT_CAMERA;
            this.playMoviePanel.PrevWhoIsRightCamera = DataLibrary.CommonConst.CameraScreen.REAR_CAMERA;
            this.playMoviePanel.RightNone_flag = false;
            this.playMoviePanel.SelectFrame = false;
            this.playMoviePanel.TripMain = null;
            this.playMoviePanel.Value = 0;
            this.playMoviePanel.Volume = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.playMoviePanel.WhoIsLeftCamera = DataLibrary.CommonConst.CameraScreen.CENTER_CAMERA;
            this.playMoviePanel.WhoIsMainCamera = DataLibrary.CommonConst.CameraScreen.FRONT_CAMERA;
            this.playMoviePanel.WhoIsRightCamera = DataLibrary.CommonConst.CameraScreen.REAR_CAMERA;
            this.playMoviePanel.ChangePlayState += new System.EventHandler(this.playMoviePanel_ChangePlayState);
            this.playMoviePanel.UserValueChanged += new System.EventHandler(this.playMoviePanel_UserValueChanged);
            this.playMoviePanel.ValueChanged += new System.EventHandler(this.playMoviePanel_ValueChanged);
            this.playMoviePanel.IndexChanged += new System.EventHandler(this.playMoviePanel_IndexChanged);
            this.playMoviePanel.ValuePlayFirstChanged += new System.EventHandler(this.playMoviePanel_ValuePlayFirstChanged);
            this.playMoviePanel.ChangeZoomState += new System.EventHandler(this.playMoviePanel_ChangeZoomState);
            this.playMoviePanel.PrevTrip += new System.EventHandler(this.playMoviePanel_PrevTrip);
            this.playMoviePanel.NextTrip += new System.EventHandler(this.playMoviePanel_NextTrip);
            this.playMoviePanel.PlayMoveNotFound += new System.EventHandler(this.playMoviePanel_PlayMoveNotFound);
            this.playMoviePanel.PlayMoveFound += new System.EventHandler(this.playMoviePanel_PlayMoveFound);
            this.playMoviePanel.ClickPlayMoveArea += new System.EventHandler(this.playMoviePanel_ClickPlayMoveArea);
            this.playMoviePanel.Resize += new System.EventHandler(this.playMoviePanel_Resize);
            // 
            // pnlDateTime
            // 
            this.pnlDateTime.BackgroundImage = global::SportsDriveRecorder.Properties.Resources.parts_obi_572x31;
            this.pnlDateTime.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pnlDateTime.BorderStyle = SportsDriveRecorder.Controls.BorderStyle.Solid;
            this.pnlDateTime.Controls.Add(this.btnPlaybackScrn);
            this.pnlDateTime.Controls.Add(this.btnFullScreen);
            this.pnlDateTime.Controls.Add(this.lblDateTime);
            resources.ApplyResources(this.pnlDateTime, "pnlDateTime");
            this.pnlDateTime.Name = "pnlDateTime";
            // 
            // btnPlaybackScrn
            // 
            resources.ApplyResources(this.btnPlaybackScrn, "btnPlaybackScrn");
            this.btnPlaybackScrn.Image = global::SportsDriveRecorder.Properties.Resources.button_ScreenSetting;
            this.btnPlaybackScrn.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_ScreenSetting_tonedown;
            this.btnPlaybackScrn.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_ScreenSetting_click;
            this.btnPlaybackScrn.Name = "btnPlaybackScrn";
            this.btnPlaybackScrn.TabStop = false;
            this.toolTip.SetToolTip(this.btnPlaybackScrn, resources.GetString("btnPlaybackScrn.ToolTip"));
            this.btnPlaybackScrn.Click += new System.EventHandler(this.btnPlaybackScrn_Click);
            // 
            // btnFullScreen
            // 
            resources.ApplyResources(this.btnFullScreen, "btnFullScreen");
            this.btnFullScreen.Checked = false;
            this.btnFullScreen.ImageInactive = global::SportsDriveRecorder.Properties.Resources.button_full_screen_off;
            this.btnFullScreen.ImageOff = global::SportsDriveRecorder.Properties.Resources.button_full_screen;
            this.btnFullScreen.ImageOn = global::SportsDriveRecorder.Properties.Resources.button_small_screen_click;
            this.btnFullScreen.Name = "btnFullScreen";
            this.toolTip.SetToolTip(this.btnFullScreen, resources.GetString("btnFullScreen.ToolTip"));
            this.btnFullScreen.EnabledChanged += new System.EventHandler(this.btnFullScreen_EnabledChanged);
            this.btnFullScreen.Click += new System.EventHandler(this.btnFullScreen_Click);
            this.btnFullScreen.Paint += new System.Windows.Forms.PaintEventHandler(this.btnFullScreen_Paint);
            // 
            // lblDateTime
            // 
            this.lblDateTime.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblDateTime, "lblDateTime");
            this.lblDateTime.Name = "lblDateTime";
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = System.Drawing.Color.LightGray;
            this.pnlBottom.BackgroundImage = global::SportsDriveRecorder.Properties.Resources.parts_bg_sv;
            this.pnlBottom.BorderColor = System.Drawing.SystemColors.Control;
            this.pnlBottom.Controls.Add(this.pnlLineChart);
            this.pnlBottom.Controls.Add(this.pnlSpeed);
            this.pnlBottom.Controls.Add(this.pnlCircleChart);
            this.pnlBottom.Controls.Add(this.pnlGraphBottom);
            resources.ApplyResources(this.pnlBottom, "pnlBottom");
            this.pnlBottom.Name = "pnlBottom";
            // 
            // pnlLineChart
            // 
            this.pnlLineChart.BackColor = System.Drawing.Color.Transparent;
            this.pnlLineChart.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pnlLineChart.BorderStyle = SportsDriveRecorder.Controls.BorderStyle.Solid;
            this.pnlLineChart.Controls.Add(this.lineChart);
            resources.ApplyResources(this.pnlLineChart, "pnlLineChart");
            this.pnlLineChart.Name = "pnlLineChart";
            // 
            // lineChart
            // 
            this.lineChart.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lineChart, "lineChart");
            this.lineChart.LegendBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(24)))), ((int)(((byte)(24)))));
            this.lineChart.LegendBorderColor = System.Drawing.Color.Transparent;
            this.lineChart.LineGColor = System.Drawing.Color.DarkOrange;
            this.lineChart.LineVColorGpsOff = System.Drawing.Color.FromArgb(DELTAT_HOSEI_VALUE, DELTAT_HOSEI_VALUE, DELTAT_HOSEI_VALUE);
            this.lineChart.MinimumSpeed = 0F;
            this.lineChart.Name = "lineChart";
            this.lineChart.TabStop = false;
            this.lineChart.VisibleG = true;
            this.lineChart.VisibleV = true;
            this.lineChart.WorkBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lineChart.Paint += new System.Windows.Forms.PaintEventHandler(this.lineChart_Paint);
            this.lineChart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lineChart_MouseDown);
            this.lineChart.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lineChart_MouseMove);
            this.lineChart.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lineChart_MouseUp);
            // 
            // pnlSpeed
            // 
            this.pnlSpeed.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pnlSpeed.BorderStyle = SportsDriveRecorder.Controls.BorderStyle.Solid;
            this.pnlSpeed.Controls.Add(this.sMeterAnalog);
            this.pnlSpeed.Controls.Add(this.sMeterMPHAnalog);
            resources.ApplyResources(this.pnlSpeed, "pnlSpeed");
            this.pnlSpeed.Name = "pnlSpeed";
            // 
            // sMeterAnalog
            // 
            this.sMeterAnalog.BackColor = System.Drawing.Color.Transparent;
            this.sMeterAnalog.BackColorHand = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(243)))), ((int)(((byte)(251)))));
            this.sMeterAnalog.Controls.Add(this.sMeterDigital);
            this.sMeterAnalog.Controls.Add(this.pctKmh);
            this.sMeterAnalog.Duration = 700;
            this.sMeterAnalog.HandImage = global::SportsDriveRecorder.Properties.Resources.parts_speed_meter_bar;
            this.sMeterAnalog.HandImageGpsOff = global::SportsDriveRecorder.Properties.Resources.parts_speed_meter_bar_td;
            resources.ApplyResources(this.sMeterAnalog, "sMeterAnalog");
            this.sMeterAnalog.MeterImage = global::SportsDriveRecorder.Properties.Resources.parts_speed_meter;
            this.sMeterAnalog.MeterRadius = 61;
            this.sMeterAnalog.Name = "sMeterAnalog";
            this.sMeterAnalog.PosHandCenter = new System.Drawing.Point(9, 63);
            this.sMeterAnalog.PosMeterCenter = new System.Drawing.Point(71, 72);
            this.sMeterAnalog.RevisionAngleHand_0km = -109D;
            this.sMeterAnalog.RevisionAngleHand_180km = 109D;
            // 
            // sMeterDigital
            // 
            this.sMeterDigital.BackColor = System.Drawing.Color.Transparent;
            this.sMeterDigital.Duration = 700;
            resources.ApplyResources(this.sMeterDigital, "sMeterDigital");
            this.sMeterDigital.Name = "sMeterDigital";
            // 
            // pctKmh
            // 
            this.pctKmh.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pctKmh, "pctKmh");
            this.pctKmh.Image = global::SportsDriveRecorder.Properties.Resources.parts_kmh;
            this.pctKmh.Name = "pctKmh";
            this.pctKmh.TabStop = false;
            // 
            // sMeterMPHAnalog
            // 
            this.sMeterMPHAnalog.BackColorHand = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(243)))), ((int)(((byte)(251)))));
            this.sMeterMPHAnalog.Controls.Add(this.pctMPH);
            this.sMeterMPHAnalog.Controls.Add(this.sMeterMPHDigital);
            resources.ApplyResources(this.sMeterMPHAnalog, "sMeterMPHAnalog");
            this.sMeterMPHAnalog.Duration = 700;
            this.sMeterMPHAnalog.HandImage = global::SportsDriveRecorder.Properties.Resources.parts_speed_meter_bar;
            this.sMeterMPHAnalog.HandImageGpsOff = global::SportsDriveRecorder.Properties.Resources.parts_speed_meter_bar_td;
            this.sMeterMPHAnalog.MeterImage = global::SportsDriveRecorder.Properties.Resources.parts_speed_meter_MPH;
            this.sMeterMPHAnalog.MeterRadius = 61;
            this.sMeterMPHAnalog.Name = "sMeterMPHAnalog";
            this.sMeterMPHAnalog.PosHandCenter = new System.Drawing.Point(9, 63);
            this.sMeterMPHAnalog.PosMeterCenter = new System.Drawing.Point(71, 72);
            this.sMeterMPHAnalog.RevisionAngleHand_0mile = -109D;
            this.sMeterMPHAnalog.RevisionAngleHand_110mile = 109D;
            // 
            // pctMPH
            // 
            this.pctMPH.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pctMPH, "pctMPH");
            this.pctMPH.Image = global::SportsDriveRecorder.Properties.Resources.parts_MPH;
            this.pctMPH.Name = "pctMPH";
            this.pctMPH.TabStop = false;
            // 
            // sMeterMPHDigital
            // 
            this.sMeterMPHDigital.BackColor = System.Drawing.Color.Transparent;
            this.sMeterMPHDigital.Duration = 700;
            resources.ApplyResources(this.sMeterMPHDigital, "sMeterMPHDigital");
            this.sMeterMPHDigital.Name = "sMeterMPHDigital";
            // 
            // pnlCircleChart
            // 
            this.pnlCircleChart.BackColor = System.Drawing.Color.Transparent;
            this.pnlCircleChart.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pnlCircleChart.BorderStyle = SportsDriveRecorder.Controls.BorderStyle.Solid;
            this.pnlCircleChart.Controls.Add(this.circleChart);
            resources.ApplyResources(this.pnlCircleChart, "pnlCircleChart");
            this.pnlCircleChart.Name = "pnlCircleChart";
            // 
            // circleChart
            // 
            resources.ApplyResources(this.circleChart, "circleChart");
            this.circleChart.BackColor = System.Drawing.Color.Transparent;
            this.circleChart.ChartImage = global::SportsDriveRecorder.Properties.Resources.parts_acceleration;
            this.circleChart.CircleCenter = new System.Drawing.Point(71, 72);
            this.circleChart.CircleSize = new System.Drawing.Size(95, 95);
            this.circleChart.Controls.Add(this.btnMaxG);
            this.circleChart.LineVisible = true;
            this.circleChart.MarkerColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.circleChart.MarkerVisible = true;
            this.circleChart.MaxG = 0.5;
            this.circleChart.Name = "circleChart";
            // 
            // btnMaxG
            // 
            resources.ApplyResources(this.btnMaxG, "btnMaxG");
            this.btnMaxG.BackColor = System.Drawing.Color.Black;
            this.btnMaxG.Image = global::SportsDriveRecorder.Properties.Resources.button_05g;
            this.btnMaxG.ImagePushed = global::SportsDriveRecorder.Properties.Resources.button_05g_click;
            this.btnMaxG.Name = "btnMaxG";
            this.btnMaxG.Click += new System.EventHandler(this.btnMaxG_Click);
            this.btnMaxG.DoubleClick += new System.EventHandler(this.btnMaxG_Click);
            // 
            // pnlGraphBottom
            // 
            this.pnlGraphBottom.BackColor = System.Drawing.Color.Transparent;
            this.pnlGraphBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlGraphBottom.Controls.Add(this.pnlGps);
            this.pnlGraphBottom.Controls.Add(this.pnlGraphButton);
            resources.ApplyResources(this.pnlGraphBottom, "pnlGraphBottom");
            this.pnlGraphBottom.Name = "pnlGraphBottom";
            // 
            // pnlGps
            // 
            this.pnlGps.BackColor = System.Drawing.Color.Transparent;
            this.pnlGps.Controls.Add(this.pctGps);
            resources.ApplyResources(this.pnlGps, "pnlGps");
            this.pnlGps.Name = "pnlGps";
            this.pnlGps.Resize += new System.EventHandler(this.pnlGps_Resize);
            // 
            // pctGps
            // 
            this.pctGps.Image = global::SportsDriveRecorder.Properties.Resources.parts_gps_off;
            resources.ApplyResources(this.pctGps, "pctGps");
            this.pctGps.Name = "pctGps";
            this.pctGps.TabStop = false;
            // 
            // pnlGraphButton
            // 
            this.pnlGraphButton.Controls.Add(this.btnSpeed);
            this.pnlGraphButton.Controls.Add(this.btnCircleChart);
            resources.ApplyResources(this.pnlGraphButton, "pnlGraphButton");
            this.pnlGraphButton.Name = "pnlGraphButton";
            // 
            // btnSpeed
            // 
            this.btnSpeed.Checked = true;
            resources.ApplyResources(this.btnSpeed, "btnSpeed");
            this.btnSpeed.ImageOff = global::SportsDriveRecorder.Properties.Resources.button_speed;
            this.btnSpeed.ImageOn = global::SportsDriveRecorder.Properties.Resources.button_speed_on;
            this.btnSpeed.Name = "btnSpeed";
            this.btnSpeed.CheckedChanged += new System.EventHandler(this.btnSpeed_CheckedChanged);
            // 
            // btnCircleChart
            // 
            this.btnCircleChart.Checked = true;
            this.btnCircleChart.ImageOff = global::SportsDriveRecorder.Properties.Resources.button_circle;
            this.btnCircleChart.ImageOn = global::SportsDriveRecorder.Properties.Resources.button_circle_on;
            resources.ApplyResources(this.btnCircleChart, "btnCircleChart");
            this.btnCircleChart.Name = "btnCircleChart";
            this.btnCircleChart.CheckedChanged += new System.EventHandler(this.btnCircleChart_CheckedChanged);
            // 
            // saveFileDialog
            // 
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // toolTip
            // 
            this.toolTip.ShowAlways = true;
            // 
            // folderBrowserDialog
            // 
            resources.ApplyResources(this.folderBrowserDialog, "folderBrowserDialog");
            // 
            // stopWatchDialog
            // 
            this.stopWatchDialog.BtnPopupVisible = false;
            this.stopWatchDialog.CanMaximize = false;
            resources.ApplyResources(this.stopWatchDialog, "stopWatchDialog");
            this.stopWatchDialog.ControlBox = false;
            this.stopWatchDialog.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.stopWatchDialog.KeyPreview = true;
            this.stopWatchDialog.MaximizeBox = false;
            this.stopWatchDialog.MinimizeBox = false;
            this.stopWatchDialog.Name = "stopWatchDialog";
            this.stopWatchDialog.ShowIcon = false;
            this.stopWatchDialog.ShowInTaskbar = false;
            this.stopWatchDialog.StartSumFrameTimeSpan = 0;
            this.stopWatchDialog.StopSumFrameTimeSpan = 0;
            this.stopWatchDialog.TitleBackgroundImage = null;
            this.stopWatchDialog.TitleImage = global::SportsDriveRecorder.Properties.Resources.parts_stopwatch_obi_defalt;
            this.stopWatchDialog.ChangeLapList += new System.EventHandler(this.stopWatchDialog_ChangeLapList);
            this.stopWatchDialog.VisibleChanged += new System.EventHandler(this.stopWatchDialog_VisibleChanged);
            // 
            // customDataGridViewImageColumn1
            // 
            this.customDataGridViewImageColumn1.DataPropertyName = "colRecThumb";
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle16.NullValue = null;
            this.customDataGridViewImageColumn1.DefaultCellStyle = dataGridViewCellStyle16;
            resources.ApplyResources(this.customDataGridViewImageColumn1, "customDataGridViewImageColumn1");
            this.customDataGridViewImageColumn1.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_samuneiru_obi_moji;
            this.customDataGridViewImageColumn1.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn1.Name = "customDataGridViewImageColumn1";
            this.customDataGridViewImageColumn1.ReadOnly = true;
            this.customDataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn2
            // 
            this.customDataGridViewImageColumn2.DataPropertyName = "colChapterThumb";
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle17.NullValue = null;
            this.customDataGridViewImageColumn2.DefaultCellStyle = dataGridViewCellStyle17;
            resources.ApplyResources(this.customDataGridViewImageColumn2, "customDataGridViewImageColumn2");
            this.customDataGridViewImageColumn2.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_samuneiru_obi_moji;
            this.customDataGridViewImageColumn2.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn2.Name = "customDataGridViewImageColumn2";
            this.customDataGridViewImageColumn2.ReadOnly = true;
            this.customDataGridViewImageColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn3
            // 
            this.customDataGridViewImageColumn3.DataPropertyName = "colEventThumb";
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle18.NullValue = null;
            this.customDataGridViewImageColumn3.DefaultCellStyle = dataGridViewCellStyle18;
            resources.ApplyResources(this.customDataGridViewImageColumn3, "customDataGridViewImageColumn3");
            this.customDataGridViewImageColumn3.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_samuneiru_obi_moji;
            this.customDataGridViewImageColumn3.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn3.Name = "customDataGridViewImageColumn3";
            this.customDataGridViewImageColumn3.ReadOnly = true;
            this.customDataGridViewImageColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn4
            // 
            this.customDataGridViewImageColumn4.DataPropertyName = "colSurveillanceThumb";
            this.customDataGridViewImageColumn4.DefaultCellStyle = dataGridViewCellStyle19;
            resources.ApplyResources(this.customDataGridViewImageColumn4, "customDataGridViewImageColumn4");
            this.customDataGridViewImageColumn4.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_samuneiru_obi_moji;
            this.customDataGridViewImageColumn4.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn4.Name = "customDataGridViewImageColumn4";
            this.customDataGridViewImageColumn4.ReadOnly = true;
            this.customDataGridViewImageColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn5
            // 
            this.customDataGridViewImageColumn5.DataPropertyName = "colAdventureThumb";
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle20.NullValue = null;
            this.customDataGridViewImageColumn5.DefaultCellStyle = dataGridViewCellStyle20;
            resources.ApplyResources(this.customDataGridViewImageColumn5, "customDataGridViewImageColumn5");
            this.customDataGridViewImageColumn5.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_samuneiru_obi_moji;
            this.customDataGridViewImageColumn5.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn5.Name = "customDataGridViewImageColumn5";
            this.customDataGridViewImageColumn5.ReadOnly = true;
            this.customDataGridViewImageColumn5.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn6
            // 
            this.customDataGridViewImageColumn6.DataPropertyName = "colRecThumb";
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle21.NullValue = null;
            this.customDataGridViewImageColumn6.DefaultCellStyle = dataGridViewCellStyle21;
            resources.ApplyResources(this.customDataGridViewImageColumn6, "customDataGridViewImageColumn6");
            this.customDataGridViewImageColumn6.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_samuneiru_obi_moji_defalt;
            this.customDataGridViewImageColumn6.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn6.Name = "customDataGridViewImageColumn6";
            this.customDataGridViewImageColumn6.ReadOnly = true;
            this.customDataGridViewImageColumn6.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn7
            // 
            this.customDataGridViewImageColumn7.DataPropertyName = "colChapterThumb";
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle22.NullValue = null;
            this.customDataGridViewImageColumn7.DefaultCellStyle = dataGridViewCellStyle22;
            resources.ApplyResources(this.customDataGridViewImageColumn7, "customDataGridViewImageColumn7");
            this.customDataGridViewImageColumn7.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_samuneiru_obi_moji_defalt;
            this.customDataGridViewImageColumn7.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn7.Name = "customDataGridViewImageColumn7";
            this.customDataGridViewImageColumn7.ReadOnly = true;
            this.customDataGridViewImageColumn7.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn8
            // 
            this.customDataGridViewImageColumn8.DataPropertyName = "colEventThumb";
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle23.NullValue = null;
            this.customDataGridViewImageColumn8.DefaultCellStyle = dataGridViewCellStyle23;
            resources.ApplyResources(this.customDataGridViewImageColumn8, "customDataGridViewImageColumn8");
            this.customDataGridViewImageColumn8.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_samuneiru_obi_moji_defalt;
            this.customDataGridViewImageColumn8.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn8.Name = "customDataGridViewImageColumn8";
            this.customDataGridViewImageColumn8.ReadOnly = true;
            this.customDataGridViewImageColumn8.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn9
            // 
            this.customDataGridViewImageColumn9.DataPropertyName = "colSurveillanceThumb";
            this.customDataGridViewImageColumn9.DefaultCellStyle = dataGridViewCellStyle24;
            resources.ApplyResources(this.customDataGridViewImageColumn9, "customDataGridViewImageColumn9");
            this.customDataGridViewImageColumn9.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_samuneiru_obi_moji_defalt;
            this.customDataGridViewImageColumn9.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn9.Name = "customDataGridViewImageColumn9";
            this.customDataGridViewImageColumn9.ReadOnly = true;
            this.customDataGridViewImageColumn9.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn10
            // 
            this.customDataGridViewImageColumn10.DataPropertyName = "colAdventureThumb";
            dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle25.NullValue = null;
            this.customDataGridViewImageColumn10.DefaultCellStyle = dataGridViewCellStyle25;
            resources.ApplyResources(this.customDataGridViewImageColumn10, "customDataGridViewImageColumn10");
            this.customDataGridViewImageColumn10.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_samuneiru_obi_moji_defalt;
            this.customDataGridViewImageColumn10.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn10.Name = "customDataGridViewImageColumn10";
            this.customDataGridViewImageColumn10.ReadOnly = true;
            this.customDataGridViewImageColumn10.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn11
            // 
            this.customDataGridViewImageColumn11.DataPropertyName = "colRecThumb";
            dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle26.NullValue = null;
            this.customDataGridViewImageColumn11.DefaultCellStyle = dataGridViewCellStyle26;
            resources.ApplyResources(this.customDataGridViewImageColumn11, "customDataGridViewImageColumn11");
            this.customDataGridViewImageColumn11.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn11.Name = "customDataGridViewImageColumn11";
            this.customDataGridViewImageColumn11.ReadOnly = true;
            this.customDataGridViewImageColumn11.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn12
            // 
            this.customDataGridViewImageColumn12.DataPropertyName = "colChapterThumb";
            dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle27.NullValue = null;
            this.customDataGridViewImageColumn12.DefaultCellStyle = dataGridViewCellStyle27;
            resources.ApplyResources(this.customDataGridViewImageColumn12, "customDataGridViewImageColumn12");
            this.customDataGridViewImageColumn12.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_samuneiru_obi_moji_defalt;
            this.customDataGridViewImageColumn12.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn12.Name = "customDataGridViewImageColumn12";
            this.customDataGridViewImageColumn12.ReadOnly = true;
            this.customDataGridViewImageColumn12.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn13
            // 
            this.customDataGridViewImageColumn13.DataPropertyName = "colEventThumb";
            dataGridViewCellStyle28.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle28.NullValue = null;
            this.customDataGridViewImageColumn13.DefaultCellStyle = dataGridViewCellStyle28;
            resources.ApplyResources(this.customDataGridViewImageColumn13, "customDataGridViewImageColumn13");
            this.customDataGridViewImageColumn13.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_samuneiru_obi_moji_defalt;
            this.customDataGridViewImageColumn13.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn13.Name = "customDataGridViewImageColumn13";
            this.customDataGridViewImageColumn13.ReadOnly = true;
            this.customDataGridViewImageColumn13.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn14
            // 
            this.customDataGridViewImageColumn14.DataPropertyName = "colSurveillanceThumb";
            this.customDataGridViewImageColumn14.DefaultCellStyle = dataGridViewCellStyle29;
            resources.ApplyResources(this.customDataGridViewImageColumn14, "customDataGridViewImageColumn14");
            this.customDataGridViewImageColumn14.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_samuneiru_obi_moji_defalt;
            this.customDataGridViewImageColumn14.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn14.Name = "customDataGridViewImageColumn14";
            this.customDataGridViewImageColumn14.ReadOnly = true;
            this.customDataGridViewImageColumn14.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn15
            // 
            this.customDataGridViewImageColumn15.DataPropertyName = "colAdventureThumb";
            dataGridViewCellStyle30.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle30.NullValue = null;
            this.customDataGridViewImageColumn15.DefaultCellStyle = dataGridViewCellStyle30;
            resources.ApplyResources(this.customDataGridViewImageColumn15, "customDataGridViewImageColumn15");
            this.customDataGridViewImageColumn15.ImageHeader = global::SportsDriveRecorder.Properties.Resources.parts_samuneiru_obi_moji_defalt;
            this.customDataGridViewImageColumn15.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn15.Name = "customDataGridViewImageColumn15";
            this.customDataGridViewImageColumn15.ReadOnly = true;
            this.customDataGridViewImageColumn15.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn16
            // 
            this.customDataGridViewImageColumn16.DataPropertyName = "colRecThumb";
            dataGridViewCellStyle31.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle31.NullValue = null;
            this.customDataGridViewImageColumn16.DefaultCellStyle = dataGridViewCellStyle31;
            resources.ApplyResources(this.customDataGridViewImageColumn16, "customDataGridViewImageColumn16");
            this.customDataGridViewImageColumn16.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn16.Name = "customDataGridViewImageColumn16";
            this.customDataGridViewImageColumn16.ReadOnly = true;
            this.customDataGridViewImageColumn16.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn17
            // 
            this.customDataGridViewImageColumn17.DataPropertyName = "colChapterThumb";
            dataGridViewCellStyle32.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle32.NullValue = null;
            this.customDataGridViewImageColumn17.DefaultCellStyle = dataGridViewCellStyle32;
            resources.ApplyResources(this.customDataGridViewImageColumn17, "customDataGridViewImageColumn17");
            this.customDataGridViewImageColumn17.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn17.Name = "customDataGridViewImageColumn17";
            this.customDataGridViewImageColumn17.ReadOnly = true;
            this.customDataGridViewImageColumn17.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn18
            // 
            this.customDataGridViewImageColumn18.DataPropertyName = "colEventThumb";
            dataGridViewCellStyle33.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle33.NullValue = null;
            this.customDataGridViewImageColumn18.DefaultCellStyle = dataGridViewCellStyle33;
            resources.ApplyResources(this.customDataGridViewImageColumn18, "customDataGridViewImageColumn18");
            this.customDataGridViewImageColumn18.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn18.Name = "customDataGridViewImageColumn18";
            this.customDataGridViewImageColumn18.ReadOnly = true;
            this.customDataGridViewImageColumn18.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn19
            // 
            this.customDataGridViewImageColumn19.DataPropertyName = "colSurveillanceThumb";
            dataGridViewCellStyle34.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle34.NullValue = null;
            this.customDataGridViewImageColumn19.DefaultCellStyle = dataGridViewCellStyle34;
            resources.ApplyResources(this.customDataGridViewImageColumn19, "customDataGridViewImageColumn19");
            this.customDataGridViewImageColumn19.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn19.Name = "customDataGridViewImageColumn19";
            this.customDataGridViewImageColumn19.ReadOnly = true;
            this.customDataGridViewImageColumn19.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn20
            // 
            this.customDataGridViewImageColumn20.DataPropertyName = "colRecThumb";
            dataGridViewCellStyle35.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle35.NullValue = null;
            this.customDataGridViewImageColumn20.DefaultCellStyle = dataGridViewCellStyle35;
            resources.ApplyResources(this.customDataGridViewImageColumn20, "customDataGridViewImageColumn20");
            this.customDataGridViewImageColumn20.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn20.Name = "customDataGridViewImageColumn20";
            this.customDataGridViewImageColumn20.ReadOnly = true;
            this.customDataGridViewImageColumn20.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn21
            // 
            this.customDataGridViewImageColumn21.DataPropertyName = "colChapterThumb";
            dataGridViewCellStyle36.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle36.NullValue = null;
            this.customDataGridViewImageColumn21.DefaultCellStyle = dataGridViewCellStyle36;
            resources.ApplyResources(this.customDataGridViewImageColumn21, "customDataGridViewImageColumn21");
            this.customDataGridViewImageColumn21.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn21.Name = "customDataGridViewImageColumn21";
            this.customDataGridViewImageColumn21.ReadOnly = true;
            this.customDataGridViewImageColumn21.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn22
            // 
            this.customDataGridViewImageColumn22.DataPropertyName = "colEventThumb";
            dataGridViewCellStyle37.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle37.NullValue = null;
            this.customDataGridViewImageColumn22.DefaultCellStyle = dataGridViewCellStyle37;
            resources.ApplyResources(this.customDataGridViewImageColumn22, "customDataGridViewImageColumn22");
            this.customDataGridViewImageColumn22.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn22.Name = "customDataGridViewImageColumn22";
            this.customDataGridViewImageColumn22.ReadOnly = true;
            this.customDataGridViewImageColumn22.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // customDataGridViewImageColumn23
            // 
            this.customDataGridViewImageColumn23.DataPropertyName = "colSurveillanceThumb";
            dataGridViewCellStyle38.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle38.NullValue = null;
            this.customDataGridViewImageColumn23.DefaultCellStyle = dataGridViewCellStyle38;
            resources.ApplyResources(this.customDataGridViewImageColumn23, "customDataGridViewImageColumn23");
            this.customDataGridViewImageColumn23.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Stretch;
            this.customDataGridViewImageColumn23.Name = "customDataGridViewImageColumn23";
            this.customDataGridViewImageColumn23.ReadOnly = true;
            this.customDataGridViewImageColumn23.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // frmMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlCenter);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlRight);
            this.Controls.Add(this.menuStrip);
            this.ForeColor = System.Drawing.Color.White;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "frmMain";
            this.Activated += new System.EventHandler(this.frmMain_Activated);
            this.Deactivate += new System.EventHandler(this.frmMain_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            this.pnlTop.ResumeLayout(false);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.pnlRight.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabRec.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblRec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblChapter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblEvent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblSurveillance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblAdventure)).EndInit();
            this.tabChapter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvChapter)).EndInit();
            this.tabEvent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvEvent)).EndInit();
            this.tabSurveillance.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSurveillance)).EndInit();
            this.pnlMap.ResumeLayout(false);
            this.pnlMapMain.ResumeLayout(false);
            this.pnlMapBar.ResumeLayout(false);
            this.pnlMapButton.ResumeLayout(false);
            this.pnlCenter.ResumeLayout(false);
            this.pnlPlayMoviePanel.ResumeLayout(false);
            this.pnlDateTime.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.pnlLineChart.ResumeLayout(false);
            this.pnlSpeed.ResumeLayout(false);
            this.sMeterAnalog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctKmh)).EndInit();
            this.sMeterMPHAnalog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctMPH)).EndInit();
            this.pnlCircleChart.ResumeLayout(false);
            this.pnlCircleChart.PerformLayout();
            this.circleChart.ResumeLayout(false);
            this.pnlGraphBottom.ResumeLayout(false);
            this.pnlGps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctGps)).EndInit();
            this.pnlGraphButton.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
