/*
 * Implements the main form's settings and window handling: editing a card's setup file, viewer and
 * playback-screen settings, tilt settings, a hidden dealer-mode unlock and reacting to Windows
 * session messages. Setup editing runs in stages: pick a removable drive, locate the setup file,
 * then choose a configuration dialog from the file's header or from the user's model choice. The
 * last used card folder is kept in Settings.Default.pathDirSetting and seeds the next pick.
 * Chapter file versions are checked against two known versions, and the single-chapter check also
 * sets the global VersionInfo.dalvadexModel. Viewer settings are guarded by the form's mutex and
 * can close the form with isRestart set.
 */
namespace SportsDriveRecorder
{
    using static DataLibrary.CommonConst;
    using DataLibrary.Setting.Types;
    using DataLibrary.Util;
    using SportsDriveRecorder.Const;
    using SportsDriveRecorder.Controls;
    using SportsDriveRecorder.Dialogs;
    using SportsDriveRecorder.Properties;
    using SportsDriveRecorder.Types;
    using SportsDriveRecorder.Util;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public partial class frmMain : Form
    {
        /// <summary>
        /// The user picks a card folder. The setup file is then looked up at the folder root and
        /// then under SET. A file whose header is known opens the matching config dialog directly.
        /// A missing file or an unknown header shows a warning and lets the user choose the model
        /// with ModelSelectDialog.
        /// </summary>
        private void EditSetting()
        {
            using (CardDriveSelectDialog dialog = new CardDriveSelectDialog())
            {
                // Checked before the picker opens, so a machine with zero removable drives gets
                // only the warning and the method ends.
                if (dialog.GetRemovableDrives().Length == 0)
                {
                    MessageBox.Show(Resources.MessageBoxNotFindDrive, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return;
                }
                // Seeds the picker with the last remembered folder, so repeated edits start from
                // the same card.
                dialog.DirPathCard = Settings.Default.pathDirSetting;//アプリケーションの設定に保存しているpathファイルに値を代入する
                //ダイアログを表示する位置をボタンの位置を基準に決める
                dialog.Location = btnSetting.PointToScreen(new Point(0, 0));

                // ファイル選択
                if(dialog.ShowDialog(this) != DialogResult.OK)
                {
                    // Cancelling the picker ends here with pathDirSetting unchanged.
                    return;
                }

                // セットアップファイル確認
               string path = FileUtil.CombinePath(dialog.DirPathCard,CommonConst.FILE_NAME_SETTING_READ);
               // The SET subfolder path is built without its own existence check; the File.Exists
               // test inside the try decides between the two branches.
               if (!File.Exists(path))
               {
                  path = FileUtil.CombinePath(dialog.DirPathCard, FileUtil.CombinePath("SET", CommonConst.FILE_NAME_SETTING_READ));
               }

                // Everything from loading to the config dialogs runs inside this try, so a failure
                // in Load_SETINF or any dialog ends in the log-and-warn handler instead of
                // escaping to the caller.
                try
                {
                    // Stays null in the no-file branch, so ModelSelectDialog and the chosen config
                    // dialog receive null settings there.
                    SettingInfo settingInfo = null;
                    if(!File.Exists(path))
                    {
                        MessageBox.Show(Resources.MessageBoxUnableReadSetup, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        using (ModelSelectDialog modelSelectDialog = new ModelSelectDialog())
                        {
                            modelSelectDialog.DirPathCard = dialog.DirPathCard;
                            modelSelectDialog.SettingInfo = settingInfo;
                            //ダイアログを表示する位置をボタンの位置を基準に決める
                            modelSelectDialog.Location = btnSetting.PointToScreen(new Point(0, 0));
                            if (modelSelectDialog.ShowDialog(this) != DialogResult.OK)
                            {
                                return;
                            }
                            // The folder is remembered as soon as a model is chosen, even if the
                            // following config dialog is cancelled; the later assignment after OK
                            // writes the same value again.
                            Settings.Default.pathDirSetting = dialog.DirPathCard;//アプリケーションの設定に保存しているpathファイルに値を代入する
                            // selectedModel 1 opens Config22DALVADEXDialog; any other value opens
                            // ConfigDialog. The two dialogs take the folder through different
                            // properties, DirPathCard and DefaultDirPath.
                            if (modelSelectDialog.selectedModel == 1)
                            {
                                using (Config22DALVADEXDialog config22 = new Config22DALVADEXDialog())
                                {
                                    config22.DirPathCard = dialog.DirPathCard;
                                    config22.SettingInfo = settingInfo;
                                    config22.StartPosition = FormStartPosition.CenterParent;
                                    if (config22.ShowDialog(this) == DialogResult.OK)
                                    {
                                        Settings.Default.pathDirSetting = dialog.DirPathCard;//アプリケーションの設定に保存しているpathファイルに値を代入する
                                    }
                                }
                            } else
                            {
                                using (ConfigDialog config = new ConfigDialog())
                                {
                                    config.DefaultDirPath = dialog.DirPathCard;
                                    config.SettingInfo = settingInfo;
                                    config.StartPosition = FormStartPosition.CenterParent;
                                    if (config.ShowDialog(this) == DialogResult.OK)
                                    {
                                        Settings.Default.pathDirSetting = dialog.DirPathCard;//アプリケーションの設定に保存しているpathファイルに値を代入する
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        settingInfo = new SettingInfo();
                        // The header in FileInfo is read right after this call, so the file must
                        // load before a dialog can be chosen.
                        settingInfo.Load_SETINF(path);

                        // Only two header pairs open a dialog directly: first two entries 7 and 24
                        // go to Config22DALVADEXDialog, 7 and 21 to ConfigDialog. For example a
                        // header of 7 and 22 matches neither and falls to the model-selection
                        // path.
                        if (settingInfo.FileInfo[0] == 7  &&
                            settingInfo.FileInfo[1] == 24)
                        {
                            using (Config22DALVADEXDialog config22 = new Config22DALVADEXDialog())
                            {
                                config22.DirPathCard = dialog.DirPathCard;
                                config22.SettingInfo = settingInfo;
                                config22.StartPosition = FormStartPosition.CenterParent;
                                if (config22.ShowDialog(this) == DialogResult.OK)
                                {
                                    Settings.Default.pathDirSetting = dialog.DirPathCard;
                                }
                            }
                        }
                        else if (settingInfo.FileInfo[0] == 7  &&
                                 settingInfo.FileInfo[1] == 21)
                        {
                            using (ConfigDialog config = new ConfigDialog())
                            {
                                config.DefaultDirPath = dialog.DirPathCard;
                                config.SettingInfo = settingInfo;
                                config.StartPosition = FormStartPosition.CenterParent;
                                if (config.ShowDialog(this) == DialogResult.OK)
                                {
                                    Settings.Default.pathDirSetting = dialog.DirPathCard;
                                }
                            }
                        }
                        else
                        {
                            // Unlike the no-file branch, the loaded settingInfo is passed on here,
                            // so the dialog the user picks starts from the file's values even
                            // though its header was not recognised.
                            MessageBox.Show(Resources.MessageBoxUnableReadSetup, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            using (ModelSelectDialog modelSelectDialog = new ModelSelectDialog())
                            {
                                modelSelectDialog.DirPathCard = dialog.DirPathCard;
                                modelSelectDialog.SettingInfo = settingInfo;
                                //ダイアログを表示する位置をボタンの位置を基準に決める
                                modelSelectDialog.Location = btnSetting.PointToScreen(new Point(0, 0));
                                if (modelSelectDialog.ShowDialog(this) != DialogResult.OK)
                                {
                                    return;
                                }
                                Settings.Default.pathDirSetting = dialog.DirPathCard;//アプリケーションの設定に保存しているpathファイルに値を代入する
                                if (modelSelectDialog.selectedModel == 1)
                                {
                                    using (Config22DALVADEXDialog config22 = new Config22DALVADEXDialog())
                                    {
                                        config22.DirPathCard = dialog.DirPathCard;
                                        config22.SettingInfo = settingInfo;
                                        config22.StartPosition = FormStartPosition.CenterParent;
                                        if (config22.ShowDialog(this) == DialogResult.OK)
                                        {
                                            Settings.Default.pathDirSetting = dialog.DirPathCard;//アプリケーションの設定に保存しているpathファイルに値を代入する
                                        }
                                    }
                                } else
                                {
                                    using (ConfigDialog config = new ConfigDialog())
                                    {
                                        config.DefaultDirPath = dialog.DirPathCard;
                                        config.SettingInfo = settingInfo;
                                        config.StartPosition = FormStartPosition.CenterParent;
                                        if (config.ShowDialog(this) == DialogResult.OK)
                                        {
                                            Settings.Default.pathDirSetting = dialog.DirPathCard;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Logs the method name and message as a warning and the full exception at
                    // debug level, then shows the same fixed unreadable-setup message whichever
                    // step failed.
                    Loggers logger = new Loggers();
                    logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                    logger.Debug(ex);
                    MessageBox.Show(Resources.MessageBoxUnableReadSetup, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
            }
        }
        /// <summary>
        /// Opens ConfigModelSelectDialog at the settings button's top-left screen corner with the
        /// given path in DirPathSetting, and returns the dialog's result unchanged to the caller.
        /// </summary>
        private DialogResult ShowConfigModelSelectDialog(string path)
        {
            DialogResult result = DialogResult.None;
            using (ConfigModelSelectDialog modelSelectDialog = new ConfigModelSelectDialog())
            {
                modelSelectDialog.DirPathSetting = path;
                //ダイアログを表示する位置をボタンの位置を基準に決める
                modelSelectDialog.Location = btnSetting.PointToScreen(new Point(0, 0));
                result = modelSelectDialog.ShowDialog(this);
            }
            return result;
        }

        /// <summary>
        /// Returns false at the first chapter whose video file version is neither FILE_VERSION nor
        /// FILE_VERSION_22, and true otherwise; an empty list returns true. Unlike the
        /// single-chapter overload it changes no model.
        /// </summary>
        private bool CheckFileVersion(List<ChapterData> chpList)
        {
            foreach (var chp in chpList)
            {
                string version = chp.GetPictureData(true).Video.FileVersion;
                if (ResTemplId.FILE_VERSION != version && ResTemplId.FILE_VERSION_22 != version)
                    return false;
            }
            return true;
        }


        /// <summary>
        /// This sets the global model from the chapter's file version. An unknown version leaves
        /// the previous model unchanged, yet UpdateDALVADEXModel is still called with it.
        /// </summary>
        private bool CheckFileVersion(ChapterData chp)
        {
            // Reads the same version field as the list overload, so a chapter accepted there
            // always maps to one of the two models here.
            string version = chp.GetPictureData(true).Video.FileVersion;
            bool ok = false;
            if (ResTemplId.FILE_VERSION == version)
            {
                VersionInfo.dalvadexModel = DataLibrary.CommonConst.DALVADEXModel.N17;
                ok = true;
            }
            else if (ResTemplId.FILE_VERSION_22 == version)
            {
                VersionInfo.dalvadexModel = DataLibrary.CommonConst.DALVADEXModel.DALVADEX22;
                ok = true;
            } else
            {
                ok = false;
            }
            // Model update
            UpdateDALVADEXModel(VersionInfo.dalvadexModel);

            return ok;
        }

        /// <summary>
        /// Exact comparisons against 0.5, 1, 1.5, 2, 2.5 and 3 pick a matching pair of button
        /// images. Any other value, e.g. 1.2 or 0, leaves button_default with a null pressed image,
        /// so callers must allow imgPushed to be null.
        /// </summary>
        private static void GetMaxGImage(double maxG, out Image imgDefault, out Image imgPushed)
        {
            imgDefault = Resources.button_default;
            imgPushed = null;
            if (maxG == 0.5)
            {
                imgDefault = Resources.button_05g;
                imgPushed = Resources.button_05g_click;
            }
            else if (maxG == 1)
            {
                imgDefault = Resources.button_10g;
                imgPushed = Resources.button_10g_click;
            }
            else if (maxG == 1.5)
            {
                imgDefault = Resources.button_15g;
                imgPushed = Resources.button_15g_click;
            }
            else if (maxG == 2)
            {
                imgDefault = Resources.button_20g;
                imgPushed = Resources.button_20g_click;
            }
            else if (maxG == 2.5)
            {
                imgDefault = Resources.button_25g;
                imgPushed = Resources.button_25g_click;
            }
            else if (maxG == 3)
            {
                imgDefault = Resources.button_30g;
                imgPushed = Resources.button_30g_click;
            }
        }

        /// <summary>
        /// Pauses playback, then opens ViewerSettingDialog with the five current viewer settings.
        /// OK or Ignore copy the edited values back into the form's fields; only OK also closes the
        /// form with isRestart set. Any exception, including one from Pause or the mutex, is logged
        /// and its own message shown.
        /// </summary>
        private void DispViewerSettings()
        {
            try
            {
                // Pause the movie before showing the settings dialog
                playMoviePanel.Pause();

                // 多重起動防止 ※終了するとアプリケーションの設定が初期化されるため
                if (!this.mutex.WaitOne(0, false))
                {
                    // WaitOne with a zero timeout never blocks; if the mutex is held elsewhere the
                    // method warns and returns before the inner try, so it does not release a
                    // mutex it never acquired.
                    MessageBox.Show(string.Format(Resources.MessageBoxSettingMutex, CommonConst.APP_TITLE),
                        Resources.MessageBoxWarning, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return;
                }
                // The inner try starts only after the mutex was acquired, so the finally releases
                // it even when the dialog throws or the form is closed.
                try
                {
                    using (ViewerSettingDialog dialog = new ViewerSettingDialog())
                    {
                        // 設定画面に渡す
                        dialog.Language = settingLanguage;
                        dialog.DateFormat = settingDateFormat;
                        dialog.TimeZone = settingTimeZone;
                        dialog.SummerTime = settingSummerTime;
                        dialog.SpeedMeter = settingSpeedMeter;
                        //ダイアログを表示する位置をボタンの位置を基準に決める
                        dialog.Location = btnOpenFile.PointToScreen(new Point(0, 0));
                        dialog.MainForm = this;

                        // 設定画面
                        DialogResult result = dialog.ShowDialog(this);
                        // The first-run flag is cleared after any dialog result, Cancel included.
                        if (Settings.Default.dispViewerSettings == true)
                        {
                            // 初回起動時の設定画面スキップのフラグを落とす
                            Settings.Default.dispViewerSettings = false;
                        }
                        // Ignore keeps the new values in the fields without closing the form; OK
                        // keeps them and then closes the form for a restart.
                        if (result == DialogResult.OK || result == DialogResult.Ignore)
                        {
                            settingLanguage = dialog.Language;
                            settingDateFormat = dialog.DateFormat;
                            settingTimeZone = dialog.TimeZone;
                            settingSummerTime = dialog.SummerTime;
                            settingSpeedMeter = dialog.SpeedMeter;
                            if (result == DialogResult.OK)
                            {
                                // 言語が変わった場合に反映するため、アプリケーションを再生処理を中断して終了
                                this.isRestart = true;
                                // isRestart is set before Close, so it is already true while the
                                // form closes.
                                this.Close();
                            }
                        }
                    }
                }
                finally
                {
                    this.mutex.ReleaseMutex();
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        private void PlaybackScreenSetting()
        {
            // Nothing happens until card data is loaded, since the dialog is built from cardData.
            if (this.cardData != null)
            {
                // Set the main pciture box (only during play back) to the original size (this prevents an issue if
                // you had clicked on some zoom then opened settings (although you can't change zoom while in settings).
                this.playMoviePanel.ResetScale();
                // Dispay settings dialog
                using (PlaybackScreenSettingDialog dialog = new PlaybackScreenSettingDialog())
                {
                    dialog.CardData = this.cardData;
                    dialog.StartPosition = FormStartPosition.CenterParent;
                    dialog.MainForm = this;
                    // N1.7
                    dialog.PlayMov = PlayMov;
                    // When an enabled fullscreen dialog exists it becomes the owner, so the
                    // settings dialog is parented to it rather than to the main form.
                    if (this.dialogFullscreen != null && this.dialogFullscreen.Enabled == true)
                    {
                        dialog.ShowDialog(this.dialogFullscreen);
                    }
                    else
                    {
                        dialog.ShowDialog(this);
                    }
                }
            }
        }

        private void playMoviePanel_Resize(object sender, EventArgs e)
        {
            // The flag is set first so it is already true when ChangeControlSize recomputes the
            // layout.
            playMoviePanel.ChangeSubCameraSize = true;
            playMoviePanel.ChangeControlSize();
        }        

        /// <summary>
        /// Refreshes the top buttons, then passes the current A, B and C indices to
        /// TiltSettingDialog. Only OK copies the indices back and pushes the dialog's ParaArray and
        /// the dealer-mode flag into playMovieCtrl; any other result changes nothing.
        /// </summary>
        private void btnSetTitl_Click(object sender, EventArgs e)
        {
            UpdateTopButtons();

            using (TiltSettingDialog frm = new TiltSettingDialog())
            {
                frm.IndexofA = this.IndexofA;
                frm.IndexofB = this.IndexofB;
                frm.IndexofC = this.IndexofC;
                frm.ShowDialog(this);

                // Reads the form's DialogResult after ShowDialog returns, which is the same value
                // ShowDialog produced.
                if (frm.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    this.IndexofA = frm.IndexofA;
                    this.IndexofB = frm.IndexofB;
                    this.IndexofC = frm.IndexofC;
                    this.playMovieCtrl.ParaArray = frm.ParaArray;
                    this.playMovieCtrl.IsDealerMode = this.mDealerMode;
                    // when click btn_setTlt : active value should flow to playMovieCtrl.
                    // therefore direct object is used instead of property.
                    btnSetTitl.Visible = true;
                }
            }
        }

        /// <summary>
        /// The first click stamps firstTime and the tenth click acts. If the movie panel's filter
        /// is on, nothing happens. Ten clicks more than five seconds after the first reset the
        /// counter. Otherwise PasswordDialog opens, and OK turns on dealer mode, fixes the border
        /// and reopens the file. Example: ten clicks within 4 seconds prompt for the password; ten
        /// spread over 6 seconds only reset. Every tenth click resets the counter, so it never
        /// passes 10.
        /// </summary>
        private void btnGhost_MouseClick(object sender, MouseEventArgs e)
        {
            this.clickCounter++;
            if (this.clickCounter == 1)
            {
                this.firstTime = DateTime.Now;
            }
            if (this.clickCounter == 10)
            {
                //10回クリックしたとき
                if (this.playMoviePanel.IsFilter) { /* 何もしない。*/ }
                else
                {
                    lastTime = DateTime.Now;
                    if (lastTime > firstTime.AddSeconds(5))
                    {
                        clickCounter = 0;
                        return; // 何もしない。
                    }
                    using (PasswordDialog dialog = new PasswordDialog())
                    {
                        dialog.DirPathPC = Settings.Default.pathFilePC;
                        if (dialog.ShowDialog(this) == DialogResult.OK)
                        {
                            this.mDealerMode = true;
                            this.FormBorderStyle = FormBorderStyle.FixedSingle;
                            OpenFile();
                        }
                    }
                }
                this.clickCounter = 0;
            }
        }



        /// <summary>
        /// The designer's components are disposed only on an explicit dispose, not on the finalizer
        /// path, and the base form is disposed in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }



        /// <summary>
        /// Intercepts the session-change message. Other wParam values and other messages pass
        /// through untouched, and base.WndProc runs in every case, so normal message handling
        /// continues.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // セッション状態が変化したイベント
            if (m.Msg == WM_WTSSESSION_CHANGE)
            {
                switch (m.WParam.ToInt32())
                {
                    case 7:// セッションがロックされた時は再生を一時停止する
                        playMoviePanel.Pause();
                        break;
                    default:
                        break;
                }
            }
            base.WndProc(ref m);
        }
    }
}
