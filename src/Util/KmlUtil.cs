using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

using DataLibrary.Pictures.Types;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Types;

namespace SportsDriveRecorder.Util
{
    /// <summary>
    /// KML(Google Earth)ユーティリティ
    /// </summary>
    /// <remarks>
    /// The card stores latitude and longitude as whole numbers of 0.1 arc-seconds (negative for
    /// south and west). A route is exported as a KMZ: a zip holding doc.kml with the route as a line
    /// and, for an event, the event position as a point.
    /// </remarks>
    internal static class KmlUtil
    {
        private const string KML_ENTRY_NAME = "doc.kml";

        /// <summary>
        /// 秒(0.1秒単位)を度に変換
        /// </summary>
        public static double ConvS2D(int value, int digits)
        {
            return Math.Round(value / 36000d, digits);
        }

        /// <summary>
        /// 前方カメラのフレームを時刻順に取得
        /// </summary>
        public static VideoFrame[] getVideoFrames(PictureData pictureData)
        {
            return pictureData.Video.GetCameraFrames((int)DataLibrary.CommonConst.CameraScreen.Front).OrderBy(frame => frame.Key).Select(frame => frame.Value).ToArray();
        }

        /// <summary>
        /// 章リストの指定範囲のフレームを取得
        /// </summary>
        /// <param name="startSumTimeSpan">Start of the range in ms from the start of the first chapter.</param>
        /// <param name="endSumTimeSpan">End of the range in ms from the start of the first chapter.</param>
        public static VideoFrame[] getVideoFrames(List<ChapterData> chapters, int startSumTimeSpan, int endSumTimeSpan)
        {
            List<VideoFrame> frames = new List<VideoFrame>();
            if (chapters == null || chapters.Count == 0)
            {
                return frames.ToArray();
            }
            // A frame's place in the range is its time stamp counted from the first chapter, the
            // same count CardData uses for the event range.
            long firstTimeStamp = chapters[0].TimeStamp;
            foreach (ChapterData chapter in chapters)
            {
                PictureData pictureData = chapter.GetPictureData(true);
                if (pictureData == null)
                {
                    continue;
                }
                foreach (VideoFrame frame in getVideoFrames(pictureData))
                {
                    long sumTimeSpan = frame.TimeStamp - firstTimeStamp;
                    if (startSumTimeSpan <= sumTimeSpan && sumTimeSpan <= endSumTimeSpan)
                    {
                        frames.Add(frame);
                    }
                }
            }
            return frames.ToArray();
        }

        /// <summary>
        /// 章リスト全体の走行経路をKMZファイルに出力
        /// </summary>
        public static void ExportKmz(List<ChapterData> chapters, string path)
        {
            List<VideoFrame> frames = new List<VideoFrame>();
            foreach (ChapterData chapter in chapters)
            {
                PictureData pictureData = chapter.GetPictureData(true);
                if (pictureData != null)
                {
                    frames.AddRange(getVideoFrames(pictureData));
                }
            }
            WriteKmz(path, CreateKml(Path.GetFileNameWithoutExtension(path), frames, null));
        }

        /// <summary>
        /// イベント前後の走行経路とイベント地点をKMZファイルに出力
        /// </summary>
        /// <param name="startSumTimeSpan">Start of the event range in ms from the start of the first chapter.</param>
        /// <param name="endSumTimeSpan">End of the event range in ms from the start of the first chapter.</param>
        public static void ExportKmz(List<ChapterData> chapters, int startSumTimeSpan, int endSumTimeSpan, MoveProtectInfo info, string path)
        {
            VideoFrame[] frames = getVideoFrames(chapters, startSumTimeSpan, endSumTimeSpan);
            WriteKmz(path, CreateKml(Path.GetFileNameWithoutExtension(path), frames, info));
        }

        /// <summary>
        /// KMLの作成: the enabled frames with a position as one line, and the event as a point.
        /// </summary>
        private static string CreateKml(string name, IEnumerable<VideoFrame> frames, MoveProtectInfo info)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            sb.AppendLine("<kml xmlns=\"http://www.opengis.net/kml/2.2\">");
            sb.AppendLine("<Document>");
            sb.AppendLine("<name>" + System.Security.SecurityElement.Escape(name) + "</name>");

            List<VideoFrame> route = frames.Where(frame => frame.Ex.IsFrameEnable && (frame.Latitude != 0 || frame.Longitude != 0)).ToList();
            if (route.Count > 0)
            {
                sb.AppendLine("<Placemark>");
                sb.AppendLine("<name>" + route[0].Time.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture)
                    + " - " + route[route.Count - 1].Time.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + "</name>");
                sb.AppendLine("<LineString>");
                sb.AppendLine("<tessellate>1</tessellate>");
                sb.AppendLine("<coordinates>");
                foreach (VideoFrame frame in route)
                {
                    sb.AppendLine(FormatCoordinates(frame.Latitude, frame.Longitude));
                }
                sb.AppendLine("</coordinates>");
                sb.AppendLine("</LineString>");
                sb.AppendLine("</Placemark>");
            }

            if (info != null && (info.Latitude != 0 || info.Longitude != 0))
            {
                sb.AppendLine("<Placemark>");
                sb.AppendLine("<name>" + info.DateTime.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + "</name>");
                sb.AppendLine("<Point>");
                sb.AppendLine("<coordinates>" + FormatCoordinates(info.Latitude, info.Longitude) + "</coordinates>");
                sb.AppendLine("</Point>");
                sb.AppendLine("</Placemark>");
            }

            sb.AppendLine("</Document>");
            sb.AppendLine("</kml>");
            return sb.ToString();
        }

        /// <summary>
        /// KML coordinates: longitude,latitude,altitude in degrees.
        /// </summary>
        private static string FormatCoordinates(int latitude, int longitude)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:0.000000},{1:0.000000},0", ConvS2D(longitude, 6), ConvS2D(latitude, 6));
        }

        /// <summary>
        /// KMLをzip圧縮してKMZファイルに出力
        /// </summary>
        private static void WriteKmz(string path, string kml)
        {
            string kmlPath = FileUtil.CreateFile(new UTF8Encoding(false), CommonConst.DIR_PATH_TMP, kml, Path.GetRandomFileName());
            try
            {
                FileUtil.Move(FileUtil.CreateTempArchiveFile(kmlPath, CommonConst.DIR_PATH_TMP, KML_ENTRY_NAME), path);
            }
            finally
            {
                File.Delete(kmlPath);
            }
        }
    }
}
