using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DataLibrary.Pictures.Types;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// Circle chart of the horizontal acceleration at the current frame. ChartImage is the dial;
    /// the circle of CircleSize centred on CircleCenter stands for MaxG, so a frame's G is the
    /// point at (left/right G, front/back G) scaled by MaxG, kept on the circle's edge when it
    /// is larger. The marker (MarkerColor) shows that point, and the line joins it to the centre.
    /// </summary>
    public class CircleChart : Control
    {
        private const int MARKER_SIZE = 8;

        private Image chartImage;
        private Point circleCenter = new Point(50, 50);
        private Size circleSize = new Size(100, 100);
        private bool lineVisible = true;
        private bool markerVisible = true;
        private Color markerColor = Color.Yellow;
        private double maxG = 0.5;

        private List<ChapterData> chapterDataList;

        /// <summary>
        /// The frame at the marker value; null when none is shown.
        /// </summary>
        private VideoFrame markerFrame;

        public CircleChart()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        #region プロパティ

        [Browsable(true), Description("円グラフの背景イメージです。")]
        [DefaultValue(null)]
        public Image ChartImage
        {
            get { return this.chartImage; }
            set { this.chartImage = value; this.Invalidate(); }
        }

        [Browsable(true), Description("円の中心です。")]
        public Point CircleCenter
        {
            get { return this.circleCenter; }
            set { this.circleCenter = value; this.Invalidate(); }
        }

        [Browsable(true), Description("MaxG を表す円の大きさです。")]
        public Size CircleSize
        {
            get { return this.circleSize; }
            set { this.circleSize = value; this.Invalidate(); }
        }

        [Browsable(true), Description("中心からマーカーまでの線を表示するかどうかです。")]
        [DefaultValue(true)]
        public bool LineVisible
        {
            get { return this.lineVisible; }
            set { this.lineVisible = value; this.Invalidate(); }
        }

        [Browsable(true), Description("マーカーを表示するかどうかです。")]
        [DefaultValue(true)]
        public bool MarkerVisible
        {
            get { return this.markerVisible; }
            set { this.markerVisible = value; this.Invalidate(); }
        }

        [Browsable(true), Description("マーカーの色です。")]
        public Color MarkerColor
        {
            get { return this.markerColor; }
            set { this.markerColor = value; this.Invalidate(); }
        }

        /// <summary>
        /// G shown at the edge of the circle.
        /// </summary>
        [Browsable(true), Description("円の外周が表す G です。")]
        [DefaultValue(0.5)]
        public double MaxG
        {
            get { return this.maxG; }
            set { this.maxG = value; this.Invalidate(); }
        }

        #endregion

        /// <summary>
        /// Shows a trip's chapters; null clears the chart.
        /// </summary>
        public void SetContents(List<ChapterData> chapterDataList)
        {
            this.chapterDataList = chapterDataList;
            this.markerFrame = null;
            this.Invalidate();
        }

        /// <summary>
        /// Shows the chapters around an event or a parking record.
        /// </summary>
        public void SetContents(CardData cardData, MoveProtectInfo moveProtectInfo)
        {
            int startSumTimeSpan;
            int endSumTimeSpan;
            this.SetContents(LineChart.GetChapters(cardData, moveProtectInfo, out startSumTimeSpan, out endSumTimeSpan));
        }

        /// <summary>
        /// Moves the marker to the frame at a timeline position. Nothing is marked before the
        /// player is ready or with no content.
        /// </summary>
        public void SetMarkerValue(int value, CommonConst.PlayStatus playStatus)
        {
            this.markerFrame = null;
            if (playStatus != CommonConst.PlayStatus.NotReady && this.chapterDataList != null && this.chapterDataList.Count > 0)
            {
                this.markerFrame = PictureDataUtil.GetCameraFrame(this.chapterDataList, Math.Max(0, value));
            }
            this.Invalidate();
        }

        /// <summary>
        /// Point of a G on the chart: right for left/right G (GY), up for front/back G (GX), the
        /// circle's edge being MaxG.
        /// </summary>
        private PointF GetPoint(double gx, double gy)
        {
            double x = gy / this.maxG;
            double y = gx / this.maxG;
            double length = Math.Sqrt(x * x + y * y);
            if (length > 1)
            {
                x /= length;
                y /= length;
            }
            return new PointF((float)(this.circleCenter.X + x * this.circleSize.Width / 2),
                (float)(this.circleCenter.Y - y * this.circleSize.Height / 2));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            if (this.chartImage != null)
            {
                g.DrawImage(this.chartImage, 0, 0, this.chartImage.Width, this.chartImage.Height);
            }

            if (this.markerFrame != null)
            {
                PointF point = this.GetPoint(this.markerFrame.GX, this.markerFrame.GY);
                if (this.lineVisible)
                {
                    using (var pen = new Pen(this.markerColor))
                    {
                        g.DrawLine(pen, this.circleCenter, point);
                    }
                }
                if (this.markerVisible)
                {
                    using (var brush = new SolidBrush(this.markerColor))
                    {
                        g.FillEllipse(brush, point.X - MARKER_SIZE / 2f, point.Y - MARKER_SIZE / 2f, MARKER_SIZE, MARKER_SIZE);
                    }
                }
            }

            base.OnPaint(e);
        }
    }
}
