using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// Button drawn from images: Image normally, ImagePushed while the left button is held on it,
    /// ImageInactive while disabled. A quick second click comes as DoubleClick, not as a second
    /// Click, so the designers wire both to the same handler.
    /// </summary>
    public class PictureButton : PictureButtonBase
    {
        private Image image;
        private Image imagePushed;

        /// <summary>
        /// True while the left button that went down on this control is still held.
        /// </summary>
        private bool isPushed;

        public PictureButton()
            : base(true)
        {
        }

        [Browsable(true), Description("通常時に表示されるイメージです。")]
        [DefaultValue(null)]
        public Image Image
        {
            get { return this.image; }
            set
            {
                this.image = value;
                this.Invalidate();
            }
        }

        [Browsable(true), Description("押下中に表示されるイメージです。")]
        [DefaultValue(null)]
        public Image ImagePushed
        {
            get { return this.imagePushed; }
            set
            {
                this.imagePushed = value;
                this.Invalidate();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.isPushed = true;
                this.Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.isPushed = false;
                this.Invalidate();
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Enter or Space on the focused button clicks it, unless a KeyDown handler took the key.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space))
            {
                this.PerformClick();
                e.Handled = true;
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            this.isPushed = false;
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// Draws the image for the current state over the whole control, then the text, if any,
        /// centred on it. A missing pushed or inactive image falls back to Image.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            this.DrawImage(e.Graphics, (this.Enabled && this.isPushed && this.imagePushed != null) ? this.imagePushed : this.image);

            if (!string.IsNullOrEmpty(this.Text))
            {
                TextRenderer.DrawText(e.Graphics, this.Text, this.Font, this.ClientRectangle, this.ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }

            base.OnPaint(e);
        }
    }
}
