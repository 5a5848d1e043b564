using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;
using Xunit;

using CameraScreen = DataLibrary.CommonConst.CameraScreen;
using PlayStatus = SportsDriveRecorder.Const.CommonConst.PlayStatus;
using PlayType = SportsDriveRecorder.Const.CommonConst.PlayType;

namespace SportsDriveRecorder.Tests
{
    /// <summary>
    /// The playback panel driven as frmMain drives it, on the sample card (trip 1: chapters of
    /// 5000 ms at 0 and 5000 with a shock at 7500; trip 2 with a parking event 1000 ms in). The
    /// stand-in renderer gives black frames, so a picture is black unless the panel brightens or
    /// overlays it.
    /// </summary>
    public class PlaybackTests : IDisposable
    {
        private readonly CardData card;
        private frmMain main;
        private Form host;
        private PlayMoviePanel panel;

        /// <summary>
        /// A main form that has read a card (frmMain.FileAndScreens.cs OpenFile/ReadFile), whose panel is hosted
        /// in a form of the test's own; front camera in the main window, rear left, in-vehicle right.
        /// </summary>
        public PlaybackTests()
        {
            card = TestCard.Open();
            Ui.Run(() =>
            {
                main = new frmMain();
                // OpenFile raises this flag when the card (not a backup) is chosen.
                typeof(frmMain).GetField("isCardSelected", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, true);
                host = new Form { ClientSize = new Size(900, 640) };
                panel = new PlayMoviePanel { Dock = DockStyle.Fill };
                host.Controls.Add(panel);
                host.Show();
                // frmMain_Load, InitialCameraAssignment and ReadFile
                panel.MainForm = main;
                panel.ShowBlackScreen(false);
                panel.WhoIsMainCamera = CameraScreen.Front;
                panel.WhoIsLeftCamera = CameraScreen.Rear;
                panel.WhoIsRightCamera = CameraScreen.InVehicle;
                foreach (PlayMovieControl player in new[] { panel.PlayMovieMain, panel.PlayMovieLeft, panel.PlayMovieRight })
                {
                    player.PlayMovPnl = panel;
                    player.FileSelection = false;
                }
            });
        }

        public void Dispose()
        {
            Ui.Run(() =>
            {
                host.Close();
                host.Dispose();
                main.Dispose();
            });
            card.Dispose();
        }

        #region 再生操作

        [Fact]
        public void PlayingATripCrossesIntoItsNextChapter()
        {
            OpenTrip(0);
            int indexChanged = 0, valueChanged = 0;
            Ui.Run(() =>
            {
                panel.Pause();
                panel.Value = 4500;
                panel.IndexChanged += (s, e) => indexChanged++;
                panel.ValueChanged += (s, e) => valueChanged++;
                panel.Play();
            });
            Until(() => panel.Value > 5100);

            Ui.Run(() =>
            {
                Assert.Equal(PlayStatus.Play, panel.PlayStatus);
                Assert.Equal(1, panel.CurrentIndex);
                Assert.Equal(panel.Value - 5000, panel.CurrentFrame);
            });
            Assert.Equal(1, indexChanged);
            Assert.True(valueChanged > 3);
        }

        [Fact]
        public void PauseHoldsThePositionAndStopGoesBackToTheChapterStart()
        {
            OpenTrip(0);
            Ui.Run(() => panel.Value = 6000);
            Ui.Run(() => panel.Play());
            Until(() => panel.Value > 6300);

            Ui.Run(() => panel.Pause());
            int paused = Ui.Get(() => panel.Value);
            Thread.Sleep(400);
            Assert.Equal(PlayStatus.Pause, Ui.Get(() => panel.PlayStatus));
            Assert.Equal(paused, Ui.Get(() => panel.Value));

            Ui.Run(() => panel.Play());
            Ui.Run(() => panel.Stop());
            Thread.Sleep(400);
            Assert.NotEqual(PlayStatus.Play, Ui.Get(() => panel.PlayStatus));
            Assert.Equal(5000, Ui.Get(() => panel.Value));
            Assert.Equal(0, Ui.Get(() => panel.CurrentFrame));
        }

