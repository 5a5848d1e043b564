/*
 * Lets the user tick chapters of one recording folder in a tree grid, shows the drive's expected
 * free space after deleting them, and deletes the ticked files on a background worker. Init loads
 * a CardData for cleanupDirPath into the grid and measures the folder's management files, and
 * UpdateCleanupSize reruns on every check change. On OK, the ticked paths plus the related
 * position files from GetTrip travel in a BwArgument through a TaskProgressDialog to DoWork.
 * DoWork either removes the whole folder or deletes file by file. When a delete fails, the worker
 * asks the user on the UI thread through Invoke and ShowLockMessage, and reads the answer back
 * from lockMsgResult. CleanupDirPath and OpenSourcePath are set by the caller before use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DataLibrary;
using DataLibrary.Util;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Properties;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;
using static SportsDriveRecorder.Const.CommonConst;

namespace SportsDriveRecorder.Dialogs
{
    public partial class CleanupDialog : CustomDialog
    {
        /// <summary>
        /// デリゲート
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="caption"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        /// <param name="defaultButton"></param>
        private delegate void ShowMessageDelegate(string msg, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton);

        /// <summary>
        /// バックグラウンドワーカーに渡すパラメータ
        /// <param name="cleanupDirPath">クリンナップ対象ディレクトリ,</param>
        /// <param name="filePathList">クリンナップするファイル一覧,</param>
        /// <param name="isFolderDelete">フォルダごと削除,</param>
        /// </summary>
        private struct BwArgument
        {
            /// <summary>
            /// Reaches DoWork as e.Argument. CleanupDirPath is read only when IsFolderDelete is
            /// true, and FilePathList only when it is false.
            /// </summary>
            public string CleanupDirPath;
            public List<string> FilePathList;
            public bool IsFolderDelete;

            private BwArgument(string cleanupDirPath, List<string> filePathList, bool isFolderDelete)
            {
                CleanupDirPath = cleanupDirPath;
                FilePathList = filePathList;
                IsFolderDelete = isFolderDelete;
            }

            /// <summary>
            /// Resets to an empty directory path, no list and file-by-file mode. btnOk then
            /// overwrites only the members that its chosen branch needs.
            /// </summary>
            public void Initialize()
            {
                CleanupDirPath = string.Empty;
                FilePathList = null;
                IsFolderDelete = false;
            }
        }

        #region プロパティ

        /// <summary>
        /// クリンナップ対象ディレクトリ V2:ディレクトリパス
        /// </summary>
        public string CleanupDirPath
        {
            // Set this before the dialog loads, because OnLoad calls Init, which builds the grid
            // from this directory. The read-only text box mirrors the value, and null is shown as
            // an empty box.
            set
            {
                cleanupDirPath = value;
                if (!string.IsNullOrEmpty(value))
                {
                    txtFolderName.Text = value;
                }
                else 
                {
                    txtFolderName.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// オープンソースパス（クリンナップ対象ディレクトリと一緒だったら閉じてから実行する）
        /// </summary>
        public string OpenSourcePath
        {
            // btnOk compares the path it splits out of this value with cleanupDirPath to decide
            // whether the open recording must be closed before deleting.
            set
            {
                openSourcePath = value;
            }
        }

        public frmMain MainForm
        {
            // Used only to call LapResetAndMessage before closing the open recording. When it is
            // null, that check is skipped.
            set
            {
                this.frmMain = value;
            }
        }
        #endregion プロパティ

        #region フィールド

        /// <summary>クリンナップ対象ディレクトリ情報</summary>
        private CardData cardData;
        /// <summary>クリンナップ対象ディレクトリ V2:ディレクトリパス</summary>
        private string cleanupDirPath;
        /// <summary>オープンソースパス</summary>
        private string openSourcePath;

        /// <summary>(management)/VGPSZ00860.VRECファイルの容量</summary>
        private long vrecFileSize;
        /// <summary>(management)/VGPSZ00860.PRCTファイルの容量</summary>
        private long prctFileSize;
        /// <summary>(management)/VGPSZ00860.ADVファイルの容量</summary>
        private long advPrctFileSize;
        private frmMain frmMain;

        /// <summary>カルチャー情報</summary>
        private System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("en-US");
        /// <summary>ロックオブジェクト</summary>
        private object lockObjMessage = new object();
        /// <summary>
        /// Written by ShowLockMessage on the UI thread and read by DoWork after Invoke returns.
        /// Both sides take lockObjMessage.
        /// </summary>
        private DialogResult lockMsgResult;

        #endregion フィールド

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CleanupDialog()
        {
            InitializeComponent();
        }

        #endregion コンストラクタ

        #region イベントハンドラ

        /// <summary>
        /// ロード時
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                // Init runs after the base load. If it throws, the error is logged and shown, and
                // the dialog stays open with whatever the grid holds.
                base.OnLoad(e);
                Init();
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(Loggers.GetMethodName() + " " + Resources.WARNING + ":" + ex.Message);
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// OKボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                bool restart = false;
                // Zero ticked chapters stops here with a warning before anything is built or
                // confirmed.
                int checkChapter = dgvBackup.GetCheckChapterCount();
                if (checkChapter == 0)
                {
                    MessageBox.Show(this, Resources.MessageBoxNotSelectChapter, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    dgvBackup.Focus();
                    return;
                }
                var bwArgument = new BwArgument();
                bwArgument.Initialize();
                bwArgument.CleanupDirPath = this.cleanupDirPath;

                // Ticking every chapter switches to deleting the whole folder, not the listed
                // files. For example, 5 ticked of 5 sets IsFolderDelete, while 4 of 5 deletes
                // files one by one.
                if (checkChapter == dgvBackup.ChapterCount)
                {
                    DialogResult result = MessageBox.Show(this, Resources.MessageBoxDeleteAllFile, Resources.MessageBoxConfirmation, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (result != DialogResult.OK)
                    {
                        dgvBackup.Focus();
                        return;
                    }
                    bwArgument.IsFolderDelete = true;
                }
                else
                {
                    DialogResult result = MessageBox.Show(this, Resources.MessageBoxDeleteChapter, Resources.MessageBoxConfirmation, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (result != DialogResult.OK)
                    {
                        dgvBackup.Focus();
                        return;
                    }
                }

                // The first out value of the split is compared with cleanupDirPath in upper case,
                // so the match ignores case. On a match, the open recording is closed before
                // deleting and reopened afterwards.
                FileUtil.GetFileName(openSourcePath, out string sourcePath, out _);
                if (sourcePath != null && sourcePath.ToUpper() == cleanupDirPath.ToUpper())
                {
                    DialogResult result = MessageBox.Show(this, Resources.MessageBoxCleanupPlayNow, Resources.MessageBoxConfirmation, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (result != DialogResult.OK)
                    {
                        dgvBackup.Focus();
                        return;
                    }
                    // A false result from LapResetAndMessage abandons the cleanup. The Owner casts
                    // below need the dialog to be owned by a frmMain; any other owner throws, and
                    // the outer catch reports it.
                    if (this.frmMain != null && !this.frmMain.LapResetAndMessage())
                    {
                        dgvBackup.Focus();
                        return;
                    }
                    ((frmMain)Owner).CloseFile();
                    restart = true;
                }
                // GetTrip only adds files that are not already grid paths, so the list stays free
                // of grid duplicates. Note that GetTrip is evaluated twice here.
                bwArgument.FilePathList = dgvBackup.GetPathList();

                // 補足ファイル
                if (GetTrip().Count > 0)
                {
                    bwArgument.FilePathList.AddRange(GetTrip());
                }

                // ダイアログは進捗を表示するためのものなので、親ウインドウであるCleanupDialogは参照しない。
                TaskProgressDialog taskProgressDialog = new TaskProgressDialog(Resources.DialogCleanupTitle, bwArgument);
                // DoWork runs on the progress dialog's background worker and receives bwArgument
                // as e.Argument.
                taskProgressDialog.DoWork += DoWork;
                taskProgressDialog.Comment = "";

                DialogResult dialogResult = taskProgressDialog.ShowDialog(this);

                // Cancel with a null Result matches DoWork returning with e.Cancel set before it
                // assigns e.Result. Abort shows the worker's exception message.
                if (dialogResult == DialogResult.Cancel && taskProgressDialog.Result == null)
                {
                    MessageBox.Show(this, Resources.MessageBoxCleanupCancel, Resources.MessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
                else if (dialogResult == DialogResult.Abort)
                {
                    MessageBox.Show(this, taskProgressDialog.Error.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
                else if (dialogResult == DialogResult.OK)
                {
                    MessageBox.Show(this, Resources.MessageBoxCleanupComplete, Resources.MessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    if (bwArgument.IsFolderDelete)
                    {
                        // After a whole-folder delete there is nothing left to list, so the dialog
                        // closes with OK instead of reloading.
                        this.DialogResult = DialogResult.OK;
                        return;
                    }
                }
                // Reached after a cancel, an abort or a partial delete alike. The grid is rebuilt
                // from disk, and the closed recording is reopened only if its path still exists.
                Init();
                if (restart)
                {
                    if (Directory.Exists(openSourcePath) || File.Exists(openSourcePath))
                    {
                        ((frmMain)Owner).ReadFile(openSourcePath);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in this flow is logged as a warning with its stack at debug level,
                // then shown to the user.
                Loggers loggers = new Loggers();
                loggers.Warn(Loggers.GetMethodName() + " " + Resources.WARNING + ":" + ex.Message);
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 別スレッドで実行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker thread takes the UI culture captured in Init, so the Resources strings it
            // formats match the dialog's language.
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
            BackgroundWorker worker = (BackgroundWorker)sender;
            // Kept as a double so the percentage division is not done in integers.
            double cnt = 0;
            e.Result = null;

            worker.ReportProgress(0, Resources.ReportProgressFileCleanup);
            var wa = (BwArgument)e.Argument;
            if (wa.IsFolderDelete)
            {
                string disableDeleteDirMessage = Resources.MessageBoxNotDeleteFileExist;

                while (true)
                {
                    bool deleted = false;
                    try
                    {
                        // Every file under the tree is first set to Normal attributes, because a
                        // read-only file makes Directory.Delete fail.
                        foreach (string filePath in Directory.GetFiles(wa.CleanupDirPath, "*", SearchOption.AllDirectories))
                        {
                            File.SetAttributes(filePath, FileAttributes.Normal);
                        }
                        Directory.Delete(wa.CleanupDirPath, true);

                        // Success is judged only by the directory being gone afterwards. Any
                        // exception is swallowed and treated as not deleted.
                        if (!Directory.Exists(wa.CleanupDirPath))
                        {
                            deleted = true;
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Invoke blocks until the user answers on the UI thread. The Retry/Cancel box
                    // defaults to Cancel (Button2).
                    if (!deleted)
                    {
                        // 他のプロセスから使われていて削除できなかった。
                        this.Invoke(new ShowMessageDelegate(ShowLockMessage), string.Format(disableDeleteDirMessage, wa.CleanupDirPath), Resources.MessageBoxWarning, MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                        // Retry repeats the whole attribute-reset and delete pass. Any other
                        // answer sets e.Cancel and returns without a Result.
                        lock (lockObjMessage)
                        {
                            if (lockMsgResult == DialogResult.Retry)
                            {
                                continue;
                            }
                            else
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                    }

                    break;
                }

                worker.ReportProgress(100, Resources.ReportProgressFileCleanup);
            }
            else
            {
                string disableDeleteFileMessage = Resources.MessageBoxNotDeleteFile;
                // The count of files to delete drives the percentage.
                double cntMax = wa.FilePathList.Count;
                foreach (string p in wa.FilePathList)
                {
                    // Cancellation is checked only between files, so a file already in its retry
                    // loop finishes first.
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    while (true)
                    {
                        try
                        {
                            // File.SetAttributes throws for a path that no longer exists, so a
                            // file that is already gone also ends up in the prompt below.
                            File.SetAttributes(p, FileAttributes.Normal);
                            File.Delete(p);
                            break;
                        }
                        catch
                        {
                            // Retry tries the same file again, Ignore leaves it and moves to the
                            // next, and Abort (or any other answer) cancels the whole run.
                            this.Invoke(new ShowMessageDelegate(ShowLockMessage), string.Format(disableDeleteFileMessage, p), Resources.MessageBoxWarning, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            lock (lockObjMessage)
                            {
                                if (lockMsgResult == DialogResult.Retry)
                                {
                                    continue;
                                }
                                else if (lockMsgResult == DialogResult.Ignore)
                                {
                                    break;
                                }
                                else
                                {
                                    e.Cancel = true;
                                    return;
                                }
                            }
                        }
                    }
                    // Progress counts finished or ignored files. For example, with 3 files the
                    // reports are 33, 66 and 100.
                    worker.ReportProgress((int)((cnt += 1) / cntMax * 100), Resources.ReportProgressFileCleanup);
                }
            }
            // 正常終了
            e.Result = DialogResult.OK;
            Thread.Sleep(400);
            return;
        }

        /// <summary>
        /// キャンセルボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 全チェックボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCheckOn_Click(object sender, EventArgs e)
        {
            try
            {
                dgvBackup.CheckOnAll();
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(Loggers.GetMethodName() + " " + Resources.WARNING + ":" + ex.Message);
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 全チェック解除ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCheckOff_Click(object sender, EventArgs e)
        {
            try
            {
                dgvBackup.CheckOffAll();
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(Loggers.GetMethodName() + " " + Resources.WARNING + ":" + ex.Message);
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// チェックボックス押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Recomputes the expected free space on every check change, so the label follows
                // the ticks.
                UpdateCleanupSize();
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(Loggers.GetMethodName() + " " + Resources.WARNING + ":" + ex.Message);
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        #endregion イベントハンドラ

        #region メソッド

        /// <summary>
        /// 初期化
        /// </summary>
        private void Init()
        {
            // The previous CardData is released before a reload, because Init also runs again
            // after each cleanup.
            if (cardData != null)
            {
                cardData.Dispose();
            }

            if (Directory.Exists(cleanupDirPath))
            {
                cardData = new CardData(cleanupDirPath, false);
            }

            dgvBackup.SetData(cardData);

            // VREC is looked for in the folder root first, then under MOVEINFO. Its size only
            // counts when every chapter is ticked.
            string sourcePath = FileUtil.CombinePath(cleanupDirPath, FILE_NAME_VREC);
            if (!File.Exists(sourcePath))
            {
                sourcePath = FileUtil.CombinePath(cleanupDirPath, FileUtil.CombinePath("MOVEINFO", FILE_NAME_VREC));
            }

            if (File.Exists(sourcePath))
            {
                FileInfo fileInfo = new FileInfo(sourcePath);
                vrecFileSize = fileInfo.Length;
            }
            sourcePath = FileUtil.CombinePath(cleanupDirPath, FILE_NAME_PRCT);
            if (!File.Exists(sourcePath))
            {
                sourcePath = FileUtil.CombinePath(cleanupDirPath, FileUtil.CombinePath("MOVEINFO", FILE_NAME_PRCT));
            }
            if (File.Exists(sourcePath))
            {
                FileInfo fileInfo = new FileInfo(sourcePath);
                prctFileSize = fileInfo.Length;
            }

            // ADVP is looked for only in the folder root, with no MOVEINFO fallback.
            sourcePath = FileUtil.CombinePath(cleanupDirPath, FILE_NAME_ADVP);

            if (File.Exists(sourcePath))
            {
                FileInfo fileInfo = new FileInfo(sourcePath);
                advPrctFileSize = fileInfo.Length;
            }

            dgvBackup.EventVisible = true;
            UpdateCleanupSize();

            // Captured here for DoWork. Until Init runs, the field holds en-US.
            cultureInfo = Thread.CurrentThread.CurrentUICulture;
            txtFolderName.Focus();
        }

        /// <summary>
        /// 次の計算式で求める
        /// (現在の容量)+(クリンナップ対象の容量)-(トリップの左端の開始と右端のトリップの終端における位置情報ファイルの容量(PRCT,ADVP,VREC)) = (保存後の容量)
        /// </summary>
        private void UpdateCleanupSize()
        {
            // Result = free drive space + ticked grid file sizes, + management file sizes when
            // every chapter is ticked, + related files when any chapter is ticked. For example,
            // 1,000 MB free and 200 MB ticked with nothing else gives 1,200 MB.
            long backupFileSize = dgvBackup.GetFileSize();
            Console.WriteLine("選択したファイルの容量:" + GetCapacityString(backupFileSize));

            //現在の容量
            long afterCapacity = DataLibrary.IOUtil.GetFreeDriveSpace(cleanupDirPath);
            Console.WriteLine("クリンナップのドライブ空き容量:" + GetCapacityString(afterCapacity));

            //保存後の容量
            afterCapacity = afterCapacity + backupFileSize;
            Console.WriteLine("クリンナップ後の容量:" + GetCapacityString(afterCapacity));

            //チェックが入っているチャプター数
            int checkedChapter = dgvBackup.GetCheckChapterCount();

            //選択項目が全選択の場合
            if (0 < checkedChapter && checkedChapter == dgvBackup.ChapterCount)
            {
                //管理ファイルの容量分を足します。
                afterCapacity = afterCapacity + vrecFileSize + prctFileSize + advPrctFileSize;
                Console.WriteLine("クリンナップ後の容量（+管理ファイル）:" + GetCapacityString(afterCapacity));
            }

            // With no chapter ticked, GetTrip is not consulted, and the label shows only free
            // space plus the grid's size.
            if (checkedChapter > 0)
            {
                //関連ファイル
                afterCapacity = afterCapacity + GetCheckedFileSize();
                Console.WriteLine("クリンナップ後の容量（+関連ファイル）:" + GetCapacityString(afterCapacity));
            }

            lblCleanupSize.Text = GetCapacityString(afterCapacity);
        }

        /// <summary>
        /// 容量文字列取得（小数点以下ゼロを切り捨て）
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        private string GetCapacityString(long n)
        {
            // Bytes become MiB truncated to two decimals, then printed with one decimal. For
            // example, 3,670,016 bytes gives 3.5 and shows "3.5 MB". Negative input gives an empty
            // string.
            if (n >= 0)
            {
                return (Math.Floor(n / (double)(1024 * 1024) * 100) / 100).ToString("#,##0.0") + " MB";
            }
            return "";
        }

        /// <summary>
        /// ロックメッセージ表示
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="caption"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        /// <param name="defaultButton"></param>
        private void ShowLockMessage(string msg, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // The result is stored under the lock that DoWork takes before reading it.
            lock (lockObjMessage)
            {
                lockMsgResult = MessageBox.Show(this, msg, caption, buttons, icon, defaultButton);
            }
        }

        /// <summary>
        /// 選択しているチェックボックスのファイルの容量取得
        /// </summary>
        /// <returns></returns>
        private long GetCheckedFileSize()
        {
            //関連ファイルのパス
            List<string> cardPathList = new List<string>(GetTrip());

            long totalSize = 0;
            // GetTrip can list the same related file twice when a trip's last chapter is ticked,
            // so sizes are summed over distinct paths. A missing file counts as 0.
            List<string> snapshotList = new List<string>(cardPathList.Distinct());
            foreach (string p in snapshotList)
            {
                long fileSize = 0;
                if (File.Exists(p))
                {
                    FileInfo sourceFileInfo = new FileInfo(p);
                    fileSize = sourceFileInfo.Length;
                }
                totalSize = totalSize + fileSize;
            }
            return totalSize;
        }
        /// <summary>
        /// Returns the related position files that must go with the ticked chapters, excluding any
        /// path that the grid already lists. For each trip: if every chapter is ticked, the _S and
        /// _C files of all its chapters are included; otherwise they are included only when the
        /// trip's last chapter is ticked, and only for that chapter.
        /// </summary>
        private List<string> GetTrip()
        {
            // Starts from the grid paths so that the Contains check below skips them; they are
            // stripped again at the end.
            List<string> cardPathList = new List<string>(dgvBackup.GetPathList().ToList());
            List<string> sub;
            foreach (TripData td in cardData.TripList)
            {
                // Counts the ticked paths whose trip name equals this trip's name. It is a count,
                // not a chapter index.
                int startChapter = 0;
                bool endChapter = false;
                string endPath = "";
                foreach (string pl in dgvBackup.GetPathList().ToList())
                {
                    // The trip's last chapter MP4. A ticked path equal to it marks the trip's end
                    // as selected.
                    string path = td.ChapterDataList.Last().PathMp4;

                    //トリップ名を取得してカウント
                    //トリップ単位で始まりと終わりの位置情報ファイルを含める
                    if (td.TripName == FileUtil.GetTripName(pl))
                    {
                        startChapter++;
                    }

                    // 終端
                    if (pl == path)
                    {
                        endChapter = true;
                        endPath = path;
                    }
                }

                //トリップの件数と選択した件数が等しければすべて選択されているためすべてのチャプターの位置情報ファイル取得
                if (startChapter == td.ChapterDataList.Count)
                {
                    // For example, a trip of 3 chapters with 3 ticked paths of that trip name
                    // takes this branch and collects the extras of all 3 chapters.
                    foreach (ChapterData cd in td.ChapterDataList)
                    {
                        sub = GetRemainingItems(cd.PathMp4);
                        // Only paths not yet present are added, so chapters sharing an extra file
                        // do not repeat it here.
                        cardPathList.AddRange(sub.Where(s => !cardPathList.Contains(s)).ToList());
                    }
                }
                else    // 終わりのチャプター以外にチェックがあるかないか調べます。
                {
                    // For example, 2 of 3 chapters ticked, including the last, adds only the last
                    // chapter's extras. If the last chapter is not ticked, nothing is added for
                    // this trip.
                    if (endChapter)
                    {
                        sub = GetRemainingItems(endPath);
                        // Added without a Contains check, so duplicates can appear;
                        // GetCheckedFileSize removes them with Distinct.
                        cardPathList.AddRange(sub);
                    }
                }
            }
            // Iterates a copy so that entries can be removed. Each grid path is removed once per
            // match, which leaves only the extra files.
            foreach (string cardPath in cardPathList.ToList())
            {
                foreach (string gridPath in dgvBackup.GetPathList().ToList())
                {
                    if (cardPath == gridPath)
                    {
                        cardPathList.Remove(cardPath);
                    }
                }
            }
            return cardPathList;
        }

        /// <summary>
        /// トリップ単位でのファイルのリストを返す
        /// </summary>
        private List<string> GetCheckedItems()
        {
            List<string> sub = new List<string>(dgvBackup.GetPathList().ToList());
            foreach (string pl in dgvBackup.GetPathList().ToList())
            {
                string tripName = FileUtil.GetTripName(pl);
                foreach (TripData td in cardData.TripList)
                {
                    foreach (ChapterData cd in td.ChapterDataList)
                    {
                        string path = cd.PathMp4;
                        string tripName2 = FileUtil.GetTripName(path);
                        if (tripName == tripName2 && pl == path)
                        {
                            //トリップ毎の開始の位置情報ファイル
                            if (File.Exists(cd.PathMp4))
                            {
                                FileUtil.GetFileName(cd.PathMp4, out string parentPath, out string fileName1);
                                fileName1 = fileName1.Replace("_M", "_S");
                                DirectoryInfo di = new DirectoryInfo(parentPath);
                                string filePath = di.Parent.FullName;
                                fileName1 = FileUtil.GetFilePath(filePath, fileName1);
                                if (File.Exists(fileName1) && !sub.Contains(fileName1))
                                {
                                    sub.Add(fileName1);
                                }

                                FileUtil.GetFileName(cd.PathMp4, out parentPath, out string fileName2);
                                fileName2 = fileName2.Replace("_M", "_C");
                                fileName2 = FileUtil.GetFilePath(filePath, fileName2);
                                if (File.Exists(fileName2) && !sub.Contains(fileName2))
                                {
                                    sub.Add(fileName2);
                                }
                            }
                        }
                    }
                }
            }

            foreach (string cardPath in sub.ToList())
            {
                foreach (string gridPath in dgvBackup.GetPathList().ToList())
                {
                    if (cardPath == gridPath)
                    {
                        sub.Remove(cardPath);
                    }
                }
            }
            return sub;
        }

        /// <summary>
        /// 右端以外の位置情報ファイルを返す
        /// </summary>
        /// <param name="endChapter"></param>
        private List<string> GetRemainingItems(string endChapter)
        {
            // Like GetTrip, this starts with the grid paths only to block duplicates, and removes
            // them before returning.
            List<string> sub = new List<string>(dgvBackup.GetPathList().ToList());
            foreach (TripData td in cardData.TripList)
            {
                foreach (ChapterData cd in td.ChapterDataList)
                {
                    // Only the chapter whose MP4 equals the given path contributes, and only if
                    // that MP4 still exists on disk.
                    if (cd.PathMp4 == endChapter)
                    {
                        if (File.Exists(cd.PathMp4))
                        {
                            FileUtil.GetFileName(cd.PathMp4, out string parentPath, out string fileName1);
                            // Every "_M" in the file name is replaced, with "_S" here and "_C"
                            // below. Both derived files are looked for in the parent of the MP4's
                            // folder, not beside it.
                            fileName1 = fileName1.Replace("_M", "_S");
                            DirectoryInfo di = new DirectoryInfo(parentPath);
                            // DirectoryInfo.Parent gives the folder one level above the chapter's
                            // folder, and both sibling names are combined with it.
                            string filePath = di.Parent.FullName;
                            fileName1 = FileUtil.GetFilePath(filePath, fileName1);
                            if (File.Exists(fileName1) && !sub.Contains(fileName1))
                            {
                                sub.Add(fileName1);
                            }

                            FileUtil.GetFileName(cd.PathMp4, out parentPath, out string fileName2);
                            fileName2 = fileName2.Replace("_M", "_C");
                            fileName2 = FileUtil.GetFilePath(filePath, fileName2);
                            if (File.Exists(fileName2) && !sub.Contains(fileName2))
                            {
                                sub.Add(fileName2);
                            }
                        }
                    }
                }
            }
            // The copy allows removing the grid paths while looping, so the result holds just the
            // _S and _C files that exist.
            foreach (string cardPath in sub.ToList())
            {
                foreach (string gridPath in dgvBackup.GetPathList().ToList())
                {
                    if (cardPath == gridPath)
                    {
                        sub.Remove(cardPath);
                    }
                }
            }
            return sub;
        }
        #endregion メソッド
    }
}
