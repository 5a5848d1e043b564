using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// Two-state button drawn from images: ImageOn when checked, ImageOff when not, ImageInactive
    /// while disabled. A click flips Checked before Click is raised. It is an IButtonControl, so
    /// a form can use it as its CancelButton.
    /// </summary>
    public class PictureToggleButton : Control, IButtonControl
    {
        private Image imageOn;
        private Image imageOff;
        private Image imageInactive;
        private bool isChecked;
        private DialogResult dialogResult = DialogResult.None;

        public PictureToggleButton()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.Selectable
                | ControlStyles.StandardClick, true);
            // Every click toggles, so a quick second click must come as Click, not DoubleClick.
            this.SetStyle(ControlStyles.StandardDoubleClick, false);
        }

        /// <summary>
        /// チェック状態変更イベント
        /// </summary>
        [Browsable(true), Description("Checked が変更された時に発生します。")]
        public event EventHandler CheckedChanged;

        [Browsable(true), Description("オン状態かどうかを示します。")]
        [DefaultValue(false)]
        public bool Checked
        {
            get { return this.isChecked; }
            set
            {
                // Handlers set Checked again from inside CheckedChanged, so only a real change
                // repaints and raises the event; that ends the nesting.
                if (this.isChecked == value)
                {
                    return;
                }
                this.isChecked = value;
                this.Invalidate();
                this.OnCheckedChanged(EventArgs.Empty);
            }
        }

        [Browsable(true), Description("オン状態で表示されるイメージです。")]
        [DefaultValue(null)]
        public Image ImageOn
        {
            get { return this.imageOn; }
            set
            {
                this.imageOn = value;
                this.Invalidate();
            }
        }

        [Browsable(true), Description("オフ状態で表示されるイメージです。")]
        [DefaultValue(null)]
        public Image ImageOff
        {
            get { return this.imageOff; }
            set
            {
                this.imageOff = value;
                this.Invalidate();
            }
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

        [Browsable(false)]
        public DialogResult DialogResult
        {
            get { return this.dialogResult; }
            set { this.dialogResult = value; }
        }

        public void NotifyDefault(bool value)
        {
        }

        /// <summary>
        /// Clicks the button as the mouse would: flips Checked and raises Click. A form calls it
        /// for its CancelButton.
        /// </summary>
        public void PerformClick()
        {
            if (this.Enabled)
            {
                this.OnClick(EventArgs.Empty);
            }
        }

        protected virtual void OnCheckedChanged(EventArgs e)
        {
            if (this.CheckedChanged != null) this.CheckedChanged(this, e);
        }

        protected override void OnClick(EventArgs e)
        {
            this.Checked = !this.Checked;
            base.OnClick(e);
        }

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
        /// Draws the image for the current state over the whole control. A missing inactive image
        /// falls back to the on or off image.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Image drawImage = this.isChecked ? this.imageOn : this.imageOff;
            if (!this.Enabled && this.imageInactive != null)
            {
                drawImage = this.imageInactive;
            }

            if (drawImage != null)
            {
                e.Graphics.DrawImage(drawImage, this.ClientRectangle);
            }

            // Paint is raised after the image is drawn, so handlers can draw over it or change
            // Checked.
            base.OnPaint(e);
        }
    }
}
