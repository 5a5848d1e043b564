using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;

namespace SportsDriveRecorder.Util
{
    /// <summary>
    /// Runs the ffmpeg found on the PATH as a child process, one at a time per instance, so that
    /// KillProcess can end the one that is running.
    /// </summary>
    public class FfmpegUtil
    {
        private const string FFMPEG = "ffmpeg";

        private readonly object lockProcess = new object();

        private Process process;

        /// <summary>
        /// 指定時刻のサムネイルを保存する
        /// </summary>
        /// <param name="mp4Path">動画ファイル</param>
        /// <param name="seekTime">位置(ミリ秒)。負の値は0とする</param>
        /// <param name="dirPath">保存先フォルダ</param>
        /// <returns>画像ファイルのパス(作成に失敗した場合は存在しない)</returns>
        public string SaveThumbnail(string mp4Path, int seekTime, string dirPath)
        {
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            string path = Path.Combine(dirPath, Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".jpeg");
            // Seeking before -i jumps straight to the time; one frame is written as a JPEG.
            Run(string.Format("-ss {0} -i {1} -frames:v 1 -q:v 2 {2}", ToSeconds(Math.Max(seekTime, 0)), Quote(mp4Path), Quote(path)));
            return path;
        }

        /// <summary>
        /// DATから取り出した映像(と音声)をMP4にする
        /// </summary>
        /// <param name="videoPath">映像(JPEGフレームの連続)</param>
        /// <param name="soundPath">音声。無い場合はnull</param>
        /// <param name="framesPerSecond">1秒あたりのフレーム数</param>
        /// <param name="outputPath">出力先</param>
        public bool CopyDatToMovie(string videoPath, string soundPath, int framesPerSecond, string outputPath)
        {
            StringBuilder args = new StringBuilder();
            args.AppendFormat("-framerate {0} -f mjpeg -i {1}", framesPerSecond, Quote(videoPath));
            if (soundPath != null)
            {
                args.AppendFormat(" -i {0} -c:a aac -shortest", Quote(soundPath));
            }
            args.AppendFormat(" -c:v libx264 -pix_fmt yuv420p {0}", Quote(outputPath));
            return Run(args.ToString()) && File.Exists(outputPath);
        }

        /// <summary>
        /// 動画を切り取り、字幕を焼き込む
        /// </summary>
        /// <param name="mp4Path">元の動画</param>
        /// <param name="assPath">字幕ファイル(ass形式)。nullの場合は字幕なし</param>
        /// <param name="startTime">開始位置(ミリ秒)。nullの場合は先頭から</param>
        /// <param name="endTime">終了位置(ミリ秒)。nullの場合は最後まで</param>
        /// <param name="outputPath">出力先</param>
        public bool SaveAssSubtitleMovie(string mp4Path, string assPath, int? startTime, int? endTime, string outputPath)
        {
            StringBuilder args = new StringBuilder();
            args.AppendFormat("-i {0}", Quote(mp4Path));
            // -ss after -i: the frames before the start are decoded and dropped, so the subtitle
            // filter still sees the times of the original movie, in which the subtitles are timed.
            if (startTime.HasValue)
            {
                args.AppendFormat(" -ss {0}", ToSeconds(startTime.Value));
            }
            if (endTime.HasValue)
            {
                args.AppendFormat(" -t {0}", ToSeconds(endTime.Value - startTime.GetValueOrDefault()));
            }
            if (assPath != null)
            {
                // In a filter graph the path is quoted, and \ ' : inside it are escaped.
                string filterPath = assPath.Replace("\\", "\\\\").Replace("'", "\\'").Replace(":", "\\:");
                args.AppendFormat(" -vf {0}", Quote("ass='" + filterPath + "'"));
            }
            // Every cut is encoded the same way so that MargeMovie can join them without encoding.
            args.AppendFormat(" -c:v libx264 -pix_fmt yuv420p -c:a aac {0}", Quote(outputPath));
            return Run(args.ToString()) && File.Exists(outputPath);
        }

        /// <summary>
        /// 動画を結合する
        /// </summary>
        /// <param name="mp4Paths">結合する動画(順番どおり)</param>
        /// <param name="outputPath">出力先</param>
        public bool MargeMovie(string[] mp4Paths, string outputPath)
        {
            // The concat demuxer reads the list of files; the streams are copied as they are.
            string listPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            StringBuilder list = new StringBuilder();
            foreach (string path in mp4Paths)
            {
                list.AppendFormat("file '{0}'\n", Path.GetFullPath(path).Replace("'", "'\\''"));
            }
            File.WriteAllText(listPath, list.ToString());
            try
            {
                return Run(string.Format("-f concat -safe 0 -i {0} -c copy {1}", Quote(listPath), Quote(outputPath))) && File.Exists(outputPath);
            }
            finally
            {
                File.Delete(listPath);
            }
        }

        /// <summary>
        /// 実行中のffmpegを終了させる
        /// </summary>
        public void KillProcess()
        {
            lock (lockProcess)
            {
                if (process != null && !process.HasExited)
                {
                    process.Kill();
                }
            }
        }

        /// <summary>
        /// ffmpegを実行し、終了を待つ。終了コード0の場合はtrue
        /// </summary>
        private bool Run(string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(FFMPEG, "-y -nostdin -v error " + arguments);
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            using (Process p = new Process())
            {
                p.StartInfo = info;
                lock (lockProcess)
                {
                    p.Start();
                    process = p;
                }
                p.WaitForExit();
                lock (lockProcess)
                {
                    process = null;
                }
                return p.ExitCode == 0;
            }
        }

        private static string ToSeconds(int milliSeconds)
        {
            return (milliSeconds / 1000.0).ToString("0.000", CultureInfo.InvariantCulture);
        }

        private static string Quote(string value)
        {
            return "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}
