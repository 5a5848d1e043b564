using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// Runs a job on a BackgroundWorker while showing its progress. The DoWork handlers receive
    /// the worker itself as sender and the constructor's argument as e.Argument; they report a
    /// percentage with a text and watch CancellationPending.
    /// The dialog closes with OK when the job finished (Result holds e.Result), Cancel when it
    /// was cancelled (Result stays null) and Abort when it threw (Error holds the exception).
    /// </summary>
    public class TaskProgressDialog : CustomDialog
    {
        private BackgroundWorker worker;
        private object argument;
        private object result = null;
        private Exception error = null;

        private Label lblComment;
        private Label lblProgress;
        private ProgressBar progressBar;
        private Button btnCancel;

        /// <summary>
        /// The job; it runs on the worker thread.
        /// </summary>
        public event DoWorkEventHandler DoWork;

        public TaskProgressDialog(string title, object argument)
        {
            this.argument = argument;

            this.worker = new BackgroundWorker();
            this.worker.WorkerReportsProgress = true;
            this.worker.WorkerSupportsCancellation = true;
            this.worker.DoWork += new DoWorkEventHandler(this.worker_DoWork);
            this.worker.ProgressChanged += new ProgressChangedEventHandler(this.worker_ProgressChanged);
            this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);

            this.lblComment = new Label();
            this.lblComment.AutoSize = false;
            this.lblComment.Location = new Point(12, 10);
            this.lblComment.Size = new Size(356, 20);
            this.lblComment.Name = "lblComment";

            this.lblProgress = new Label();
            this.lblProgress.AutoSize = false;
            this.lblProgress.Location = new Point(12, 34);
            this.lblProgress.Size = new Size(356, 20);
            this.lblProgress.Name = "lblProgress";

            this.progressBar = new ProgressBar();
            this.progressBar.Location = new Point(12, 58);
            this.progressBar.Size = new Size(356, 20);
            this.progressBar.Minimum = 0;
            this.progressBar.Maximum = 100;
            this.progressBar.Name = "progressBar";

            this.btnCancel = new Button();
            this.btnCancel.Location = new Point(293, 88);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

            this.pnlMain.Controls.Add(this.lblComment);
            this.pnlMain.Controls.Add(this.lblProgress);
            this.pnlMain.Controls.Add(this.progressBar);
            this.pnlMain.Controls.Add(this.btnCancel);

            this.Title = title;
            this.BtnPopupVisible = false;
            this.BtnCloseVisible = false;
            this.ClientSize = new Size(380, 150);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Text shown above the progress text.
        /// </summary>
        public string Comment
        {
            set { this.lblComment.Text = value; }
        }

        /// <summary>
        /// e.Result of the finished job; null when it was cancelled or failed.
        /// </summary>
        public object Result
        {
            get { return this.result; }
        }

        /// <summary>
        /// The exception the job threw, when the dialog closed with Abort.
        /// </summary>
        public Exception Error
        {
            get { return this.error; }
        }

        /// <summary>
        /// The job starts once the dialog is on screen.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.worker.RunWorkerAsync(this.argument);
        }

        /// <summary>
        /// The dialog stays open until the job has ended; closing it asks the job to cancel.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (this.worker.IsBusy)
            {
                e.Cancel = true;
                this.CancelWork();
            }
            base.OnFormClosing(e);
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (this.DoWork != null)
            {
                this.DoWork(sender, e);
            }
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.progressBar.Value = Math.Max(this.progressBar.Minimum, Math.Min(this.progressBar.Maximum, e.ProgressPercentage));
            if (e.UserState is string)
            {
                this.lblProgress.Text = (string)e.UserState;
            }
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                this.error = e.Error;
                this.DialogResult = DialogResult.Abort;
            }
            else if (e.Cancelled)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else
            {
                this.result = e.Result;
                this.DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.CancelWork();
        }

        private void CancelWork()
        {
            if (this.worker.IsBusy && !this.worker.CancellationPending)
            {
                this.worker.CancelAsync();
                this.btnCancel.Enabled = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.worker.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
