/*
 * A grid image column that carries three optional images for the header, a normal cell and a
 * selected cell, shown in the designer under a custom category. The properties only store and
 * return the images, so this class holds them for whichever code paints the column. A component
 * container is created at construction and released when the column is disposed.
 */
using SportsDriveRecorder.Interface;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SportsDriveRecorder.Controls
{
    public class CustomDataGridViewImageColumn : DataGridViewImageColumn, IDataGridViewColumn
    {
        private Image imageHeader;
        private Image imageCell;
        private Image imageCellSelected;
        private IContainer components;

        /// <summary>
        /// DefaultValue(null) lets the designer skip serializing the image while it is unset.
        /// </summary>
        [Browsable(true), Category("QTENカスタム"), Description("列ヘッダーに表示されるイメージです。")]
        [DefaultValue(null)]
        public Image ImageHeader
        {
            get
            {
                return imageHeader;
            }
            set
            {
                imageHeader = value;
            }
        }

        [Browsable(true), Category("QTENカスタム"), Description("セルに表示されるイメージです。")]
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

        [Browsable(true), Category("QTENカスタム"), Description("選択された状態でセルに表示されるイメージです。")]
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

        public CustomDataGridViewImageColumn()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Releases the container only on explicit disposal; calls from the finalizer path skip it
        /// and go straight to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
