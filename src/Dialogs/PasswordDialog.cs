using System;
using System.Drawing;
using System.Windows.Forms;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// Password prompt in front of the dealer mode. The dealer password is not known to this
    /// build, so no entry is accepted: whatever is typed, the dialog never returns OK.
    /// </summary>
    public class PasswordDialog : CustomDialog
    {
        private string dirPathPC;

        private Label lblPassword;
        private TextBox txtPassword;
        private Label lblMessage;
        private Button btnOk;
        private Button btnCancel;

        public PasswordDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Recording file path of the main form; the password check does not use it.
        /// </summary>
        public string DirPathPC
        {
            set { dirPathPC = value; }
        }

        /// <summary>
        /// The entry is refused: there is no password it could match.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.txtPassword.Clear();
            this.lblMessage.Text = "The password is not correct.";
            this.txtPassword.Focus();
        }

        private void InitializeComponent()
        {
            this.lblPassword = new Label();
            this.txtPassword = new TextBox();
            this.lblMessage = new Label();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new Point(12, 14);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(80, 22);
            this.lblPassword.Text = "Password";
            this.lblPassword.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(96, 14);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(180, 22);
            this.txtPassword.TabIndex = 0;
            // 
            // lblMessage
            // 
            this.lblMessage.ForeColor = Color.Red;
            this.lblMessage.Location = new Point(12, 42);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(264, 22);
            this.lblMessage.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.lblPassword);
            this.pnlMain.Controls.Add(this.txtPassword);
            this.pnlMain.Controls.Add(this.lblMessage);
            this.AddOkCancelButtons(out this.btnOk, out this.btnCancel, new Point(108, 72), new EventHandler(this.btnOk_Click));
            // 
            // PasswordDialog
            // 
            this.BtnPopupVisible = false;
            this.ClientSize = new Size(290, 138);
            this.Name = "PasswordDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Title = "Password";
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
