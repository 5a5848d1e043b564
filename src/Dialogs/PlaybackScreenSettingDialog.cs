/*
 * Edits which of the three cameras the main form shows. On load it copies the main form's camera
 * flags into fields, sets up each check box and window label, and enables OK only while a box is
 * checked. On OK it compares the boxes with the loaded flags and writes the new flags to the main
 * form and the application settings. It then closes the cameras turned off, lets the main form
 * refill the windows, and gives each camera turned on a free window before the main form shows it.
 * CardData, MainForm and PlayMov must be set before the dialog loads, because OnLoad uses them
 * without null checks.
 */
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Properties;
using SportsDriveRecorder.Types;
using System;
using System.Drawing;
using System.Windows.Forms;
using CameraScreen = DataLibrary.CommonConst.CameraScreen;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// Chooses which cameras are shown on the playback screen. Each camera keeps the window
    /// (main, left or right) it has on the play panel; a camera that has lost its window gets
    /// a free side window. Cameras with no footage on the card cannot be chosen.
    /// </summary>
    public class PlaybackScreenSettingDialog : CustomDialog
    {
        /// <summary>
        /// Used only on load, for the record count of each camera.
        /// </summary>
        private CardData cardData;
        private frmMain frmMain;
        private PlayMoviePanel playMov;
        private bool frontCamera;
        private bool rearCamera;
        private bool invehicleCamera;

        private CheckBox chkFront;
        private CheckBox chkRear;
        private CheckBox chkInvehicle;
        private Label lblFront;
        private Label lblRear;
        private Label lblInvehicle;
        private Button btnOk;
        private Button btnCancel;

        public PlaybackScreenSettingDialog()
        {
            InitializeComponent();
        }

        public CardData CardData
        {
            set { cardData = value; }
        }

        public frmMain MainForm
        {
            get { return frmMain; }
            set { frmMain = value; }
        }

        public PlayMoviePanel PlayMov
        {
            get { return playMov; }
            set { playMov = value; }
        }

        /// <summary>
        /// Cameras chosen to be shown (the values in force when the dialog was opened until OK).
        /// </summary>
        public bool FrontCamera
        {
            get { return frontCamera; }
        }

        public bool RearCamera
        {
            get { return rearCamera; }
        }

        public bool InvehicleCamera
        {
            get { return invehicleCamera; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Read again on every load, so the dialog starts from the main form's current flags.
            frontCamera = frmMain.IsFrontCameraChecked;
            rearCamera = frmMain.IsRearCameraChecked;
            invehicleCamera = frmMain.IsInvehicleCameraChecked;

            // A camera's record count is the sum of its three list counts on the card.
            InitCamera(chkFront, lblFront, CameraScreen.Front, frontCamera, cardData.TripList.Count + cardData.MoveProtectList.Count + cardData.ParkingRecListFront.Count);
            InitCamera(chkRear, lblRear, CameraScreen.Rear, rearCamera, cardData.TripListRear.Count + cardData.MoveProtectListRear.Count + cardData.ParkingRecListRear.Count);
            InitCamera(chkInvehicle, lblInvehicle, CameraScreen.InVehicle, invehicleCamera, cardData.TripListInvehicle.Count + cardData.MoveProtectListInvehicle.Count + cardData.ParkingRecListInvehicle.Count);
            UpdateOkButton();
        }

        private void InitCamera(CheckBox chk, Label lbl, CameraScreen camera, bool isShown, int recordCount)
        {
            chk.Text = playMov.GetCameraTitle(camera);
            chk.Checked = isShown;
            // A camera with no records that is currently shown stays enabled so it can be
            // unchecked; one with no records that is not shown is disabled.
            chk.Enabled = recordCount > 0 || isShown;
            // Results 0, 1 and 2 name the window; any other value means the camera has none and
            // shows "-".
            switch (playMov.LocateCamera(camera))
            {
                case 0:
                    lbl.Text = "Main";
                    break;
                case 1:
                    lbl.Text = "Left";
                    break;
                case 2:
                    lbl.Text = "Right";
                    break;
                default:
                    lbl.Text = "-";
                    break;
            }
        }

        /// <summary>
        /// At least one camera must stay on the screen.
        /// </summary>
        private void UpdateOkButton()
        {
            // Runs on load and on every CheckedChanged of the three boxes.
            btnOk.Enabled = chkFront.Checked || chkRear.Checked || chkInvehicle.Checked;
        }

        private void chkCamera_CheckedChanged(object sender, EventArgs e)
        {
            UpdateOkButton();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Each flag is compared with its value at load, so cameras whose box did not change
            // are neither closed nor shown again.
            bool changeFront = chkFront.Checked != frontCamera;
            bool changeRear = chkRear.Checked != rearCamera;
            bool changeInvehicle = chkInvehicle.Checked != invehicleCamera;

            frontCamera = chkFront.Checked;
            rearCamera = chkRear.Checked;
            invehicleCamera = chkInvehicle.Checked;
            frmMain.IsFrontCameraChecked = frontCamera;
            frmMain.IsRearCameraChecked = rearCamera;
            frmMain.IsInvehicleCameraChecked = invehicleCamera;
            Settings.Default.frontCamera = frontCamera;
            Settings.Default.rearCamera = rearCamera;
            Settings.Default.invehicleCamera = invehicleCamera;

            // Cameras are closed first, so a window they free can take a camera shown below.
            if (changeFront && !frontCamera)
            {
                frmMain.CloseFrontScreen();
            }
            if (changeRear && !rearCamera)
            {
                frmMain.CloseRearScreen();
            }
            if (changeInvehicle && !invehicleCamera)
            {
                frmMain.CloseInVehicleScreen();
            }
            if (changeFront || changeRear || changeInvehicle)
            {
                // An emptied main window is filled with a remaining camera.
                frmMain.playMoviePanel_CountOpenScreensCountChanged();
            }
            // The window is assigned before the camera is shown. Front is handled first, so it
            // takes the first free window: with main and left free, turning on front and rear puts
            // front in main and rear in left.
            if (changeFront && frontCamera)
            {
                AssignWindow(CameraScreen.Front);
                frmMain.ShowFrontScreen();
            }
            if (changeRear && rearCamera)
            {
                AssignWindow(CameraScreen.Rear);
                frmMain.ShowRearScreen();
            }
            if (changeInvehicle && invehicleCamera)
            {
                AssignWindow(CameraScreen.InVehicle);
                frmMain.ShowInVehicleScreen();
            }

            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// A camera without a window gets the first free one (main, left, right).
        /// </summary>
        private void AssignWindow(CameraScreen camera)
        {
            // 0 to 2 means the camera already has a window, which it keeps; a higher value means
            // it has none.
            if (playMov.LocateCamera(camera) <= 2)
            {
                return;
            }
            // When all three windows are taken, no window is assigned.
            if (playMov.WhoIsMainCamera == CameraScreen.None)
            {
                playMov.WhoIsMainCamera = camera;
            }
            else if (playMov.WhoIsLeftCamera == CameraScreen.None)
            {
                playMov.WhoIsLeftCamera = camera;
            }
            else if (playMov.WhoIsRightCamera == CameraScreen.None)
            {
                playMov.WhoIsRightCamera = camera;
            }
        }

        /// <summary>
        /// The three check boxes share one CheckedChanged handler, which keeps the OK button's
        /// state current.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkFront = new CheckBox();
            this.chkRear = new CheckBox();
            this.chkInvehicle = new CheckBox();
            this.lblFront = new Label();
            this.lblRear = new Label();
            this.lblInvehicle = new Label();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkFront / chkRear / chkInvehicle and the window labels
            // 
            this.chkFront.Location = new Point(16, 16);
            this.chkFront.Name = "chkFront";
            this.chkFront.Size = new Size(170, 24);
            this.chkFront.TabIndex = 0;
            this.chkFront.CheckedChanged += new EventHandler(this.chkCamera_CheckedChanged);
            this.lblFront.Location = new Point(190, 16);
            this.lblFront.Name = "lblFront";
            this.lblFront.Size = new Size(60, 24);
            this.lblFront.TextAlign = ContentAlignment.MiddleLeft;
            this.chkRear.Location = new Point(16, 46);
            this.chkRear.Name = "chkRear";
            this.chkRear.Size = new Size(170, 24);
            this.chkRear.TabIndex = 1;
            this.chkRear.CheckedChanged += new EventHandler(this.chkCamera_CheckedChanged);
            this.lblRear.Location = new Point(190, 46);
            this.lblRear.Name = "lblRear";
            this.lblRear.Size = new Size(60, 24);
            this.lblRear.TextAlign = ContentAlignment.MiddleLeft;
            this.chkInvehicle.Location = new Point(16, 76);
            this.chkInvehicle.Name = "chkInvehicle";
            this.chkInvehicle.Size = new Size(170, 24);
            this.chkInvehicle.TabIndex = 2;
            this.chkInvehicle.CheckedChanged += new EventHandler(this.chkCamera_CheckedChanged);
            this.lblInvehicle.Location = new Point(190, 76);
            this.lblInvehicle.Name = "lblInvehicle";
            this.lblInvehicle.Size = new Size(60, 24);
            this.lblInvehicle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.chkFront);
            this.pnlMain.Controls.Add(this.lblFront);
            this.pnlMain.Controls.Add(this.chkRear);
            this.pnlMain.Controls.Add(this.lblRear);
            this.pnlMain.Controls.Add(this.chkInvehicle);
            this.pnlMain.Controls.Add(this.lblInvehicle);
            this.AddOkCancelButtons(out this.btnOk, out this.btnCancel, new Point(84, 116), new EventHandler(this.btnOk_Click));
            // 
            // PlaybackScreenSettingDialog
            // 
            this.BtnPopupVisible = false;
            this.ClientSize = new Size(268, 186);
            this.Name = "PlaybackScreenSettingDialog";
            this.ShowInTaskbar = false;
            this.Title = "Playback screen";
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
