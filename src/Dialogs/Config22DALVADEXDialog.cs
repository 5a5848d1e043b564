/*
 * Shows a tabbed settings dialog for the recorder: it copies a loaded SettingInfo into combo
 * boxes, radio pairs and sensitivity sliders, and writes the user's edits back to the card. The
 * caller sets DirPathCard and SettingInfo before the dialog is shown. The Load handler fills the
 * lookup tables, applies defaults through Init and then overrides each default that the loaded
 * settings can supply. OK asks for confirmation, builds a new SettingInfo from the controls, saves
 * it together with the car-number file under the card's SET folder, then rereads the file to check
 * it. Each trackbar and its NumericUpDown mirror each other through paired ValueChanged handlers.
 */
using System;
using System.Windows.Forms;
using System.IO;
using DataLibrary.Util;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Properties;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;
using SportsDriveRecorder.Const;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// Settings editor built on CustomDialog, with four tabs: basic settings, G-sensor settings,
    /// rear-vehicle detection and parking-record-plus. Every editable control maps to one
    /// getter/setter pair on SettingInfo, except the Wi-Fi reset checkbox, which is only acted on
    /// when saving.
    /// </summary>
    public class Config22DALVADEXDialog : CustomDialog
    {
        private frmMain frmMain = null;

        // SD書き込みファイル情報
        private SettingInfo settingInfo = null;

        /// <summary>
        /// Designer component container. It can stay null, which is why Dispose checks it before
        /// disposing.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabBasic;
        private System.Windows.Forms.CheckBox chkWifiPassReset;
        private System.Windows.Forms.GroupBox grpQuality;
        private System.Windows.Forms.ComboBox cmbQuality;
        /// <summary>
        /// Holds the seven lookup tables. Each table has an int Id column and a Name column, and
        /// each combo box binds DisplayMember "Name" and ValueMember "Id". SelectedValue is
        /// therefore a boxed int, which lets btnOK_Click cast it with (int).
        /// </summary>
        private System.Data.DataSet dataSet;
        private System.Data.DataTable tblBuzzerAction;
        private System.Data.DataColumn colBzrActId;
        private System.Data.DataColumn colBzrActName;
        private System.Data.DataTable tblRearDetectSpd;
        private System.Data.DataColumn colRearDetectSpdId;
        private System.Data.DataColumn colRearDetectSpdName;
        private System.Data.DataTable tblBuzzerOperation;
        private System.Data.DataColumn colBzrOpeId;
        private System.Data.DataColumn colBzrOpeName;
        private System.Data.DataTable tblRearDetectDistance;
        private System.Data.DataColumn colRearDetectDistanceId;
        private System.Data.DataColumn colRearDetectDistanceName;
        /// <summary>
        /// Picture-quality choices with Ids 0 and 1. The load path accepts only this range for the
        /// quality mode.
        /// </summary>
        private System.Data.DataTable tblQuality;
        private System.Data.DataColumn colQualityId;
        private System.Data.DataColumn colQualityName;
        private System.Data.DataTable tblPreboardingStopTime;
        private System.Data.DataColumn colPreboardingStopTimeId;
        private System.Data.DataColumn colPreboardingStopTimeName;
        private System.Data.DataTable tblStartTimeGetOff;
        private System.Data.DataColumn colStartTimeGetOffId;
        private System.Data.DataColumn colStartTimeGetOffName;
        private System.Windows.Forms.Label lblQltCaption;
        private System.Windows.Forms.GroupBox grpBuzzer;
        private System.Windows.Forms.ComboBox cmbBuzzerOperation;
        private CustomLabel lblBuzzerOperation;
        private System.Windows.Forms.ComboBox cmbBuzzerAction;
        private CustomLabel lblBuzzerAction;
        private System.Windows.Forms.TabPage tabSensor;
        private System.Windows.Forms.GroupBox grpDtlSns;
        private CustomLabel lblDtlSnsCaption;
        /// <summary>
        /// Overall G-sensitivity level from 1 to 5, mirrored by trcDtlSns. Higher numbers stand for
        /// a lower G threshold: 1 is saved as 70 and 5 as 30.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nmrDtlSns;
        private System.Windows.Forms.Button btnDtlSnsNormal;
        private CustomLabel lblDtlSnsLow;
        private CustomLabel lblDtlSnsHigh;
        private System.Windows.Forms.TrackBar trcDtlSns;
        private System.Windows.Forms.GroupBox grpDtlCross;
        private CustomLabel lblDtlCrossCaption;
        private CustomLabel lblDtlCrsHigh;
        private CustomLabel lblDtlCrsLow;
        /// <summary>
        /// Side-axis correction level from 1 to 5, mirrored by trcDtlCrs. It is saved as 60 - 10 ×
        /// level, so 5 becomes 10.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nmrDtlCrs;
        private System.Windows.Forms.TrackBar trcDtlCrs;
        private System.Windows.Forms.TabPage tabSurveillance;
        private CustomLabel lblParkingPlusGuidance;
        private System.Windows.Forms.RadioButton rbParkingPlusGuidanceOff;
        private System.Windows.Forms.RadioButton rbParkingPlusGuidanceOn;
        private System.Windows.Forms.GroupBox grpParkingRecordPlusG;
        private CustomLabel lblParkingRecordPlusGCaption;
        /// <summary>
        /// Parking-record-plus sensitivity from 1 to 5, mirrored by trcSurvSns. It is saved as 70 -
        /// 10 × level, so the default 4 becomes 30.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nmrParkingRecordPlusG;
        private System.Windows.Forms.Button btnSurvSnsNormal;
        private CustomLabel lblSurvSnsLow;
        private CustomLabel lblSurvSnsHigh;
        private System.Windows.Forms.TrackBar trcSurvSns;
        private System.Windows.Forms.GroupBox grpParkingRecordPlus;
        private System.Windows.Forms.RadioButton rbParkingRecordPlusOff;
        private System.Windows.Forms.RadioButton rbParkingRecordPlusOn;
        private System.Windows.Forms.TabPage tabRear;
        private System.Windows.Forms.Button btnInitialize;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private CustomLabel lblRearDetectRecord;
        private System.Windows.Forms.RadioButton rbRearDetectRecordOff;
        private System.Windows.Forms.RadioButton rbRearDetectRecordOn;
        private CustomLabel lblRearDetectSpd;
        private CustomLabel lblRearDetectDistance;
        private System.Windows.Forms.ComboBox cmbRearDetectSpd;
        private System.Windows.Forms.ComboBox cmbRearDetectDistance;
        private CustomLabel lblInvehicleRecord;
        private System.Windows.Forms.ComboBox cmbStartTimeGetOff;
        private CustomLabel lblStartTimeGetOff;
        private CustomLabel lblWifiPassResetDesc;
        private CustomLabel lblInvehicleRecordDesc;
        private CustomLabel lblRearDetectRecordDesc;
        private CustomLabel lblRecordParkingMainUnit;
        private CustomLabel lblRearDetectDistanceDesc;
        private CustomLabel lblParkingPlusGuidanceDesc;
        private CustomLabel lblStartTimeGetOffDesc;
        private CustomLabel lblRearDetectSpdDesc;
        private System.Windows.Forms.RadioButton rbInvehicleRecordOff;
        private System.Windows.Forms.RadioButton rbInvehicleRecordOn;
        /// <summary>
        /// Panel that gives the parking-recording radio pair its own parent, so those two buttons
        /// are mutually exclusive only with each other.
        /// </summary>
        private CustomPanel pnlParkRecordingSet;
        private CustomLabel lblParkRecordingSetDesc;
        private System.Windows.Forms.RadioButton rbParkRecordingSetOn;
        private CustomLabel lblParkRecordingSet;
        private System.Windows.Forms.RadioButton rbParkRecordingSetOff;
        private CustomLabel lblPreboardingStopTimeDesc;
        private System.Windows.Forms.ComboBox cmbPreboardingStopTime;
        private CustomLabel lblPreboardingStopTime;

        #region プロパティ

        /// <summary>
        /// カードディレクトリパス
        /// </summary>
        public string DirPathCard
        {
            // Root of the card. The OK handler builds the SET folder and both file paths under it.
            // The default is an empty string until the caller assigns it.
            get { return dirPathCard; }
            set { dirPathCard = value; }
        }
            /// <summary>
            /// Level that the sensitivity "standard" button restores. It matches the Init default,
            /// and btnOK_Click writes it as GTrgLevel 50.
            /// </summary>
            private readonly int SENSOR_NORMAL = 3;
        /// <summary>
        /// Level that the parking-plus "standard" button restores. It matches the Init default, and
        /// btnOK_Click writes it as SurvGSensorX 30.
        /// </summary>
        private readonly int PARKING_PLUS_SENSOR_NORMAL = 4;


        /// <summary>
        /// 設定情報
        /// </summary>
        public SettingInfo SettingInfo
        {
            // Read only by the Load handler; when it is null, the controls keep the Init defaults.
            // The OK handler saves a freshly built SettingInfo and does not replace this value.
            get { return settingInfo; }
            set { settingInfo = value; }
        }

        #endregion

        /// <summary>
        /// メインフォーム
        /// </summary>
        public frmMain MainForm
        {
            // Write-only property that stores the main form in the frmMain field.
            set { frmMain = value; }
        }

          // SDカードのディレクトリパス
        private string dirPathCard = string.Empty;

        #region コンストラクタ

        /// <summary>
        /// InitializeComponent only builds and binds the controls. Real values are applied later,
        /// in the Load handler.
        /// </summary>
        public Config22DALVADEXDialog()
        {
            InitializeComponent();
        }
        #endregion

        #region イベントハンドラ
        /// <summary>
        /// ロードハンドラ
        /// </summary>
        private void Config22DALVADEXDialog_Load( object sender, System.EventArgs e )
        {
            // Rows are added only to an empty table, so running the Load handler again does not
            // duplicate entries. The rows must exist before Init runs, because setting
            // SelectedValue to an Id that has no row does not select anything.
            if ( tblQuality.Rows.Count == 0 )
            {
                tblQuality.Rows.Add(new Object[] { 0, Resources.SETINFO_PIC_Q_STANDARD });
                tblQuality.Rows.Add(new Object[] { 1, Resources.SETINFO22_PIC_Q_LONG });
            }
            if ( tblBuzzerAction.Rows.Count == 0 )
            {
                tblBuzzerAction.Rows.Add(new Object[] { 0, Resources.SETINFO22_BUZZER_OFF });
                tblBuzzerAction.Rows.Add(new Object[] { 1, Resources.SETINFO22_BUZZER_LOW });
                tblBuzzerAction.Rows.Add(new Object[] { 2, Resources.SETINFO22_BUZZER_MID });
                tblBuzzerAction.Rows.Add(new Object[] { 3, Resources.SETINFO22_BUZZER_HIGH });
            }
            if ( tblBuzzerOperation.Rows.Count == 0 )
            {
                tblBuzzerOperation.Rows.Add(new Object[] { 0, Resources.SETINFO22_BUZZER_OFF });
                tblBuzzerOperation.Rows.Add(new Object[] { 1, Resources.SETINFO22_BUZZER_LOW });
                tblBuzzerOperation.Rows.Add(new Object[] { 2, Resources.SETINFO22_BUZZER_MID });
                tblBuzzerOperation.Rows.Add(new Object[] { 3, Resources.SETINFO22_BUZZER_HIGH });
            }
            if ( tblStartTimeGetOff.Rows.Count == 0)
            {
                tblStartTimeGetOff.Rows.Add(new Object[] { 0, Resources.SETINFO22_START_TIME_OFF });
                tblStartTimeGetOff.Rows.Add(new Object[] { 1, Resources.SETINFO22_START_TIME_30SEC });
                tblStartTimeGetOff.Rows.Add(new Object[] { 2, Resources.SETINFO22_START_TIME_1MIN });
                tblStartTimeGetOff.Rows.Add(new Object[] { 3, Resources.SETINFO22_START_TIME_3MIN });
            }
            if ( tblRearDetectDistance.Rows.Count == 0 )
            {
                tblRearDetectDistance.Rows.Add(new Object[] { 0, Resources.SETINFO22_REAR_DETECT_DIST_SHORT });
                tblRearDetectDistance.Rows.Add(new Object[] { 1, Resources.SETINFO22_REAR_DETECT_DIST_MID });
                tblRearDetectDistance.Rows.Add(new Object[] { 2, Resources.SETINFO22_REAR_DETECT_DIST_LONG });
            }
            if ( tblRearDetectSpd.Rows.Count == 0 )
            {
                tblRearDetectSpd.Rows.Add(new Object[] { 0, Resources.SETINFO22_REAR_DETECT_SPD_60KM });
                tblRearDetectSpd.Rows.Add(new Object[] { 1, Resources.SETINFO22_REAR_DETECT_SPD_80KM });
                tblRearDetectSpd.Rows.Add(new Object[] { 2, Resources.SETINFO22_REAR_DETECT_SPD_100KM });
                tblRearDetectSpd.Rows.Add(new Object[] { 3, Resources.SETINFO22_REAR_DETECT_SPD_120KM });
            }
            if (tblPreboardingStopTime.Rows.Count == 0 )
            {
                tblPreboardingStopTime.Rows.Add(new Object[] { 0, Resources.SETINFO22_STOP_TIME_OFF });
                tblPreboardingStopTime.Rows.Add(new Object[] { 1, Resources.SETINFO22_STOP_TIME_30SEC });
                tblPreboardingStopTime.Rows.Add(new Object[] { 2, Resources.SETINFO22_STOP_TIME_1MIN });
                tblPreboardingStopTime.Rows.Add(new Object[] { 3, Resources.SETINFO22_STOP_TIME_3MIN });
            }

            // Init runs first, so any setting that cannot be read, is null, is out of range or
            // matches no branch keeps its default value.
            Init();

            // With no settings supplied, the dialog simply shows the Init defaults.
            if ( settingInfo != null )
            {
                // Each setting is read inside its own try, whose bare catch restores that
                // control's Init default and lets the other settings continue. The outer catch is
                // reached only when one of those fallback assignments throws.
                try
                {
                    try
                    {
                        int? qualityMode = settingInfo.GetQualityMode();
                        // Only Id 0 and 1 exist in tblQuality, so any other value keeps the Init
                        // default.
                        if ( qualityMode != null && SettingInfo.checkRange(qualityMode.Value, 0, 1, true) )
                        {
                            cmbQuality.SelectedValue = qualityMode.Value;
                        }
                    }
                    catch
                    {
                        cmbQuality.SelectedValue = 0;
                    }
                    try
                    {
                        int? buzzerAction = settingInfo.GetBuzzAction();
                        if ( buzzerAction != null && SettingInfo.checkRange(buzzerAction.Value, 0, 3, true) )
                        {
                            cmbBuzzerAction.SelectedValue = buzzerAction.Value;
                        }
                    }
                    catch
                    {
                        cmbBuzzerAction.SelectedValue = 0;
                    }
                    try
                    {
                        int? buzzerOperation = settingInfo.GetBuzzOperation();
                        if ( buzzerOperation != null && SettingInfo.checkRange(buzzerOperation.Value, 0, 3, true) )
                        {
                            cmbBuzzerOperation.SelectedValue = buzzerOperation.Value;
                        }
                    }
                    catch
                    {
                        cmbBuzzerOperation.SelectedValue = 2;
                    }
                    try
                    {
                        bool? surveillanceCamera;
                        bool? surveillanceCameraM;
                        // The getter reports the On and Off states as two nullable flags, and both
                        // must be non-null before they are applied. Setting a RadioButton's
                        // Checked to true clears its sibling in the same parent. So if both flags
                        // are true, the second assignment leaves only Off checked; if both are
                        // false, neither button ends up checked.
                        settingInfo.GetParkRecSet(out surveillanceCamera, out surveillanceCameraM);
                        if ( surveillanceCamera != null && surveillanceCameraM != null )
                        {
                            rbParkRecordingSetOn.Checked = surveillanceCamera.Value;
                            rbParkRecordingSetOff.Checked = surveillanceCameraM.Value;
                        }
                    }
                    catch
                    {
                        rbParkRecordingSetOn.Checked = true;
                        rbParkRecordingSetOff.Checked = false;
                    }
                    try
                    {
                        // Maps the value in seconds to a table Id: 0→0, 30→1, 60→2, 180→3. Any
                        // other value within 0–180, such as 90, leaves Init's Id 1 selected.
                        int? surveillanceCameraTimeOn = settingInfo.GetSurvAccOffTime();
                        if ( surveillanceCameraTimeOn != null && SettingInfo.checkRange(surveillanceCameraTimeOn.Value, 0, 180, true) )
                        {
                            if ( surveillanceCameraTimeOn == 0 )
                            {
                                cmbStartTimeGetOff.SelectedValue = 0;
                            }
                            else if ( surveillanceCameraTimeOn == 30 )
                            {
                                cmbStartTimeGetOff.SelectedValue = 1;
                            }
                            else if ( surveillanceCameraTimeOn == 60 )
                            {
                                cmbStartTimeGetOff.SelectedValue = 2;
                            }
                            else if ( surveillanceCameraTimeOn == 180 )
                            {
                                cmbStartTimeGetOff.SelectedValue = 3;
                            }
                        }
                    }
                    catch
                    {
                        cmbStartTimeGetOff.SelectedValue = 1;
                    }
                    try
                    {
                        bool? inVehicleRec;
                        bool? inVehicleRecM;
                        // In-vehicle recording radio pair, applied with the same both-non-null
                        // rule as the parking-recording pair.
                        settingInfo.GetInVehicleRec(out inVehicleRec, out inVehicleRecM);
                        if ( inVehicleRec != null && inVehicleRecM != null )
                        {
                            rbInvehicleRecordOn.Checked = inVehicleRec.Value;
                            rbInvehicleRecordOff.Checked = inVehicleRecM.Value;
                        }
                    }
                    catch
                    {
                        rbInvehicleRecordOn.Checked = true;
                        rbInvehicleRecordOff.Checked = false;
                    }
                    try
                    {
                        // For multiples of ten, the level is 8 - value/10; for example, 40 gives
                        // 4. A value inside 30–70 that is not a multiple of ten, such as 45, keeps
                        // the default 3.
                        int? sensorOnFull = settingInfo.GetGTrgLevel();
                        if ( sensorOnFull != null && SettingInfo.checkRange(sensorOnFull.Value, 30, 70, true) )
                        {
                            if ( sensorOnFull == 30 )
                            {
                                nmrDtlSns.Value = 5;
                            }
                            else if ( sensorOnFull == 40 )
                            {
                                nmrDtlSns.Value = 4;
                            }
                            else if ( sensorOnFull == 50 )
                            {
                                nmrDtlSns.Value = 3;
                            }
                            else if ( sensorOnFull == 60 )
                            {
                                nmrDtlSns.Value = 2;
                            }
                            else if ( sensorOnFull == 70 )
                            {
                                nmrDtlSns.Value = 1;
                            }
                        }
                    }
                    catch
                    {
                        nmrDtlSns.Value = 3;
                    }
                    try
                    {
                        // Maps with level = 6 - value/10; for example, 20 gives 4. Other values
                        // inside 10–50 keep the default 5.
                        int? sensorM = settingInfo.GetGTrgCross();
                        if ( sensorM != null && SettingInfo.checkRange(sensorM.Value, 10, 50, true) )
                        {
                            if ( sensorM == 10 )
                            {
                                nmrDtlCrs.Value = 5;
                            }
                            else if ( sensorM == 20 )
                            {
                                nmrDtlCrs.Value = 4;
                            }
                            else if ( sensorM == 30 )
                            {
                                nmrDtlCrs.Value = 3;
                            }
                            else if ( sensorM == 40 )
                            {
                                nmrDtlCrs.Value = 2;
                            }
                            else if ( sensorM == 50 )
                            {
                                nmrDtlCrs.Value = 1;
                            }
                        }
                    }
                    catch
                    {
                        nmrDtlCrs.Value = 5;
                    }
                    try
                    {
                        bool? RearRec;
                        bool? RearRecM;
                        // Rear-detection recording radio pair, applied with the same both-non-null
                        // rule.
                        settingInfo.GetRearRec(out RearRec, out RearRecM);
                        if ( RearRec != null && RearRecM != null )
                        {
                            rbRearDetectRecordOn.Checked = RearRec.Value;
                            rbRearDetectRecordOff.Checked = RearRecM.Value;
                        }
                    }
                    catch
                    {
                        rbRearDetectRecordOn.Checked = true;
                        rbRearDetectRecordOff.Checked = false;
                    }
                    try
                    {
                        // Only distances of 10, 15 and 20 select Ids 0, 1 and 2. Any other value
                        // in 1–99 keeps Id 1.
                        int? RearDist = settingInfo.GetRearDist();
                        if ( RearDist != null && SettingInfo.checkRange(RearDist.Value, 1, 99, true) )
                        {
                            if ( RearDist == 10 )
                            {
                                cmbRearDetectDistance.SelectedValue = 0;
                            }
                            else if ( RearDist == 15 )
                            {
                                cmbRearDetectDistance.SelectedValue = 1;
                            }
                            else if ( RearDist == 20 )
                            {
                                cmbRearDetectDistance.SelectedValue = 2;
                            }
                        }
                    }
                    catch
                    {
                        cmbRearDetectDistance.SelectedValue = 1;
                    }
                    try
                    {
                        // Speeds of 60, 80, 100 and 120 select Ids 0 to 3. Any other value in
                        // 10–150 keeps Id 0.
                        int? RearSpd = settingInfo.GetRearSpd();
                        if ( RearSpd != null && SettingInfo.checkRange(RearSpd.Value, 10, 150, true) )
                        {
                            if ( RearSpd == 60 )
                            {
                                cmbRearDetectSpd.SelectedValue = 0;
                            }
                            else if ( RearSpd == 80 )
                            {
                                cmbRearDetectSpd.SelectedValue = 1;
                            }
                            else if ( RearSpd == 100 )
                            {
                                cmbRearDetectSpd.SelectedValue = 2;
                            }
                            else if ( RearSpd == 120 )
                            {
                                cmbRearDetectSpd.SelectedValue = 3;
                            }
                        }
                    }
                    catch
                    {
                        cmbRearDetectSpd.SelectedValue = 0;
                    }
                    try
                    {
                        bool? OpeTime;
                        bool? OpeTimeM;
                        // The OpeTime pair drives the parking-record-plus ON/OFF radios.
                        settingInfo.GetOpeTime(out OpeTime, out OpeTimeM);
                        if ( OpeTime != null && OpeTimeM != null )
                        {
                            rbParkingRecordPlusOn.Checked = OpeTime.Value;
                            rbParkingRecordPlusOff.Checked = OpeTimeM.Value;
                        }
                    }
                    catch
                    {
                        rbParkingRecordPlusOn.Checked = true;
                        rbParkingRecordPlusOff.Checked = false;
                    }
                    try
                    {
                        // Maps with level = 7 - value/10; for example, 50 gives 2. Other values
                        // inside 20–60 keep the default 4.
                        int? survGSensorX = settingInfo.GetSurvGSensorX();
                        if ( survGSensorX != null && SettingInfo.checkRange(survGSensorX.Value, 20, 60, true) )
                        {
                            if ( survGSensorX == 20 )
                            {
                                nmrParkingRecordPlusG.Value = 5;
                            }
                            else if ( survGSensorX == 30 )
                            {
                                nmrParkingRecordPlusG.Value = 4;
                            }
                            else if ( survGSensorX == 40 )
                            {
                                nmrParkingRecordPlusG.Value = 3;
                            }
                            else if ( survGSensorX == 50 )
                            {
                                nmrParkingRecordPlusG.Value = 2;
                            }
                            else if ( survGSensorX == 60 )
                            {
                                nmrParkingRecordPlusG.Value = 1;
                            }
                        }
                    }
                    catch
                    {
                        nmrParkingRecordPlusG.Value = 4;
                    }
                    try
                    {
                        bool? survGSensorY;
                        bool? survGSensorYM;
                        // The SurvGSensorY pair drives the parking-plus guidance radios.
                        settingInfo.GetSurvGSensorY(out survGSensorY, out survGSensorYM);
                        if ( survGSensorY != null && survGSensorYM != null )
                        {
                            rbParkingPlusGuidanceOn.Checked = survGSensorY.Value;
                            rbParkingPlusGuidanceOff.Checked = survGSensorYM.Value;
                        }
                    }
                    catch
                    {
                        rbParkingPlusGuidanceOn.Checked = true ;
                        rbParkingPlusGuidanceOff.Checked = false ;
                    }
                    try
                    {
                        // Uses the same seconds-to-Id mapping as the start-time combo, applied to
                        // the preboarding stop-time combo.
                        int? surveillanceCameraTimeOff =  settingInfo.GetSurvAccOnTime();
                        if ( surveillanceCameraTimeOff != null && SettingInfo.checkRange(surveillanceCameraTimeOff.Value, 0, 180, true) )
                        {
                            if ( surveillanceCameraTimeOff == 0 )
                            {
                                cmbPreboardingStopTime.SelectedValue = 0;
                            }
                            else if ( surveillanceCameraTimeOff == 30 )
                            {
                                cmbPreboardingStopTime.SelectedValue = 1;
                            }
                            else if ( surveillanceCameraTimeOff == 60 )
                            {
                                cmbPreboardingStopTime.SelectedValue = 2;
                            }
                            else if ( surveillanceCameraTimeOff == 180 )
                            {
                                cmbPreboardingStopTime.SelectedValue = 3;
                            }
                        }
                    }
                    catch
                    {
                        cmbPreboardingStopTime.SelectedValue = 1;
                    }
                }
                catch( Exception ex )
                {
                    // Logs the method name and message as a warning and the full exception at
                    // debug level, then tells the user the settings could not be read. Whatever
                    // was already applied stays in the controls.
                    Loggers loggers = new Loggers();
                    loggers.Warn(Loggers.GetMethodName() + " " + Resources.WARNING + ":" + ex.Message);
                    loggers.Debug(ex);
                    MessageBox.Show(
                        this,
                        Resources.MessageBoxUnableReadSetup,
                        SportsDriveRecorder.Properties.Resources.MessageBoxWarning,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning,
                        System.Windows.Forms.MessageBoxDefaultButton.Button1 );
                }
            }
        }

        private void btnInitialize_Click(object sender, System.EventArgs e)
        {
            // Puts every control back to its default, including clearing the Wi-Fi reset box. It
            // does not reread the settings that were loaded.
            Init();
        }

        /// <summary>
        /// Setting nmrDtlSns raises its ValueChanged handler, which also moves trcDtlSns.
        /// </summary>
        private void btnDtlSnsNormal_Click(object sender, EventArgs e)
        {
            // 感度を標準値に設定
            nmrDtlSns.Value = SENSOR_NORMAL;
        }

        /// <summary>
        /// Same as the sensor standard button: the handler on nmrParkingRecordPlusG then moves
        /// trcSurvSns.
        /// </summary>
        private void btnSurvSnsNormal_Click(object sender, EventArgs e)
        {
            // 駐車時録画プラス 感度を標準値に設定
            nmrParkingRecordPlusG.Value = PARKING_PLUS_SENSOR_NORMAL;
        }

        /// <summary>
        /// The warning appears only when the box becomes checked. Unchecking it, including when
        /// Init sets it to false, shows nothing.
        /// </summary>
        private void chkWifiPassReset_CheckedChanged( object sender, System.EventArgs e )
        {
            if ( chkWifiPassReset.Checked )
            {
                MessageBox.Show(
                    this,
                    Resources.MessageBoxWifiPwdReset,
                    SportsDriveRecorder.Properties.Resources.MessageBoxWarning,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning,
                    System.Windows.Forms.MessageBoxDefaultButton.Button1 );
            }
        }

        /// <summary>
        /// Trackbar-to-number half of the sync. The number handler pushes the value back to the
        /// trackbar, and the exchange stops because assigning an equal value raises no further
        /// ValueChanged.
        /// </summary>
        private void trcDtlSns_ValueChanged(object sender, EventArgs e)
        {
            nmrDtlSns.Value = trcDtlSns.Value;
        }

        private void trcDtlCross_ValueChanged(object sender, EventArgs e)
        {
            nmrDtlCrs.Value = trcDtlCrs.Value;
        }

        private void trcSurvSns_ValueChanged(object sender, EventArgs e)
        {
            nmrParkingRecordPlusG.Value = trcSurvSns.Value;
        }

        /// <summary>
        /// 変更ボタン押下処理
        /// </summary>
        private void btnOK_Click( object sender, EventArgs e )
        {
            // Choosing Cancel in the confirmation box does nothing and leaves the dialog open with
            // its edits.
            if ( MessageBox.Show(
                this,
                Resources.MessageBoxWriteInfoFile,
                SportsDriveRecorder.Properties.Resources.MessageBoxConfirmation,
                System.Windows.Forms.MessageBoxButtons.OKCancel,
                System.Windows.Forms.MessageBoxIcon.Question,
                System.Windows.Forms.MessageBoxDefaultButton.Button1
                ) == DialogResult.OK )
            {
                // SDカードフルパス
                string sdCardPath = FileUtil.CombinePath(dirPathCard, FileUtil.CombinePath("SET", CommonConst.FILE_NAME_SETTING_WRITE));
                // When the settings file is missing, the SET folder is created; CreateDirectory
                // does nothing if it already exists. The path is then rebuilt from that folder,
                // giving the same location.
                if (!File.Exists(sdCardPath))
                {
                    string folder = FileUtil.CombinePath(dirPathCard, "SET");
                    Directory.CreateDirectory(folder);
                    sdCardPath = FileUtil.CombinePath(folder, CommonConst.FILE_NAME_SETTING_WRITE);
                }
                // This path sits in the same SET folder, which the step above guarantees exists.
                string carNumberPath = FileUtil.CombinePath(dirPathCard, FileUtil.CombinePath("SET", CommonConst.FILE_NAME_CARNUM));
                SettingInfo newSettingInfo = new SettingInfo();

                // ファイル情報
                newSettingInfo.FileInfo[0] = 7;
                // The same two header values are stamped onto the reread copy below, so both
                // objects carry identical header values before Equals compares them.
                newSettingInfo.FileInfo[1] = 24;

                // The (int) casts rely on the Id columns being typed int.
                newSettingInfo.SetQualityMode((int)cmbQuality.SelectedValue);
                newSettingInfo.SetBuzzAction((int)cmbBuzzerAction.SelectedValue);
                newSettingInfo.SetBuzzOperation((int)cmbBuzzerOperation.SelectedValue);
                newSettingInfo.SetParkRecSet(rbParkRecordingSetOn.Checked, rbParkRecordingSetOff.Checked);
                // Passes the combo Id (0–3) as it is, whereas the load path matched
                // GetSurvAccOffTime against seconds (0/30/60/180).
                newSettingInfo.SetSurvAccOffTime((int)cmbStartTimeGetOff.SelectedValue);
                newSettingInfo.SetInVehicleRec(rbInvehicleRecordOn.Checked, rbInvehicleRecordOff.Checked);
                // Inverse of the load mapping: value = 80 - 10 × level, so 1→70 and 5→30. The
                // NumericUpDown range of 1–5 plus rounding means exactly one branch runs.
                if ( nmrDtlSns.Value == 1 )
                {
                    newSettingInfo.SetGTrgLevel(Convert.ToInt32( 70 ));
                }
                else if ( nmrDtlSns.Value == 2 )
                {
                    newSettingInfo.SetGTrgLevel(Convert.ToInt32( 60 ));
                }
                else if ( nmrDtlSns.Value == 3 )
                {
                    newSettingInfo.SetGTrgLevel(Convert.ToInt32( 50 ));
                }
                else if ( nmrDtlSns.Value == 4 )
                {
                    newSettingInfo.SetGTrgLevel(Convert.ToInt32( 40 ));
                }
                else if ( nmrDtlSns.Value == 5 )
                {
                    newSettingInfo.SetGTrgLevel(Convert.ToInt32( 30 ));
                }
                // Inverse of the load mapping: value = 60 - 10 × level, so 1→50 and 5→10.
                if ( nmrDtlCrs.Value == 1 )
                {
                    newSettingInfo.SetGTrgCross(Convert.ToInt32( 50 ));
                }
                else if ( nmrDtlCrs.Value == 2 )
                {
                    newSettingInfo.SetGTrgCross(Convert.ToInt32( 40 ));
                }
                else if ( nmrDtlCrs.Value == 3 )
                {
                    newSettingInfo.SetGTrgCross(Convert.ToInt32( 30 ));
                }
                else if ( nmrDtlCrs.Value == 4 )
                {
                    newSettingInfo.SetGTrgCross(Convert.ToInt32( 20 ));
                }
                else if ( nmrDtlCrs.Value == 5 )
                {
                    newSettingInfo.SetGTrgCross(Convert.ToInt32( 10 ));
                }
                newSettingInfo.SetRearRec(rbRearDetectRecordOn.Checked, rbRearDetectRecordOff.Checked);
                // Distance and speed are likewise written as combo Ids, while loading matched them
                // against 10/15/20 and 60/80/100/120.
                newSettingInfo.SetRearDist((int)cmbRearDetectDistance.SelectedValue);
                newSettingInfo.SetRearSpd((int)cmbRearDetectSpd.SelectedValue);
                newSettingInfo.SetOpeTime( rbParkingRecordPlusOn.Checked, rbParkingRecordPlusOff.Checked);
                // Inverse of the load mapping: value = 70 - 10 × level, so 4→30.
                if ( nmrParkingRecordPlusG.Value == 1 )
                {
                    newSettingInfo.SetSurvGSensorX(Convert.ToInt32( 60 ));
                }
                else if ( nmrParkingRecordPlusG.Value == 2 )
                {
                    newSettingInfo.SetSurvGSensorX(Convert.ToInt32( 50 ));
                }
                else if ( nmrParkingRecordPlusG.Value == 3 )
                {
                    newSettingInfo.SetSurvGSensorX(Convert.ToInt32( 40 ));
                }
                else if ( nmrParkingRecordPlusG.Value == 4 )
                {
                    newSettingInfo.SetSurvGSensorX(Convert.ToInt32( 30 ));
                }
                else if ( nmrParkingRecordPlusG.Value == 5 )
                {
                    newSettingInfo.SetSurvGSensorX(Convert.ToInt32( 20 ));
                }

                newSettingInfo.SetSurvGSensorY(rbParkingPlusGuidanceOn.Checked, rbParkingPlusGuidanceOff.Checked);
                // Also written as the combo Id, as with the start-time setting above.
                newSettingInfo.SetSurvAccOnTime((int)cmbPreboardingStopTime.SelectedValue);
                // The checkbox affects two steps: SetWifiPass on the settings object, and the flag
                // passed to SaveCarnum.
                if ( chkWifiPassReset.Checked )
                {
                    newSettingInfo.SetWifiPass();
                }
                // Save, SaveCarnum and the read-back check all share one try, so a failure at any
                // step ends in the catch below and the dialog stays open.
                try
                {
                    newSettingInfo.Save( sdCardPath );
                    newSettingInfo.SaveCarnum( carNumberPath, chkWifiPassReset.Checked );

                    // 再度ファイルから確認
                    SettingInfo confrimSettingInfo = new SettingInfo(); 
                    // Reads the file back from the card so that what was actually stored can be
                    // compared with what was meant to be stored.
                    confrimSettingInfo.Load(sdCardPath);
                    confrimSettingInfo.FileInfo[0] = 7;
                    confrimSettingInfo.FileInfo[1] = 24;

                    // On a mismatch, the settings file just written is deleted, with any delete
                    // failure ignored. The user is warned and the method returns without setting
                    // DialogResult, so the dialog stays open. The car-number file written above is
                    // left as it is.
                    if ( !newSettingInfo.Equals(confrimSettingInfo) )
                    {
                        try
                        {
                            FileInfo fileInfo = new FileInfo(sdCardPath);
                            fileInfo.Delete();
                        }
                        catch
                        {                                
                        }
                        MessageBox.Show(
                            this,
                            Resources.MessageBoxUnableOverwriteSetup,
                            SportsDriveRecorder.Properties.Resources.MessageBoxWarning,
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Warning,
                            System.Windows.Forms.MessageBoxDefaultButton.Button1 );

                        return;
                    }

                    MessageBox.Show(
                        this,
                        Resources.MessageBoxSetupSaved_SDCardReflect,
                        SportsDriveRecorder.Properties.Resources.MessageBoxInformation,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Information,
                        System.Windows.Forms.MessageBoxDefaultButton.Button1 );
                    // Setting DialogResult closes the dialog when it is shown modally, and reports
                    // OK to the caller.
                    DialogResult = DialogResult.OK;
                }
                catch ( Exception ex )
                {
                    // Logs the warning and full exception, then shows the overwrite-failure
                    // message. DialogResult is not set, so the user can try again.
                    Loggers loggers = new Loggers();
                    loggers.Warn(Loggers.GetMethodName() + " " + Resources.WARNING + ":" + ex.Message);
                    loggers.Debug(ex);
                    MessageBox.Show(
                        this,
                        Resources.MessageBoxUnableOverwriteSetup,
                        SportsDriveRecorder.Properties.Resources.MessageBoxWarning,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning,
                        System.Windows.Forms.MessageBoxDefaultButton.Button1 );
                }
            }
        }


        /// <summary>
        /// Shared Validating handler for the three sensitivity NumericUpDown boxes.
        /// </summary>
        private void nmr_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if ( sender is NumericUpDown )
            {
                NumericUpDown nmr = (NumericUpDown)sender;

                // 数値の入力フィールドに「００」等が表示される不具合対策
                if ( string.IsNullOrEmpty(nmr.Text) )
                {
                    // When the user clears the text, the current Value is written back as text so
                    // the field is not left blank.
                    nmr.Text = nmr.Value.ToString("0.00");
                }
            }
        }

        private void nmrDtlSns_ValueChanged(object sender, EventArgs e)
        {
            #region "数値の修正を行う
            // Rounds to a whole level. If the rounding changes the value, ValueChanged fires once
            // more, and that second pass changes nothing. This keeps the (int) cast below and the
            // 1–5 branches in btnOK_Click exact.
            nmrDtlSns.Value = Math.Round(nmrDtlSns.Value, 0);
            #endregion "

            trcDtlSns.Value = (int)nmrDtlSns.Value;
        }

        private void nmrDtlCrs_ValueChanged(object sender, EventArgs e)
        {
            #region "数値の修正を行う
            // Same rounding and trackbar sync as nmrDtlSns_ValueChanged.
            nmrDtlCrs.Value = Math.Round(nmrDtlCrs.Value, 0);
            #endregion "

            trcDtlCrs.Value = (int)nmrDtlCrs.Value;
        }

        private void nmrSurvSns_ValueChanged(object sender, EventArgs e)
        {
            #region "数値の修正を行う
            // Same rounding and trackbar sync, for the parking-plus sensitivity.
            nmrParkingRecordPlusG.Value = Math.Round(nmrParkingRecordPlusG.Value, 0);
            #endregion "

            trcSurvSns.Value = (int)nmrParkingRecordPlusG.Value;
        }

        /// <summary>
        /// 閉じるボタン処理
        /// </summary>
        private void btnCancel_Click( object sender, EventArgs e )
        {
            // btnCancel is also the form's CancelButton and carries DialogResult Cancel, so Esc
            // follows this same path.
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion

        #region メソッド
        #region 初期処理
        /// <summary>
        /// 初期処理
        /// </summary>
        private void Init()
        {
            // These defaults match every fallback in the Load handler's catch blocks and the two
            // "standard" constants. For each radio pair, Off is cleared before On is set, so On
            // ends up the only checked button.
            cmbQuality.SelectedValue = 0;
            cmbBuzzerAction.SelectedValue = 0;
            cmbBuzzerOperation.SelectedValue = 2;
            rbParkRecordingSetOff.Checked = false;
            rbParkRecordingSetOn.Checked = true;
            cmbStartTimeGetOff.SelectedValue = 1;
            rbInvehicleRecordOff.Checked = false;
            rbInvehicleRecordOn.Checked = true;
            chkWifiPassReset.Checked = false;
            nmrDtlSns.Value = 3;
            nmrDtlCrs.Value = 5;
            rbRearDetectRecordOff.Checked = false;
            rbRearDetectRecordOn.Checked = true;
            cmbRearDetectDistance.SelectedValue = 1;
            cmbRearDetectSpd.SelectedValue = 0;
            rbParkingRecordPlusOff.Checked = false;
            rbParkingRecordPlusOn.Checked = true;
            nmrParkingRecordPlusG.Value = 4;
            rbParkingPlusGuidanceOff.Checked = false;
            rbParkingPlusGuidanceOn.Checked = true;
            cmbPreboardingStopTime.SelectedValue = 1;
        }
        #endregion
        #endregion

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Standard designer dispose: components is disposed only on an explicit Dispose, never
            // from a finalizer call.
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnInitialize = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tabRear = new System.Windows.Forms.TabPage();
            this.lblRearDetectSpdDesc = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblRearDetectDistanceDesc = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblRearDetectRecordDesc = new SportsDriveRecorder.Controls.CustomLabel();
            this.cmbRearDetectSpd = new System.Windows.Forms.ComboBox();
            this.dataSet = new System.Data.DataSet();
            this.tblBuzzerAction = new System.Data.DataTable();
            this.colBzrActId = new System.Data.DataColumn();
            this.colBzrActName = new System.Data.DataColumn();
            this.tblRearDetectSpd = new System.Data.DataTable();
            this.colRearDetectSpdId = new System.Data.DataColumn();
            this.colRearDetectSpdName = new System.Data.DataColumn();
            this.tblBuzzerOperation = new System.Data.DataTable();
            this.colBzrOpeId = new System.Data.DataColumn();
            this.colBzrOpeName = new System.Data.DataColumn();
            this.tblRearDetectDistance = new System.Data.DataTable();
            this.colRearDetectDistanceId = new System.Data.DataColumn();
            this.colRearDetectDistanceName = new System.Data.DataColumn();
            this.tblQuality = new System.Data.DataTable();
            this.colQualityId = new System.Data.DataColumn();
            this.colQualityName = new System.Data.DataColumn();
            this.tblPreboardingStopTime = new System.Data.DataTable();
            this.colPreboardingStopTimeId = new System.Data.DataColumn();
            this.colPreboardingStopTimeName = new System.Data.DataColumn();
            this.tblStartTimeGetOff = new System.Data.DataTable();
            this.colStartTimeGetOffId = new System.Data.DataColumn();
            this.colStartTimeGetOffName = new System.Data.DataColumn();
            this.cmbRearDetectDistance = new System.Windows.Forms.ComboBox();
            this.lblRearDetectSpd = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblRearDetectDistance = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblRearDetectRecord = new SportsDriveRecorder.Controls.CustomLabel();
            this.rbRearDetectRecordOff = new System.Windows.Forms.RadioButton();
            this.rbRearDetectRecordOn = new System.Windows.Forms.RadioButton();
            this.tabSurveillance = new System.Windows.Forms.TabPage();
            this.lblParkingPlusGuidanceDesc = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblParkingPlusGuidance = new SportsDriveRecorder.Controls.CustomLabel();
            this.rbParkingPlusGuidanceOff = new System.Windows.Forms.RadioButton();
            this.rbParkingPlusGuidanceOn = new System.Windows.Forms.RadioButton();
            this.grpParkingRecordPlusG = new System.Windows.Forms.GroupBox();
            this.lblParkingRecordPlusGCaption = new SportsDriveRecorder.Controls.CustomLabel();
            this.nmrParkingRecordPlusG = new System.Windows.Forms.NumericUpDown();
            this.btnSurvSnsNormal = new System.Windows.Forms.Button();
            this.lblSurvSnsLow = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblSurvSnsHigh = new SportsDriveRecorder.Controls.CustomLabel();
            this.trcSurvSns = new System.Windows.Forms.TrackBar();
            this.grpParkingRecordPlus = new System.Windows.Forms.GroupBox();
            this.lblRecordParkingMainUnit = new SportsDriveRecorder.Controls.CustomLabel();
            this.rbParkingRecordPlusOff = new System.Windows.Forms.RadioButton();
            this.rbParkingRecordPlusOn = new System.Windows.Forms.RadioButton();
            this.tabSensor = new System.Windows.Forms.TabPage();
            this.grpDtlSns = new System.Windows.Forms.GroupBox();
            this.lblDtlSnsCaption = new SportsDriveRecorder.Controls.CustomLabel();
            this.nmrDtlSns = new System.Windows.Forms.NumericUpDown();
            this.btnDtlSnsNormal = new System.Windows.Forms.Button();
            this.lblDtlSnsLow = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblDtlSnsHigh = new SportsDriveRecorder.Controls.CustomLabel();
            this.trcDtlSns = new System.Windows.Forms.TrackBar();
            this.grpDtlCross = new System.Windows.Forms.GroupBox();
            this.lblDtlCrossCaption = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblDtlCrsHigh = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblDtlCrsLow = new SportsDriveRecorder.Controls.CustomLabel();
            this.nmrDtlCrs = new System.Windows.Forms.NumericUpDown();
            this.trcDtlCrs = new System.Windows.Forms.TrackBar();
            this.tabBasic = new System.Windows.Forms.TabPage();
            this.lblPreboardingStopTimeDesc = new SportsDriveRecorder.Controls.CustomLabel();
            this.cmbPreboardingStopTime = new System.Windows.Forms.ComboBox();
            this.lblPreboardingStopTime = new SportsDriveRecorder.Controls.CustomLabel();
            this.pnlParkRecordingSet = new SportsDriveRecorder.Controls.CustomPanel();
            this.lblParkRecordingSetDesc = new SportsDriveRecorder.Controls.CustomLabel();
            this.rbParkRecordingSetOn = new System.Windows.Forms.RadioButton();
            this.lblParkRecordingSet = new SportsDriveRecorder.Controls.CustomLabel();
            this.rbParkRecordingSetOff = new System.Windows.Forms.RadioButton();
            this.rbInvehicleRecordOff = new System.Windows.Forms.RadioButton();
            this.rbInvehicleRecordOn = new System.Windows.Forms.RadioButton();
            this.lblStartTimeGetOffDesc = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblWifiPassResetDesc = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblInvehicleRecordDesc = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblInvehicleRecord = new SportsDriveRecorder.Controls.CustomLabel();
            this.cmbStartTimeGetOff = new System.Windows.Forms.ComboBox();
            this.lblStartTimeGetOff = new SportsDriveRecorder.Controls.CustomLabel();
            this.chkWifiPassReset = new System.Windows.Forms.CheckBox();
            this.grpQuality = new System.Windows.Forms.GroupBox();
            this.cmbQuality = new System.Windows.Forms.ComboBox();
            this.lblQltCaption = new System.Windows.Forms.Label();
            this.grpBuzzer = new System.Windows.Forms.GroupBox();
            this.cmbBuzzerOperation = new System.Windows.Forms.ComboBox();
            this.lblBuzzerOperation = new SportsDriveRecorder.Controls.CustomLabel();
            this.cmbBuzzerAction = new System.Windows.Forms.ComboBox();
            this.lblBuzzerAction = new SportsDriveRecorder.Controls.CustomLabel();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.pnlMain.SuspendLayout();
            this.tabRear.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblBuzzerAction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblRearDetectSpd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblBuzzerOperation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblRearDetectDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblQuality)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblPreboardingStopTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblStartTimeGetOff)).BeginInit();
            this.tabSurveillance.SuspendLayout();
            this.grpParkingRecordPlusG.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrParkingRecordPlusG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trcSurvSns)).BeginInit();
            this.grpParkingRecordPlus.SuspendLayout();
            this.tabSensor.SuspendLayout();
            this.grpDtlSns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrDtlSns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trcDtlSns)).BeginInit();
            this.grpDtlCross.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrDtlCrs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trcDtlCrs)).BeginInit();
            this.tabBasic.SuspendLayout();
            this.pnlParkRecordingSet.SuspendLayout();
            this.grpQuality.SuspendLayout();
            this.grpBuzzer.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.tabControl);
            this.pnlMain.Controls.Add(this.btnInitialize);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Size = new System.Drawing.Size(517, 535);
            // 
            // btnInitialize
            // 
            this.btnInitialize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInitialize.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.btnInitialize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnInitialize.Location = new System.Drawing.Point(12, 499);
            this.btnInitialize.Name = "btnInitialize";
            this.btnInitialize.Size = new System.Drawing.Size(115, 23);
            this.btnInitialize.TabIndex = 16;
            this.btnInitialize.Text = "初期設定に戻す";
            this.btnInitialize.UseVisualStyleBackColor = true;
            this.btnInitialize.Click += new System.EventHandler(this.btnInitialize_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(425, 499);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.btnOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOk.Location = new System.Drawing.Point(344, 499);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 14;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tabRear
            // 
            this.tabRear.BackColor = System.Drawing.SystemColors.Control;
            this.tabRear.Controls.Add(this.lblRearDetectSpdDesc);
            this.tabRear.Controls.Add(this.lblRearDetectDistanceDesc);
            this.tabRear.Controls.Add(this.lblRearDetectRecordDesc);
            this.tabRear.Controls.Add(this.cmbRearDetectSpd);
            this.tabRear.Controls.Add(this.cmbRearDetectDistance);
            this.tabRear.Controls.Add(this.lblRearDetectSpd);
            this.tabRear.Controls.Add(this.lblRearDetectDistance);
            this.tabRear.Controls.Add(this.lblRearDetectRecord);
            this.tabRear.Controls.Add(this.rbRearDetectRecordOff);
            this.tabRear.Controls.Add(this.rbRearDetectRecordOn);
            this.tabRear.Location = new System.Drawing.Point(4, 22);
            this.tabRear.Name = "tabRear";
            this.tabRear.Padding = new System.Windows.Forms.Padding(3);
            this.tabRear.Size = new System.Drawing.Size(484, 461);
            this.tabRear.TabIndex = 3;
            this.tabRear.Text = "後方車両検知";
            // 
            // lblRearDetectSpdDesc
            // 
            this.lblRearDetectSpdDesc.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblRearDetectSpdDesc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRearDetectSpdDesc.Location = new System.Drawing.Point(13, 188);
            this.lblRearDetectSpdDesc.Name = "lblRearDetectSpdDesc";
            this.lblRearDetectSpdDesc.Size = new System.Drawing.Size(456, 19);
            this.lblRearDetectSpdDesc.TabIndex = 16;
            this.lblRearDetectSpdDesc.Text = "後方車両録画を行う自車の速度を設定します。";
            // 
            // lblRearDetectDistanceDesc
            // 
            this.lblRearDetectDistanceDesc.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblRearDetectDistanceDesc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRearDetectDistanceDesc.Location = new System.Drawing.Point(12, 117);
            this.lblRearDetectDistanceDesc.Name = "lblRearDetectDistanceDesc";
            this.lblRearDetectDistanceDesc.Size = new System.Drawing.Size(456, 19);
            this.lblRearDetectDistanceDesc.TabIndex = 15;
            this.lblRearDetectDistanceDesc.Text = "後方車両録画を行う距離を設定します。\r\n";
            // 
            // lblRearDetectRecordDesc
            // 
            this.lblRearDetectRecordDesc.AutoSize = true;
            this.lblRearDetectRecordDesc.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblRearDetectRecordDesc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRearDetectRecordDesc.Location = new System.Drawing.Point(13, 33);
            this.lblRearDetectRecordDesc.Name = "lblRearDetectRecordDesc";
            this.lblRearDetectRecordDesc.Size = new System.Drawing.Size(442, 39);
            this.lblRearDetectRecordDesc.TabIndex = 10;
            this.lblRearDetectRecordDesc.Text = "本体で後方車両検知録画を行うかを設定します。後方車両検知距離より後方車両\r\nと自車の車間距離が短く、自車の速度が後方車両検知速度以上の状態が5秒以上\r" +
    "\n継続した場合、後方車両検知録画を行います。";
            // 
            // cmbRearDetectSpd
            // 
            this.cmbRearDetectSpd.DataSource = this.tblRearDetectSpd;
            this.cmbRearDetectSpd.DisplayMember = "Name";
            this.cmbRearDetectSpd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRearDetectSpd.Location = new System.Drawing.Point(175, 151);
            this.cmbRearDetectSpd.Name = "cmbRearDetectSpd";
            this.cmbRearDetectSpd.Size = new System.Drawing.Size(121, 20);
            this.cmbRearDetectSpd.TabIndex = 9;
            this.cmbRearDetectSpd.ValueMember = "Id";
            // 
            // dataSet
            // 
            this.dataSet.DataSetName = "NewDataSet";
            this.dataSet.Tables.AddRange(new System.Data.DataTable[] {
            this.tblBuzzerAction,
            this.tblRearDetectSpd,
            this.tblBuzzerOperation,
            this.tblRearDetectDistance,
            this.tblQuality,
            this.tblPreboardingStopTime,
            this.tblStartTimeGetOff});
            // 
            // tblBuzzerAction
            // 
            this.tblBuzzerAction.Columns.AddRange(new System.Data.DataColumn[] {
            this.colBzrActId,
            this.colBzrActName});
            this.tblBuzzerAction.TableName = "BuzzerAction";
            // 
            // colBzrActId
            // 
            this.colBzrActId.ColumnName = "Id";
            this.colBzrActId.DataType = typeof(int);
            // 
            // colBzrActName
            // 
            this.colBzrActName.ColumnName = "Name";
            // 
            // tblRearDetectSpd
            // 
            this.tblRearDetectSpd.Columns.AddRange(new System.Data.DataColumn[] {
            this.colRearDetectSpdId,
            this.colRearDetectSpdName});
            this.tblRearDetectSpd.TableName = "RearDetectSpd";
            // 
            // colRearDetectSpdId
            // 
            this.colRearDetectSpdId.ColumnName = "Id";
            this.colRearDetectSpdId.DataType = typeof(int);
            // 
            // colRearDetectSpdName
            // 
            this.colRearDetectSpdName.ColumnName = "Name";
            // 
            // tblBuzzerOperation
            // 
            this.tblBuzzerOperation.Columns.AddRange(new System.Data.DataColumn[] {
            this.colBzrOpeId,
            this.colBzrOpeName});
            this.tblBuzzerOperation.TableName = "BuzzerOperation";
            // 
            // colBzrOpeId
            // 
            this.colBzrOpeId.ColumnName = "Id";
            this.colBzrOpeId.DataType = typeof(int);
            // 
            // colBzrOpeName
            // 
            this.colBzrOpeName.Caption = "Name";
            this.colBzrOpeName.ColumnName = "Name";
            // 
            // tblRearDetectDistance
            // 
            this.tblRearDetectDistance.Columns.AddRange(new System.Data.DataColumn[] {
            this.colRearDetectDistanceId,
            this.colRearDetectDistanceName});
            this.tblRearDetectDistance.TableName = "RearDetectDistance";
            // 
            // colRearDetectDistanceId
            // 
            this.colRearDetectDistanceId.ColumnName = "Id";
            this.colRearDetectDistanceId.DataType = typeof(int);
            // 
            // colRearDetectDistanceName
            // 
            this.colRearDetectDistanceName.ColumnName = "Name";
            // 
            // tblQuality
            // 
            this.tblQuality.Columns.AddRange(new System.Data.DataColumn[] {
            this.colQualityId,
            this.colQualityName});
            this.tblQuality.TableName = "Quality";
            // 
            // colQualityId
            // 
            this.colQualityId.ColumnName = "Id";
            this.colQualityId.DataType = typeof(int);
            // 
            // colQualityName
            // 
            this.colQualityName.ColumnName = "Name";
            // 
            // tblPreboardingStopTime
            // 
            this.tblPreboardingStopTime.Columns.AddRange(new System.Data.DataColumn[] {
            this.colPreboardingStopTimeId,
            this.colPreboardingStopTimeName});
            this.tblPreboardingStopTime.TableName = "PreboardingStopTime";
            // 
            // colPreboardingStopTimeId
            // 
            this.colPreboardingStopTimeId.ColumnName = "Id";
            this.colPreboardingStopTimeId.DataType = typeof(int);
            // 
            // colPreboardingStopTimeName
            // 
            this.colPreboardingStopTimeName.ColumnName = "Name";
            // 
            // tblStartTimeGetOff
            // 
            this.tblStartTimeGetOff.Columns.AddRange(new System.Data.DataColumn[] {
            this.colStartTimeGetOffId,
            this.colStartTimeGetOffName});
            this.tblStartTimeGetOff.TableName = "StartTimeGetOff";
            // 
            // colStartTimeGetOffId
            // 
            this.colStartTimeGetOffId.ColumnName = "Id";
            this.colStartTimeGetOffId.DataType = typeof(int);
            // 
            // colStartTimeGetOffName
            // 
            this.colStartTimeGetOffName.ColumnName = "Name";
            // 
            // cmbRearDetectDistance
            // 
            this.cmbRearDetectDistance.DataSource = this.tblRearDetectDistance;
            this.cmbRearDetectDistance.DisplayMember = "Name";
            this.cmbRearDetectDistance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRearDetectDistance.Location = new System.Drawing.Point(175, 85);
            this.cmbRearDetectDistance.Name = "cmbRearDetectDistance";
            this.cmbRearDetectDistance.Size = new System.Drawing.Size(121, 20);
            this.cmbRearDetectDistance.TabIndex = 9;
            this.cmbRearDetectDistance.ValueMember = "Id";
            // 
            // lblRearDetectSpd
            // 
            this.lblRearDetectSpd.AutoSize = true;
            this.lblRearDetectSpd.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblRearDetectSpd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRearDetectSpd.Location = new System.Drawing.Point(13, 153);
            this.lblRearDetectSpd.Name = "lblRearDetectSpd";
            this.lblRearDetectSpd.Size = new System.Drawing.Size(137, 13);
            this.lblRearDetectSpd.TabIndex = 8;
            this.lblRearDetectSpd.Text = "後方車両検知速度設定";
            // 
            // lblRearDetectDistance
            // 
            this.lblRearDetectDistance.AutoSize = true;
            this.lblRearDetectDistance.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblRearDetectDistance.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRearDetectDistance.Location = new System.Drawing.Point(12, 87);
            this.lblRearDetectDistance.Name = "lblRearDetectDistance";
            this.lblRearDetectDistance.Size = new System.Drawing.Size(137, 13);
            this.lblRearDetectDistance.TabIndex = 8;
            this.lblRearDetectDistance.Text = "後方車両検知距離設定";
            // 
            // lblRearDetectRecord
            // 
            this.lblRearDetectRecord.AutoSize = true;
            this.lblRearDetectRecord.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblRearDetectRecord.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRearDetectRecord.Location = new System.Drawing.Point(12, 13);
            this.lblRearDetectRecord.Name = "lblRearDetectRecord";
            this.lblRearDetectRecord.Size = new System.Drawing.Size(137, 13);
            this.lblRearDetectRecord.TabIndex = 8;
            this.lblRearDetectRecord.Text = "後方車両検知録画機能";
            // 
            // rbRearDetectRecordOff
            // 
            this.rbRearDetectRecordOff.AutoSize = true;
            this.rbRearDetectRecordOff.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rbRearDetectRecordOff.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbRearDetectRecordOff.Location = new System.Drawing.Point(230, 11);
            this.rbRearDetectRecordOff.Name = "rbRearDetectRecordOff";
            this.rbRearDetectRecordOff.Size = new System.Drawing.Size(48, 17);
            this.rbRearDetectRecordOff.TabIndex = 6;
            this.rbRearDetectRecordOff.Text = "OFF";
            this.rbRearDetectRecordOff.UseVisualStyleBackColor = true;
            // 
            // rbRearDetectRecordOn
            // 
            this.rbRearDetectRecordOn.AutoSize = true;
            this.rbRearDetectRecordOn.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rbRearDetectRecordOn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbRearDetectRecordOn.Location = new System.Drawing.Point(180, 11);
            this.rbRearDetectRecordOn.Name = "rbRearDetectRecordOn";
            this.rbRearDetectRecordOn.Size = new System.Drawing.Size(42, 17);
            this.rbRearDetectRecordOn.TabIndex = 7;
            this.rbRearDetectRecordOn.Text = "ON";
            this.rbRearDetectRecordOn.UseVisualStyleBackColor = true;
            // 
            // tabSurveillance
            // 
            this.tabSurveillance.BackColor = System.Drawing.SystemColors.Control;
            this.tabSurveillance.Controls.Add(this.lblParkingPlusGuidanceDesc);
            this.tabSurveillance.Controls.Add(this.lblParkingPlusGuidance);
            this.tabSurveillance.Controls.Add(this.rbParkingPlusGuidanceOff);
            this.tabSurveillance.Controls.Add(this.rbParkingPlusGuidanceOn);
            this.tabSurveillance.Controls.Add(this.grpParkingRecordPlusG);
            this.tabSurveillance.Controls.Add(this.grpParkingRecordPlus);
            this.tabSurveillance.Location = new System.Drawing.Point(4, 22);
            this.tabSurveillance.Name = "tabSurveillance";
            this.tabSurveillance.Padding = new System.Windows.Forms.Padding(3);
            this.tabSurveillance.Size = new System.Drawing.Size(484, 461);
            this.tabSurveillance.TabIndex = 2;
            this.tabSurveillance.Text = "駐車時録画プラス";
            // 
            // lblParkingPlusGuidanceDesc
            // 
            this.lblParkingPlusGuidanceDesc.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblParkingPlusGuidanceDesc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblParkingPlusGuidanceDesc.Location = new System.Drawing.Point(9, 263);
            this.lblParkingPlusGuidanceDesc.Name = "lblParkingPlusGuidanceDesc";
            this.lblParkingPlusGuidanceDesc.Size = new System.Drawing.Size(453, 41);
            this.lblParkingPlusGuidanceDesc.TabIndex = 9;
            this.lblParkingPlusGuidanceDesc.Text = "駐車時録画プラスが作動中に衝撃を検知した場合、次回エンジンスイッチ（POWERスイッチ）をON、またはアクセサリーにした際、本体が通知を行うかを設定します。\r\n";
            // 
            // lblParkingPlusGuidance
            // 
            this.lblParkingPlusGuidance.AutoSize = true;
            this.lblParkingPlusGuidance.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblParkingPlusGuidance.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblParkingPlusGuidance.Location = new System.Drawing.Point(9, 243);
            this.lblParkingPlusGuidance.Name = "lblParkingPlusGuidance";
            this.lblParkingPlusGuidance.Size = new System.Drawing.Size(127, 13);
            this.lblParkingPlusGuidance.TabIndex = 5;
            this.lblParkingPlusGuidance.Text = "駐車時録画プラス案内";
            // 
            // rbParkingPlusGuidanceOff
            // 
            this.rbParkingPlusGuidanceOff.AutoSize = true;
            this.rbParkingPlusGuidanceOff.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rbParkingPlusGuidanceOff.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbParkingPlusGuidanceOff.Location = new System.Drawing.Point(214, 243);
            this.rbParkingPlusGuidanceOff.Name = "rbParkingPlusGuidanceOff";
            this.rbParkingPlusGuidanceOff.Size = new System.Drawing.Size(48, 17);
            this.rbParkingPlusGuidanceOff.TabIndex = 3;
            this.rbParkingPlusGuidanceOff.Text = "OFF";
            this.rbParkingPlusGuidanceOff.UseVisualStyleBackColor = true;
            // 
            // rbParkingPlusGuidanceOn
            // 
            this.rbParkingPlusGuidanceOn.AutoSize = true;
            this.rbParkingPlusGuidanceOn.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rbParkingPlusGuidanceOn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbParkingPlusGuidanceOn.Location = new System.Drawing.Point(164, 243);
            this.rbParkingPlusGuidanceOn.Name = "rbParkingPlusGuidanceOn";
            this.rbParkingPlusGuidanceOn.Size = new System.Drawing.Size(42, 17);
            this.rbParkingPlusGuidanceOn.TabIndex = 4;
            this.rbParkingPlusGuidanceOn.Text = "ON";
            this.rbParkingPlusGuidanceOn.UseVisualStyleBackColor = true;
            // 
            // grpParkingRecordPlusG
            // 
            this.grpParkingRecordPlusG.Controls.Add(this.lblParkingRecordPlusGCaption);
            this.grpParkingRecordPlusG.Controls.Add(this.nmrParkingRecordPlusG);
            this.grpParkingRecordPlusG.Controls.Add(this.btnSurvSnsNormal);
            this.grpParkingRecordPlusG.Controls.Add(this.lblSurvSnsLow);
            this.grpParkingRecordPlusG.Controls.Add(this.lblSurvSnsHigh);
            this.grpParkingRecordPlusG.Controls.Add(this.trcSurvSns);
            this.grpParkingRecordPlusG.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.grpParkingRecordPlusG.Location = new System.Drawing.Point(6, 102);
            this.grpParkingRecordPlusG.Name = "grpParkingRecordPlusG";
            this.grpParkingRecordPlusG.Size = new System.Drawing.Size(466, 127);
            this.grpParkingRecordPlusG.TabIndex = 2;
            this.grpParkingRecordPlusG.TabStop = false;
            this.grpParkingRecordPlusG.Text = "駐車時録画プラス G感度設定";
            // 
            // lblParkingRecordPlusGCaption
            // 
            this.lblParkingRecordPlusGCaption.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblParkingRecordPlusGCaption.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblParkingRecordPlusGCaption.Location = new System.Drawing.Point(6, 22);
            this.lblParkingRecordPlusGCaption.Name = "lblParkingRecordPlusGCaption";
            this.lblParkingRecordPlusGCaption.Size = new System.Drawing.Size(409, 35);
            this.lblParkingRecordPlusGCaption.TabIndex = 0;
            this.lblParkingRecordPlusGCaption.Text = "本体のセンサー感度を設定します。感度を高くするほど衝撃を検知しやすく、低くするほど検知しにくくなります。";
            // 
            // nmrParkingRecordPlusG
            // 
            this.nmrParkingRecordPlusG.Location = new System.Drawing.Point(375, 68);
            this.nmrParkingRecordPlusG.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nmrParkingRecordPlusG.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nmrParkingRecordPlusG.Name = "nmrParkingRecordPlusG";
            this.nmrParkingRecordPlusG.Size = new System.Drawing.Size(68, 20);
            this.nmrParkingRecordPlusG.TabIndex = 5;
            this.nmrParkingRecordPlusG.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.nmrParkingRecordPlusG.ValueChanged += new System.EventHandler(this.nmrSurvSns_ValueChanged);
            this.nmrParkingRecordPlusG.Validating += new System.ComponentModel.CancelEventHandler(this.nmr_Validating);
            // 
            // btnSurvSnsNormal
            // 
            this.btnSurvSnsNormal.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.btnSurvSnsNormal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSurvSnsNormal.Location = new System.Drawing.Point(6, 64);
            this.btnSurvSnsNormal.Name = "btnSurvSnsNormal";
            this.btnSurvSnsNormal.Size = new System.Drawing.Size(80, 27);
            this.btnSurvSnsNormal.TabIndex = 0;
            this.btnSurvSnsNormal.Text = "標準";
            this.btnSurvSnsNormal.UseVisualStyleBackColor = true;
            this.btnSurvSnsNormal.Click += new System.EventHandler(this.btnSurvSnsNormal_Click);
            // 
            // lblSurvSnsLow
            // 
            this.lblSurvSnsLow.AutoSize = true;
            this.lblSurvSnsLow.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblSurvSnsLow.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSurvSnsLow.Location = new System.Drawing.Point(105, 98);
            this.lblSurvSnsLow.Name = "lblSurvSnsLow";
            this.lblSurvSnsLow.Size = new System.Drawing.Size(20, 13);
            this.lblSurvSnsLow.TabIndex = 2;
            this.lblSurvSnsLow.Text = "低";
            // 
            // lblSurvSnsHigh
            // 
            this.lblSurvSnsHigh.AutoSize = true;
            this.lblSurvSnsHigh.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblSurvSnsHigh.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSurvSnsHigh.Location = new System.Drawing.Point(347, 98);
            this.lblSurvSnsHigh.Name = "lblSurvSnsHigh";
            this.lblSurvSnsHigh.Size = new System.Drawing.Size(20, 13);
            this.lblSurvSnsHigh.TabIndex = 4;
            this.lblSurvSnsHigh.Text = "高";
            // 
            // trcSurvSns
            // 
            this.trcSurvSns.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.trcSurvSns.LargeChange = 1;
            this.trcSurvSns.Location = new System.Drawing.Point(96, 68);
            this.trcSurvSns.Maximum = 5;
            this.trcSurvSns.Minimum = 1;
            this.trcSurvSns.Name = "trcSurvSns";
            this.trcSurvSns.Size = new System.Drawing.Size(273, 45);
            this.trcSurvSns.TabIndex = 3;
            this.trcSurvSns.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trcSurvSns.Value = 4;
            this.trcSurvSns.ValueChanged += new System.EventHandler(this.trcSurvSns_ValueChanged);
            // 
            // grpParkingRecordPlus
            // 
            this.grpParkingRecordPlus.Controls.Add(this.lblRecordParkingMainUnit);
            this.grpParkingRecordPlus.Controls.Add(this.rbParkingRecordPlusOff);
            this.grpParkingRecordPlus.Controls.Add(this.rbParkingRecordPlusOn);
            this.grpParkingRecordPlus.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.grpParkingRecordPlus.Location = new System.Drawing.Point(6, 7);
            this.grpParkingRecordPlus.Name = "grpParkingRecordPlus";
            this.grpParkingRecordPlus.Size = new System.Drawing.Size(466, 89);
            this.grpParkingRecordPlus.TabIndex = 0;
            this.grpParkingRecordPlus.TabStop = false;
            this.grpParkingRecordPlus.Text = "駐車時録画プラス ON/OFF";
            // 
            // lblRecordParkingMainUnit
            // 
            this.lblRecordParkingMainUnit.AutoSize = true;
            this.lblRecordParkingMainUnit.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblRecordParkingMainUnit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRecordParkingMainUnit.Location = new System.Drawing.Point(6, 19);
            this.lblRecordParkingMainUnit.Name = "lblRecordParkingMainUnit";
            this.lblRecordParkingMainUnit.Size = new System.Drawing.Size(308, 26);
            this.lblRecordParkingMainUnit.TabIndex = 6;
            this.lblRecordParkingMainUnit.Text = "エンジンスイッチをOFFにした後、車両への衝撃を検知すると\r\n約1分間の録画を行うかを設定します。";
            // 
            // rbParkingRecordPlusOff
            // 
            this.rbParkingRecordPlusOff.AutoSize = true;
            this.rbParkingRecordPlusOff.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rbParkingRecordPlusOff.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbParkingRecordPlusOff.Location = new System.Drawing.Point(69, 57);
            this.rbParkingRecordPlusOff.Name = "rbParkingRecordPlusOff";
            this.rbParkingRecordPlusOff.Size = new System.Drawing.Size(48, 17);
            this.rbParkingRecordPlusOff.TabIndex = 0;
            this.rbParkingRecordPlusOff.Text = "OFF";
            this.rbParkingRecordPlusOff.UseVisualStyleBackColor = true;
            // 
            // rbParkingRecordPlusOn
            // 
            this.rbParkingRecordPlusOn.AutoSize = true;
            this.rbParkingRecordPlusOn.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rbParkingRecordPlusOn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbParkingRecordPlusOn.Location = new System.Drawing.Point(9, 57);
            this.rbParkingRecordPlusOn.Name = "rbParkingRecordPlusOn";
            this.rbParkingRecordPlusOn.Size = new System.Drawing.Size(42, 17);
            this.rbParkingRecordPlusOn.TabIndex = 0;
            this.rbParkingRecordPlusOn.Text = "ON";
            this.rbParkingRecordPlusOn.UseVisualStyleBackColor = true;
            // 
            // tabSensor
            // 
            this.tabSensor.BackColor = System.Drawing.SystemColors.Control;
            this.tabSensor.Controls.Add(this.grpDtlSns);
            this.tabSensor.Controls.Add(this.grpDtlCross);
            this.tabSensor.Location = new System.Drawing.Point(4, 22);
            this.tabSensor.Name = "tabSensor";
            this.tabSensor.Padding = new System.Windows.Forms.Padding(3);
            this.tabSensor.Size = new System.Drawing.Size(484, 461);
            this.tabSensor.TabIndex = 1;
            this.tabSensor.Text = "センサー設定";
            // 
            // grpDtlSns
            // 
            this.grpDtlSns.Controls.Add(this.lblDtlSnsCaption);
            this.grpDtlSns.Controls.Add(this.nmrDtlSns);
            this.grpDtlSns.Controls.Add(this.btnDtlSnsNormal);
            this.grpDtlSns.Controls.Add(this.lblDtlSnsLow);
            this.grpDtlSns.Controls.Add(this.lblDtlSnsHigh);
            this.grpDtlSns.Controls.Add(this.trcDtlSns);
            this.grpDtlSns.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.grpDtlSns.Location = new System.Drawing.Point(6, 6);
            this.grpDtlSns.Name = "grpDtlSns";
            this.grpDtlSns.Size = new System.Drawing.Size(472, 138);
            this.grpDtlSns.TabIndex = 1;
            this.grpDtlSns.TabStop = false;
            this.grpDtlSns.Text = "G感度設定 (常時録画/駐車時録画)";
            // 
            // lblDtlSnsCaption
            // 
            this.lblDtlSnsCaption.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblDtlSnsCaption.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDtlSnsCaption.Location = new System.Drawing.Point(6, 22);
            this.lblDtlSnsCaption.Name = "lblDtlSnsCaption";
            this.lblDtlSnsCaption.Size = new System.Drawing.Size(415, 35);
            this.lblDtlSnsCaption.TabIndex = 0;
            this.lblDtlSnsCaption.Text = "本体のセンサー感度を設定します。感度を高くするほど衝撃を検知しやすく、低くするほど検知しにくくなります。";
            // 
            // nmrDtlSns
            // 
            this.nmrDtlSns.Location = new System.Drawing.Point(375, 68);
            this.nmrDtlSns.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nmrDtlSns.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nmrDtlSns.Name = "nmrDtlSns";
            this.nmrDtlSns.Size = new System.Drawing.Size(68, 20);
            this.nmrDtlSns.TabIndex = 5;
            this.nmrDtlSns.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nmrDtlSns.ValueChanged += new System.EventHandler(this.nmrDtlSns_ValueChanged);
            this.nmrDtlSns.Validating += new System.ComponentModel.CancelEventHandler(this.nmr_Validating);
            // 
            // btnDtlSnsNormal
            // 
            this.btnDtlSnsNormal.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.btnDtlSnsNormal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDtlSnsNormal.Location = new System.Drawing.Point(9, 64);
            this.btnDtlSnsNormal.Name = "btnDtlSnsNormal";
            this.btnDtlSnsNormal.Size = new System.Drawing.Size(80, 27);
            this.btnDtlSnsNormal.TabIndex = 0;
            this.btnDtlSnsNormal.Text = "標準";
            this.btnDtlSnsNormal.UseVisualStyleBackColor = true;
            this.btnDtlSnsNormal.Click += new System.EventHandler(this.btnDtlSnsNormal_Click);
            // 
            // lblDtlSnsLow
            // 
            this.lblDtlSnsLow.AutoSize = true;
            this.lblDtlSnsLow.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblDtlSnsLow.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDtlSnsLow.Location = new System.Drawing.Point(96, 98);
            this.lblDtlSnsLow.Name = "lblDtlSnsLow";
            this.lblDtlSnsLow.Size = new System.Drawing.Size(20, 13);
            this.lblDtlSnsLow.TabIndex = 2;
            this.lblDtlSnsLow.Text = "低";
            // 
            // lblDtlSnsHigh
            // 
            this.lblDtlSnsHigh.AutoSize = true;
            this.lblDtlSnsHigh.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblDtlSnsHigh.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDtlSnsHigh.Location = new System.Drawing.Point(347, 98);
            this.lblDtlSnsHigh.Name = "lblDtlSnsHigh";
            this.lblDtlSnsHigh.Size = new System.Drawing.Size(20, 13);
            this.lblDtlSnsHigh.TabIndex = 4;
            this.lblDtlSnsHigh.Text = "高";
            // 
            // trcDtlSns
            // 
            this.trcDtlSns.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.trcDtlSns.LargeChange = 1;
            this.trcDtlSns.Location = new System.Drawing.Point(99, 68);
            this.trcDtlSns.Maximum = 5;
            this.trcDtlSns.Minimum = 1;
            this.trcDtlSns.Name = "trcDtlSns";
            this.trcDtlSns.Size = new System.Drawing.Size(273, 45);
            this.trcDtlSns.TabIndex = 3;
            this.trcDtlSns.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trcDtlSns.Value = 3;
            this.trcDtlSns.ValueChanged += new System.EventHandler(this.trcDtlSns_ValueChanged);
            // 
            // grpDtlCross
            // 
            this.grpDtlCross.Controls.Add(this.lblDtlCrossCaption);
            this.grpDtlCross.Controls.Add(this.lblDtlCrsHigh);
            this.grpDtlCross.Controls.Add(this.lblDtlCrsLow);
            this.grpDtlCross.Controls.Add(this.nmrDtlCrs);
            this.grpDtlCross.Controls.Add(this.trcDtlCrs);
            this.grpDtlCross.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.grpDtlCross.Location = new System.Drawing.Point(6, 150);
            this.grpDtlCross.Name = "grpDtlCross";
            this.grpDtlCross.Size = new System.Drawing.Size(472, 128);
            this.grpDtlCross.TabIndex = 3;
            this.grpDtlCross.TabStop = false;
            this.grpDtlCross.Text = "横軸補正";
            // 
            // lblDtlCrossCaption
            // 
            this.lblDtlCrossCaption.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblDtlCrossCaption.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDtlCrossCaption.Location = new System.Drawing.Point(6, 27);
            this.lblDtlCrossCaption.Name = "lblDtlCrossCaption";
            this.lblDtlCrossCaption.Size = new System.Drawing.Size(415, 36);
            this.lblDtlCrossCaption.TabIndex = 5;
            this.lblDtlCrossCaption.Text = "左右方向(横軸)のセンサー感度補正を設定します。感度を高くするほど、左右方向の衝撃を検知しやすくなります。";
            // 
            // lblDtlCrsHigh
            // 
            this.lblDtlCrsHigh.AutoSize = true;
            this.lblDtlCrsHigh.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDtlCrsHigh.Location = new System.Drawing.Point(347, 96);
            this.lblDtlCrsHigh.Name = "lblDtlCrsHigh";
            this.lblDtlCrsHigh.Size = new System.Drawing.Size(20, 13);
            this.lblDtlCrsHigh.TabIndex = 2;
            this.lblDtlCrsHigh.Text = "高";
            // 
            // lblDtlCrsLow
            // 
            this.lblDtlCrsLow.AutoSize = true;
            this.lblDtlCrsLow.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDtlCrsLow.Location = new System.Drawing.Point(9, 96);
            this.lblDtlCrsLow.Name = "lblDtlCrsLow";
            this.lblDtlCrsLow.Size = new System.Drawing.Size(20, 13);
            this.lblDtlCrsLow.TabIndex = 0;
            this.lblDtlCrsLow.Text = "低";
            // 
            // nmrDtlCrs
            // 
            this.nmrDtlCrs.Font = new System.Drawing.Font("MS UI Gothic", 11F);
            this.nmrDtlCrs.Location = new System.Drawing.Point(375, 66);
            this.nmrDtlCrs.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nmrDtlCrs.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nmrDtlCrs.Name = "nmrDtlCrs";
            this.nmrDtlCrs.Size = new System.Drawing.Size(68, 22);
            this.nmrDtlCrs.TabIndex = 3;
            this.nmrDtlCrs.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nmrDtlCrs.ValueChanged += new System.EventHandler(this.nmrDtlCrs_ValueChanged);
            this.nmrDtlCrs.Validating += new System.ComponentModel.CancelEventHandler(this.nmr_Validating);
            // 
            // trcDtlCrs
            // 
            this.trcDtlCrs.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.trcDtlCrs.LargeChange = 1;
            this.trcDtlCrs.Location = new System.Drawing.Point(12, 66);
            this.trcDtlCrs.Maximum = 5;
            this.trcDtlCrs.Minimum = 1;
            this.trcDtlCrs.Name = "trcDtlCrs";
            this.trcDtlCrs.Size = new System.Drawing.Size(360, 45);
            this.trcDtlCrs.TabIndex = 0;
            this.trcDtlCrs.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trcDtlCrs.Value = 5;
            this.trcDtlCrs.ValueChanged += new System.EventHandler(this.trcDtlCross_ValueChanged);
            // 
            // tabBasic
            // 
            this.tabBasic.BackColor = System.Drawing.SystemColors.Control;
            this.tabBasic.Controls.Add(this.lblPreboardingStopTimeDesc);
            this.tabBasic.Controls.Add(this.cmbPreboardingStopTime);
            this.tabBasic.Controls.Add(this.lblPreboardingStopTime);
            this.tabBasic.Controls.Add(this.pnlParkRecordingSet);
            this.tabBasic.Controls.Add(this.rbInvehicleRecordOff);
            this.tabBasic.Controls.Add(this.rbInvehicleRecordOn);
            this.tabBasic.Controls.Add(this.lblStartTimeGetOffDesc);
            this.tabBasic.Controls.Add(this.lblWifiPassResetDesc);
            this.tabBasic.Controls.Add(this.lblInvehicleRecordDesc);
            this.tabBasic.Controls.Add(this.lblInvehicleRecord);
            this.tabBasic.Controls.Add(this.cmbStartTimeGetOff);
            this.tabBasic.Controls.Add(this.lblStartTimeGetOff);
            this.tabBasic.Controls.Add(this.chkWifiPassReset);
            this.tabBasic.Controls.Add(this.grpQuality);
            this.tabBasic.Controls.Add(this.grpBuzzer);
            this.tabBasic.Location = new System.Drawing.Point(4, 22);
            this.tabBasic.Name = "tabBasic";
            this.tabBasic.Padding = new System.Windows.Forms.Padding(3);
            this.tabBasic.Size = new System.Drawing.Size(484, 461);
            this.tabBasic.TabIndex = 0;
            this.tabBasic.Text = "基本設定";
            // 
            // lblPreboardingStopTimeDesc
            // 
            this.lblPreboardingStopTimeDesc.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblPreboardingStopTimeDesc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPreboardingStopTimeDesc.Location = new System.Drawing.Point(9, 322);
            this.lblPreboardingStopTimeDesc.Name = "lblPreboardingStopTimeDesc";
            this.lblPreboardingStopTimeDesc.Size = new System.Drawing.Size(459, 39);
            this.lblPreboardingStopTimeDesc.TabIndex = 32;
            this.lblPreboardingStopTimeDesc.Text = "エンジンスイッチ（POWERスイッチ）をON、またはアクセサリーにする前の駐車時録画および駐車時録画プラスの作動を停止する時間を設定します。\r\n";
            // 
            // cmbPreboardingStopTime
            // 
            this.cmbPreboardingStopTime.DataSource = this.tblPreboardingStopTime;
            this.cmbPreboardingStopTime.DisplayMember = "Name";
            this.cmbPreboardingStopTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPreboardingStopTime.Location = new System.Drawing.Point(157, 295);
            this.cmbPreboardingStopTime.Name = "cmbPreboardingStopTime";
            this.cmbPreboardingStopTime.Size = new System.Drawing.Size(121, 20);
            this.cmbPreboardingStopTime.TabIndex = 31;
            this.cmbPreboardingStopTime.ValueMember = "Id";
            // 
            // lblPreboardingStopTime
            // 
            this.lblPreboardingStopTime.AutoSize = true;
            this.lblPreboardingStopTime.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblPreboardingStopTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPreboardingStopTime.Location = new System.Drawing.Point(9, 295);
            this.lblPreboardingStopTime.Name = "lblPreboardingStopTime";
            this.lblPreboardingStopTime.Size = new System.Drawing.Size(124, 13);
            this.lblPreboardingStopTime.TabIndex = 30;
            this.lblPreboardingStopTime.Text = "乗車前停止時間設定";
            // 
            // pnlParkRecordingSet
            // 
            this.pnlParkRecordingSet.BorderColor = System.Drawing.SystemColors.Control;
            this.pnlParkRecordingSet.Controls.Add(this.lblParkRecordingSetDesc);
            this.pnlParkRecordingSet.Controls.Add(this.rbParkRecordingSetOn);
            this.pnlParkRecordingSet.Controls.Add(this.lblParkRecordingSet);
            this.pnlParkRecordingSet.Controls.Add(this.rbParkRecordingSetOff);
            this.pnlParkRecordingSet.Location = new System.Drawing.Point(6, 172);
            this.pnlParkRecordingSet.Name = "pnlParkRecordingSet";
            this.pnlParkRecordingSet.Size = new System.Drawing.Size(472, 51);
            this.pnlParkRecordingSet.TabIndex = 29;
            // 
            // lblParkRecordingSetDesc
            // 
            this.lblParkRecordingSetDesc.AutoSize = true;
            this.lblParkRecordingSetDesc.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblParkRecordingSetDesc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblParkRecordingSetDesc.Location = new System.Drawing.Point(4, 27);
            this.lblParkRecordingSetDesc.Name = "lblParkRecordingSetDesc";
            this.lblParkRecordingSetDesc.Size = new System.Drawing.Size(226, 13);
            this.lblParkRecordingSetDesc.TabIndex = 19;
            this.lblParkRecordingSetDesc.Text = "本体で駐車時録画を行うかを設定します。";
            // 
            // rbParkRecordingSetOn
            // 
            this.rbParkRecordingSetOn.AutoSize = true;
            this.rbParkRecordingSetOn.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rbParkRecordingSetOn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbParkRecordingSetOn.Location = new System.Drawing.Point(131, 5);
            this.rbParkRecordingSetOn.Name = "rbParkRecordingSetOn";
            this.rbParkRecordingSetOn.Size = new System.Drawing.Size(42, 17);
            this.rbParkRecordingSetOn.TabIndex = 18;
            this.rbParkRecordingSetOn.Text = "ON";
            this.rbParkRecordingSetOn.UseVisualStyleBackColor = true;
            // 
            // lblParkRecordingSet
            // 
            this.lblParkRecordingSet.AutoSize = true;
            this.lblParkRecordingSet.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblParkRecordingSet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblParkRecordingSet.Location = new System.Drawing.Point(3, 5);
            this.lblParkRecordingSet.Name = "lblParkRecordingSet";
            this.lblParkRecordingSet.Size = new System.Drawing.Size(72, 13);
            this.lblParkRecordingSet.TabIndex = 15;
            this.lblParkRecordingSet.Text = "駐車時録画";
            // 
            // rbParkRecordingSetOff
            // 
            this.rbParkRecordingSetOff.AutoSize = true;
            this.rbParkRecordingSetOff.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rbParkRecordingSetOff.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbParkRecordingSetOff.Location = new System.Drawing.Point(183, 5);
            this.rbParkRecordingSetOff.Name = "rbParkRecordingSetOff";
            this.rbParkRecordingSetOff.Size = new System.Drawing.Size(48, 17);
            this.rbParkRecordingSetOff.TabIndex = 17;
            this.rbParkRecordingSetOff.Text = "OFF";
            this.rbParkRecordingSetOff.UseVisualStyleBackColor = true;
            // 
            // rbInvehicleRecordOff
            // 
            this.rbInvehicleRecordOff.AutoSize = true;
            this.rbInvehicleRecordOff.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rbInvehicleRecordOff.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbInvehicleRecordOff.Location = new System.Drawing.Point(186, 359);
            this.rbInvehicleRecordOff.Name = "rbInvehicleRecordOff";
            this.rbInvehicleRecordOff.Size = new System.Drawing.Size(48, 17);
            this.rbInvehicleRecordOff.TabIndex = 26;
            this.rbInvehicleRecordOff.Text = "OFF";
            this.rbInvehicleRecordOff.UseVisualStyleBackColor = true;
            // 
            // rbInvehicleRecordOn
            // 
            this.rbInvehicleRecordOn.AutoSize = true;
            this.rbInvehicleRecordOn.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rbInvehicleRecordOn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbInvehicleRecordOn.Location = new System.Drawing.Point(137, 359);
            this.rbInvehicleRecordOn.Name = "rbInvehicleRecordOn";
            this.rbInvehicleRecordOn.Size = new System.Drawing.Size(42, 17);
            this.rbInvehicleRecordOn.TabIndex = 27;
            this.rbInvehicleRecordOn.Text = "ON";
            this.rbInvehicleRecordOn.UseVisualStyleBackColor = true;
            // 
            // lblStartTimeGetOffDesc
            // 
            this.lblStartTimeGetOffDesc.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblStartTimeGetOffDesc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblStartTimeGetOffDesc.Location = new System.Drawing.Point(9, 258);
            this.lblStartTimeGetOffDesc.Name = "lblStartTimeGetOffDesc";
            this.lblStartTimeGetOffDesc.Size = new System.Drawing.Size(456, 29);
            this.lblStartTimeGetOffDesc.TabIndex = 25;
            this.lblStartTimeGetOffDesc.Text = "エンジンスイッチ（POWERスイッチ）をOFFにしてから駐車時録画および駐車時録画プラスの作動を開始するまでの時間を設定します。\r\n";
            // 
            // lblWifiPassResetDesc
            // 
            this.lblWifiPassResetDesc.AutoSize = true;
            this.lblWifiPassResetDesc.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblWifiPassResetDesc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblWifiPassResetDesc.Location = new System.Drawing.Point(12, 428);
            this.lblWifiPassResetDesc.Name = "lblWifiPassResetDesc";
            this.lblWifiPassResetDesc.Size = new System.Drawing.Size(325, 13);
            this.lblWifiPassResetDesc.TabIndex = 24;
            this.lblWifiPassResetDesc.Text = "チェックをするとWi-Fiパスワードが出荷状態に初期化されます。";
            // 
            // lblInvehicleRecordDesc
            // 
            this.lblInvehicleRecordDesc.AutoSize = true;
            this.lblInvehicleRecordDesc.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblInvehicleRecordDesc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblInvehicleRecordDesc.Location = new System.Drawing.Point(9, 379);
            this.lblInvehicleRecordDesc.Name = "lblInvehicleRecordDesc";
            this.lblInvehicleRecordDesc.Size = new System.Drawing.Size(240, 13);
            this.lblInvehicleRecordDesc.TabIndex = 23;
            this.lblInvehicleRecordDesc.Text = "本体で車内カメラ録画を行うかを設定します。";
            // 
            // lblInvehicleRecord
            // 
            this.lblInvehicleRecord.AutoSize = true;
            this.lblInvehicleRecord.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblInvehicleRecord.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblInvehicleRecord.Location = new System.Drawing.Point(9, 361);
            this.lblInvehicleRecord.Name = "lblInvehicleRecord";
            this.lblInvehicleRecord.Size = new System.Drawing.Size(59, 13);
            this.lblInvehicleRecord.TabIndex = 22;
            this.lblInvehicleRecord.Text = "車内録画";
            // 
            // cmbStartTimeGetOff
            // 
            this.cmbStartTimeGetOff.DataSource = this.tblStartTimeGetOff;
            this.cmbStartTimeGetOff.DisplayMember = "Name";
            this.cmbStartTimeGetOff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStartTimeGetOff.Location = new System.Drawing.Point(157, 230);
            this.cmbStartTimeGetOff.Name = "cmbStartTimeGetOff";
            this.cmbStartTimeGetOff.Size = new System.Drawing.Size(121, 20);
            this.cmbStartTimeGetOff.TabIndex = 18;
            this.cmbStartTimeGetOff.ValueMember = "Id";
            // 
            // lblStartTimeGetOff
            // 
            this.lblStartTimeGetOff.AutoSize = true;
            this.lblStartTimeGetOff.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblStartTimeGetOff.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblStartTimeGetOff.Location = new System.Drawing.Point(9, 232);
            this.lblStartTimeGetOff.Name = "lblStartTimeGetOff";
            this.lblStartTimeGetOff.Size = new System.Drawing.Size(124, 13);
            this.lblStartTimeGetOff.TabIndex = 17;
            this.lblStartTimeGetOff.Text = "降車時開始時間設定";
            // 
            // chkWifiPassReset
            // 
            this.chkWifiPassReset.AutoSize = true;
            this.chkWifiPassReset.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkWifiPassReset.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkWifiPassReset.Location = new System.Drawing.Point(12, 405);
            this.chkWifiPassReset.Name = "chkWifiPassReset";
            this.chkWifiPassReset.Size = new System.Drawing.Size(150, 17);
            this.chkWifiPassReset.TabIndex = 12;
            this.chkWifiPassReset.Text = "Wi-Fi パスワード初期化";
            this.chkWifiPassReset.UseVisualStyleBackColor = true;
            this.chkWifiPassReset.CheckedChanged += new System.EventHandler(this.chkWifiPassReset_CheckedChanged);
            // 
            // grpQuality
            // 
            this.grpQuality.Controls.Add(this.cmbQuality);
            this.grpQuality.Controls.Add(this.lblQltCaption);
            this.grpQuality.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.grpQuality.Location = new System.Drawing.Point(6, 6);
            this.grpQuality.Name = "grpQuality";
            this.grpQuality.Size = new System.Drawing.Size(472, 79);
            this.grpQuality.TabIndex = 8;
            this.grpQuality.TabStop = false;
            this.grpQuality.Text = "画質設定";
            // 
            // cmbQuality
            // 
            this.cmbQuality.DataSource = this.tblQuality;
            this.cmbQuality.DisplayMember = "Name";
            this.cmbQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbQuality.FormattingEnabled = true;
            this.cmbQuality.Location = new System.Drawing.Point(9, 45);
            this.cmbQuality.Name = "cmbQuality";
            this.cmbQuality.Size = new System.Drawing.Size(121, 21);
            this.cmbQuality.TabIndex = 1;
            this.cmbQuality.ValueMember = "Id";
            // 
            // lblQltCaption
            // 
            this.lblQltCaption.AutoSize = true;
            this.lblQltCaption.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblQltCaption.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblQltCaption.Location = new System.Drawing.Point(6, 22);
            this.lblQltCaption.Name = "lblQltCaption";
            this.lblQltCaption.Size = new System.Drawing.Size(171, 13);
            this.lblQltCaption.TabIndex = 7;
            this.lblQltCaption.Text = "本体の録画画質を設定します。";
            // 
            // grpBuzzer
            // 
            this.grpBuzzer.Controls.Add(this.cmbBuzzerOperation);
            this.grpBuzzer.Controls.Add(this.lblBuzzerOperation);
            this.grpBuzzer.Controls.Add(this.cmbBuzzerAction);
            this.grpBuzzer.Controls.Add(this.lblBuzzerAction);
            this.grpBuzzer.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.grpBuzzer.Location = new System.Drawing.Point(6, 91);
            this.grpBuzzer.Name = "grpBuzzer";
            this.grpBuzzer.Size = new System.Drawing.Size(472, 78);
            this.grpBuzzer.TabIndex = 10;
            this.grpBuzzer.TabStop = false;
            this.grpBuzzer.Text = "音量設定";
            // 
            // cmbBuzzerOperation
            // 
            this.cmbBuzzerOperation.DataSource = this.tblBuzzerOperation;
            this.cmbBuzzerOperation.DisplayMember = "Name";
            this.cmbBuzzerOperation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBuzzerOperation.Location = new System.Drawing.Point(131, 49);
            this.cmbBuzzerOperation.Name = "cmbBuzzerOperation";
            this.cmbBuzzerOperation.Size = new System.Drawing.Size(121, 21);
            this.cmbBuzzerOperation.TabIndex = 3;
            this.cmbBuzzerOperation.ValueMember = "Id";
            // 
            // lblBuzzerOperation
            // 
            this.lblBuzzerOperation.AutoSize = true;
            this.lblBuzzerOperation.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblBuzzerOperation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBuzzerOperation.Location = new System.Drawing.Point(6, 52);
            this.lblBuzzerOperation.Name = "lblBuzzerOperation";
            this.lblBuzzerOperation.Size = new System.Drawing.Size(91, 13);
            this.lblBuzzerOperation.TabIndex = 2;
            this.lblBuzzerOperation.Text = "操作ブザー音量";
            // 
            // cmbBuzzerAction
            // 
            this.cmbBuzzerAction.DataSource = this.tblBuzzerAction;
            this.cmbBuzzerAction.DisplayMember = "Name";
            this.cmbBuzzerAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBuzzerAction.Location = new System.Drawing.Point(131, 21);
            this.cmbBuzzerAction.Name = "cmbBuzzerAction";
            this.cmbBuzzerAction.Size = new System.Drawing.Size(121, 21);
            this.cmbBuzzerAction.TabIndex = 1;
            this.cmbBuzzerAction.ValueMember = "Id";
            // 
            // lblBuzzerAction
            // 
            this.lblBuzzerAction.AutoSize = true;
            this.lblBuzzerAction.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblBuzzerAction.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBuzzerAction.Location = new System.Drawing.Point(6, 24);
            this.lblBuzzerAction.Name = "lblBuzzerAction";
            this.lblBuzzerAction.Size = new System.Drawing.Size(91, 13);
            this.lblBuzzerAction.TabIndex = 0;
            this.lblBuzzerAction.Text = "動作ブザー音量";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabBasic);
            this.tabControl.Controls.Add(this.tabSensor);
            this.tabControl.Controls.Add(this.tabRear);
            this.tabControl.Controls.Add(this.tabSurveillance);
            this.tabControl.Location = new System.Drawing.Point(12, 6);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(492, 487);
            this.tabControl.TabIndex = 1;
            // 
            // Config22DALVADEXDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BtnPopupVisible = false;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(517, 561);
            this.Name = "Config22DALVADEXDialog";
            this.Title = "本体設定";
            this.Load += new System.EventHandler(this.Config22DALVADEXDialog_Load);
            this.pnlMain.ResumeLayout(false);
            this.tabRear.ResumeLayout(false);
            this.tabRear.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblBuzzerAction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblRearDetectSpd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblBuzzerOperation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblRearDetectDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblQuality)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblPreboardingStopTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tblStartTimeGetOff)).EndInit();
            this.tabSurveillance.ResumeLayout(false);
            this.tabSurveillance.PerformLayout();
            this.grpParkingRecordPlusG.ResumeLayout(false);
            this.grpParkingRecordPlusG.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrParkingRecordPlusG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trcSurvSns)).EndInit();
            this.grpParkingRecordPlus.ResumeLayout(false);
            this.grpParkingRecordPlus.PerformLayout();
            this.tabSensor.ResumeLayout(false);
            this.grpDtlSns.ResumeLayout(false);
            this.grpDtlSns.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrDtlSns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trcDtlSns)).EndInit();
            this.grpDtlCross.ResumeLayout(false);
            this.grpDtlCross.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrDtlCrs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trcDtlCrs)).EndInit();
            this.tabBasic.ResumeLayout(false);
            this.tabBasic.PerformLayout();
            this.pnlParkRecordingSet.ResumeLayout(false);
            this.pnlParkRecordingSet.PerformLayout();
            this.grpQuality.ResumeLayout(false);
            this.grpQuality.PerformLayout();
            this.grpBuzzer.ResumeLayout(false);
            this.grpBuzzer.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
