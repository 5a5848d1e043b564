/*
 * Contract for grid columns that carry header, cell and selected-cell images, repeating the
 * designer attributes used by the implementing column so the properties appear in the property
 * grid.
 */
using System.ComponentModel;
using System.Drawing;

namespace SportsDriveRecorder.Interface
{
    public interface IDataGridViewColumn
    {
        [Browsable(true), Category("QTENカスタム"), Description("列ヘッダーに表示されるイメージです。")]
        [DefaultValue(null)]
        Image ImageHeader
        {
            get;
            set;
        }

        [Browsable(true), Category("QTENカスタム"), Description("セルに表示されるイメージです。")]
        [DefaultValue(null)]
        Image ImageCell
        {
            get;
            set;
        }

        [Browsable(true), Category("QTENカスタム"), Description("選択された状態でセルに表示されるイメージです。")]
        [DefaultValue(null)]
        Image ImageCellSelected
        {
            get;
            set;
        }
    }
}
