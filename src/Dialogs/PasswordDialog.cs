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
            this.btnOk = new Button();
            this.btnCancel = new Button();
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
            // btnOk
            // 
            this.btnOk.Location = new Point(108, 72);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(80, 28);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(196, 72);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 28);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.lblPassword);
            this.pnlMain.Controls.Add(this.txtPassword);
            this.pnlMain.Controls.Add(this.lblMessage);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Controls.Add(this.btnCancel);
            // 
            // PasswordDialog
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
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
