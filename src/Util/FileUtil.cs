/*
 * Static helpers for path and extension checks, temp files and folders, zip archives built with
 * SharpZipLib, image loading, process launch, file moves, and choosing files by name pattern and
 * exact size. ReadFile is the largest routine. It loads a whole container file into memory and
 * walks its blocks and frame headers into VideoInfo and VideoFrame lists. It then joins the
 * payloads of two frame kinds into temp files and passes those files, with a speed value, to
 * FfmpegUtil. GetMoveFiles uses GetFileName, ExtensionEquals, GetTripName and GetOiban to pick its
 * candidates. The class has no mutable state of its own.
 */
using System;
using System.Collections; //ArrayListクラス用
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Text.RegularExpressions;

using ICSharpCode.SharpZipLib.Zip;

using SportsDriveRecorder.Const;

using DataLibrary.Util;


namespace SportsDriveRecorder.Util
{
    internal class FileUtil
    {
        /// <summary>
        /// One block of the container as parsed by ReadFile: _addrs is the file offset where the
        /// block's frame payloads begin, which is the block start plus the 48-byte header, and
        /// frameList holds the block's VideoFrame entries in file order.
        /// </summary>
        class VideoInfo
        {
            public uint _addrs;                                   //読込み開始アドレス
            /// <summary>
            /// Total byte length of the block counted from its start, read from header bytes 0..3;
            /// the next block begins at block start plus this value.
            /// </summary>
            public uint _blockSize;
            /// <summary>
            /// Length of the payload region that follows the 48-byte header; the table of 64-byte
            /// frame headers starts right after it.
            /// </summary>
            public uint _dataSize;
            public ArrayList frameList = new ArrayList();          //ビデオフレーム
        }

        /// <summary>
        /// One frame header entry; addrs and frameSize locate the frame's payload inside ReadFile's
        /// in-memory copy of the file.
        /// </summary>
        class VideoFrame
        {
            public DateTime time;
            public uint addrs;
            public uint frameSize;
            /// <summary>
            /// Header byte 44; ReadFile keeps payloads with ID 0x55 on pictureChannel 1 and
            /// payloads with ID 0xaa on any channel.
            /// </summary>
            public int frameID;
            public int pictureChannel;
        }

        /// <summary>
        /// 移動の対象となるトリップの拡張子
        /// </summary>
        //読み込み中の移動途中のトリップを移動の対象にしない
        public static readonly string EXTENSION_MP4 = ".MP4";

        /// <summary>
        /// 拡張子：dat
        /// </summary>
        public static readonly string EXTENSION_DAT = ".DAT";

        /// <summary>
        /// 拡張子：txt
        /// </summary>
        public static readonly string EXTENSION_TXT = ".TXT";

        /// <summary>
        /// Private, so the class is only used through its static members.
        /// </summary>
        private FileUtil()
        {
        }

