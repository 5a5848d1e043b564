/*
 * Fills each combo box in the constructor and keeps parallel lists of stored values for the
 * language and date format boxes. The caller sets the int properties before the dialog loads;
 * OnLoad turns them into combo indexes. btnOk_Click turns the indexes back into stored ints,
 * writes them into the same fields and picks the dialog result, so the caller reads the properties
 * again afterwards. A value with no matching item leaves its box empty, and OK then keeps the
 * value given.
 */
using DataLibrary.Db.Types;
using SportsDriveRecorder.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// Viewer settings: language, date format, time zone, summer time and speed unit, each
    /// given and returned as the int the settings store. OK means a setting that the main form
    /// reads only at start (language, date format, speed unit) was changed, so the viewer must
    /// restart; Ignore keeps the new values without a restart; Cancel drops them.
    /// </summary>
    public class ViewerSettingDialog : CustomDialog
    {
        /// <summary>
        /// Time zones in the order of their stored number.
        /// </summary>
        private static readonly string[] TIME_ZONE_LIST =
        {
            Resources.VIEWER_SETINFO_TIMEZONE_HAST,
            Resources.VIEWER_SETINFO_TIMEZONE_AKST,
            Resources.VIEWER_SETINFO_TIMEZONE_PST,
            Resources.VIEWER_SETINFO_TIMEZONE_MST,
            Resources.VIEWER_SETINFO_TIMEZONE_CST,
            Resources.VIEWER_SETINFO_TIMEZONE_EST,
            Resources.VIEWER_SETINFO_TIMEZONE_AST,
            Resources.VIEWER_SETINFO_TIMEZONE_NST,
            Resources.VIEWER_SETINFO_TIMEZONE_JST,
        };

        /// <summary>
        /// Stored speed unit for MPH (every value other than km/h means MPH).
        /// </summary>
        private const int SPEED_METER_MPH = 1;

        /// <summary>
        /// Each field holds the caller's value until OK is clicked, then the chosen one.
        /// </summary>
        private int language;
        private int dateFormat;
        private int timeZone;
        private int summerTime;
        private int speedMeter;
        private frmMain frmMain;

        /// <summary>
        /// Item i of cmbLanguage shows the name of languageValues[i], so an index converts to a
        /// stored int and back; the same holds for dateFormatValues and cmbDateFormat.
        /// </summary>
        private List<int> languageValues = new List<int>();
        private List<int> dateFormatValues = new List<int>();

        private Label lblLanguage;
        private ComboBox cmbLanguage;
        private Label lblDateFormat;
        private ComboBox cmbDateFormat;
        private Label lblTimeZone;
        private ComboBox cmbTimeZone;
        private Label lblSummerTime;
        private ComboBox cmbSummerTime;
        private Label lblSpeedMeter;
        private ComboBox cmbSpeedMeter;
        private Button btnOk;
        private Button btnCancel;

        public ViewerSettingDialog()
        {
            InitializeComponent();
            // With Manual, the form opens at its Location instead of being centred on its parent.
            this.StartPosition = FormStartPosition.Manual;

            foreach (LanguageType type in LanguageTypeUtil.LanguageList.Keys)
            {
                languageValues.Add((int)type);
                cmbLanguage.Items.Add(GetLanguageName(type));
            }
            foreach (DateFormatType type in DateFormatTypeUtil.DateTimeFormatDotList.Keys)
            {
                dateFormatValues.Add((int)type);
                cmbDateFormat.Items.Add(GetDateFormatName(type));
            }
            // A time zone is stored as its index in this list, so no value list is needed.
            cmbTimeZone.Items.AddRange(TIME_ZONE_LIST);
            // 0: no summer time, 1: summer time
            cmbSummerTime.Items.AddRange(new object[] { "Off", "On" });
            // 0: km/h, any other: MPH
            cmbSpeedMeter.Items.AddRange(new object[] { "km/h", "MPH" });
        }

        public int Language
        {
            get { return language; }
            set { language = value; }
        }

        public int DateFormat
        {
            get { return dateFormat; }
            set { dateFormat = value; }
        }

        public int TimeZone
        {
            get { return timeZone; }
            set { timeZone = value; }
        }

        public int SummerTime
        {
            get { return summerTime; }
            set { summerTime = value; }
        }

        public int SpeedMeter
        {
            get { return speedMeter; }
            set { speedMeter = value; }
        }

        public frmMain MainForm
        {
            get { return frmMain; }
            set { frmMain = value; }
        }

        /// <summary>
        /// English, French and Spanish get resource texts; any other language shows its text from
        /// LanguageList.
        /// </summary>
        private static string GetLanguageName(LanguageType type)
        {
            switch (type)
            {
                case LanguageType.English:
                    return Resources.VIEWER_SETINFO_LANG_EN;
                case LanguageType.French:
                    return Resources.VIEWER_SETINFO_LANG_FR;
                case LanguageType.Spanish:
                    return Resources.VIEWER_SETINFO_LANG_SP;
                default:
                    return LanguageTypeUtil.LanguageList[type];
            }
        }

        private static string GetDateFormatName(DateFormatType type)
        {
            switch (type)
            {
                case DateFormatType.YMD_HMS:
                    return Resources.VIEWER_SETINFO_DATE_FORMAT_YMD_24H;
                case DateFormatType.YMD_AMPM:
                    return Resources.VIEWER_SETINFO_DATE_FORMAT_YMD_AMPM;
                case DateFormatType.MDY_HMS:
                    return Resources.VIEWER_SETINFO_DATE_FORMAT_MDY_24H;
                case DateFormatType.MDY_AMPM:
                    return Resources.VIEWER_SETINFO_DATE_FORMAT_MDY_AMPM;
                default:
                    return DateFormatTypeUtil.DateTimeFormatDotList[type];
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // IndexOf gives -1 for a value not in the list, which leaves the box with no
            // selection.
            cmbLanguage.SelectedIndex = languageValues.IndexOf(language);
            cmbDateFormat.SelectedIndex = dateFormatValues.IndexOf(dateFormat);
            // A time zone outside 0 to 8 also leaves the box empty.
            cmbTimeZone.SelectedIndex = (timeZone >= 0 && timeZone < cmbTimeZone.Items.Count) ? timeZone : -1;
            // Any nonzero summer time shows On and is saved as 1 on OK, so a stored 2 comes back
            // as 1.
            cmbSummerTime.SelectedIndex = (summerTime == 0) ? 0 : 1;
            // Only the km/h value selects km/h; every other value shows MPH and is saved as
            // SPEED_METER_MPH on OK.
            cmbSpeedMeter.SelectedIndex = (speedMeter == (int)SpeedMeterType.KM) ? 0 : 1;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // An empty box keeps the value given, so a language that was not in the list survives
            // OK unchanged.
            int newLanguage = (cmbLanguage.SelectedIndex >= 0) ? languageValues[cmbLanguage.SelectedIndex] : language;
            int newDateFormat = (cmbDateFormat.SelectedIndex >= 0) ? dateFormatValues[cmbDateFormat.SelectedIndex] : dateFormat;
            int newTimeZone = (cmbTimeZone.SelectedIndex >= 0) ? cmbTimeZone.SelectedIndex : timeZone;
            int newSummerTime = cmbSummerTime.SelectedIndex;
            int newSpeedMeter = (cmbSpeedMeter.SelectedIndex == 0) ? (int)SpeedMeterType.KM : SPEED_METER_MPH;

            // Time zone and summer time never force a restart. Because MPH is always written as
            // SPEED_METER_MPH, a stored speed unit of 2 left on MPH still counts as a change: 1 !=
            // 2 gives OK.
            bool isRestart = newLanguage != language || newDateFormat != dateFormat || newSpeedMeter != speedMeter;

            language = newLanguage;
            dateFormat = newDateFormat;
            timeZone = newTimeZone;
            summerTime = newSummerTime;
            speedMeter = newSpeedMeter;
            // Setting DialogResult on a modal form closes it with that result.
            this.DialogResult = isRestart ? DialogResult.OK : DialogResult.Ignore;
        }

        /// <summary>
        /// Rows are 30 px apart, so row 4 sits at y = 132, and the row number also sets the tab
        /// order.
        /// </summary>
        private void AddRow(Label label, ComboBox comboBox, string text, int row)
        {
            label.Location = new Point(12, 12 + row * 30);
            label.Size = new Size(110, 22);
            label.Text = text;
            label.TextAlign = ContentAlignment.MiddleLeft;
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Location = new Point(126, 12 + row * 30);
            comboBox.Size = new Size(330, 22);
            comboBox.TabIndex = row;
            this.pnlMain.Controls.Add(label);
            this.pnlMain.Controls.Add(comboBox);
        }

        /// <summary>
        /// Names are set before AddRow places the rows, and btnOk_Click is handed to
        /// AddOkCancelButtons as the OK handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblLanguage = new Label();
            this.cmbLanguage = new ComboBox();
            this.lblDateFormat = new Label();
            this.cmbDateFormat = new ComboBox();
            this.lblTimeZone = new Label();
            this.cmbTimeZone = new ComboBox();
            this.lblSummerTime = new Label();
            this.cmbSummerTime = new ComboBox();
            this.lblSpeedMeter = new Label();
            this.cmbSpeedMeter = new ComboBox();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // rows
            // 
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbDateFormat.Name = "cmbDateFormat";
            this.cmbTimeZone.Name = "cmbTimeZone";
            this.cmbSummerTime.Name = "cmbSummerTime";
            this.cmbSpeedMeter.Name = "cmbSpeedMeter";
            AddRow(this.lblLanguage, this.cmbLanguage, "Language", 0);
            AddRow(this.lblDateFormat, this.cmbDateFormat, "Date format", 1);
            AddRow(this.lblTimeZone, this.cmbTimeZone, "Time zone", 2);
            AddRow(this.lblSummerTime, this.cmbSummerTime, "Summer time", 3);
            AddRow(this.lblSpeedMeter, this.cmbSpeedMeter, "Speed unit", 4);
            this.AddOkCancelButtons(out this.btnOk, out this.btnCancel, new Point(288, 166), new EventHandler(this.btnOk_Click));
            // 
            // ViewerSettingDialog
            // 
            this.BtnPopupVisible = false;
            this.ClientSize = new Size(470, 232);
            this.Name = "ViewerSettingDialog";
            this.ShowInTaskbar = false;
            this.Title = "Viewer settings";
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
