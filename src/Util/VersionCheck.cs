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
    /// Start reads the latest version ("major.minor.build.private") from Url on a worker thread.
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

        public VersionCheck()
        {
            this.Url = CommonConst.URL_VER_CHECK;
        }

        /// <summary>
        /// Address of the text that holds the latest version.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 最新バージョンの取得開始
        /// </summary>
        public void Start()
        {
            SynchronizationContext context = SynchronizationContext.Current ?? new SynchronizationContext();
            string url = this.Url;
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
