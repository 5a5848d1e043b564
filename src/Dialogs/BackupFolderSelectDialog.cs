/*
 * Shows a modal list of the subfolders of a backup folder and passes the chosen one to a cleanup
 * dialog. The caller sets PathBackup, OpenSourcePath and MainForm before showing it, and OnLoad
 * fills the list through ReadFolders. Selecting an item enables OK. OK or a double-click rebuilds
 * the full path from PathBackup and the shown folder name, runs the nested dialog with the main
 * form as owner, and then refills the list so it matches the disk. OK does not close this dialog;
 * only Cancel or Escape does.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SportsDriveRecorder.Properties;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// Lists the backup folders under PathBackup. In Cleanup mode the chosen folder is opened in
    /// the CleanupDialog; the list is read again when that dialog closes.
    /// </summary>
    public class BackupFolderSelectDialog : CustomDialog
    {
        /// <summary>
        /// Cleanup is the only member, so every instance takes the cleanup branch in btnOk_Click.
        /// </summary>
        public enum Mode
        {
            Cleanup,
        }

        /// <summary>
        /// Fixed by the constructor for the life of the dialog.
        /// </summary>
        private Mode mode;
        private string pathBackup;
        private string openSourcePath;
        /// <summary>
        /// Set through MainForm and used both as the owner of the nested dialog and as a value
        /// handed to it, so it has to be set before OK is pressed.
        /// </summary>
        private frmMain frmMain;

        private Label lblSelect;
        private ListBox lstFolder;
        private Button btnOk;
        private Button btnCancel;

        public BackupFolderSelectDialog(Mode mode)
        {
            this.mode = mode;

            this.lblSelect = new Label();
            this.lblSelect.AutoSize = false;
            this.lblSelect.Location = new Point(12, 10);
            this.lblSelect.Size = new Size(356, 20);
            this.lblSelect.Text = Resources.DialogBackupSelectLabel;
            this.lblSelect.Name = "lblSelect";

            this.lstFolder = new ListBox();
            this.lstFolder.Location = new Point(12, 34);
            this.lstFolder.Size = new Size(356, 200);
            this.lstFolder.Name = "lstFolder";
            this.lstFolder.SelectedIndexChanged += new EventHandler(this.lstFolder_SelectedIndexChanged);
            // A double-click goes through the OK handler, which returns at once when the click hit
            // empty space and nothing is selected.
            this.lstFolder.DoubleClick += new EventHandler(this.btnOk_Click);

            this.btnOk = new Button();
            this.btnOk.Location = new Point(212, 244);
            this.btnOk.Size = new Size(75, 25);
            this.btnOk.Text = "OK";
            this.btnOk.Name = "btnOk";
            // Starts disabled; ReadFolders and the selection handler keep it enabled only while an
            // item is selected.
            this.btnOk.Enabled = false;
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);

            this.btnCancel = new Button();
            this.btnCancel.Location = new Point(293, 244);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Name = "btnCancel";
            // This is the button that closes the dialog with a result, because the OK handler
            // never sets DialogResult.
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.UseVisualStyleBackColor = true;

            this.pnlMain.Controls.Add(this.lblSelect);
            this.pnlMain.Controls.Add(this.lstFolder);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Controls.Add(this.btnCancel);

            this.Title = Resources.DialogBackupSelectTitle;
            this.BtnPopupVisible = false;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(380, 307);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
        }

        /// <summary>
        /// Folder that holds the backup folders.
        /// </summary>
        public string PathBackup
        {
            get { return this.pathBackup; }
            set { this.pathBackup = value; }
        }

        /// <summary>
        /// Source open in the main form; passed on to the CleanupDialog.
        /// </summary>
        public string OpenSourcePath
        {
            // Write-only: the value is stored here and forwarded unchanged to the CleanupDialog.
            set { this.openSourcePath = value; }
        }

        public frmMain MainForm
        {
            set { this.frmMain = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Filling the list at load time means the caller can set PathBackup after
            // construction, as long as it does so before showing the dialog.
            this.ReadFolders();
        }

        /// <summary>
        /// Fills the list with the folders under PathBackup; each item shows the folder name and
        /// keeps the full path in the tag list.
        /// </summary>
        private void ReadFolders()
        {
            this.lstFolder.Items.Clear();
            // An empty or missing folder leaves the list empty and OK disabled, without raising an
            // error.
            if (!string.IsNullOrEmpty(this.pathBackup) && Directory.Exists(this.pathBackup))
            {
                string[] dirs = Directory.GetDirectories(this.pathBackup);
                // Ordinal, case-insensitive order, so "b_run" and "A_run" are listed as "A_run",
                // "b_run" whatever the file system returns.
                Array.Sort(dirs, StringComparer.OrdinalIgnoreCase);
                foreach (string dir in dirs)
                {
                    // Only the folder name is kept. btnOk_Click joins it back to pathBackup, so
                    // pathBackup must not change between filling the list and pressing OK.
                    this.lstFolder.Items.Add(Path.GetFileName(dir));
                }
            }
            // After Clear the selection is -1, so every refill, including the one after a cleanup,
            // leaves OK disabled until a new pick is made.
            this.btnOk.Enabled = this.lstFolder.SelectedIndex >= 0;
        }

        private void lstFolder_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.btnOk.Enabled = this.lstFolder.SelectedIndex >= 0;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (this.lstFolder.SelectedIndex < 0)
            {
                return;
            }
            // The list holds only the strings added by ReadFolders, so the cast holds; for
            // example, the item "run1" under PathBackup "D:\bk" gives "D:\bk\run1".
            string folderPath = Path.Combine(this.pathBackup, (string)this.lstFolder.SelectedItem);
            if (this.mode == Mode.Cleanup)
            {
                // The using block disposes the nested dialog as soon as it closes.
                using (CleanupDialog dialog = new CleanupDialog())
                {
                    dialog.CleanupDirPath = folderPath;
                    dialog.OpenSourcePath = this.openSourcePath;
                    dialog.MainForm = this.frmMain;
                    dialog.StartPosition = FormStartPosition.CenterParent;
                    // The CleanupDialog closes and reopens the file through its Owner, which
                    // must therefore be the main form.
                    dialog.ShowDialog(this.frmMain);
                }
                // The refill drops the selection, so OK stays disabled until the user picks again.
                this.ReadFolders();
            }
        }
    }
}
