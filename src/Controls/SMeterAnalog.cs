using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DataLibrary.Pictures.Types;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// Analog speed meter in km/h: MeterImage is the dial, and the hand (HandImage, or
    /// HandImageGpsOff when the frame has no GPS fix) turns about PosMeterCenter, its own pivot
    /// being PosHandCenter. Its angle runs from RevisionAngleHand_0km at 0 km/h to
    /// RevisionAngleHand_180km at 180 km/h, in degrees clockwise from straight up. With no hand
    /// image a line of MeterRadius in BackColorHand stands for it. With animation the hand moves
    /// to a new speed over Duration ms.
    /// </summary>
    public class SMeterAnalog : Control
    {
        private Image meterImage;
        private Image handImage;
        private Image handImageGpsOff;
        private Point posMeterCenter;
        private Point posHandCenter;
        private int meterRadius = 50;
        private Color backColorHand = Color.White;
        private int duration = 0;

        /// <summary>
        /// Hand angles (degrees) at 0 and at FullScaleSpeed.
        /// </summary>
        protected double angleAtZero = -90;
        protected double angleAtFullScale = 90;

        /// <summary>
        /// Speed the hand shows now, the speed it moves to, and where the move started.
        /// </summary>
        private double shownSpeed;
        private double targetSpeed;
        private double fromSpeed;
        private int animationStart;
        private bool isGps;

        private readonly Timer animationTimer = new Timer();

        public SMeterAnalog()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            this.animationTimer.Interval = 30;
            this.animationTimer.Tick += new EventHandler(this.animationTimer_Tick);
        }

        #region プロパティ

        [Browsable(true), Description("メーター盤のイメージです。")]
        [DefaultValue(null)]
        public Image MeterImage
        {
            get { return this.meterImage; }
            set { this.meterImage = value; this.Invalidate(); }
        }

        [Browsable(true), Description("針のイメージです。")]
        [DefaultValue(null)]
        public Image HandImage
        {
            get { return this.handImage; }
            set { this.handImage = value; this.Invalidate(); }
        }

        [Browsable(true), Description("GPS を受信していない時の針のイメージです。")]
        [DefaultValue(null)]
        public Image HandImageGpsOff
        {
            get { return this.handImageGpsOff; }
            set { this.handImageGpsOff = value; this.Invalidate(); }
        }

        [Browsable(true), Description("メーター盤上の針の回転中心です。")]
        public Point PosMeterCenter
        {
            get { return this.posMeterCenter; }
            set { this.posMeterCenter = value; this.Invalidate(); }
        }

        [Browsable(true), Description("針のイメージ上の回転中心です。")]
        public Point PosHandCenter
        {
            get { return this.posHandCenter; }
            set { this.posHandCenter = value; this.Invalidate(); }
        }

        [Browsable(true), Description("針のイメージがない時の針の長さです。")]
        [DefaultValue(50)]
        public int MeterRadius
        {
            get { return this.meterRadius; }
            set { this.meterRadius = value; this.Invalidate(); }
        }

        [Browsable(true), Description("針のイメージがない時の針の色です。")]
        public Color BackColorHand
        {
            get { return this.backColorHand; }
            set { this.backColorHand = value; this.Invalidate(); }
        }

        [Browsable(true), Description("針が新しい速度まで動く時間(ミリ秒)です。")]
        [DefaultValue(0)]
        public int Duration
        {
            get { return this.duration; }
            set { this.duration = value; }
        }

        [Browsable(true), Description("0km/h の時の針の角度です。")]
        [DefaultValue(-90D)]
        public double RevisionAngleHand_0km
        {
            get { return this.angleAtZero; }
            set { this.angleAtZero = value; this.Invalidate(); }
        }

        [Browsable(true), Description("180km/h の時の針の角度です。")]
        [DefaultValue(90D)]
        public double RevisionAngleHand_180km
        {
            get { return this.angleAtFullScale; }
            set { this.angleAtFullScale = value; this.Invalidate(); }
        }

        #endregion

        /// <summary>
        /// Speed at which the hand reaches the full-scale angle.
        /// </summary>
        protected virtual double FullScaleSpeed
        {
            get { return 180; }
        }

        /// <summary>
        /// The frame's speed in this meter's unit.
        /// </summary>
        protected virtual double GetSpeed(VideoFrame frame)
        {
            return frame.Speed;
        }

        /// <summary>
        /// Shows a frame's speed, moving the hand there over Duration ms when animated.
        /// </summary>
        public void SetContents(VideoFrame videoFrame, bool isAnimation)
        {
            this.isGps = videoFrame.GPS;
            this.targetSpeed = this.GetSpeed(videoFrame);
            if (isAnimation && this.duration > 0)
            {
                this.fromSpeed = this.shownSpeed;
                this.animationStart = Environment.TickCount;
                this.animationTimer.Start();
            }
            else
            {
                this.animationTimer.Stop();
                this.shownSpeed = this.targetSpeed;
            }
            this.Invalidate();
        }

        /// <summary>
        /// Puts the hand back to 0 as with no GPS fix.
        /// </summary>
        public void ClearContents()
        {
            this.animationTimer.Stop();
            this.isGps = false;
            this.shownSpeed = 0;
            this.targetSpeed = 0;
            this.Invalidate();
        }

        private void animationTimer_Tick(object sender, EventArgs e)
        {
            double rate = (double)(Environment.TickCount - this.animationStart) / this.duration;
            if (rate >= 1)
            {
                rate = 1;
                this.animationTimer.Stop();
            }
            this.shownSpeed = this.fromSpeed + (this.targetSpeed - this.fromSpeed) * rate;
            this.Invalidate();
        }

        /// <summary>
        /// Angle of the hand (degrees clockwise from straight up) for the speed shown now; speeds
        /// outside 0 to full scale stop at the ends.
        /// </summary>
        protected double GetHandAngle()
        {
            double rate = Math.Max(0, Math.Min(1, this.shownSpeed / this.FullScaleSpeed));
            return this.angleAtZero + (this.angleAtFullScale - this.angleAtZero) * rate;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            if (this.meterImage != null)
            {
                g.DrawImage(this.meterImage, 0, 0, this.meterImage.Width, this.meterImage.Height);
            }

            Image hand = this.isGps ? this.handImage : (this.handImageGpsOff ?? this.handImage);
            var state = g.Save();
            g.TranslateTransform(this.posMeterCenter.X, this.posMeterCenter.Y);
            g.RotateTransform((float)this.GetHandAngle());
            if (hand != null)
            {
                g.DrawImage(hand, -this.posHandCenter.X, -this.posHandCenter.Y, hand.Width, hand.Height);
            }
            else
            {
                using (var pen = new Pen(this.backColorHand, 2))
                {
                    g.DrawLine(pen, 0, 0, 0, -this.meterRadius);
                }
            }
            g.Restore(state);

            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.animationTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
