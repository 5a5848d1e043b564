using System;
using System.Collections.Generic;

using DataLibrary.Pictures.Types;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Types
{
    /// <summary>
    /// One recording trip of one camera: its chapters, in the order of the movie files given.
    /// </summary>
    public class TripData : IDisposable
    {
        private CardData parent;
        private String tripName;
        private List<ChapterData> chapterDataList;
        private Boolean isActive;

        #region プロパティ

        public CardData Parent
        {
            get { return (parent); }
        }

        /// <summary>
        /// The 12-digit recording start shared by the trip's file names.
        /// </summary>
        public String TripName
        {
            get { return (tripName); }
        }

        public List<ChapterData> ChapterDataList
        {
            get { return (chapterDataList); }
        }

        /// <summary>
        /// 一覧で選択中のトリップ
        /// </summary>
        public Boolean IsActive
        {
            get { return (isActive); }
            set { isActive = value; }
        }

        /// <summary>
        /// The trip is a movie written by the cut (judged by its first chapter).
        /// </summary>
        public Boolean IsCutVideo
        {
            get
            {
                if (chapterDataList.Count == 0)
                {
                    return (false);
                }
                PictureData picture = chapterDataList[0].GetPictureData(true);
                return (picture != null && picture.Video.IsCutVideo);
            }
        }

        /// <summary>
        /// Files named with a camera letter (_M, _S, _C) come from the unit with separate cameras
        /// (Front); any other name from an all-in-one unit.
        /// </summary>
        public DataLibrary.TerminalType TerminalType
        {
            get
            {
                String camType = chapterDataList.Count == 0 ? "" : FileUtil.GetCamType(chapterDataList[0].PathMp4);
                if (camType == "M" || camType == "S" || camType == "C")
                {
                    return (DataLibrary.TerminalType.Front);
                }
                return (DataLibrary.TerminalType.AllInOne);
            }
        }

        #endregion // プロパティ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parent">カード情報</param>
        /// <param name="moveFiles">動画ファイル(追番順)</param>
        /// <param name="tripName">トリップ名。空の場合は最初のファイル名から取得する</param>
        public TripData(CardData parent, String[] moveFiles, String tripName)
        {
            this.parent = parent;
            this.tripName = tripName;
            if (String.IsNullOrEmpty(this.tripName) && moveFiles.Length > 0)
            {
                this.tripName = FileUtil.GetTripName(moveFiles[0]);
            }
            // ChapterData reads TripName and Parent of this trip while it is built.
            this.chapterDataList = new List<ChapterData>();
            foreach (String path in moveFiles)
            {
                this.chapterDataList.Add(new ChapterData(this, path));
            }
        }

        public void Dispose()
        {
            foreach (ChapterData chp in chapterDataList)
            {
                chp.Dispose();
            }
        }

        /// <summary>
        /// イベントのファイル名が同じトリップか
        /// </summary>
        public Boolean EqualsTripName(MoveProtectInfo info)
        {
            return (FileUtil.GetTripName(info.FileName) == tripName);
        }

        public Boolean EqualsTripName(AdvMoveProtectInfo info)
        {
            return (FileUtil.GetTripName(info.FileName) == tripName);
        }

        /// <summary>
        /// イベントのファイル名(トリップ名と追番)に一致するチャプター。無い場合はnull
        /// </summary>
        public ChapterData GetChapterData(MoveProtectInfo info)
        {
            return (GetChapterData(info.FileName));
        }

        public ChapterData GetChapterData(AdvMoveProtectInfo info)
        {
            return (GetChapterData(info.FileName));
        }

        private ChapterData GetChapterData(String fileName)
        {
            foreach (ChapterData chp in chapterDataList)
            {
                if (chp.EqualsFileName(fileName))
                {
                    return (chp);
                }
            }
            return (null);
        }
    }
}
