using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// Empty borderless window covering the whole screen of its owner. The caller moves its
    /// playback panel into it while it is shown and back when it closes.
    /// </summary>
    public class FullscreenDialog : Form
    {
        private IContainer components;

        /// <summary>
        /// Tool tips of the controls that the caller moves into this window.
        /// </summary>
        public ToolTip toolTip;

        public FullscreenDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Covers the screen on which the owner is shown.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            Screen screen = (this.Owner != null) ? Screen.FromControl(this.Owner) : Screen.PrimaryScreen;
            this.Bounds = screen.Bounds;
            base.OnLoad(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolTip = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // FullscreenDialog
            // 
            this.BackColor = Color.Black;
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FullscreenDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.ResumeLayout(false);
        }
    }
}
