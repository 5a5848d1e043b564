using System;
using System.Diagnostics;
using System.Net;
using System.Threading;

using SportsDriveRecorder.Const;

namespace SportsDriveRecorder.Util
{
    /// <summary>
    /// バージョンチェック
    /// </summary>
    /// <remarks>
    /// Start reads the latest version ("major.minor.build.private") on a worker thread, from the
    /// address in the environment variable SDR_URL_VER_CHECK when it is set (the tests point it at
    /// this machine), else from CommonConst.URL_VER_CHECK.
    /// When it has one, DownloadFileCompleted is raised on the thread that called Start (the UI
    /// thread). With no answer nothing is raised and the program goes on.
    /// </remarks>
    public class VersionCheck
    {
        /// <summary>
        /// 最新バージョン取得完了
        /// </summary>
        public delegate void DownloadFileCompletedHandler(VersionCheck sender);

        public event DownloadFileCompletedHandler DownloadFileCompleted;

        private Version latestVersion;

        /// <summary>
        /// 最新バージョンの取得開始
        /// </summary>
        public void Start()
        {
            SynchronizationContext context = SynchronizationContext.Current ?? new SynchronizationContext();
            string url = Environment.GetEnvironmentVariable("SDR_URL_VER_CHECK") ?? CommonConst.URL_VER_CHECK;
            ThreadPool.QueueUserWorkItem(delegate
            {
                Version version = GetLatestVersion(url);
                if (version != null)
                {
                    context.Post(delegate
                    {
                        this.latestVersion = version;
                        if (DownloadFileCompleted != null)
                        {
                            DownloadFileCompleted(this);
                        }
                    }, null);
                }
            });
        }

        /// <summary>
        /// 最新バージョンかどうか
        /// </summary>
        /// <returns>true when the running version is the latest known one or newer.</returns>
        public bool IsNewVersion(FileVersionInfo current)
        {
            Version running = new Version(current.FileMajorPart, current.FileMinorPart, current.FileBuildPart, current.FilePrivatePart);
            return this.latestVersion == null || running >= this.latestVersion;
        }

        private static Version GetLatestVersion(string url)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    Version version;
                    return Version.TryParse(client.DownloadString(url).Trim(), out version) ? version : null;
                }
            }
            catch (WebException)
            {
                // 取得できない場合はチェックしない
                return null;
            }
        }
    }
}
