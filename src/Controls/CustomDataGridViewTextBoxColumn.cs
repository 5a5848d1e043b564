/*
 * Holds the images that the project's DataGridView reads through IDataGridViewColumn while
 * painting: ImageHeader for the header row, and ImageCellSelected or ImageCell for data rows,
 * depending on whether the cell is selected. A set image is drawn stretched over the cell bounds
 * in place of the background.
 */
using SportsDriveRecorder.Interface;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// Text column that carries three designer-settable images: header, normal cell and selected
    /// cell. It stores them; the project's DataGridView draws them.
    /// </summary>
    public class CustomDataGridViewTextBoxColumn : DataGridViewTextBoxColumn, IDataGridViewColumn
    {
        /// <summary>
        /// Null makes the grid fall back to its gradient or standard painting for that part.
        /// </summary>
        private Image imageHeader;
        private Image imageCell;
        private Image imageCellSelected;

        [Browsable(true), Description("列ヘッダーに表示されるイメージです。")]
        [DefaultValue(null)]
        public Image ImageHeader
        {
            get
            {
                return imageHeader;
            }
            set
            {
                // Only stored; nothing is invalidated here, so a change shows at the grid's next
                // repaint.
                imageHeader = value;
            }
        }

        [Browsable(true), Description("セルに表示されるイメージです。")]
        [DefaultValue(null)]
        public Image ImageCell
        {
            get
            {
                return imageCell;
            }
            set
            {
                imageCell = value;
            }
        }

        [Browsable(true), Description("選択された状態でセルに表示されるイメージです。")]
        [DefaultValue(null)]
        public Image ImageCellSelected
        {
            get
            {
                return imageCellSelected;
            }
            set
            {
                imageCellSelected = value;
            }
        }
    }
}
