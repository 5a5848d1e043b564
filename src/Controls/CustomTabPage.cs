using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// Tab page that carries the images its TabControl draws as the tab: Image normally,
    /// ImageSelected while the page is selected.
    /// </summary>
    public class CustomTabPage : TabPage
    {
        private Image image;
        private Image imageSelected;

        [Browsable(true), Description("タブに表示されるイメージです。")]
        [DefaultValue(null)]
        public Image Image
        {
            get { return this.image; }
            set
            {
                this.image = value;
                if (this.Parent != null) this.Parent.Invalidate();
            }
        }

        [Browsable(true), Description("選択された状態でタブに表示されるイメージです。")]
        [DefaultValue(null)]
        public Image ImageSelected
        {
            get { return this.imageSelected; }
            set
            {
                this.imageSelected = value;
                if (this.Parent != null) this.Parent.Invalidate();
            }
        }
    }
}