        /// <summary>
        /// A press on the bar moves the position there and counts as the user's; playing goes on
        /// from there.
        /// </summary>
        [Fact]
        public void PressingTheBarSeeksThere()
        {
            OpenTrip(0);
            int userChanged = 0;
            Ui.Run(() =>
            {
                panel.Pause();
                panel.UserValueChanged += (s, e) => userChanged++;
                PlayTrackBar bar = Find<PlayTrackBar>("trcPlayMovie");
                int x = (int)Call(bar, "ValueToX", 7300m);
                Call(bar, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, bar.Height / 2, 0));
                Call(bar, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, bar.Height / 2, 0));
            });
            int seek = Ui.Get(() => panel.Value);
            Assert.InRange(seek, 7000, 7600);
            Assert.Equal(1, Ui.Get(() => panel.CurrentIndex));
            Assert.Equal(seek - 5000, Ui.Get(() => panel.CurrentFrame));
            Assert.True(userChanged > 0);

            Ui.Run(() => panel.Play());
            Until(() => panel.Value > seek + 200);
            Assert.InRange(Ui.Get(() => panel.Value), seek + 200, seek + 2000);
        }

        /// <summary>
        /// One press steps a frame interval (100 ms at 10 frames a second, plus 100); while
        /// playing, the first press only pauses.
        /// </summary>
        [Fact]
        public void FrameStepGoesForwardAndBack()
        {
            OpenTrip(0);
            Ui.Run(() => panel.Value = 3000);
            Ui.Run(() => panel.Play());
            Assert.Equal(PlayStatus.Play, Ui.Get(() => panel.PlayStatus));
            Press("btnMovieKomaGo");
            int paused = Ui.Get(() => panel.Value);
            Assert.Equal(PlayStatus.Pause, Ui.Get(() => panel.PlayStatus));

            Press("btnMovieKomaGo");
            Assert.Equal(paused + 200, Ui.Get(() => panel.Value));
            Press("btnMovieKomaBack");
            Press("btnMovieKomaBack");
            Assert.Equal(paused - 200, Ui.Get(() => panel.Value));
            Assert.Equal(PlayStatus.Pause, Ui.Get(() => panel.PlayStatus));
        }

        /// <summary>
        /// The chapter buttons jump to chapter starts within the trip; the trip buttons ask the
        /// main form for the trip beside (frmMain.PlaybackEvents.cs playMoviePanel_NextTrip), and are enabled
        /// as it says.
        /// </summary>
        [Fact]
        public void ChapterAndTripButtonsMoveToTheNeighbours()
        {
            OpenTrip(0);
            Ui.Run(() => panel.Value = 7000);
            Click("btnMovieRewind");
            Assert.Equal(0, Ui.Get(() => panel.Value));
            Assert.False(Ui.Get(() => Find<Control>("btnMovieRewind").Enabled));
            Click("btnMovieForward");
            Assert.Equal(5000, Ui.Get(() => panel.Value));
            Assert.Equal(1, Ui.Get(() => panel.CurrentIndex));
            Assert.False(Ui.Get(() => Find<Control>("btnMovieForward").Enabled));

            Ui.Run(() =>
            {
                panel.NextTrip += (s, e) => OpenTrip(1);
                panel.PrevTrip += (s, e) => OpenTrip(0);
            });
            Assert.False(Ui.Get(() => Find<Control>("btnMovieFirst").Enabled));
            Click("btnMovieLast");
            Assert.Same(card.TripList[1].ChapterDataList[0], Ui.Get(() => panel.CurrentChapterData));
            Assert.False(Ui.Get(() => Find<Control>("btnMovieLast").Enabled));
            Click("btnMovieFirst");
            Assert.Same(card.TripList[0].ChapterDataList[0], Ui.Get(() => panel.CurrentChapterData));
        }

        [Fact]
        public void PlaySpeedScalesTheAdvance()
        {
            OpenTrip(0);
            Ui.Run(() =>
            {
                panel.Pause();
                panel.Value = 0;
                Find<ImageTrackBar>("trcPlaySpeed").Value = 2;
            });
            Assert.True(Ui.Get(() => panel.IsSettingRatePlay));
            // The label tells the rate that is set.
            Assert.Equal("2.0", System.Text.RegularExpressions.Regex.Match(Ui.Get(() => Find<Label>("lblPlaySpeedRate").Text), @"\d+\.\d+").Value);
            var clock = System.Diagnostics.Stopwatch.StartNew();
            Ui.Run(() => panel.Play());
            Thread.Sleep(1200);
            int[] read = Ui.Get(() => new[] { panel.Value, (int)clock.ElapsedMilliseconds });

            // x2 within a tick (100 ms) of the clock
            Assert.InRange(read[0], 2 * read[1] - 500, 2 * read[1] + 100);
        }

        /// <summary>
        /// Only the window showing the front camera gets sound; mute silences it and keeps the
        /// volume for unmuting.
        /// </summary>
        [Fact]
        public void VolumeGoesToTheFrontCameraAndMuteSilencesIt()
        {
            ShowSubWindows();
            OpenTrip(0);
            Ui.Run(() => panel.Volume = 8);
            int volume = Ui.Get(() => panel.PlayMovieMain.Volume);
            Assert.InRange(volume, PlayMovieControl.VOLUME_MIN + 1, PlayMovieControl.VOLUME_MAX - 1);
            Assert.Equal(PlayMovieControl.VOLUME_SILENCE, Ui.Get(() => panel.PlayMovieLeft.Volume));
            Assert.Equal(PlayMovieControl.VOLUME_SILENCE, Ui.Get(() => panel.PlayMovieRight.Volume));

            Ui.Run(() => panel.IsMute = true);
            Assert.Equal(PlayMovieControl.VOLUME_SILENCE, Ui.Get(() => panel.PlayMovieMain.Volume));
            Assert.Equal(8m, Ui.Get(() => panel.Volume));

            Ui.Run(() => panel.IsMute = false);
            Assert.Equal(volume, Ui.Get(() => panel.PlayMovieMain.Volume));
        }

        #endregion

        #region 映像表示

        [Fact]
        public void BrightnessLightensThePicture()
        {
            OpenTrip(0);
            Ui.Run(() => panel.Pause());
            Assert.True(Share(Color.Black) > 0.95);

            // 3.0 of 0.1..1..5 is +50 %: a black frame shows mid grey
            Ui.Run(() => panel.Gamma = 3.0m);
            Assert.True(Share(Color.FromArgb(127, 127, 127)) > 0.7);
            Ui.Run(() => panel.Gamma = 1.0m);
            Assert.True(Share(Color.Black) > 0.95);
        }

        /// <summary>
        /// Zooming first lets the user place the zoomed part: what lies outside it is dimmed.
        /// Reset shows the whole picture again.
        /// </summary>
        [Fact]
        public void ZoomMarksTheZoomedPartAndResetClearsIt()
        {
            OpenTrip(0);
            int zoomChanged = 0;
            Ui.Run(() =>
            {
                panel.Pause();
                panel.Gamma = 3.0m;
                panel.ChangeZoomState += (s, e) => zoomChanged++;
                panel.ChangeScale(2.0);
            });
            Assert.True(Ui.Get(() => panel.IsZoom()));
            Assert.Equal(1, zoomChanged);
            // the zoomed part is a quarter of the picture, the rest dimmed to 60 %
            Assert.InRange(Share(Color.FromArgb(127, 127, 127)), 0.15, 0.35);
            Assert.True(Share(Color.FromArgb(76, 76, 76)) > 0.4);

            Ui.Run(() => panel.ResetScale());
            Assert.False(Ui.Get(() => panel.IsZoom()));
            Assert.Equal(2, zoomChanged);
            Assert.True(Share(Color.FromArgb(127, 127, 127)) > 0.7);
        }

        /// <summary>
        /// frmMain's sub-window button: the sub window's camera becomes the main one and the
        /// position is kept, also for a trip opened at its second chapter (frmMain.ToolButtonEvents.cs, a click
        /// in the chapter list).
        /// </summary>
        [Fact]
        public void SwappingASubWindowIntoTheMainKeepsThePosition()
        {
            var settings = Properties.Settings.Default;
            string[] saved = { settings.whoIsMain, settings.whoIsLeft, settings.whoIsRight };
            try
            {
                ShowSubWindows();
                OpenTrip(0, 1);
                Ui.Run(() => panel.Pause());
                Ui.Run(() => panel.Value = 6000);
                Ui.Run(() => Ui.Find<PictureButton>(panel.PlayMovieLeft, "btnChangeToMain").PerformClick());

                Assert.Equal(CameraScreen.Rear, Ui.Get(() => panel.WhoIsMainCamera));
                Assert.Equal(CameraScreen.Front, Ui.Get(() => panel.WhoIsLeftCamera));
                Assert.Equal(card.TripListRear[0].ChapterDataList[1].PathMp4, Ui.Get(() => panel.CurrentChapterData.PathMp4));
                Assert.Contains("_M", Ui.Get(() => panel.ChapterDataListLeft[0].PathMp4));
                Assert.Equal(6000, Ui.Get(() => panel.Value));
                Assert.Equal(PlayStatus.Pause, Ui.Get(() => panel.PlayStatus));
                Assert.Equal("Rear", settings.whoIsMain);
            }
            finally
            {
                settings.whoIsMain = saved[0];
                settings.whoIsLeft = saved[1];
                settings.whoIsRight = saved[2];
                settings.Save();
            }
        }

        #endregion

        #region イベント・切り出し

        /// <summary>
        /// A shock plays the window the card gives it (trip 1 from 0 to 10000, the shock at 7500)
        /// with the seconds to the shock shown; a parking event its window from 1000 in trip 2
        /// (frmMain.SelectionAndCapture.cs ChangeEventSelectRow, ChangeSurveillanceSelectRow).
        /// </summary>
        [Fact]
        public void EventsPlayTheirTimeWindows()
        {
            MoveProtectInfo shock = card.MoveProtectList.Single();
            Ui.Run(() =>
            {
                panel.ClearContents();
                card.SetActiveType(CardData.ActiveType.EventRec, null);
                panel.SetContents(card, shock, 0);
            });
            Assert.Equal(PlayType.Event, Ui.Get(() => panel.PlayType));
            Assert.Equal(new[] { 0, 10000, 0 }, Ui.Get(() => new[] { panel.MinValue, panel.MaxValue, panel.Value }));
            Assert.Same(card.TripList[0].ChapterDataList[0], Ui.Get(() => panel.CurrentChapterData));
            Assert.Equal("- 07.5", Ui.Get(() => Find<Control>("lblDiffSec").Text));
            Ui.Run(() => panel.Value = 7500);
            Assert.Equal("±00.0", Ui.Get(() => Find<Control>("lblDiffSec").Text));
            Assert.Equal(1, Ui.Get(() => panel.CurrentIndex));

            MoveProtectInfo parking = card.ParkingRecListFront.Single();
            Ui.Run(() =>
            {
                panel.ClearContents();
                card.SetActiveType(CardData.ActiveType.ParkRec, null);
                panel.SetContents(card, parking, 1000);
            });
            Assert.Equal(PlayType.Surveillance, Ui.Get(() => panel.PlayType));
            Assert.Equal(new[] { 1000, 10000, 1000 }, Ui.Get(() => new[] { panel.MinValue, panel.MaxValue, panel.Value }));
            Assert.Same(card.TripList[1].ChapterDataList[0], Ui.Get(() => panel.CurrentChapterData));
            Until(() => panel.Value > 1200);
        }

        /// <summary>
        /// frmMain's cut button: the range runs from where selecting began to the position, and
        /// the picture says it is being cut (red text).
        /// </summary>
        [Fact]
        public void CutRangeRunsFromTheSelectStartToThePosition()
        {
            OpenTrip(0);
            Ui.Run(() =>
            {
                panel.Pause();
                panel.Value = 6000;
                panel.SelectFrame = true;
                panel.Value = 3000;
            });
            Assert.Equal(3000, Ui.Get(() => panel.SelectStartSumFrameTS));
            Assert.Equal(6000, Ui.Get(() => panel.SelectEndSumFrameTS));
            Assert.True(Share(Color.Red) > 0);

            Ui.Run(() => panel.SelectFrame = false);
            Assert.Equal(0, Share(Color.Red));
        }

        #endregion

        #region 異常系

        /// <summary>
        /// A chapter's movie gone from the card while playing: the main player reports it, the
        /// main form (its handlers wired as frmMain.Designer.cs does) blacks the window out, and
        /// the position stays in the chapter before.
        /// </summary>
        [Fact]
        public void AMissingChapterMovieBlacksTheMainWindowOut()
        {
            string root = TestCard.NewFolder();
            SampleCard.CardWriter.Write(root, false, 3);
            using (CardData three = TestCard.Open(Path.Combine(root, "MOVE")))
            {
                var notFound = new List<object>();
                Ui.Run(() =>
                {
                    main.PlayMov = panel;
                    panel.PlayMoveNotFound += (s, e) => notFound.Add(s);
                    panel.PlayMoveNotFound += Handler("playMoviePanel_PlayMoveNotFound");
                    panel.PlayMoveFound += Handler("playMoviePanel_PlayMoveFound");
                });
                OpenTrip(0, 0, three);
                Ui.Run(() => panel.Pause());
                File.Delete(three.TripList[0].ChapterDataList[1].PathMp4);

                Ui.Run(() => panel.Value = 4500);
                Ui.Run(() => panel.Play());
                Until(() => notFound.Count > 0);
                Thread.Sleep(300);

                Assert.Same(Ui.Get(() => panel.PlayMovieMain), notFound[0]);
                Assert.True(Ui.Get(() => panel.PlayMovieMain.IsBlackScreen));
                Assert.True(Ui.Get(() => Ui.Find<Control>(panel.PlayMovieMain, "lblVideoNotFound").Visible));
                Assert.InRange(Ui.Get(() => panel.Value), 4500, 4999);
                Assert.Equal(0, Ui.Get(() => panel.CurrentIndex));
            }
        }

        /// <summary>
        /// Playing stops at the end of the trip with Play still enabled; Play then starts the
        /// trip again from its beginning, after telling the main form.
        /// </summary>
        [Fact]
        public void TheEndOfTheTimelinePausesAndPlayStartsAgain()
        {
            OpenTrip(0);
            int playFirst = 0;
            Ui.Run(() =>
            {
                panel.Pause();
                panel.Value = 9500;
                panel.ValuePlayFirstChanged += (s, e) => playFirst++;
                panel.Play();
            });
            Until(() => panel.PlayStatus != PlayStatus.Play);
            Assert.Equal(PlayStatus.Pause, Ui.Get(() => panel.PlayStatus));
            Assert.Equal(10000, Ui.Get(() => panel.Value));
            Assert.True(Ui.Get(() => Find<Control>("btnMoviePlay").Enabled));
            Assert.False(Ui.Get(() => Find<Control>("btnMovieKomaGo").Enabled));

            Click("btnMoviePlay");
            Assert.Equal(1, playFirst);
            Assert.Equal(PlayStatus.Play, Ui.Get(() => panel.PlayStatus));
            Assert.InRange(Ui.Get(() => panel.Value), 0, 1000);
        }

        #endregion

        #region ヘルパー

        /// <summary>
        /// Opens a trip at a chapter as frmMain.SelectionAndCapture.cs ChangeRecSelectRow does.
        /// </summary>
        private void OpenTrip(int trip, int chapter = 0, CardData from = null)
        {
            CardData data = from ?? card;
            TripData tripData = data.TripList[trip];
            Ui.Run(() =>
            {
                panel.Pause();
                panel.playMovie_CamFlagsReset();
                panel.ClearContents();
                data.SetActiveType(CardData.ActiveType.MovieRec, tripData);
                panel.TripMain = tripData;
                panel.ChpIndexMain = chapter;
                panel.SetContents(data, tripData.ChapterDataList, PictureDataUtil.GetSumFrameTimeSpan(tripData.ChapterDataList, chapter, 0));
                panel.IsPrevTrip = trip > 0;
                panel.IsNextTrip = trip < data.TripList.Count - 1;
            });
        }

        /// <summary>
        /// The rear and in-vehicle windows on, as the playback screen dialog sets them.
        /// </summary>
        private void ShowSubWindows()
        {
            Ui.Run(() =>
            {
                main.IsRearCameraChecked = true;
                main.IsInvehicleCameraChecked = true;
            });
        }

        private EventHandler Handler(string name)
        {
            return (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), main, name);
        }

        private T Find<T>(string name) where T : Control
        {
            return Ui.Find<T>(panel, name);
        }

        private void Click(string button)
        {
            Ui.Run(() => Find<PictureButton>(button).PerformClick());
        }

        /// <summary>
        /// A mouse press and release on a button, within one go of the UI thread.
        /// </summary>
        private void Press(string button)
        {
            Ui.Run(() =>
            {
                PictureButton b = Find<PictureButton>(button);
                Call(b, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                Call(b, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            });
        }

        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(target, args);
        }

        /// <summary>
        /// Share of the main window's picture in about the given colour.
        /// </summary>
        private double Share(Color color)
        {
            return Ui.Get(() =>
            {
                Control movie = Ui.Find<Panel>(panel.PlayMovieMain, "pnlMovie");
                using (var bitmap = new Bitmap(movie.Width, movie.Height))
                {
                    movie.DrawToBitmap(bitmap, new Rectangle(Point.Empty, movie.Size));
                    int count = 0, all = 0;
                    for (int y = 0; y < bitmap.Height; y += 4)
                    {
                        for (int x = 0; x < bitmap.Width; x += 4, all++)
                        {
                            Color c = bitmap.GetPixel(x, y);
                            if (Math.Abs(c.R - color.R) < 12 && Math.Abs(c.G - color.G) < 12 && Math.Abs(c.B - color.B) < 12)
                            {
                                count++;
                            }
                        }
                    }
                    return (double)count / all;
                }
            });
        }

        private static void Until(Func<bool> condition, int timeoutMs = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!Ui.Get(condition))
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(20);
            }
        }

        #endregion
    }
}
