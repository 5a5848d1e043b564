using DataLibrary.Pictures.Types;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// Digital speed meter in miles per hour: as SMeterDigital, showing the frame's SpeedMPH.
    /// </summary>
    public class SMeterMPHDigital : SMeterDigital
    {
        protected override double GetSpeed(VideoFrame frame)
        {
            return frame.SpeedMPH;
        }
    }
}
