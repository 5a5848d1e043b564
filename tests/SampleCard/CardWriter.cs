// Writes a sample memory card for the tests and for a first try of the viewer. The tables follow
// what src/Types/CardData.cs, VrecMoveManagerInfo.cs, MoveProtectInfo.cs and SettingInfo.cs read;
// the movies' frame data follows stubs/DataLibrary/README.md.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace SampleCard
{
    /// <summary>
    /// A card of the three-camera model (file version 07 18, tables under MOVE\MOVEINFO):
    /// <code>
    /// SET\SETINF.DAT                       file version, rear / in-vehicle / parking recording on
    /// MOVE\MOVEINFO\VREC_MOV_MNG.DAT       one 128-byte record per chapter and camera
    /// MOVE\MOVEINFO\MOV_PRCT.DAT           a shock in 260101120000 chapter 2 at 2.5 s,
    ///                                      a parking event in 260101130000 chapter 3 at 1 s
    /// MOVE\MOVEINFO\JIN_TAI_MNG.DAT        one entry: 260101120000 chapter 1 at 3 s
    /// MOVE\MOVE001\260101120000_M0001.MP4  trip 2026-01-01 12:00:00, chapters 1 and 2 (_M front,
    ///                                      _S rear, _C in-vehicle), heading north-east
    /// MOVE\MOVE001\260101130000_M0003.MP4  trip 2026-01-01 13:00:00, chapters 3 and 4, heading east,
    ///                                      no GPS fix in its first second
    /// </code>
    /// Each chapter is a 5 s movie (320x240, 10 frames a second, with sound) with 50 frame records,
    /// padded to 40 MiB. The recorder's ms counter starts a trip at 100000 and 200000.
    /// With <c>flat</c>, a card of the front-camera model instead (file version 07 15, 36 MiB movies,
    /// _M files only): VREC_MOV_MNG.DAT with 80-byte records and MOV_PRCT.DAT in the flat layout
    /// (parking slots from 10752) lie directly in MOVE, and there is no JIN_TAI_MNG.DAT.
    /// <c>chapters</c> gives each trip that many chapters (the second trip's numbers follow the first's).
    /// </summary>
    public static class CardWriter
    {
        private const long MoveFileSize = 40L * 1024 * 1024;
        private const long MoveFileSizeFlat = 36L * 1024 * 1024;
        private const int ChapterMs = 5000;
        private const int FrameMs = 100;
        private const int FrameRecordSize = 40;

        /// <summary>
        /// 0.1 arc-second of latitude, in metres.
        /// </summary>
        private const double MetresPerUnit = 3.0866;

        private static readonly DateTime DateOrigin = new DateTime(2000, 1, 1, 0, 0, 0);

        private static readonly byte[] FileInfoRecord = { 0x00, 0x01, 0x07, 0x18, 0xFF, 0xFF, 0xFF, 0xE1 };
        private static readonly byte[] FileInfoRecordFlat = { 0x00, 0x01, 0x07, 0x15, 0xFF, 0xFF, 0xFF, 0xEC };

        private static readonly string[] CameraLetters = { "M", "S", "C" };

        private static readonly string[] CameraSources =
        {
            "testsrc=size=320x240:rate=10",
            "testsrc2=size=320x240:rate=10",
            "smptebars=size=320x240:rate=10",
        };

        private static readonly int[] CameraTones = { 440, 660, 880 };

        private class Trip
        {
            public string Name;
            public DateTime Start;
            public uint TimeStamp;
            public int FirstOiban;
            public int Chapters;
            public double Latitude;
            public double Longitude;
            public double Heading;
            public int NoGpsMs;
            public int ShockMs = -1;
            public List<Sample> Samples = new List<Sample>();
        }

        private class Sample
        {
            public DateTime Time;
            public uint TimeStamp;
            public bool Gps;
            public byte Direction;
            public int Latitude;
            public int Longitude;
            public int Speed10;
            public int GX;
            public int GY;
            public int GZ;
        }

        public static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2 || (args.Length == 2 && args[1] != "flat"))
            {
                Console.Error.WriteLine("usage: SampleCard.exe <folder> [flat]");
                return 1;
            }
            Write(args[0], args.Length == 2);
            Console.WriteLine(Path.Combine(args[0], "MOVE"));
            return 0;
        }

        /// <summary>
        /// Writes the card into <paramref name="folder"/> (the card's root; open its MOVE folder).
        /// </summary>
        public static void Write(string folder, bool flat = false, int chapters = 2)
        {
            byte[] fileInfo = flat ? FileInfoRecordFlat : FileInfoRecord;
            int cameras = flat ? 1 : 3;
            Trip[] trips =
            {
                new Trip { Name = "260101120000", Start = new DateTime(2026, 1, 1, 12, 0, 0), TimeStamp = 100000, FirstOiban = 1, Chapters = chapters,
                    Latitude = 35 * 36000 + 40 * 600, Longitude = 139 * 36000 + 45 * 600, Heading = 45, ShockMs = 7500 },
                new Trip { Name = "260101130000", Start = new DateTime(2026, 1, 1, 13, 0, 0), TimeStamp = 200000, FirstOiban = 1 + chapters, Chapters = chapters,
                    Latitude = 35 * 36000 + 41 * 600, Longitude = 139 * 36000 + 46 * 600, Heading = 90, NoGpsMs = 1000 },
            };
            foreach (Trip trip in trips)
            {
                MakeSamples(trip);
            }

            string setDir = Path.Combine(folder, "SET");
            string infoDir = flat ? Path.Combine(folder, "MOVE") : Path.Combine(folder, "MOVE", "MOVEINFO");
            string movieDir = Path.Combine(folder, "MOVE", "MOVE001");
            Directory.CreateDirectory(setDir);
            Directory.CreateDirectory(infoDir);
            Directory.CreateDirectory(movieDir);

            File.WriteAllBytes(Path.Combine(setDir, "SETINF.DAT"), MakeSettings(fileInfo));

            byte[][] movies = MakeMovies(cameras);
            List<byte[]> vrecRecords = new List<byte[]>();
            foreach (Trip trip in trips)
            {
                for (int chapter = 0; chapter < trip.Chapters; chapter++)
                {
                    int oiban = trip.FirstOiban + chapter;
                    byte[] udat = MakeUdat(trip, chapter, fileInfo);
                    for (int camera = 0; camera < cameras; camera++)
                    {
                        string name = string.Format("{0}_{1}{2:D4}.MP4", trip.Name, CameraLetters[camera], oiban);
                        WriteMovie(Path.Combine(movieDir, name), movies[camera], udat, flat ? MoveFileSizeFlat : MoveFileSize);
                        vrecRecords.Add(flat ? MakeFlatVrecRecord(trip, chapter) : MakeVrecRecord(trip, chapter, camera));
                    }
                }
            }

            using (FileStream fs = new FileStream(Path.Combine(infoDir, "VREC_MOV_MNG.DAT"), FileMode.Create))
            {
                fs.Write(new byte[64], 0, 64);
                foreach (byte[] record in vrecRecords)
                {
                    fs.Write(record, 0, record.Length);
                }
            }

            byte[] prct = new byte[18432];
            if (flat)
            {
                // 512-byte header, 20 shock slots, 10 parking slots, 5 switch slots
                WriteFlatProtectSlot(prct, 512, 0x10, trips[0], 7500);
                WriteFlatProtectSlot(prct, 10752, 0x20, trips[1], 1000);
                File.WriteAllBytes(Path.Combine(infoDir, "MOV_PRCT.DAT"), prct);
                return;
            }
            // 512-byte header, 20 shock slots, 5 switch slots, 10 parking slots
            WriteProtectSlot(prct, 512, 0x10, trips[0], 7500);
            WriteProtectSlot(prct, 13312, 0x20, trips[1], 1000);
            File.WriteAllBytes(Path.Combine(infoDir, "MOV_PRCT.DAT"), prct);

            // 512-byte header, 50 slots not read, 50 slots read
            byte[] jinTai = new byte[51712];
            WriteProtectSlot(jinTai, 26112, 0x10, trips[0], 3000);
            File.WriteAllBytes(Path.Combine(infoDir, "JIN_TAI_MNG.DAT"), jinTai);
        }

        /// <summary>
        /// One sample per frame: speed between 20 and 60 km/h, G from its change (plus a shock),
        /// position moved along the heading.
        /// </summary>
        private static void MakeSamples(Trip trip)
        {
            double latitude = trip.Latitude;
            double longitude = trip.Longitude;
            for (int ms = 0; ms < trip.Chapters * ChapterMs; ms += FrameMs)
            {
                double t = ms / 1000.0;
                double omega = 2 * Math.PI / 10;
                double speed = 40 + 20 * Math.Sin(omega * t);
                double accel = 20 / 3.6 * omega * Math.Cos(omega * t) / 9.80665;
                bool gps = ms >= trip.NoGpsMs;
                Sample sample = new Sample
                {
                    Time = trip.Start.AddMilliseconds(ms),
                    TimeStamp = trip.TimeStamp + (uint)ms,
                    Gps = gps,
                    Direction = gps ? (byte)((int)Math.Round(trip.Heading / 45) % 8 + 1) : (byte)0,
                    Latitude = gps ? (int)Math.Round(latitude) : 0,
                    Longitude = gps ? (int)Math.Round(longitude) : 0,
                    Speed10 = (int)Math.Round(speed * 10),
                    GX = (int)Math.Round(accel * 1000),
                    GY = (int)Math.Round(100 * Math.Sin(2 * omega * t)),
                    GZ = 1000 + (int)Math.Round(20 * Math.Sin(3 * omega * t)),
                };
                if (trip.ShockMs >= 0 && Math.Abs(ms - trip.ShockMs) <= 100)
                {
                    sample.GX = -850;
                    sample.GY = 300;
                }
                trip.Samples.Add(sample);

                double metres = speed / 3.6 * FrameMs / 1000.0;
                double heading = trip.Heading * Math.PI / 180;
                double latitudeRadian = latitude / 36000 * Math.PI / 180;
                latitude += metres * Math.Cos(heading) / MetresPerUnit;
                longitude += metres * Math.Sin(heading) / (MetresPerUnit * Math.Cos(latitudeRadian));
            }
        }

        private static byte[] MakeSettings(byte[] fileInfo)
        {
            byte[][] records =
            {
                fileInfo,
                MakeSettingRecord(0x07, 0x48, 0x01),    // rear camera recording on
                MakeSettingRecord(0x10, 0x50, 0x01),    // in-vehicle camera recording on
                MakeSettingRecord(0x20, 0x00, 0x01),    // parking recording on
            };
            byte[] data = new byte[24 + records.Length * 8];
            data[8] = (byte)records.Length;
            for (int i = 0; i < records.Length; i++)
            {
                Array.Copy(records[i], 0, data, 24 + i * 8, 8);
            }
            return data;
        }

        private static byte[] MakeSettingRecord(byte group, byte item, byte value)
        {
            byte[] record = { group, item, value, 0xFF, 0xFF, 0xFF, 0xFF, 0x00 };
            for (int i = 0; i < 7; i++)
            {
                record[7] ^= record[i];
            }
            return record;
        }

        /// <summary>
        /// The cameras' movies, made once with ffmpeg.
        /// </summary>
        private static byte[][] MakeMovies(int cameras)
        {
            string tempDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(tempDir);
            try
            {
                byte[][] movies = new byte[cameras][];
                for (int camera = 0; camera < cameras; camera++)
                {
                    string path = Path.Combine(tempDir, camera + ".mp4");
                    string arguments = string.Format(
                        "-nostdin -y -v error -f lavfi -i {0} -f lavfi -i sine=frequency={1}:sample_rate=16000 -t {2} " +
                        "-c:v libx264 -preset ultrafast -pix_fmt yuv420p -c:a aac -b:a 32k \"{3}\"",
                        CameraSources[camera], CameraTones[camera], ChapterMs / 1000, path);
                    RunFfmpeg(arguments);
                    movies[camera] = File.ReadAllBytes(path);
                }
                return movies;
            }
            finally
            {
                Directory.Delete(tempDir, true);
            }
        }

        private static void RunFfmpeg(string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo("ffmpeg", arguments)
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                CreateNoWindow = true,
            };
            using (Process process = Process.Start(info))
            {
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException("ffmpeg failed: " + error);
                }
            }
        }

        /// <summary>
        /// The movie, its udat box, then a free box up to the recorder's file size (left sparse).
        /// </summary>
        private static void WriteMovie(string path, byte[] movie, byte[] udat, long moveFileSize)
        {
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                fs.Write(movie, 0, movie.Length);
                fs.Write(udat, 0, udat.Length);
                byte[] free = new byte[8];
                PutNumber(free, 0, 4, moveFileSize - fs.Length);
                Encoding.ASCII.GetBytes("free", 0, 4, free, 4);
                fs.Write(free, 0, free.Length);
                fs.SetLength(moveFileSize);
            }
        }

        /// <summary>
        /// [size]["udat"][file-info record]["FRMS"][count][40-byte frame records]
        /// </summary>
        private static byte[] MakeUdat(Trip trip, int chapter, byte[] fileInfo)
        {
            int count = ChapterMs / FrameMs;
            byte[] udat = new byte[8 + 8 + 4 + 4 + count * FrameRecordSize];
            PutNumber(udat, 0, 4, udat.Length);
            Encoding.ASCII.GetBytes("udat", 0, 4, udat, 4);
            Array.Copy(fileInfo, 0, udat, 8, 8);
            Encoding.ASCII.GetBytes("FRMS", 0, 4, udat, 16);
            PutNumber(udat, 20, 4, count);
            for (int i = 0; i < count; i++)
            {
                Sample sample = trip.Samples[chapter * count + i];
                int o = 24 + i * FrameRecordSize;
                int key = i * FrameMs;
                TimeSpan sinceOrigin = sample.Time - DateOrigin;
                udat[o] = 0;
                udat[o + 1] = (byte)(sample.Gps ? 0x04 : 0x00);
                udat[o + 2] = sample.Direction;
                udat[o + 3] = 0x01;
                PutNumber(udat, o + 4, 4, key);
                PutNumber(udat, o + 8, 4, sample.TimeStamp);
                PutNumber(udat, o + 12, 4, key);
                PutNumber(udat, o + 16, 4, (long)sinceOrigin.TotalSeconds);
                PutNumber(udat, o + 20, 2, sinceOrigin.Milliseconds);
                PutNumber(udat, o + 22, 4, sample.Latitude);
                PutNumber(udat, o + 26, 4, sample.Longitude);
                PutNumber(udat, o + 30, 2, sample.Speed10);
                PutNumber(udat, o + 32, 2, sample.GX);
                PutNumber(udat, o + 34, 2, sample.GY);
                PutNumber(udat, o + 36, 2, sample.GZ);
            }
            return udat;
        }

        /// <summary>
        /// A 128-byte record of VREC_MOV_MNG.DAT for one chapter of one camera. The front record
        /// names the rear and in-vehicle chapters as its related files.
        /// </summary>
        private static byte[] MakeVrecRecord(Trip trip, int chapter, int camera)
        {
            int oiban = trip.FirstOiban + chapter;
            Sample sample = trip.Samples[chapter * ChapterMs / FrameMs];
            byte[] record = new byte[128];
            record[0] = 0x17;
            PutDate(record, 2, sample.Time);
            WriteSensors(record, 0, sample, camera);
            PutName(record, 64, trip.Name, oiban);
            if (camera == 0)
            {
                PutName(record, 80, trip.Name, oiban);
                PutName(record, 96, trip.Name, oiban);
                record[112] = 0;
                record[113] = 0;
            }
            else
            {
                for (int i = 80; i < 112; i++)
                {
                    record[i] = 0xFF;
                }
                record[112] = 0xFF;
                record[113] = 0xFF;
            }
            return record;
        }

        /// <summary>
        /// A 512-byte event slot of MOV_PRCT.DAT (MOVEINFO layout): detect type and date, then one
        /// 96-byte block per camera at 96, 192 and 288.
        /// </summary>
        private static void WriteProtectSlot(byte[] data, int offset, byte detect, Trip trip, int tripMs)
        {
            int chapter = tripMs / ChapterMs;
            int oiban = trip.FirstOiban + chapter;
            Sample sample = trip.Samples[tripMs / FrameMs];
            byte[] slot = new byte[512];
            slot[0] = detect;
            PutDate(slot, 2, sample.Time);
            for (int camera = 0; camera < 3; camera++)
            {
                int b = 96 * (camera + 1);
                WriteSensors(slot, b, sample, camera);
                slot[b + 44] = (byte)oiban;
                PutNumber(slot, b + 56, 4, sample.TimeStamp);
                PutName(slot, b + 64, trip.Name, oiban);
                slot[b + 80] = 0x01;
            }
            Array.Copy(slot, 0, data, offset, slot.Length);
        }

        /// <summary>
        /// An 80-byte record of the flat VREC_MOV_MNG.DAT (front camera).
        /// </summary>
        private static byte[] MakeFlatVrecRecord(Trip trip, int chapter)
        {
            Sample sample = trip.Samples[chapter * ChapterMs / FrameMs];
            byte[] record = new byte[80];
            record[0] = 0x17;
            PutDate(record, 2, sample.Time);
            WriteFlatSensors(record, sample);
            PutName(record, 64, trip.Name, trip.FirstOiban + chapter);
            return record;
        }

        /// <summary>
        /// A 512-byte event slot of the flat MOV_PRCT.DAT: one record like a flat VREC record, then
        /// the frame size, slot id, second counter, protect flag and (parking) valid flag.
        /// </summary>
        private static void WriteFlatProtectSlot(byte[] data, int offset, byte detect, Trip trip, int tripMs)
        {
            int oiban = trip.FirstOiban + tripMs / ChapterMs;
            Sample sample = trip.Samples[tripMs / FrameMs];
            byte[] slot = new byte[512];
            slot[0] = detect;
            PutDate(slot, 2, sample.Time);
            WriteFlatSensors(slot, sample);
            slot[44] = (byte)oiban;
            PutNumber(slot, 56, 4, sample.TimeStamp);
            PutName(slot, 64, trip.Name, oiban);
            slot[80] = 0x01;
            slot[81] = 0x01;
            Array.Copy(slot, 0, data, offset, slot.Length);
        }

        /// <summary>
        /// The flat layout's shared fields: position as 3-byte sign and magnitude (bit 23 west or
        /// south; FF FF FF without GPS), speed, G, switch, status, camera type and the ms counter.
        /// </summary>
        private static void WriteFlatSensors(byte[] data, Sample sample)
        {
            if (sample.Gps)
            {
                PutNumber(data, 6, 3, Math.Abs(sample.Longitude) | (sample.Longitude < 0 ? 0x800000 : 0));
                PutNumber(data, 9, 3, Math.Abs(sample.Latitude) | (sample.Latitude < 0 ? 0x800000 : 0));
            }
            else
            {
                PutNumber(data, 6, 6, 0xFFFFFFFFFFFF);
            }
            PutNumber(data, 12, 2, sample.Speed10);
            PutNumber(data, 16, 2, sample.GX);
            PutNumber(data, 18, 2, sample.GY);
            PutNumber(data, 20, 2, sample.GZ);
            data[30] = 0x10;
            data[31] = (byte)(sample.Gps ? 0x04 : 0x00);
            data[32] = 0x01;
            PutNumber(data, 40, 4, sample.TimeStamp);
        }

        /// <summary>
        /// The fields a VREC record and a camera block share (from base b): switch, status,
        /// position (x12.8; 7F FF FF FF without GPS), G, speed, camera type and the ms counter.
        /// </summary>
        private static void WriteSensors(byte[] data, int b, Sample sample, int camera)
        {
            data[b + 6] = 0x10;
            data[b + 7] = (byte)(sample.Gps ? 0x04 : 0x00);
            if (sample.Gps)
            {
                PutNumber(data, b + 8, 4, (long)sample.Longitude * 128 / 10);
                PutNumber(data, b + 12, 4, (long)sample.Latitude * 128 / 10);
            }
            else
            {
                PutNumber(data, b + 8, 4, 0x7FFFFFFF);
                PutNumber(data, b + 12, 4, 0x7FFFFFFF);
            }
            PutNumber(data, b + 16, 2, sample.GX);
            PutNumber(data, b + 18, 2, sample.GY);
            PutNumber(data, b + 20, 2, sample.GZ);
            PutNumber(data, b + 28, 2, sample.Speed10);
            data[b + 32] = (byte)(camera + 1);
            PutNumber(data, b + 40, 4, sample.TimeStamp);
        }

        /// <summary>
        /// 16 characters: trip name and 4-digit oiban.
        /// </summary>
        private static void PutName(byte[] data, int offset, string trip, int oiban)
        {
            Encoding.ASCII.GetBytes(trip + oiban.ToString("D4"), 0, 16, data, offset);
        }

        /// <summary>
        /// 4 bytes: seconds since 2000-01-01.
        /// </summary>
        private static void PutDate(byte[] data, int offset, DateTime time)
        {
            PutNumber(data, offset, 4, (long)(time - DateOrigin).TotalSeconds);
        }

        /// <summary>
        /// The low <paramref name="size"/> bytes of a value, big-endian.
        /// </summary>
        private static void PutNumber(byte[] data, int offset, int size, long value)
        {
            for (int i = size - 1; i >= 0; i--)
            {
                data[offset + i] = (byte)value;
                value >>= 8;
            }
        }
    }
}
