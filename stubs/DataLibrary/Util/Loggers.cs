// Stand-in for the maker's DataLibrary logger: appends lines to a log file in the temp folder.
using System;
using System.Diagnostics;
using System.IO;

namespace DataLibrary.Util
{
    /// <summary>
    /// ログ出力
    /// </summary>
    public class Loggers
    {
        private static readonly string LogPath = Path.Combine(Path.GetTempPath(), "DataLibrary.log");

        private static readonly object LockObject = new object();

        public void Debug(string message)
        {
            Write("DEBUG", message);
        }

        public void Debug(Exception ex)
        {
            Write("DEBUG", ex.ToString());
        }

        public void Warn(string message)
        {
            Write("WARN", message);
        }

        public void Error(string message)
        {
            Write("ERROR", message);
        }

        /// <summary>
        /// Name of the method that calls this one.
        /// </summary>
        public static string GetMethodName()
        {
            return new StackFrame(1).GetMethod().Name;
        }

        private static void Write(string level, string message)
        {
            lock (LockObject)
            {
                using (FileStream fs = new FileStream(LogPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                using (StreamWriter writer = new StreamWriter(fs))
                {
                    writer.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}", DateTime.Now, level, message);
                }
            }
        }
    }
}
