using DataLibrary.Pictures.Types;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Properties;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// Asks where the selected range of the movie is saved (folder and file name) and which data
    /// are burned in. PathExport comes in as the folder and goes out, after OK, as the full path
    /// of the MP4 file; the properties are plain values because the cut reads them on a worker
    /// thread. OK saves, Abort drops the selection, Cancel keeps it. For a video that was already
    /// cut the burned-in data are fixed by the video, so the check boxes cannot be changed.
    /// </summary>
    public class ExportMovieDialog : CustomDialog
    {
        private const string EXTENSION_MP4 = ".mp4";

        private int startSumFrameTimeSpan;
        private int endSumFrameTimeSpan;
        private bool isCutVideo;
        private string pathExport;
        private bool chkDatetime;
        private bool chkSpeed;
        private bool chkAcceleration;
        private bool chkPoint;

        private Label lblLength;
        private Label lblFolder;
        private TextBox txtFolder;
        private Button btnFolder;
        private Label lblFileName;
        private TextBox txtFileName;
        private Label lblExtension;
        private CheckBox cbDatetime;
        private CheckBox cbSpeed;
        private CheckBox cbAcceleration;
        private CheckBox cbPoint;
        private Button btnOk;
        private Button btnClear;
        private Button btnCancel;

        /// <summary>
        /// The range is given as summed frame time spans (ms). The display mode and the record
        /// type do not change what is asked.
        /// </summary>
        public ExportMovieDialog(int startSumFrameTimeSpan, int endSumFrameTimeSpan, CommonConst.DispMode dispMode, bool isCutVideo, RecType recMode)
        {
            this.startSumFrameTimeSpan = startSumFrameTimeSpan;
            this.endSumFrameTimeSpan = endSumFrameTimeSpan;
            this.isCutVideo = isCutVideo;
            InitializeComponent();
            this.StartPosition = FormStartPosition.Manual;
        }

        /// <summary>
        /// In: the folder of the last export (or the file saved last time). Out: the file to
        /// write.
        /// </summary>
        public string PathExport
        {
            get { return pathExport; }
            set { pathExport = value; }
        }

        public bool ChkDatetime
        {
            get { return chkDatetime; }
            set { chkDatetime = value; }
        }

        public bool ChkSpeed
        {
            get { return chkSpeed; }
            set { chkSpeed = value; }
        }

        public bool ChkAcceleration
        {
            get { return chkAcceleration; }
            set { chkAcceleration = value; }
        }

        public bool ChkPoint
        {
            get { return chkPoint; }
            set { chkPoint = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            TimeSpan length = TimeSpan.FromMilliseconds(endSumFrameTimeSpan - startSumFrameTimeSpan);
            lblLength.Text = string.Format("Length {0}:{1:00}:{2:00}.{3:000}", (int)length.TotalHours, length.Minutes, length.Seconds, length.Milliseconds);
            txtFolder.Text = ExportPictureDialog.GetFolder(pathExport);
            txtFileName.Text = DateTime.Now.ToString("yyyyMMddHHmmss");
            cbDatetime.Checked = chkDatetime;
            cbSpeed.Checked = chkSpeed;
            cbAcceleration.Checked = chkAcceleration;
            cbPoint.Checked = chkPoint;
            cbDatetime.Enabled = !isCutVideo;
            cbSpeed.Enabled = !isCutVideo;
            cbAcceleration.Enabled = !isCutVideo;
            cbPoint.Enabled = !isCutVideo;
        }

        private void btnFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = txtFolder.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtFolder.Text = dialog.SelectedPath;
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The cut must be between 2 seconds and 30 minutes long.
            int length = endSumFrameTimeSpan - startSumFrameTimeSpan;
            if (length < CommonConst.MIN_CUTMOVIE || length > CommonConst.MAX_CUTMOVIE)
            {
                MessageBox.Show(this, Resources.MessageBoxUnableSaveRange, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            string path = ExportPictureDialog.GetExportPath(this, txtFolder, txtFileName, EXTENSION_MP4);
            if (path == null)
            {
                return;
            }
            pathExport = path;
            chkDatetime = cbDatetime.Checked;
            chkSpeed = cbSpeed.Checked;
            chkAcceleration = cbAcceleration.Checked;
            chkPoint = cbPoint.Checked;
            this.DialogResult = DialogResult.OK;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Abort;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            this.lblLength = new Label();
            this.lblFolder = new Label();
            this.txtFolder = new TextBox();
            this.btnFolder = new Button();
            this.lblFileName = new Label();
            this.txtFileName = new TextBox();
            this.lblExtension = new Label();
            this.cbDatetime = new CheckBox();
            this.cbSpeed = new CheckBox();
            this.cbAcceleration = new CheckBox();
            this.cbPoint = new CheckBox();
            this.btnOk = new Button();
            this.btnClear = new Button();
            this.btnCancel = new Button();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblLength
            // 
            this.lblLength.Location = new Point(12, 8);
            this.lblLength.Name = "lblLength";
            this.lblLength.Size = new Size(360, 22);
            this.lblLength.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblFolder / txtFolder / btnFolder
            // 
            this.lblFolder.Location = new Point(12, 36);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new Size(80, 22);
            this.lblFolder.Text = "Folder";
            this.lblFolder.TextAlign = ContentAlignment.MiddleLeft;
            this.txtFolder.Location = new Point(96, 36);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new Size(240, 22);
            this.txtFolder.TabIndex = 0;
            this.btnFolder.Location = new Point(340, 35);
            this.btnFolder.Name = "btnFolder";
            this.btnFolder.Size = new Size(32, 24);
            this.btnFolder.TabIndex = 1;
            this.btnFolder.Text = "...";
            this.btnFolder.Click += new EventHandler(this.btnFolder_Click);
            // 
            // lblFileName / txtFileName / lblExtension
            // 
            this.lblFileName.Location = new Point(12, 66);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new Size(80, 22);
            this.lblFileName.Text = "File name";
            this.lblFileName.TextAlign = ContentAlignment.MiddleLeft;
            this.txtFileName.Location = new Point(96, 66);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new Size(240, 22);
            this.txtFileName.TabIndex = 2;
            this.lblExtension.Location = new Point(340, 66);
            this.lblExtension.Name = "lblExtension";
            this.lblExtension.Size = new Size(40, 22);
            this.lblExtension.Text = EXTENSION_MP4;
            this.lblExtension.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // check boxes
            // 
            this.cbDatetime.Location = new Point(96, 96);
            this.cbDatetime.Name = "cbDatetime";
            this.cbDatetime.Size = new Size(130, 22);
            this.cbDatetime.TabIndex = 3;
            this.cbDatetime.Text = "Date and time";
            this.cbSpeed.Location = new Point(230, 96);
            this.cbSpeed.Name = "cbSpeed";
            this.cbSpeed.Size = new Size(130, 22);
            this.cbSpeed.TabIndex = 4;
            this.cbSpeed.Text = "Speed";
            this.cbAcceleration.Location = new Point(96, 122);
            this.cbAcceleration.Name = "cbAcceleration";
            this.cbAcceleration.Size = new Size(130, 22);
            this.cbAcceleration.TabIndex = 5;
            this.cbAcceleration.Text = "Acceleration";
            this.cbPoint.Location = new Point(230, 122);
            this.cbPoint.Name = "cbPoint";
            this.cbPoint.Size = new Size(130, 22);
            this.cbPoint.TabIndex = 6;
            this.cbPoint.Text = "Position";
            // 
            // btnOk / btnClear / btnCancel
            // 
            this.btnOk.Location = new Point(116, 156);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(80, 28);
            this.btnOk.TabIndex = 7;
            this.btnOk.Text = "Save";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnClear.Location = new Point(204, 156);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(80, 28);
            this.btnClear.TabIndex = 8;
            this.btnClear.Text = "Clear range";
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            this.btnCancel.Location = new Point(292, 156);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 28);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.lblLength);
            this.pnlMain.Controls.Add(this.lblFolder);
            this.pnlMain.Controls.Add(this.txtFolder);
            this.pnlMain.Controls.Add(this.btnFolder);
            this.pnlMain.Controls.Add(this.lblFileName);
            this.pnlMain.Controls.Add(this.txtFileName);
            this.pnlMain.Controls.Add(this.lblExtension);
            this.pnlMain.Controls.Add(this.cbDatetime);
            this.pnlMain.Controls.Add(this.cbSpeed);
            this.pnlMain.Controls.Add(this.cbAcceleration);
            this.pnlMain.Controls.Add(this.cbPoint);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Controls.Add(this.btnClear);
            this.pnlMain.Controls.Add(this.btnCancel);
            // 
            // ExportMovieDialog
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.BtnPopupVisible = false;
            this.ClientSize = new Size(386, 222);
            this.Name = "ExportMovieDialog";
            this.ShowInTaskbar = false;
            this.Title = Resources.TITLE_SCREEN_CUT;
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
