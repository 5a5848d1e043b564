using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DataLibrary.Pictures.Types;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// Digital speed meter in km/h: Text is the frame's speed as a whole number, drawn centred
    /// in the control's font and colour. With animation the number counts to a new speed over
    /// Duration ms.
    /// </summary>
    public class SMeterDigital : Control
    {
        private int duration = 0;

        private double shownSpeed;
        private double targetSpeed;
        private double fromSpeed;
        private int animationStart;

        private readonly Timer animationTimer = new Timer();

        public SMeterDigital()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            this.animationTimer.Interval = 30;
            this.animationTimer.Tick += new EventHandler(this.animationTimer_Tick);
        }

        [Browsable(true), Description("表示が新しい速度まで変わる時間(ミリ秒)です。")]
        [DefaultValue(0)]
        public int Duration
        {
            get { return this.duration; }
            set { this.duration = value; }
        }

        /// <summary>
        /// The frame's speed in this meter's unit.
        /// </summary>
        protected virtual double GetSpeed(VideoFrame frame)
        {
            return frame.Speed;
        }

        /// <summary>
        /// Shows a frame's speed, counting to it over Duration ms when animated.
        /// </summary>
        public void SetContents(VideoFrame videoFrame, bool isAnimation)
        {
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
                this.ShowSpeed(this.targetSpeed);
            }
        }

        /// <summary>
        /// Shows no number.
        /// </summary>
        public void ClearContents()
        {
            this.animationTimer.Stop();
            this.shownSpeed = 0;
            this.targetSpeed = 0;
            this.Text = string.Empty;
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
            this.ShowSpeed(this.fromSpeed + (this.targetSpeed - this.fromSpeed) * rate);
        }

        private void ShowSpeed(double speed)
        {
            this.shownSpeed = speed;
            this.Text = Math.Round(speed).ToString("0");
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, this.ClientRectangle, this.ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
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
