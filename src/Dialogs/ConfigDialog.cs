/*
 * Builds a two-column table of labelled inputs in the constructor through AddComboBox,
 * AddNumericUpDown and AddRow, keeping a field for each input. The caller sets DefaultDirPath and
 * SettingInfo before showing the dialog. OnLoad first applies defaults through Init and then
 * overlays each value the card settings yield, with each read guarded separately. On OK, after a
 * confirmation, btnOk_Click builds a fresh SettingInfo from the inputs and saves two files. It
 * closes only after the reloaded group file equals what was built. Any failure is logged through
 * LogWarning and reported in a message box, and the dialog stays open.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DataLibrary.Util;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Properties;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// Settings editor for the standard model (file version 0715, file info 7/21). It shows the
    /// values read from SettingInfo, writes GROUP.DAT and CARNUM.DAT into the SET folder of the
    /// card, then reads GROUP.DAT back and compares it before reporting success. Items the dialog
    /// does not show are carried over from the card's settings, as are the vehicle number and
    /// the Wi-Fi slots.
    /// </summary>
    public class ConfigDialog : CustomDialog
    {
        /// <summary>
        /// Must be set before OK, because the SET folder and both file paths are built from it.
        /// </summary>
        private string defaultDirPath = string.Empty;
        /// <summary>
        /// When null, OnLoad keeps every default and OK writes only the dialog's values, with
        /// nothing merged in.
        /// </summary>
        private SettingInfo settingInfo = null;

        private TableLayoutPanel tblItems;
        private ComboBox cmbQuality;
        private ComboBox cmbRecSound;
        private ComboBox cmbBuzzAction;
        private ComboBox cmbGuidanceVolume;
        private ComboBox cmbBuzzOperation;
        private ComboBox cmbBuzzNoCard;
        private ComboBox cmbBuzzSurv;
        private NumericUpDown nmrGTrgLevel;
        private NumericUpDown nmrGTrgCross;
        private CheckBox chkModAngleAuto;
        private NumericUpDown nmrModAngle;
        private ComboBox cmbInVehicleRec;
        private ComboBox cmbAdvMode;
        private CheckBox chkWifiPassReset;
        private Button btnOk;
        private Button btnCancel;

        public ConfigDialog()
        {
            // Four levels, from off at index 0 to high at index 3. The selected index is passed
            // unchanged to the matching SettingInfo setter, so this order must stay fixed.
            string[] buzzer = new string[] { Resources.SETINFO_BUZZER_OFF, Resources.SETINFO_BUZZER_LOW, Resources.SETINFO_BUZZER_MID, Resources.SETINFO_BUZZER_HIGH };
            // Index 0 is off and index 1 is on, so the index is the value stored on the card.
            string[] offOn = new string[] { Resources.SETINFO_OFF, Resources.SETINFO_ON };

            this.tblItems = new TableLayoutPanel();
            this.tblItems.ColumnCount = 2;
            // The two widths, 200 plus 190, add up to the table width of 390, so no space is left
            // over.
            this.tblItems.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
            this.tblItems.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 190F));
            this.tblItems.Location = new Point(10, 10);
            // The height of 392 fits exactly the 14 rows that follow at 28 pixels each.
            this.tblItems.Size = new Size(390, 392);
            this.tblItems.Name = "tblItems";

            // The call order below sets the row order. Quality index 0 is standard, 1 is long and
            // 2 is high.
            this.cmbQuality = this.AddComboBox("cmbQuality", "Video quality", new string[] { Resources.SETINFO_PIC_Q_STANDARD, Resources.SETINFO_PIC_Q_LONG, Resources.SETINFO_PIC_Q_HIGH });
            this.cmbRecSound = this.AddComboBox("cmbRecSound", "Sound recording", offOn);
            this.cmbBuzzAction = this.AddComboBox("cmbBuzzAction", "Recording sound", buzzer);
            this.cmbGuidanceVolume = this.AddComboBox("cmbGuidanceVolume", "Guidance volume", buzzer);
            this.cmbBuzzOperation = this.AddComboBox("cmbBuzzOperation", "Operation sound", buzzer);
            this.cmbBuzzNoCard = this.AddComboBox("cmbBuzzNoCard", "Alarm without card", offOn);
            this.cmbBuzzSurv = this.AddComboBox("cmbBuzzSurv", "Alarm without connection", offOn);
            // Card values outside 0 to 9999 are ignored by SetNumber instead of being clamped.
            this.nmrGTrgLevel = this.AddNumericUpDown("nmrGTrgLevel", "G trigger level", 0, 9999);
            this.nmrGTrgCross = this.AddNumericUpDown("nmrGTrgCross", "G trigger crossing level", 0, 9999);
            // Checkboxes go straight to AddRow because the helpers create only combo boxes and
            // number boxes.
            this.chkModAngleAuto = new CheckBox();
            this.chkModAngleAuto.Text = "Auto";
            this.chkModAngleAuto.Name = "chkModAngleAuto";
            // Keeps the correction value editable only while Auto is off.
            this.chkModAngleAuto.CheckedChanged += new EventHandler(this.chkModAngleAuto_CheckedChanged);
            this.AddRow("Angle correction", this.chkModAngleAuto);
            // OnLoad uses this -99 to 99 range to decide whether the card's angle is applied.
            this.nmrModAngle = this.AddNumericUpDown("nmrModAngle", "Angle correction value", -99, 99);
            this.cmbInVehicleRec = this.AddComboBox("cmbInVehicleRec", "Continue after engine off", offOn);
            this.cmbAdvMode = this.AddComboBox("cmbAdvMode", "Advanced settings", offOn);
            this.chkWifiPassReset = new CheckBox();
            this.chkWifiPassReset.Text = "Reset";
            this.chkWifiPassReset.Name = "chkWifiPassReset";
            // The handler warns only when the box becomes checked; clearing it shows nothing.
            this.chkWifiPassReset.CheckedChanged += new EventHandler(this.chkWifiPassReset_CheckedChanged);
            this.AddRow("Wi-Fi password", this.chkWifiPassReset);

            this.pnlMain.Controls.Add(this.tblItems);
            // The table ends at 10 + 392 = 402, so the buttons at 412 sit 10 pixels below it.
            this.AddOkCancelButtons(out this.btnOk, out this.btnCancel, new Point(244, 412), new EventHandler(this.btnOk_Click));

            this.Title = "Recorder settings";
            this.BtnPopupVisible = false;
            this.ClientSize = new Size(410, 475);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
        }

        /// <summary>
        /// Card folder; the files are written to its SET folder.
        /// </summary>
        public string DefaultDirPath
        {
            get { return this.defaultDirPath; }
            set { this.defaultDirPath = value; }
        }

        /// <summary>
        /// Settings read from the card, or null when there were none.
        /// </summary>
        public SettingInfo SettingInfo
        {
            get { return this.settingInfo; }
            set { this.settingInfo = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Init runs first, so any value the card lacks keeps a default, and a second showing
            // starts from defaults again.
            this.Init();
            if (this.settingInfo != null)
            {
                // Each item is read on its own: a value that is missing, out of range or
                // unreadable leaves the default shown by Init.
                this.SelectIndex(this.cmbQuality, delegate { return this.settingInfo.GetQualityMode(); });
                this.SelectIndex(this.cmbRecSound, delegate { return this.settingInfo.GetRecSound(); });
                this.SelectIndex(this.cmbBuzzAction, delegate { return this.settingInfo.GetBuzzAction(); });
                this.SelectIndex(this.cmbGuidanceVolume, delegate { return this.settingInfo.GetGuidanceVolume(); });
                this.SelectIndex(this.cmbBuzzOperation, delegate { return this.settingInfo.GetBuzzOperation(); });
                this.SelectIndex(this.cmbBuzzNoCard, delegate { return this.settingInfo.GetBuzzNoCard(); });
                this.SelectIndex(this.cmbBuzzSurv, delegate { return this.settingInfo.GetBuzzSurv(); });
                this.SetNumber(this.nmrGTrgLevel, delegate { return this.settingInfo.GetGTrgLevel(); });
                this.SetNumber(this.nmrGTrgCross, delegate { return this.settingInfo.GetGTrgCross(); });
                try
                {
                    bool? isAuto;
                    int? value;
                    this.settingInfo.GetModAngle(out isAuto, out value);
                    // The angle is applied only when both parts are present and the value lies
                    // within -99 to 99; for example, auto true with value 120 leaves both the
                    // checkbox and the value at their defaults.
                    if (isAuto != null && value != null && value.Value >= this.nmrModAngle.Minimum && value.Value <= this.nmrModAngle.Maximum)
                    {
                        // Changing Checked raises CheckedChanged, which enables or disables the
                        // value box to match.
                        this.chkModAngleAuto.Checked = isAuto.Value;
                        this.nmrModAngle.Value = value.Value;
                    }
                }
                catch (Exception ex)
                {
                    this.LogWarning(ex);
                }
                try
                {
                    bool? valueOn;
                    bool? valueOff;
                    // Only valueOn decides the selection; a null valueOn leaves the default.
                    this.settingInfo.GetInVehicleRec(out valueOn, out valueOff);
                    if (valueOn != null)
                    {
                        // True selects on (index 1) and false selects off (index 0).
                        this.cmbInVehicleRec.SelectedIndex = valueOn.Value ? 1 : 0;
                    }
                    // This shares a try block with the previous read, so an exception there also
                    // skips this item.
                    this.settingInfo.GetAdvMode(out valueOn, out valueOff);
                    if (valueOn != null)
                    {
                        this.cmbAdvMode.SelectedIndex = valueOn.Value ? 1 : 0;
                    }
                }
                catch (Exception ex)
                {
                    this.LogWarning(ex);
                }
            }
        }

        /// <summary>
        /// Defaults shown when the card holds no value; the values shared with the 22 model are
        /// the defaults of Config22DALVADEXDialog.
        /// </summary>
        private void Init()
        {
            // Defaults: standard quality, sound recording on, recording buzzer off, guidance and
            // operation sounds at mid, both alarms on, G levels 50 and 10, angle auto at 0,
            // recording after engine off on, advanced mode off.
            this.cmbQuality.SelectedIndex = 0;
            this.cmbRecSound.SelectedIndex = 1;
            this.cmbBuzzAction.SelectedIndex = 0;
            this.cmbGuidanceVolume.SelectedIndex = 2;
            this.cmbBuzzOperation.SelectedIndex = 2;
            this.cmbBuzzNoCard.SelectedIndex = 1;
            this.cmbBuzzSurv.SelectedIndex = 1;
            this.nmrGTrgLevel.Value = 50;
            this.nmrGTrgCross.Value = 10;
            this.chkModAngleAuto.Checked = true;
            this.nmrModAngle.Value = 0;
            // Set directly because CheckedChanged does not fire when Checked already holds true.
            this.nmrModAngle.Enabled = false;
            this.cmbInVehicleRec.SelectedIndex = 1;
            this.cmbAdvMode.SelectedIndex = 0;
            // Clearing the box here shows no warning, since the handler warns only on checking.
            this.chkWifiPassReset.Checked = false;
        }

        private void chkModAngleAuto_CheckedChanged(object sender, EventArgs e)
        {
            this.nmrModAngle.Enabled = !this.chkModAngleAuto.Checked;
        }

        private void chkWifiPassReset_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkWifiPassReset.Checked)
            {
                MessageBox.Show(this, Resources.MessageBoxWifiPwdReset, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Declining the confirmation writes nothing and leaves the dialog open.
            if (MessageBox.Show(this, Resources.MessageBoxWriteInfoFile, Resources.MessageBoxConfirmation, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK)
            {
                return;
            }
            string folder = FileUtil.CombinePath(this.defaultDirPath, "SET");
            string groupPath = FileUtil.CombinePath(folder, CommonConst.FILE_NAME_SETTING_WRITE);
            string carNumberPath = FileUtil.CombinePath(folder, CommonConst.FILE_NAME_CARNUM);
            try
            {
                // Creating the folder does nothing when it already exists.
                Directory.CreateDirectory(folder);

                SettingInfo newSettingInfo = new SettingInfo();
                newSettingInfo.FileInfo[0] = 7;
                newSettingInfo.FileInfo[1] = 21;
                // The selected indices are written as the setting values, matching the item order
                // set in the constructor.
                newSettingInfo.SetQualityMode(this.cmbQuality.SelectedIndex);
                newSettingInfo.SetRecSound(this.cmbRecSound.SelectedIndex);
                newSettingInfo.SetBuzzAction(this.cmbBuzzAction.SelectedIndex);
                newSettingInfo.SetGuidanceVolume(this.cmbGuidanceVolume.SelectedIndex);
                newSettingInfo.SetBuzzOperation(this.cmbBuzzOperation.SelectedIndex);
                newSettingInfo.SetBuzzNoCard(this.cmbBuzzNoCard.SelectedIndex);
                newSettingInfo.SetBuzzSurv(this.cmbBuzzSurv.SelectedIndex);
                newSettingInfo.SetGTrgLevel((int)this.nmrGTrgLevel.Value);
                newSettingInfo.SetGTrgCross((int)this.nmrGTrgCross.Value);
                // The number is written even while Auto is on and the box is disabled.
                newSettingInfo.SetModAngle(this.chkModAngleAuto.Checked, (int)this.nmrModAngle.Value);
                // Both lists are drop-down only and Init selects an item, so exactly one of the
                // two flags is true.
                newSettingInfo.SetInVehicleRec(this.cmbInVehicleRec.SelectedIndex == 1, this.cmbInVehicleRec.SelectedIndex == 0);
                newSettingInfo.SetAdvMode(this.cmbAdvMode.SelectedIndex == 1, this.cmbAdvMode.SelectedIndex == 0);
                // The same checkbox state is also passed to SaveCarnum below.
                if (this.chkWifiPassReset.Checked)
                {
                    newSettingInfo.SetWifiPass();
                }
                // The recorder's clock is not set from here; without this the date read from the
                // card would be merged in and written back.
                newSettingInfo.SetDateTimeNone();
                // Runs after every setter and after SetDateTimeNone, so it works on the finished
                // object. It is skipped when no card settings were loaded.
                if (this.settingInfo != null)
                {
                    newSettingInfo.Marge(this.settingInfo);
                }

                // The group file is written first. An exception in either save goes to the catch
                // block, and no success message is shown.
                newSettingInfo.Save(groupPath);
                newSettingInfo.SaveCarnum(carNumberPath, this.chkWifiPassReset.Checked);

                // The written file is read back and compared with what was meant to be written.
                SettingInfo confirmSettingInfo = new SettingInfo();
                // A fresh object is loaded, so the comparison sees only what is actually on disk.
                confirmSettingInfo.Load(groupPath);
                if (!newSettingInfo.Equals(confirmSettingInfo))
                {
                    try
                    {
                        // A failed delete is ignored so the warning below is still shown; the
                        // CARNUM file is left as written.
                        File.Delete(groupPath);
                    }
                    catch
                    {
                    }
                    MessageBox.Show(this, Resources.MessageBoxUnableOverwriteSetup, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    // Returning here keeps the dialog open, so the user can try again.
                    return;
                }
                MessageBox.Show(this, Resources.MessageBoxSetupSaved, Resources.MessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                // The dialog closes with OK only after the written file has been verified.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Anything thrown while creating, building, saving or loading ends here; it is
                // logged and shown, and the dialog stays open.
                this.LogWarning(ex);
                MessageBox.Show(this, Resources.MessageBoxUnableOverwriteSetup, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        private ComboBox AddComboBox(string name, string caption, string[] items)
        {
            ComboBox comboBox = new ComboBox();
            comboBox.Name = name;
            // DropDownList allows no free text, so SelectedIndex is always a list position once
            // one is set.
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Width = 180;
            comboBox.Items.AddRange(items);
            this.AddRow(caption, comboBox);
            return comboBox;
        }

        private NumericUpDown AddNumericUpDown(string name, string caption, int minimum, int maximum)
        {
            NumericUpDown numericUpDown = new NumericUpDown();
            numericUpDown.Name = name;
            numericUpDown.Minimum = minimum;
            numericUpDown.Maximum = maximum;
            numericUpDown.Width = 80;
            this.AddRow(caption, numericUpDown);
            return numericUpDown;
        }

        private void AddRow(string caption, Control control)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            label.Text = caption;
            // Each call adds one row and fills it; the first call, for example, raises RowCount
            // from 0 to 1 and places the controls in row 0.
            this.tblItems.RowCount = this.tblItems.RowCount + 1;
            this.tblItems.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tblItems.Controls.Add(label, 0, this.tblItems.RowCount - 1);
            this.tblItems.Controls.Add(control, 1, this.tblItems.RowCount - 1);
        }

        private void SelectIndex(ComboBox comboBox, Func<int?> getValue)
        {
            try
            {
                int? value = getValue();
                // Values outside the list are ignored; for example, quality 3 with three items
                // leaves the default.
                if (value != null && value.Value >= 0 && value.Value < comboBox.Items.Count)
                {
                    comboBox.SelectedIndex = value.Value;
                }
            }
            catch (Exception ex)
            {
                this.LogWarning(ex);
            }
        }

        private void SetNumber(NumericUpDown numericUpDown, Func<int?> getValue)
        {
            try
            {
                int? value = getValue();
                // The int value is compared with the decimal bounds of the box; for example, a G
                // level of 10000 is ignored.
                if (value != null && value.Value >= numericUpDown.Minimum && value.Value <= numericUpDown.Maximum)
                {
                    numericUpDown.Value = value.Value;
                }
            }
            catch (Exception ex)
            {
                this.LogWarning(ex);
            }
        }

        private void LogWarning(Exception ex)
        {
            // Each call writes a warning line with the calling method's name and the message, then
            // passes the full exception to the debug log.
            Loggers loggers = new Loggers();
            loggers.Warn(Loggers.GetMethodName() + " " + Resources.WARNING + ":" + ex.Message);
            loggers.Debug(ex);
        }
    }
}
