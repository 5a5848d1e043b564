using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using DataLibrary.Db.Types;
using DataLibrary.Pictures.Types;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Dialogs;
using SportsDriveRecorder.Properties;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// The player's position bar. Its value is the position on the timeline of the chapters set by
    /// SetContents (ms summed over the chapters). Besides the image track bar it draws the range
    /// being selected for a cut (SlideSelectImage, CutStart at its start), the event point of a
    /// G or switch event (GSensor, ExtSW) and the stopwatch's start, laps and stop; and it raises
    /// PictureDataIndexChanged when the value moves into another chapter.
    /// </summary>
    public class PlayTrackBar : ImageTrackBar
    {
        /// <summary>
        /// The marker images; the designer sets them one by one.
        /// </summary>
        public class MarkerImages
        {
            public Image CutStart { get; set; }
            public Image ExtSW { get; set; }
            public Image GSensor { get; set; }
            public Image LapStart { get; set; }
            public Image LapStop { get; set; }
            public Image[] Lap { get; set; }
        }

        private readonly MarkerImages marker = new MarkerImages();
        private List<ChapterData> chapterDataList = new List<ChapterData>();
        private int pictureDataIndex = -1;

        private Image slideSelectImage;
        private bool selectFrame;
        private int selectStartValue;

        /// <summary>
        /// Event point on the timeline and its marker image; no marker when the image is null.
        /// </summary>
        private int eventValue;
        private Image eventMarkerImage;

        private StopWatchStatus stopWatchStatus = StopWatchStatus.Ready;
        private int stopWatchStart;
        private List<int> stopWatchLaps = new List<int>();
        private int stopWatchStop;

        /// <summary>
        /// チャプタ変更イベント
        /// </summary>
        [Browsable(true), Description("Value が別のチャプタに移った時に発生します。")]
        public event EventHandler PictureDataIndexChanged;

        #region プロパティ

        [Browsable(true), Description("マーカーのイメージです。")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MarkerImages Marker
        {
            get { return this.marker; }
        }

        [Browsable(true), Description("選択範囲のスライド部分のイメージです。")]
        [DefaultValue(null)]
        public Image SlideSelectImage
        {
            get { return this.slideSelectImage; }
            set { this.slideSelectImage = value; this.Invalidate(); }
        }

        /// <summary>
        /// Selection mode for a cut. Turning it on starts the selection at the current value; the
        /// selection then runs from there to wherever the value is.
        /// </summary>
        [Browsable(true), Description("選択モードかどうかです。")]
        [DefaultValue(false)]
        public bool SelectFrame
        {
            get { return this.selectFrame; }
            set
            {
                if (value && !this.selectFrame)
                {
                    this.selectStartValue = Decimal.ToInt32(this.Value);
                }
                this.selectFrame = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Earlier end of the selection (timeline ms).
        /// </summary>
        [Browsable(false)]
        public int SelectStartSumFrameTS
        {
            get { return Math.Min(this.selectStartValue, Decimal.ToInt32(this.Value)); }
        }

        /// <summary>
        /// Later end of the selection (timeline ms).
        /// </summary>
        [Browsable(false)]
        public int SelectEndSumFrameTS
        {
            get { return Math.Max(this.selectStartValue, Decimal.ToInt32(this.Value)); }
        }

        /// <summary>
        /// True while the user drags on the bar.
        /// </summary>
        [Browsable(false)]
        public bool IsMouseCapture
        {
            get { return this.isDragging; }
        }

        #endregion

        /// <summary>
        /// Whether the mouse cursor is over the track, where a press moves the thumb.
        /// </summary>
        public bool IsCursorToThumbMoveRectangle()
        {
            return this.SlideRectangle.Contains(this.PointToClient(Control.MousePosition));
        }

        /// <summary>
        /// Takes the chapters, range and position of a content, and its event marker, without
        /// raising ValueChanged or PictureDataIndexChanged.
        /// </summary>
        public void SetContents(PlayMovieValueInfo valueInfo)
        {
            this.chapterDataList = valueInfo.ChapterDataList;
            this.MinValue = valueInfo.MinValue;
            this.MaxValue = valueInfo.MaxValue;
            this.SetValue(valueInfo.CurrentValue, false);
            this.pictureDataIndex = this.GetPictureDataIndex();

            // The event point is where CardData.GetEventFrame puts it: the event's time stamp
            // less the first chapter's.
            this.eventMarkerImage = null;
            if (valueInfo.PlayType == CommonConst.PlayType.Event && valueInfo.ProtectInfo != null && this.chapterDataList.Count > 0)
            {
                this.eventValue = (int)(valueInfo.ProtectInfo.TimeStamp - this.chapterDataList[0].TimeStamp);
                if (valueInfo.ProtectInfo.Detect == MoveProtectInfo.DetectStatus.G)
                {
                    this.eventMarkerImage = this.marker.GSensor;
                }
                else if (valueInfo.ProtectInfo.Detect == MoveProtectInfo.DetectStatus.SW)
                {
                    this.eventMarkerImage = this.marker.ExtSW;
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Moves the value to a position in a chapter (ms from the chapter's start).
        /// </summary>
        public void SetTrackBarValue(int chapterIndex, int pictureIndex)
        {
            this.Value = PictureDataUtil.GetSumFrameTimeSpan(this.chapterDataList, chapterIndex, pictureIndex);
        }

        /// <summary>
        /// Takes the stopwatch's start, laps and stop to mark on the bar. Nothing is marked while
        /// it is Ready, and the stop only once it is stopped.
        /// </summary>
        public void SetStopWatchData(StopWatchStatus status, int startSumFrameTimeSpan, List<int> lapSumFrameTimeSpanList, int stopSumFrameTimeSpan, int lastLapSumFrameTimeSpan)
        {
            this.stopWatchStatus = status;
            this.stopWatchStart = startSumFrameTimeSpan;
            this.stopWatchLaps = lapSumFrameTimeSpanList ?? new List<int>();
            this.stopWatchStop = stopSumFrameTimeSpan;
            this.Invalidate();
        }

        /// <summary>
        /// Date and time of the frame at the value, in the viewer's date format; empty with no
        /// content.
        /// </summary>
        public override string ToString()
        {
            if (this.chapterDataList.Count == 0)
            {
                return string.Empty;
            }

            VideoFrame frame = PictureDataUtil.GetCameraFrame(this.chapterDataList, Decimal.ToInt32(this.Value));
            if (frame == null)
            {
                return string.Empty;
            }
            string format = DateFormatTypeUtil.DateTimeFormatDotList[(DateFormatType)Settings.Default.iniDateFormat];
            return frame.Time.ToString(format, new CultureInfo("en-US"));
        }

        /// <summary>
        /// Raises PictureDataIndexChanged after ValueChanged when the value moved into another chapter.
        /// </summary>
        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            int index = this.GetPictureDataIndex();
            if (index != this.pictureDataIndex)
            {
                this.pictureDataIndex = index;
                if (this.PictureDataIndexChanged != null) this.PictureDataIndexChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Draws the selected range over the track, then the markers above it.
        /// </summary>
        protected override void PaintSlide(Graphics g)
        {
            base.PaintSlide(g);

            if (this.selectFrame && this.slideSelectImage != null)
            {
                int left = this.ValueToX(this.SelectStartSumFrameTS);
                int right = this.ValueToX(this.SelectEndSumFrameTS);
                if (right > left)
                {
                    g.DrawImage(this.slideSelectImage, left, this.SlideLocationY, right - left, this.slideSelectImage.Height);
                }
            }

            if (this.selectFrame)
            {
                this.DrawMarker(g, this.marker.CutStart, this.selectStartValue);
            }

            if (this.eventMarkerImage != null)
            {
                this.DrawMarker(g, this.eventMarkerImage, this.eventValue);
            }

            if (this.stopWatchStatus != StopWatchStatus.Ready)
            {
                this.DrawMarker(g, this.marker.LapStart, this.stopWatchStart);
                for (int i = 0; i < this.stopWatchLaps.Count; i++)
                {
                    // Only as many laps as there are numbered images are marked.
                    if (this.marker.Lap == null || i >= this.marker.Lap.Length)
                    {
                        break;
                    }
                    this.DrawMarker(g, this.marker.Lap[i], this.stopWatchLaps[i]);
                }
                if (this.stopWatchStatus == StopWatchStatus.Stop)
                {
                    this.DrawMarker(g, this.marker.LapStop, this.stopWatchStop);
                }
            }
        }

        /// <summary>
        /// A marker is centred on its value at the top of the bar.
        /// </summary>
        private void DrawMarker(Graphics g, Image image, int value)
        {
            if (image == null || value < this.MinValue || value > this.MaxValue)
            {
                return;
            }
            g.DrawImage(image, this.ValueToX(value) - image.Width / 2, 0, image.Width, image.Height);
        }

        private int GetPictureDataIndex()
        {
            if (this.chapterDataList.Count == 0)
            {
                return -1;
            }
            int chapterIndex;
            int pictureIndex;
            PictureDataUtil.GetPictureIndex(this.chapterDataList, Decimal.ToInt32(this.Value), out chapterIndex, out pictureIndex);
            return chapterIndex;
        }
    }
}
