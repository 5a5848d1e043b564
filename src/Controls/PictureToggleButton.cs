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
    public class PictureToggleButton : PictureButtonBase, IButtonControl
    {
        private Image imageOn;
        private Image imageOff;
        private bool isChecked;
        private DialogResult dialogResult = DialogResult.None;

        /// <summary>
        /// Every click toggles, so a quick second click must come as Click, not DoubleClick.
        /// </summary>
        public PictureToggleButton()
            : base(false)
        {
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

        [Browsable(false)]
        public DialogResult DialogResult
        {
            get { return this.dialogResult; }
            set { this.dialogResult = value; }
        }

        public void NotifyDefault(bool value)
        {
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

        /// <summary>
        /// Draws the image for the current state over the whole control. A missing inactive image
        /// falls back to the on or off image.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            this.DrawImage(e.Graphics, this.isChecked ? this.imageOn : this.imageOff);

            // Paint is raised after the image is drawn, so handlers can draw over it or change
            // Checked.
            base.OnPaint(e);
        }
    }
}
