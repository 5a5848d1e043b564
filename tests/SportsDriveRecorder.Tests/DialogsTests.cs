/*
 * Tests the backup, cleanup, settings, stopwatch and password dialogs by driving their named
 * controls and checking what they leave on disk and on screen. Most tests build a scratch folder
 * with TestCard and delete it in a finally block, so a failing assert still removes it. A dialog
 * is opened with ShowModal, and Press clicks a button that raises a message box, so that
 * Ui.AnswerMessageBox can then answer the boxes in the order the dialog shows them. WaitClosed and
 * Until poll for the result with a bound, and Dispose closes any modal window a failed test left
 * open.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Dialogs;
using SportsDriveRecorder.Properties;
using SportsDriveRecorder.Types;
using Xunit;

namespace SportsDriveRecorder.Tests
{
    /// <summary>
    /// xUnit creates a new instance for each test and calls Dispose after it, so the clean-up below
    /// runs after every test, whether it passed or failed.
    /// </summary>
    public class DialogsTests : IDisposable
    {
        /// <summary>
        /// These six files make up a backup of the first chapter alone: its three movies under
        /// MOVE001 and the three tables under MOVEINFO. The order here does not matter, because the
        /// comparison sorts them first.
        /// </summary>
        private static readonly string[] FirstChapterFiles =
        {
            Path.Combine("MOVE001", "260101120000_M0001.MP4"),
            Path.Combine("MOVE001", "260101120000_S0001.MP4"),
            Path.Combine("MOVE001", "260101120000_C0001.MP4"),
            Path.Combine("MOVEINFO", "VREC_MOV_MNG.DAT"),
            Path.Combine("MOVEINFO", "MOV_PRCT.DAT"),
            Path.Combine("MOVEINFO", "JIN_TAI_MNG.DAT"),
        };

        /// <summary>
        /// After a failed test, closes the modal windows it left open, so that the next tests run.
        /// </summary>
        public void Dispose()
        {
            Form open;
            // The assignment inside the condition takes the most recently opened visible modal
            // form, so nested boxes close from the top down. The bound of 20 ends the loop if a
            // form will not close.
            for (int i = 0; i < 20 && (open = Ui.Get(() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal))) != null; i++)
            {
                Ui.Run(open.Close);
                Ui.Pump(100);
            }
        }

        #region Backup

        [Fact]
        public void BackupCopiesCheckedChapterInCardLayout()
        {
            // NewFolder gives an empty folder, which the finally block removes with everything in
            // it.
            string backup = TestCard.NewFolder();
            try
            {
                using (CardData card = TestCard.Open())
                {
                    // A name of "bk1" makes the backup land in backup/bk1.
                    BackupDialog dialog = ShowBackup(card, backup, "bk1");
                    Press(dialog, "btnOk");
                    // The completion box has to be answered before the dialog can close.
                    Assert.Equal(Resources.MessageBoxBackupComplete, Ui.AnswerMessageBox("OK"));
                    Assert.True(WaitClosed(dialog));

                    string dest = Path.Combine(backup, "bk1");
                    // Files returns sorted relative paths, so this equality also proves that
                    // nothing beyond the checked chapter was copied. The dialog opens with the
                    // playing chapter checked, which is the first chapter (see ShowBackup).
                    Assert.Equal(FirstChapterFiles.OrderBy(f => f), Files(dest));
                    foreach (string file in FirstChapterFiles)
                    {
                        // Each copy must match its source byte for byte. This is compared through
                        // SHA-1 digests of both files.
                        Assert.Equal(Hash(Path.Combine(TestCard.Move, file)), Hash(Path.Combine(dest, file)));
                    }
                    // A form shown with ShowDialog is only hidden when it closes, not disposed, so
                    // it is disposed here.
                    Ui.Run(dialog.Dispose);
                }
            }
            finally
            {
                Directory.Delete(backup, true);
            }
        }

        [Fact]
        public void CancelledBackupRemovesWhatItCopied()
        {
            string backup = TestCard.NewFolder();
            try
            {
                using (CardData card = TestCard.Open())
                {
                    string dest = Path.Combine(backup, "bk1");
                    BackupDialog dialog = ShowBackup(card, backup, "bk1");
                    // Checking every chapter makes the copy long enough that it can be cancelled
                    // partway through.
                    Ui.Run(() => Ui.Find<Button>(dialog, "btnCheckOn").PerformClick());
                    Press(dialog, "btnOk");
                    // Pressing OK opens the progress window on top of the backup dialog.
                    TaskProgressDialog progress = Ui.WaitForm<TaskProgressDialog>();
                    // Cancelled once the first of the twelve movies is being copied.
                    Assert.True(Until(() => Directory.Exists(dest) && Directory.GetFiles(dest, "*", SearchOption.AllDirectories).Length > 0));
                    Ui.Run(() => Ui.Find<Button>(progress, "btnCancel").PerformClick());
                    Assert.Equal(Resources.MessageBoxBackupCancel, Ui.AnswerMessageBox("OK"));

                    // The partly filled destination is removed as a whole.
                    Assert.False(Directory.Exists(dest));
                    // After a cancel the backup dialog stays open, so the user can try again.
                    Assert.True(Ui.Get(() => dialog.Visible));
                    Ui.Run(() => Ui.Find<Button>(dialog, "btnCancel").PerformClick());
                    Assert.True(WaitClosed(dialog));
                    Ui.Run(dialog.Dispose);
                }
            }
            finally
            {
                Directory.Delete(backup, true);
            }
        }

        [Fact]
        public void FailedBackupReportsTheErrorAndRemovesWhatItCopied()
        {
            string backup = TestCard.NewFolder();
            try
            {
                // A file stands where the tables' folder is to go, so the copy fails after the movies.
                string dest = Path.Combine(backup, "bk1");
                // Because the destination already exists, the overwrite question comes before the
                // copy error.
                Directory.CreateDirectory(dest);
                File.WriteAllText(Path.Combine(dest, "MOVEINFO"), "");
                using (CardData card = TestCard.Open())
                {
                    BackupDialog dialog = ShowBackup(card, backup, "bk1");
                    Press(dialog, "btnOk");
                    Assert.Equal(Resources.MessageBoxSaveFolderOverWrite, Ui.AnswerMessageBox("OK"));
                    Assert.Equal(Resources.ErrorFileCopy, Ui.AnswerMessageBox("OK"));
                    // Only the blocking file is left. The movies copied before the failure have
                    // been removed.
                    Assert.Equal(new[] { "MOVEINFO" }, Files(dest));
                    Close(dialog);
                }
            }
            finally
            {
                Directory.Delete(backup, true);
            }
        }

        [Fact]
        public void BackupIntoAnExistingFolderAsksFirst()
        {
            string backup = TestCard.NewFolder();
            try
            {
                string dest = Path.Combine(backup, "bk1");
                Directory.CreateDirectory(dest);
                File.WriteAllText(Path.Combine(dest, "earlier.txt"), "earlier");
                using (CardData card = TestCard.Open())
                {
                    BackupDialog dialog = ShowBackup(card, backup, "bk1");
                    Press(dialog, "btnOk");
                    // Answering Cancel to the overwrite question must stop the backup before
                    // anything is written.
                    Assert.Equal(Resources.MessageBoxSaveFolderOverWrite, Ui.AnswerMessageBox("Cancel"));
                    Ui.Pump(100);
                    Assert.Equal(new[] { "earlier.txt" }, Files(dest));
                    // No progress window was opened, which means the copy never started.
                    Assert.Empty(Ui.Get(() => Application.OpenForms.OfType<TaskProgressDialog>().ToArray()));
                    Close(dialog);
                }
            }
            finally
            {
                Directory.Delete(backup, true);
            }
        }

        /// <summary>
        /// The message is passed as a resource key and looked up at run time, because attribute
        /// arguments must be constants and Resources properties are not. The cases are: an empty
        /// name, a name with a separator, a name with a leading dot, and 21 characters, one more
        /// than the 20 that the message key suggests.
        /// </summary>
        [Theory]
        [InlineData("", "MessageBoxNeedFileName")]
        [InlineData("a/b", "MessageBoxValidFileName")]
        [InlineData(".bk", "MessageBoxValidFileName")]
        [InlineData("123456789012345678901", "MessageBoxLessThan20")]
        public void BackupRefusesBadFolderName(string name, string message)
        {
            string backup = TestCard.NewFolder();
            try
            {
                using (CardData card = TestCard.Open())
                {
                    BackupDialog dialog = ShowBackup(card, backup, name);
                    Press(dialog, "btnOk");
                    Assert.Equal(Resources.ResourceManager.GetString(message), Ui.AnswerMessageBox("OK"));
                    // A refused name leaves the backup location empty.
                    Assert.Empty(Directory.GetFileSystemEntries(backup));
                    Close(dialog);
                }
            }
            finally
            {
                Directory.Delete(backup, true);
            }
        }

        [Fact]
        public void BackupRefusesWhenNothingIsChecked()
        {
            string backup = TestCard.NewFolder();
            try
            {
                using (CardData card = TestCard.Open())
                {
                    BackupDialog dialog = ShowBackup(card, backup, "bk1");
                    // btnCheckOff also clears the playing chapter, which is checked on open, so
                    // nothing is checked.
                    Ui.Run(() => Ui.Find<Button>(dialog, "btnCheckOff").PerformClick());
                    Press(dialog, "btnOk");
                    Assert.Equal(Resources.MessageBoxNotSelectChapter, Ui.AnswerMessageBox("OK"));
                    Assert.Empty(Directory.GetFileSystemEntries(backup));
                    Close(dialog);
                }
            }
            finally
            {
                Directory.Delete(backup, true);
            }
        }

        /// <summary>
        /// The backup goes to a 8 MiB disk of its own (a loop-mounted image), too small for one
        /// 40 MiB chapter.
        /// </summary>
        [Fact]
        public void BackupRefusesWhenTheDiskIsTooSmall()
        {
            // The disk folder becomes the mount point of the image. The image file sits beside it,
            // and both are under a scratch folder that is deleted at the end.
            string folder = TestCard.NewFolder();
            string disk = Path.Combine(folder, "disk");
            string image = Path.Combine(folder, "disk.img");
            Directory.CreateDirectory(disk);
            using (FileStream fs = new FileStream(image, FileMode.Create))
            {
                // 8 * 1024 * 1024 = 8388608 bytes, the size of the file system that mkfs.ext2
                // builds in the image.
                fs.SetLength(8 * 1024 * 1024);
            }
            // Run fails the test with the tool's error output if formatting or mounting fails. The
            // test needs these tools and the right to mount.
            Run("mkfs.ext2", "-q -F \"" + image + "\"");
            Run("mount", "-o loop \"" + image + "\" \"" + disk + "\"");
            try
            {
                using (CardData card = TestCard.Open())
                {
                    BackupDialog dialog = ShowBackup(card, disk, "bk1");
                    // The colours are compared as ARGB integers, because Color.Equals also
                    // compares whether a colour is named, and so Color.Red would not equal a red
                    // built from its values. The red size label shows the shortage before OK is
                    // pressed.
                    Assert.Equal(Color(System.Drawing.Color.Red), Ui.Get(() => Color(Ui.Find<Label>(dialog, "lblFileSize").ForeColor)));
                    Press(dialog, "btnOk");
                    Assert.Equal(Resources.MessageBoxOverBackupCapacity, Ui.AnswerMessageBox("OK"));
                    Assert.False(Directory.Exists(Path.Combine(disk, "bk1")));
                    Close(dialog);
                }
            }
            finally
            {
                // The image is unmounted first, so that the delete removes an ordinary folder and
                // the image file.
                Run("umount", "\"" + disk + "\"");
                Directory.Delete(folder, true);
            }
        }

        #endregion

        #region Cleanup

        [Fact]
        public void CleanupDeletesCheckedChapters()
        {
            // The backup location holds bk1, a copy of the sample card's MOVE folder with twelve
            // movies.
            string backup = NewBackupFolder();
            try
            {
                BackupFolderSelectDialog select;
                CleanupDialog cleanup = OpenCleanup(backup, out select);
                TreeDataGridView grid = Ui.Get(() => Ui.Find<TreeDataGridView>(cleanup, "dgvBackup"));
                // The DataGridView indexer takes the column first, so this sets the tripIndex
                // check cell of the first row. That checks the first trip, and with it both of its
                // chapters.
                Ui.Run(() => grid[grid.tripIndex, 0].Value = TreeDataGridView.CheckStatus.On);
                Press(cleanup, "btnOk");
                // Deleting only some chapters asks MessageBoxDeleteChapter. Deleting all of them
                // asks MessageBoxDeleteAllFile instead (see the next test).
                Assert.Equal(Resources.MessageBoxDeleteChapter, Ui.AnswerMessageBox("OK"));
                Assert.Equal(Resources.MessageBoxCleanupComplete, Ui.AnswerMessageBox("OK"));

                // Twelve movies are four chapters of three files each. The first trip's two
                // chapters, six files, are gone, and the six files of chapters 0003 and 0004
                // remain with the three tables. The list is in the sorted order that Files
                // returns.
                string[] left =
                {
                    Path.Combine("MOVE001", "260101130000_C0003.MP4"),
                    Path.Combine("MOVE001", "260101130000_C0004.MP4"),
                    Path.Combine("MOVE001", "260101130000_M0003.MP4"),
                    Path.Combine("MOVE001", "260101130000_M0004.MP4"),
                    Path.Combine("MOVE001", "260101130000_S0003.MP4"),
                    Path.Combine("MOVE001", "260101130000_S0004.MP4"),
                    Path.Combine("MOVEINFO", "JIN_TAI_MNG.DAT"),
                    Path.Combine("MOVEINFO", "MOV_PRCT.DAT"),
                    Path.Combine("MOVEINFO", "VREC_MOV_MNG.DAT"),
                };
                Assert.Equal(left, Files(Path.Combine(backup, "bk1")));
                // The list is read again: the second trip's two chapters are left.
                Assert.True(Until(() => grid.ChapterCount == 2));
                Close(cleanup);
                Close(select);
            }
            finally
            {
                Directory.Delete(backup, true);
            }
        }

        [Fact]
        public void CleanupOfEveryChapterDeletesTheFolder()
        {
            string backup = NewBackupFolder();
            try
            {
                BackupFolderSelectDialog select;
                CleanupDialog cleanup = OpenCleanup(backup, out select);
                // btnCheckOn checks every chapter, which turns the clean-up into deleting the
                // whole folder.
                Ui.Run(() => Ui.Find<Button>(cleanup, "btnCheckOn").PerformClick());
                Press(cleanup, "btnOk");
                Assert.Equal(Resources.MessageBoxDeleteAllFile, Ui.AnswerMessageBox("OK"));
                Assert.Equal(Resources.MessageBoxCleanupComplete, Ui.AnswerMessageBox("OK"));
                // Once its folder is gone, the clean-up dialog closes by itself.
                Assert.True(WaitClosed(cleanup));

                Assert.False(Directory.Exists(Path.Combine(backup, "bk1")));
                // The folder list of the select dialog is read again, and it no longer holds bk1.
                Assert.Equal(0, Ui.Get(() => Ui.Find<ListBox>(select, "lstFolder").Items.Count));
                Close(select);
            }
            finally
            {
                Directory.Delete(backup, true);
            }
        }

        [Fact]
        public void CleanupRefusesWhenNothingIsChecked()
        {
            string backup = NewBackupFolder();
            try
            {
                BackupFolderSelectDialog select;
                CleanupDialog cleanup = OpenCleanup(backup, out select);
                // Nothing was checked, since the clean-up dialog opens with no chapter checked.
                Press(cleanup, "btnOk");
                Assert.Equal(Resources.MessageBoxNotSelectChapter, Ui.AnswerMessageBox("OK"));
                // All twelve movies are still there.
                Assert.Equal(12, Files(Path.Combine(backup, "bk1")).Count(f => f.EndsWith(".MP4")));
                Close(cleanup);
                Close(select);
            }
            finally
            {
                Directory.Delete(backup, true);
            }
        }

        [Fact]
        public void ArrowKeysOnAnEmptyCleanupListDoNothing()
        {
            string backup = NewBackupFolder();
            try
            {
                // Only the movies are deleted. The MOVEINFO tables stay, so the folder is still
                // listed but has no chapters.
                foreach (string movie in Directory.GetFiles(Path.Combine(backup, "bk1"), "*.MP4", SearchOption.AllDirectories))
                {
                    File.Delete(movie);
                }
                BackupFolderSelectDialog select;
                CleanupDialog cleanup = OpenCleanup(backup, out select);
                // A folder without movies opens with an empty list, and no warning.
                Assert.Empty(Ui.Get(() => Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList()));
                TreeDataGridView grid = Ui.Get(() => Ui.Find<TreeDataGridView>(cleanup, "dgvBackup"));
                Assert.Equal(0, Ui.Get(() => grid.RowCount));
                Ui.Run(() =>
                {
                    // The key messages go through the grid's window procedure, as a key press does.
                    System.Reflection.MethodInfo wndProc = typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    foreach (Keys key in new[] { Keys.Left, Keys.Right })
                    {
                        // Message.Create needs the grid's handle. The key code goes in wParam and
                        // lParam is left zero.
                        wndProc.Invoke(grid, new object[] { Message.Create(grid.Handle, 0x100, (IntPtr)key, IntPtr.Zero) });
                    }
                });
                Close(cleanup);
                Close(select);
            }
            finally
            {
                Directory.Delete(backup, true);
            }
        }

        #endregion

        #region Settings

        [Fact]
        public void Config22WritesSettingsThatReadBackEqual()
        {
            // The card holds only SET/SETINF.DAT. The dialog writes GROUP.DAT and CARNUM.DAT next
            // to it.
            string card = NewSettingCard();
            try
            {
                SettingInfo cardInfo = new SettingInfo();
                // The dialog starts from the card's settings file. The read-back further down uses
                // Load on the file the dialog wrote instead.
                cardInfo.Load_SETINF(Path.Combine(card, "SET", "SETINF.DAT"));
                Config22DALVADEXDialog dialog = ShowModal(() => new Config22DALVADEXDialog { DirPathCard = card, SettingInfo = cardInfo });
                Ui.Run(() =>
                {
                    // The combos of this dialog are set through SelectedValue, which picks an item
                    // by its value rather than its position.
                    Ui.Find<ComboBox>(dialog, "cmbQuality").SelectedValue = 1;
                    Ui.Find<ComboBox>(dialog, "cmbBuzzerAction").SelectedValue = 3;
                    Ui.Find<ComboBox>(dialog, "cmbBuzzerOperation").SelectedValue = 0;
                    Ui.Find<RadioButton>(dialog, "rbParkRecordingSetOff").PerformClick();
                    Ui.Find<ComboBox>(dialog, "cmbStartTimeGetOff").SelectedValue = 3;
                    Ui.Find<RadioButton>(dialog, "rbInvehicleRecordOff").PerformClick();
                    Ui.Find<NumericUpDown>(dialog, "nmrDtlSns").Value = 5;
                    Ui.Find<NumericUpDown>(dialog, "nmrDtlCrs").Value = 1;
                    Ui.Find<RadioButton>(dialog, "rbRearDetectRecordOff").PerformClick();
                    Ui.Find<ComboBox>(dialog, "cmbRearDetectDistance").SelectedValue = 2;
                    Ui.Find<ComboBox>(dialog, "cmbRearDetectSpd").SelectedValue = 3;
                    Ui.Find<RadioButton>(dialog, "rbParkingRecordPlusOff").PerformClick();
                    Ui.Find<NumericUpDown>(dialog, "nmrParkingRecordPlusG").Value = 1;
                    Ui.Find<RadioButton>(dialog, "rbParkingPlusGuidanceOff").PerformClick();
                    Ui.Find<ComboBox>(dialog, "cmbPreboardingStopTime").SelectedValue = 0;
                });
                // The state is taken after the edits and before OK, so it can be compared with a
                // fresh dialog built from the written file.
                string edited = Ui.Get(() => State(dialog));
                Press(dialog, "btnOk");
                Assert.Equal(Resources.MessageBoxWriteInfoFile, Ui.AnswerMessageBox("OK"));
                // This dialog ends with MessageBoxSetupSaved_SDCardReflect, where ConfigDialog
                // ends with MessageBoxSetupSaved.
                Assert.Equal(Resources.MessageBoxSetupSaved_SDCardReflect, Ui.AnswerMessageBox("OK"));
                Assert.True(WaitClosed(dialog));
                Assert.Equal(DialogResult.OK, Ui.Get(() => dialog.DialogResult));
                Ui.Run(dialog.Dispose);

                SettingInfo written = new SettingInfo();
                written.Load(Path.Combine(card, "SET", "GROUP.DAT"));
                Config22DALVADEXDialog again = ShowModal(() => new Config22DALVADEXDialog { DirPathCard = card, SettingInfo = written });
                // Equal states mean that every edited choice went through GROUP.DAT and came back
                // unchanged.
                Assert.Equal(edited, Ui.Get(() => State(again)));
                Close(again);
                // For this dialog the file version that CARNUM.DAT holds ends in 24.
                AssertCarnum(card, 24);
            }
            finally
            {
                Directory.Delete(card, true);
            }
        }

        [Fact]
        public void Config22ShowsAndWritesStandardForAQualityItHasNoChoiceFor()
        {
            string card = NewSettingCard();
            try
            {
                SettingInfo cardInfo = new SettingInfo();
                cardInfo.Load_SETINF(Path.Combine(card, "SET", "SETINF.DAT"));
                // The quality mode is set to 2, a value that the dialog's quality combo has no
                // item for.
                cardInfo.SetQualityMode(2);
                Config22DALVADEXDialog dialog = ShowModal(() => new Config22DALVADEXDialog { DirPathCard = card, SettingInfo = cardInfo });
                // The dialog falls back to the first item.
                Assert.Equal(0, Ui.Get(() => Ui.Find<ComboBox>(dialog, "cmbQuality").SelectedIndex));
                Press(dialog, "btnOk");
                Assert.Equal(Resources.MessageBoxWriteInfoFile, Ui.AnswerMessageBox("OK"));
                Assert.Equal(Resources.MessageBoxSetupSaved_SDCardReflect, Ui.AnswerMessageBox("OK"));
                Assert.True(WaitClosed(dialog));
                Ui.Run(dialog.Dispose);

                SettingInfo written = new SettingInfo();
                written.Load(Path.Combine(card, "SET", "GROUP.DAT"));
                // OK writes the fallback, 0, and not the 2 that the card held.
                Assert.Equal(0, written.GetQualityMode());
            }
            finally
            {
                Directory.Delete(card, true);
            }
        }

        [Fact]
        public void ConfigDialogWritesSettingsThatReadBackEqual()
        {
            string card = NewSettingCard();
            try
            {
                SettingInfo cardInfo = new SettingInfo();
                cardInfo.Load_SETINF(Path.Combine(card, "SET", "SETINF.DAT"));
                ConfigDialog dialog = ShowModal(() => new ConfigDialog { DefaultDirPath = card, SettingInfo = cardInfo });
                Ui.Run(() =>
                {
                    // The combos of this dialog are set by position, through SelectedIndex.
                    Ui.Find<ComboBox>(dialog, "cmbQuality").SelectedIndex = 2;
                    Ui.Find<ComboBox>(dialog, "cmbRecSound").SelectedIndex = 0;
                    Ui.Find<ComboBox>(dialog, "cmbBuzzAction").SelectedIndex = 3;
                    Ui.Find<ComboBox>(dialog, "cmbGuidanceVolume").SelectedIndex = 1;
                    Ui.Find<ComboBox>(dialog, "cmbBuzzOperation").SelectedIndex = 0;
                    Ui.Find<ComboBox>(dialog, "cmbBuzzNoCard").SelectedIndex = 0;
                    Ui.Find<ComboBox>(dialog, "cmbBuzzSurv").SelectedIndex = 0;
                    Ui.Find<NumericUpDown>(dialog, "nmrGTrgLevel").Value = 35;
                    Ui.Find<NumericUpDown>(dialog, "nmrGTrgCross").Value = 25;
                    Ui.Find<CheckBox>(dialog, "chkModAngleAuto").Checked = false;
                    // The angle value is only used with the automatic angle turned off, so the
                    // check box is cleared first.
                    Ui.Find<NumericUpDown>(dialog, "nmrModAngle").Value = -12;
                    Ui.Find<ComboBox>(dialog, "cmbInVehicleRec").SelectedIndex = 0;
                    Ui.Find<ComboBox>(dialog, "cmbAdvMode").SelectedIndex = 1;
                });
                string edited = Ui.Get(() => State(dialog));
                Press(dialog, "btnOk");
                Assert.Equal(Resources.MessageBoxWriteInfoFile, Ui.AnswerMessageBox("OK"));
                Assert.Equal(Resources.MessageBoxSetupSaved, Ui.AnswerMessageBox("OK"));
                Assert.True(WaitClosed(dialog));
                Assert.Equal(DialogResult.OK, Ui.Get(() => dialog.DialogResult));
                Ui.Run(dialog.Dispose);

                SettingInfo written = new SettingInfo();
                written.Load(Path.Combine(card, "SET", "GROUP.DAT"));
                ConfigDialog again = ShowModal(() => new ConfigDialog { DefaultDirPath = card, SettingInfo = written });
                Assert.Equal(edited, Ui.Get(() => State(again)));
                Close(again);
                // The card's rear camera recording, which the dialog does not show, is kept.
                bool? rearOn;
                bool? rearOff;
                written.GetRearRec(out rearOn, out rearOff);
                // The card's own values must come through: on is true and off is false.
                Assert.True(rearOn == true && rearOff == false);
                // ConfigDialog writes CARNUM.DAT with version minor 21, where
                // Config22DALVADEXDialog writes 24.
                AssertCarnum(card, 21);
            }
            finally
            {
                Directory.Delete(card, true);
            }
        }

        [Fact]
        public void ConfigDialogWritesBackARecordOfAGroupItDoesNotKnow()
        {
            string card = NewSettingCard();
            try
            {
                // The card's settings file gets one more record, of group 40 01.
                string setinf = Path.Combine(card, "SET", "SETINF.DAT");
                byte[] file = File.ReadAllBytes(setinf);
                byte[] record = { 0x40, 0x01, 0x05, 0xFF, 0xFF, 0xFF, 0xFF, 0x44 };
                // The code treats byte 8 as the record count, after a 24-byte header, with 8 bytes
                // to a record. With a count of 10, for example, it keeps 24 + 80 = 104 bytes,
                // drops anything after them, and appends the new record. Raising the count then
                // makes the record part of the file.
                file = file.Take(24 + file[8] * 8).Concat(record).ToArray();
                file[8]++;
                File.WriteAllBytes(setinf, file);

                SettingInfo cardInfo = new SettingInfo();
                cardInfo.Load_SETINF(setinf);
                ConfigDialog dialog = ShowModal(() => new ConfigDialog { DefaultDirPath = card, SettingInfo = cardInfo });
                Press(dialog, "btnOk");
                Assert.Equal(Resources.MessageBoxWriteInfoFile, Ui.AnswerMessageBox("OK"));
                Assert.Equal(Resources.MessageBoxSetupSaved, Ui.AnswerMessageBox("OK"));
                Assert.True(WaitClosed(dialog));
                Ui.Run(dialog.Dispose);
                // BitConverter.ToString turns bytes into hyphen-separated hex pairs. A substring
                // match on it therefore finds the record only at a byte boundary.
                Assert.Contains(BitConverter.ToString(record), BitConverter.ToString(File.ReadAllBytes(Path.Combine(card, "SET", "GROUP.DAT"))));
            }
            finally
            {
                Directory.Delete(card, true);
            }
        }

        #endregion

        #region Stopwatch and password

        [Fact]
        public void StopwatchStartsLapsAndStopsOnTheTimeline()
        {
            using (CardData card = TestCard.Open())
            {
                // The stopwatch is shown without a modal loop, so the test can keep going while it
                // is open.
                StopWatchDialog dialog = Ui.Get(() => new StopWatchDialog());
                // What the main form hands on to the play track bar at each change (frmMain.ListEvents.cs).
                System.Collections.Generic.List<string> changes = new System.Collections.Generic.List<string>();
                Ui.Run(() =>
                {
                    // Each ChangeLapList event is recorded as status, start, the laps joined by
                    // "/", stop and last lap. With no laps, the empty field leaves a double space.
                    dialog.ChangeLapList += (sender, e) => changes.Add(string.Join(" ", dialog.Status, dialog.StartSumFrameTimeSpan,
                        string.Join("/", dialog.LapSumFrameTimeSpanList), dialog.StopSumFrameTimeSpan, dialog.LastLapSumFrameTimeSpan));
                    // The first trip's chapters are what the stopwatch measures against.
                    dialog.SetContents(card.TripList[0].ChapterDataList);
                    dialog.Show();
                });
                // The main form passes every new playback position on (frmMain.PlaybackEvents.cs).
                Action<int, string> playTo = (position, button) => Ui.Run(() =>
                {
                    dialog.CurrentSumFrameTimeSpan = position;
                    if (button != null)
                    {
                        Ui.Find<Button>(dialog, button).PerformClick();
                    }
                });
                playTo(1000, "btnStartStop");
                playTo(2000, null);
                // The values are milliseconds: at position 2000 the running time is 2000 - 1000 =
                // 1000, shown as 0:00:01.00.
                Assert.Equal("0:00:01.00", Ui.Get(() => Ui.Find<Label>(dialog, "lblTime").Text));
                playTo(3500, "btnLapReset");
                playTo(6000, "btnStartStop");
                playTo(8000, null);

                // Trace: the first entry, still Ready, is raised before any button is pressed.
                // Start at 1000 records start 1000. The lap at 3500 records a lap and last lap of
                // 3500. Stop at 6000 records stop 6000. Moving the position alone raises no event.
                Assert.Equal(new[] { "Ready 0  0 0", "Start 1000  0 1000", "Start 1000 3500 0 3500", "Stop 1000 3500 6000 3500" }, changes);
                // After the stop the time stays at 6000 - 1000 = 5000, even though the position
                // moved on to 8000.
                Assert.Equal("0:00:05.00", Ui.Get(() => Ui.Find<Label>(dialog, "lblTime").Text));
                // The first lap row reads lap 1, then 3500 - 1000 = 2500 twice.
                Assert.Equal(new[] { "1", "0:00:02.50", "0:00:02.50" }, Ui.Get(() => Ui.Find<ListView>(dialog, "lvLap").Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(i => i.Text).ToArray()));

                // btnLapReset on a stopped watch returns it to Ready and clears the laps.
                playTo(8000, "btnLapReset");
                Assert.Equal(StopWatchStatus.Ready, Ui.Get(() => dialog.Status));
                Assert.Empty(Ui.Get(() => dialog.LapSumFrameTimeSpanList.ToArray()));
                Ui.Run(dialog.Dispose);
            }
        }

        [Fact]
        public void PasswordDialogAcceptsNoEntry()
        {
            PasswordDialog dialog = ShowModal(() => new PasswordDialog());
            Ui.Run(() =>
            {
                // The entry and the OK click are done in one Ui.Run call.
                Ui.Find<TextBox>(dialog, "txtPassword").Text = "password";
                Ui.Find<Button>(dialog, "btnOk").PerformClick();
            });
            Ui.Pump(100);
            // OK with this entry leaves the dialog open and empties the box, and no result is set.
            Assert.True(Ui.Get(() => dialog.Visible));
            Assert.Equal("", Ui.Get(() => Ui.Find<TextBox>(dialog, "txtPassword").Text));
            Close(dialog);
            // Only Cancel closes it, with DialogResult.Cancel.
            Assert.Equal(DialogResult.Cancel, Ui.Get(() => dialog.DialogResult));
        }

        #endregion

        #region helpers

        /// <summary>
        /// A card folder holding only the sample card's settings file, SET\SETINF.DAT.
        /// </summary>
        private static string NewSettingCard()
        {
            string dir = TestCard.NewFolder();
            Directory.CreateDirectory(Path.Combine(dir, "SET"));
            // File.Copy does not overwrite, and here the folder is new, so nothing is in the way.
            File.Copy(Path.Combine(TestCard.Root, "SET", "SETINF.DAT"), Path.Combine(dir, "SET", "SETINF.DAT"));
            return dir;
        }

        /// <summary>
        /// What a settings dialog shows: every choice, by control name.
        /// </summary>
        private static string State(Form dialog)
        {
            // Unnamed controls are skipped and the rest are sorted by name, so the string does not
            // depend on layout order. Control types other than the four checked here map to null
            // and are dropped. An entry reads, for example, "cmbQuality=1". RadioButton does not
            // derive from CheckBox, so the order of the two tests does not change the result.
            return string.Join(", ", Ui.Descendants(dialog).Where(c => c.Name != "").OrderBy(c => c.Name).Select(c =>
                c is ComboBox ? c.Name + "=" + ((ComboBox)c).SelectedIndex
                : c is RadioButton ? c.Name + "=" + ((RadioButton)c).Checked
                : c is CheckBox ? c.Name + "=" + ((CheckBox)c).Checked
                : c is NumericUpDown ? c.Name + "=" + ((NumericUpDown)c).Value
                : null).Where(t => t != null));
        }

        /// <summary>
        /// CARNUM.DAT holds the file version written by the dialog and no vehicle number.
        /// </summary>
        private static void AssertCarnum(string card, byte minor)
        {
            // CARNUM.DAT is read with the same Load that reads GROUP.DAT.
            SettingInfo carnum = new SettingInfo();
            carnum.Load(Path.Combine(card, "SET", "CARNUM.DAT"));
            // The first version byte must be 7, and the second is the minor number that each
            // dialog writes.
            Assert.Equal(new byte[] { 7, minor }, carnum.FileInfo);
            Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }, carnum.VehicleNum);
        }

        /// <summary>
        /// Opens the backup dialog as frmMain.FormAndMenuEvents.cs does, with the first chapter as the playing one.
        /// </summary>
        private static BackupDialog ShowBackup(CardData card, string pathBackup, string folderName)
        {
            return ShowModal(() =>
            {
                BackupDialog d = new BackupDialog();
                d.CardData = card;
                d.PathBackup = pathBackup;
                d.FolderName = folderName;
                // The chapter set as the playing one here is the one the dialog opens with
                // checked, which the backup tests rely on.
                d.PlayChapter = card.TripList[0].ChapterDataList[0];
                d.StartPosition = FormStartPosition.CenterScreen;
                return d;
            });
        }

        /// <summary>
        /// A backup location holding one backup, bk1: the sample card's MOVE folder.
        /// </summary>
        private static string NewBackupFolder()
        {
            // TestCard.Copy gives a full copy of the sample card. Its MOVE folder is renamed to
            // bk1, and SET is deleted so that it is not taken for a backup.
            string dir = TestCard.Copy(null);
            Directory.Move(Path.Combine(dir, "MOVE"), Path.Combine(dir, "bk1"));
            Directory.Delete(Path.Combine(dir, "SET"), true);
            return dir;
        }

        /// <summary>
        /// The backup folder list in cleanup mode, opened as frmMain.FormAndMenuEvents.cs opens it (no file is
        /// open, so no MainForm or OpenSourcePath), then the first backup folder of the list.
        /// </summary>
        private static CleanupDialog OpenCleanup(string pathBackup, out BackupFolderSelectDialog select)
        {
            select = ShowModal(() =>
            {
                // Cleanup mode makes OK on the folder list open the clean-up dialog.
                BackupFolderSelectDialog d = new BackupFolderSelectDialog(BackupFolderSelectDialog.Mode.Cleanup);
                d.PathBackup = pathBackup;
                d.StartPosition = FormStartPosition.CenterScreen;
                return d;
            });
            // An out parameter cannot be captured by a lambda, so a local copy is captured
            // instead.
            BackupFolderSelectDialog selectDialog = select;
            Ui.Run(() => Ui.Find<ListBox>(selectDialog, "lstFolder").SelectedIndex = 0);
            Press(select, "btnOk");
            // The select dialog stays open under the clean-up dialog. Each test closes both, the
            // top one first.
            return Ui.WaitForm<CleanupDialog>();
        }

        /// <summary>
        /// Creates a dialog on the UI thread and shows it modally, without waiting for it to close.
        /// </summary>
        private static T ShowModal<T>(Func<T> create) where T : Form
        {
            T dialog = Ui.Get(create);
            // ShowDialog does not return until the dialog closes, so it is posted rather than run.
            Ui.Post(() => dialog.ShowDialog());
            // Matching the exact instance means a leftover form of the same type does not satisfy
            // the wait.
            Ui.WaitForm<T>(d => d == dialog);
            return dialog;
        }

        /// <summary>
        /// Presses a button of a modal form without waiting, for a button that opens a modal window.
        /// </summary>
        private static void Press(Form form, string button)
        {
            Ui.Post(() => Ui.Find<Button>(form, button).PerformClick());
        }

        private static void Close(Form form)
        {
            // Cancel is clicked with Ui.Run instead of Press, because it raises no message box to
            // answer.
            Ui.Run(() => Ui.Find<Button>(form, "btnCancel").PerformClick());
            // A close that does not happen within the Until bound fails here, not in a later test.
            Assert.True(WaitClosed(form));
            Ui.Run(form.Dispose);
        }

        private static bool WaitClosed(Form form)
        {
            // A modal form becomes invisible when its modal loop ends.
            return Until(() => !form.Visible);
        }

        /// <summary>
        /// Lets the UI thread run until the condition (read on it) holds, for at most 10 s.
        /// </summary>
        private static bool Until(Func<bool> condition)
        {
            // 500 rounds of Ui.Pump(20) make up the 10 s bound.
            for (int i = 0; i < 500 && !Ui.Get(condition); i++)
            {
                Ui.Pump(20);
            }
            // The condition is read once more after the loop, so a change during the last pump
            // still counts. A false return lets the caller's assert report the timeout.
            return Ui.Get(condition);
        }

        private static string[] Files(string dir)
        {
            // Substring cuts off the folder and one separator, which leaves relative paths such as
            // MOVE001/260101120000_M0001.MP4. This requires a folder path without a trailing
            // separator. The sort matches the sorted expected arrays.
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Select(f => f.Substring(dir.Length + 1)).OrderBy(f => f).ToArray();
        }

        private static string Hash(string path)
        {
            using (var sha = System.Security.Cryptography.SHA1.Create())
            using (FileStream fs = File.OpenRead(path))
            {
                // Only equality of the digests is used, so their encoding does not matter.
                return Convert.ToBase64String(sha.ComputeHash(fs));
            }
        }

        private static int Color(System.Drawing.Color color)
        {
            // Converting to ARGB drops the name state that Color.Equals also compares.
            return color.ToArgb();
        }

        private static void Run(string file, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, arguments)
            {
                UseShellExecute = false,
                RedirectStandardError = true,
            };
            using (Process process = Process.Start(info))
            {
                // Standard error is read to its end before WaitForExit, since waiting first could
                // block once the tool fills the pipe.
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                // A nonzero exit code fails the test, with the tool's error output in the message.
                Assert.True(process.ExitCode == 0, file + " failed: " + error);
            }
        }

        #endregion
    }
}
