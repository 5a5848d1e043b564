/*
 * Lets the user pick one source to open (a card folder, a single recording file, or one sub-folder
 * of a backup destination) and hands the choice back through properties. The caller sets the three
 * paths before showing the dialog. OnLoad copies them into the text boxes, fills the backup list
 * and checks the radio button that matches selectMovieType. Each browse button updates its text
 * box and checks its radio button. Fields change only in btnOk_Click, which validates just the
 * checked source, stores its path and type, and tells the main form whether a single file was
 * chosen.
 */
using SportsDriveRecorder.Properties;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// Chooses what to open: the memory card (its folder), one recording file on the PC, or a
    /// backup folder under the backup destination. After OK the caller reads SelectMovieType
    /// and the path that goes with it; the main form is told whether a single file was chosen.
    /// </summary>
    public class MovieTypeSelectDialog : CustomDialog
    {
        /// <summary>
        /// OnLoad checks the matching radio button for PC and Backup; any other value falls to the
        /// card option.
        /// </summary>
        public enum MovieType
        {
            PC,
            Card,
            Backup
        }

        private string dirPathCard;
        private string dirPathPC;
        private string dirPathBackup;
        /// <summary>
        /// Stays null until OK is pressed with the backup option checked.
        /// </summary>
        private string selectBackupPath;
        /// <summary>
        /// SelectMovieType has no setter, so a new instance always opens with the card option
        /// checked.
        /// </summary>
        private MovieType selectMovieType = MovieType.Card;
        /// <summary>
        /// May be null; OK then skips setting IsFileSelected.
        /// </summary>
        private frmMain frmMain;
        private bool isDealerMode;

        private RadioButton rdoCard;
        private TextBox txtCard;
        private Button btnCard;
        private RadioButton rdoPC;
        private TextBox txtPC;
        private Button btnPC;
        private RadioButton rdoBackup;
        private TextBox txtBackup;
        private Button btnBackup;
        private ComboBox cmbBackup;
        private Button btnOk;
        private Button btnCancel;

        public MovieTypeSelectDialog()
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.Manual;
        }

        /// <summary>
        /// Folder of the memory card.
        /// </summary>
        public string DirPathCard
        {
            get { return dirPathCard; }
            set { dirPathCard = value; }
        }

        /// <summary>
        /// Recording file on the PC (.MP4 or .DAT).
        /// </summary>
        public string DirPathPC
        {
            get { return dirPathPC; }
            set { dirPathPC = value; }
        }

        /// <summary>
        /// Backup destination; each of its sub-folders is one backup.
        /// </summary>
        public string DirPathBackup
        {
            get { return dirPathBackup; }
            set { dirPathBackup = value; }
        }

        /// <summary>
        /// The backup folder chosen.
        /// </summary>
        public string SelectBackupPath
        {
            get { return selectBackupPath; }
        }

        public MovieType SelectMovieType
        {
            get { return selectMovieType; }
        }

        public frmMain MainForm
        {
            get { return frmMain; }
            set { frmMain = value; }
        }

        /// <summary>
        /// Dealer mode of the main form; the same sources are offered in it.
        /// </summary>
        public bool IsDealerMode
        {
            get { return isDealerMode; }
            set { isDealerMode = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The text boxes are filled here and not in the property setters, so a path set after
            // the dialog has loaded is not displayed.
            txtCard.Text = dirPathCard;
            txtPC.Text = dirPathPC;
            txtBackup.Text = dirPathBackup;
            // FillBackupList reads txtBackup.Text, so it must run after that box is filled.
            FillBackupList();
            switch (selectMovieType)
            {
                case MovieType.PC:
                    rdoPC.Checked = true;
                    break;
                case MovieType.Backup:
                    rdoBackup.Checked = true;
                    break;
                default:
                    rdoCard.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Lists the backup folders under the backup destination, newest name last.
        /// </summary>
        private void FillBackupList()
        {
            // Cleared first, so a second call after browsing does not append to the old entries.
            cmbBackup.Items.Clear();
            // An empty or missing destination leaves the list empty, and OK with the backup option
            // then warns.
            if (!string.IsNullOrEmpty(txtBackup.Text) && Directory.Exists(txtBackup.Text))
            {
                string[] dirs = Directory.GetDirectories(txtBackup.Text);
                // All entries share one parent, so this sorts by folder name, case-insensitive:
                // ab, AC, b sort in that order and b is preselected.
                Array.Sort(dirs, StringComparer.OrdinalIgnoreCase);
                foreach (string dir in dirs)
                {
                    // Only the folder name is listed; btnOk_Click rebuilds the full path from
                    // txtBackup.Text.
                    cmbBackup.Items.Add(Path.GetFileName(dir));
                }
            }
            if (cmbBackup.Items.Count > 0)
            {
                // Preselects the last item, the highest name in the sort.
                cmbBackup.SelectedIndex = cmbBackup.Items.Count - 1;
            }
        }

        private void btnCard_Click(object sender, EventArgs e)
        {
            using (CardDriveSelectDialog dialog = new CardDriveSelectDialog())
            {
                dialog.DirPathCard = txtCard.Text;
                // The child dialog's Location is set to the button's top-left corner in screen
                // coordinates.
                dialog.Location = btnCard.PointToScreen(new Point(0, 0));
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtCard.Text = dialog.DirPathCard;
                    // Checking the radio button makes OK validate the source that was just
                    // browsed.
                    rdoCard.Checked = true;
                }
            }
        }

        private void btnPC_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Recording (*.MP4;*.DAT)|*.MP4;*.DAT|All files (*.*)|*.*";
                if (!string.IsNullOrEmpty(txtPC.Text))
                {
                    // An existing folder is used as is; any other text is treated as a file path,
                    // and the browser starts in that file's folder.
                    dialog.InitialDirectory = Directory.Exists(txtPC.Text) ? txtPC.Text : Path.GetDirectoryName(txtPC.Text);
                }
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtPC.Text = dialog.FileName;
                    rdoPC.Checked = true;
                }
            }
        }

        private void btnBackup_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = txtBackup.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtBackup.Text = dialog.SelectedPath;
                    // Refilled so the list shows the sub-folders of the new destination, with the
                    // last one selected.
                    FillBackupList();
                    rdoBackup.Checked = true;
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Only the checked source is validated; the other text boxes are ignored and their
            // fields keep their old values.
            if (rdoCard.Checked)
            {
                // Only emptiness is checked here; the path is not tested for existence.
                if (string.IsNullOrEmpty(txtCard.Text))
                {
                    MessageBox.Show(this, Resources.MessageBoxSelectFolder, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    txtCard.Focus();
                    // Returning without setting DialogResult keeps the dialog open.
                    return;
                }
                selectMovieType = MovieType.Card;
                dirPathCard = txtCard.Text;
            }
            else if (rdoPC.Checked)
            {
                if (string.IsNullOrEmpty(txtPC.Text))
                {
                    MessageBox.Show(this, Resources.MessageBoxNoSelectedVideo, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    txtPC.Focus();
                    return;
                }
                selectMovieType = MovieType.PC;
                dirPathPC = txtPC.Text;
            }
            else
            {
                // A negative index means the list is empty, because FillBackupList selects the
                // last item whenever there is one and the drop-down list allows no typed text.
                if (cmbBackup.SelectedIndex < 0)
                {
                    MessageBox.Show(this, Resources.MessageBoxNoBackupFolder, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    cmbBackup.Focus();
                    return;
                }
                selectMovieType = MovieType.Backup;
                dirPathBackup = txtBackup.Text;
                // For example, a destination Backup and the item run1 give the path Backup\run1.
                selectBackupPath = Path.Combine(txtBackup.Text, (string)cmbBackup.SelectedItem);
            }
            // A file from the PC is played alone, without the other cameras of its trip.
            if (frmMain != null)
            {
                frmMain.IsFileSelected = (selectMovieType == MovieType.PC);
            }
            // Setting DialogResult on a modal dialog closes it.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// txtBackup is read-only, so the destination changes only through the folder browser.
        /// cmbBackup is a drop-down list, so only a listed folder can be chosen.
        /// </summary>
        private void InitializeComponent()
        {
            this.rdoCard = new RadioButton();
            this.txtCard = new TextBox();
            this.btnCard = new Button();
            this.rdoPC = new RadioButton();
            this.txtPC = new TextBox();
            this.btnPC = new Button();
            this.rdoBackup = new RadioButton();
            this.txtBackup = new TextBox();
            this.btnBackup = new Button();
            this.cmbBackup = new ComboBox();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // rdoCard / txtCard / btnCard
            // 
            this.rdoCard.Location = new Point(12, 10);
            this.rdoCard.Name = "rdoCard";
            this.rdoCard.Size = new Size(360, 22);
            this.rdoCard.TabIndex = 0;
            this.rdoCard.Text = "Memory card";
            this.txtCard.Location = new Point(32, 34);
            this.txtCard.Name = "txtCard";
            this.txtCard.Size = new Size(300, 22);
            this.txtCard.TabIndex = 1;
            this.btnCard.Location = new Point(338, 33);
            this.btnCard.Name = "btnCard";
            this.btnCard.Size = new Size(34, 24);
            this.btnCard.TabIndex = 2;
            this.btnCard.Text = "...";
            this.btnCard.Click += new EventHandler(this.btnCard_Click);
            // 
            // rdoPC / txtPC / btnPC
            // 
            this.rdoPC.Location = new Point(12, 66);
            this.rdoPC.Name = "rdoPC";
            this.rdoPC.Size = new Size(360, 22);
            this.rdoPC.TabIndex = 3;
            this.rdoPC.Text = "File on this PC";
            this.txtPC.Location = new Point(32, 90);
            this.txtPC.Name = "txtPC";
            this.txtPC.Size = new Size(300, 22);
            this.txtPC.TabIndex = 4;
            this.btnPC.Location = new Point(338, 89);
            this.btnPC.Name = "btnPC";
            this.btnPC.Size = new Size(34, 24);
            this.btnPC.TabIndex = 5;
            this.btnPC.Text = "...";
            this.btnPC.Click += new EventHandler(this.btnPC_Click);
            // 
            // rdoBackup / txtBackup / btnBackup / cmbBackup
            // 
            this.rdoBackup.Location = new Point(12, 122);
            this.rdoBackup.Name = "rdoBackup";
            this.rdoBackup.Size = new Size(360, 22);
            this.rdoBackup.TabIndex = 6;
            this.rdoBackup.Text = "Backup";
            this.txtBackup.Location = new Point(32, 146);
            this.txtBackup.Name = "txtBackup";
            this.txtBackup.ReadOnly = true;
            this.txtBackup.Size = new Size(300, 22);
            this.txtBackup.TabIndex = 7;
            this.btnBackup.Location = new Point(338, 145);
            this.btnBackup.Name = "btnBackup";
            this.btnBackup.Size = new Size(34, 24);
            this.btnBackup.TabIndex = 8;
            this.btnBackup.Text = "...";
            this.btnBackup.Click += new EventHandler(this.btnBackup_Click);
            this.cmbBackup.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbBackup.Location = new Point(32, 174);
            this.cmbBackup.Name = "cmbBackup";
            this.cmbBackup.Size = new Size(300, 22);
            this.cmbBackup.TabIndex = 9;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.rdoCard);
            this.pnlMain.Controls.Add(this.txtCard);
            this.pnlMain.Controls.Add(this.btnCard);
            this.pnlMain.Controls.Add(this.rdoPC);
            this.pnlMain.Controls.Add(this.txtPC);
            this.pnlMain.Controls.Add(this.btnPC);
            this.pnlMain.Controls.Add(this.rdoBackup);
            this.pnlMain.Controls.Add(this.txtBackup);
            this.pnlMain.Controls.Add(this.btnBackup);
            this.pnlMain.Controls.Add(this.cmbBackup);
            this.AddOkCancelButtons(out this.btnOk, out this.btnCancel, new Point(204, 210), new EventHandler(this.btnOk_Click));
            this.btnOk.Text = "Open";
            // 
            // MovieTypeSelectDialog
            // 
            this.BtnPopupVisible = false;
            this.ClientSize = new Size(386, 276);
            this.Name = "MovieTypeSelectDialog";
            this.ShowInTaskbar = false;
            this.Title = "Open";
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
