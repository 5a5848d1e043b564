/*
 * Picks the folder to use as the memory card: one of the ready removable drives listed at load, or
 * any folder typed into or chosen through the text box. The text box always holds the current
 * candidate. Clicking a drive copies its root into it, and browsing starts from it when it names
 * an existing folder. OK checks that the candidate exists before storing it and closing; otherwise
 * it warns and keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SportsDriveRecorder.Properties;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// Chooses the memory card folder: one of the removable drives, or any folder picked with the
    /// browse button. The choice is returned in DirPathCard.
    /// </summary>
    public class CardDriveSelectDialog : CustomDialog
    {
        /// <summary>
        /// Starts empty rather than null, so the text box is blank when the caller presets nothing.
        /// </summary>
        private string dirPathCard = string.Empty;

        private Label lblDrive;
        private ListBox lstDrive;
        private TextBox txtPath;
        private Button btnBrowse;
        private Button btnOk;
        private Button btnCancel;
        /// <summary>
        /// One browser is created per dialog and reused by each browse click. Because it is not a
        /// control on the form, Dispose releases it explicitly.
        /// </summary>
        private FolderBrowserDialog folderBrowserDialog;

        public CardDriveSelectDialog()
        {
            this.lblDrive = new Label();
            this.lblDrive.AutoSize = false;
            this.lblDrive.Location = new Point(12, 10);
            this.lblDrive.Size = new Size(356, 20);
            this.lblDrive.Text = Resources.MessageBoxSelectFolder;
            this.lblDrive.Name = "lblDrive";

            this.lstDrive = new ListBox();
            this.lstDrive.Location = new Point(12, 34);
            this.lstDrive.Size = new Size(356, 108);
            this.lstDrive.Name = "lstDrive";
            this.lstDrive.SelectedIndexChanged += new EventHandler(this.lstDrive_SelectedIndexChanged);
            // On a double-click, the first click has already copied the drive root into the text
            // box through the selection handler, so the OK checks see that root.
            this.lstDrive.DoubleClick += new EventHandler(this.btnOk_Click);

            this.txtPath = new TextBox();
            this.txtPath.Location = new Point(12, 150);
            this.txtPath.Size = new Size(316, 20);
            this.txtPath.Name = "txtPath";

            this.btnBrowse = new Button();
            this.btnBrowse.Location = new Point(334, 148);
            this.btnBrowse.Size = new Size(34, 23);
            this.btnBrowse.Text = "...";
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);

            this.folderBrowserDialog = new FolderBrowserDialog();

            this.pnlMain.Controls.Add(this.lblDrive);
            this.pnlMain.Controls.Add(this.lstDrive);
            this.pnlMain.Controls.Add(this.txtPath);
            this.pnlMain.Controls.Add(this.btnBrowse);
            // OK is wired to btnOk_Click, which validates the path before the dialog may close.
            this.AddOkCancelButtons(out this.btnOk, out this.btnCancel, new Point(212, 182), new EventHandler(this.btnOk_Click));

            this.Title = Resources.MessageBoxSelectFolder;
            this.BtnPopupVisible = false;
            this.ClientSize = new Size(380, 245);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
        }

        /// <summary>
        /// The card folder: set to preselect the folder used last time, read after OK.
        /// </summary>
        public string DirPathCard
        {
            get { return this.dirPathCard; }
            set { this.dirPathCard = value; }
        }

        /// <summary>
        /// The removable drives that are ready.
        /// </summary>
        public DriveInfo[] GetRemovableDrives()
        {
            List<DriveInfo> drives = new List<DriveInfo>();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // Only drives that are removable and ready are kept, so fixed disks, network
                // shares and card readers with no card inserted never appear.
                if (drive.DriveType == DriveType.Removable && drive.IsReady)
                {
                    drives.Add(drive);
                }
            }
            // When no drive qualifies this is an empty array, which leaves the list empty and the
            // user must type or browse.
            return drives.ToArray();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The drive list is rebuilt each time the form loads, so it reflects the drives
            // present at that moment.
            this.lstDrive.Items.Clear();
            foreach (DriveInfo drive in this.GetRemovableDrives())
            {
                // Items are root paths such as "E:\", which the selection handler later copies
                // into the text box as they are.
                this.lstDrive.Items.Add(drive.RootDirectory.FullName);
            }
            // The preset is shown whether or not it lies on a listed drive, and no list item is
            // selected for it.
            this.txtPath.Text = this.dirPathCard;
        }

        private void lstDrive_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the list selection gives -1; the guard keeps whatever the user has typed in
            // that case.
            if (this.lstDrive.SelectedIndex >= 0)
            {
                this.txtPath.Text = (string)this.lstDrive.SelectedItem;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // A text box value that is not an existing folder is not passed on, so the browser
            // then keeps the path it last showed.
            if (Directory.Exists(this.txtPath.Text))
            {
                this.folderBrowserDialog.SelectedPath = this.txtPath.Text;
            }
            // Cancelling the browser leaves the text box unchanged.
            if (this.folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.txtPath.Text = this.folderBrowserDialog.SelectedPath;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Both an empty box and a path that does not exist are rejected: the user is warned,
            // focus returns to the box, and DirPathCard keeps its earlier value.
            if (string.IsNullOrEmpty(this.txtPath.Text) || !Directory.Exists(this.txtPath.Text))
            {
                MessageBox.Show(this, Resources.MessageBoxSelectFolder, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                this.txtPath.Focus();
                return;
            }
            // Stored exactly as typed, with no normalisation; "E:\" keeps its trailing separator.
            this.dirPathCard = this.txtPath.Text;
            // Setting DialogResult closes the modal dialog, so this line is reached only for an
            // existing folder.
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.folderBrowserDialog.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
