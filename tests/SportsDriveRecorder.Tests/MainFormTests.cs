/*
 * Drives the real main window through a shared base class, which supplies the start helpers, the
 * Ui accessors, Until, Click, Open and SelectRow, and checks each job by reading the window's
 * controls and their private fields. Most tests open the sample card first, so the trip, chapter,
 * event and parking lists all have rows. Reads go through Ui.Get and actions through Ui.Run.
 * Ui.Post is used wherever a click may open a dialog or message box that the test must answer
 * afterwards. Private members of the map, the track bar and the G circle are reached by
 * reflection, so renaming those fields breaks these tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

using DataLibrary.Pictures.Types;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Dialogs;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;
using CameraScreen = DataLibrary.CommonConst.CameraScreen;
using Resources = SportsDriveRecorder.Properties.Resources;
using Settings = SportsDriveRecorder.Properties.Settings;

namespace SportsDriveRecorder.Tests
{
    /// <summary>
    /// The main window started as Program.Main starts it (issue "main form and program's start"),
    /// and jobs 1-7 of the main window, each driven from its own button, menu item or event on
    /// the sample card (tests/SampleCard: trip 1 at 12:00 with a shock at 7.5 s, trip 2 at 13:00
    /// with a parking event at 1 s, two 5 s chapters each, three cameras).
    /// </summary>
    public class MainFormTests : MainWindowTests
    {
        #region Start (Program.Main)

        /// <summary>
        /// Checks the empty start: the window's size, title, menu tree, buttons, tabs and zoom
        /// list. Closing must write the volume and temporary folder back to the saved settings.
        /// </summary>
        [Fact]
        public void MainFormLoadsWithItsControlsAndSavesSettingsOnClose()
        {
            // Start opens no card, so every assertion below sees the state before any source is
            // opened.
            Start();
            Assert.True(Ui.Get(() => form.Visible && form.Size == new Size(950, 730)));
            Assert.Equal(CommonConst.FMT_FORM_TITLE_DEFAULT, Ui.Get(() => form.Text));
            // Flattens the menu into each top-level item followed by its own drop-down items.
            // OfType drops separators, so only named menu items are compared, in order.
            string[] menu = Ui.Get(() => Ui.Find<MenuStrip>(form, "menuStrip").Items.OfType<ToolStripMenuItem>()
                .SelectMany(m => new[] { m.Name }.Concat(m.DropDownItems.OfType<ToolStripMenuItem>().Select(d => d.Name))).ToArray());
            Assert.Equal(new[] { "tsmiFile", "tsmiFileOpen", "tsmiSaveAs", "tsmiFileExit", "tsmiSetting", "tsmiSettingGthreshold", "tsmiSettingBackupDirectory",
                "tsmiBackup", "tsmiBackupBackup", "tsmiBackupCleanup", "tsmiHelp", "tsmiHelpHelp", "tsmiHelpAbout" }, menu);
            // Find must locate each button by name as a PictureButton, and NotNull fails if a name
            // or its type changes.
            foreach (string name in new[] { "btnOpenFile", "btnSave", "btnSetting", "btnSnapShot", "btnGoogleEarth", "btnMap", "btnMapHide", "btnPopup", "btnMaxG", "btnPlaybackScrn" })
            {
                Assert.NotNull(Ui.Get(() => Ui.Find<PictureButton>(form, name)));
            }
            // The tab names must come back in this order, which is the order of the four lists
            // that later tests select by name.
            Assert.Equal(new[] { "tabRec", "tabChapter", "tabEvent", "tabSurveillance" },
                Ui.Get(() => Ui.Find<Controls.TabControl>(form, "tabControl").TabPages.Cast<TabPage>().Select(t => t.Name).ToArray()));
            Assert.Equal(5, Ui.Get(() => Ui.Find<ComboBox>(form, "cmbZoom").Items.Count));
            // Nothing is open: the open button is the only way on, and the date shows no data.
            Assert.True(Ui.Get(() => Ui.Find<PictureButton>(form, "btnOpenFile").Enabled && !Ui.Find<PictureToggleButton>(form, "btnCut").Enabled));
            // With nothing loaded, the date label must show the no-data text for the date format
            // held in the saved settings, indexed by that setting cast to its enum.
            Assert.Equal(DataLibrary.Db.Types.DateFormatTypeUtil.NoDataDateFormatList[(DataLibrary.Db.Types.DateFormatType)Settings.Default.iniDateFormat],
                Ui.Get(() => Ui.Find<Label>(form, "lblDateTime").Text));

            // A volume of 7 is set before closing so the saved value can be told apart from one
            // left by an earlier run.
            Ui.Run(() => form.PlayMov.Volume = 7);
            // Nothing plays, so the window closes without asking.
            Ui.Post(form.Close);
            Assert.True(Until(() => form.IsDisposed));
            // Reload reads the settings back from storage, so these asserts see what the close
            // wrote and not values still held in memory.
            Settings.Default.Reload();
            Assert.Equal(7m, Settings.Default.iniVolume);
            // iniVolume is compared with the decimal 7m, so the saved type must stay decimal for
            // Equal to pass.
            Assert.Equal(CommonConst.DIR_PATH_TMP, Settings.Default.pathPrevTmp);
        }

        /// <summary>
        /// Opening the card must fill all four lists and start the first trip's first chapter as a
        /// movie.
        /// </summary>
        [Fact]
        public void OpenButtonFillsTripChapterEventAndParkingLists()
        {
            StartWithCard();
            // Expected counts: the card's two trips, the two chapters of the shown trip, the
            // single shock and the single parking event.
            Assert.Equal(new[] { 2, 2, 1, 1 }, Ui.Get(() => new[] { "dgvRec", "dgvChapter", "dgvEvent", "dgvSurveillance" }
                .Select(g => Ui.Find<System.Windows.Forms.DataGridView>(form, g).Rows.Count).ToArray()));
            Assert.Equal(CommonConst.PlayType.Movie, Ui.Get(() => form.PlayMov.PlayType));
            // The first chapter's file name carries the first trip's start time, so this confirms
            // that trip one is the one loaded.
            Assert.Contains("260101120000_M0001", Ui.Get(() => form.PlayMov.CurrentChapterData.PathMp4));
        }

        #endregion

        #region 1. Open and close a source

        /// <summary>
        /// Walks three ways into the player and one failure. A single card movie is opened through
        /// the menu, then the card's folder is opened as a backup through the button, then a text
        /// file is opened, which must close the current source.
        /// </summary>
        [Fact]
        public void OpenCardFileAndBackupFromButtonAndMenuThenClose()
        {
            StartWithCard();
            Assert.True(Ui.Get(() => Ui.Find<PictureButton>(form, "btnSave").Enabled));

            // One movie of the card from the PC, through the menu.
            string movie = Ui.Get(() => form.PlayMov.ChapterDataList[1].PathMp4);
            // Open presumably drives the source dialog with the given setup. The second chapter's
            // movie path is read from the player before this, so the test needs no fixed file
            // name.
            Open("tsmiFileOpen", d =>
            {
                Ui.Find<RadioButton>(d, "rdoPC").Checked = true;
                Ui.Find<TextBox>(d, "txtPC").Text = movie;
            });
            // A single PC file sets IsFileSelected, and the chosen path is remembered in
            // pathFilePC for the next open.
            Assert.True(Ui.Get(() => form.IsFileSelected));
            Assert.Equal(movie, Ui.Get(() => form.PlayMov.CurrentChapterData.PathMp4));
            // Settings are read directly here, so the open must have written the path straight
            // away, with no need to close the window.
            Assert.Equal(movie, Settings.Default.pathFilePC);
            Assert.False(Ui.Get(() => Ui.Find<PictureButton>(form, "btnSave").Enabled));

            // The card's MOVE folder as a backup under its root, through the button.
            Settings.Default.pathBackup = TestCard.Root;
            Open("btnOpenFile", d =>
            {
                Ui.Find<RadioButton>(d, "rdoBackup").Checked = true;
                Ui.Find<ComboBox>(d, "cmbBackup").SelectedItem = "MOVE";
            });
            // A backup folder is a set of trips again, not one file, so IsFileSelected goes back
            // to false and both trips are listed. Save stays off for this source too.
            Assert.False(Ui.Get(() => form.IsFileSelected));
            Assert.Equal(2, Ui.Get(() => Ui.Find<System.Windows.Forms.DataGridView>(form, "dgvRec").Rows.Count));
            Assert.False(Ui.Get(() => Ui.Find<PictureButton>(form, "btnSave").Enabled));

            // A file the viewer cannot play: the open source is closed first, then it says why.
            string text = Path.Combine(NewFolder(), "note.txt");
            File.WriteAllText(text, "x");
            // Unlike Open, the dialog is filled by hand here, because the message box that follows
            // must be answered before any other check.
            Click("btnOpenFile");
            MovieTypeSelectDialog dialog = Ui.WaitForm<MovieTypeSelectDialog>();
            Ui.Run(() =>
            {
                Ui.Find<RadioButton>(dialog, "rdoPC").Checked = true;
                Ui.Find<TextBox>(dialog, "txtPC").Text = text;
                Ui.Find<Button>(dialog, "btnOk").PerformClick();
            });
            // After OK, the player must be NotReady, the trip list empty and the title back to its
            // default, which shows the earlier source was closed.
            Assert.Equal(Resources.MessageBoxUnsupportFile, Ui.AnswerMessageBox("OK"));
            Assert.Equal(CommonConst.PlayStatus.NotReady, Ui.Get(() => form.PlayMov.PlayStatus));
            Assert.Equal(0, Ui.Get(() => Ui.Find<System.Windows.Forms.DataGridView>(form, "dgvRec").Rows.Count));
            Assert.Equal(CommonConst.FMT_FORM_TITLE_DEFAULT, Ui.Get(() => form.Text));
        }

        #endregion

        #region 2. Rows and tabs

        /// <summary>
        /// Selecting rows on each tab, and pressing the player's trip buttons, must move the
        /// player, the chart, the meter, the date and the map marker together.
        /// </summary>
        [Fact]
        public void RowsTabsAndTripButtonsMoveThePlayerMapChartsAndDate()
        {
            StartWithCard();
            string date = Ui.Get(() => Ui.Find<Label>(form, "lblDateTime").Text);
            Assert.Contains("2026.01.01 12:00:00", date);

            // Each chapter is 5 s, so chapter row 1 starts at 5000 ms. The player reports index 1
            // and value 5000, and the chapter grid's current row follows it to 1.
            SelectRow("tabChapter", "dgvChapter", 1, CommonConst.PlayType.Movie);
            Assert.Equal(new[] { 1, 5000, 1 }, Ui.Get(() => new[] { form.PlayMov.CurrentIndex, form.PlayMov.Value, Ui.Find<System.Windows.Forms.DataGridView>(form, "dgvChapter").CurrentRow.Index }));
            AssertFollows();
            Assert.Equal("0/1", ActiveChapterMarker());

            // Row 1 of the trip list is the 13:00 trip. The wait is met once TripMain owns the
            // player's chapters and the trip grid's current row is 1.
            SelectRow("tabRec", "dgvRec", 1, CommonConst.PlayType.Movie);
            Assert.True(Until(() => form.PlayMov.ChapterDataList[0].Parent == form.TripMain && Ui.Find<System.Windows.Forms.DataGridView>(form, "dgvRec").CurrentRow.Index == 1));
            Assert.Contains("13:00", Ui.Get(() => Ui.Find<Label>(form, "lblDateTime").Text));
            AssertFollows();
            // The second trip's first chapter has no fix and so no marker: none is highlighted.
            Assert.Null(ActiveChapterMarker());
            // Moving to the second chapter of the second trip must highlight that chapter's marker
            // as "1/1".
            SelectRow("tabChapter", "dgvChapter", 1, CommonConst.PlayType.Movie);
            Assert.Equal("1/1", ActiveChapterMarker());

            // Event and parking rows switch the play type, and the map highlights their markers,
            // labelled E0 and S0.
            SelectRow("tabEvent", "dgvEvent", 0, CommonConst.PlayType.Event);
            Assert.Equal("E0", Map<string>("activeMarker"));
            AssertFollows();
            SelectRow("tabSurveillance", "dgvSurveillance", 0, CommonConst.PlayType.Surveillance);
            Assert.Equal("S0", Map<string>("activeMarker"));

            // The player's previous and next trip buttons move along the trip list.
            SelectRow("tabRec", "dgvRec", 0, CommonConst.PlayType.Movie);
            // From trip 0, the last button jumps to trip 1, checked through the grid row and the
            // 13:00 file name. The first button then returns to trip 0.
            PanelButton("btnMovieLast");
            Assert.True(Until(() => Ui.Find<System.Windows.Forms.DataGridView>(form, "dgvRec").CurrentRow.Index == 1 && form.TripMain.ChapterDataList[0].PathMp4.Contains("260101130000")));
            PanelButton("btnMovieFirst");
            Assert.True(Until(() => Ui.Find<System.Windows.Forms.DataGridView>(form, "dgvRec").CurrentRow.Index == 0 && form.TripMain.ChapterDataList[0].PathMp4.Contains("260101120000")));
        }

        /// <summary>
        /// The line chart, the G circle, the meter and the date show the player's frame, and the
        /// map has a route and the car.
        /// </summary>
        private void AssertFollows()
        {
            // Until is used because the chart, meter and label update after the player. The
            // condition must hold at some pass before the wait ends.
            Assert.True(Until(() =>
            {
                PlayMoviePanel panel = form.PlayMov;
                VideoFrame frame = PictureDataUtil.GetCameraFrame(panel.ChapterDataList, panel.Value);
                // The line chart's value is the player's value shifted by LineChartHosei: added
                // for movies and subtracted for events and parking. For example, a value of 5000
                // with a shift of 300 gives 5300 in a movie and 4700 otherwise.
                return panel.Value + (panel.PlayType == CommonConst.PlayType.Movie ? panel.LineChartHosei : -panel.LineChartHosei) == Ui.Find<LineChart>(form, "lineChart").Value
                    && ((int)Math.Round(frame.Speed)).ToString() == Ui.Find<SMeterDigital>(form, "sMeterDigital").Text
                    && Ui.Find<Label>(form, "lblDateTime").Text.EndsWith(panel.ToString());
            }));
            // A route needs at least two points, hence Count greater than 1. hasCar confirms the
            // car marker is drawn.
            Assert.True(Map<ICollection>("polyline").Count > 1);
            Assert.True(Map<bool>("hasCar"));
        }

        #endregion

        #region 3. Playback controls, full screen, camera layout, zoom

        /// <summary>
        /// Covers play and pause across a chapter boundary, the full-screen round trip and the
        /// layout that follows, hiding and showing the in-vehicle camera, and zooming in and out.
        /// </summary>
        [Fact]
        public void PanelPlaysFullScreenCameraLayoutAndZoomFromTheWindow()
        {
            StartWithCard();
            PanelButton("btnMoviePause");
            Assert.True(Until(() => form.PlayMov.PlayStatus == CommonConst.PlayStatus.Pause));
            // Starting half a second before the 5000 ms boundary lets playback reach chapter 1
            // quickly, and the chapter grid must then select row 1.
            Ui.Run(() => form.PlayMov.Value = 4500);
            // Playing on into the next chapter moves the chapter list along.
            PanelButton("btnMoviePlay");
            Assert.True(Until(() => form.PlayMov.PlayStatus == CommonConst.PlayStatus.Play));
            Assert.True(Until(() => form.PlayMov.CurrentIndex == 1 && Ui.Find<System.Windows.Forms.DataGridView>(form, "dgvChapter").Rows[1].Selected));
            PanelButton("btnMoviePause");
            Assert.True(Until(() => form.PlayMov.PlayStatus == CommonConst.PlayStatus.Pause));

            // Full screen takes the player into its own window; the same button brings it back.
            Click("btnFullScreen");
            FullscreenDialog full = Ui.WaitForm<FullscreenDialog>();
            // The panel itself is moved: FindForm returns the full-screen dialog while full and
            // the main window after the toggle is clicked again.
            Assert.True(Until(() => form.PlayMov.FindForm() == full));
            // The toggle inside the full-screen dialog shares the main button's name and is
            // clicked on that dialog.
            Ui.Run(() => Ui.Find<PictureToggleButton>(full, "btnFullScreen").PerformClick());
            Assert.True(Until(() => full.IsDisposed && form.PlayMov.FindForm() == form));
            // Back in the window, the charts lie below the player again and leave its buttons in sight.
            Assert.True(Until(() =>
            {
                // Screen rectangles are compared because the play button sits inside the panel,
                // while the bottom panel belongs to the form.
                Control bottom = Ui.Find<Control>(form, "pnlBottom");
                Control button = Ui.Find<PictureButton>(form.PlayMov, "btnMoviePlay");
                Rectangle play = button.RectangleToScreen(new Rectangle(Point.Empty, button.Size));
                // Three conditions must hold: the panel's host does not overlap the bottom panel,
                // the play button is not covered by it, and the play button lies inside the form's
                // client area.
                return !Ui.Find<Control>(form, "pnlPlayMoviePanel").Bounds.IntersectsWith(bottom.Bounds)
                    && !bottom.RectangleToScreen(bottom.ClientRectangle).IntersectsWith(play)
                    && form.RectangleToScreen(form.ClientRectangle).Contains(play);
            }));

            // The camera-layout dialog hides the in-vehicle camera's screen and shows it again.
            SetCamera("chkInvehicle", false);
            // Hiding the in-vehicle camera turns off the right-hand screen, clears
            // IsInvehicleCameraChecked and saves false to invehicleCamera. The left-hand screen
            // stays visible.
            Assert.True(Ui.Get(() => !form.PlayMov.PlayMovieRight.Visible && !form.IsInvehicleCameraChecked && form.PlayMov.PlayMovieLeft.Visible));
            Assert.False(Settings.Default.invehicleCamera);
            SetCamera("chkInvehicle", true);
            // When shown again, LocateCamera must report the in-vehicle screen at slot 2.
            Assert.True(Until(() => form.PlayMov.PlayMovieRight.Visible && form.IsInvehicleCameraChecked && form.PlayMov.LocateCamera(CameraScreen.InVehicle) == 2));

            // Zoom: the button opens the list, x2.0 zooms and x1.0 goes back.
            Click("btnZoom");
            ComboBox zoom = Ui.Get(() => Ui.Find<ComboBox>(form, "cmbZoom"));
            Assert.True(Until(() => zoom.Visible));
            // Index 1 is x2.0. While zoomed, the zoom toggle is checked and cutting is disabled.
            // Index 0 is x1.0 and turns both back.
            Ui.Run(() => zoom.SelectedIndex = 1);
            Assert.True(Until(() => form.PlayMov.IsZoom() && Ui.Find<PictureToggleButton>(form, "btnZoom").Checked && !Ui.Find<PictureToggleButton>(form, "btnCut").Enabled));
            Ui.Run(() => zoom.SelectedIndex = 0);
            Assert.True(Until(() => !form.PlayMov.IsZoom() && Ui.Find<PictureToggleButton>(form, "btnCut").Enabled));
        }

        /// <summary>
        /// Opens the camera-layout dialog from its button, sets one check box by name and confirms
        /// with OK.
        /// </summary>
        private void SetCamera(string check, bool on)
        {
            Click("btnPlaybackScrn");
            PlaybackScreenSettingDialog dialog = Ui.WaitForm<PlaybackScreenSettingDialog>();
            Ui.Run(() =>
            {
                Ui.Find<CheckBox>(dialog, check).Checked = on;
                Ui.Find<Button>(dialog, "btnOk").PerformClick();
            });
            // Either a hidden or a disposed dialog counts as closed, so the wait accepts both.
            Assert.True(Until(() => dialog.IsDisposed || !dialog.Visible));
        }

        #endregion

        #region 4. Map

        /// <summary>
        /// The car marker must move with the player, a click on a marker must switch the player to
        /// that marker's trip or event, and the map must hide, show, pop out and dock back.
        /// </summary>
        [Fact]
        public void MapFollowsPlaybackAndItsMarkersAndButtonsWork()
        {
            StartWithCard();
            Assert.True(Map<ICollection>("polyline").Count > 1);
            double lat = Map<double>("carLat");
            // 4000 ms is in the first chapter. The car's latitude must change from its start and
            // match that frame's latitude.
            Ui.Run(() => form.PlayMov.Value = 4000);
            VideoFrame frame = Ui.Get(() => PictureDataUtil.GetCameraFrame(form.PlayMov.ChapterDataList, 4000));
            Assert.True(Until(() => Map<double>("carLat") != lat));
            // The frame's latitude goes through KmlUtil.ConvS2D with 6 places, and the comparison
            // is made to 4 decimal places.
            Assert.Equal(KmlUtil.ConvS2D(frame.Latitude, 6), Map<double>("carLat"), 4);

            // A click on the shock's marker plays the shock from the event tab.
            ClickMarker(m => (MarkerTypeOf(m) == WebMapControl.MarkerType.EVENT_TIME));
            // Playing the shock switches the play type to Event and selects the event tab.
            Assert.True(Until(() => form.PlayMov.PlayType == CommonConst.PlayType.Event && Ui.Find<Controls.TabControl>(form, "tabControl").SelectedTab.Name == "tabEvent"));
            // A click on a chapter of the second trip plays that trip from the chapter tab.
            ClickMarker(m => (int)m.GetType().GetField("TripIndex").GetValue(m) == 1);
            // A chapter marker of trip 1 selects trip row 1 and opens the chapter tab rather than
            // the trip tab.
            Assert.True(Until(() => form.PlayMov.PlayType == CommonConst.PlayType.Movie && Ui.Find<System.Windows.Forms.DataGridView>(form, "dgvRec").CurrentRow.Index == 1
                && Ui.Find<Controls.TabControl>(form, "tabControl").SelectedTab.Name == "tabChapter"));

            // Hide and show, then pop out into a window and dock again.
            Click("btnMapHide");
            Assert.True(Until(() => !Ui.Find<Panel>(form, "pnlMap").Visible && Ui.Find<Panel>(form, "pnlMapButton").Visible));
            Click("btnMap");
            Assert.True(Until(() => Ui.Find<Panel>(form, "pnlMap").Visible && !Ui.Find<Panel>(form, "pnlMapButton").Visible));
            Click("btnPopup");
            // The popup is found among CustomDialog windows as the one that holds a WebMapControl,
            // so another CustomDialog that is open does not match.
            Form popup = Ui.WaitForm<CustomDialog>(f => Ui.Descendants(f).OfType<WebMapControl.WebMapControl>().Any());
            Assert.False(Ui.Get(() => Ui.Find<Panel>(form, "pnlMap").Visible));
            // The popup's own button docks the map again. The control must then sit back inside
            // pnlMap and the popup must be hidden.
            Ui.Run(() => Ui.Find<Button>(popup, "btnPopup").PerformClick());
            Assert.True(Until(() => !popup.Visible && Ui.Find<Panel>(form, "pnlMap").Visible && Ui.Find<Panel>(form, "pnlMap").Contains(Ui.Find<WebMapControl.WebMapControl>(form, "webMapControl"))));
        }

        /// <summary>
        /// Reads the marker's public Type field by reflection, because the marker's type is not
        /// named in this class.
        /// </summary>
        private static WebMapControl.MarkerType MarkerTypeOf(object marker)
        {
            return (WebMapControl.MarkerType)marker.GetType().GetField("Type").GetValue(marker);
        }

        /// <summary>
        /// Clicks the first drawn marker that matches, where the map draws it.
        /// </summary>
        private void ClickMarker(Func<object, bool> match)
        {
            // Posted so the test does not wait on the click's handler, which may start playback or
            // change tabs.
            Ui.Post(() =>
            {
                WebMapControl.WebMapControl map = Ui.Find<WebMapControl.WebMapControl>(form, "webMapControl");
                const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
                // First throws if no drawn marker matches, so each caller must pick a marker that
                // the sample card surely has.
                object marker = ((IEnumerable)typeof(WebMapControl.WebMapControl).GetField("markers", flags).GetValue(map)).Cast<object>().First(match);
                object[] center = { 0d, 0d };
                // The call writes the view centre back into the array, as reflection does for ref
                // or out parameters. Its two slots are then passed to Project.
                typeof(WebMapControl.WebMapControl).GetMethod("GetViewCenter", flags).Invoke(map, center);
                // Project turns the marker's latitude and longitude into control pixels about that
                // centre, so the click lands where the marker is drawn.
                PointF p = (PointF)typeof(WebMapControl.WebMapControl).GetMethod("Project", flags).Invoke(map, new object[] {
                    marker.GetType().GetField("Lat").GetValue(marker), marker.GetType().GetField("Lng").GetValue(marker), center[0], center[1] });
                // OnMouseClick is protected on Control, so it is reached by reflection. The map's
                // own override runs through the virtual call.
                typeof(Control).GetMethod("OnMouseClick", flags).Invoke(map, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)p.X, (int)p.Y, 0) });
            });
        }

        #endregion

        #region 5. Meters, line chart, G circle

        /// <summary>
        /// With the MPH meter shown, a press and release on the line chart must move the player.
        /// The MPH meter and G circle must follow, and the max-G button must step and save its
        /// value.
        /// </summary>
        [Fact]
        public void MetersInMphChartScrubbingAndMaxGFromTheWindow()
        {
            // dispMaxG is set before start so the G circle opens at 2.5, and the first two steps
            // then reach 3.0 and wrap to 0.5.
            Settings.Default.dispMaxG = 2.5;
            // With these start arguments, the MPH meter is shown and the km/h meter hidden, as the
            // next assert requires.
            StartWithCard(null, 1);
            Assert.True(Ui.Get(() => Ui.Find<SMeterMPHDigital>(form, "sMeterMPHDigital").Visible && !Ui.Find<SMeterDigital>(form, "sMeterDigital").Visible));

            // A drag on the line chart moves the player; the meter and the G circle follow.
            LineChart chart = Ui.Get(() => Ui.Find<LineChart>(form, "lineChart"));
            // A point two thirds across the chart is well past 2000 ms, so the move away from the
            // start is large enough to detect.
            Point at = Ui.Get(() => new Point(chart.Width * 2 / 3, chart.Height / 2));
            int value = Ui.Get(() => chart.GetLocationToX(at));
            Assert.True(value > 2000);
            ChartMouse(chart, "OnMouseDown", at);
            ChartMouse(chart, "OnMouseUp", at);
            // The player's value plus LineChartHosei must land within 100 ms of the chart time
            // under the pointer, allowing for snapping to frames.
            Assert.True(Until(() => Math.Abs(form.PlayMov.Value + form.PlayMov.LineChartHosei - value) <= 100));
            Ui.Run(() =>
            {
                VideoFrame frame = PictureDataUtil.GetCameraFrame(form.PlayMov.ChapterDataList, form.PlayMov.Value);
                Assert.Equal(((int)Math.Round(frame.SpeedMPH)).ToString(), Ui.Find<SMeterMPHDigital>(form, "sMeterMPHDigital").Text);
                // Assert.Same requires the G circle's marker frame to be the very frame object
                // that the player's position maps to, not just an equal copy.
                Assert.Same(frame, typeof(CircleChart).GetField("markerFrame", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Ui.Find<CircleChart>(form, "circleChart")));
            });

            // Max-G steps by 0.5 G and wraps after 3 G.
            Assert.Equal(2.5, Ui.Get(() => Ui.Find<CircleChart>(form, "circleChart").MaxG));
            // 2.5 + 0.5 gives 3.0. One more step passes 3 G and wraps to 0.5, which is also
            // written to dispMaxG.
            Click("btnMaxG");
            Assert.True(Until(() => Ui.Find<CircleChart>(form, "circleChart").MaxG == 3.0));
            Click("btnMaxG");
            Assert.True(Until(() => Ui.Find<CircleChart>(form, "circleChart").MaxG == 0.5));
            Assert.Equal(0.5, Settings.Default.dispMaxG);
        }

        /// <summary>
        /// Sends a left-button mouse event at the given point to the chart's protected handler,
        /// named by the caller.
        /// </summary>
        private static void ChartMouse(LineChart chart, string handler, Point at)
        {
            // Looked up on Control, but the virtual call reaches LineChart's override, if it has
            // one.
            Ui.Run(() => typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(chart, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0) }));
        }

        #endregion

        #region 6. Stopwatch

        /// <summary>
        /// Stopwatch marks read from the track bar must match the player positions at which start,
        /// lap and stop were pressed. Changing trips must ask first, and an OK must reset the
        /// stopwatch.
        /// </summary>
        [Fact]
        public void StopwatchLapsShowInThePlayerAndATripChangeAsksFirst()
        {
            StartWithCard();
            Click("btnStopWatch");
            StopWatchDialog watch = Ui.WaitForm<StopWatchDialog>();
            // Start at 1000, lap at 3000 and stop at 4500. The track bar's private fields hold
            // these positions, and the lap list holds only the 3000.
            Ui.Run(() => form.PlayMov.Value = 1000);
            Ui.Run(() => Ui.Find<Button>(watch, "btnStartStop").PerformClick());
            Ui.Run(() => form.PlayMov.Value = 3000);
            Ui.Run(() => Ui.Find<Button>(watch, "btnLapReset").PerformClick());
            Ui.Run(() => form.PlayMov.Value = 4500);
            Ui.Run(() => Ui.Find<Button>(watch, "btnStartStop").PerformClick());
            Assert.Equal(StopWatchStatus.Stop, Ui.Get(() => watch.Status));
            Assert.Equal(new List<int> { 3000 }, Bar<List<int>>("stopWatchLaps"));
            Assert.Equal(new[] { 1000, 4500 }, new[] { Bar<int>("stopWatchStart"), Bar<int>("stopWatchStop") });
            Assert.Equal(StopWatchStatus.Stop, Bar<StopWatchStatus>("stopWatchStatus"));

            // Another trip would lose the laps: Cancel keeps the trip, OK on the same row then resets and changes.
            ClickRowNoWait("tabRec", "dgvRec", 1);
            // Cancel must leave trip row 0 both current and the only selected row, keep the 12:00
            // files loaded and leave the stopwatch stopped.
            Assert.Equal(new[] { Resources.MessageBoxQuestionStopWatch }, AnswerAll("Cancel"));
            Assert.Contains("260101120000", Ui.Get(() => form.PlayMov.ChapterDataList[0].PathMp4));
            Assert.Equal(new[] { 0, 0 }, Ui.Get(() => new[] { Ui.Find<System.Windows.Forms.DataGridView>(form, "dgvRec").CurrentRow.Index,
                Ui.Find<System.Windows.Forms.DataGridView>(form, "dgvRec").SelectedRows.Cast<DataGridViewRow>().Single().Index }));
            Assert.Equal(StopWatchStatus.Stop, Ui.Get(() => watch.Status));
            // The same row is clicked again so that OK, not a new selection, decides the change.
            ClickRowNoWait("tabRec", "dgvRec", 1);
            Assert.Equal(new[] { Resources.MessageBoxQuestionStopWatch }, AnswerAll("OK"));
            Assert.True(Until(() => form.PlayMov.ChapterDataList.Count > 0 && form.PlayMov.ChapterDataList[0].PathMp4.Contains("260101130000")));
            // After OK the stopwatch is back to Ready, its laps are cleared and trip 2 is loaded.
            // Pressing the stopwatch button once more hides the dialog.
            Assert.Equal(StopWatchStatus.Ready, Ui.Get(() => watch.Status));
            Assert.Empty(Bar<List<int>>("stopWatchLaps"));
            Click("btnStopWatch");
            Assert.True(Until(() => !watch.Visible));
        }

        /// <summary>
        /// Answers the message boxes that open one after another, and returns their texts.
        /// </summary>
        private static List<string> AnswerAll(string answer)
        {
            // The first box is answered without checking, because the caller has just opened it.
            List<string> texts = new List<string> { Ui.AnswerMessageBox(answer) };
            // Loops while a visible MessageBoxForm appears within the wait given to Until. An
            // empty list is never returned, since the first answer is always added.
            while (Until(() => Application.OpenForms.Cast<Form>().Any(f => f.Visible && f.GetType().Name == "MessageBoxForm"), 1000))
            {
                texts.Add(Ui.AnswerMessageBox(answer));
            }
            return texts;
        }

        /// <summary>
        /// Reads a private field of the first PlayTrackBar inside the player. The cast throws if
        /// the field's type differs from T.
        /// </summary>
        private T Bar<T>(string field)
        {
            return Ui.Get(() => (T)typeof(PlayTrackBar).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(Ui.Descendants(form.PlayMov).OfType<PlayTrackBar>().First()));
        }

        /// <summary>
        /// Clicks a row of a list on its tab with the mouse, without waiting (it may ask first).
        /// </summary>
        private void ClickRowNoWait(string tab, string grid, int row)
        {
            // Posted rather than run, because the click may show a question that blocks until the
            // caller answers it.
            Ui.Post(() =>
            {
                Ui.Find<Controls.TabControl>(form, "tabControl").SelectedTab = Ui.Find<TabPage>(form, tab);
                System.Windows.Forms.DataGridView dgv = Ui.Find<System.Windows.Forms.DataGridView>(form, grid);
                // The first visible cell is used because hidden columns have no display rectangle.
                // The click goes to the middle of that cell.
                Rectangle cell = dgv.GetCellDisplayRectangle(dgv.Rows[row].Cells.Cast<DataGridViewCell>().First(c => c.Visible).ColumnIndex, row, true);
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
                foreach (string handler in new[] { "OnMouseDown", "OnMouseUp" })
                {
                    // Down then up, in that order, is what the grid's handlers treat as a click,
                    // so a selection change and any question that follows come from a real mouse
                    // path.
                    typeof(System.Windows.Forms.DataGridView).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dgv, new object[] { click });
                }
            });
        }

        #endregion

        #region 7. Cut

        /// <summary>
        /// Two presses of the cut button mark a range, and the export dialog writes it with the
        /// chosen subtitles. Reopening the file must play it as a cut video with those subtitle
        /// flags and about the range's length.
        /// </summary>
        [Fact]
        public void CutExportsTheRangeWithTheChosenSubtitlesAndPlaysAsACut()
        {
            string dir = NewFolder();
            StartWithCard();
            // The first press at 1000 ms starts frame selection, and the toggle stays checked
            // until the export ends.
            Ui.Run(() => form.PlayMov.Value = 1000);
            Click("btnCut");
            Assert.True(Until(() => form.PlayMov.SelectFrame && Ui.Find<PictureToggleButton>(form, "btnCut").Checked));
            Ui.Run(() => form.PlayMov.Value = 4000);

            // The second press at 4000 ms ends the range at 3000 ms long and opens the export
            // dialog.
            Click("btnCut");
            ExportMovieDialog dialog = Ui.WaitForm<ExportMovieDialog>();
            Ui.Run(() =>
            {
                Ui.Find<TextBox>(dialog, "txtFolder").Text = dir;
                Ui.Find<TextBox>(dialog, "txtFileName").Text = "cut";
                Ui.Find<CheckBox>(dialog, "cbDatetime").Checked = true;
                Ui.Find<CheckBox>(dialog, "cbSpeed").Checked = true;
                Ui.Find<CheckBox>(dialog, "cbAcceleration").Checked = false;
                Ui.Find<CheckBox>(dialog, "cbPoint").Checked = false;
                Ui.Find<Button>(dialog, "btnOk").PerformClick();
            });
            // The export runs before the save message appears, so this box is answered with a much
            // larger limit than other waits here.
            Assert.Equal(Resources.MessageBoxSave, Ui.AnswerMessageBox("OK", 120000));
            string cut = Path.Combine(dir, "cut.mp4");
            Assert.True(File.Exists(cut));
            Assert.Equal(cut, Settings.Default.pathDirCut);
            // The chosen file path is saved as pathDirCut, and selection mode is left once the
            // export finishes.
            Assert.True(Until(() => !form.PlayMov.SelectFrame && !Ui.Find<PictureToggleButton>(form, "btnCut").Checked));

            // The exported file is opened as a PC file, so the player reads the cut's own info,
            // not the card's.
            Open("btnOpenFile", d =>
            {
                Ui.Find<RadioButton>(d, "rdoPC").Checked = true;
                Ui.Find<TextBox>(d, "txtPC").Text = cut;
            });
            Ui.Run(() =>
            {
                VideoInfo video = form.PlayMov.CurrentPictureData.Video;
                Assert.True(video.IsCutVideo);
                // The flags match the dialog's choices: date and speed on, acceleration and point
                // off.
                Assert.Equal(new[] { true, true, false, false }, new[] { video.IsDatetime, video.IsSpeed, video.IsAcceleration, video.IsPoint });
                // The range was 4000 - 1000 = 3000 ms, and the cut's length may differ by up to
                // 500 ms either way.
                Assert.InRange(form.PlayMov.EndValue - form.PlayMov.MinValue, 2500, 3500);
            });
        }

        #endregion


        #region Helpers

        /// <summary>
        /// Reads a private field of the window's map by name. The cast throws if the field holds
        /// another type.
        /// </summary>
        private T Map<T>(string field)
        {
            return Ui.Get(() =>
            {
                WebMapControl.WebMapControl map = Ui.Find<WebMapControl.WebMapControl>(form, "webMapControl");
                // GetField returns null for a misspelt name, and reading from that null fails this
                // call.
                return (T)typeof(WebMapControl.WebMapControl).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(map);
            });
        }

        /// <summary>
        /// "trip/chapter" of the drawn chapter marker that the map highlights, or null.
        /// </summary>
        private string ActiveChapterMarker()
        {
            // Looks for a chapter-time marker whose Label equals the map's active label, and
            // formats its trip and chapter indexes as "trip/chapter".
            string active = Map<string>("activeMarker");
            // SingleOrDefault gives null when no chapter marker is active, as when an event marker
            // is highlighted. It throws if two chapter markers share the active label.
            return Map<IEnumerable>("markers").Cast<object>().Where(m => (string)m.GetType().GetField("Label").GetValue(m) == active && MarkerTypeOf(m) == WebMapControl.MarkerType.CHAPTER_TIME)
                .Select(m => m.GetType().GetField("TripIndex").GetValue(m) + "/" + m.GetType().GetField("ChapterIndex").GetValue(m)).SingleOrDefault();
        }

        /// <summary>
        /// Clicks a named button inside the player panel, not on the form.
        /// </summary>
        private void PanelButton(string name)
        {
            // Posted so a click that starts playback or loads another trip does not hold the test.
            // Callers then wait with Until.
            Ui.Post(() => Ui.Find<PictureButton>(form.PlayMov, name).PerformClick());
        }

        #endregion
    }
}
