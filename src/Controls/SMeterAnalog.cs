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
    public class SMeterAnalog : SpeedMeter
    {
        private Image meterImage;
        private Image handImage;
        private Image handImageGpsOff;
        private Point posMeterCenter;
        private Point posHandCenter;
        private int meterRadius = 50;
        private Color backColorHand = Color.White;

        /// <summary>
        /// Hand angles (degrees) at 0 and at FullScaleSpeed.
        /// </summary>
        protected double angleAtZero = -90;
        protected double angleAtFullScale = 90;

        private bool isGps;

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
        /// The hand image follows the frame's GPS fix.
        /// </summary>
        protected override void SetFrame(VideoFrame frame)
        {
            this.isGps = frame.GPS;
            this.Invalidate();
        }

        /// <summary>
        /// The hand goes back to 0 as with no GPS fix.
        /// </summary>
        protected override void ClearFrame()
        {
            this.isGps = false;
        }

        /// <summary>
        /// Angle of the hand (degrees clockwise from straight up) for the speed shown now; speeds
        /// outside 0 to full scale stop at the ends.
        /// </summary>
        protected double GetHandAngle()
        {
            double rate = Math.Max(0, Math.Min(1, this.ShownSpeed / this.FullScaleSpeed));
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
    }
}
