/*
 * Handles the main window's lifecycle events and its menu and toolbar commands. Most commands
 * first pause the movie panel. Those that open setting, backup or cleanup dialogs try the shared
 * mutex without waiting, warn and return if it is already held, and release it in a finally block.
 * Most menu and button handlers catch any exception, log a warning line plus debug detail, and
 * show a message box so the form keeps running. Closing asks for confirmation while a movie is
 * loaded, then writes player, map, system and camera-layout state into the application settings,
 * saves them, and can relaunch the executable. OnClosed then disposes the loaded card data.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SportsDriveRecorder.Util;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Const;
using DataLibrary.Pictures.Types;
using DataLibrary.Util;
using DataLibrary;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using SportsDriveRecorder.Dialogs;
using CommonConst = SportsDriveRecorder.Const.CommonConst;

namespace SportsDriveRecorder
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Runs when the version-check download finishes; it shows an announcement only when
        /// IsNewVersion returns false for the running file's version info.
        /// </summary>
        private void verCheck_DownloadFileCompleted(VersionCheck sender)
        {
            if (!sender.IsNewVersion(AppUtil.FileVerInfo))
            {
                // Playback is paused before the modal box appears, so the video is halted while
                // the announcement waits for OK.
                playMoviePanel.Pause();
                MessageBox.Show(string.Format(Properties.Resources.MessageBoxNewVersion, CommonConst.APP_TITLE),
                    Properties.Resources.MessageBoxAnnouncementTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Decides whether the close goes ahead and, if it does, persists the session state; a
        /// cancelled close leaves every setting untouched.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Confirmation is asked only when a movie is loaded; with the panel in NotReady the
            // form closes straight away.
            if (playMoviePanel.PlayStatus != CommonConst.PlayStatus.NotReady)
            {
                playMoviePanel.Pause();

                // When the screen setting is in error the close is not questioned, so the window
                // can always be shut in that state.
                if (!playMoviePanel.IsScreenSettingError)
                {
                    DialogResult result = MessageBox.Show(string.Format(Properties.Resources.MessageBoxExit, CommonConst.APP_TITLE),
                        Properties.Resources.MessageBoxConfirmation,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                    if (DialogResult.OK != result)
                    {
                        // Cancelling also clears isRestart, so a restart requested earlier is
                        // dropped once the user backs out of closing.
                        e.Cancel = true;
                        isRestart = false;
                    }
                }
            }

            // Checks e.Cancel as it stands after the prompt above, so a cancelled close skips
            // saving and restarting.
            if (!e.Cancel)
            {
                Properties.Settings.Default.pathPrevTmp = CommonConst.DIR_PATH_TMP;
                Properties.Settings.Default.iniVolume = playMoviePanel.Volume;
                Properties.Settings.Default.iniIsMute = playMoviePanel.IsMute;
                Properties.Settings.Default.iniGamma = playMoviePanel.Gamma;

                // The map is read only when card data is loaded. Otherwise the stored map center,
                // zoom and balloon flag keep their previous values.
                if (cardData != null)
                {
                    // With isMapZoomAndCenter off, the previous center and zoom stay stored and
                    // only the balloon flag below is refreshed.
                    if (isMapZoomAndCenter)
                    {
                        // Each getter may return null; the null-conditional then stores null
                        // rather than throwing, so a map that has not answered clears the saved
                        // value.
                        Properties.Settings.Default.iniMapCenterLat = webMapControl.GetCenterLat()?.ToString();
                        Properties.Settings.Default.iniMapCenterLng = webMapControl.GetCenterLng()?.ToString();
                        Properties.Settings.Default.iniMapZoom = webMapControl.GetZoom()?.ToString();
                    }
                    // A null answer from the map is stored as false, so the balloon flag setting
                    // always gets a definite value.
                    Properties.Settings.Default.iniMapDispBalloon = webMapControl.GetDispBalloon() ?? false;
                }

                //システム環境
                Properties.Settings.Default.iniLanguage = settingLanguage;
                // The system settings are copied from the fields held by the form, not read back
                // from any control.
                Properties.Settings.Default.iniDateFormat = settingDateFormat;
                Properties.Settings.Default.iniTimeZone = settingTimeZone;
                Properties.Settings.Default.iniSummerTime = settingSummerTime;
                Properties.Settings.Default.iniSpeedMeter = settingSpeedMeter;

                //フロント/リアインキャブの切り替え情報を更新
                if (DataLibrary.CommonConst.DALVADEXModel.Normal == DataLibrary.Setting.Types.VersionInfo.dalvadexModel && !IsFileSelected)
                {
                    if (playMoviePanel.IsScreenSettingError)
                    {
                        // A screen-setting error resets the layout to the default assignment, so a
                        // faulty layout is not saved for the next start.
                        Properties.Settings.Default.whoIsMain = "Front";
                        Properties.Settings.Default.whoIsLeft = "Rear";
                        Properties.Settings.Default.whoIsRight = "InVehicle";
                    }
                    else
                    {
                        // The enum values are stored as their names, so the next start has to
                        // parse the same names back.
                        Properties.Settings.Default.whoIsMain = playMoviePanel.WhoIsMainCamera.ToString();
                        Properties.Settings.Default.whoIsLeft = playMoviePanel.WhoIsLeftCamera.ToString();
                        Properties.Settings.Default.whoIsRight = playMoviePanel.WhoIsRightCamera.ToString();
                    }
                }

                // Settings changed elsewhere while the form was open are also written to disk by
                // this one call.
                Properties.Settings.Default.Save();

                // Cleared after the save, so the error state does not carry into a restarted
                // instance's closing logic through this panel.
                playMoviePanel.IsScreenSettingError = false;

                if (isRestart)
                {
                    // Starts a second instance of the same executable while this one finishes
                    // closing; it runs only after the settings are saved above, so the new process
                    // reads them.
                    System.Diagnostics.Process.Start(Application.ExecutablePath);
                }
            }
        }

        /// <summary>
        /// Runs after closing has been confirmed. The base handler runs first, then the card data
        /// is disposed and the reference cleared so that later code sees no loaded card.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            if (cardData != null)
            {
                cardData.Dispose();
                cardData = null;
            }
            // The grids may still raise SelectionChanged while they are disposed (mono clears
            // their selection then); with isLoading set those handlers load nothing.
            isLoading = true;
        }

        private void frmMain_Resize(object sender, EventArgs e)
        {
            // Invalidates only in the initial display mode or when playback is paused or stopped;
            // during playback the form is not invalidated here.
            if ((dispMode == CommonConst.DispMode.Init) ||
                (playMoviePanel.PlayStatus == CommonConst.PlayStatus.Pause) ||
                (playMoviePanel.PlayStatus == CommonConst.PlayStatus.Stop))
            {
                this.Invalidate();
            }

            // The zoom drop-down is hidden on every resize, whatever the play state.
            cmbZoom.Visible = false;
        }

        private void frmMain_Activated(object sender, EventArgs e)
        {
            // Refresh invalidates and repaints at once, so the form is redrawn as soon as it
            // regains focus.
            Refresh();
        }

        private void frmMain_Deactivate(object sender, EventArgs e)
        {
            // If the button was still held when focus moved away, the chart would never get its
            // MouseUp. A left-button release at 0,0 is sent by hand to end the drag.
            if (isMouseDown)
            {
                // The form is passed as sender here, not the chart, so lineChart_MouseUp must not
                // depend on its sender being the chart.
                lineChart_MouseUp(sender, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            }
        }

        /// <summary>
        /// Opens a file from the menu; unlike the toolbar button below, a failure shows the
        /// exception's own message.
        /// </summary>
        private void tsmiOpenFile_Click(object sender, EventArgs e)
        {
            try
            {
                playMoviePanel.Pause();
                OpenFile();
            }
            catch (Exception ex)
            {
                // ログ書込み
                Loggers logger = new Loggers();
                logger.Warn(Loggers.GetMethodName() + " " + Properties.Resources.WARNING + ":" + ex.Message);
                logger.Debug(ex);

                MessageBox.Show(ex.Message, Properties.Resources.MessageBoxWarning,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Shares its body with the backup menu item and the save button: the backup dialog for the
        /// loaded card, guarded by the mutex.
        /// </summary>
        private void tsmiSaveAs_Click(object sender, EventArgs e)
        {
            try
            {
                playMoviePanel.Pause();

                // 設定変更中はチェックしない
                if (!mutex.WaitOne(0, false))
                {
                    MessageBox.Show(string.Format(Properties.Resources.MessageBoxSettingMutex, CommonConst.APP_TITLE),
                        Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    // This return sits outside the inner try, so ReleaseMutex in the finally runs
                    // only after a successful acquire.
                    return;
                }
                try
                {

                    // With no card data loaded nothing happens and no message is shown; the mutex
                    // is still released.
                    if (cardData != null)
                    {
                        using (var dialog = new Dialogs.BackupDialog())
                        {
                            dialog.CardData = cardData;
                            dialog.PathBackup = Properties.Settings.Default.pathBackup;
                            // The folder name is the current local time, year first through
                            // seconds, so backup folders sort by when they were made.
                            dialog.FolderName = DateTime.Now.ToString("yyyyMMddHHmmss");
                            // The chapter being played is passed on so the dialog knows what is
                            // currently shown.
                            dialog.PlayChapter = playMoviePanel.CurrentChapterData;
                            dialog.StartPosition = FormStartPosition.CenterScreen;
                            // Passing this form as owner keeps the dialog modal to it; the using
                            // block disposes the dialog once it returns.
                            dialog.ShowDialog(this);
                        }
                    }
                }
                finally
                {
                    // Released in finally so that an exception from the dialog does not leave the
                    // mutex held and block every later guarded command.
                    mutex.ReleaseMutex();
                }
            }
            catch (Exception ex)
            {
                // ログ書込み
                Loggers logger = new Loggers();
                logger.Warn(Loggers.GetMethodName() + " " + Properties.Resources.WARNING + ":" + ex.Message);
                logger.Debug(ex);

                MessageBox.Show(ex.Message, Properties.Resources.MessageBoxWarning,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Close goes through frmMain_FormClosing, so exiting from the menu gets the same
        /// confirmation and settings save.
        /// </summary>
        private void tsmiFileExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Menu entry for the settings editor; btnSetting_Click does the same from the toolbar.
        /// </summary>
        private void tsmiSetting_Click(object sender, EventArgs e)
        {
            try
            {
                playMoviePanel.Pause();

                // 設定変更中はチェックしない
                if (!mutex.WaitOne(0, false))
                {
                    MessageBox.Show(string.Format(Properties.Resources.MessageBoxSettingMutex, CommonConst.APP_TITLE),
                        Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return;
                }
                try
                {
                    // EditSetting runs while this handler holds the mutex, so the other guarded
                    // commands show the busy warning until it returns.
                    EditSetting();
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
            catch (Exception ex)
            {
                // ログ書込み
                Loggers logger = new Loggers();
                logger.Warn(Loggers.GetMethodName() + " " + Properties.Resources.WARNING + ":" + ex.Message);
                logger.Debug(ex);

                MessageBox.Show(ex.Message, Properties.Resources.MessageBoxWarning,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Lets the user choose the backup folder. The dialog opens on the folder currently stored
        /// in the settings.
        /// </summary>
        private void tsmiSettingBackupDirectory_Click(object sender, EventArgs e)
        {
            try
            {
                playMoviePanel.Pause();

                // 設定変更中はチェックしない
                if (!mutex.WaitOne(0, false))
                {
                    MessageBox.Show(string.Format(Properties.Resources.MessageBoxSettingMutex, CommonConst.APP_TITLE),
                        Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return;
                }
                try
                {
                    // 現在のバックアップ先を取得
                    folderBrowserDialog.SelectedPath = Properties.Settings.Default.pathBackup;

                    // Only OK changes the setting; Cancel leaves the old path. This handler does
                    // not call Save, so the new path reaches disk when the settings are saved, as
                    // on closing.
                    if (DialogResult.OK == folderBrowserDialog.ShowDialog(this))
                    {
                        // バックアップ先設定
                        Properties.Settings.Default.pathBackup = folderBrowserDialog.SelectedPath;
                    }
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
            catch (Exception ex)
            {
                // ログ書込み
                Loggers logger = new Loggers();
                logger.Warn(Loggers.GetMethodName() + " " + Properties.Resources.WARNING + ":" + ex.Message);
                logger.Debug(ex);

                MessageBox.Show(ex.Message, Properties.Resources.MessageBoxWarning,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }
        
        /// <summary>
        /// Same backup flow as the Save As menu item and the save button, reached from the backup
        /// menu.
        /// </summary>
        private void tsmiBackupBackup_Click(object sender, EventArgs e)
        {
            try
            {
                playMoviePanel.Pause();

                // 設定変更中はチェックしない
                if (!mutex.WaitOne(0, false))
                {
                    MessageBox.Show(string.Format(Properties.Resources.MessageBoxSettingMutex, CommonConst.APP_TITLE),
                        Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return;
                }
                try
                {
                    if (cardData != null)
                    {
                        using (var dialog = new Dialogs.BackupDialog())
                        {
                            dialog.CardData = cardData;
                            dialog.PathBackup = Properties.Settings.Default.pathBackup;
                            dialog.FolderName = DateTime.Now.ToString("yyyyMMddHHmmss");
                            dialog.PlayChapter = playMoviePanel.CurrentChapterData;
                            dialog.StartPosition = FormStartPosition.CenterScreen;
                            dialog.ShowDialog(this);
                        }
                    }
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
            catch (Exception ex)
            {
                // ログ書込み
                Loggers logger = new Loggers();
                logger.Warn(Loggers.GetMethodName() + " " + Properties.Resources.WARNING + ":" + ex.Message);
                logger.Debug(ex);

                MessageBox.Show(ex.Message, Properties.Resources.MessageBoxWarning,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Opens the cleanup dialog for backup folders under the configured backup path, guarded by
        /// the mutex like the other backup commands.
        /// </summary>
        private void tsmiBackupCleanup_Click(object sender, EventArgs e)
        {
            try
            {
                playMoviePanel.Pause();

                // 設定変更中はチェックしない
                if (!mutex.WaitOne(0, false))
                {
                    MessageBox.Show(string.Format(Properties.Resources.MessageBoxSettingMutex, CommonConst.APP_TITLE),
                        Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return;
                }
                try
                {
                    // The dialog is created before the folder check, so the using block disposes
                    // it on the early return too.
                    using (var dialogCleanup = new Dialogs.BackupFolderSelectDialog(Dialogs.BackupFolderSelectDialog.Mode.Cleanup))
                    {
                        // バックアップ先指定のフォルダを取得
                        string[] targetDirs = IOUtil.GetDirectories(Properties.Settings.Default.pathBackup);

                        // An empty backup location stops here with a warning. The return is inside
                        // the inner try, so the mutex is still released.
                        if (targetDirs.Length == 0)
                        {
                            // 指定したドライブにバックアップファイル無し
                            MessageBox.Show(Properties.Resources.MessageBoxNoBackupFolder, Properties.Resources.MessageBoxWarning,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            return;
                        }

                        dialogCleanup.PathBackup = Properties.Settings.Default.pathBackup;
                        // The dialog gets a reference back to this form.
                        dialogCleanup.MainForm = this;
                        // The open source path is passed only while playback is not stopped and
                        // card data exists; otherwise OpenSourcePath is left unset.
                        if (playMoviePanel.PlayStatus != CommonConst.PlayStatus.Stop && cardData != null)
                        {
                            dialogCleanup.OpenSourcePath = cardData.OpenSourcePath;
                        }
                        dialogCleanup.StartPosition = FormStartPosition.CenterScreen;
                        dialogCleanup.ShowDialog(this);
                    }
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
            catch (Exception ex)
            {
                // ログ書込み
                Loggers logger = new Loggers();
                logger.Warn(Loggers.GetMethodName() + " " + Properties.Resources.WARNING + ":" + ex.Message);
                logger.Debug(ex);

                MessageBox.Show(ex.Message, Properties.Resources.MessageBoxWarning,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Opens the download site through Process.Start with the site address. A failure to start
        /// it is caught below and shown as a warning.
        /// </summary>
        private void tsmiHelpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                playMoviePanel.Pause();

                // [Help]ダウンロードURLの遷移
                System.Diagnostics.Process.Start(CommonConst.URL_DOWNLOAD_SITE);
            }
            catch (Exception ex)
            {
                // ログ書込み
                Loggers logger = new Loggers();
                logger.Warn(Loggers.GetMethodName() + " " + Properties.Resources.WARNING + ":" + ex.Message);
                logger.Debug(ex);

                MessageBox.Show(ex.Message, Properties.Resources.MessageBoxWarning,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        private void tsmiHelpAbout_Click(object sender, EventArgs e)
        {
            try
            {
                playMoviePanel.Pause();
                // ShowDialog is called with no owner here, unlike the other dialogs, which pass
                // this form.
                using (var dialog = new Dialogs.AboutDialog()) { dialog.ShowDialog(); }
            }
            catch (Exception ex)
            {
                // ログ書込み
                Loggers logger = new Loggers();
                logger.Warn(Loggers.GetMethodName() + " " + Properties.Resources.WARNING + ":" + ex.Message);
                logger.Debug(ex);

                MessageBox.Show(ex.Message, Properties.Resources.MessageBoxWarning,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Toolbar twin of tsmiSetting_Click: same pause, mutex test, EditSetting and release.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            try
            {
                playMoviePanel.Pause();

                // 設定変更中はチェックしない
                if (!mutex.WaitOne(0, false))
                {
                    MessageBox.Show(string.Format(Properties.Resources.MessageBoxSettingMutex, CommonConst.APP_TITLE),
                        Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return;
                }
                try
                {
                    EditSetting();
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
            catch (Exception ex)
            {
                // ログ書込み
                Loggers logger = new Loggers();
                logger.Warn(Loggers.GetMethodName() + " " + Properties.Resources.WARNING + ":" + ex.Message);
                logger.Debug(ex);

                MessageBox.Show(ex.Message, Properties.Resources.MessageBoxWarning,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Toolbar twin of tsmiOpenFile_Click, but on failure it shows the fixed unable-to-load
        /// text instead of the exception message; both paths log the real message.
        /// </summary>
        private void btnFileOpen_Click(object sender, EventArgs e)
        {
            try
            {
                playMoviePanel.Pause();
                OpenFile();
            }
            catch (Exception ex)
            {
                // ログ書込み
                Loggers logger = new Loggers();
                logger.Warn(Loggers.GetMethodName() + " " + Properties.Resources.WARNING + ":" + ex.Message);
                logger.Debug(ex);

                MessageBox.Show(Properties.Resources.MessageBoxUnableToLoad, Properties.Resources.MessageBoxWarning,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Forwards a start-time change on the line chart to the movie panel's index-changed
        /// handler with the same sender and arguments.
        /// </summary>
        private void LineChartStartTimeChanged(object sender, EventArgs e)
        {
            playMoviePanel_IndexChanged(sender, e);
        }

        /// <summary>
        /// Third copy of the backup flow, reached from the save button.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                playMoviePanel.Pause();
                // 設定変更中はチェックしない
                if (!mutex.WaitOne(0, false))
                {
                    MessageBox.Show(string.Format(Properties.Resources.MessageBoxSettingMutex, CommonConst.APP_TITLE),
                        Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return;
                }
                try
                {
                    if (cardData != null)
                    {
                        using (var dialog = new Dialogs.BackupDialog())
                        {
                            dialog.CardData = cardData;
                            dialog.PathBackup = Properties.Settings.Default.pathBackup;
                            dialog.FolderName = DateTime.Now.ToString("yyyyMMddHHmmss");
                            dialog.PlayChapter = playMoviePanel.CurrentChapterData;
                            dialog.StartPosition = FormStartPosition.CenterScreen;
                            dialog.ShowDialog(this);
                        }
                    }
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
            catch (Exception ex)
            {
                // ログ書込み
                Loggers logger = new Loggers();
                logger.Warn(Loggers.GetMethodName() + " " + Properties.Resources.WARNING + ":" + ex.Message);
                logger.Debug(ex);

                MessageBox.Show(ex.Message, Properties.Resources.MessageBoxWarning,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Works as a toggle in two steps. The first click turns frame selection on; a click with a
        /// range selected opens the export dialog for that range.
        /// </summary>
        private void btnCut_Click(object sender, EventArgs e)
        {
            try
            {
                if (playMoviePanel.SelectFrame)
                {
                    playMoviePanel.Pause();
                    // The picture's video info is read before the dialog opens, because both the
                    // dialog's options and the settings write-back below depend on whether it is
                    // already a cut video.
                    VideoInfo video = playMoviePanel.CurrentPictureData.Video;
                    // The selected start and end frame positions, display mode, cut flag and
                    // recording mode are passed to the dialog's constructor.
                    using (var bmpDlg = new Dialogs.ExportMovieDialog(playMoviePanel.SelectStartSumFrameTS, playMoviePanel.SelectEndSumFrameTS, dispMode, video.IsCutVideo, video.RecMode))
                    {
                        // The export path and the four overlay check boxes start from the values
                        // saved by the last successful export.
                        bmpDlg.PathExport = Properties.Settings.Default.pathDirCut;
                        bmpDlg.ChkDatetime = Properties.Settings.Default.expDlgDatetime;
                        bmpDlg.ChkSpeed = Properties.Settings.Default.expDlgSpeed;
                        bmpDlg.ChkAcceleration = Properties.Settings.Default.expDlgAcceleration;
                        bmpDlg.ChkPoint = Properties.Settings.Default.expDlgPoint;
                        // Point 0,0 in button coordinates is the button's top-left corner, so the
                        // dialog opens with its corner there in screen coordinates.
                        bmpDlg.Location = btnCut.PointToScreen(new Point(0, 0));//動画切り出しダイアログの表示位置

                        DialogResult dr = bmpDlg.ShowDialog(this);
                        if (dr == DialogResult.OK)
                        {
                            // Overlay choices are stored only when the source is not already a cut
                            // video; the export folder is always stored.
                            if (!video.IsCutVideo)
                            {
                                Properties.Settings.Default.expDlgDatetime = bmpDlg.ChkDatetime;
                                Properties.Settings.Default.expDlgSpeed = bmpDlg.ChkSpeed;
                                Properties.Settings.Default.expDlgAcceleration = bmpDlg.ChkAcceleration;
                                Properties.Settings.Default.expDlgPoint = bmpDlg.ChkPoint;
                            }
                            Properties.Settings.Default.pathDirCut = bmpDlg.PathExport;

                            //画面切り出し
                            var taskDlg = new Dialogs.TaskProgressDialog(Properties.Resources.TITLE_SCREEN_CUT, bmpDlg);
                            taskDlg.DoWork += new DoWorkEventHandler(btnCut_DoWork);
                            taskDlg.Comment = "";
                            DialogResult dRes = taskDlg.ShowDialog(this);
                            // A Cancel that leaves no Result means the work did not finish. The
                            // external cut process is killed so it does not keep writing after the
                            // user gave up.
                            if (dRes == DialogResult.Cancel && taskDlg.Result == null)
                            {
                                ffmpegMovieCut.KillProcess();
                                MessageBox.Show(Properties.Resources.MessageBoxCancelScreenCut,
                                    Properties.Resources.MessageBoxInformation, 
                                    MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                            }
                            else if (dRes == DialogResult.Abort)
                            {
                                // Abort reports the progress dialog's stored error; the selection
                                // stays, so the same range can be tried again.
                                MessageBox.Show(taskDlg.Error.Message, Properties.Resources.MessageBoxWarning,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            }
                            else if (dRes == DialogResult.OK)
                            {
                                // Selection is cleared only after a successful export. A Cancel
                                // that does have a Result falls through every branch and shows no
                                // message.
                                playMoviePanel.SelectFrame = false;
                                MessageBox.Show(Properties.Resources.MessageBoxSave,
                                    Properties.Resources.MessageBoxInformation,
                                    MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                            }
                        }
                        else if (dr == DialogResult.Abort)
                        {
                            // Abort from the export dialog drops the selection; Cancel there keeps
                            // it for another try.
                            playMoviePanel.SelectFrame = false;
                        }
                    }
                }
                else
                {
                    // With no range selected yet, this click only enters selection mode; the range
                    // is picked on the movie panel before the next click.
                    playMoviePanel.SelectFrame = true;
                }
            }
            catch (Exception ex)
            {
                // ログ書込み
                Loggers logger = new Loggers();
                logger.Warn(Loggers.GetMethodName() + " " + Properties.Resources.WARNING + ":" + ex.Message);
                logger.Debug(ex);

                MessageBox.Show(ex.Message, Properties.Resources.MessageBoxWarning,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
            // Runs after the catch as well, so the button's checked look always matches the
            // panel's selection state, even when an export failed.
            btnCut.Checked = playMoviePanel.SelectFrame;
        }
    }
}
