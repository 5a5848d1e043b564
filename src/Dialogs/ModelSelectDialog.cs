using System;
using System.Drawing;
using System.Windows.Forms;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Types;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// Asks which recorder model the card belongs to when its settings file does not tell.
    /// selectedModel is 0 for the standard model (file version 0715) and 1 for the 22 model
    /// (file version 0718).
    /// </summary>
    public class ModelSelectDialog : CustomDialog
    {
        /// <summary>
        /// The chosen model: 0 = standard model, 1 = 22 model.
        /// </summary>
        public int selectedModel = 0;

        private string dirPathCard = string.Empty;
        private SettingInfo settingInfo = null;

        private Label lblCard;
        private RadioButton rbModelStandard;
        private RadioButton rbModel22;
        private Button btnOk;
        private Button btnCancel;

        public ModelSelectDialog()
        {
            this.lblCard = new Label();
            this.lblCard.AutoSize = false;
            this.lblCard.Location = new Point(12, 10);
            this.lblCard.Size = new Size(276, 20);
            this.lblCard.Name = "lblCard";

            this.rbModelStandard = new RadioButton();
            this.rbModelStandard.Location = new Point(12, 36);
            this.rbModelStandard.Size = new Size(276, 22);
            this.rbModelStandard.Text = "Model " + ResTemplId.FILE_VERSION;
            this.rbModelStandard.Checked = true;
            this.rbModelStandard.Name = "rbModelStandard";

            this.rbModel22 = new RadioButton();
            this.rbModel22.Location = new Point(12, 62);
            this.rbModel22.Size = new Size(276, 22);
            this.rbModel22.Text = "Model " + ResTemplId.FILE_VERSION_22;
            this.rbModel22.Name = "rbModel22";

            this.pnlMain.Controls.Add(this.lblCard);
            this.pnlMain.Controls.Add(this.rbModelStandard);
            this.pnlMain.Controls.Add(this.rbModel22);
            this.AddOkCancelButtons(out this.btnOk, out this.btnCancel, new Point(132, 96), new EventHandler(this.btnOk_Click));

            this.Title = "Select model";
            this.BtnPopupVisible = false;
            this.ClientSize = new Size(300, 160);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
        }

        /// <summary>
        /// Card folder whose settings are to be edited; shown in the dialog.
        /// </summary>
        public string DirPathCard
        {
            get { return this.dirPathCard; }
            set
            {
                this.dirPathCard = value;
                this.lblCard.Text = value;
            }
        }

        /// <summary>
        /// Settings read from the card, or null when there were none.
        /// </summary>
        public SettingInfo SettingInfo
        {
            get { return this.settingInfo; }
            set { this.settingInfo = value; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.selectedModel = this.rbModel22.Checked ? 1 : 0;
            this.DialogResult = this.Accept();
        }

        /// <summary>
        /// Called after a model was chosen with OK; the result closes the dialog.
        /// </summary>
        protected virtual DialogResult Accept()
        {
            return DialogResult.OK;
        }
    }
}
