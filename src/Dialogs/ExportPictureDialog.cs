using SportsDriveRecorder.Const;
using SportsDriveRecorder.Properties;
using SportsDriveRecorder.Util;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// Asks where the snapshot of the current frame is saved (folder and file name) and which
    /// data are written on it. PathExport comes in as the folder and goes out, after OK, as the
    /// full path of the JPEG file. For a video that was already cut the data written on it are
    /// fixed by the video, so the check boxes cannot be changed. ExportMovieDialog asks the same
    /// for a cut of the movie and derives from this dialog.
    /// </summary>
    public class ExportPictureDialog : CustomDialog
    {
        private const string EXTENSION_JPG = ".jpg";

        private readonly string extension;
        private bool isCutVideo;
        private string pathExport;
        private bool chkDatetime;
        private bool chkSpeed;
        private bool chkAcceleration;
        private bool chkPoint;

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
        protected Button btnOk;
        protected Button btnCancel;

        /// <summary>
        /// The display mode does not change what is asked.
        /// </summary>
        public ExportPictureDialog(CommonConst.DispMode dispMode, bool isCutVideo)
            : this(isCutVideo, EXTENSION_JPG, 0)
        {
            this.ClientSize = new Size(386, 198);
            this.Name = "ExportPictureDialog";
            this.Title = "Snapshot";
        }

        /// <summary>
        /// Lays out the folder, file name and check box rows top pixels lower than the snapshot
        /// dialog does, for the given file extension; the Save and Cancel buttons go below them.
        /// </summary>
        protected ExportPictureDialog(bool isCutVideo, string extension, int top)
        {
            this.isCutVideo = isCutVideo;
            this.extension = extension;
            InitializeComponent(top);
            this.StartPosition = FormStartPosition.Manual;
        }

        /// <summary>
        /// In: the folder of the last export (or the file saved last time). Out: the file to
        /// write. Read by the caller after the dialog has closed.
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
            txtFolder.Text = GetFolder(pathExport);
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

        /// <summary>
        /// The folder to start from: the given path when it is a folder, otherwise the folder of
        /// the given file (the caller keeps the file exported last in its folder setting).
        /// </summary>
        internal static string GetFolder(string path)
        {
            if (string.IsNullOrEmpty(path) || Directory.Exists(path))
            {
                return path;
            }
            return Path.GetDirectoryName(path);
        }

        /// <summary>
        /// Checks the folder and the file name that were entered and returns the file path, or
        /// null after telling the user what is wrong.
        /// </summary>
        internal static string GetExportPath(IWin32Window owner, TextBox txtFolder, TextBox txtFileName, string extension)
        {
            if (string.IsNullOrEmpty(txtFolder.Text) || !FileUtil.CheckInvalidPath(txtFolder.Text) || !Directory.Exists(txtFolder.Text))
            {
                MessageBox.Show(owner, Resources.MessageBoxFileNotFound, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                txtFolder.Focus();
                return null;
            }
            if (string.IsNullOrEmpty(txtFileName.Text))
            {
                MessageBox.Show(owner, Resources.MessageBoxNeedFileName, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                txtFileName.Focus();
                return null;
            }
            if (!FileUtil.CheckInvalidFileName(txtFileName.Text) || txtFileName.Text.StartsWith("."))
            {
                MessageBox.Show(owner, Resources.MessageBoxValidFileName, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                txtFileName.Focus();
                return null;
            }
            return Path.Combine(txtFolder.Text, txtFileName.Text + extension);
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

        /// <summary>
        /// Checked on Save before the folder and the file name; false keeps the dialog open.
        /// </summary>
        protected virtual bool CanExport()
        {
            return true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!CanExport())
            {
                return;
            }
            string path = GetExportPath(this, txtFolder, txtFileName, extension);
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

        private void InitializeComponent(int top)
        {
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
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFolder / txtFolder / btnFolder
            // 
            this.lblFolder.Location = new Point(12, top + 12);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new Size(80, 22);
            this.lblFolder.Text = "Folder";
            this.lblFolder.TextAlign = ContentAlignment.MiddleLeft;
            this.txtFolder.Location = new Point(96, top + 12);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new Size(240, 22);
            this.txtFolder.TabIndex = 0;
            this.btnFolder.Location = new Point(340, top + 11);
            this.btnFolder.Name = "btnFolder";
            this.btnFolder.Size = new Size(32, 24);
            this.btnFolder.TabIndex = 1;
            this.btnFolder.Text = "...";
            this.btnFolder.Click += new EventHandler(this.btnFolder_Click);
            // 
            // lblFileName / txtFileName / lblExtension
            // 
            this.lblFileName.Location = new Point(12, top + 42);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new Size(80, 22);
            this.lblFileName.Text = "File name";
            this.lblFileName.TextAlign = ContentAlignment.MiddleLeft;
            this.txtFileName.Location = new Point(96, top + 42);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new Size(240, 22);
            this.txtFileName.TabIndex = 2;
            this.lblExtension.Location = new Point(340, top + 42);
            this.lblExtension.Name = "lblExtension";
            this.lblExtension.Size = new Size(40, 22);
            this.lblExtension.Text = extension;
            this.lblExtension.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // check boxes
            // 
            this.cbDatetime.Location = new Point(96, top + 72);
            this.cbDatetime.Name = "cbDatetime";
            this.cbDatetime.Size = new Size(130, 22);
            this.cbDatetime.TabIndex = 3;
            this.cbDatetime.Text = "Date and time";
            this.cbSpeed.Location = new Point(230, top + 72);
            this.cbSpeed.Name = "cbSpeed";
            this.cbSpeed.Size = new Size(130, 22);
            this.cbSpeed.TabIndex = 4;
            this.cbSpeed.Text = "Speed";
            this.cbAcceleration.Location = new Point(96, top + 98);
            this.cbAcceleration.Name = "cbAcceleration";
            this.cbAcceleration.Size = new Size(130, 22);
            this.cbAcceleration.TabIndex = 5;
            this.cbAcceleration.Text = "Acceleration";
            this.cbPoint.Location = new Point(230, top + 98);
            this.cbPoint.Name = "cbPoint";
            this.cbPoint.Size = new Size(130, 22);
            this.cbPoint.TabIndex = 6;
            this.cbPoint.Text = "Position";
            // 
            // pnlMain
            // 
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
            this.AddOkCancelButtons(out this.btnOk, out this.btnCancel, new Point(204, top + 132), new EventHandler(this.btnOk_Click));
            this.btnOk.Text = "Save";
            // 
            // ExportPictureDialog
            // 
            this.BtnPopupVisible = false;
            this.ShowInTaskbar = false;
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
