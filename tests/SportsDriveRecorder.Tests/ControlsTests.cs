/*
 * Tests the project's meter, G-circle, line-chart, backup-tree and list-grid controls against the
 * sample card by drawing them and checking pixel colours. Each test opens the card with
 * TestCard.Open outside the UI callback and builds, drives and disposes the controls inside
 * Ui.Run, so the card outlives every control. The builders NewAnalog, NewCircle and NewLineChart
 * fix sizes, centres and colours, which lets the tests compute where a hand, marker or line must
 * appear. Drag and Mouse call protected mouse handlers by reflection. Draw renders a control to a
 * bitmap, and HasColor, CountColor and ColumnOf search that bitmap with the channel tolerance in
 * Same.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using DataLibrary.Pictures.Types;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;
using Xunit;

using PlayStatus = SportsDriveRecorder.Const.CommonConst.PlayStatus;

namespace SportsDriveRecorder.Tests
{
    /// <summary>
    /// The project's own controls fed with the sample card's frames (tests/SampleCard: trip 1 runs
    /// 0..10000 ms at 40 + 20 sin(2πt/10) km/h with a shock of (-0.85, 0.3) G at 7500 ms; trip 2 has
    /// no GPS fix in its first second).
    /// </summary>
    public class ControlsTests
    {
        #region 速度メーター

        /// <summary>
        /// Trip 1 at 2500 ms runs at 40 + 20·sin(2π·2.5/10) = 40 + 20·sin(π/2) = 60 km/h, which is
        /// the largest speed the curve reaches.
        /// </summary>
        [Fact]
        public void SpeedMetersShowFrameSpeedInKmhAndMph()
        {
            using (CardData card = TestCard.Open())
            {
                VideoFrame frame = PictureDataUtil.GetCameraFrame(card.TripList[0].ChapterDataList, 2500);
                Ui.Run(() =>
                {
                    // The four meters are created, drawn and disposed inside the same Ui.Run call,
                    // so each one lives only for these checks.
                    using (var kmh = new SMeterDigital())
                    using (var mph = new SMeterMPHDigital())
                    using (var analog = NewAnalog(new SMeterAnalog()))
                    using (var analogMph = NewAnalog(new SMeterMPHAnalog()))
                    {
                        // Passing false sets the value at once; the animated path is the one
                        // AnimatedDigitalMeterReachesSpeedAfterDuration covers, so the Text checks
                        // below can run straight away.
                        kmh.SetContents(frame, false);
                        mph.SetContents(frame, false);
                        analog.SetContents(frame, false);
                        analogMph.SetContents(frame, false);

                        // 60 km/h = 37.3 mph
                        Assert.Equal("60", kmh.Text);
                        // 60 / 1.609 ≈ 37.3 mph, and the text shows only the whole number.
                        Assert.Equal("37", mph.Text);
                        // the designer's dials: -109° at 0, +109° at 180 km/h or 110 mph
                        Assert.True(HasColor(analog, AnalogPoint(-109 + 218 * 60 / 180.0, 70), Color.Red));
                        // 37.3 mph gives -109 + 218·37.3/110 ≈ -35.1°, almost the same spot as 60
                        // km/h on the km/h dial.
                        Assert.True(HasColor(analogMph, AnalogPoint(-109 + 218 * 37.3 / 110, 70), Color.Red));
                        // The rest position at -109° must have no red left on it, which shows the
                        // hand was moved and not also drawn at 0.
                        Assert.False(HasColor(analog, AnalogPoint(-109, 70), Color.Red));
                    }
                });
            }
        }

        /// <summary>
        /// A frame with no GPS fix turns the GPS-off hand; ClearContents puts the hand back to
        /// 0 as with no fix.
        /// </summary>
        [Theory]
        [InlineData(0, 2500, false, "Red")]
        [InlineData(1, 500, false, "Blue")]
        [InlineData(0, 2500, true, "Blue")]
        public void AnalogMeterTurnsGpsOffHandWithoutFix(int trip, int ms, bool clear, string hand)
        {
            // The three cases are: trip 1 at 2500 ms with GPS, drawn in the red GPS-on image; trip
            // 2 at 500 ms without GPS, drawn in the blue GPS-off image; and the same GPS frame
            // followed by ClearContents, drawn blue at the 0 position.
            using (CardData card = TestCard.Open())
            {
                // The speed for the expected angle comes from the same frame that is passed to
                // SetContents, so the test does not need to know trip 2's speed.
                VideoFrame frame = PictureDataUtil.GetCameraFrame(card.TripList[trip].ChapterDataList, ms);
                Ui.Run(() =>
                {
                    using (var meter = NewAnalog(new SMeterAnalog()))
                    using (var gpsOn = SolidBitmap(4, 80, Color.Red))
                    using (var gpsOff = SolidBitmap(4, 80, Color.Blue))
                    {
                        // The solid 4x80 bitmaps replace the plain red line from NewAnalog, so the
                        // colour found shows which hand image was drawn.
                        meter.HandImage = gpsOn;
                        meter.HandImageGpsOff = gpsOff;
                        // (2, 78) is the bottom middle of the 4x80 images. The image therefore
                        // reaches about 78 px from the meter centre, and the check at radius 50
                        // falls on it.
                        meter.PosHandCenter = new Point(2, 78);
                        meter.SetContents(frame, false);
                        if (clear)
                        {
                            meter.ClearContents();
                        }

                        // A cleared meter is expected at -109°, the 0 km/h angle. Otherwise the
                        // speed maps linearly over 218° for 180 km/h, so 60 km/h lands at about
                        // -36.3°.
                        double angle = clear ? -109 : -109 + 218 * frame.Speed / 180;
                        // InlineData cannot carry a Color, so the hand's colour is passed by name
                        // and turned back with Color.FromName.
                        Assert.True(HasColor(meter, AnalogPoint(angle, 50), Color.FromName(hand)));
                    }
                });
            }
        }

        /// <summary>
        /// While playing, frmMain animates the meters: the number counts to the new speed over
        /// Duration ms.
        /// </summary>
        [Fact]
        public void AnimatedDigitalMeterReachesSpeedAfterDuration()
        {
            using (CardData card = TestCard.Open())
            {
                VideoFrame frame = PictureDataUtil.GetCameraFrame(card.TripList[0].ChapterDataList, 2500);
                // Ui.Get builds the meter on the UI thread and returns it, so the meter can
                // outlive a single callback and be read again after Ui.Pump.
                var meter = Ui.Get(() => new SMeterDigital { Duration = 300 });
                try
                {
                    Ui.Run(() => meter.SetContents(frame, true));
                    // Right after the animated SetContents the number has not yet counted up to
                    // 60.
                    Assert.NotEqual("60", Ui.Get(() => meter.Text));
                    // Pumping for 600 ms, twice the 300 ms Duration, gives the animation time to
                    // finish before the text is read again.
                    Ui.Pump(600);
                    Assert.Equal("60", Ui.Get(() => meter.Text));
                }
                finally
                {
                    // Dispose runs in finally and on the UI thread, so the meter is released even
                    // when an assertion fails.
                    Ui.Run(meter.Dispose);
                }
            }
        }

        /// <summary>
        /// A 200x200 meter centred in the middle whose hand is a red line of 90 px (no images).
        /// </summary>
        private static T NewAnalog<T>(T meter) where T : SMeterAnalog
        {
            // A 200x200 control with its centre at (100, 100) matches the centre that AnalogPoint
            // assumes.
            meter.Size = new Size(200, 200);
            meter.BackColor = Color.Black;
            meter.PosMeterCenter = new Point(100, 100);
            meter.MeterRadius = 90;
            // With no hand image set, the hand is drawn as a line in BackColorHand. Red keeps it
            // apart from the black background.
            meter.BackColorHand = Color.Red;
            // The mph meter derives from SMeterAnalog but is calibrated through its own mile
            // properties, so it is checked for first. The km/h properties are used only for the
            // plain meter.
            var mph = meter as SMeterMPHAnalog;
            if (mph != null)
            {
                // -109 and +109 give the 218° sweep that the angle formulas in the tests use.
                mph.RevisionAngleHand_0mile = -109;
                mph.RevisionAngleHand_110mile = 109;
            }
            else
            {
                meter.RevisionAngleHand_0km = -109;
                meter.RevisionAngleHand_180km = 109;
            }
            return meter;
        }

        /// <summary>
        /// The point <paramref name="radius"/> px from the meter's centre at an angle clockwise
        /// from straight up.
        /// </summary>
        private static PointF AnalogPoint(double degrees, double radius)
        {
            // Angles are measured clockwise from straight up. Sine gives x, and cosine is
            // subtracted from y because screen y grows downward. For example, 90° at radius 70
            // gives (170, 100) and 0° gives (100, 30).
            double rad = degrees * Math.PI / 180;
            return new PointF((float)(100 + radius * Math.Sin(rad)), (float)(100 - radius * Math.Cos(rad)));
        }

        #endregion

        #region G円グラフ

        /// <summary>
        /// The frame at 1250 ms is drawn with MaxG 0.5 and 1.0. Doubling MaxG should halve the
        /// marker's distance from the centre.
        /// </summary>
        [Theory]
        [InlineData(0.5)]
        [InlineData(1.0)]
        public void GCirclePlacesFrameGWithinMaxG(double maxG)
        {
            using (CardData card = TestCard.Open())
            {
                List<ChapterData> chapters = card.TripList[0].ChapterDataList;
                VideoFrame frame = PictureDataUtil.GetCameraFrame(chapters, 1250);
                Ui.Run(() =>
                {
                    using (var chart = NewCircle(maxG))
                    {
                        // SetContents takes the whole chapter list, and SetMarkerValue then picks
                        // the position to mark by milliseconds and play status.
                        chart.SetContents(chapters);
                        chart.SetMarkerValue(1250, PlayStatus.Pause);

                        // the circle (radius 80) is MaxG: left/right G to the right, front/back G up
                        var expected = new PointF((float)(100 + frame.GY / maxG * 80), (float)(100 - frame.GX / maxG * 80));
                        Assert.True(HasColor(chart, expected, Color.Red));
                        // No red within 2 px of the centre shows the marker was placed from the
                        // frame's G and not left at the origin.
                        Assert.False(HasColor(chart, new PointF(100, 100), Color.Red));
                    }
                });
            }
        }

        [Fact]
        public void GCircleKeepsGBeyondMaxGOnTheEdge()
        {
            using (CardData card = TestCard.Open())
            {
                List<ChapterData> chapters = card.TripList[0].ChapterDataList;
                // The frame at 7500 ms holds the sample card's shock, the one frame whose G
                // exceeds 0.5.
                VideoFrame shock = PictureDataUtil.GetCameraFrame(chapters, 7500);
                Ui.Run(() =>
                {
                    using (var chart = NewCircle(0.5))
                    {
                        chart.SetContents(chapters);
                        chart.SetMarkerValue(7500, PlayStatus.Play);

                        // Taking the shock as GX -0.85 and GY 0.3 gives g = √(0.7225 + 0.09) ≈
                        // 0.901, which is beyond MaxG 0.5.
                        double g = Math.Sqrt(shock.GX * shock.GX + shock.GY * shock.GY);
                        Assert.True(g > 0.5);
                        // Dividing by g rather than MaxG keeps the G's direction but puts the
                        // point on the 80 px circle. With the values above this gives (100 +
                        // 0.3/0.901·80, 100 + 0.85/0.901·80) ≈ (126.6, 175.5).
                        var edge = new PointF((float)(100 + shock.GY / g * 80), (float)(100 - shock.GX / g * 80));
                        Assert.True(HasColor(chart, edge, Color.Red));
                    }
                });
            }
        }

        [Fact]
        public void GCircleMarksNothingBeforePlayerIsReady()
        {
            using (CardData card = TestCard.Open())
            {
                List<ChapterData> chapters = card.TripList[0].ChapterDataList;
                Ui.Run(() =>
                {
                    using (var chart = NewCircle(0.5))
                    {
                        chart.SetContents(chapters);
                        // NotReady must leave the chart with no red pixel anywhere, even though
                        // its contents are set.
                        chart.SetMarkerValue(1250, PlayStatus.NotReady);
                        Assert.Equal(0, CountColor(chart, Color.Red));
                    }
                });
            }
        }

        /// <summary>
        /// CircleSize 160 centred at (100, 100) gives an 80 px radius. With LineVisible off, the
        /// red marker is the element the tests look for.
        /// </summary>
        private static CircleChart NewCircle(double maxG)
        {
            return new CircleChart
            {
                Size = new Size(200, 200),
                BackColor = Color.Black,
                CircleCenter = new Point(100, 100),
                CircleSize = new Size(160, 160),
                MarkerColor = Color.Red,
                LineVisible = false,
                MaxG = maxG,
            };
        }

        #endregion

        #region 折れ線グラフ

        /// <summary>
        /// Work area of a 430x100 chart: x 30..399 (369 px over the trip's 10000 ms), y 4..95.
        /// </summary>
        private const int WorkLeft = 30;
        /// <summary>
        /// 399 - 30 = 369 px spans the trip's 10000 ms, about 27.1 ms per pixel.
        /// </summary>
        private const int WorkRight = 399;
        /// <summary>
        /// y 50 lies inside the 4..95 work area, so points with this y are in range vertically.
        /// </summary>
        private const int WorkMiddle = 50;

        [Fact]
        public void LineChartMapsPositionToXAndBack()
        {
            using (CardData card = TestCard.Open())
            {
                List<ChapterData> chapters = card.TripList[0].ChapterDataList;
                Ui.Run(() =>
                {
                    using (var chart = NewLineChart(chapters))
                    {
                        // 2500 ms is a quarter of the trip, so the line should sit at 30 + 369/4 =
                        // 30 + 92 = x 122. The range allows one pixel either side.
                        chart.Value = 2500;

                        // the Value line is drawn where the position is, and that x maps back to it
                        int x = ColumnOf(chart, Color.White);
                        Assert.InRange(x, WorkLeft + 369 / 4 - 1, WorkLeft + 369 / 4 + 1);
                        // Mapping that x back may be off by about one pixel's worth of time (≈27
                        // ms), hence the ±30 ms window.
                        Assert.InRange(chart.GetLocationToX(new Point(x, WorkMiddle)), 2500 - 30, 2500 + 30);
                        // The work area's two edges map exactly to the trip's start and end.
                        Assert.Equal(0, chart.GetLocationToX(new Point(WorkLeft, WorkMiddle)));
                        Assert.Equal(10000, chart.GetLocationToX(new Point(WorkRight, WorkMiddle)));
                    }
                });
            }
        }

        [Fact]
        public void LineChartDragReportsNewStart()
        {
            using (CardData card = TestCard.Open())
            {
                List<ChapterData> chapters = card.TripList[0].ChapterDataList;
                Ui.Run(() =>
                {
                    using (var chart = NewLineChart(chapters))
                    {
                        int changed = 0;
                        chart.LineChartChanged += (s, e) => changed++;

                        // The drag presses at x 100 and moves and releases at x 200. That is (200
                        // - 30)/369·10000 ≈ 4607 ms, inside the 4580..4630 range.
                        Drag(chart, 100, 200);

                        // A completed drag raises LineChartChanged once and leaves Value at the
                        // position under the release point.
                        Assert.Equal(1, changed);
                        Assert.Equal(chart.GetLocationToX(new Point(200, WorkMiddle)), chart.Value);
                        Assert.InRange(chart.Value, 4580, 4630);
                    }
                });
            }
        }

        /// <summary>
        /// Outside the work area there is no position, but while dragging the edge counts; with no
        /// content there is none anywhere.
        /// </summary>
        [Fact]
        public void LineChartPointOutsideWorkAreaHasNoPosition()
        {
            using (CardData card = TestCard.Open())
            {
                List<ChapterData> chapters = card.TripList[0].ChapterDataList;
                Ui.Run(() =>
                {
                    using (var chart = NewLineChart(chapters))
                    {
                        // x 10 is left of the work area and y 99 is below it, so both give -1.
                        Assert.Equal(-1, chart.GetLocationToX(new Point(10, WorkMiddle)));
                        Assert.Equal(-1, chart.GetLocationToX(new Point(200, 99)));
                        // GetLocationToXMarume clamps x to the work area instead: x 10 gives the
                        // start and x 425 gives the end.
                        Assert.Equal(0, chart.GetLocationToXMarume(new Point(10, WorkMiddle)));
                        Assert.Equal(10000, chart.GetLocationToXMarume(new Point(425, WorkMiddle)));

                        // With the contents cleared, both mappings return -1 even inside the work
                        // area.
                        chart.SetContents(null);
                        Assert.Equal(-1, chart.GetLocationToX(new Point(200, WorkMiddle)));
                        Assert.Equal(-1, chart.GetLocationToXMarume(new Point(200, WorkMiddle)));
                    }
                });
            }
        }

        /// <summary>
        /// A drag past the end stops at the end; a press outside the work area starts no drag; a
        /// drag back to the position it started from reports nothing.
        /// </summary>
        [Theory]
        [InlineData(0, new[] { 200, 425 }, 10000, 1)]
        [InlineData(2500, new[] { 10, 200 }, 2500, 0)]
        [InlineData(0, new[] { WorkLeft, 200, WorkLeft }, 0, 0)]
        public void LineChartDragEnds(int initial, int[] path, int value, int events)
        {
            // The cases are: a press at 200 dragged to 425 stops at 10000 with one event; a press
            // at x 10, outside the work area, leaves 2500 with no event; a drag from the left edge
            // out to 200 and back ends at 0, its start, with no event.
            using (CardData card = TestCard.Open())
            {
                List<ChapterData> chapters = card.TripList[0].ChapterDataList;
                Ui.Run(() =>
                {
                    using (var chart = NewLineChart(chapters))
                    {
                        chart.Value = initial;
                        int changed = 0;
                        chart.LineChartChanged += (s, e) => changed++;

                        // The first x in the path is the press. The rest are moves, and the last
                        // of them is also where the button is released.
                        Drag(chart, path[0], path.Skip(1).ToArray());

                        Assert.Equal(value, chart.Value);
                        Assert.Equal(events, changed);
                    }
                });
            }
        }

        /// <summary>
        /// The speed line is drawn in LineVColorGpsOff where the frame has no GPS fix (trip 2's
        /// first second, x 30..67).
        /// </summary>
        [Fact]
        public void LineChartDrawsSpeedWithoutFixInGpsOffColour()
        {
            using (CardData card = TestCard.Open())
            {
                // Trip 2 has no GPS in its first second. At 369 px per 10000 ms that covers about
                // 37 px, x 30..67.
                List<ChapterData> chapters = card.TripList[1].ChapterDataList;
                Ui.Run(() =>
                {
                    using (var chart = NewLineChart(chapters))
                    {
                        // Turning off the G lines means any red comes only from the speed line's
                        // GPS-off colour.
                        chart.VisibleG = false;
                        chart.LineVColorGpsOff = Color.Red;
                        using (Bitmap bitmap = Draw(chart))
                        {
                            // redIn counts red pixels over the columns from up to but not
                            // including to, using every row.
                            Func<int, int, int> redIn = (from, to) => Enumerable.Range(from, to - from)
                                .Sum(x => Enumerable.Range(0, bitmap.Height).Count(y => Same(bitmap.GetPixel(x, y), Color.Red)));
                            // Columns 31..65 lie inside the no-GPS second and must hold some red.
                            // Columns 66..69 around the boundary are left unchecked.
                            Assert.True(redIn(WorkLeft + 1, WorkLeft + 36) > 0);
                            // From x 70 on, the frames have GPS, so no red may appear.
                            Assert.Equal(0, redIn(WorkLeft + 40, WorkRight));
                        }
                    }
                });
            }
        }

        /// <summary>
        /// An event's chart runs over the range CardData gives for it.
        /// </summary>
        [Fact]
        public void LineChartOfEventRunsOverEventRange()
        {
            using (CardData card = TestCard.Open())
            {
                // The first entry whose Detect is not SURV is taken as the shock event.
                MoveProtectInfo shock = card.MoveProtectList.First(m => m.Detect != MoveProtectInfo.DetectStatus.SURV);
                List<ChapterData> list;
                int eventSum, start, end;
                // GetEventChapter returns the event's chapters and its start and end positions,
                // which the chart must use as its left and right edges.
                card.GetEventChapter(shock, out list, out eventSum, out start, out end);
                Ui.Run(() =>
                {
                    // The chart starts with no contents and gets them only from the (card, event)
                    // overload of SetContents.
                    using (var chart = NewLineChart(null))
                    {
                        chart.SetContents(card, shock);
                        Assert.Equal(start, chart.GetLocationToX(new Point(WorkLeft, WorkMiddle)));
                        Assert.Equal(end, chart.GetLocationToX(new Point(WorkRight, WorkMiddle)));
                    }
                });
            }
        }

        private static LineChart NewLineChart(List<ChapterData> chapters)
        {
            // 430x100 is the size that the WorkLeft, WorkRight and WorkMiddle constants assume.
            var chart = new LineChart { Size = new Size(430, 100), BackColor = Color.Black };
            chart.SetContents(chapters);
            return chart;
        }

        /// <summary>
        /// Presses the left button at x, moves through moves, and lets go at the last. The chart
        /// has no public way to take mouse input, so its own handlers are called by reflection.
        /// </summary>
        private static void Drag(LineChart chart, int x, params int[] moves)
        {
            Mouse(chart, "OnMouseDown", x);
            foreach (int moveX in moves)
            {
                Mouse(chart, "OnMouseMove", moveX);
            }
            // Release happens at the last move's x. A call with no moves would make Last throw.
            Mouse(chart, "OnMouseUp", moves.Last());
        }

        private static void Mouse(Control control, string handler, int x)
        {
            // Moves carry no button while presses and releases carry the left one. Every event is
            // at y WorkMiddle with one click and no wheel delta.
            var e = new MouseEventArgs(handler == "OnMouseMove" ? MouseButtons.None : MouseButtons.Left, 1, x, WorkMiddle, 0);
            // The protected handler is found on Control. Invoke dispatches virtually, so the
            // chart's own override runs.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// The column holding most pixels of a colour.
        /// </summary>
        private static int ColumnOf(Control control, Color color)
        {
            using (Bitmap bitmap = Draw(control))
            {
                // OrderByDescending is stable, so ties go to the leftmost column. When the colour
                // is absent, column 0 is returned.
                return Enumerable.Range(0, bitmap.Width)
                    .OrderByDescending(x => Enumerable.Range(0, bitmap.Height).Count(y => Same(bitmap.GetPixel(x, y), color)))
                    .First();
            }
        }

        #endregion

        #region バックアップツリー

        [Fact]
        public void BackupTreeListsChecksAndSumsSampleCard()
        {
            WithBackupTree((card, tree) =>
            {
                // two trips of two chapters: a header row and its chapter rows each
                Assert.Equal(2, tree.TripCount);
                Assert.Equal(4, tree.ChapterCount);
                Assert.Equal(6, tree.Rows.Count);
                // the shock is in trip 1's second chapter: it and its trip carry the mark
                Assert.Equal(Properties.Resources.EVENT_YES, tree[tree.eventIndex, 2].FormattedValue);
                Assert.Equal(Properties.Resources.EVENT_YES, tree[tree.eventIndex, 0].FormattedValue);

                tree.CheckOnAll();
                List<ChapterData> chapters = card.TripList.SelectMany(t => t.ChapterDataList).ToList();
                Assert.Equal(4, tree.GetCheckChapterCount());
                // The expected size is the sum of every chapter's PathMove file length on disk.
                Assert.Equal(chapters.Sum(c => new System.IO.FileInfo(c.PathMove).Length), tree.GetFileSize());
                // Both path lists come out in trip order, then chapter order, the same order
                // SelectMany gives.
                Assert.Equal(chapters.Select(c => c.PathMove), tree.GetPathList());
                Assert.Equal(chapters.Select(c => c.PathMp4), tree.GetMP4List());

                tree.CheckOffAll();
                Assert.Equal(0, tree.GetCheckChapterCount());
                // With nothing checked, the total size falls back to 0.
                Assert.Equal(0, tree.GetFileSize());
            });
        }

        /// <summary>
        /// The playing chapter starts checked and its trip open and half checked; the other trips
        /// start closed. Checking a trip checks all its chapters.
        /// </summary>
        [Fact]
        public void BackupTreeStartsWithPlayingChapterChecked()
        {
            WithBackupTree((card, tree) =>
            {
                // Trip 2's second chapter sits in row 5, after trip 1 (rows 0..2) and trip 2's
                // header (row 3).
                ChapterData playing = card.TripList[1].ChapterDataList[1];

                // rows: trip 1, its 2 chapters, trip 2, its 2 chapters
                Assert.Equal(new[] { playing.PathMove }, tree.GetPathList());
                // Unknown is the half-checked state: only one of trip 2's two chapters is checked.
                Assert.Equal(TreeDataGridView.CheckStatus.Unknown, tree[tree.tripIndex, 3].Value);
                Assert.Equal(TreeDataGridView.CheckStatus.Off, tree[tree.tripIndex, 0].Value);
                // Row 1 belongs to closed trip 1, so it is hidden, while row 5 under the playing
                // trip is shown.
                Assert.False(tree.Rows[1].Visible);
                Assert.True(tree.Rows[5].Visible);

                // Setting the trip header's check value cascades to both of its chapters.
                tree[tree.tripIndex, 3].Value = TreeDataGridView.CheckStatus.On;
                Assert.Equal(card.TripList[1].ChapterDataList.Select(c => c.PathMove), tree.GetPathList());
            }, card => card.TripList[1].ChapterDataList[1]);
        }

        /// <summary>
        /// A trip is half checked while only some of its chapters are, and checked once all are.
        /// </summary>
        [Fact]
        public void BackupTreeTripFollowsItsChapters()
        {
            WithBackupTree((card, tree) =>
            {
                ChapterData first = card.TripList[0].ChapterDataList[0];

                // Checking row 1, trip 1's first chapter, puts the trip in the half state, and the
                // size is that one file's length.
                tree[tree.chapterIndex, 1].Value = true;
                Assert.Equal(TreeDataGridView.CheckStatus.Unknown, tree[tree.tripIndex, 0].Value);
                Assert.Equal(new System.IO.FileInfo(first.PathMove).Length, tree.GetFileSize());

                // Checking row 2 as well completes the trip, so its header becomes On and two
                // chapters count.
                tree[tree.chapterIndex, 2].Value = true;
                Assert.Equal(TreeDataGridView.CheckStatus.On, tree[tree.tripIndex, 0].Value);
                Assert.Equal(2, tree.GetCheckChapterCount());
            });
        }

        /// <summary>
        /// Trips start closed; a click on a trip's icon opens it. The grid has no public way to take
        /// mouse input, so its handler is called by reflection.
        /// </summary>
        [Fact]
        public void BackupTreeOpensTripOnIconClick()
        {
            WithBackupTree((card, tree) =>
            {
                Assert.False(tree.Rows[1].Visible);

                // the icon is the 9x9 square 5 px into the trip cell, centred vertically
                Draw(tree).Dispose();
                Rectangle cell = tree.GetCellDisplayRectangle(tree.tripIndex, 0, false);
                // The 9x9 icon starts 5 px into the cell and spans x 5..13, so x + 9 hits its
                // middle. The y is the cell's vertical centre.
                var e = new MouseEventArgs(MouseButtons.Left, 1, cell.X + 9, cell.Y + cell.Height / 2, 0);
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { e });

                // Rows 1 and 2, trip 1's chapters, open, while row 4 under trip 2 stays hidden.
                Assert.True(tree.Rows[1].Visible);
                Assert.True(tree.Rows[2].Visible);
                Assert.False(tree.Rows[4].Visible);
            });
        }

        /// <summary>
        /// Shows the backup tree of the sample card (with its playing chapter, if given) in a form
        /// of its own on the UI thread, and runs check on it.
        /// </summary>
        private static void WithBackupTree(Action<CardData, TreeDataGridView> check, Func<CardData, ChapterData> playing = null)
        {
            // The card is opened outside Ui.Run and disposed after it returns, so it outlives the
            // form and grid.
            using (CardData card = TestCard.Open())
            {
                Ui.Run(() =>
                {
                    using (var form = new Form { Size = new Size(500, 300) })
                    using (var tree = new TreeDataGridView { Dock = DockStyle.Fill })
                    {
                        form.Controls.Add(tree);
                        // The form is shown before any data is set, so the grid exists in a
                        // visible 500x300 window when the rows are built and drawn.
                        form.Show();
                        if (playing != null)
                        {
                            // PlayChapter is assigned before SetData builds the rows.
                            tree.PlayChapter = playing(card);
                        }
                        tree.SetData(card);
                        check(card, tree);
                        form.Close();
                    }
                });
            }
        }

        #endregion

        #region 一覧のサムネイル

        /// <summary>
        /// frmMain's lists (frmMain.Designer.cs dgvRec, frmMain.ViewUpdates.cs UpdateRecList) add a row with
        /// its thumbnail cell left DBNull until the thumbnail is made; painting it must not throw
        /// and must draw no image there.
        /// </summary>
        [Fact]
        public void GridPaintsRowWhoseThumbnailIsNotMadeYet()
        {
            Ui.Run(() =>
            {
                var dataSet = new DataSet();
                DataTable table = dataSet.Tables.Add("tblRec");
                table.Columns.Add("colRecDateString");
                // Typing the column as object lets it hold a bitmap later while a new row leaves
                // it DBNull.
                table.Columns.Add("colRecThumb", typeof(object));
                using (var form = new Form { Size = new Size(300, 200) })
                using (var grid = new Controls.DataGridView { Dock = DockStyle.Fill })
                {
                    grid.AutoGenerateColumns = false;
                    grid.AllowUserToAddRows = false;
                    grid.RowHeadersVisible = false;
                    grid.BackgroundColor = Color.Black;
                    // Black for both the normal and the selected cell background makes the first
                    // row, which full-row selection may select, paint the same colour either way.
                    grid.DefaultCellStyle.BackColor = Color.Black;
                    grid.DefaultCellStyle.SelectionBackColor = Color.Black;
                    grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                    var date = new CustomDataGridViewTextBoxColumn { DataPropertyName = "colRecDateString" };
                    var thumb = new CustomDataGridViewImageColumn { DataPropertyName = "colRecThumb", ImageLayout = DataGridViewImageCellLayout.Stretch, Width = 120 };
                    // A null NullValue takes away the image column's default null image, so an
                    // empty cell should paint only its background.
                    thumb.DefaultCellStyle = new DataGridViewCellStyle { Alignment = DataGridViewContentAlignment.MiddleCenter, NullValue = null };
                    grid.Columns.AddRange(new DataGridViewColumn[] { date, thumb });
                    grid.DataMember = "tblRec";
                    grid.DataSource = dataSet;
                    grid.RowTemplate.Height = 60;
                    form.Controls.Add(grid);
                    form.Show();

                    DataRow row = table.NewRow();
                    row["colRecDateString"] = "2026/01/01 12:00:00";
                    // The row is added after binding with only the date set, so its thumbnail cell
                    // stays DBNull.
                    table.Rows.Add(row);

                    Rectangle cell = grid.GetCellDisplayRectangle(1, 0, false);
                    using (Bitmap bitmap = Draw(grid))
                    {
                        // The background is sampled 5 px below the cell's top. Every pixel inside
                        // a 2 px margin must match it, and any drawn image would break that.
                        Color back = bitmap.GetPixel(cell.X + cell.Width / 2, cell.Y + 5);
                        for (int y = cell.Top + 2; y < cell.Bottom - 2; y++)
                        {
                            for (int x = cell.Left + 2; x < cell.Right - 2; x++)
                            {
                                Assert.Equal(back.ToArgb(), bitmap.GetPixel(x, y).ToArgb());
                            }
                        }
                    }

                    // once made, the thumbnail fills the cell
                    using (Bitmap red = SolidBitmap(8, 8, Color.Red))
                    {
                        // Assigning the bitmap to the bound row repaints the cell. With Stretch
                        // layout, the 8x8 red image covers the cell's centre.
                        row["colRecThumb"] = red;
                        Assert.True(HasColor(grid, new PointF(cell.X + cell.Width / 2, cell.Y + cell.Height / 2), Color.Red));
                    }
                    form.Close();
                }
            });
        }

        #endregion

        #region 描画の確認

        private static Bitmap Draw(Control control)
        {
            // DrawToBitmap renders the control at its current size. The caller owns the bitmap and
            // disposes it.
            var bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        private static Bitmap SolidBitmap(int width, int height, Color color)
        {
            // The caller owns the returned bitmap. The tests dispose it with using once the
            // control is done with it.
            var bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(color);
            }
            return bitmap;
        }

        /// <summary>
        /// Whether the control draws the colour within 2 px of a point.
        /// </summary>
        private static bool HasColor(Control control, PointF point, Color color)
        {
            using (Bitmap bitmap = Draw(control))
            {
                // The search covers a 5x5 window around the rounded point, and the bounds test
                // skips pixels that fall off the bitmap.
                for (int y = (int)Math.Round(point.Y) - 2; y <= (int)Math.Round(point.Y) + 2; y++)
                {
                    for (int x = (int)Math.Round(point.X) - 2; x <= (int)Math.Round(point.X) + 2; x++)
                    {
                        if (x >= 0 && y >= 0 && x < bitmap.Width && y < bitmap.Height && Same(bitmap.GetPixel(x, y), color))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        private static int CountColor(Control control, Color color)
        {
            using (Bitmap bitmap = Draw(control))
            {
                // The whole bitmap is scanned, so a single matching pixel anywhere makes the count
                // non-zero.
                int count = 0;
                for (int y = 0; y < bitmap.Height; y++)
                {
                    for (int x = 0; x < bitmap.Width; x++)
                    {
                        if (Same(bitmap.GetPixel(x, y), color))
                        {
                            count++;
                        }
                    }
                }
                return count;
            }
        }

        private static bool Same(Color a, Color b)
        {
            // Each RGB channel may differ by up to 39, and alpha is ignored, which lets
            // anti-aliased edges count. For example, (220, 30, 30) counts as red.
            return Math.Abs(a.R - b.R) < 40 && Math.Abs(a.G - b.G) < 40 && Math.Abs(a.B - b.B) < 40;
        }

        #endregion
    }
}
