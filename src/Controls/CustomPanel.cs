using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// Panel that draws a one-pixel border in BorderColor with the line pattern of the project's
    /// own BorderStyle (None draws no border). The new BorderStyle hides Panel.BorderStyle, which
    /// stays None.
    /// </summary>
    public class CustomPanel : Panel
    {
        private Color borderColor = SystemColors.ControlDark;
        private BorderStyle borderStyle = BorderStyle.None;

        public CustomPanel()
        {
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        [Browsable(true), Description("境界線の色です。")]
        public Color BorderColor
        {
            get { return this.borderColor; }
            set
            {
                this.borderColor = value;
                this.Invalidate();
            }
        }

        [Browsable(true), Description("境界線の種類です。")]
        [DefaultValue(BorderStyle.None)]
        public new BorderStyle BorderStyle
        {
            get { return this.borderStyle; }
            set
            {
                this.borderStyle = value;
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (this.borderStyle == BorderStyle.None)
            {
                return;
            }

            using (var pen = new Pen(this.borderColor))
            {
                // The enum values are DashStyle's plus one, None being 0.
                pen.DashStyle = (DashStyle)((int)this.borderStyle - 1);
                e.Graphics.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
            }
        }
    }
}
