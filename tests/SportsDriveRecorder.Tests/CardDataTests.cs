/*
 * Opens sample cards written by SampleCard.CardWriter and checks what CardData, SettingInfo,
 * MoveProtectInfo and FileUtil make of them. FlatCard is a class fixture that writes a
 * front-camera card once for all CardDataTests, adds a JIN_TAI_MNG.DAT to it, and deletes the card
 * on Dispose. The other tests use TestCard's card of the three-camera model, or build small files
 * of their own in folders from TestCard.NewFolder and delete them in finally blocks. Before
 * building a CardData, tests set the static VersionInfo.dalvadexModel themselves, because the
 * reader's result depends on that shared value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

using DataLibrary.Setting.Types;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;
using Xunit;
using DALVADEXModel = DataLibrary.CommonConst.DALVADEXModel;

namespace SportsDriveRecorder.Tests
{
    /// <summary>
    /// A card of the front-camera model (flat tables, file version 0715) with five chapters a trip,
    /// and a JIN_TAI_MNG.DAT under MOVE\MOVEINFO in that folder's layout (file name at 96 + 64).
    /// </summary>
    public sealed class FlatCard : IDisposable
    {
        public readonly string Root = TestCard.NewFolder();

        public FlatCard()
        {
            // Flat layout with five chapters a trip, so the first trip holds oibans 1 to 5 and the
            // second 6 to 10. In this mode CardWriter writes no JIN_TAI_MNG.DAT, so the
            // constructor writes one itself.
            SampleCard.CardWriter.Write(Root, true, 5);
            // The same size CardWriter uses: a 512-byte header plus 100 slots of 512 bytes. 26112
            // = 512 + 50 * 512 is the first slot of the second half of 50 slots.
            byte[] jinTai = new byte[51712];
            // 0x10 is the detect byte CardWriter also writes into its shock slots.
            jinTai[26112] = 0x10;
            Encoding.ASCII.GetBytes("2601011200000003", 0, 16, jinTai, 26112 + 160);
            // The flat card keeps its tables directly in MOVE, so MOVEINFO must be created here.
            Directory.CreateDirectory(Path.Combine(Move, "MOVEINFO"));
            File.WriteAllBytes(Path.Combine(Move, "MOVEINFO", "JIN_TAI_MNG.DAT"), jinTai);
        }

        public string Move { get { return Path.Combine(Root, "MOVE"); } }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// xUnit creates one FlatCard for the whole class and disposes it after the last test, so these
    /// tests must not change its files.
    /// </summary>
    public class CardDataTests : IClassFixture<FlatCard>
    {
        private readonly FlatCard flat;

        public CardDataTests(FlatCard flat)
        {
            this.flat = flat;
        }

        /// <summary>
        /// Opens a card as frmMain.FileAndScreens.cs does: a first load while the model is unknown, then, if it
        /// asks for a reload, the model set from the file version as frmMain.SettingsAndWindow.cs CheckFileVersion
        /// sets it and a second load.
        /// </summary>
        private static CardData OpenAsTheViewer(string move, string version)
        {
            // With the model unknown, the first load is expected to ask for a reload and to show a
            // single trip. Only the file version is taken from it.
            VersionInfo.dalvadexModel = DALVADEXModel.None;
            using (CardData first = new CardData(move))
            {
                Assert.True(first.DataReload);
                Assert.Single(first.TripList);
                Assert.Equal(version, first.TripList[0].ChapterDataList[0].GetPictureData(true).Video.FileVersion);
            }
            // Maps the version to the model the second load needs; that load must not ask for
            // another reload.
            VersionInfo.dalvadexModel = version == ResTemplId.FILE_VERSION ? DALVADEXModel.N17 : DALVADEXModel.DALVADEX22;
            CardData card = new CardData(move);
            Assert.False(card.DataReload);
            return card;
        }

        private static string Describe(List<TripData> trips)
        {
            // Substring(13) drops the 12-digit trip name and the underscore, so
            // "260101120000_M0001" becomes "M0001".
            return string.Join(" ", trips.Select(t => t.TripName + ":" + string.Join(",", t.ChapterDataList.Select(c => Path.GetFileNameWithoutExtension(c.PathMp4).Substring(13)))));
        }

        /// <summary>
        /// Parking events (SURV) take the surveillance window and all others take the event window.
        /// The result reads "first oiban-last oiban eventMs startMs-endMs".
        /// </summary>
        private static string Window(CardData card, MoveProtectInfo info)
        {
            List<ChapterData> chapters;
            int eventMs, startMs, endMs;
            if (info.Detect == MoveProtectInfo.DetectStatus.SURV)
            {
                card.GetSurveillanceChapter(info, out chapters, out eventMs, out startMs, out endMs);
            }
            else
            {
                card.GetEventChapter(info, out chapters, out eventMs, out startMs, out endMs);
            }
            return string.Format("{0}-{1} {2} {3}-{4}", chapters.First().Oiban, chapters.Last().Oiban, eventMs, startMs, endMs);
        }

        [Fact]
        public void OpeningACardGroupsTheMoveFilesIntoTripsAndChapters()
        {
            using (CardData card = OpenAsTheViewer(TestCard.Move, "0718"))
            {
                Assert.Equal("260101120000:M0001,M0002 260101130000:M0003,M0004", Describe(card.TripList));
                Assert.Equal("260101120000:S0001,S0002 260101130000:S0003,S0004", Describe(card.TripListRear));
                Assert.Equal("260101120000:C0001,C0002 260101130000:C0003,C0004", Describe(card.TripListInvehicle));
                // Second chapter of the second trip's rear list. Its start is 13:00:00 + 5 s, its
                // counter is 200000 + 5000, and its camera type is camera index 1 + 1.
                ChapterData chapter = card.TripListRear[1].ChapterDataList[1];
                Assert.Equal(new DateTime(2026, 1, 1, 13, 0, 5), chapter.StartTime);
                Assert.Equal(205000u, chapter.TimeStamp);
                Assert.Equal(5000, chapter.FrameTimeSpan);
                Assert.Equal(2, chapter.VrecMoveManagerInfo.CameraType);
                // CardWriter's JIN_TAI slot is trip one at 3000 ms, which falls in chapter 1.
                Assert.Equal("2601011200000001", card.JinTaiMoveProtectList.Single().FileName);
            }
        }

        [Fact]
        public void ShockAndParkingEventsAreMatchedToTheirChaptersWithTheirWindows()
        {
            using (CardData card = TestCard.Open())
            {
                MoveProtectInfo shock = card.MoveProtectList.Single();
                // The shock at 7500 ms lies in chapter 2 (7500 / 5000 = 1, oiban 1 + 1). The
                // window covers both 5000-ms chapters of the trip, 0 to 10000, and the event lies
                // 7500 ms after the start of chapter 1.
                Assert.Equal("1-2 7500 0-10000", Window(card, shock));
                Assert.Same(card.TripList[0].ChapterDataList[1], shock.EventChapter);
                Assert.Same(card.TripListRear[0].ChapterDataList[1], card.GetEventChapterData(card.MoveProtectListRear.Single()));
                Assert.Same(card.TripListInvehicle[0].ChapterDataList[1], card.GetEventChapterData(card.MoveProtectListInvehicle.Single()));

                MoveProtectInfo parking = card.ParkingRecListFront.Single();
                Assert.Equal(MoveProtectInfo.DetectStatus.SURV, parking.Detect);
                // The parking event at 1000 ms of the second trip lies in chapter 3. Its window
                // starts at the event and runs to the trip's end at 10000.
                Assert.Equal("3-4 1000 1000-10000", Window(card, parking));
                Assert.Same(card.TripListInvehicle[1].ChapterDataList[0], card.GetEventChapterData(card.ParkingRecListInvehicle.Single()));
            }
        }

        [Fact]
        public void TheBackgroundThreadsWriteThumbnailsWithFfmpeg()
        {
            using (CardData card = TestCard.Open())
            {
                List<ChapterData> chapters = card.TripList.SelectMany(t => t.ChapterDataList).ToList();
                MoveProtectInfo shock = card.MoveProtectList.Single();
                MoveProtectInfo parking = card.ParkingRecListFront.Single();
                // Polls every 100 ms for up to 60 s. If that time runs out, the NotNull asserts
                // below fail instead of the test hanging.
                DateTime end = DateTime.Now.AddSeconds(60);
                while (DateTime.Now < end && (chapters.Any(c => c.GetPathThumbnail(false) == null) || shock.PathThumbnail == null || parking.PathThumbnail == null))
                {
                    Thread.Sleep(100);
                }

                foreach (string path in chapters.Select(c => c.GetPathThumbnail(false)).Concat(new[] { shock.PathThumbnail, parking.PathThumbnail }))
                {
                    Assert.NotNull(path);
                    using (Bitmap bitmap = new Bitmap(path))
                    {
                        // CardWriter's movies are 320x240, so every thumbnail keeps the movie's
                        // size.
                        Assert.Equal(new Size(320, 240), bitmap.Size);
                    }
                }
                // The event pictures are taken at the event: 2.5 s into chapter 2, 1 s into chapter 3.
                string dir = TestCard.NewFolder();
                try
                {
                    FfmpegUtil ffmpeg = new FfmpegUtil();
                    // 2500 = 7500 - 5000, the shock's place within chapter 2. The last assert
                    // expects the chapter's own thumbnail to differ from the event picture.
                    Assert.Equal(File.ReadAllBytes(ffmpeg.SaveThumbnail(chapters[1].PathMp4, 2500, dir)), File.ReadAllBytes(shock.PathThumbnail));
                    Assert.Equal(File.ReadAllBytes(ffmpeg.SaveThumbnail(chapters[2].PathMp4, 1000, dir)), File.ReadAllBytes(parking.PathThumbnail));
                    Assert.NotEqual(File.ReadAllBytes(chapters[1].GetPathThumbnail(false)), File.ReadAllBytes(shock.PathThumbnail));
                }
                finally
                {
                    Directory.Delete(dir, true);
                }
            }
        }

        [Fact]
        public void CameraSettingsAreReadFromSetinfAndWrittenToGroupAndCarnum()
        {
            SettingInfo read = new SettingInfo();
            read.Load_SETINF(Path.Combine(TestCard.Root, "SET", "SETINF.DAT"));
            bool? on, off;
            int? mode;
            // 7 and 24 are bytes 0x07 0x18 of the file-info record.
            Assert.Equal(new byte[] { 7, 24 }, read.FileInfo);
            read.GetRearRec(out on, out off);
            Assert.True(on);
            read.GetSurvRec(out on, out off, out mode);
            Assert.True(on);
            // CardWriter's SETINF.DAT holds no quality record, so none is read.
            Assert.Null(read.QualityMode);

            // As Config22DALVADEXDialog's OK button writes them and reads them back.
            string set = TestCard.NewFolder();
            try
            {
                SettingInfo written = new SettingInfo();
                written.SetQualityMode(2);
                written.SetRearSpd(3);
                written.SetSurvAccOffTime(3);
                written.SetSurvGSensorY(true, false);
                written.SetWifiPass();
                written.Save(Path.Combine(set, "GROUP.DAT"));
                written.SaveCarnum(Path.Combine(set, "CARNUM.DAT"), true);

                SettingInfo group = new SettingInfo();
                group.Load(Path.Combine(set, "GROUP.DAT"));
                Assert.Equal(32768, new FileInfo(Path.Combine(set, "GROUP.DAT")).Length);
                Assert.True(written.Equals(group));
                // The asserts expect the indices passed to the setters to be read back as 2, 120
                // and 180, and GROUP.DAT to carry no vehicle number.
                Assert.Equal(new int?[] { 2, 120, 180 }, new[] { group.GetQualityMode(), group.GetRearSpd(), group.GetSurvAccOffTime() });
                Assert.Null(group.VehicleNum);

                SettingInfo carnum = new SettingInfo();
                carnum.Load(Path.Combine(set, "CARNUM.DAT"));
                Assert.Equal(new byte[] { 7, 24 }, carnum.FileInfo);
                Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }, carnum.VehicleNum);
                Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }, carnum.WifiPass8);
                Assert.Null(carnum.QualityMode);
            }
            finally
            {
                Directory.Delete(set, true);
            }
        }

        /// <summary>
        /// Only MP4 files of the recorder's two sizes, named trip_camera+number, directly in a
        /// MOVEnnn folder are taken; one file opened by itself is checked by its size alone.
        /// </summary>
        [Theory]
        [InlineData("MOVE001/260101120000_M0001.MP4", 40, true)]
        [InlineData("MOVE001/260101120000_S0001.MP4", 36, true)]
        [InlineData("MOVE12/2601011200000001.MP4", 40, true)]
        [InlineData("MOVE001/m2601011200000001.MP4", 40, true)]
        [InlineData("MOVE001/260101120000_0001.MP4", 36, true)]
        [InlineData("MOVE001/260101120000_M0001.MP4", 39, false)]
        [InlineData("MOVE001/260101120000_M0000.MP4", 40, false)]
        [InlineData("MOVE001/CLIP_0001.MP4", 40, false)]
        [InlineData("260101120000_M0001.MP4", 40, false)]
        [InlineData("DCIM001/260101120000_M0001.MP4", 40, false)]
        [InlineData("MOVE001/SUB/260101120000_M0001.MP4", 40, false)]
        [InlineData("CLIP.MP4", 36, true, true)]
        [InlineData("CLIP.MP4", 35, false, true)]
        public void MoveFilesAreTakenByTheirFolderNameAndSize(string relativePath, int mebibytes, bool taken, bool openFile = false)
        {
            // The new folder stands in as the MOVE folder. SetLength gives each file its size
            // without writing its contents.
            string move = TestCard.NewFolder();
            try
            {
                string path = Path.Combine(move, relativePath);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (FileStream fs = File.Create(path))
                {
                    fs.SetLength(mebibytes * 1024L * 1024);
                }
                // When openFile is set, the single file itself is passed instead of the folder.
                Assert.Equal(taken ? new[] { path } : new string[0], FileUtil.GetMoveFiles(openFile ? path : move));
            }
            finally
            {
                Directory.Delete(move, true);
            }
        }

        [Fact]
        public void TheFlatTablesBesideTheMoviesAreReadForA0715Card()
        {
            using (CardData card = OpenAsTheViewer(flat.Move, "0715"))
            {
                Assert.Equal("260101120000:M0001,M0002,M0003,M0004,M0005 260101130000:M0006,M0007,M0008,M0009,M0010", Describe(card.TripList));
                Assert.Empty(card.TripListRear);
                VrecMoveManagerInfo first = card.TripList[0].ChapterDataList[0].VrecMoveManagerInfo;
                Assert.Equal(new[] { 35 * 36000 + 40 * 600, 139 * 36000 + 45 * 600 }, new[] { first.Latitude, first.Longitude });
                // The second trip has no GPS fix in its first second, so its first record holds
                // the no-GPS marker and is expected to read as latitude 0.
                Assert.Equal(0, card.TripList[1].ChapterDataList[0].VrecMoveManagerInfo.Latitude);
                Assert.Equal(new DateTime(2026, 1, 1, 12, 0, 5), card.TripList[0].ChapterDataList[1].StartTime);

                // 12 s before 7500 is clipped to 0, and 8 s after gives 15500, which falls in
                // chapter 4 (15000 to 20000). That gives chapters 1 to 4.
                Assert.Equal("1-4 7500 0-15500", Window(card, card.MoveProtectList.Single()));
                // The parking window runs from the event to the end of the second trip, which has
                // five chapters of 5000 ms (oibans 6 to 10).
                Assert.Equal("6-10 1000 1000-25000", Window(card, card.ParkingRecListFront.Single()));
                Assert.Equal("2601011200000003", card.JinTaiMoveProtectList.Single().FileName);
            }
        }

        /// <summary>
        /// A shock's window runs 12 s before and 8 s after it over the chapters of its trip, whichever
        /// chapter it falls in, and is clipped to those chapters.
        /// </summary>
        [Theory]
        [InlineData("2601011200000004", 117500u, "2-5 12500 500-20000")]
        [InlineData("2601011200000002", 105000u, "1-3 5000 0-13000")]
        [InlineData("2601011200000001", 104900u, "1-3 4900 0-12900")]
        public void AShockWindowSpansTheChaptersAroundIt(string fileName, uint timeStamp, string window)
        {
            // A hand-built flat slot with the detect byte, camera type 1 at 32, the big-endian ms
            // counter at 40 and the name at 64, the offsets WriteFlatSensors and
            // WriteFlatProtectSlot use. Example for the first row: 117500 is 17500 ms into a trip
            // that starts at 100000. Its window runs from 5500 (in chapter 2) to 25500, clipped to
            // 25000, which gives eventMs 12500, startMs 500 and endMs 20000, all measured from
            // chapter 2. The third row names chapter 1 but its counter lies at 4900 ms, and its
            // window follows the counter.
            byte[] slot = new byte[512];
            slot[0] = 0x10;
            slot[32] = 1;
            for (int i = 0; i < 4; i++)
            {
                slot[40 + i] = (byte)(timeStamp >> (24 - 8 * i));
            }
            Encoding.ASCII.GetBytes(fileName, 0, 16, slot, 64);
            MoveProtectInfo shock = new MoveProtectInfo(slot, MoveProtectInfo.DetectStatus.G, false, "front");

            VersionInfo.dalvadexModel = DALVADEXModel.N17;
            using (CardData card = new CardData(flat.Move, false))
            {
                Assert.Equal(window, Window(card, shock));
            }
        }

        [Fact]
        public void ASettingsRecordWithABadChecksumIsNotRead()
        {
            string dir = TestCard.NewFolder();
            try
            {
                // A 24-byte header with the record count at byte 8, then three 8-byte records, as
                // MakeSettings lays them out.
                byte[] file = new byte[24 + 3 * 8];
                file[8] = 3;
                new byte[] { 0x00, 0x01, 0x07, 0x18, 0xFF, 0xFF, 0xFF, 0xE1 }.CopyTo(file, 24);
                // The last byte should be the XOR of the first seven, which is 0x4E for this
                // record, so 0xB1 fails the check and the rear-recording setting stays null.
                new byte[] { 0x07, 0x48, 0x01, 0xFF, 0xFF, 0xFF, 0xFF, 0xB1 }.CopyTo(file, 32);
                // XOR of this record's first seven bytes is 0x11, so it is read, and the assert
                // expects quality mode 2 from it.
                new byte[] { 0x10, 0x03, 0x02, 0xFF, 0xFF, 0xFF, 0xFF, 0x11 }.CopyTo(file, 40);
                string path = Path.Combine(dir, "SETINF.DAT");
                File.WriteAllBytes(path, file);

                SettingInfo info = new SettingInfo();
                info.Load_SETINF(path);
                Assert.Equal(new byte[] { 7, 24 }, info.FileInfo);
                Assert.Null(info.RearRec);
                Assert.Equal(2, info.GetQualityMode());
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
