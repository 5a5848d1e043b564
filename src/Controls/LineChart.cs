using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DataLibrary.Pictures.Types;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// Chart of speed (V, km/h) and acceleration (G) over the timeline of a trip or an event.
    /// The x axis of the work area runs over the content's range of timeline positions (ms summed
    /// over its chapters), the speed axis from MinimumSpeed up and the G axis from 0 up. The speed
    /// line is drawn in LineVColorGpsOff where the frame has no GPS fix. A vertical line marks
    /// Value. Dragging with the left button moves Value, and when the drag ends somewhere else
    /// LineChartChanged is raised.
    /// </summary>
    public class LineChart : Control
    {
        /// <summary>
        /// Space around the work area: the speed scale on the left, the G scale on the right.
        /// </summary>
        private const int MARGIN_LEFT = 30;
        private const int MARGIN_RIGHT = 30;
        private const int MARGIN_TOP = 4;
        private const int MARGIN_BOTTOM = 4;

        /// <summary>
        /// Speed line colour with a GPS fix.
        /// </summary>
        private static readonly Color LineVColor = Color.DeepSkyBlue;

        private Color legendBackColor = Color.Black;
        private Color legendBorderColor = Color.Transparent;
        private Color lineGColor = Color.DarkOrange;
        private Color lineVColorGpsOff = Color.Gray;
        private Color workBackColor = Color.DimGray;
        private float minimumSpeed = 0f;
        private bool visibleG = true;
        private bool visibleV = true;

        private List<ChapterData> chapterDataList;
        private int startValue;
        private int endValue;
        private int value;

        /// <summary>
        /// One frame per pixel column of the work area, from the last paint; null to rebuild.
        /// </summary>
        private VideoFrame[] frames;

        private bool isDragging;
        private int dragStartValue;

        public LineChart()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// 開始位置変更イベント
        /// </summary>
        [Browsable(true), Description("ドラッグで Value が変更された時に発生します。")]
        public event EventHandler LineChartChanged;

        #region プロパティ

        [Browsable(true), Description("凡例の背景色です。")]
        public Color LegendBackColor
        {
            get { return this.legendBackColor; }
            set { this.legendBackColor = value; this.Invalidate(); }
        }

        [Browsable(true), Description("凡例の枠の色です。")]
        public Color LegendBorderColor
        {
            get { return this.legendBorderColor; }
            set { this.legendBorderColor = value; this.Invalidate(); }
        }

        [Browsable(true), Description("G の線の色です。")]
        public Color LineGColor
        {
            get { return this.lineGColor; }
            set { this.lineGColor = value; this.Invalidate(); }
        }

        [Browsable(true), Description("GPS を受信していない間の速度の線の色です。")]
        public Color LineVColorGpsOff
        {
            get { return this.lineVColorGpsOff; }
            set { this.lineVColorGpsOff = value; this.Invalidate(); }
        }

        [Browsable(true), Description("グラフ領域の背景色です。")]
        public Color WorkBackColor
        {
            get { return this.workBackColor; }
            set { this.workBackColor = value; this.Invalidate(); }
        }

        [Browsable(true), Description("速度軸の最小値(km/h)です。")]
        [DefaultValue(0f)]
        public float MinimumSpeed
        {
            get { return this.minimumSpeed; }
            set { this.minimumSpeed = value; this.Invalidate(); }
        }

        [Browsable(true), Description("G の線を表示するかどうかです。")]
        [DefaultValue(true)]
        public bool VisibleG
        {
            get { return this.visibleG; }
            set { this.visibleG = value; this.Invalidate(); }
        }

        [Browsable(true), Description("速度の線を表示するかどうかです。")]
        [DefaultValue(true)]
        public bool VisibleV
        {
            get { return this.visibleV; }
            set { this.visibleV = value; this.Invalidate(); }
        }

        /// <summary>
        /// Current timeline position, marked by a vertical line.
        /// </summary>
        [Browsable(false)]
        public int Value
        {
            get { return this.value; }
            set
            {
                if (this.value == value)
                {
                    return;
                }
                this.value = value;
                this.Invalidate();
            }
        }

        #endregion

        /// <summary>
        /// Shows a trip: all its chapters, from 0 to their total length. Null clears the chart.
        /// Passing the list already shown keeps what was built from it.
        /// </summary>
        public void SetContents(List<ChapterData> chapterDataList)
        {
            if (chapterDataList != null && chapterDataList == this.chapterDataList)
            {
                return;
            }

            this.chapterDataList = chapterDataList;
            this.startValue = 0;
            this.endValue = chapterDataList == null ? 0 : PictureDataUtil.GetTotalFrameTimeSpan(chapterDataList);
            this.frames = null;
            this.Invalidate();
        }

        /// <summary>
        /// Shows an event or a parking record: the chapters around it, over the range CardData
        /// gives for it.
        /// </summary>
        public void SetContents(CardData cardData, MoveProtectInfo moveProtectInfo)
        {
            int startSumTimeSpan;
            int endSumTimeSpan;
            this.chapterDataList = GetChapters(cardData, moveProtectInfo, out startSumTimeSpan, out endSumTimeSpan);
            this.startValue = startSumTimeSpan;
            this.endValue = endSumTimeSpan;
            this.frames = null;
            this.Invalidate();
        }

        /// <summary>
        /// The chapters around an event or a parking record, and the range of timeline positions
        /// CardData gives for it. CircleChart shows the same chapters.
        /// </summary>
        internal static List<ChapterData> GetChapters(CardData cardData, MoveProtectInfo moveProtectInfo, out int startSumTimeSpan, out int endSumTimeSpan)
        {
            List<ChapterData> list;
            int eventSumTimeSpan;
            if (moveProtectInfo.Detect == MoveProtectInfo.DetectStatus.SURV)
            {
                cardData.GetSurveillanceChapter(moveProtectInfo, out list, out eventSumTimeSpan, out startSumTimeSpan, out endSumTimeSpan);
            }
            else
            {
                cardData.GetEventChapter(moveProtectInfo, out list, out eventSumTimeSpan, out startSumTimeSpan, out endSumTimeSpan);
            }
            return list;
        }

        /// <summary>
        /// Timeline position under a point of the work area; -1 outside it or with no content.
        /// </summary>
        public int GetLocationToX(Point location)
        {
            Rectangle work = this.WorkRectangle;
            if (!this.HasContents || location.X < work.Left || location.X > work.Right || location.Y < work.Top || location.Y > work.Bottom)
            {
                return -1;
            }
            return this.XToValue(location.X);
        }

        /// <summary>
        /// Timeline position under a point, a point left or right of the work area counting as
        /// its edge ("marume": rounded into the range); -1 with no content.
        /// </summary>
        public int GetLocationToXMarume(Point location)
        {
            if (!this.HasContents)
            {
                return -1;
            }
            Rectangle work = this.WorkRectangle;
            return this.XToValue(Math.Max(work.Left, Math.Min(work.Right, location.X)));
        }

        #region 座標と値の変換

        private bool HasContents
        {
            get { return this.chapterDataList != null && this.chapterDataList.Count > 0 && this.endValue > this.startValue; }
        }

        private Rectangle WorkRectangle
        {
            get
            {
                return new Rectangle(MARGIN_LEFT, MARGIN_TOP,
                    Math.Max(1, this.Width - MARGIN_LEFT - MARGIN_RIGHT - 1), Math.Max(1, this.Height - MARGIN_TOP - MARGIN_BOTTOM - 1));
            }
        }

        private int XToValue(int x)
        {
            Rectangle work = this.WorkRectangle;
            return this.startValue + (int)Math.Round((double)(x - work.Left) * (this.endValue - this.startValue) / work.Width);
        }

        private int ValueToX(int v)
        {
            Rectangle work = this.WorkRectangle;
            return work.Left + (int)Math.Round((double)(v - this.startValue) * work.Width / (this.endValue - this.startValue));
        }

        #endregion

        #region マウス

        /// <summary>
        /// MouseDown handlers run first; the value they leave is where the drag starts.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            int start = this.value;
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || !this.Enabled || this.GetLocationToX(e.Location) < 0)
            {
                return;
            }

            this.isDragging = true;
            this.dragStartValue = start;
            this.Value = this.GetLocationToX(e.Location);
        }

        /// <summary>
        /// The value follows the mouse before MouseMove handlers run, and they may set it again.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.isDragging)
            {
                this.Value = this.GetLocationToXMarume(e.Location);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Left || !this.isDragging)
            {
                return;
            }

            this.isDragging = false;
            if (this.value != this.dragStartValue)
            {
                this.OnLineChartChanged(EventArgs.Empty);
            }
        }

        protected virtual void OnLineChartChanged(EventArgs e)
        {
            if (this.LineChartChanged != null) this.LineChartChanged(this, e);
        }

        #endregion

        #region 描画

        protected override void OnSizeChanged(EventArgs e)
        {
            this.frames = null;
            base.OnSizeChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle work = this.WorkRectangle;

            using (var brush = new SolidBrush(this.workBackColor))
            {
                g.FillRectangle(brush, work);
            }

            if (this.HasContents)
            {
                this.PaintLines(g, work);
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Takes the frame at each pixel column of the work area once, then draws the lines,
        /// scales, legend and the Value line from them.
        /// </summary>
        private void PaintLines(Graphics g, Rectangle work)
        {
            if (this.frames == null || this.frames.Length != work.Width + 1)
            {
                this.frames = new VideoFrame[work.Width + 1];
                for (int i = 0; i <= work.Width; i++)
                {
                    int v = Math.Min(this.XToValue(work.Left + i), this.endValue - 1);
                    this.frames[i] = PictureDataUtil.GetCameraFrame(this.chapterDataList, v);
                }
            }

            double maxSpeed = this.minimumSpeed + 1;
            double maxG = 0.5;
            foreach (VideoFrame frame in this.frames)
            {
                if (frame != null)
                {
                    maxSpeed = Math.Max(maxSpeed, frame.Speed);
                    maxG = Math.Max(maxG, frame.GValue);
                }
            }

            using (var penG = new Pen(this.lineGColor))
            using (var penV = new Pen(LineVColor))
            using (var penVOff = new Pen(this.lineVColorGpsOff))
            {
                for (int i = 1; i < this.frames.Length; i++)
                {
                    VideoFrame before = this.frames[i - 1];
                    VideoFrame frame = this.frames[i];
                    if (before == null || frame == null)
                    {
                        continue;
                    }

                    int x1 = work.Left + i - 1;
                    int x2 = work.Left + i;
                    if (this.visibleV)
                    {
                        float y1 = this.SpeedToY(before.Speed, maxSpeed, work);
                        float y2 = this.SpeedToY(frame.Speed, maxSpeed, work);
                        g.DrawLine(frame.GPS ? penV : penVOff, x1, y1, x2, y2);
                    }
                    if (this.visibleG)
                    {
                        float y1 = (float)(work.Bottom - before.GValue / maxG * work.Height);
                        float y2 = (float)(work.Bottom - frame.GValue / maxG * work.Height);
                        g.DrawLine(penG, x1, y1, x2, y2);
                    }
                }
            }

            // Scales: the top speed on the left, the top G on the right.
            if (this.visibleV)
            {
                TextRenderer.DrawText(g, Math.Round(maxSpeed).ToString(), this.Font, new Rectangle(0, work.Top, MARGIN_LEFT - 2, this.Font.Height),
                    LineVColor, TextFormatFlags.Right);
            }
            if (this.visibleG)
            {
                TextRenderer.DrawText(g, maxG.ToString("0.0"), this.Font, new Rectangle(work.Right + 2, work.Top, MARGIN_RIGHT - 2, this.Font.Height),
                    this.lineGColor, TextFormatFlags.Left);
            }

            // Legend in the top left corner of the work area.
            var legend = new Rectangle(work.Left + 4, work.Top + 4, 48, this.Font.Height * 2 + 4);
            using (var brush = new SolidBrush(this.legendBackColor))
            {
                g.FillRectangle(brush, legend);
            }
            using (var pen = new Pen(this.legendBorderColor))
            {
                g.DrawRectangle(pen, legend);
            }
            TextRenderer.DrawText(g, "km/h", this.Font, new Point(legend.Left + 2, legend.Top + 2), LineVColor);
            TextRenderer.DrawText(g, "G", this.Font, new Point(legend.Left + 2, legend.Top + 2 + this.Font.Height), this.lineGColor);

            if (this.value >= this.startValue && this.value <= this.endValue)
            {
                int x = this.ValueToX(this.value);
                g.DrawLine(Pens.White, x, work.Top, x, work.Bottom);
            }
        }

        private float SpeedToY(double speed, double maxSpeed, Rectangle work)
        {
            double rate = (Math.Max(speed, this.minimumSpeed) - this.minimumSpeed) / (maxSpeed - this.minimumSpeed);
            return (float)(work.Bottom - rate * work.Height);
        }

        #endregion
    }
}
