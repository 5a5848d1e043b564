// Stand-in for the maker's DataLibrary file helpers: free space, copy, delete, folder list.
using System.IO;

namespace DataLibrary
{
    /// <summary>
    /// ファイル入出力ユーティリティ
    /// </summary>
    public static class IOUtil
    {
        /// <summary>
        /// Free bytes on the drive that holds the path.
        /// </summary>
        public static long GetFreeDriveSpace(string path)
        {
            DriveInfo drive = new DriveInfo(Path.GetFullPath(path));
            return drive.AvailableFreeSpace;
        }

        /// <summary>
        /// Copies a file, replacing the destination.
        /// </summary>
        public static void CopyFile(string srcPath, string destPath)
        {
            File.Copy(srcPath, destPath, true);
        }

        /// <summary>
        /// Deletes a file; a read-only copy taken from a card is deleted too.
        /// </summary>
        public static void DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                File.SetAttributes(path, FileAttributes.Normal);
                File.Delete(path);
            }
        }

        /// <summary>
        /// Sub folders of a folder; none when the folder does not exist.
        /// </summary>
        public static string[] GetDirectories(string path)
        {
            if (!Directory.Exists(path))
            {
                return new string[0];
            }
            return Directory.GetDirectories(path);
        }
    }
}
