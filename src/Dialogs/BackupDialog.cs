/*
 * Lets the user pick chapters of a loaded card and copy their files, plus the card's info files,
 * into a named subfolder under PathBackup. The caller sets CardData, PathBackup and FolderName
 * before the dialog is shown. OnLoad then fills the grid, reads the info file sizes once and shows
 * the selected size against the free space; every check change recomputes that size. btnOk_Click
 * checks the name, the selection and the capacity, then gives a BwArgument to a TaskProgressDialog
 * whose worker runs DoWork on another thread. DoWork adds the info files, copies each file, and on
 * cancel or copy failure deletes only the files it created. For the selmelix model,
 * GetCheckedItems maps checked videos to related still and camera files, which join both the size
 * total and the copy list.
 */
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Properties;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using DataLibrary.Util;
using DataLibrary;
using DataLibrary.Setting.Types;
using System.Diagnostics;
using System.ComponentModel;
using System.Threading;
using System.Globalization;
using CommonConst = SportsDriveRecorder.Const.CommonConst;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// Modal dialog built on CustomDialog. pnlMain, which the designer code fills, and
    /// BtnPopupVisible both come from that base class.
    /// </summary>
    public class BackupDialog : CustomDialog
    {
        /// <summary>
        /// Culture handed to the worker thread in DoWork, so that resource strings built there use
        /// the dialog's language. It starts as en-US and is replaced near the end of OnLoad. If
        /// OnLoad throws before that point, it stays en-US.
        /// </summary>
        CultureInfo cultureInfo = new CultureInfo("en-US");

        /// <summary>
        /// InitializeComponent must run before the model check, because txtFolderName does not
        /// exist until it does.
        /// </summary>
        public BackupDialog()
        {
            InitializeComponent();
            // For the selmelix model the folder name box cannot be edited, so the FolderName set by
            // the caller is used as is.
            if (VersionInfo.dalvadexModel == DataLibrary.CommonConst.DALVADEXModel.selmelix)
            {
                this.txtFolderName.ReadOnly = true;
                this.txtFolderName.Enabled = false;
            }
        }

        /// <summary>
        /// Card whose trips, chapters and OpenSourcePath drive the grid, the info file lookups and
        /// the related file mapping. It has no getter and must be set before the dialog loads,
        /// because OnLoad dereferences it at once; a null value ends up in OnLoad's catch and shows
        /// a warning.
        /// </summary>
        private CardData cardData;
        public CardData CardData { set { cardData = value; } }

        /// <summary>
        /// Parent folder that receives the backup subfolder. UpdateFreeDriveSize also measures free
        /// space on it, and btnOk_Click combines it with the folder name to get the destination.
        /// </summary>
        private string pathBackup;
        public string PathBackup
        {
            get { return pathBackup; }
            set { pathBackup = value; }
        }

        /// <summary>
        /// Reads and writes the text box directly, so a value set before the dialog is shown
        /// becomes the suggested folder name.
        /// </summary>
        public string FolderName
        {
            get { return txtFolderName.Text; }
            set { txtFolderName.Text = value; }
        }

        /// <summary>
        /// Passed straight to the grid; the dialog itself keeps no copy.
        /// </summary>
        public ChapterData PlayChapter { set { dgvBackup.PlayChapter = value; } }

        /// <summary>
        /// Sizes in bytes of the info files, read once in OnLoad. Each stays 0 when its file is
        /// missing, because the field is only assigned inside a File.Exists check.
        /// </summary>
        private long vrecFileSize;
        private long prctFileSize;
        private long jintaiFileSize;
        private long advPrctFileSize;
        /// <summary>
        /// Free space on the PathBackup drive. UpdateFileSize compares against it to colour the
        /// size label, and btnOk_Click compares against it to refuse the backup.
        /// </summary>
        private long freeDriveSize;
        /// <summary>
        /// Total of the checked files plus the info and related files, kept by UpdateFileSize and
        /// checked again in btnOk_Click.
        /// </summary>
        private long backupFileSize;

        /// <summary>
        /// Every step runs inside one try block, so any failure, such as a null CardData, is logged
        /// and shown as a warning while the dialog stays open with whatever state was reached.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                base.OnLoad(e);

                // The grid is filled first, because UpdateFileSize below reads its checked chapter
                // count and file size.
                dgvBackup.SetData(this.cardData);
                // VREC取得
                string vrecPath = FileUtil.CombinePath(cardData.OpenSourcePath, CommonConst.FILE_NAME_VREC);
                // For the selmelix model the info files are looked up in a MOVEINFO subfolder of
                // the source path instead of at its top level.
                if (VersionInfo.dalvadexModel == DataLibrary.CommonConst.DALVADEXModel.selmelix)
                {
                    vrecPath = FileUtil.CombinePath(cardData.OpenSourcePath, FileUtil.CombinePath("MOVEINFO", CommonConst.FILE_NAME_VREC));
                }
                if (File.Exists(vrecPath))
                {
                    FileInfo fi = new FileInfo(vrecPath);
                    vrecFileSize = fi.Length;
                }
                // PRCT取得
                string prctPath = FileUtil.CombinePath(cardData.OpenSourcePath, CommonConst.FILE_NAME_PRCT);
                if (VersionInfo.dalvadexModel == DataLibrary.CommonConst.DALVADEXModel.selmelix)
                {
                    prctPath = FileUtil.CombinePath(cardData.OpenSourcePath, FileUtil.CombinePath("MOVEINFO", CommonConst.FILE_NAME_PRCT));
                }
                if (File.Exists(prctPath))
                {
                    FileInfo fi = new FileInfo(prctPath);
                    prctFileSize = fi.Length;
                }
                // jintai_rireki取得
                string jintaiPath = null;
                // The jintai file exists only for the selmelix model. For other models the path
                // stays null, File.Exists(null) returns false, and jintaiFileSize keeps 0.
                if (VersionInfo.dalvadexModel == DataLibrary.CommonConst.DALVADEXModel.selmelix)
                {
                    jintaiPath = FileUtil.CombinePath(cardData.OpenSourcePath, FileUtil.CombinePath("MOVEINFO", CommonConst.FILE_NAME_JIN_TAI));
                }
                if (File.Exists(jintaiPath))
                {
                    FileInfo fi = new FileInfo(jintaiPath);
                    jintaiFileSize = fi.Length;
                }
                // 先端PRCT取得
                string advPrctPath = FileUtil.CombinePath(cardData.OpenSourcePath, CommonConst.FILE_NAME_ADVP);
                // The ADVP file is looked up at the top of the source path for every model; there
                // is no MOVEINFO variant.
                if (File.Exists(advPrctPath))
                {
                    FileInfo fi = new FileInfo(advPrctPath);
                    advPrctFileSize = fi.Length;
                }
                // The braces around the assignment form a plain block with no condition, so b is
                // true whenever this line runs and the grid's event column is shown.
                bool b = false;
                {
                    b = true;
                }
                dgvBackup.EventVisible = b;
                // Free space has to be read before UpdateFileSize runs, because UpdateFileSize
                // compares the total against freeDriveSize to choose the label colour.
                UpdateFreeDriveSize();
                UpdateFileSize();
                // The warning label is shown only for the selmelix model.
                if (VersionInfo.dalvadexModel == DataLibrary.CommonConst.DALVADEXModel.selmelix)
                {
                    lblWarningText.Visible = true;
                }
                else
                {
                    lblWarningText.Visible = false;
                }
                this.cultureInfo = Thread.CurrentThread.CurrentUICulture;
            }
            catch (Exception ex)
            {
                // Failures are logged with the method name, and the user sees the raw exception
                // message.
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Checks run in a fixed order and each failure returns early after focusing the control to
        /// correct: an empty name, an invalid name, a name over 20 characters, no checked chapter,
        /// too little space, and then an overwrite prompt. Only after all of them pass does the
        /// copy start.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                #region チェック
                // バックアップ先のファイル名の入力チェック
                if (string.IsNullOrEmpty(txtFolderName.Text))
                {
                    MessageBox.Show(this, Resources.MessageBoxNeedFileName, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    this.txtFolderName.Focus();
                    return;
                }
                // バックアップ先のファイル名のチェック
                if (!FileUtil.CheckInvalidFileName(txtFolderName.Text) || this.txtFolderName.Text.StartsWith("."))
                {
                    MessageBox.Show(this, Resources.MessageBoxValidFileName, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    this.txtFolderName.Focus();
                    return;
                }
                // The limit allows exactly 20 characters; a 21-character name is refused.
                if (this.txtFolderName.Text.Length > 20)
                {
                    MessageBox.Show(this, Resources.MessageBoxLessThan20, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    this.txtFolderName.Focus();
                    return;
                }
                // バックアップファイルが0個
                if (dgvBackup.GetCheckChapterCount() == 0)
                {
                    MessageBox.Show(this, Resources.MessageBoxNotSelectChapter, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    this.dgvBackup.Focus();
                    return;
                }
                // バックアップファイルのサイズオーバー
                if (this.backupFileSize >= this.freeDriveSize)
                {
                    MessageBox.Show(this, Resources.MessageBoxOverBackupCapacity, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    this.dgvBackup.Focus();
                    return;
                }
                // 既にバックアップフォルダが存在する場合、上書きするか確認する
                string backupFolderPath = FileUtil.CombinePath(PathBackup, this.txtFolderName.Text);
                // An existing folder is not an error. The user is asked to confirm, Cancel is the
                // default button, and any answer other than OK returns to the name box.
                if (Directory.Exists(backupFolderPath))
                {
                    if (MessageBox.Show(this, Resources.MessageBoxSaveFolderOverWrite,
                        Resources.MessageBoxConfirmation, MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                    {
                        this.txtFolderName.Focus();
                        return;
                    }
                }
                #endregion
                // バックアップ
                BwArgument bwArgument = new BwArgument();
                // The destination is the full folder path, so DoWork can map each source path into
                // it by replacing the source root.
                bwArgument.DestDirPath = backupFolderPath;
                bwArgument.FilePathList = dgvBackup.GetPathList();
                // The related still and camera paths are added only here, after the capacity check
                // has already counted them through UpdateFileSize.
                if (VersionInfo.dalvadexModel == DataLibrary.CommonConst.DALVADEXModel.selmelix)
                {
                    // For the selmelix model, the still and camera files matched to the checked
                    // chapters are copied together with the videos. GetCheckedItems has already
                    // removed paths that are in the MP4 list.
                    bwArgument.FilePathList.AddRange(GetCheckedItems());
                }
                // DoWork is attached before ShowDialog, and ShowDialog blocks until the worker
                // ends. The BwArgument reaches DoWork as e.Argument, and DoWork casts it back.
                TaskProgressDialog tpd = new TaskProgressDialog(Resources.DialogBackupTitle, bwArgument);
                tpd.DoWork += DoWork;
                tpd.Comment = "";
                DialogResult dr = tpd.ShowDialog(this);
                // Cancel with a null Result is reported as a user cancel, because DoWork leaves
                // Result null on every path except full success. Abort shows the error message the
                // worker raised. OK reports success and closes this dialog. Any other result shows
                // nothing and keeps the dialog open.
                if (dr == DialogResult.Cancel && tpd.Result == null)
                {
                    MessageBox.Show(this, Resources.MessageBoxBackupCancel, Resources.MessageBoxInformation,
                        MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
                else if (dr == DialogResult.Abort)
                {
                    MessageBox.Show(this, tpd.Error.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                else if (dr == DialogResult.OK)
                {
                    MessageBox.Show(this, Resources.MessageBoxBackupComplete, Resources.MessageBoxInformation,
                        MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                // Runs after success, cancel or failure, so the free space shown and used by the
                // next capacity check reflects whatever was copied.
                this.UpdateFreeDriveSize();
            }
        }
        /// <summary>
        /// Work order passed from btnOk_Click to DoWork. FilePathList is a list reference, so
        /// DoWork's additions land in the same list object.
        /// </summary>
        private struct BwArgument
        {
            public List<string> FilePathList;
            public string DestDirPath;
        }


        /// <summary>
        /// Runs on the background worker thread. It extends the file list with the info files,
        /// records which destination files are new, copies each file while reporting progress, and
        /// on cancel or failure removes the new files. Result is set to OK only when every file was
        /// copied and no cancel was requested.
        /// </summary>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            List<string> createDestDirs = new List<string>();
            // BackgroundWorker threads do not inherit the UI culture, so it is set here from the
            // value captured in OnLoad. The Resources strings reported below then use that
            // language.
            Thread.CurrentThread.CurrentUICulture = cultureInfo;    // ReportProgress先へ言語作用のため

            BackgroundWorker worker = (BackgroundWorker)sender;
            double value = 0.0;
            // Result starts as null and stays null on cancel or failure, which is how btnOk_Click
            // tells a user cancel apart from success.
            e.Result = null;
            worker.ReportProgress(0, Resources.ReportProgressFileBackup);
            BwArgument args = (BwArgument)e.Argument;
            // This is the same list as args.FilePathList, not a copy, so the info files added
            // below are also copied by the loop further down.
            List<string> srvFilePathList = args.FilePathList;
            // This is the progress denominator, and each info file found adds one. For example, 8
            // chapter files plus VREC and PRCT give 10, so each copied file advances the bar by 10
            // percent.
            double maxValue = args.FilePathList.Count;
            // VREC、PRCT、jintai_rireki、advpを取得
            string topPath;
            string nameUpper;
            // Splits OpenSourcePath into topPath and a name part. topPath is also the root that
            // gets replaced when destination paths are built, so it is used even when the
            // condition below is false.
            FileUtil.GetFileName(this.cardData.OpenSourcePath, out topPath, out nameUpper);
            // The info files are added only when the name part is empty or, after upper-casing,
            // equals the VREC, PRCT or ADVP name. Any other name part skips all four.
            if (string.IsNullOrEmpty(nameUpper) || nameUpper.ToUpper() == CommonConst.FILE_NAME_VREC || nameUpper.ToUpper() == CommonConst.FILE_NAME_PRCT || nameUpper.ToUpper() == CommonConst.FILE_NAME_ADVP)
            {
                // VREC
                string vrecPath = FileUtil.CombinePath(topPath, CommonConst.FILE_NAME_VREC);
                // The same MOVEINFO rule as OnLoad applies here, but relative to topPath rather
                // than to OpenSourcePath.
                if (VersionInfo.dalvadexModel == DataLibrary.CommonConst.DALVADEXModel.selmelix)
                {
                    vrecPath = FileUtil.CombinePath(topPath, FileUtil.CombinePath("MOVEINFO", CommonConst.FILE_NAME_VREC));
                }
                if (File.Exists(vrecPath))
                {
                    srvFilePathList.Add(vrecPath);
                    maxValue++;
                }
                // PRCT
                string prctPath = FileUtil.CombinePath(topPath, CommonConst.FILE_NAME_PRCT);
                if (VersionInfo.dalvadexModel == DataLibrary.CommonConst.DALVADEXModel.selmelix)
                {
                    prctPath = FileUtil.CombinePath(topPath, FileUtil.CombinePath("MOVEINFO", CommonConst.FILE_NAME_PRCT));
                }
                if (File.Exists(prctPath))
                {
                    srvFilePathList.Add(prctPath);
                    maxValue++;
                }
                // jintai_rireki
                string jintaiPath = null;
                // As in OnLoad, a null jintai path for non-selmelix models makes File.Exists
                // false, so nothing is added.
                if (VersionInfo.dalvadexModel == DataLibrary.CommonConst.DALVADEXModel.selmelix)
                {
                    jintaiPath = FileUtil.CombinePath(topPath, FileUtil.CombinePath("MOVEINFO", CommonConst.FILE_NAME_JIN_TAI));
                }
                if (File.Exists(jintaiPath))
                {
                    srvFilePathList.Add(jintaiPath);
                    maxValue++;
                }
                // advp
                string advPrctPath = FileUtil.CombinePath(topPath, CommonConst.FILE_NAME_ADVP);
                if (File.Exists(advPrctPath))
                {
                    srvFilePathList.Add(advPrctPath);
                    maxValue++;
                }
            }
            // 新たに作成されるバックアップ先のファイルを記録する
            foreach (string srcFilePath in srvFilePathList)
            {
                // The destination is built by plain string replacement of the source root. For
                // example, with topPath "E:\CARD" and destination "D:\Backup\Run1", the path
                // "E:\CARD\MOVIE\A.MP4" becomes "D:\Backup\Run1\MOVIE\A.MP4". String.Replace is
                // ordinal and replaces every occurrence.
                string destFilePath = srcFilePath.Replace(topPath, args.DestDirPath);
                if (!File.Exists(destFilePath))
                {
                    createDestDirs.Add(destFilePath);
                }
            }
            try
            {
                foreach (string srcFilePath in srvFilePathList)
                {
                    // Cancellation is checked before each file. Returning here still runs the
                    // finally block, which sees e.Cancel and deletes the files copied so far.
                    if (worker.CancellationPending == true)
                    {
                        e.Cancel = true;
                        return;
                    }
                    string destFilePath = srcFilePath.Replace(topPath, args.DestDirPath);
                    string destDirPath = Path.GetDirectoryName(destFilePath);
                    // フォルダがなければ作成する
                    if (!Directory.Exists(destDirPath))
                    {
                        // Subfolders under the destination are created on demand, so the source's
                        // folder layout is reproduced.
                        Directory.CreateDirectory(destDirPath);
                    }
                    IOUtil.CopyFile(srcFilePath, destFilePath);
                    // The counter is incremented before the division. With maxValue 4, the reports
                    // are 25, 50, 75 and 100; the cast truncates, so with 3 files the first report
                    // is 33.
                    worker.ReportProgress((int)(++value / maxValue * 100), Resources.ReportProgressFileBackup);
                }
            }
            catch
            {
                // Any copy failure marks the run as cancelled so the finally block cleans up, then
                // replaces the original exception with one carrying the ErrorFileCopy text. That
                // exception leaves DoWork and becomes the worker's error.
                e.Cancel = true;
                throw new Exception(Resources.ErrorFileCopy);
            }
            finally
            {
                // The worker thread pauses 400 ms before the final cancellation check and cleanup.
                System.Threading.Thread.Sleep(400);
                try
                {
                    // A cancel requested after the last file was copied still counts, so even a
                    // finished copy is rolled back and Result stays null.
                    if (worker.CancellationPending == true)
                    {
                        e.Cancel = true;
                    }
                    // エラー時
                    if (e.Cancel == true)
                    {
                        // Cleanup is wrapped in an empty catch, so a failure while deleting never
                        // replaces the copy error or the cancel outcome.
                        DeleteFiles(createDestDirs, args.DestDirPath);
                    }
                }
                catch
                {
                }
            }

            // After a cancel, Result remains null, which btnOk_Click reports as a cancelled
            // backup.
            if (e.Cancel)
            {
                return;
            }
            e.Result = DialogResult.OK;
        }

        /// <summary>
        /// ファイル削除とフォルダに何もなければ削除
        /// </summary>
        /// <param name="filePathList"></param>
        /// <param name="topPath"></param>
        private void DeleteFiles(List<string> filePathList, string topPath)
        {
            // A null list means there is nothing to undo, and the destination folder is left
            // alone.
            if (filePathList == null)
                return;
            foreach (string path in filePathList)
            {
                IOUtil.DeleteFile(path);
            }
            // The destination root is removed recursively only when no file remains anywhere under
            // it, so empty subfolders created during the copy go with it. If the folder holds
            // files from an earlier backup, it stays. If the root was never created, GetFiles
            // throws, and DoWork's empty catch absorbs that.
            if (!string.IsNullOrEmpty(topPath) && Directory.GetFiles(topPath, "*", System.IO.SearchOption.AllDirectories).Length == 0)
            {
                Directory.Delete(topPath, true);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it; no backup has started at this point.
            this.DialogResult = DialogResult.Cancel;
        }
        
        private void btnCheckOn_Click(object sender, EventArgs e)
        {
            try
            {
                // The handler is detached so that CheckedChanged events raised while all rows
                // change do not each recompute the size. It is then called once directly and
                // attached again.
                dgvBackup.CheckedChanged -= new EventHandler(dgvBackup_CheckedChanged);
                dgvBackup.CheckOnAll();
                dgvBackup_CheckedChanged(sender, e);
                dgvBackup.CheckedChanged += new EventHandler(dgvBackup_CheckedChanged);
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        private void btnCheckOff_Click(object sender, EventArgs e)
        {
            try
            {
                // Same detach, call once and reattach pattern as btnCheckOn_Click, for clearing
                // every check.
                dgvBackup.CheckedChanged -= new EventHandler(dgvBackup_CheckedChanged);
                dgvBackup.CheckOffAll();
                this.dgvBackup_CheckedChanged(sender, e);
                dgvBackup.CheckedChanged += new EventHandler(dgvBackup_CheckedChanged);
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Raised by the grid when a check changes; it keeps the size label and backupFileSize in
        /// step with the selection.
        /// </summary>
        private void dgvBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateFileSize();
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                loggers.Debug(ex);
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        #region private methods

        /// <summary>
        /// バックアップ先フォルダの空き容量の更新＆表示
        /// </summary>
        private void UpdateFreeDriveSize()
        {
            // The result feeds both the label and the capacity check in btnOk_Click. Any negative
            // value displays as an empty string through GetCapacityString.
            freeDriveSize = IOUtil.GetFreeDriveSpace(pathBackup);
            lblFreeDriveSize.Text = GetCapacityString(freeDriveSize);

        }

        /// <summary>
        /// チェック時のファイルサイズ更新＆表示
        /// </summary>
        private void UpdateFileSize()
        {
            // The info file sizes are added only when at least one chapter is checked, so an empty
            // selection shows zero bytes from the grid plus any selmelix related files.
            long n = dgvBackup.GetFileSize();
            if (dgvBackup.GetCheckChapterCount() > 0)
            {
                n += vrecFileSize + prctFileSize + advPrctFileSize + jintaiFileSize;
            }
            // For the selmelix model, the related still and camera files are added to the total.
            // That calls GetCheckedItems, which scans every chapter on each check change.
            backupFileSize = n;
            if (VersionInfo.dalvadexModel == DataLibrary.CommonConst.DALVADEXModel.selmelix)
            {
                backupFileSize += GetCheckedFileSize();
            }
            // Uses the same condition under which btnOk_Click refuses the backup, so a red total
            // means OK will be rejected. Otherwise the label takes the colour of its title label.
            if (backupFileSize >= freeDriveSize)
                lblFileSize.ForeColor = Color.Red;
            else
                lblFileSize.ForeColor = lblFileSizeTitle.ForeColor;
            lblFileSize.Text = GetCapacityString(backupFileSize);
        }

        /// <summary>
        /// バイトから変換
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        private string GetCapacityString(long n)
        {
            // Bytes are divided by 1024*1024 and floored to two decimals, and the format then
            // rounds to one decimal and uses the current culture's separators. For example,
            // 1,635,779 bytes gives 1.56, which shows as "1.6 MB"; 0 shows as "0.0 MB"; negative
            // values give an empty string.
            if (n > -1)
                return string.Format("{0} MB", (Math.Floor((double)n / (1024 * 1024) * 100) / 100).ToString("#,##0.0"));
            else
                return "";
        }
        #endregion
        #region selmelix
        /// <summary>
        /// ヒロセのバックアップ容量を計算する
        /// </summary>
        /// <returns></returns>
        private long GetCheckedFileSize()
        {
            // Only related still and camera paths are summed here, because GetCheckedItems has
            // already removed the video paths that the grid counts itself.
            List<string> filePathList = new List<string>(GetCheckedItems());
            long backupSize = 0;
            foreach (string item in filePathList)
            {
                long src = 0;
                // A path that no longer exists adds 0 instead of throwing.
                if (File.Exists(item))
                {
                    FileInfo fiSrc = new FileInfo(item);
                    src = fiSrc.Length;
                }
                backupSize += src;
            }
            return backupSize;
        }

        /// <summary>
        /// Starts from the grid's MP4 list and, for each checked chapter, adds related still files
        /// (the "_M" in the name becomes "_S") and camera files (it becomes "_C"). It finally
        /// removes the MP4 paths, so only related files are returned. Duplicates are skipped by the
        /// Contains checks.
        /// </summary>
        private List<string> GetCheckedItems()
        {
            List<string> retList = new List<string>(dgvBackup.GetMP4List().ToList());
            for (int i = 0; i < cardData.TripList.Count; i++)
            {
                for (int j = 0; j < cardData.TripList[i].ChapterDataList.Count; j++)
                {
                    int cnt = cardData.TripList[i].ChapterDataList.Count;
                    string pathMp4 = cardData.TripList[i].ChapterDataList[j].PathMp4;
                    foreach (string ci in dgvBackup.GetMP4List().ToList())
                    {
                        // 画像に関連する映像
                        string relatedFileSort = null;
                        int relatedNumberSort = -1;
                        int relatedIndex1 = 0;
                        string relatedFileSort2 = null;
                        int relatedNumberSort2 = -1;
                        int relatedIndex2 = 0;
                        // Only chapters whose video is in the grid's MP4 list are expanded. Every
                        // other chapter and list entry pair does nothing.
                        if (ci == pathMp4)
                        {
                            relatedFileSort = cardData.TripList[i].ChapterDataList[j].RelatedFileName1;
                            if (!string.IsNullOrEmpty(relatedFileSort))
                            {
                                // The last four characters of RelatedFileName1 are parsed as a
                                // number. For example, a name ending in "0011" gives 11. If those
                                // characters are not digits, int.Parse throws, and the calling
                                // event handler catches that.
                                relatedFileSort = relatedFileSort.Substring(relatedFileSort.Length - 4, 4);
                                relatedIndex1 = int.Parse(relatedFileSort);
                                relatedNumberSort = cardData.TripList[i].ChapterDataList[j].RelatedFile1;
                            }
                            // RelatedFile1 gives how many chapters follow the first related one: 0
                            // means one chapter, 1 means two, 2 means three. The first chapter is
                            // this chapter, the previous one or the next one, depending on whether
                            // GetOiban of this video equals the parsed number, is one more, or is
                            // one less. A missing name leaves the count at -1, and nothing is
                            // added.
                            if (relatedNumberSort == 0)
                            {
                                if (FileUtil.GetOiban(pathMp4) == relatedIndex1)
                                {
                                    if (j >= 0 && j < cnt)
                                    {
                                        relatedFileSort = cardData.TripList[i].ChapterDataList[j].PathMp4;
                                    }
                                }
                                else if (FileUtil.GetOiban(pathMp4) - 1 == relatedIndex1)
                                {
                                    if ((j - 1) >= 0 && (j - 1) < cnt)
                                    {
                                        relatedFileSort = cardData.TripList[i].ChapterDataList[j - 1].PathMp4;
                                    }
                                }
                                else if (FileUtil.GetOiban(pathMp4) + 1 == relatedIndex1)
                                {
                                    if ((j + 1) >= 0 && (j + 1) < cnt)
                                    {
                                        relatedFileSort = cardData.TripList[i].ChapterDataList[j + 1].PathMp4;
                                    }
                                }
                                // The related chapter's video path is turned into a sibling path:
                                // the name's "_M" becomes "_S", and FileUtil.GetFilePath combines
                                // it with the parent of the video's folder. The result is added
                                // only if that file exists.
                                if (File.Exists(relatedFileSort))
                                {
                                    string front;
                                    FileUtil.GetFileName(relatedFileSort, out front, out relatedFileSort);
                                    relatedFileSort = relatedFileSort.Replace("_M", "_S");
                                    DirectoryInfo di = new DirectoryInfo(front);
                                    relatedFileSort = FileUtil.GetFilePath(di.Parent.FullName, relatedFileSort);
                                }
                                if (File.Exists(relatedFileSort) && retList.Contains(relatedFileSort) == false)
                                {
                                    retList.Add(relatedFileSort);
                                }
                            }
                            else if (relatedNumberSort == 1)
                            {
                                // The second path defaults to this chapter's own video, so when
                                // the neighbouring index falls outside the list it maps to this
                                // chapter's still. The Contains check then stops that still from
                                // being added twice.
                                string relatedFileSort2_Sub = cardData.TripList[i].ChapterDataList[j].PathMp4;
                                if (FileUtil.GetOiban(pathMp4) == relatedIndex1)
                                {
                                    if (j >= 0 && j < cnt)
                                    {
                                        relatedFileSort = cardData.TripList[i].ChapterDataList[j].PathMp4;
                                    }
                                    if ((j + 1) >= 0 && (j + 1) < cnt)
                                    {
                                        relatedFileSort2_Sub = cardData.TripList[i].ChapterDataList[j + 1].PathMp4;
                                    }
                                }
                                else if (FileUtil.GetOiban(pathMp4) - 1 == relatedIndex1)
                                {
                                    if ((j - 1) >= 0 && (j - 1) < cnt)
                                    {
                                        relatedFileSort = cardData.TripList[i].ChapterDataList[j - 1].PathMp4;
                                    }
                                    if (j >= 0 && j < cnt)
                                    {
                                        relatedFileSort2_Sub = cardData.TripList[i].ChapterDataList[j].PathMp4;
                                    }
                                }
                                else if (FileUtil.GetOiban(pathMp4) + 1 == relatedIndex1)
                                {
                                    if ((j + 1) >= 0 && (j + 1) < cnt)
                                    {
                                        relatedFileSort = cardData.TripList[i].ChapterDataList[j + 1].PathMp4;
                                    }
                                    if ((j + 2) >= 0 && (j + 2) < cnt)
                                    {
                                        relatedFileSort2_Sub = cardData.TripList[i].ChapterDataList[j + 2].PathMp4;
                                    }
                                }
                                if (File.Exists(relatedFileSort))
                                {
                                    string front;
                                    FileUtil.GetFileName(relatedFileSort, out front, out relatedFileSort);
                                    relatedFileSort = relatedFileSort.Replace("_M", "_S");
                                    DirectoryInfo di = new DirectoryInfo(front);
                                    relatedFileSort = FileUtil.GetFilePath(di.Parent.FullName, relatedFileSort);
                                }
                                if (File.Exists(relatedFileSort2_Sub))
                                {
                                    string front2;
                                    FileUtil.GetFileName(relatedFileSort2_Sub, out front2, out relatedFileSort2_Sub);
                                    relatedFileSort2_Sub = relatedFileSort2_Sub.Replace("_M", "_S");
                                    DirectoryInfo di2 = new DirectoryInfo(front2);
                                    relatedFileSort2_Sub = FileUtil.GetFilePath(di2.Parent.FullName, relatedFileSort2_Sub);
                                }
                                if (File.Exists(relatedFileSort) && retList.Contains(relatedFileSort) == false)
                                {
                                    retList.Add(relatedFileSort);
                                }
                                if (File.Exists(relatedFileSort2_Sub) && retList.Contains(relatedFileSort2_Sub) == false)
                                {
                                    retList.Add(relatedFileSort2_Sub);
                                }
                            }
                            else if (relatedNumberSort == 2)
                            {
                                // With a count of 2, three consecutive chapters starting at the
                                // matched one are mapped. Entries beyond the end of the trip keep
                                // this chapter's own path, as in the count-of-1 case.
                                string relatedFileSort2_Sub = cardData.TripList[i].ChapterDataList[j].PathMp4;
                                string relatedFileSort3_Sub = cardData.TripList[i].ChapterDataList[j].PathMp4;
                                if (FileUtil.GetOiban(pathMp4) == relatedIndex1)
                                {
                                    if (j >= 0 && j < cnt)
                                    {
                                        relatedFileSort = cardData.TripList[i].ChapterDataList[j].PathMp4;
                                    }
                                    if ((j + 1) >= 0 && (j + 1) < cnt)
                                    {
                                        relatedFileSort2_Sub = cardData.TripList[i].ChapterDataList[j + 1].PathMp4;
                                    }
                                    if ((j + 2) >= 0 && (j + 2) < cnt)
                                    {
                                        relatedFileSort3_Sub = cardData.TripList[i].ChapterDataList[j + 2].PathMp4;
                                    }
                                }
                                else if (FileUtil.GetOiban(pathMp4) - 1 == relatedIndex1)
                                {
                                    if ((j - 1) >= 0 && (j - 1) < cnt)
                                    {
                                        relatedFileSort = cardData.TripList[i].ChapterDataList[j - 1].PathMp4;
                                    }
                                    if (j >= 0 && j < cnt)
                                    {
                                        relatedFileSort2_Sub = cardData.TripList[i].ChapterDataList[j].PathMp4;
                                    }
                                    if ((j + 1) >= 0 && (j + 1) < cnt)
                                    {
                                        relatedFileSort3_Sub = cardData.TripList[i].ChapterDataList[j + 1].PathMp4;
                                    }
                                }
                                else if (FileUtil.GetOiban(pathMp4) + 1 == relatedIndex1)
                                {
                                    if ((j + 1) >= 0 && (j + 1) < cnt)
                                    {
                                        relatedFileSort = cardData.TripList[i].ChapterDataList[j + 1].PathMp4;
                                    }
                                    if ((j + 2) >= 0 && (j + 2) < cnt)
                                    {
                                        relatedFileSort2_Sub = cardData.TripList[i].ChapterDataList[j + 2].PathMp4;
                                    }
                                    if ((j + 3) >= 0 && (j + 3) < cnt)
                                    {
                                        relatedFileSort3_Sub = cardData.TripList[i].ChapterDataList[j + 3].PathMp4;
                                    }
                                }
                                if (File.Exists(relatedFileSort))
                                {
                                    string front;
                                    FileUtil.GetFileName(relatedFileSort, out front, out relatedFileSort);
                                    relatedFileSort = relatedFileSort.Replace("_M", "_S");
                                    DirectoryInfo di = new DirectoryInfo(front);
                                    relatedFileSort = FileUtil.GetFilePath(di.Parent.FullName, relatedFileSort);
                                }
                                if (File.Exists(relatedFileSort2_Sub))
                                {
                                    string front2;
                                    FileUtil.GetFileName(relatedFileSort2_Sub, out front2, out relatedFileSort2_Sub);
                                    relatedFileSort2_Sub = relatedFileSort2_Sub.Replace("_M", "_S");
                                    DirectoryInfo di2 = new DirectoryInfo(front2);
                                    relatedFileSort2_Sub = FileUtil.GetFilePath(di2.Parent.FullName, relatedFileSort2_Sub);
                                }
                                if (File.Exists(relatedFileSort3_Sub))
                                {
                                    string front3;
                                    FileUtil.GetFileName(relatedFileSort3_Sub, out front3, out relatedFileSort3_Sub);
                                    relatedFileSort3_Sub = relatedFileSort3_Sub.Replace("_M", "_S");
                                    DirectoryInfo di3 = new DirectoryInfo(front3);
                                    relatedFileSort3_Sub = FileUtil.GetFilePath(di3.Parent.FullName, relatedFileSort3_Sub);
                                }
                                if (File.Exists(relatedFileSort) && retList.Contains(relatedFileSort) == false)
                                {
                                    retList.Add(relatedFileSort);
                                }
                                if (File.Exists(relatedFileSort2_Sub) && retList.Contains(relatedFileSort2_Sub) == false)
                                {
                                    retList.Add(relatedFileSort2_Sub);
                                }
                                if (File.Exists(relatedFileSort3_Sub) && retList.Contains(relatedFileSort3_Sub) == false)
                                {
                                    retList.Add(relatedFileSort3_Sub);
                                }
                            }
                            // The second relation uses RelatedFileName2 and RelatedFile2 with the
                            // same index and count rules, but maps to camera files by replacing
                            // "_M" with "_C".
                            relatedFileSort2 = cardData.TripList[i].ChapterDataList[j].RelatedFileName2;
                            if (!string.IsNullOrEmpty(relatedFileSort2))
                            {
                                relatedFileSort2 = relatedFileSort2.Substring(relatedFileSort2.Length - 4, 4);
                                relatedIndex2 = int.Parse(relatedFileSort2);
                                relatedNumberSort2 = cardData.TripList[i].ChapterDataList[j].RelatedFile2;
                            }
                            if (relatedNumberSort2 == 0)
                            {
                                if (FileUtil.GetOiban(pathMp4) == relatedIndex2)
                                {
                                    if (j >= 0 && j < cnt)
                                    {
                                        relatedFileSort2 = cardData.TripList[i].ChapterDataList[j].PathMp4;
                                    }
                                }
                                else if (FileUtil.GetOiban(pathMp4) - 1 == relatedIndex2)
                                {
                                    if ((j - 1) >= 0 && (j - 1) < cnt)
                                    {
                                        relatedFileSort2 = cardData.TripList[i].ChapterDataList[j - 1].PathMp4;
                                    }
                                }
                                else if (FileUtil.GetOiban(pathMp4) + 1 == relatedIndex2)
                                {
                                    if ((j + 1) >= 0 && (j + 1) < cnt)
                                    {
                                        relatedFileSort2 = cardData.TripList[i].ChapterDataList[j + 1].PathMp4;
                                    }
                                }
                                if (File.Exists(relatedFileSort2))
                                {
                                    string front;
                                    FileUtil.GetFileName(relatedFileSort2, out front, out relatedFileSort2);
                                    // Same sibling path construction as for stills, only with the
                                    // "_C" name.
                                    relatedFileSort2 = relatedFileSort2.Replace("_M", "_C");
                                    DirectoryInfo di = new DirectoryInfo(front);
                                    relatedFileSort2 = FileUtil.GetFilePath(di.Parent.FullName, relatedFileSort2);
                                }
                                if (File.Exists(relatedFileSort2) && retList.Contains(relatedFileSort2) == false)
                                {
                                    retList.Add(relatedFileSort2);
                                }
                            }
                            else if (relatedNumberSort2 == 1)
                            {
                                // The default of this chapter's own video again covers a neighbour
                                // outside the list, and Contains prevents a duplicate camera path.
                                string relatedFileSort4_Sub = cardData.TripList[i].ChapterDataList[j].PathMp4;
                                if (FileUtil.GetOiban(pathMp4) == relatedIndex2)
                                {
                                    if (j >= 0 && j < cnt)
                                    {
                                        relatedFileSort2 = cardData.TripList[i].ChapterDataList[j].PathMp4;
                                    }
                                    if ((j + 1) >= 0 && (j + 1) < cnt)
                                    {
                                        relatedFileSort4_Sub = cardData.TripList[i].ChapterDataList[j + 1].PathMp4;
                                    }
                                }
                                else if (FileUtil.GetOiban(pathMp4) - 1 == relatedIndex2)
                                {
                                    if ((j - 1) >= 0 && (j - 1) < cnt)
                                    {
                                        relatedFileSort2 = cardData.TripList[i].ChapterDataList[j - 1].PathMp4;
                                    }
                                    if (j >= 0 && j < cnt)
                                    {
                                        relatedFileSort4_Sub = cardData.TripList[i].ChapterDataList[j].PathMp4;
                                    }
                                }
                                else if (FileUtil.GetOiban(pathMp4) + 1 == relatedIndex2)
                                {
                                    if ((j + 1) >= 0 && (j + 1) < cnt)
                                    {
                                        relatedFileSort2 = cardData.TripList[i].ChapterDataList[j + 1].PathMp4;
                                    }
                                    if ((j + 2) >= 0 && (j + 2) < cnt)
                                    {
                                        relatedFileSort4_Sub = cardData.TripList[i].ChapterDataList[j + 2].PathMp4;
                                    }
                                }
                                if (File.Exists(relatedFileSort2))
                                {
                                    string front;
                                    FileUtil.GetFileName(relatedFileSort2, out front, out relatedFileSort2);
                                    relatedFileSort2 = relatedFileSort2.Replace("_M", "_C");
                                    DirectoryInfo di = new DirectoryInfo(front);
                                    relatedFileSort2 = FileUtil.GetFilePath(di.Parent.FullName, relatedFileSort2);
                                }
                                if (File.Exists(relatedFileSort4_Sub))
                                {
                                    string front4;
                                    FileUtil.GetFileName(relatedFileSort4_Sub, out front4, out relatedFileSort4_Sub);
                                    relatedFileSort4_Sub = relatedFileSort4_Sub.Replace("_M", "_C");
                                    DirectoryInfo di4 = new DirectoryInfo(front4);
                                    relatedFileSort4_Sub = FileUtil.GetFilePath(di4.Parent.FullName, relatedFileSort4_Sub);
                                }
                                if (File.Exists(relatedFileSort2) && retList.Contains(relatedFileSort2) == false)
                                {
                                    retList.Add(relatedFileSort2);
                                }
                                if (File.Exists(relatedFileSort4_Sub) && retList.Contains(relatedFileSort4_Sub) == false)
                                {
                                    retList.Add(relatedFileSort4_Sub);
                                }
                            }
                            else if (relatedNumberSort2 == 2)
                            {
                                // Three consecutive chapters are mapped to camera files. Paths
                                // whose renamed file does not exist are dropped by the File.Exists
                                // checks below.
                                string relatedFileSort5_Sub = cardData.TripList[i].ChapterDataList[j].PathMp4;
                                string relatedFileSort6_Sub = cardData.TripList[i].ChapterDataList[j].PathMp4;
                                if (FileUtil.GetOiban(pathMp4) == relatedIndex2)
                                {
                                    if (j >= 0 && j < cnt)
                                    {
                                        relatedFileSort2 = cardData.TripList[i].ChapterDataList[j].PathMp4;
                                    }
                                    if ((j + 1) >= 0 && (j + 1) < cnt)
                                    {
                                        relatedFileSort5_Sub = cardData.TripList[i].ChapterDataList[j + 1].PathMp4;
                                    }
                                    if ((j + 2) >= 0 && (j + 2) < cnt)
                                    {
                                        relatedFileSort6_Sub = cardData.TripList[i].ChapterDataList[j + 2].PathMp4;
                                    }
                                }
                                else if (FileUtil.GetOiban(pathMp4) - 1 == relatedIndex2)
                                {
                                    if ((j - 1) >= 0 && (j - 1) < cnt)
                                    {
                                        relatedFileSort2 = cardData.TripList[i].ChapterDataList[j - 1].PathMp4;
                                    }
                                    if (j >= 0 && j < cnt)
                                    {
                                        relatedFileSort5_Sub = cardData.TripList[i].ChapterDataList[j].PathMp4;
                                    }
                                    if ((j + 1) >= 0 && (j + 1) < cnt)
                                    {
                                        relatedFileSort6_Sub = cardData.TripList[i].ChapterDataList[j + 1].PathMp4;
                                    }
                                }
                                else if (FileUtil.GetOiban(pathMp4) + 1 == relatedIndex2)
                                {
                                    if ((j + 1) >= 0 && (j + 1) < cnt)
                                    {
                                        relatedFileSort2 = cardData.TripList[i].ChapterDataList[j + 1].PathMp4;
                                    }
                                    if ((j + 2) >= 0 && (j + 2) < cnt)
                                    {
                                        relatedFileSort5_Sub = cardData.TripList[i].ChapterDataList[j + 2].PathMp4;
                                    }
                                    if ((j + 3) >= 0 && (j + 3) < cnt)
                                    {
                                        relatedFileSort6_Sub = cardData.TripList[i].ChapterDataList[j + 3].PathMp4;
                                    }
                                }
                                if (File.Exists(relatedFileSort2))
                                {
                                    string front;
                                    FileUtil.GetFileName(relatedFileSort2, out front, out relatedFileSort2);
                                    relatedFileSort2 = relatedFileSort2.Replace("_M", "_C");
                                    DirectoryInfo di = new DirectoryInfo(front);
                                    relatedFileSort2 = FileUtil.GetFilePath(di.Parent.FullName, relatedFileSort2);
                                }
                                if (File.Exists(relatedFileSort5_Sub))
                                {
                                    string front5;
                                    FileUtil.GetFileName(relatedFileSort5_Sub, out front5, out relatedFileSort5_Sub);
                                    relatedFileSort5_Sub = relatedFileSort5_Sub.Replace("_M", "_C");
                                    DirectoryInfo di5 = new DirectoryInfo(front5);
                                    relatedFileSort5_Sub = FileUtil.GetFilePath(di5.Parent.FullName, relatedFileSort5_Sub);
                                }
                                if (File.Exists(relatedFileSort6_Sub))
                                {
                                    string front6;
                                    FileUtil.GetFileName(relatedFileSort6_Sub, out front6, out relatedFileSort6_Sub);
                                    relatedFileSort6_Sub = relatedFileSort6_Sub.Replace("_M", "_C");
                                    DirectoryInfo di6 = new DirectoryInfo(front6);
                                    relatedFileSort6_Sub = FileUtil.GetFilePath(di6.Parent.FullName, relatedFileSort6_Sub);
                                }
                                if (File.Exists(relatedFileSort2) && retList.Contains(relatedFileSort2) == false)
                                {
                                    retList.Add(relatedFileSort2);
                                }
                                if (File.Exists(relatedFileSort5_Sub) && retList.Contains(relatedFileSort5_Sub) == false)
                                {
                                    retList.Add(relatedFileSort5_Sub);
                                }
                                if (File.Exists(relatedFileSort6_Sub) && retList.Contains(relatedFileSort6_Sub) == false)
                                {
                                    retList.Add(relatedFileSort6_Sub);
                                }
                            }
                        }
                    }
                }
            }
            // Iterates over a copy so entries can be removed during the loop. Removing every MP4
            // path leaves only the related files, so neither the size total nor the copy list
            // counts a video twice.
            foreach (string cp in retList.ToList())
            {
                foreach (string ci in dgvBackup.GetMP4List().ToList())
                {
                    if (cp == ci)
                    {
                        retList.Remove(cp);
                    }
                }
            }
            return retList;
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Tree grid that holds the card's chapters and supplies the checked count, the size, the
        /// copy paths and the MP4 list used throughout the dialog.
        /// </summary>
        private Controls.TreeDataGridView dgvBackup;
        private System.Windows.Forms.Button btnOk;
        /// <summary>
        /// Name of the backup subfolder under PathBackup. It is read-only and disabled for the
        /// selmelix model.
        /// </summary>
        private System.Windows.Forms.TextBox txtFolderName;
        private System.Windows.Forms.Button btnCheckOff;
        private System.Windows.Forms.Button btnCheckOn;
        /// <summary>
        /// Shows backupFileSize in megabytes, turning red when it reaches the free space.
        /// </summary>
        private Label lblFileSize;
        private Label lblFreeDriveSize;
        private CustomLabel lblFolderNameTitle;
        private CustomLabel lblFreeDriveSizeTitle;
        private CustomLabel lblFileSizeTitle;
        private Button btnCancel;
        private Panel pnlFolderName;
        private Panel pnlBackup;
        /// <summary>
        /// Visible only for the selmelix model, as set in OnLoad.
        /// </summary>
        private CustomLabel lblWarningText;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true and the container was created;
            // the base class then disposes everything else.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupDialog));
            this.btnOk = new System.Windows.Forms.Button();
            this.txtFolderName = new System.Windows.Forms.TextBox();
            this.btnCheckOn = new System.Windows.Forms.Button();
            this.btnCheckOff = new System.Windows.Forms.Button();
            this.lblFreeDriveSize = new System.Windows.Forms.Label();
            this.lblFileSize = new System.Windows.Forms.Label();
            this.lblFolderNameTitle = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblFreeDriveSizeTitle = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblFileSizeTitle = new SportsDriveRecorder.Controls.CustomLabel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlFolderName = new System.Windows.Forms.Panel();
            this.dgvBackup = new SportsDriveRecorder.Controls.TreeDataGridView();
            this.pnlBackup = new System.Windows.Forms.Panel();
            this.lblWarningText = new SportsDriveRecorder.Controls.CustomLabel();
            this.pnlMain.SuspendLayout();
            this.pnlFolderName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBackup)).BeginInit();
            this.pnlBackup.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BorderStyle = SportsDriveRecorder.Controls.BorderStyle.None;
            this.pnlMain.Controls.Add(this.lblWarningText);
            this.pnlMain.Controls.Add(this.pnlBackup);
            this.pnlMain.Controls.Add(this.lblFreeDriveSizeTitle);
            this.pnlMain.Controls.Add(this.lblFreeDriveSize);
            this.pnlMain.Controls.Add(this.lblFileSize);
            this.pnlMain.Controls.Add(this.pnlFolderName);
            this.pnlMain.Controls.Add(this.lblFileSizeTitle);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.btnCheckOff);
            this.pnlMain.Controls.Add(this.btnCheckOn);
            this.pnlMain.Controls.Add(this.btnOk);
            resources.ApplyResources(this.pnlMain, "pnlMain");
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.SystemColors.Control;
            this.btnOk.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // txtFolderName
            // 
            resources.ApplyResources(this.txtFolderName, "txtFolderName");
            this.txtFolderName.Name = "txtFolderName";
            // 
            // btnCheckOn
            // 
            this.btnCheckOn.BackColor = System.Drawing.SystemColors.Control;
            this.btnCheckOn.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.btnCheckOn, "btnCheckOn");
            this.btnCheckOn.Name = "btnCheckOn";
            this.btnCheckOn.UseVisualStyleBackColor = true;
            this.btnCheckOn.Click += new System.EventHandler(this.btnCheckOn_Click);
            // 
            // btnCheckOff
            // 
            this.btnCheckOff.BackColor = System.Drawing.SystemColors.Control;
            this.btnCheckOff.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.btnCheckOff, "btnCheckOff");
            this.btnCheckOff.Name = "btnCheckOff";
            this.btnCheckOff.UseVisualStyleBackColor = true;
            this.btnCheckOff.Click += new System.EventHandler(this.btnCheckOff_Click);
            // 
            // lblFreeDriveSize
            // 
            resources.ApplyResources(this.lblFreeDriveSize, "lblFreeDriveSize");
            this.lblFreeDriveSize.Name = "lblFreeDriveSize";
            // 
            // lblFileSize
            // 
            resources.ApplyResources(this.lblFileSize, "lblFileSize");
            this.lblFileSize.Name = "lblFileSize";
            // 
            // lblFolderNameTitle
            // 
            resources.ApplyResources(this.lblFolderNameTitle, "lblFolderNameTitle");
            this.lblFolderNameTitle.Name = "lblFolderNameTitle";
            // 
            // lblFreeDriveSizeTitle
            // 
            resources.ApplyResources(this.lblFreeDriveSizeTitle, "lblFreeDriveSizeTitle");
            this.lblFreeDriveSizeTitle.Name = "lblFreeDriveSizeTitle";
            // 
            // lblFileSizeTitle
            // 
            resources.ApplyResources(this.lblFileSizeTitle, "lblFileSizeTitle");
            this.lblFileSizeTitle.Name = "lblFileSizeTitle";
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlFolderName
            // 
            this.pnlFolderName.Controls.Add(this.lblFolderNameTitle);
            this.pnlFolderName.Controls.Add(this.txtFolderName);
            resources.ApplyResources(this.pnlFolderName, "pnlFolderName");
            this.pnlFolderName.Name = "pnlFolderName";
            // 
            // dgvBackup
            // 
            this.dgvBackup.AllowUserToAddRows = false;
            this.dgvBackup.AllowUserToDeleteRows = false;
            this.dgvBackup.AllowUserToResizeColumns = false;
            this.dgvBackup.AllowUserToResizeRows = false;
            this.dgvBackup.AutoGenerateColumns = false;
            this.dgvBackup.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvBackup.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBackup.DataMember = "tblBackup";
            resources.ApplyResources(this.dgvBackup, "dgvBackup");
            this.dgvBackup.EventVisible = true;
            this.dgvBackup.MultiSelect = false;
            this.dgvBackup.Name = "dgvBackup";
            this.dgvBackup.RowHeadersVisible = false;
            this.dgvBackup.RowTemplate.Height = 21;
            this.dgvBackup.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvBackup.CheckedChanged += new System.EventHandler(this.dgvBackup_CheckedChanged);
            // 
            // pnlBackup
            // 
            this.pnlBackup.Controls.Add(this.dgvBackup);
            this.pnlBackup.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.pnlBackup, "pnlBackup");
            this.pnlBackup.Name = "pnlBackup";
            // 
            // lblWarningText
            // 
            this.lblWarningText.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.lblWarningText, "lblWarningText");
            this.lblWarningText.ForeColor = System.Drawing.Color.Black;
            this.lblWarningText.Name = "lblWarningText";
            // 
            // BackupDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BtnPopupVisible = false;
            this.Name = "BackupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.pnlFolderName.ResumeLayout(false);
            this.pnlFolderName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBackup)).EndInit();
            this.pnlBackup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
