/*
 * Holds the chapters of one movie, event, surveillance or adventure playback on a single time axis
 * in milliseconds, built by adding up chapter lengths, and keeps the playback range and current
 * position on that axis. Every constructor ends in SetRange, directly or by chaining; the event
 * and adventure constructors first get the chapter list and range bounds from CardData. SetRange
 * fixes min, max and end, then moves start and current to min. Setting CurrentValue or StartValue
 * maps a millisecond position back to a chapter number, and for CurrentValue also the offset
 * inside that chapter, through PictureDataUtil.GetPictureIndex. With no chapters, every index
 * stays 0.
 */
using System.Collections.Generic;
using DataLibrary.Pictures.Types;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Types
{
    /// <summary>
    /// 再生データ情報。
    /// 1つのトリップ、イベント、パーキング記録、アドベンチャー記録のチャプタを、
    /// チャプタの再生時間(ミリ秒)を積み上げた1本の時間軸に並べて保持します。
    /// </summary>
    public class PlayMovieValueInfo
    {
        /// <summary>
        /// The event and adventure constructors replace a null list from CardData with an empty
        /// one. The Count checks in this class rely on the list never being null.
        /// </summary>
        private List<ChapterData> chapterDataList;
        private CommonConst.PlayType playType;
        private MoveProtectInfo protectInfo;
        private AdvMoveProtectInfo advProtectInfo;

        /// <summary>
        /// minValue and maxValue bound CurrentValue. SetRange makes endValue equal to maxValue, and
        /// nothing else changes endValue.
        /// </summary>
        private int minValue;
        private int maxValue;
        private int startValue;
        private int endValue;
        private int currentValue;

        /// <summary>
        /// currentIndex and currentFrame are recomputed only in the CurrentValue setter, so they
        /// always match the last value stored there.
        /// </summary>
        private int currentIndex;
        private int currentFrame;
        private int startFrameIndex;
        private int endFrameIndex;

        private bool isVideoNotFound;

        #region プロパティ

        /// <summary>
        /// チャプタ情報リストを取得します。
        /// </summary>
        public List<ChapterData> ChapterDataList
        {
            get { return chapterDataList; }
        }

        /// <summary>
        /// 再生種別を取得します。
        /// </summary>
        public CommonConst.PlayType PlayType
        {
            get { return playType; }
        }

        /// <summary>
        /// イベント、パーキング記録の情報を取得します。
        /// </summary>
        public MoveProtectInfo ProtectInfo
        {
            get { return protectInfo; }
        }

        /// <summary>
        /// アドベンチャー記録の情報を取得します。
        /// </summary>
        public AdvMoveProtectInfo AdvProtectInfo
        {
            get { return advProtectInfo; }
        }

        /// <summary>
        /// 最小値(ミリ秒)を取得します。イベントではイベント前の切り出し位置です。
        /// </summary>
        public int MinValue
        {
            get { return minValue; }
        }

        /// <summary>
        /// 最大値(ミリ秒)を取得します。イベントではイベント後の切り出し位置です。
        /// </summary>
        public int MaxValue
        {
            get { return maxValue; }
        }

        /// <summary>
        /// 再生開始値(ミリ秒)を取得、及び設定します。
        /// </summary>
        public int StartValue
        {
            get { return startValue; }
            set
            {
                startValue = value;
                // StartValue is not clamped to the range. Setting it only recomputes the chapter
                // number of the start.
                startFrameIndex = GetIndex(startValue);
            }
        }

        /// <summary>
        /// 再生終了値(ミリ秒)を取得します。
        /// </summary>
        public int EndValue
        {
            get { return endValue; }
        }

        /// <summary>
        /// 現在値(ミリ秒)を取得、及び設定します。
        /// 最小値から最大値の範囲に収め、チャプタ番号とチャプタ内の位置を求め直します。
        /// </summary>
        public int CurrentValue
        {
            get { return currentValue; }
            set
            {
                currentValue = value;
                // Clamping example: with min 10000 and max 40000, setting 50000 stores 40000, and
                // setting 5000 stores 10000.
                if (currentValue < minValue)
                {
                    currentValue = minValue;
                }
                if (currentValue > maxValue)
                {
                    currentValue = maxValue;
                }

                // These are reset before the lookup. Otherwise an empty chapter list would keep
                // the index and offset from the previous position.
                currentIndex = 0;
                currentFrame = 0;
                if (chapterDataList.Count > 0)
                {
                    PictureDataUtil.GetPictureIndex(chapterDataList, currentValue, out currentIndex, out currentFrame);
                }
            }
        }

        /// <summary>
        /// 現在値のチャプタ番号を取得します。
        /// </summary>
        public int CurrentIndex
        {
            get { return currentIndex; }
        }

        /// <summary>
        /// 現在値のチャプタ内の位置(ミリ秒)を取得します。
        /// </summary>
        public int CurrentFrame
        {
            get { return currentFrame; }
        }

        /// <summary>
        /// 再生開始値のチャプタ番号を取得します。
        /// </summary>
        public int StartFrameIndex
        {
            get { return startFrameIndex; }
        }

        /// <summary>
        /// 再生終了値のチャプタ番号を取得します。
        /// </summary>
        public int EndFrameIndex
        {
            get { return endFrameIndex; }
        }

        /// <summary>
        /// 最後のチャプタ番号を取得します。
        /// </summary>
        public int MaxIndex
        {
            // This is -1 when there are no chapters.
            get { return chapterDataList.Count - 1; }
        }

        /// <summary>
        /// 現在値のチャプタ情報を取得します。チャプタが無い場合は null です。
        /// </summary>
        public ChapterData CurrentChapterData
        {
            get
            {
                // For an empty list currentIndex is 0. This check is what makes the property
                // return null in that case.
                if (currentIndex < chapterDataList.Count)
                {
                    return chapterDataList[currentIndex];
                }
                return null;
            }
        }

        /// <summary>
        /// 現在値のチャプタの画像情報を取得します。チャプタが無い場合は null です。
        /// </summary>
        public PictureData CurrentPictureData
        {
            get
            {
                ChapterData chapter = CurrentChapterData;
                if (chapter == null)
                {
                    return null;
                }
                return chapter.GetPictureData(true);
            }
        }

        /// <summary>
        /// 映像が見つからなかったかどうかを取得、及び設定します。
        /// </summary>
        public bool IsVideoNotFound
        {
            get { return isVideoNotFound; }
            set { isVideoNotFound = value; }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンテンツなし
        /// </summary>
        public PlayMovieValueInfo()
            : this(new List<ChapterData>())
        {
        }

        /// <summary>
        /// 動画記録(チャプタ全体を再生)
        /// </summary>
        public PlayMovieValueInfo(List<ChapterData> list)
        {
            this.chapterDataList = list;
            this.playType = CommonConst.PlayType.Movie;

            // 映像ファイルが無いチャプタ(サブカメラの欠けたチャプタ)は長さ0で並べる
            int total = 0;
            foreach (ChapterData chapter in list)
            {
                // Example: three 60000 ms chapters where the middle one has no picture data give a
                // total of 120000, so the range is 0 to 120000.
                if (chapter.GetPictureData(true) != null)
                {
                    total += chapter.FrameTimeSpan;
                }
            }
            SetRange(0, total);
        }

        /// <summary>
        /// イベント記録、パーキング記録(イベント前後の範囲を再生)
        /// </summary>
        public PlayMovieValueInfo(CardData cardData, MoveProtectInfo info)
        {
            List<ChapterData> list;
            int eventSumTimeSpan;
            int startSumTimeSpan;
            int endSumTimeSpan;

            // Only the SURV status selects the surveillance lookup. Every other detection status
            // is played as an event range.
            if (info.Detect == MoveProtectInfo.DetectStatus.SURV)
            {
                cardData.GetSurveillanceChapter(info, out list, out eventSumTimeSpan, out startSumTimeSpan, out endSumTimeSpan);
                this.playType = CommonConst.PlayType.Surveillance;
            }
            else
            {
                cardData.GetEventChapter(info, out list, out eventSumTimeSpan, out startSumTimeSpan, out endSumTimeSpan);
                this.playType = CommonConst.PlayType.Event;
            }

            // 対象チャプタが見つからない場合はコンテンツなし
            this.chapterDataList = list ?? new List<ChapterData>();
            this.protectInfo = info;
            SetRange(startSumTimeSpan, endSumTimeSpan);
        }

        /// <summary>
        /// アドベンチャー記録(前後に連続したアドベンチャー記録を再生)
        /// </summary>
        public PlayMovieValueInfo(CardData cardData, AdvMoveProtectInfo info)
        {
            List<ChapterData> list;
            int eventSumTimeSpan;
            int startSumTimeSpan;
            int endSumTimeSpan;

            cardData.GetAdventureChapter(info, out list, out eventSumTimeSpan, out startSumTimeSpan, out endSumTimeSpan);

            this.chapterDataList = list ?? new List<ChapterData>();
            this.playType = CommonConst.PlayType.Adventure;
            this.advProtectInfo = info;
            SetRange(startSumTimeSpan, endSumTimeSpan);
        }

        #endregion

        /// <summary>
        /// 再生範囲を設定し、現在値を開始値に合わせます。
        /// </summary>
        private void SetRange(int min, int max)
        {
            this.minValue = min;
            this.maxValue = max;
            this.endValue = max;
            this.endFrameIndex = GetIndex(max);
            // min and max must be stored before these two lines, because the CurrentValue setter
            // clamps against them. The property setters are used rather than the fields so that
            // startFrameIndex, currentIndex and currentFrame are recomputed.
            this.StartValue = min;
            this.CurrentValue = min;
        }

        /// <summary>
        /// 指定位置のチャプタ番号を返却します。
        /// </summary>
        private int GetIndex(int sumFrameTimeSpan)
        {
            int index = 0;
            int frame;
            if (chapterDataList.Count > 0)
            {
                // Only the chapter number is kept and the offset inside the chapter is dropped.
                // With no chapters the result is 0.
                PictureDataUtil.GetPictureIndex(chapterDataList, sumFrameTimeSpan, out index, out frame);
            }
            return index;
        }
    }
}
