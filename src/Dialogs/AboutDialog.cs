/*
 * Shows a modal box with the logo, the application title and the product version, closed by its
 * single OK button, which both Enter and Escape press.
 */
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// Version information of the viewer.
    /// </summary>
    public class AboutDialog : CustomDialog
    {
        private PictureBox picLogo;
        private Label lblTitle;
        private Label lblVersion;
        private Button btnOk;

        public AboutDialog()
        {
            // Must run first, because the labels filled in on the next two lines are created
            // there.
            InitializeComponent();
            this.lblTitle.Text = CommonConst.APP_TITLE;
            this.lblVersion.Text = "Version " + Application.ProductVersion;
        }

        private void InitializeComponent()
        {
            this.picLogo = new PictureBox();
            this.lblTitle = new Label();
            this.lblVersion = new Label();
            this.btnOk = new Button();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // picLogo
            // 
            this.picLogo.Image = Resources.parts_logo;
            this.picLogo.Location = new Point(12, 12);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new Size(296, 48);
            this.picLogo.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new Font(this.Font, FontStyle.Bold);
            this.lblTitle.Location = new Point(12, 68);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(296, 22);
            this.lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new Point(12, 92);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(296, 22);
            this.lblVersion.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(120, 124);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(80, 28);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.picLogo);
            this.pnlMain.Controls.Add(this.lblTitle);
            this.pnlMain.Controls.Add(this.lblVersion);
            this.pnlMain.Controls.Add(this.btnOk);
            // 
            // AboutDialog
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnOk;
            this.BtnPopupVisible = false;
            this.ClientSize = new Size(320, 190);
            this.Name = "AboutDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Title = "About " + CommonConst.APP_TITLE;
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
