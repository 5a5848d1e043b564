using System;
using System.Drawing;
using System.Windows.Forms;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// Dealer setting of the tilt guide drawn over the main video: a row of seven boxes on one
    /// level line, the red reference box in the middle and three blue boxes on each side. A
    /// picks the height of the line, B the horizontal place of the red box, C the box size.
    /// ParaArray gives the boxes as corner pairs in percent of the picture, as the play control
    /// draws them: red box at 0-3, blue boxes at 4-27 (4-15 left of the red box from near to
    /// far, 16-27 right of it from near to far).
    /// </summary>
    public class TiltSettingDialog : CustomDialog
    {
        /// <summary>
        /// A and B: 30% to 70% of the picture in 2% steps.
        /// </summary>
        private const int POSITION_MIN = 30;
        private const int POSITION_STEP = 2;
        private const int POSITION_COUNT = 21;
        /// <summary>
        /// C: box size 4% to 10% of the picture in 2% steps.
        /// </summary>
        private const int SIZE_MIN = 4;
        private const int SIZE_STEP = 2;
        private const int SIZE_COUNT = 4;
        /// <summary>
        /// Blue boxes on each side of the red box.
        /// </summary>
        private const int SIDE_BOX_COUNT = 3;

        private Label lblA;
        private ComboBox cmbA;
        private Label lblB;
        private ComboBox cmbB;
        private Label lblC;
        private ComboBox cmbC;
        private Button btnOk;
        private Button btnCancel;

        public TiltSettingDialog()
        {
            InitializeComponent();
            for (int i = 0; i < POSITION_COUNT; i++)
            {
                cmbA.Items.Add(string.Format("{0}%", POSITION_MIN + i * POSITION_STEP));
                cmbB.Items.Add(string.Format("{0}%", POSITION_MIN + i * POSITION_STEP));
            }
            for (int i = 0; i < SIZE_COUNT; i++)
            {
                cmbC.Items.Add(string.Format("{0}%", SIZE_MIN + i * SIZE_STEP));
            }
            cmbA.SelectedIndex = 0;
            cmbB.SelectedIndex = 0;
            cmbC.SelectedIndex = 0;
        }

        /// <summary>
        /// Height of the level line.
        /// </summary>
        public int IndexofA
        {
            get { return cmbA.SelectedIndex; }
            set { cmbA.SelectedIndex = value; }
        }

        /// <summary>
        /// Horizontal place of the red box.
        /// </summary>
        public int IndexofB
        {
            get { return cmbB.SelectedIndex; }
            set { cmbB.SelectedIndex = value; }
        }

        /// <summary>
        /// Size of the boxes.
        /// </summary>
        public int IndexofC
        {
            get { return cmbC.SelectedIndex; }
            set { cmbC.SelectedIndex = value; }
        }

        /// <summary>
        /// The seven boxes for the chosen A, B and C.
        /// </summary>
        public double[] ParaArray
        {
            get
            {
                double centerY = POSITION_MIN + IndexofA * POSITION_STEP;
                double centerX = POSITION_MIN + IndexofB * POSITION_STEP;
                double size = SIZE_MIN + IndexofC * SIZE_STEP;
                // Boxes are half a box apart.
                double pitch = size * 1.5;

                double[] para = new double[(1 + SIDE_BOX_COUNT * 2) * 4];
                SetBox(para, 0, centerX, centerY, size);
                for (int i = 1; i <= SIDE_BOX_COUNT; i++)
                {
                    SetBox(para, i, centerX - pitch * i, centerY, size);
                    SetBox(para, SIDE_BOX_COUNT + i, centerX + pitch * i, centerY, size);
                }
                return para;
            }
        }

        private static void SetBox(double[] para, int box, double centerX, double centerY, double size)
        {
            para[box * 4] = centerX - size / 2;
            para[box * 4 + 1] = centerY - size / 2;
            para[box * 4 + 2] = centerX + size / 2;
            para[box * 4 + 3] = centerY + size / 2;
        }

        private void InitializeComponent()
        {
            this.lblA = new Label();
            this.cmbA = new ComboBox();
            this.lblB = new Label();
            this.cmbB = new ComboBox();
            this.lblC = new Label();
            this.cmbC = new ComboBox();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // A / B / C
            // 
            this.lblA.Location = new Point(12, 14);
            this.lblA.Name = "lblA";
            this.lblA.Size = new Size(150, 22);
            this.lblA.Text = "A: line height";
            this.lblA.TextAlign = ContentAlignment.MiddleLeft;
            this.cmbA.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbA.Location = new Point(166, 14);
            this.cmbA.Name = "cmbA";
            this.cmbA.Size = new Size(100, 22);
            this.cmbA.TabIndex = 0;
            this.lblB.Location = new Point(12, 44);
            this.lblB.Name = "lblB";
            this.lblB.Size = new Size(150, 22);
            this.lblB.Text = "B: horizontal place";
            this.lblB.TextAlign = ContentAlignment.MiddleLeft;
            this.cmbB.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbB.Location = new Point(166, 44);
            this.cmbB.Name = "cmbB";
            this.cmbB.Size = new Size(100, 22);
            this.cmbB.TabIndex = 1;
            this.lblC.Location = new Point(12, 74);
            this.lblC.Name = "lblC";
            this.lblC.Size = new Size(150, 22);
            this.lblC.Text = "C: box size";
            this.lblC.TextAlign = ContentAlignment.MiddleLeft;
            this.cmbC.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbC.Location = new Point(166, 74);
            this.cmbC.Name = "cmbC";
            this.cmbC.Size = new Size(100, 22);
            this.cmbC.TabIndex = 2;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.lblA);
            this.pnlMain.Controls.Add(this.cmbA);
            this.pnlMain.Controls.Add(this.lblB);
            this.pnlMain.Controls.Add(this.cmbB);
            this.pnlMain.Controls.Add(this.lblC);
            this.pnlMain.Controls.Add(this.cmbC);
            this.AddOkCancelButtons(out this.btnOk, out this.btnCancel, new Point(98, 110), null);
            this.btnOk.DialogResult = DialogResult.OK;
            // 
            // TiltSettingDialog
            // 
            this.BtnPopupVisible = false;
            this.ClientSize = new Size(280, 176);
            this.Name = "TiltSettingDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Title = "Tilt setting";
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
