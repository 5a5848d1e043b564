using System;
using System.Collections.Generic;
using System.Linq;

using DataLibrary.Pictures.Types;
using SportsDriveRecorder.Types;

namespace SportsDriveRecorder.Util
{
    /// <summary>
    /// Converts between a position on a chapter list's timeline (milliseconds summed over the
    /// chapters' FrameTimeSpan), a chapter and a position in it (the picture index, in ms), and a
    /// position in the chapter's MP4 (ms). Frames are those of camera channel 0, the one of the
    /// file.
    /// </summary>
    public static class PictureDataUtil
    {
        /// <summary>
        /// 全チャプターの時間(ミリ秒)の合計
        /// </summary>
        public static int GetTotalFrameTimeSpan(List<ChapterData> chapterDataList)
        {
            int total = 0;
            foreach (ChapterData chp in chapterDataList)
            {
                total += chp.FrameTimeSpan;
            }
            return total;
        }

        /// <summary>
        /// チャプターと位置から、先頭からの時間(ミリ秒)を求める
        /// </summary>
        public static int GetSumFrameTimeSpan(List<ChapterData> chapterDataList, int chapterIndex, int pictureIndex)
        {
            int sum = pictureIndex;
            for (int i = 0; i < chapterIndex; i++)
            {
                sum += chapterDataList[i].FrameTimeSpan;
            }
            return sum;
        }

        /// <summary>
        /// 先頭からの時間(ミリ秒)から、チャプターとその中の位置を求める。
        /// A position at a chapter's end belongs to the next chapter; one past the whole list
        /// stays in the last chapter.
        /// </summary>
        public static void GetPictureIndex(List<ChapterData> chapterDataList, int sumFrameTimeSpan, out int chapterIndex, out int pictureIndex)
        {
            chapterIndex = 0;
            pictureIndex = sumFrameTimeSpan;
            while (chapterIndex < chapterDataList.Count - 1 && pictureIndex >= chapterDataList[chapterIndex].FrameTimeSpan)
            {
                pictureIndex -= chapterDataList[chapterIndex].FrameTimeSpan;
                chapterIndex++;
            }
        }

        /// <summary>
        /// 先頭からの時間(ミリ秒)に対応する、そのチャプターの動画上の位置(ミリ秒)
        /// </summary>
        public static long GetMovieTimeStamp(List<ChapterData> chapterDataList, int sumFrameTimeSpan)
        {
            int chapterIndex;
            int pictureIndex;
            GetPictureIndex(chapterDataList, sumFrameTimeSpan, out chapterIndex, out pictureIndex);
            return GetMovieTimeStamp(chapterDataList[chapterIndex].GetPictureData(true), pictureIndex);
        }

        /// <summary>
        /// チャプター内の位置(ミリ秒)に対応する動画上の位置(ミリ秒)。
        /// Counted on from the frame at or before the position (the first frame if none); with no
        /// frames the two are the same.
        /// </summary>
        public static long GetMovieTimeStamp(PictureData pictureData, int pictureIndex)
        {
            SortedDictionary<int, VideoFrame> frames = pictureData.Video.GetCameraFrames(0);
            if (frames.Count == 0)
            {
                return pictureIndex;
            }
            KeyValuePair<int, VideoFrame> found = frames.LastOrDefault(pair => pair.Key <= pictureIndex);
            if (found.Value == null)
            {
                found = frames.First();
            }
            return found.Value.MovieTimeStamp + (pictureIndex - found.Key);
        }

        /// <summary>
        /// 先頭からの時間(ミリ秒)のフレーム(その位置以前の最後のフレーム)。
        /// null when the chapter's picture data cannot be made.
        /// </summary>
        public static VideoFrame GetCameraFrame(List<ChapterData> chapterDataList, int sumFrameTimeSpan)
        {
            int chapterIndex;
            int pictureIndex;
            GetPictureIndex(chapterDataList, sumFrameTimeSpan, out chapterIndex, out pictureIndex);
            PictureData pictureData = chapterDataList[chapterIndex].GetPictureData(true);
            if (pictureData == null)
            {
                return null;
            }
            return pictureData.Video.GetCameraFrames(0, pictureIndex, true);
        }
    }
}
