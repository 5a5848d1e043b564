/*
 * Draws the whole control itself: the tab strip, the page border and the outer frame. Each colour
 * setter stores its value and invalidates, and a change of selection also invalidates, so the next
 * paint uses the new state. OnPaint first clears the client area, then draws every tab in its
 * GetTabRect rectangle (background first, text on top), then the two borders. It calls
 * base.OnPaint last, so Paint handlers draw over everything else.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// Tab control that paints its own tabs. A tab whose page is a CustomTabPage with an image
    /// shows that image (ImageSelected when selected); any other tab is a vertical gradient,
    /// TabFromGradation to TabToGradation, or the Highlight pair when selected. The text is drawn
    /// over it in TabTextColor or TabHighlightTextColor. BorderColor frames the page area and
    /// OutBorderColor the whole control.
    /// </summary>
    public class TabControl : System.Windows.Forms.TabControl
    {
        /// <summary>
        /// All eight colours start as system colours, so an unconfigured control follows the
        /// current Windows colour scheme.
        /// </summary>
        private Color borderColor = SystemColors.ControlDark;
        private Color outBorderColor = SystemColors.ControlDark;
        private Color tabFromGradation = SystemColors.Control;
        private Color tabToGradation = SystemColors.ControlDark;
        private Color tabHighlightFromGradation = SystemColors.Highlight;
        private Color tabHighlightToGradation = SystemColors.Highlight;
        private Color tabTextColor = SystemColors.ControlText;
        private Color tabHighlightTextColor = SystemColors.HighlightText;

        public TabControl()
        {
            // Double buffering with all painting in WM_PAINT draws each frame in one pass without
            // flicker. ResizeRedraw repaints everything on resize, because the outer frame depends
            // on Width and Height.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw, true);
        }

        [Browsable(true), Description("ページ領域の境界線の色です。")]
        public Color BorderColor
        {
            get { return this.borderColor; }
            set { this.borderColor = value; this.Invalidate(); }
        }

        [Browsable(true), Description("コントロール外周の境界線の色です。")]
        public Color OutBorderColor
        {
            get { return this.outBorderColor; }
            set { this.outBorderColor = value; this.Invalidate(); }
        }

        [Browsable(true), Description("タブのグラデーション開始色です。")]
        public Color TabFromGradation
        {
            get { return this.tabFromGradation; }
            set { this.tabFromGradation = value; this.Invalidate(); }
        }

        [Browsable(true), Description("タブのグラデーション終了色です。")]
        public Color TabToGradation
        {
            get { return this.tabToGradation; }
            set { this.tabToGradation = value; this.Invalidate(); }
        }

        [Browsable(true), Description("選択タブのグラデーション開始色です。")]
        public Color TabHighlightFromGradation
        {
            get { return this.tabHighlightFromGradation; }
            set { this.tabHighlightFromGradation = value; this.Invalidate(); }
        }

        [Browsable(true), Description("選択タブのグラデーション終了色です。")]
        public Color TabHighlightToGradation
        {
            get { return this.tabHighlightToGradation; }
            set { this.tabHighlightToGradation = value; this.Invalidate(); }
        }

        [Browsable(true), Description("タブの文字色です。")]
        public Color TabTextColor
        {
            get { return this.tabTextColor; }
            set { this.tabTextColor = value; this.Invalidate(); }
        }

        [Browsable(true), Description("選択タブの文字色です。")]
        public Color TabHighlightTextColor
        {
            get { return this.tabHighlightTextColor; }
            set { this.tabHighlightTextColor = value; this.Invalidate(); }
        }

        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            // The selected and unselected tabs use different images and colours, so both must be
            // redrawn. The repaint is requested before the base raises SelectedIndexChanged to
            // handlers.
            this.Invalidate();
            base.OnSelectedIndexChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // The tab strip does not fill the full width, so the space beside the tabs takes the
            // parent's colour to blend with the container. Without a parent, the control's own
            // BackColor is used.
            using (var back = new SolidBrush(this.Parent != null ? this.Parent.BackColor : this.BackColor))
            {
                g.FillRectangle(back, this.ClientRectangle);
            }

            for (int i = 0; i < this.TabCount; i++)
            {
                Rectangle rect = this.GetTabRect(i);
                // LinearGradientBrush throws on a rectangle with zero width or height, so such
                // tabs are skipped instead of drawn.
                if (rect.Width <= 0 || rect.Height <= 0)
                {
                    continue;
                }

                bool selected = (i == this.SelectedIndex);
                // A page that is not a CustomTabPage keeps image null and so always gets the
                // gradient.
                var page = this.TabPages[i] as CustomTabPage;
                Image image = null;
                if (page != null)
                {
                    // A selected page without ImageSelected gets the highlight gradient, not its
                    // unselected Image.
                    image = selected ? page.ImageSelected : page.Image;
                }

                if (image != null)
                {
                    g.DrawImage(image, rect);
                }
                else
                {
                    using (var brush = new LinearGradientBrush(rect,
                        selected ? this.tabHighlightFromGradation : this.tabFromGradation,
                        selected ? this.tabHighlightToGradation : this.tabToGradation,
                        LinearGradientMode.Vertical))
                    {
                        g.FillRectangle(brush, rect);
                    }
                }

                // WordBreak lets text that is too long for the tab wrap within its rectangle
                // instead of being cut off on one line.
                TextRenderer.DrawText(g, this.TabPages[i].Text, this.Font, rect,
                    selected ? this.tabHighlightTextColor : this.tabTextColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            }

            // The page area border sits one pixel outside the page.
            Rectangle pageRect = this.DisplayRectangle;
            pageRect.Inflate(1, 1);
            using (var pen = new Pen(this.borderColor))
            {
                g.DrawRectangle(pen, pageRect);
            }
            using (var pen = new Pen(this.outBorderColor))
            {
                // DrawRectangle covers width+1 pixels, so Width-1 and Height-1 keep the frame
                // inside the control. For example, a 200×150 control gets edges at x=0 and x=199,
                // and at y=0 and y=149.
                g.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
            }

            base.OnPaint(e);
        }
    }
}
