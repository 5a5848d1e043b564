using System.ComponentModel;

using DataLibrary.Pictures.Types;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// Analog speed meter in miles per hour: as SMeterAnalog, the hand running from
    /// RevisionAngleHand_0mile at 0 mph to RevisionAngleHand_110mile at 110 mph.
    /// </summary>
    public class SMeterMPHAnalog : SMeterAnalog
    {
        [Browsable(true), Description("0mph の時の針の角度です。")]
        [DefaultValue(-90D)]
        public double RevisionAngleHand_0mile
        {
            get { return this.angleAtZero; }
            set { this.angleAtZero = value; this.Invalidate(); }
        }

        [Browsable(true), Description("110mph の時の針の角度です。")]
        [DefaultValue(90D)]
        public double RevisionAngleHand_110mile
        {
            get { return this.angleAtFullScale; }
            set { this.angleAtFullScale = value; this.Invalidate(); }
        }

        protected override double FullScaleSpeed
        {
            get { return 110; }
        }

        protected override double GetSpeed(VideoFrame frame)
        {
            return frame.SpeedMPH;
        }
    }
}
