/*
 * Drives the main window's jobs 8 to 15 end to end: each test starts the window through the base
 * class, presses a button or menu entry, then answers the dialogs and message boxes that follow
 * from the test thread. A click is sent with Ui.Post or run with Ui.Run, and the form or message
 * box it brings up is then met with Ui.WaitForm or Ui.AnswerMessageBox. Settings.Default is shared
 * state: tests set it before starting and call Reload after the window saves, to see what was
 * written. Helpers read back what the jobs produce (JPEG pixels, KMZ archives, backup folders) and
 * compare it with what the card holds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

using DataLibrary.Pictures.Types;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Dialogs;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;
using Resources = SportsDriveRecorder.Properties.Resources;
using Settings = SportsDriveRecorder.Properties.Settings;

namespace SportsDriveRecorder.Tests
{
    /// <summary>
    /// Jobs 8-15 of the main window (issue 10), each driven through a real frmMain started as
    /// Program.Main starts it, on the sample card opened through the window's own open button.
    /// </summary>
    public class MainJobsTests : MainWindowTests
    {
        #region 8. Snapshot

        /// <summary>
        /// Two snapshots are taken one after the other, the first with no text and the second with
        /// all four text options. The first leaves playback paused, which Snapshot checks, so both
        /// files are expected to hold the same frame and to differ only where the text is drawn.
        /// </summary>
        [Fact]
        public void SnapshotSavesTheFrameAsJpegWithTheChosenText()
        {
            string dir = NewFolder();
            StartWithCard();

            string plain = Snapshot(dir, "plain", false, false, false, false);
            string text = Snapshot(dir, "text", true, true, true, true);

            // The dialog remembers its last choices in the settings. After the second snapshot
            // these are the full path of the text file and all four checks on.
            Assert.Equal(text, Settings.Default.pathDirSnapShot);
            Assert.True(Settings.Default.expDlgDatetime && Settings.Default.expDlgSpeed && Settings.Default.expDlgAcceleration && Settings.Default.expDlgPoint);
            using (Bitmap a = new Bitmap(plain))
            using (Bitmap b = new Bitmap(text))
            {
                Assert.Equal(ImageFormat.Jpeg.Guid, a.RawFormat.Guid);
                Assert.Equal(ImageFormat.Jpeg.Guid, b.RawFormat.Guid);
                // The sample card's snapshot is expected at 320 by 240, and adding text must not
                // change the size.
                Assert.Equal(new Size(320, 240), a.Size);
                Assert.Equal(a.Size, b.Size);
                // The text is drawn white, edged black, along the bottom; the rest is the same frame.
                Assert.True(CountDifferent(a, b, 0, a.Height - 64) < 20);
                // Above the bottom 64 rows, fewer than 20 pixels may differ, which allows for JPEG
                // blocks spilling around the text. The bottom 40 rows must differ in more than 300
                // pixels. The rows from 64 to 40 above the bottom are checked by neither test.
                Assert.True(CountDifferent(a, b, a.Height - 40, a.Height) > 300);
            }
        }

        /// <summary>
        /// Saves a snapshot through the snapshot button and the export dialog, and returns its path.
        /// </summary>
        private string Snapshot(string dir, string name, bool datetime, bool speed, bool acceleration, bool point)
        {
            // The export dialog this click brings up is caught by WaitForm on the next line,
            // before its fields are filled.
            Ui.Post(() => Ui.Find<PictureButton>(form, "btnSnapShot").PerformClick());
            ExportPictureDialog dialog = Ui.WaitForm<ExportPictureDialog>();
            Ui.Run(() =>
            {
                Ui.Find<TextBox>(dialog, "txtFolder").Text = dir;
                Ui.Find<TextBox>(dialog, "txtFileName").Text = name;
                Ui.Find<CheckBox>(dialog, "cbDatetime").Checked = datetime;
                Ui.Find<CheckBox>(dialog, "cbSpeed").Checked = speed;
                Ui.Find<CheckBox>(dialog, "cbAcceleration").Checked = acceleration;
                Ui.Find<CheckBox>(dialog, "cbPoint").Checked = point;
                Ui.Find<Button>(dialog, "btnOk").PerformClick();
            });
            // Saving ends with the save message, which is answered OK. The snapshot job must have
            // left playback paused.
            Assert.Equal(Resources.MessageBoxSave, Ui.AnswerMessageBox("OK"));
            Assert.Equal(CommonConst.PlayStatus.Pause, Ui.Get(() => form.PlayMov.PlayStatus));
            // The file lands in the typed folder under the typed name plus .jpg, for example
            // dir/plain.jpg.
            return Path.Combine(dir, name + ".jpg");
        }

        /// <summary>
        /// Counts the pixels in rows top up to, but not including, bottom whose red, green and blue
        /// differences add up to more than 150. Both bitmaps must be at least a.Width wide and
        /// bottom rows high. For example, white (255,255,255) against grey (128,128,128) sums 381
        /// and counts, while a shift of 40 in each channel sums 120 and does not.
        /// </summary>
        private static int CountDifferent(Bitmap a, Bitmap b, int top, int bottom)
        {
            int count = 0;
            for (int y = top; y < bottom; y++)
            {
                for (int x = 0; x < a.Width; x++)
                {
                    Color ca = a.GetPixel(x, y);
                    Color cb = b.GetPixel(x, y);
                    if (Math.Abs(ca.R - cb.R) + Math.Abs(ca.G - cb.G) + Math.Abs(ca.B - cb.B) > 150)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        #endregion

        #region 9. KMZ

        /// <summary>
        /// Exports the trip the window opens with. The LineString must list, in order, every
        /// enabled front camera frame that has a position, across all chapters. The file must hold
        /// no Point.
        /// </summary>
        [Fact]
        public void KmzOfATripHoldsTheRouteOfItsFrames()
        {
            string dir = NewFolder();
            StartWithCard();
            string path = Path.Combine(dir, "trip.kmz");

            ExportKmz(path);

            List<ChapterData> chapters = Ui.Get(() => form.PlayMov.ChapterDataList);
            // An end of int.MaxValue takes every frame of every chapter.
            Assert.Equal(Expected(chapters, 0, int.MaxValue), Route(path));
            Assert.Empty(Points(path));
            // The last KMZ destination is kept in the settings as the whole file path, not only
            // its folder.
            Assert.Equal(path, Settings.Default.pathDirGoogleEarth);
        }

        [Fact]
        public void KmzOfAnEventHoldsTheEventWindowAndItsPlace()
        {
            // Trips of four chapters (20 s): the shock at 7.5 s keeps 12 s before and 8 s after it.
            string dir = NewFolder();
            SampleCard.CardWriter.Write(dir, false, 4);
            StartWithCard(dir);
            // Selecting the first event row makes the window play that event, and the Google Earth
            // export then writes it.
            SelectRow("tabEvent", "dgvEvent", 0, CommonConst.PlayType.Event);
            string path = Path.Combine(dir, "event.kmz");

            ExportKmz(path);

            MoveProtectInfo info;
            List<ChapterData> chapters;
            int eventMs, startMs, endMs;
            // The card is opened again, apart from the window, to work out the same event window
            // on its own. It takes the first protect entry whose detection is not SURV, and
            // GetEventChapter gives that entry's chapters plus the event, start and end times in
            // ms.
            using (CardData card = TestCard.Open(Path.Combine(dir, "MOVE")))
            {
                info = card.MoveProtectList.First(i => i.Detect != MoveProtectInfo.DetectStatus.SURV);
                card.GetEventChapter(info, out chapters, out eventMs, out startMs, out endMs);
                Assert.Equal(Expected(chapters, startMs, endMs), Route(path));
                // The event route must be shorter than the whole trip's route, so that cutting the
                // export to the event window is actually seen.
                Assert.True(Route(path).Count < Expected(chapters, 0, int.MaxValue).Count);
            }
            // An event export adds exactly one Point, at the protect entry's own latitude and
            // longitude.
            Assert.Equal(new[] { Coordinates(info.Latitude, info.Longitude) }, Points(path));
        }

        /// <summary>
        /// Exports through the Google Earth button; its save dialog (mono's own form) is answered
        /// by typing the path into its file name box, and the question after it with No.
        /// </summary>
        private void ExportKmz(string path)
        {
            Ui.Post(() => Ui.Find<PictureButton>(form, "btnGoogleEarth").PerformClick());
            // The save dialog is found by its title. Its file name box is taken as the first combo
            // box of style DropDown, and its button is found by the text Save.
            Form save = Ui.WaitForm<Form>(f => f.Text == "Save As");
            Ui.Run(() =>
            {
                Ui.Descendants(save).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Ui.Descendants(save).OfType<Button>().First(b => b.Text == "Save").PerformClick();
            });
            // The save is followed by a question. It is answered No so that the job ends at the
            // written file.
            Assert.Equal(Resources.MessageBoxQuestionGE, Ui.AnswerMessageBox("No"));
        }

        /// <summary>
        /// The positions of the front camera's valid frames from startMs to endMs, counted from the
        /// start of the first chapter, as KML coordinates.
        /// </summary>
        private static List<string> Expected(List<ChapterData> chapters, int startMs, int endMs)
        {
            // offset is the sum of FrameTimeSpan over the chapters already passed, so a frame's
            // key becomes a time from the start of the first chapter. For example, if each chapter
            // spans 5000, a frame keyed 2500 in the second chapter counts as 7500.
            List<string> route = new List<string>();
            int offset = 0;
            foreach (ChapterData chapter in chapters)
            {
                foreach (KeyValuePair<int, VideoFrame> frame in chapter.GetPictureData(true).Video.GetCameraFrames(0))
                {
                    int ms = offset + frame.Key;
                    // A frame is kept only if startMs ≤ ms ≤ endMs (both ends inclusive), it is
                    // marked enabled, and its latitude and longitude are not both 0.
                    if (startMs <= ms && ms <= endMs && frame.Value.Ex.IsFrameEnable && (frame.Value.Latitude != 0 || frame.Value.Longitude != 0))
                    {
                        route.Add(Coordinates(frame.Value.Latitude, frame.Value.Longitude));
                    }
                }
                offset += chapter.FrameTimeSpan;
            }
            // An empty expectation would let an empty export pass the equality checks, so it fails
            // the test here instead.
            Assert.NotEmpty(route);
            return route;
        }

        /// <summary>
        /// Divides each stored integer by 36000 and prints six decimals, longitude first, with
        /// altitude 0. For example, latitude 1260000 and longitude 4860000 give
        /// "135.000000,35.000000,0". Invariant culture keeps the decimal point a dot.
        /// </summary>
        private static string Coordinates(int latitude, int longitude)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:0.000000},{1:0.000000},0", longitude / 36000d, latitude / 36000d);
        }

        /// <summary>
        /// Splits the text of every coordinates element under a LineString on whitespace, so each
        /// entry is one "lon,lat,alt" tuple in document order. Matching on LocalName ignores the
        /// KML namespace.
        /// </summary>
        private static List<string> Route(string kmz)
        {
            return Kml(kmz).Descendants().Where(e => e.Name.LocalName == "LineString").Elements().Where(e => e.Name.LocalName == "coordinates")
                .SelectMany(e => e.Value.Split(new[] { ' ', '\n', '\r', '\t' }, StringSplitOptions.RemoveEmptyEntries)).ToList();
        }

        /// <summary>
        /// Takes each Point's coordinates as one trimmed string. A file with no Point gives an
        /// empty list.
        /// </summary>
        private static List<string> Points(string kmz)
        {
            return Kml(kmz).Descendants().Where(e => e.Name.LocalName == "Point").Elements().Where(e => e.Name.LocalName == "coordinates")
                .Select(e => e.Value.Trim()).ToList();
        }

        /// <summary>
        /// Loads the one .kml entry of the archive; Single fails the test if there is none or more
        /// than one. XDocument.Load reads the whole stream before the stream and the zip are
        /// disposed.
        /// </summary>
        private static XDocument Kml(string kmz)
        {
            using (ZipFile zip = new ZipFile(kmz))
            {
                ZipEntry entry = zip.Cast<ZipEntry>().Single(e => e.Name.EndsWith(".kml"));
                using (Stream stream = zip.GetInputStream(entry))
                {
                    return XDocument.Load(stream);
                }
            }
        }

        #endregion


        #region 10. Backup, cleanup, backup folder

        /// <summary>
        /// Each of the three entries (the Save As menu, the backup menu and the save button) must
        /// open BackupDialog and copy the card into a folder under pathBackup named by the dialog's
        /// 14 digits.
        /// </summary>
        [Theory]
        [InlineData("tsmiSaveAs")]
        [InlineData("tsmiBackupBackup")]
        [InlineData("btnSave")]
        public void BackupFromEachEntryCopiesThePlayingChapter(string entry)
        {
            string backup = NewFolder();
            Settings.Default.pathBackup = backup;
            StartWithCard();

            Click(entry);
            BackupDialog dialog = Ui.WaitForm<BackupDialog>();
            string name = Ui.Get(() => dialog.FolderName);
            Assert.Matches("^[0-9]{14}$", name);
            Ui.Post(() => Ui.Find<Button>(dialog, "btnOk").PerformClick());
            Assert.Equal(Resources.MessageBoxBackupComplete, Ui.AnswerMessageBox("OK"));
            // The dialog hides only after the completion message has been answered, so its state
            // is polled.
            Assert.True(Until(() => !dialog.Visible));

            string dest = Path.Combine(backup, name);
            // The sample card holds three MP4 files. Each copy must have the length of its source,
            // found by the same path relative to TestCard.Move.
            string[] movies = Directory.GetFiles(dest, "*.MP4", SearchOption.AllDirectories);
            Assert.Equal(3, movies.Length);
            foreach (string movie in movies)
            {
                Assert.Equal(File.ReadAllBytes(Path.Combine(TestCard.Move, movie.Substring(dest.Length + 1))).Length, new FileInfo(movie).Length);
            }
            // The management file is copied too, under MOVEINFO.
            Assert.True(File.Exists(Path.Combine(dest, "MOVEINFO", "VREC_MOV_MNG.DAT")));
        }

        [Fact]
        public void BackupWaitsWhileAnotherWindowEditsSettings()
        {
            StartWithCard();
            // Takes the named mutex, named after the entry assembly's full name, before clicking.
            // The save button therefore finds it taken, shows MessageBoxSettingMutex, and opens no
            // BackupDialog.
            using (System.Threading.Mutex busy = new System.Threading.Mutex(false, System.Reflection.Assembly.GetEntryAssembly().FullName))
            {
                busy.WaitOne();
                Click("btnSave");
                Assert.Equal(string.Format(Resources.MessageBoxSettingMutex, CommonConst.APP_TITLE), Ui.AnswerMessageBox("OK"));
                Assert.Empty(Ui.Get(() => Application.OpenForms.OfType<BackupDialog>().ToList()));
                // The mutex is released before it is disposed, so the next test does not meet it
                // abandoned.
                busy.ReleaseMutex();
            }
        }

        [Fact]
        public void CleanupOfTheOpenBackupClosesAndReopensIt()
        {
            // The backup root holds a single backup, bk1, which is the sample card's MOVE folder.
            string backup = NewBackupFolder();
            Settings.Default.pathBackup = backup;
            Start();
            OpenBackup("bk1");

            Click("tsmiBackupCleanup");
            BackupFolderSelectDialog select = Ui.WaitForm<BackupFolderSelectDialog>();
            // bk1 is the only backup, so it is index 0 of the list.
            Ui.Run(() => Ui.Find<ListBox>(select, "lstFolder").SelectedIndex = 0);
            Ui.Post(() => Ui.Find<Button>(select, "btnOk").PerformClick());
            CleanupDialog cleanup = Ui.WaitForm<CleanupDialog>();
            TreeDataGridView grid = Ui.Get(() => Ui.Find<TreeDataGridView>(cleanup, "dgvBackup"));
            // Setting the trip column of the first row to On marks the first trip for deletion.
            Ui.Run(() => grid[grid.tripIndex, 0].Value = TreeDataGridView.CheckStatus.On);
            Ui.Post(() => Ui.Find<Button>(cleanup, "btnOk").PerformClick());
            // Three messages come in this order and each is answered OK. Any other text or order
            // fails the test.
            Assert.Equal(Resources.MessageBoxDeleteChapter, Ui.AnswerMessageBox("OK"));
            Assert.Equal(Resources.MessageBoxCleanupPlayNow, Ui.AnswerMessageBox("OK"));
            Assert.Equal(Resources.MessageBoxCleanupComplete, Ui.AnswerMessageBox("OK"));

            // The first trip is gone from the folder and from the window, which shows the folder again.
            Assert.Empty(Directory.GetFiles(Path.Combine(backup, "bk1"), "260101120000_*", SearchOption.AllDirectories));
            // The poll waits until the reopened list shows one trip and the player's first chapter
            // path contains 260101130000, the trip that is left.
            Assert.True(Until(() => Ui.Find<System.Windows.Forms.DataGridView>(form, "dgvRec").RowCount == 1
                && form.PlayMov.ChapterDataList != null && form.PlayMov.ChapterDataList[0].PathMp4.Contains("260101130000")));
            // Both dialogs stay open after the cleanup. They are cancelled in turn so that no
            // window is left behind.
            Ui.Run(() => Ui.Find<Button>(cleanup, "btnCancel").PerformClick());
            Ui.Run(() => Ui.Find<Button>(select, "btnCancel").PerformClick());
        }

        [Fact]
        public void CleanupWithoutBackupsSaysSo()
        {
            // An empty backup root offers nothing to choose, so only the message shows and the
            // select dialog never opens.
            Settings.Default.pathBackup = NewFolder();
            Start();
            Click("tsmiBackupCleanup");
            Assert.Equal(Resources.MessageBoxNoBackupFolder, Ui.AnswerMessageBox("OK"));
            Assert.Empty(Ui.Get(() => Application.OpenForms.OfType<BackupFolderSelectDialog>().ToList()));
        }

        [Fact]
        public void BackupFolderSettingTakesTheChosenFolder()
        {
            string backup = NewFolder();
            // A sub folder gives the browse dialog a target that differs from the current setting.
            Directory.CreateDirectory(Path.Combine(backup, "sub"));
            Settings.Default.pathBackup = backup;
            Start();

            Click("tsmiSettingBackupDirectory");
            Form browse = Ui.WaitForm<Form>(f => f.Text == "Browse For Folder");
            Ui.Run(() =>
            {
                // mono's folder tree: Desktop > My Computer > the disk "/" > each folder, tagged with its path
                TreeView tree = Ui.Descendants(browse).OfType<TreeView>().Single();
                TreeNode node = tree.Nodes[0];
                node.Expand();
                // From My Computer, the walk goes down one level at a time. It enters "/", then
                // the node whose tag is a leading folder of the target, until the tag equals the
                // target. For /tmp/x/sub the walk runs through "/", /tmp and /tmp/x to /tmp/x/sub.
                node = node.Nodes.Cast<TreeNode>().Single(n => (string)n.Tag == "MyComputer://");
                string target = Path.Combine(backup, "sub");
                while ((string)node.Tag != target)
                {
                    node.Expand();
                    node = node.Nodes.Cast<TreeNode>().First(n => (string)n.Tag == "/" || target.StartsWith((string)n.Tag + "/") || (string)n.Tag == target);
                }
                tree.SelectedNode = node;
                Ui.Descendants(browse).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            });
            // The setting changes only after the dialog closes, so it is polled.
            Assert.True(Until(() => Settings.Default.pathBackup == Path.Combine(backup, "sub")));
        }

        /// <summary>
        /// A backup location holding one backup, bk1: the sample card's MOVE folder.
        /// </summary>
        private string NewBackupFolder()
        {
            string dir = TestCard.Copy();
            folders.Add(dir);
            // Renaming MOVE to bk1 turns the card's own folder into the one backup under this
            // root.
            Directory.Move(Path.Combine(dir, "MOVE"), Path.Combine(dir, "bk1"));
            return dir;
        }

        /// <summary>
        /// Opens a backup under Settings.pathBackup through the open button and the source dialog.
        /// </summary>
        private void OpenBackup(string name)
        {
            // The lambda fills the source dialog: the backup option is chosen and the named folder
            // is selected in cmbBackup.
            Open("btnOpenFile", d =>
            {
                Ui.Find<RadioButton>(d, "rdoBackup").Checked = true;
                Ui.Find<ComboBox>(d, "cmbBackup").SelectedItem = name;
            });
        }

        #endregion

        #region 11. Camera settings

        [Theory]
        [InlineData("tsmiSettingGthreshold")]
        [InlineData("btnSetting")]
        public void CameraSettingsNeedARemovableDrive(string entry)
        {
            // This machine has no removable drive (mono lists only fixed ones), so the editor
            // stops at the drive check; the mutex it took is given back.
            Assert.Empty(new CardDriveSelectDialog().GetRemovableDrives());
            Start();
            // The same message must come twice. The second round shows it only if the first round
            // gave the mutex back.
            for (int i = 0; i < 2; i++)
            {
                Click(entry);
                Assert.Equal(Resources.MessageBoxNotFindDrive, Ui.AnswerMessageBox("OK"));
            }
            Assert.Empty(Ui.Get(() => Application.OpenForms.OfType<CardDriveSelectDialog>().ToList()));
        }

        #endregion

        #region 12. Viewer settings

        [Fact]
        public void ViewerSettingsAtFirstStartKeepTimeZoneAndSummerTime()
        {
            // All viewer settings are 0 and saved, and dispViewerSettings makes the window show
            // the viewer dialog when it comes up.
            SetViewerSettings(0, 0, 0, 0);
            Settings.Default.dispViewerSettings = true;
            StartShown();

            ViewerSettingDialog dialog = Ui.WaitForm<ViewerSettingDialog>();
            // The dialog is placed at the screen position of the open button's top left corner.
            Assert.Equal(Ui.Get(() => Ui.Find<PictureButton>(form, "btnOpenFile").PointToScreen(Point.Empty)), Ui.Get(() => dialog.Location));
            Ui.Run(() =>
            {
                Ui.Find<ComboBox>(dialog, "cmbTimeZone").SelectedIndex = 3;
                Ui.Find<ComboBox>(dialog, "cmbSummerTime").SelectedIndex = 1;
                Ui.Find<Button>(dialog, "btnOk").PerformClick();
            });
            Assert.True(Until(() => !dialog.Visible));
            Assert.False(Ui.Get(() => form.IsDisposed));
            Assert.False(Settings.Default.dispViewerSettings);

            // Closing saves the settings. After Reload, time zone and summer time must hold the
            // indexes chosen, 3 and 1, and the first-start flag must be off.
            Assert.True(CloseMain("OK"));
            Settings.Default.Reload();
            Assert.Equal(3, Settings.Default.iniTimeZone);
            Assert.Equal(1, Settings.Default.iniSummerTime);
            Assert.False(Settings.Default.dispViewerSettings);
        }

        [Fact]
        public void ViewerSettingsWithANewSpeedUnitRestartIntoIt()
        {
            SetViewerSettings(0, 0, 0, 0);
            Settings.Default.dispViewerSettings = true;
            StartShown();
            // With iniSpeedMeter at 0, SMeterAnalog is the meter shown.
            Assert.True(Ui.Get(() => Ui.Find<SMeterAnalog>(form, "sMeterAnalog").Visible));

            ViewerSettingDialog dialog = Ui.WaitForm<ViewerSettingDialog>();
            Ui.Run(() =>
            {
                // Index 1 picks another speed meter, which is what makes the window close and
                // save.
                Ui.Find<ComboBox>(dialog, "cmbSpeedMeter").SelectedIndex = 1;
                Ui.Find<Button>(dialog, "btnOk").PerformClick();
            });
            // The window closes by itself, saving the settings, and starts the program again.
            Assert.True(Until(() => form.IsDisposed));
            Settings.Default.Reload();
            // The flag is cleared as well as the meter changed, so the next start opens no viewer
            // dialog.
            Assert.NotEqual(0, Settings.Default.iniSpeedMeter);
            Assert.False(Settings.Default.dispViewerSettings);

            StartShown();
            // After the second start, SMeterMPHAnalog is the meter shown and SMeterAnalog is
            // hidden.
            Assert.True(Ui.Get(() => Ui.Find<SMeterMPHAnalog>(form, "sMeterMPHAnalog").Visible && !Ui.Find<SMeterAnalog>(form, "sMeterAnalog").Visible));
        }

        [Fact]
        public void ViewerSettingsCancelledAtFirstStartAreNotAskedAgain()
        {
            SetViewerSettings(0, 0, 0, 0);
            Settings.Default.dispViewerSettings = true;
            StartShown();
            ViewerSettingDialog dialog = Ui.WaitForm<ViewerSettingDialog>();
            Ui.Run(() =>
            {
                Ui.Find<ComboBox>(dialog, "cmbTimeZone").SelectedIndex = 3;
                Ui.Find<Button>(dialog, "btnCancel").PerformClick();
            });
            Assert.True(Until(() => !dialog.Visible));
            Assert.True(CloseMain("OK"));
            Settings.Default.Reload();
            // Cancel discards the time zone chosen, yet the first-start flag is still cleared, so
            // the dialog is not shown again.
            Assert.Equal(0, Settings.Default.iniTimeZone);
            Assert.False(Settings.Default.dispViewerSettings);
        }

        /// <summary>
        /// Stores the given values, with summer time 0, and saves them, so a started window reads
        /// these rather than what an earlier test left. Every call here passes 0 for all four.
        /// </summary>
        private static void SetViewerSettings(int language, int dateFormat, int timeZone, int speedMeter)
        {
            Settings.Default.iniLanguage = language;
            Settings.Default.iniDateFormat = dateFormat;
            Settings.Default.iniTimeZone = timeZone;
            Settings.Default.iniSummerTime = 0;
            Settings.Default.iniSpeedMeter = speedMeter;
            Settings.Default.Save();
        }

        #endregion

        #region 13. Help, About, Exit

        [Fact]
        public void HelpPausesAndOpensTheDownloadSite()
        {
            StartWithCard();
            Click("tsmiHelpHelp");
            // Process.Start(URL_DOWNLOAD_SITE) is the last step; on this machine nothing opens a
            // URL (mono finds no program of that name), so it fails and the handler says why.
            Assert.Equal(new System.ComponentModel.Win32Exception(2).Message, Ui.AnswerMessageBox("OK"));
            // The help job pauses playback even though opening the site fails.
            Assert.Equal(CommonConst.PlayStatus.Pause, Ui.Get(() => form.PlayMov.PlayStatus));
        }

        [Fact]
        public void AboutPausesAndShowsTheTitle()
        {
            StartWithCard();
            // The about dialog's title label must read APP_TITLE, and playback is paused while the
            // dialog is open.
            Click("tsmiHelpAbout");
            AboutDialog about = Ui.WaitForm<AboutDialog>();
            Assert.Equal(CommonConst.PlayStatus.Pause, Ui.Get(() => form.PlayMov.PlayStatus));
            Assert.Equal(CommonConst.APP_TITLE, Ui.Get(() => Ui.Find<Label>(about, "lblTitle").Text));
            Ui.Run(() => Ui.Find<Button>(about, "btnOk").PerformClick());
            Assert.True(Until(() => about.IsDisposed));
        }

        [Fact]
        public void ExitAsksFirstAndSavesTheSettings()
        {
            // Volume is saved as 50 first, so a 7 after exit can only come from exit saving it.
            Settings.Default.iniVolume = 50;
            Settings.Default.Save();
            StartWithCard();
            Ui.Run(() => form.PlayMov.Volume = 7);

            Click("tsmiFileExit");
            Assert.Equal(string.Format(Resources.MessageBoxExit, CommonConst.APP_TITLE), Ui.AnswerMessageBox("Cancel"));
            // Gives the window time to act on Cancel before the test checks that it is still open
            // and paused.
            Ui.Pump(300);
            Assert.False(Ui.Get(() => form.IsDisposed));
            Assert.Equal(CommonConst.PlayStatus.Pause, Ui.Get(() => form.PlayMov.PlayStatus));

            Click("tsmiFileExit");
            Assert.Equal(string.Format(Resources.MessageBoxExit, CommonConst.APP_TITLE), Ui.AnswerMessageBox("OK"));
            Assert.True(Until(() => form.IsDisposed));
            Settings.Default.Reload();
            // iniVolume is a decimal setting, hence 7m.
            Assert.Equal(7m, Settings.Default.iniVolume);
            // Exit also stores DIR_PATH_TMP as pathPrevTmp.
            Assert.Equal(CommonConst.DIR_PATH_TMP, Settings.Default.pathPrevTmp);
        }

        #endregion

        #region 14. Version check

        [Fact]
        public void NewerVersionOnStartPausesPlaybackAndSaysSo()
        {
            using (VersionServer server = new VersionServer())
            {
                // The window goes on while the check waits for its answer.
                StartWithCard();
                // Request holds the window's version request unanswered, and playback must still
                // be running meanwhile.
                System.Net.HttpListenerContext request = server.Request();
                Assert.Equal(CommonConst.PlayStatus.Play, Ui.Get(() => form.PlayMov.PlayStatus));

                server.Answer(request, 200, "99.0.0.0");
                Assert.Equal(string.Format(Resources.MessageBoxNewVersion, CommonConst.APP_TITLE), Ui.AnswerMessageBox("OK"));
                Assert.Equal(CommonConst.PlayStatus.Pause, Ui.Get(() => form.PlayMov.PlayStatus));
            }
        }

        /// <summary>
        /// An equal version with status 200, or an empty body with 404, must both leave no message
        /// box and playback running.
        /// </summary>
        [Theory]
        [InlineData(200, true)]
        [InlineData(404, false)]
        public void NoNewerVersionLetsPlaybackGoOn(int status, bool current)
        {
            using (VersionServer server = new VersionServer())
            {
                StartWithCard();
                System.Diagnostics.FileVersionInfo running = AppUtil.FileVerInfo;
                server.Answer(server.Request(), status, current
                    ? string.Format("{0}.{1}.{2}.{3}", running.FileMajorPart, running.FileMinorPart, running.FileBuildPart, running.FilePrivatePart) : "");
                // One second gives the check time to act on the answer before the test looks for a
                // message box form by its type name.
                System.Threading.Thread.Sleep(1000);
                Assert.False(Ui.Get(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm")));
                Assert.Equal(CommonConst.PlayStatus.Play, Ui.Get(() => form.PlayMov.PlayStatus));
            }
        }

        /// <summary>
        /// Answers the version check on a free port of this machine, set while it lives.
        /// </summary>
        private sealed class VersionServer : IDisposable
        {
            private readonly System.Net.HttpListener listener = new System.Net.HttpListener();
            private readonly System.Threading.Tasks.Task<System.Net.HttpListenerContext> request;

            public VersionServer()
            {
                // Port 0 makes the system choose a free loopback port. The port is read and the
                // socket stopped, so that HttpListener can bind the same number.
                System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
                free.Start();
                int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                string prefix = string.Format("http://127.0.0.1:{0}/", port);
                listener.Prefixes.Add(prefix);
                listener.Start();
                // The first request is awaited from the start, so a request that arrives before
                // Request is called is not missed.
                request = listener.GetContextAsync();
                // Points the variable named by VER_CHECK at ver.txt on this server. Each test
                // makes the server before starting the window.
                Environment.SetEnvironmentVariable(VER_CHECK, prefix + "ver.txt");
            }

            public System.Net.HttpListenerContext Request()
            {
                // Fails the test if no request arrives within 20 seconds.
                Assert.True(request.Wait(20000));
                return request.Result;
            }

            public void Answer(System.Net.HttpListenerContext context, int status, string body)
            {
                // The body is sent as ASCII; an empty body writes zero bytes.
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }

            public void Dispose()
            {
                // Sets VER_CHECK to NO_ANSWER before closing the listener, so later windows no
                // longer ask this server.
                Environment.SetEnvironmentVariable(VER_CHECK, NO_ANSWER);
                listener.Close();
            }
        }

        #endregion

        #region 15. Dealer mode

        [Fact]
        public void DealerModeStaysBehindThePassword()
        {
            Start();
            Button ghost = Ui.Get(() => Ui.Find<Button>(form, "btnGhost"));
            // Nine mouse clicks on btnGhost must not open the password dialog. The tenth does, so
            // it is posted and its dialog awaited.
            for (int i = 0; i < 9; i++)
            {
                ClickMouse(ghost);
            }
            Assert.Empty(Ui.Get(() => Application.OpenForms.OfType<PasswordDialog>().ToList()));
            Ui.Post(() => ClickMouse(ghost));
            PasswordDialog dialog = Ui.WaitForm<PasswordDialog>();
            Ui.Run(() =>
            {
                // A wrong password keeps the dialog open and fills lblMessage.
                Ui.Find<TextBox>(dialog, "txtPassword").Text = "guess";
                Ui.Find<Button>(dialog, "btnOk").PerformClick();
            });
            Assert.True(Ui.Get(() => dialog.Visible && Ui.Find<Label>(dialog, "lblMessage").Text != ""));
            // The border style is read before Cancel, to show that cancelling leaves the window as
            // it was and the tilt button hidden.
            FormBorderStyle border = Ui.Get(() => form.FormBorderStyle);
            Ui.Run(() => Ui.Find<Button>(dialog, "btnCancel").PerformClick());
            Assert.True(Until(() => !dialog.Visible));
            Assert.Equal(border, Ui.Get(() => form.FormBorderStyle));
            Assert.False(Ui.Get(() => Ui.Find<Button>(form, "btnSetTitl").Visible));
        }

        [Fact]
        public void TiltSettingsGoToThePlayerAndComeBack()
        {
            StartWithCard();
            // Dealer mode shows the tilt button; here it is shown without passing the gate.
            Button tilt = Ui.Get(() => Ui.Find<Button>(form, "btnSetTitl"));
            Ui.Run(() => tilt.Visible = true);

            Ui.Post(tilt.PerformClick);
            TiltSettingDialog dialog = Ui.WaitForm<TiltSettingDialog>();
            // The first open shows indexes 0, 0, 0.
            Assert.Equal(new[] { 0, 0, 0 }, Ui.Get(() => new[] { dialog.IndexofA, dialog.IndexofB, dialog.IndexofC }));
            Ui.Run(() =>
            {
                dialog.IndexofA = 3;
                dialog.IndexofB = 5;
                dialog.IndexofC = 2;
                Ui.Find<Button>(dialog, "btnOk").PerformClick();
            });
            Assert.True(Until(() => !dialog.Visible));
            // OK leaves the tilt button visible.
            Assert.True(Ui.Get(() => tilt.Visible));

            Ui.Post(tilt.PerformClick);
            // The second dialog is told apart from the first by reference, since the first may
            // still be listed among the forms.
            dialog = Ui.WaitForm<TiltSettingDialog>(d => d != dialog);
            // The second open shows 3, 5, 2, the values set through OK, which shows they went to
            // the player and came back.
            Assert.Equal(new[] { 3, 5, 2 }, Ui.Get(() => new[] { dialog.IndexofA, dialog.IndexofB, dialog.IndexofC }));
            Ui.Run(() => Ui.Find<Button>(dialog, "btnCancel").PerformClick());
        }

        /// <summary>
        /// A mouse click on a button. frmMain listens to btnGhost's MouseClick, which only a real
        /// mouse raises, so the protected OnMouseClick is called by reflection.
        /// </summary>
        private static void ClickMouse(Button button)
        {
            // Raises a left click, one click at point 5,5 inside the button, with wheel delta 0.
            Ui.Run(() => typeof(Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(button, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) }));
        }

        #endregion
    }
}
