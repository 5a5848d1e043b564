using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// Base form of the application's dialogs. It draws its own title bar (title text, title image,
    /// background image, pop-up and close buttons) above the panel pnlMain, which the derived
    /// dialogs fill with their controls.
    /// </summary>
    public class CustomDialog : Form
    {
        private const int TITLE_HEIGHT = 26;

        /// <summary>
        /// Content panel below the title bar; derived dialogs add their controls to it.
        /// </summary>
        protected SportsDriveRecorder.Controls.CustomPanel pnlMain;

        private Panel pnlTitle;
        private PictureBox picTitleImage;
        private Label lblTitle;
        private Button btnPopup;
        private Button btnClose;

        private bool canMaximize = false;
        private Point dragStartPoint;

        /// <summary>
        /// Raised when the pop-up button of the title bar is clicked.
        /// </summary>
        public event EventHandler BtnPopupClick;

        public CustomDialog()
        {
            this.pnlMain = new SportsDriveRecorder.Controls.CustomPanel();
            this.pnlTitle = new Panel();
            this.picTitleImage = new PictureBox();
            this.lblTitle = new Label();
            this.btnPopup = new Button();
            this.btnClose = new Button();
            this.pnlTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = Color.Transparent;
            this.lblTitle.Dock = DockStyle.Fill;
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            this.lblTitle.MouseDown += new MouseEventHandler(this.title_MouseDown);
            this.lblTitle.MouseMove += new MouseEventHandler(this.title_MouseMove);
            this.lblTitle.DoubleClick += new EventHandler(this.title_DoubleClick);
            // 
            // picTitleImage
            // 
            this.picTitleImage.BackColor = Color.Transparent;
            this.picTitleImage.Dock = DockStyle.Left;
            this.picTitleImage.Name = "picTitleImage";
            this.picTitleImage.SizeMode = PictureBoxSizeMode.Normal;
            this.picTitleImage.Visible = false;
            this.picTitleImage.MouseDown += new MouseEventHandler(this.title_MouseDown);
            this.picTitleImage.MouseMove += new MouseEventHandler(this.title_MouseMove);
            this.picTitleImage.DoubleClick += new EventHandler(this.title_DoubleClick);
            // 
            // btnPopup
            // 
            this.btnPopup.Dock = DockStyle.Right;
            this.btnPopup.FlatStyle = FlatStyle.Flat;
            this.btnPopup.Name = "btnPopup";
            this.btnPopup.TabStop = false;
            this.btnPopup.Text = "□";
            this.btnPopup.Width = TITLE_HEIGHT;
            this.btnPopup.Click += new EventHandler(this.btnPopup_Click);
            // 
            // btnClose
            // 
            this.btnClose.Dock = DockStyle.Right;
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.Name = "btnClose";
            this.btnClose.TabStop = false;
            this.btnClose.Text = "×";
            this.btnClose.Width = TITLE_HEIGHT;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // pnlTitle
            // 
            this.pnlTitle.BackColor = SystemColors.ActiveCaption;
            this.pnlTitle.BackgroundImageLayout = ImageLayout.Stretch;
            this.pnlTitle.Controls.Add(this.lblTitle);
            this.pnlTitle.Controls.Add(this.picTitleImage);
            this.pnlTitle.Controls.Add(this.btnPopup);
            this.pnlTitle.Controls.Add(this.btnClose);
            this.pnlTitle.Dock = DockStyle.Top;
            this.pnlTitle.ForeColor = SystemColors.ActiveCaptionText;
            this.pnlTitle.Height = TITLE_HEIGHT;
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.MouseDown += new MouseEventHandler(this.title_MouseDown);
            this.pnlTitle.MouseMove += new MouseEventHandler(this.title_MouseMove);
            this.pnlTitle.DoubleClick += new EventHandler(this.title_DoubleClick);
            // 
            // pnlMain
            // 
            this.pnlMain.Dock = DockStyle.Fill;
            this.pnlMain.Name = "pnlMain";
            // 
            // CustomDialog
            // 
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlTitle);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.pnlTitle.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Text shown in the title bar (also the window text).
        /// </summary>
        public string Title
        {
            get { return this.lblTitle.Text; }
            set
            {
                this.lblTitle.Text = value;
                this.Text = value;
            }
        }

        /// <summary>
        /// Image shown at the left of the title bar; null hides it.
        /// </summary>
        [DefaultValue(null)]
        public Image TitleImage
        {
            get { return this.picTitleImage.Image; }
            set
            {
                this.picTitleImage.Image = value;
                this.picTitleImage.Visible = value != null;
                if (value != null)
                {
                    this.picTitleImage.Width = value.Width;
                }
            }
        }

        /// <summary>
        /// Image stretched over the whole title bar.
        /// </summary>
        [DefaultValue(null)]
        public Image TitleBackgroundImage
        {
            get { return this.pnlTitle.BackgroundImage; }
            set { this.pnlTitle.BackgroundImage = value; }
        }

        [DefaultValue(true)]
        public bool BtnCloseVisible
        {
            get { return this.btnClose.Visible; }
            set { this.btnClose.Visible = value; }
        }

        [DefaultValue(true)]
        public bool BtnPopupVisible
        {
            get { return this.btnPopup.Visible; }
            set { this.btnPopup.Visible = value; }
        }

        /// <summary>
        /// Whether the window may be maximized (maximize box and double-click on the title bar).
        /// </summary>
        [DefaultValue(false)]
        public bool CanMaximize
        {
            get { return this.canMaximize; }
            set
            {
                this.canMaximize = value;
                this.MaximizeBox = value;
            }
        }

        /// <summary>
        /// Puts the OK and Cancel buttons side by side on pnlMain, OK at okLocation, and makes them
        /// the dialog's accept and cancel buttons: OK runs okClick, Cancel closes the dialog with
        /// DialogResult.Cancel. Called after the dialog's other controls are added, so the two
        /// buttons come last in the tab order.
        /// </summary>
        protected void AddOkCancelButtons(out Button btnOk, out Button btnCancel, Point okLocation, EventHandler okClick)
        {
            btnOk = new Button();
            btnOk.Location = okLocation;
            btnOk.Size = new Size(75, 25);
            btnOk.Text = "OK";
            btnOk.Name = "btnOk";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += okClick;

            btnCancel = new Button();
            btnCancel.Location = new Point(okLocation.X + 81, okLocation.Y);
            btnCancel.Size = new Size(75, 25);
            btnCancel.Text = "Cancel";
            btnCancel.Name = "btnCancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.UseVisualStyleBackColor = true;

            this.pnlMain.Controls.Add(btnOk);
            this.pnlMain.Controls.Add(btnCancel);
            this.AcceptButton = btnOk;
            this.CancelButton = btnCancel;
        }

        private void btnPopup_Click(object sender, EventArgs e)
        {
            if (this.BtnPopupClick != null)
            {
                this.BtnPopupClick(this, e);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void title_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.dragStartPoint = Control.MousePosition;
            }
        }

        /// <summary>
        /// Dragging the title bar moves the window, as the window has no frame of its own.
        /// </summary>
        private void title_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && this.WindowState == FormWindowState.Normal)
            {
                Point point = Control.MousePosition;
                this.Location = new Point(this.Location.X + point.X - this.dragStartPoint.X, this.Location.Y + point.Y - this.dragStartPoint.Y);
                this.dragStartPoint = point;
            }
        }

        private void title_DoubleClick(object sender, EventArgs e)
        {
            if (this.canMaximize)
            {
                this.WindowState = (this.WindowState == FormWindowState.Maximized) ? FormWindowState.Normal : FormWindowState.Maximized;
            }
        }
    }
}
