/*
 * Holds the application entry point and a frame filter predicate for the main form. Main sets
 * visual styles and the UI culture from saved settings, warns about old Windows versions, and
 * upgrades user settings once. It then removes a temp folder left by the previous run, registers a
 * handler for unhandled UI-thread exceptions, and runs frmMain until it closes. The handler logs
 * the exception, shows its message and exits the application.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using DirectShowLib;

using SportsDriveRecorder.Const;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Util;

using DataLibrary.Util;
using DataLibrary.Db.Types;
using DataLibrary.Pictures.Types;
using System.Linq;

namespace SportsDriveRecorder
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// True for frames whose key is at or before playMoviePanel.CurrentFrame and whose
        /// Ex.IsFrameEnable flag is set.
        /// </summary>
        private bool IsEnableFrameUntilCurrent(KeyValuePair<int, VideoFrame> info) { return info.Key <= playMoviePanel.CurrentFrame && info.Value.Ex.IsFrameEnable; }
    }

    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both calls must run before any window is created; SetCompatibleTextRenderingDefault
            // throws otherwise.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The iniLanguage setting is cast to LanguageType and mapped to a culture name; the
            // culture set here selects the localized Properties.Resources strings used in the
            // messages below.
            string strLanguage = LanguageTypeUtil.LanguageList[(LanguageType)Properties.Settings.Default.iniLanguage];
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(strLanguage);

            //起動メッセージ表示処理
            try
            {
                // A major version below 6 only shows a warning, and startup continues either way.
                System.Version osVersion = System.Environment.OSVersion.Version;
                //OSが取得できない場合
                if ((osVersion == null) || (osVersion.Major < 0))
                {
                    //「OSが見つかりません」のメッセージボックスを表示
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.AppendLine(Properties.Resources.MessageBoxNotFindOS);
                    sb.AppendFormat(Properties.Resources.MessageBoxWarningExecution, CommonConst.APP_TITLE);

                    MessageBox.Show(sb.ToString(), Properties.Resources.MessageBoxWarning,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                else if (osVersion.Major < 6)
                {
                    //"警告!!このアプリケーションは、Windows7以降のバージョンでしか動作しません。動作環境がWindows7以降でない場合、
                    //動作保障の対象外となりますので....
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.AppendFormat(Properties.Resources.MessageBoxNotExecutionOS, CommonConst.APP_TITLE);
                    sb.AppendLine();
                    sb.Append(Properties.Resources.MessageBoxExecutionOS);

                    MessageBox.Show(sb.ToString(), Properties.Resources.MessageBoxWarning,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }

                //プロジェクトのアップグレードを行う
                if (!Properties.Settings.Default.IsUpgrade)
                {
                    try
                    {
                        // Upgrade brings over settings saved by a previous application version; a
                        // failure is ignored and the flag is still saved, so the upgrade is tried
                        // only once.
                        Properties.Settings.Default.Upgrade();
                    }
                    catch (System.Exception)
                    {
                    }
                    Properties.Settings.Default.IsUpgrade = true;
                    Properties.Settings.Default.Save();
                }

                //前回終了時に作成した一時フォルダが残っている場合は削除する
                if (System.IO.Directory.Exists(Properties.Settings.Default.pathPrevTmp))
                {
                    // Recursively deletes the previous run's temp folder; any failure in this
                    // block is swallowed and startup goes on.
                    System.IO.Directory.Delete(Properties.Settings.Default.pathPrevTmp, true);
                    Properties.Settings.Default.pathPrevTmp = string.Empty;
                }
            }
            catch (System.Exception)
            {
            }

            //例外の捕捉
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

            //メイン画面表示
            Application.Run(new frmMain());
        }

        //ThreadExceptionイベントハンドラ
        //コントロールが、捕捉されなかったWindowsフォーム スレッド例外を
        //受け取ったときに発生するイベント
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs ex)
        {
            // Logs the target method name and the message through Loggers, then the full exception
            // at debug level; only exceptions on the Windows Forms UI thread reach this handler.
            Loggers logger = new Loggers();
            string targetSite = ex.Exception.TargetSite == null ? "" : ex.Exception.TargetSite.Name;
            string message = ex.Exception.Message == null ? "" : ex.Exception.Message;
            logger.Error(string.Format("{0} {1}:{2}", targetSite, Properties.Resources.ERROR, message));
            logger.Debug(ex.Exception);

            // エラーの表示
            MessageBox.Show(ex.Exception.Message, Properties.Resources.TITLE_ERROR, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            // Exits after the message box is closed, so the application does not continue after an
            // unhandled exception.
            Application.Exit();
        }
    }
}
