using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// What PictureButton and PictureToggleButton share: a selectable control drawn from an image
    /// for its state, ImageInactive standing for it while disabled. It takes the focus when the
    /// left button goes down on it, and PerformClick clicks it unless it is disabled.
    /// </summary>
    public abstract class PictureButtonBase : Control
    {
        private Image imageInactive;

        /// <summary>
        /// standardDoubleClick: whether a quick second click comes as DoubleClick.
        /// </summary>
        protected PictureButtonBase(bool standardDoubleClick)
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.Selectable
                | ControlStyles.StandardClick, true);
            this.SetStyle(ControlStyles.StandardDoubleClick, standardDoubleClick);
        }

        [Browsable(true), Description("無効時に表示されるイメージです。")]
        [DefaultValue(null)]
        public Image ImageInactive
        {
            get { return this.imageInactive; }
            set
            {
                this.imageInactive = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Raises Click as a mouse click would, unless the button is disabled.
        /// </summary>
        public void PerformClick()
        {
            if (this.Enabled)
            {
                this.OnClick(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The button takes the focus before MouseDown is raised, so handlers that test Focused
        /// see it focused.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && this.CanFocus)
            {
                this.Focus();
            }
            base.OnMouseDown(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            this.Invalidate();
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// Draws the image for the state over the whole control, or ImageInactive instead while
        /// disabled, if there is one.
        /// </summary>
        protected void DrawImage(Graphics g, Image stateImage)
        {
            Image drawImage = stateImage;
            if (!this.Enabled && this.imageInactive != null)
            {
                drawImage = this.imageInactive;
            }

            if (drawImage != null)
            {
                g.DrawImage(drawImage, this.ClientRectangle);
            }
        }
    }
}
