using System;
using System.ComponentModel;
using System.Windows.Forms;

using DataLibrary.Pictures.Types;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// What the analog and the digital speed meters share: the speed of a frame in km/h (the MPH
    /// meters override GetSpeed), and with animation the shown speed moving to a new speed over
    /// Duration ms. The meters show the speed in ShowSpeed.
    /// </summary>
    public abstract class SpeedMeter : Control
    {
        private int duration = 0;

        /// <summary>
        /// Speed shown now, the speed it moves to, and where the move started.
        /// </summary>
        private double shownSpeed;
        private double targetSpeed;
        private double fromSpeed;
        private int animationStart;

        private readonly Timer animationTimer = new Timer();

        protected SpeedMeter()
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
        /// The speed shown now.
        /// </summary>
        protected double ShownSpeed
        {
            get { return this.shownSpeed; }
        }

        /// <summary>
        /// The frame's speed in this meter's unit.
        /// </summary>
        protected virtual double GetSpeed(VideoFrame frame)
        {
            return frame.Speed;
        }

        /// <summary>
        /// Takes what the meter shows besides the speed from the frame.
        /// </summary>
        protected virtual void SetFrame(VideoFrame frame)
        {
        }

        /// <summary>
        /// Shows a speed; called for each step of the animation.
        /// </summary>
        protected virtual void ShowSpeed(double speed)
        {
            this.shownSpeed = speed;
            this.Invalidate();
        }

        /// <summary>
        /// Forgets what the meter shows besides the speed.
        /// </summary>
        protected virtual void ClearFrame()
        {
        }

        /// <summary>
        /// Shows a frame's speed, moving to it over Duration ms when animated.
        /// </summary>
        public void SetContents(VideoFrame videoFrame, bool isAnimation)
        {
            this.SetFrame(videoFrame);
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
        /// Shows no speed.
        /// </summary>
        public void ClearContents()
        {
            this.animationTimer.Stop();
            this.ClearFrame();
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
            this.ShowSpeed(this.fromSpeed + (this.targetSpeed - this.fromSpeed) * rate);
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
