using System;
using System.Windows.Forms;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// Digital speed meter in km/h: Text is the frame's speed as a whole number, drawn centred
    /// in the control's font and colour. With animation the number counts to a new speed over
    /// Duration ms.
    /// </summary>
    public class SMeterDigital : SpeedMeter
    {
        protected override void ShowSpeed(double speed)
        {
            this.Text = Math.Round(speed).ToString("0");
            base.ShowSpeed(speed);
        }

        /// <summary>
        /// Shows no number.
        /// </summary>
        protected override void ClearFrame()
        {
            this.Text = string.Empty;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, this.ClientRectangle, this.ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            base.OnPaint(e);
        }
    }
}
