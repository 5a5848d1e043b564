using DataLibrary.Pictures.Types;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// Asks where the selected range of the movie is saved (folder and file name) and which data
    /// are burned in, as ExportPictureDialog does for a snapshot. PathExport comes in as the folder
    /// and goes out, after OK, as the full path of the MP4 file; the properties are plain values
    /// because the cut reads them on a worker thread. OK saves, Abort drops the selection, Cancel
    /// keeps it. For a video that was already cut the burned-in data are fixed by the video, so the
    /// check boxes cannot be changed.
    /// </summary>
    public class ExportMovieDialog : ExportPictureDialog
    {
        private const string EXTENSION_MP4 = ".mp4";

        /// <summary>
        /// Height of the length row above the rows the snapshot dialog has.
        /// </summary>
        private const int LENGTH_ROW_HEIGHT = 24;

        private int startSumFrameTimeSpan;
        private int endSumFrameTimeSpan;

        private Label lblLength;
        private Button btnClear;

        /// <summary>
        /// The range is given as summed frame time spans (ms). The display mode and the record
        /// type do not change what is asked.
        /// </summary>
        public ExportMovieDialog(int startSumFrameTimeSpan, int endSumFrameTimeSpan, CommonConst.DispMode dispMode, bool isCutVideo, RecType recMode)
            : base(isCutVideo, EXTENSION_MP4, LENGTH_ROW_HEIGHT)
        {
            this.startSumFrameTimeSpan = startSumFrameTimeSpan;
            this.endSumFrameTimeSpan = endSumFrameTimeSpan;
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            TimeSpan length = TimeSpan.FromMilliseconds(endSumFrameTimeSpan - startSumFrameTimeSpan);
            lblLength.Text = string.Format("Length {0}:{1:00}:{2:00}.{3:000}", (int)length.TotalHours, length.Minutes, length.Seconds, length.Milliseconds);
        }

        /// <summary>
        /// The cut must be between 2 seconds and 30 minutes long.
        /// </summary>
        protected override bool CanExport()
        {
            int length = endSumFrameTimeSpan - startSumFrameTimeSpan;
            if (length < CommonConst.MIN_CUTMOVIE || length > CommonConst.MAX_CUTMOVIE)
            {
                MessageBox.Show(this, Resources.MessageBoxUnableSaveRange, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
            return true;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Abort;
        }

        /// <summary>
        /// Adds the length row above the snapshot dialog's rows and the Clear range button between
        /// Save and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblLength = new Label();
            this.btnClear = new Button();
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
            // btnOk / btnClear / btnCancel
            // 
            this.btnOk.Location = new Point(123, 156);
            this.btnClear.Location = new Point(204, 156);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(75, 25);
            this.btnClear.TabIndex = 8;
            this.btnClear.Text = "Clear range";
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            this.btnCancel.TabIndex = 9;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.lblLength);
            this.pnlMain.Controls.Add(this.btnClear);
            // 
            // ExportMovieDialog
            // 
            this.ClientSize = new Size(386, 222);
            this.Name = "ExportMovieDialog";
            this.Title = Resources.TITLE_SCREEN_CUT;
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