        /// <summary>
        /// 指定したパスの拡張子がextensionの場合、True
        /// </summary>
        /// <param name="path"></param>
        /// <param name="extension"></param>
        /// <returns></returns>
        public static bool ExtensionEquals(string path, string extension)
        {
            bool ret = false;
            try
            {
                // Upper-casing both sides makes the test ignore case, so "clip.mp4" matches
                // EXTENSION_MP4; a null path or extension throws inside the try, and the method
                // returns false instead.
                ret = Path.GetExtension(path).ToUpper() == extension.ToUpper();
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// パスを結合
        /// </summary>
        /// <param name="path1"></param>
        /// <param name="path2"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public static string CombinePath(string path1, string path2, params string[] args)
        {
            // Segments are combined left to right, so CombinePath("a", "b", "c", "d") gives
            // a\b\c\d on Windows; as with Path.Combine, a rooted later segment discards everything
            // before it.
            string ret = Path.Combine(path1, path2);
            foreach (string path in args)
            {
                ret = Path.Combine(ret, path);
            }
            return ret;
        }

        /// <summary>
        /// パスからディレクトリパスとファイル名を取得
        /// </summary>
        /// <param name="path"></param>
        /// <param name="dirPath"></param>
        /// <param name="fileName"></param>
        public static void GetFileName(string path, out string dirPath, out string fileName)
        {
            // An existing directory is returned whole with an empty file name, which GetMoveFiles
            // treats as a folder to search; any other string, existing or not, is split as text by
            // Path.
            if (Directory.Exists(path))
            {
                dirPath = path;
                fileName = string.Empty;
            }
            else
            {
                dirPath = Path.GetDirectoryName(path);
                fileName = Path.GetFileName(path);
            }
        }

        /// <summary>
        /// Parses the container at filePath and returns the output path in the temp folder. The
        /// whole file is read into buf, and its bytes 44..47 act as a check value that every block
        /// header and frame header must repeat. Property entries set the speed value, and blocks
        /// are walked from offset 8192. Payloads of frames with ID 0x55 on channel 1, and of frames
        /// with ID 0xaa, are joined into two temp files whose paths, with the speed value, go to
        /// FfmpegUtil.CopyDatToMovie. File errors propagate to the caller.
        /// </summary>
        public static string ReadFile(string filePath)
        {
            Byte[] bufH = null;                             //ファイルヘッダ用
            Byte[] buf = null;                              //読み込みバッファ
            Int64 fileSize = 0;                             //ファイルサイズ
            ArrayList videoInfo = new ArrayList();
            uint bufSize = 0;
            uint readSize = 0;
            uint channel1Size = 0;
            uint channel2Size = 0;

            // 映像の速度
            Byte[] testDateBuf = null;              //テスト用日付読込みバッファ
            // Speed value handed to CopyDatToMovie; the switch below always overwrites this
            // starting 10, because its default branch also assigns.
            int videoMoveSpeedTimeXms = 10;

            // Fixed names under CommonConst.DIR_PATH_TMP; the channel and sound files are
            // recreated with FileMode.Create on every call, and outputPath is always the value
            // returned.
            string tmpChannel1Path = FileUtil.CombinePath(CommonConst.DIR_PATH_TMP, "channel1.dat");
            string tmpSoundPath = FileUtil.CombinePath(CommonConst.DIR_PATH_TMP, "sound.dat");
            string outputPath = FileUtil.CombinePath(CommonConst.DIR_PATH_TMP, "channel1.mp4");

            // DATファイルを開く
            using (FileStream fileInput = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                // DATファイル情報
                fileSize = fileInput.Length;                                                //ファイルサイズ
                // The first block header is read at offset 8192 whatever the property count;
                // bufSize is added to readSize before the block loop and is then reused as the
                // 48-byte block header length.
                bufSize = 8192;                                                             //最大サイズ＝フレームサイズ＋ヘッダサイズ
                // The entire file is loaded at once, so every later offset indexes buf directly;
                // Convert.ToInt32 throws OverflowException for a file longer than Int32.MaxValue
                // bytes.
                buf = new Byte[fileSize];
                fileInput.Read(buf, 0, System.Convert.ToInt32(fileSize));

                // クルーズ用
                testDateBuf = new Byte[4];
                // クルーズ(0x2C ～2F)：
                Array.Copy(buf, 44, testDateBuf, 0, 4);

                ////------------------------------------------
                ////プロパティ情報
                ////------------------------------------------
                int propNumber = DataUtility.toByte(buf, 64);
                // Stays "00" when no property entry carries IDs 0x0A/0x03, which gives a speed
                // value of 10.
                string strSpeed = "00";

                // The entry count comes from byte 64, and entry i takes 8 bytes at 80 + 8i: ID
                // bytes at +0 and +1, data at +2..+6. For i = 2 that means IDs at 96 and 97 and
                // data at 98..102.
                for (int i = 0; i < propNumber; ++i)
                {
                    byte propDataID_P = DataUtility.toByteBCD1(buf, (uint)(80 + (i * 8)));
                    byte propDataID_S = DataUtility.toByteBCD1(buf, (uint)(81 + (i * 8)));
                    byte[] data = DataUtility.toBytes(buf, (uint)(82 + (i * 8)), 5);

                    // 録画間隔(機器設定)
                    if (propDataID_P == 0x0A && propDataID_S == 0x03)
                    {
                        // Only the first data byte is used, written as a two-digit hex string to
                        // match the case labels; when several entries carry these IDs, the last
                        // one wins.
                        strSpeed = DataUtility.toHexString(data, 0, 1);
                        //e=00: 0.1 sec unit
                        //e=01: 0.2 sec unit
                        //e=02: 0.5 sec unit
                        //e=03: 1 sec unit
                        //e=04: 0.1 sec unit with OBD1~4CH
                        //e=05: 0.1 sec unit with OBD5~8CH
                        //e=06: 0.2 sec unit with OBD1~4CH
                        //e=07: 0.2 sec unit with OBD5~8CH
                        //e=08: 0.5 sec unit with OBD1~4CH
                        //e=09: 0.5 sec unit with OBD5~8CH
                    }
                }

                // 実送信間隔に応じて再生速度を調整する
                switch (strSpeed)
                {
                    // Each value is the inverse of the interval in seconds given in its case
                    // comment: 0.1 s gives 10, 0.2 s gives 5, 0.5 s gives 2 and 1 s gives 1; codes
                    // 04..09 reuse the intervals of 00..02.
                    case "00":  //0.1秒
                        videoMoveSpeedTimeXms = 10;
                        break;
                    case "01":  //0.2秒
                        videoMoveSpeedTimeXms = 5;
                        break;
                    case "02":  //0.5秒
                        videoMoveSpeedTimeXms = 2;
                        break;
                    case "03":  //1秒
                        videoMoveSpeedTimeXms = 1;
                        break;
                    case "04":  //0.1秒
                        videoMoveSpeedTimeXms = 10;
                        break;
                    case "05":  //0.1秒
                        videoMoveSpeedTimeXms = 10;
                        break;
                    case "06":  //0.2秒
                        videoMoveSpeedTimeXms = 5;
                        break;
                    case "07":  //0.2秒
                        videoMoveSpeedTimeXms = 5;
                        break;
                    case "08":  //0.5秒
                        videoMoveSpeedTimeXms = 2;
                        break;
                    case "09":  //0.5秒
                        videoMoveSpeedTimeXms = 2;
                        break;
                    default:    // 不明な値
                        // Any code outside "00".."09" lands here.
                        videoMoveSpeedTimeXms = 28;
                        break;
                }

                // readSize is the running file offset used by both loops below.
                readSize = readSize + bufSize;
                // Each pass reads one block and ends by jumping readSize to the block end; any
                // break below ends the whole walk, so trailing bytes that do not form a valid
                // block are ignored.
                while (readSize < (ulong)fileSize)              //ファイル全体の読み込みを終了していない場合
                {
                    VideoInfo videoItem = new VideoInfo();

                    // The block header is 48 bytes; a header that would run past the end of the
                    // file ends the walk.
                    bufSize = 48;

                    //ヘッダがファイルの範囲外の場合は抜ける
                    if ((ulong)readSize + bufSize > (ulong)fileSize)
                    {
                        break;
                    }

                    //日付の読込みバッファを確保
                    bufH = new Byte[bufSize];

                    //日付の読込みバッファへ読込み
                    Array.Copy(buf, readSize, bufH, 0, bufH.Length);

                    //日付読込みバッファを確保
                    Byte[] cruiseBuf = new Byte[4];
                    //日付読込みバッファへクルーズチェック分の値を保存（0x1C ～1F）
                    Array.Copy(bufH, 28, cruiseBuf, 0, 4);

                    //クルーズチェックの値と日付読込みバッファの値が違った場合は抜けループへ
                    if(testDateBuf[0] != cruiseBuf[0] ||
                            testDateBuf[1] != cruiseBuf[1] ||
                            testDateBuf[2] != cruiseBuf[2] ||
                            testDateBuf[3] != cruiseBuf[3])
                    {
                        // Header bytes 28..31 must equal the file's bytes 44..47; the first
                        // mismatch is taken as the end of the block chain, and no later block is
                        // read.
                        break;
                    }


                    //ブロックサイズ・データサイズを保存
                    Byte[] sizeBuf = new Byte[4];
                    // Block size comes from header bytes 0..3 and payload size from bytes 8..11,
                    // both decoded by DataUtility.toHexUInt; sizeBuf is reused later for the frame
                    // size.
                    Array.Copy(bufH, 0, sizeBuf, 0, 4);
                    videoItem._blockSize = DataUtility.toHexUInt(sizeBuf);
                    Array.Copy(bufH, 8, sizeBuf, 0, 4);
                    videoItem._dataSize = DataUtility.toHexUInt(sizeBuf);

                    //ブロックサイズ・データサイズがファイルの範囲外の場合は抜ける
                    if (videoItem._blockSize == 0 ||
                            (ulong)readSize + videoItem._blockSize > (ulong)fileSize ||
                            (ulong)readSize + 48 + videoItem._dataSize > (ulong)fileSize)
                    {
                        // Stops on a zero block size, which would never advance readSize, or on
                        // sizes that reach past the file; the sums are cast to ulong, so a huge
                        // uint size cannot wrap around and slip past the test.
                        break;
                    }

                    // Worked example: a block at 8192 with _blockSize 65536 and _dataSize 32768
                    // has payloads from 8240, frame headers from 41008, and ends at 73728.
                    uint blockAddrs = readSize + videoItem._blockSize;
                    videoItem._addrs = readSize + 48;
                    // _addrsFrame moves forward by each frame's size, so payloads are taken as
                    // lying back to back in header order; with a first frame of 1000 bytes at
                    // 8240, the second starts at 9240.
                    uint _addrsFrame = videoItem._addrs;

                    // Skips the header and the payload region to reach the frame header table.
                    readSize = readSize + 48 + videoItem._dataSize;//48はヘッダーサイズ
                    // Reads frame headers up to the block end; a break below drops only the rest
                    // of this block's frames, and the block is still added with the frames
                    // collected so far.
                    while (readSize < blockAddrs)
                    {
                        //フレームヘッダがファイルの範囲外の場合は抜ける
                        if ((ulong)readSize + 64 > (ulong)fileSize)
                        {
                            break;
                        }

                        bufH = new Byte[64];
                        Array.Copy(buf, readSize, bufH, 0, bufH.Length);

                        VideoFrame frameItem = new VideoFrame();
                        // Frame header layout: time from byte 2, picture channel at byte 32, frame
                        // size at bytes 36..39, frame ID at byte 44, check value at bytes 60..63.
                        frameItem.time = DataUtility.toDateTime(bufH, 2);

                        frameItem.frameID = bufH[44];
                        frameItem.pictureChannel = bufH[32];

                        Byte[] frameCheckBuf = new Byte[4];
                        Array.Copy(bufH, 60, frameCheckBuf, 0, 4);
                        // The frame check value must also equal the file's bytes 44..47; a
                        // mismatch ends this block's frame table.
                        if (testDateBuf[0] != frameCheckBuf[0] ||
                                testDateBuf[1] != frameCheckBuf[1] ||
                                testDateBuf[2] != frameCheckBuf[2] ||
                                testDateBuf[3] != frameCheckBuf[3])
                        {
                            break;
                        }

                        Array.Copy(bufH, 36, sizeBuf, 0, 4);
                        frameItem.frameSize = DataUtility.toHexUInt(sizeBuf);

                        //フレームデータがファイルの範囲外の場合は抜ける
                        if ((ulong)_addrsFrame + frameItem.frameSize > (ulong)fileSize)
                        {
                            // A payload that would extend past the end of the file ends the table,
                            // and this frame is not recorded.
                            break;
                        }

                        // Sizes are summed during parsing so each output buffer below can be
                        // allocated once at its exact total.
                        if (frameItem.frameID == 0x55 && frameItem.pictureChannel == 1)
                        {
                            channel1Size += frameItem.frameSize;
                        }
                        else if (frameItem.frameID == 0xaa)
                        {
                            channel2Size += frameItem.frameSize;
                        }

                        // The offset comes from the running payload position, not from the header.
                        frameItem.addrs = _addrsFrame;

                        _addrsFrame += frameItem.frameSize;

                        videoItem.frameList.Add(frameItem);

                        // Moves to the next 64-byte frame header.
                        readSize += 64;
                    }
                    videoInfo.Add(videoItem);

                    // Jumps to the block end computed before the frame loop, wherever the frame
                    // loop stopped.
                    readSize = blockAddrs;
                }

                ////チャンネル１のデータ取得
                using (FileStream fileOutput = new FileStream(tmpChannel1Path, FileMode.Create))
                {
                    // The copy applies the same filter as the sizing pass (ID 0x55 and channel 1),
                    // so x ends exactly at channel1Size; the file is created even when no frame
                    // matched, and then holds zero bytes.
                    Byte[] buf_temp = new Byte[channel1Size];
                    uint x = 0;
                    
                    foreach (VideoInfo info in videoInfo)
                    {
                        foreach (VideoFrame frame in info.frameList)
                        {
                            if (frame.frameID == 0x55 &&
                                   frame.pictureChannel == 1)
                            {
                                Array.Copy(buf, frame.addrs, buf_temp, x, frame.frameSize);
                                x += frame.frameSize;
                            }
                        }
                    }
                    fileOutput.Write(buf_temp, 0, buf_temp.Length);
                }

                //チャンネル2
                Byte[] buf_tempSnd2 = new Byte[channel2Size];
                // readSize is reused here as the write offset inside buf_tempSnd2.
                readSize = 0;
                // The sound file is written only when at least one 0xaa frame exists; otherwise
                // tmpSoundPath becomes null and is passed as null to CopyDatToMovie.
                if (channel2Size > 0)
                {
                    using (FileStream fileOutput = new FileStream(tmpSoundPath, FileMode.Create))
                    {
                        foreach (VideoInfo info in videoInfo)
                        {
                            foreach (VideoFrame frame in info.frameList)
                            {
                                if (frame.frameID == 0xaa)
                                {
                                    // Each frame is copied into bufH first and then into the
                                    // combined buffer at offset readSize.
                                    bufH = new Byte[frame.frameSize];
                                    Array.Copy(buf, frame.addrs, bufH, 0, bufH.Length);

                                    Array.Copy(bufH, 0, buf_tempSnd2, readSize, bufH.Length);
                                    readSize += System.Convert.ToUInt32(bufH.Length);
                                }
                            }
                        }
                        fileOutput.Write(buf_tempSnd2, 0, buf_tempSnd2.Length);
                    }

                }
                else
                {
                    tmpSoundPath = null;
                }
            }

            // Runs after the input stream and both temp file streams are closed, so the temp files
            // are complete on disk.
            FfmpegUtil ffmpeg = new FfmpegUtil();
            ffmpeg.CopyDatToMovie(tmpChannel1Path, tmpSoundPath, videoMoveSpeedTimeXms, outputPath);

            return outputPath;
        }

        /// <summary>
        /// 一時フォルダを作成
        /// </summary>
        /// <returns></returns>
        public static string CreateTempFolder()
        {
            // Uses a random folder name under the user temp path and returns the created folder's
            // full path.
            var dirInfo = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            return dirInfo.FullName;
        }

        /// <summary>
        /// 一時ファイル作成
        /// </summary>
        /// <param name="encoding"></param>
        /// <param name="folder"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string CreateTempFile(Encoding encoding, string folder, string text)
        {
            // An empty name makes CreateFile pick a random file name.
            return CreateFile(encoding, folder, text, string.Empty);
        }

        /// <summary>
        /// 一時ファイル作成
        /// </summary>
        /// <param name="encoding"></param>
        /// <param name="folder"></param>
        /// <param name="text"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string CreateFile(Encoding encoding, string folder, string text, string name)
        {
            string path;
            // A null or empty name selects Path.GetRandomFileName, which produces a random
            // 8.3-style name.
            if (string.IsNullOrEmpty(name))
            {
                path = Path.Combine(folder, Path.GetRandomFileName());
            }
            else
            {
                path = Path.Combine(folder, name);
            }
            // A missing folder is created before writing.
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            // append is false, so an existing file at path is overwritten; the writer uses the
            // given encoding, which for some encodings writes a preamble first.
            using (StreamWriter writer = new StreamWriter(path, false, encoding))
            {
                writer.Write(text);
            }
            return path;
        }

        /// <summary>
        /// 指定フォルダを圧縮
        /// </summary>
        /// <param name="path"></param>
        /// <param name="folder"></param>
        /// <returns></returns>
        public static string CreateArchiveFile(string path, string folder)
        {
            // The archive is written into folder under a random name without a .zip extension, and
            // that path is returned; entry names are relative to path and start from an empty
            // prefix.
            string filename = Path.Combine(folder, Path.GetRandomFileName());
            using (ZipOutputStream output = new ZipOutputStream(File.Open(filename, FileMode.Create)))
            {
                try
                {
                    // 再帰を使用しディレクトリにある全ファイルを圧縮
                    ArchiveDir(output, path, "");
                    // Finish completes the archive before the stream is closed.
                    output.Finish();
                }
                finally
                {
                    output.Close();
                }
            }

            return filename;
        }

        /// <summary>
        /// 指定ファイルを圧縮
        /// </summary>
        /// <param name="path"></param>
        /// <param name="folder"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string CreateTempArchiveFile(string path, string folder, string name)
        {
            // Writes a single entry named by name rather than by the source file's own name.
            string filename = Path.Combine(folder, Path.GetRandomFileName());
            using (ZipOutputStream output = new ZipOutputStream(File.Open(filename, FileMode.Create)))
            {
                try
                {
                    FileInfo info = new FileInfo(path);
                    // 指定ファイルを圧縮
                    ArchiveFile(output, info.FullName, name);
                    output.Finish();
                }
                finally
                {
                    output.Close();
                }
            }

            return filename;
        }

        /// <summary>
        /// 再帰を使用しディレクトリにある全ファイルを圧縮
        /// </summary>
        /// <param name="output"></param>
        /// <param name="path"></param>
        /// <param name="name"></param>
        private static void ArchiveDir(ZipOutputStream output, string path, string name)
        {
            // Works depth first, adding a folder's files before its subfolders, and each subfolder
            // extends the prefix with its name and a backslash. A folder holding a.txt and
            // sub\b.txt yields entries a.txt and sub\b.txt, and empty folders add no entry.
            DirectoryInfo d = new DirectoryInfo(path);

            // フォルダ内のファイルを圧縮
            foreach (FileInfo file in d.GetFiles())
            {
                ArchiveFile(output, file.FullName, name + file.Name);
            }

            // フォルダ内のフォルダを再帰実行
            foreach (DirectoryInfo directory in d.GetDirectories())
            {
                string newName = directory.Name;
                if (!newName.EndsWith(@"\"))
                {
                    newName += @"\";
                }
                ArchiveDir(output, directory.FullName, name + newName);
            }
        }

        /// <summary>
        /// 指定ファイルを圧縮
        /// </summary>
        /// <param name="output"></param>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public static void ArchiveFile(ZipOutputStream output, string path, string name)
        {
            // Adds one Deflated entry named name and copies the file in 4096-byte chunks until
            // Read returns 0; the caller owns the ZipOutputStream and calls Finish after the last
            // entry.
            using (Stream input = File.OpenRead(path))
            {
                ZipEntry entry = new ZipEntry(name);
                entry.CompressionMethod = CompressionMethod.Deflated;
                output.PutNextEntry(entry);
                byte[] buf = new byte[4096];
                int sz = 0;
                do
                {
                    sz = input.Read(buf, 0, buf.Length);
                    if (sz <= 0)
                    {
                        break;
                    }
                    output.Write(buf, 0, sz);
                } while (sz > 0);
            }
        }

        /// <summary>
        /// 画像作成
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static Image CreateImage(string path)
        {
            Image image = null;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                // The bytes are copied into a MemoryStream so the file handle is released when the
                // using block ends; the MemoryStream is not disposed because an Image from
                // Image.FromStream needs its stream for its whole lifetime.
                MemoryStream ms = new MemoryStream(new BinaryReader(fs).ReadBytes((int)fs.Length));
                image = Image.FromStream(ms);
            }
            return image;
        }

        /// <summary>
        /// 指定ファイルを起動
        /// </summary>
        /// <param name="path"></param>
        public static void CreateProcess(string path)
        {
            // Does nothing when the file is missing; otherwise starts it with only FileName set,
            // and neither waits for nor keeps the Process.
            if (File.Exists(path))
            {
                Process p = new Process();
                p.StartInfo.FileName = path;
                p.Start();
            } 
        }

        /// <summary>
        /// パス使用不可チェック
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool CheckInvalidPath(string path)
        {
            // Returns true when no character from Path.GetInvalidPathChars appears; a null path
            // throws.
            char[] invalidPathChars = Path.GetInvalidPathChars();
            return path.IndexOfAny(invalidPathChars) < 0;
        }

        /// <summary>
        /// ファイル名使用不可チェック
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool CheckInvalidFileName(string name)
        {
            // Returns true when no character from Path.GetInvalidFileNameChars appears; a null
            // name throws.
            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
            return name.IndexOfAny(invalidFileNameChars) < 0;
        }

        /// <summary>
        /// 指定パスから指定パスへ移動
        /// </summary>
        /// <param name="sourceFileName"></param>
        /// <param name="destFileName"></param>
        public static void Move(string sourceFileName, string destFileName)
        {
            // Identical strings return without touching any file.
            if (sourceFileName == destFileName)
            {
                return;
            }
            // An existing destination is deleted first, since File.Move does not overwrite.
            if (File.Exists(destFileName))
            {
                File.Delete(destFileName);
            }
            // Missing destination folders are created, including intermediate ones.
            string dir = Path.GetDirectoryName(destFileName);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.Move(sourceFileName, destFileName);
        }

        /// <summary>
        /// 指定パスからファイル名取得(ローカルファイル)
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static List<string> GetMoveFiles(string path)
        {
            // Returns an empty list when nothing qualifies. A folder, or one of the three
            // CommonConst file names, leads to a recursive search of its directory; any other path
            // is checked alone, and only when its extension is .MP4. In both branches a file is
            // added only when its length equals one of two CommonConst sizes exactly.
            List<string> list = new List<string>();

            string dirPath;
            string fileName;

            FileUtil.GetFileName(path, out dirPath, out fileName);

            //file
            if (string.IsNullOrEmpty(fileName) ||
                fileName.ToUpper() == CommonConst.FILE_NAME_VREC ||
                fileName.ToUpper() == CommonConst.FILE_NAME_PRCT ||
                fileName.ToUpper() == CommonConst.FILE_NAME_ADVP)
            {
                //ファイル名検索
                List<string> files = new List<string>();
                // Searches with CommonConst.PATTERN_MOVE through all subfolders; the regex below
                // sees each path with dirPath removed, so it tests the subfolder part plus the
                // file name.
                files.AddRange(Directory.GetFiles(dirPath, CommonConst.PATTERN_MOVE, SearchOption.AllDirectories));
                foreach (string item in files)
                {
                    if (Regex.IsMatch(item.Replace(dirPath, ""), CommonConst.PATTERN_MOVE_REGEX_DIR, RegexOptions.IgnoreCase))
                    {
                        // A file is kept only when GetTripName returns a non-empty name and
                        // GetOiban parses a positive number; otherwise they return an empty string
                        // or 0 and the file is skipped.
                        string tripName = GetTripName(item);
                        int oiban = GetOiban(item);
                        //旧形式の場合はオイバンが得られない
                        if (tripName != string.Empty && oiban > 0)
                        {
                            try
                            {
                                // 移動対象の容量は170MＢ、220MＢの2種類
                                FileInfo fileInfo = new FileInfo(item);
                                // Errors while reading the length are written to the console, the
                                // file is skipped, and the search goes on.
                                long length = fileInfo.Length;
                                if (CommonConst.MOVE_FILE_SIZE_22DALVADEX == length)
                                {
                                    list.Add(item);
                                }
                                else if (CommonConst.MOVE_FILE_SIZE_17DALVADEX == length)
                                {
                                    list.Add(item);
                                }
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex);
                            }
                        }
                    }
                }
            }
            else
            {
                //拡張子
                if (ExtensionEquals(path, EXTENSION_MP4))
                {
                    try
                    {
                        // 移動対象の容量は170MＢ、220MＢの2種類
                        FileInfo fileInfo = new FileInfo(path);
                        // Same exact-size rule as the folder branch, applied to the single file.
                        long length = fileInfo.Length;
                        if (CommonConst.MOVE_FILE_SIZE_22DALVADEX == length)
                        {
                            list.Add(path);
                        }
                        else if (CommonConst.MOVE_FILE_SIZE_17DALVADEX == length)
                        {
                            list.Add(path);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// ファイル名からトリップネームを取得
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string GetTripName(string filePath)
        {
            // Tries four CommonConst patterns in order and takes 12 characters, starting at index
            // 1 for the first pattern and at index 0 for the others; fileName here still includes
            // its extension. No match, or a name too short for the slice, returns an empty string.
            string ret = string.Empty;
            try
            {
                //拡張子拡を含まないファイル名
                string fileName = Path.GetFileName(filePath);
                if (Regex.IsMatch(fileName, CommonConst.PATTERN_MOVE_REGEX_FILE, RegexOptions.IgnoreCase))
                {
                    ret = fileName.Substring(1, 12);
                }
                else if (Regex.IsMatch(fileName, CommonConst.PATTERN_MOVE_REGEX_FILE2, RegexOptions.IgnoreCase))
                {
                    ret = fileName.Substring(0, 12);
                }
                else if (Regex.IsMatch(fileName, CommonConst.PATTERN_MOVE_REGEX_FILE3, RegexOptions.IgnoreCase))
                {
                    ret = fileName.Substring(0, 12);
                }
                else if (Regex.IsMatch(fileName, CommonConst.PATTERN_MOVE_REGEX_INFO, RegexOptions.IgnoreCase))
                {
                    ret = fileName.Substring(0, 12);
                }
            }
            catch (Exception)
            {
            }
            return ret;
        }

        /// <summary>
        /// ファイル名からオイバンを取得
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static int GetOiban(string filePath)
        {
            // Parses the last four characters of the name without its extension, so a name ending
            // in 0012 gives 12; a shorter or non-numeric ending gives 0, which GetMoveFiles treats
            // as not a candidate.
            int ret = 0;
            try
            {
                //拡張子を含まないファイル名
                string fileName = Path.GetFileNameWithoutExtension(filePath);
                ret = int.Parse(fileName.Substring(fileName.Length - 4, 4));
            }
            catch (Exception)
            {
            }
            return ret;
        }

        /// <summary>
        /// ファイル名から端末種別を取得
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string GetCamType(string filePath)
        {
            // Returns the character fifth from the end of the name without its extension, the one
            // just before the four characters GetOiban reads, so a name ending in A0012 gives "A";
            // shorter names give an empty string.
            string ret = "";
            try
            {
                //拡張子を含まないファイル名
                string fileName = Path.GetFileNameWithoutExtension(filePath);
                ret = fileName.Substring(fileName.Length - 5, 1);
            }
            catch (Exception)
            {
            }
            return ret;
        }
        //
        // ファイル名を指定して任意のフォルダ階層下で検索
        //
        public static string GetFilePath(string searchPath, string fileName)
        {
            // Every match under searchPath is visited and the last one enumerated is kept, so with
            // duplicates the result depends on enumeration order; no match returns an empty
            // string.
            String jsonPath = "";

            foreach (string path in Directory.GetFiles(searchPath, fileName, SearchOption.AllDirectories))
            {
                jsonPath = path;
            }

            return jsonPath;
        }
    }
}
