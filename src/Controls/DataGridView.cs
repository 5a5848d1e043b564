using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using SportsDriveRecorder.Interface;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// The project's grid. It paints selected cells as a vertical gradient from CellGradation to
    /// the cell's selection colour, column headers from the column's ImageHeader or as a gradient
    /// to ColumnHeadersGradation, and the empty background as a gradient to BackgroundGradation;
    /// an Empty colour leaves that part to the base grid. When the arrow and thumb images are set
    /// it replaces the vertical scroll bar with one drawn from them on a ChannelColor channel.
    /// It also remembers the row that was current before the last change (BeforeRowIndex).
    /// </summary>
    public class DataGridView : System.Windows.Forms.DataGridView
    {
        private Color backgroundGradation = Color.Empty;
        private Color cellGradation = Color.Empty;
        private Color columnHeadersGradation = Color.Empty;
        private Color channelColor = Color.Black;
        private Image upArrowImage;
        private Image downArrowImage;
        private Image thumbTopImage;
        private Image thumbTopSpanImage;
        private Image thumbMiddleImage;
        private Image thumbBottomSpanImage;
        private Image thumbBottomImage;

        private int beforeRowIndex = -1;
        private int lastRowIndex = -1;

        /// <summary>
        /// Set while a click or a key changes the row: the selection changes of its steps are
        /// held back (selectionChangedHeld) and told once when it is done.
        /// </summary>
        private bool holdSelectionChanged;
        private bool selectionChangedHeld;

        private readonly ImageScrollBar imageScrollBar;

        public DataGridView()
        {
            this.imageScrollBar = new ImageScrollBar(this);
            this.imageScrollBar.Visible = false;
            this.Controls.Add(this.imageScrollBar);
        }

        #region プロパティ

        [Browsable(true), Description("背景のグラデーション終了色です。Empty の時は単色です。")]
        public Color BackgroundGradation
        {
            get { return this.backgroundGradation; }
            set { this.backgroundGradation = value; this.Invalidate(); }
        }

        [Browsable(true), Description("選択セルのグラデーション開始色です。Empty の時は標準の描画です。")]
        public Color CellGradation
        {
            get { return this.cellGradation; }
            set { this.cellGradation = value; this.Invalidate(); }
        }

        [Browsable(true), Description("列ヘッダーのグラデーション終了色です。Empty の時は標準の描画です。")]
        public Color ColumnHeadersGradation
        {
            get { return this.columnHeadersGradation; }
            set { this.columnHeadersGradation = value; this.Invalidate(); }
        }

        [Browsable(true), Description("スクロールバーの溝の色です。")]
        public Color ChannelColor
        {
            get { return this.channelColor; }
            set { this.channelColor = value; this.imageScrollBar.Invalidate(); }
        }

        [Browsable(true), Description("スクロールバー上端の矢印イメージです。")]
        [DefaultValue(null)]
        public Image UpArrowImage
        {
            get { return this.upArrowImage; }
            set { this.upArrowImage = value; this.updateScrollBar(); }
        }

        [Browsable(true), Description("スクロールバー下端の矢印イメージです。")]
        [DefaultValue(null)]
        public Image DownArrowImage
        {
            get { return this.downArrowImage; }
            set { this.downArrowImage = value; this.updateScrollBar(); }
        }

        [Browsable(true), Description("つまみ上端のイメージです。")]
        [DefaultValue(null)]
        public Image ThumbTopImage
        {
            get { return this.thumbTopImage; }
            set { this.thumbTopImage = value; this.updateScrollBar(); }
        }

        [Browsable(true), Description("つまみ上端と中央の間に引き伸ばすイメージです。")]
        [DefaultValue(null)]
        public Image ThumbTopSpanImage
        {
            get { return this.thumbTopSpanImage; }
            set { this.thumbTopSpanImage = value; this.updateScrollBar(); }
        }

        [Browsable(true), Description("つまみ中央のイメージです。")]
        [DefaultValue(null)]
        public Image ThumbMiddleImage
        {
            get { return this.thumbMiddleImage; }
            set { this.thumbMiddleImage = value; this.updateScrollBar(); }
        }

        [Browsable(true), Description("つまみ中央と下端の間に引き伸ばすイメージです。")]
        [DefaultValue(null)]
        public Image ThumbBottomSpanImage
        {
            get { return this.thumbBottomSpanImage; }
            set { this.thumbBottomSpanImage = value; this.updateScrollBar(); }
        }

        [Browsable(true), Description("つまみ下端のイメージです。")]
        [DefaultValue(null)]
        public Image ThumbBottomImage
        {
            get { return this.thumbBottomImage; }
            set { this.thumbBottomImage = value; this.updateScrollBar(); }
        }

        /// <summary>
        /// The row that was current before the current row last changed (-1 when none). Callers
        /// may also set it before they move the current row themselves.
        /// </summary>
        [Browsable(false)]
        public int BeforeRowIndex
        {
            get { return this.beforeRowIndex; }
            set { this.beforeRowIndex = value; }
        }

        #endregion

        /// <summary>
        /// Makes the row at BeforeRowIndex current and selected again. Nothing happens when that
        /// index is no longer a row.
        /// </summary>
        public void SelectBeforeRow()
        {
            int index = this.beforeRowIndex;
            if (index < 0 || index >= this.Rows.Count)
            {
                return;
            }

            this.CurrentCell = this.Rows[index].Cells[0];
            this.Rows[index].Selected = true;
            this.Invalidate();
        }

        /// <summary>
        /// Lays out the image scroll bar again for the current rows and size. It is shown only
        /// when the images are set and not every row fits.
        /// </summary>
        public void updateScrollBar()
        {
            bool useImageBar = this.upArrowImage != null && this.downArrowImage != null && this.thumbMiddleImage != null;
            if (useImageBar && this.ScrollBars != ScrollBars.None)
            {
                this.ScrollBars = ScrollBars.None;
            }

            int rowCount = this.Rows.GetRowCount(DataGridViewElementStates.Visible);
            int displayed = this.DisplayedRowCount(false);
            if (!useImageBar || rowCount == 0 || displayed >= rowCount)
            {
                this.imageScrollBar.Visible = false;
                return;
            }

            int width = Math.Max(this.upArrowImage.Width, this.thumbMiddleImage.Width);
            int top = this.ColumnHeadersVisible ? this.ColumnHeadersHeight : 0;
            this.imageScrollBar.Bounds = new Rectangle(this.ClientSize.Width - width, top, width, Math.Max(0, this.ClientSize.Height - top));
            this.imageScrollBar.Visible = true;
            this.imageScrollBar.Invalidate();
        }

        #region 描画

        /// <summary>
        /// Fills the grid's empty background with a gradient when BackgroundGradation is set.
        /// </summary>
        protected override void PaintBackground(Graphics graphics, Rectangle clipBounds, Rectangle gridBounds)
        {
            if (this.backgroundGradation.IsEmpty || gridBounds.Width <= 0 || gridBounds.Height <= 0)
            {
                base.PaintBackground(graphics, clipBounds, gridBounds);
                return;
            }

            using (var brush = new LinearGradientBrush(gridBounds, this.BackgroundColor, this.backgroundGradation, LinearGradientMode.Vertical))
            {
                graphics.FillRectangle(brush, gridBounds);
            }
        }

        /// <summary>
        /// Paints the background of header and selected cells itself, then lets CellPainting
        /// handlers draw over it, then paints the rest of the cell unless a handler did.
        /// </summary>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.CellBounds.Width <= 0 || e.CellBounds.Height <= 0)
            {
                base.OnCellPainting(e);
                return;
            }

            var column = this.Columns[e.ColumnIndex] as IDataGridViewColumn;
            bool painted = false;

            if (e.RowIndex == -1)
            {
                Image header = column != null ? column.ImageHeader : null;
                if (header != null)
                {
                    e.Graphics.DrawImage(header, e.CellBounds);
                    painted = true;
                }
                else if (!this.columnHeadersGradation.IsEmpty)
                {
                    using (var brush = new LinearGradientBrush(e.CellBounds, e.CellStyle.BackColor, this.columnHeadersGradation, LinearGradientMode.Vertical))
                    {
                        e.Graphics.FillRectangle(brush, e.CellBounds);
                    }
                    painted = true;
                }
            }
            else if (e.RowIndex >= 0)
            {
                bool selected = (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected;
                Image cellImage = null;
                if (column != null)
                {
                    cellImage = selected ? column.ImageCellSelected : column.ImageCell;
                }

                if (cellImage != null)
                {
                    e.Graphics.DrawImage(cellImage, e.CellBounds);
                    painted = true;
                }
                else if (selected && !this.cellGradation.IsEmpty)
                {
                    using (var brush = new LinearGradientBrush(e.CellBounds, this.cellGradation, e.CellStyle.SelectionBackColor, LinearGradientMode.Vertical))
                    {
                        e.Graphics.FillRectangle(brush, e.CellBounds);
                    }
                    painted = true;
                }
            }

            // mono draws a "missing image" mark in an image cell with no image; .NET draws nothing.
            DataGridViewPaintParts parts = painted ? e.PaintParts & ~(DataGridViewPaintParts.Background | DataGridViewPaintParts.SelectionBackground) : e.PaintParts;
            if (e.RowIndex >= 0 && e.FormattedValue == null && this.Columns[e.ColumnIndex] is DataGridViewImageColumn)
            {
                parts &= ~DataGridViewPaintParts.ContentForeground;
            }

            base.OnCellPainting(e);

            if (parts != e.PaintParts && !e.Handled)
            {
                e.Paint(e.ClipBounds, parts);
                e.Handled = true;
            }
        }

        /// <summary>
        /// An image cell holding DBNull (a thumbnail not made yet) shows no image, as in .NET;
        /// mono would convert DBNull to Image and throw while painting.
        /// </summary>
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            if (!e.FormattingApplied && e.Value == DBNull.Value && e.DesiredType == typeof(Image))
            {
                e.Value = null;
                e.FormattingApplied = true;
            }
        }

        #endregion

        #region 行・スクロールの追跡

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            this.TrackCurrentRow();
            base.OnCurrentCellChanged(e);
            // Moving the current row by keyboard may scroll the grid.
            this.updateScrollBar();
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            if (this.holdSelectionChanged)
            {
                this.selectionChangedHeld = true;
                return;
            }
            this.TrackCurrentRow();
            base.OnSelectionChanged(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.HoldSelectionChanged(() => base.OnMouseDown(e));
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            bool processed = false;
            this.HoldSelectionChanged(() => processed = base.ProcessDataGridViewKey(e));
            return processed;
        }

        /// <summary>
        /// Mono raises SelectionChanged at each step of a row change made by a click or a key
        /// (the old row cleared, the new one selected, the bound list's position moved), while
        /// the rest of the change is still to come; a handler that goes back to the row before
        /// (SelectBeforeRow) is then undone by that rest. As in .NET, the change is told once,
        /// when it is done.
        /// </summary>
        private void HoldSelectionChanged(Action change)
        {
            this.holdSelectionChanged = true;
            this.selectionChangedHeld = false;
            try
            {
                change();
            }
            finally
            {
                this.holdSelectionChanged = false;
                if (this.selectionChangedHeld)
                {
                    this.OnSelectionChanged(EventArgs.Empty);
                }
            }
        }

        protected override void OnScroll(ScrollEventArgs e)
        {
            base.OnScroll(e);
            this.updateScrollBar();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.updateScrollBar();
        }

        protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
        {
            base.OnRowsAdded(e);
            this.updateScrollBar();
        }

        protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e)
        {
            base.OnRowsRemoved(e);
            this.updateScrollBar();
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            this.updateScrollBar();
        }

        /// <summary>
        /// Scrolls by rows under the wheel while the image scroll bar replaces the native one.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (this.ScrollBars == ScrollBars.None && this.imageScrollBar.Visible)
            {
                int lines = SystemInformation.MouseWheelScrollLines * e.Delta / 120;
                this.ScrollToRow(this.FirstDisplayedScrollingRowIndex - lines);
            }
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Keeps the index of the row that was current before it changed.
        /// </summary>
        private void TrackCurrentRow()
        {
            int index = this.CurrentCell != null ? this.CurrentCell.RowIndex : -1;
            if (index != this.lastRowIndex)
            {
                this.beforeRowIndex = this.lastRowIndex;
                this.lastRowIndex = index;
            }
        }

        /// <summary>
        /// Makes the given row the first one shown, kept within the rows that can scroll.
        /// </summary>
        private void ScrollToRow(int rowIndex)
        {
            int rowCount = this.Rows.Count;
            if (rowCount == 0)
            {
                return;
            }

            int maxFirst = Math.Max(0, rowCount - this.DisplayedRowCount(false));
            rowIndex = Math.Max(0, Math.Min(maxFirst, rowIndex));
            if (this.Rows[rowIndex].Visible)
            {
                this.FirstDisplayedScrollingRowIndex = rowIndex;
            }
            this.updateScrollBar();
        }

        #endregion

        /// <summary>
        /// The vertical scroll bar drawn from the grid's images: arrows at both ends, the channel
        /// between them, and a thumb whose length and place follow the shown rows.
        /// </summary>
        private class ImageScrollBar : Control
        {
            private readonly DataGridView grid;

            /// <summary>
            /// Offset of the mouse from the thumb top while the thumb is dragged; -1 when not.
            /// </summary>
            private int dragOffset = -1;

            public ImageScrollBar(DataGridView grid)
            {
                this.grid = grid;
                this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                    | ControlStyles.ResizeRedraw, true);
                this.SetStyle(ControlStyles.Selectable, false);
            }

            private int UpHeight
            {
                get { return this.grid.upArrowImage.Height; }
            }

            private int DownHeight
            {
                get { return this.grid.downArrowImage.Height; }
            }

            private Rectangle ChannelRect
            {
                get { return new Rectangle(0, this.UpHeight, this.Width, Math.Max(0, this.Height - this.UpHeight - this.DownHeight)); }
            }

            /// <summary>
            /// The thumb fills the share of the channel that the shown rows are of all rows, but
            /// never less than its end and middle images.
            /// </summary>
            private Rectangle ThumbRect
            {
                get
                {
                    Rectangle channel = this.ChannelRect;
                    int rowCount = Math.Max(1, this.grid.Rows.Count);
                    int displayed = Math.Max(1, this.grid.DisplayedRowCount(false));
                    int minLength = this.grid.thumbMiddleImage.Height
                        + (this.grid.thumbTopImage != null ? this.grid.thumbTopImage.Height : 0)
                        + (this.grid.thumbBottomImage != null ? this.grid.thumbBottomImage.Height : 0);
                    int length = Math.Min(channel.Height, Math.Max(minLength, channel.Height * displayed / rowCount));
                    int maxFirst = Math.Max(1, rowCount - displayed);
                    int first = Math.Max(0, Math.Min(maxFirst, this.grid.FirstDisplayedScrollingRowIndex));
                    int y = channel.Top + (channel.Height - length) * first / maxFirst;
                    return new Rectangle(0, y, this.Width, length);
                }
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                Graphics g = e.Graphics;
                Rectangle channel = this.ChannelRect;
                using (var brush = new SolidBrush(this.grid.channelColor))
                {
                    g.FillRectangle(brush, this.ClientRectangle);
                }

                g.DrawImage(this.grid.upArrowImage, 0, 0, this.Width, this.UpHeight);
                g.DrawImage(this.grid.downArrowImage, 0, channel.Bottom, this.Width, this.DownHeight);

                // Thumb: top and bottom images at the ends, the middle image in the centre, and
                // the span images stretched over the gaps between them.
                Rectangle thumb = this.ThumbRect;
                Image topImage = this.grid.thumbTopImage;
                Image bottomImage = this.grid.thumbBottomImage;
                Image middleImage = this.grid.thumbMiddleImage;
                int topHeight = topImage != null ? topImage.Height : 0;
                int bottomHeight = bottomImage != null ? bottomImage.Height : 0;
                int middleY = thumb.Top + (thumb.Height - middleImage.Height) / 2;

                if (topImage != null)
                {
                    g.DrawImage(topImage, 0, thumb.Top, this.Width, topHeight);
                }
                if (this.grid.thumbTopSpanImage != null && middleY > thumb.Top + topHeight)
                {
                    g.DrawImage(this.grid.thumbTopSpanImage, 0, thumb.Top + topHeight, this.Width, middleY - thumb.Top - topHeight);
                }
                g.DrawImage(middleImage, 0, middleY, this.Width, middleImage.Height);
                int bottomY = thumb.Bottom - bottomHeight;
                if (this.grid.thumbBottomSpanImage != null && bottomY > middleY + middleImage.Height)
                {
                    g.DrawImage(this.grid.thumbBottomSpanImage, 0, middleY + middleImage.Height, this.Width, bottomY - middleY - middleImage.Height);
                }
                if (bottomImage != null)
                {
                    g.DrawImage(bottomImage, 0, bottomY, this.Width, bottomHeight);
                }

                base.OnPaint(e);
            }

            /// <summary>
            /// Arrows move one row, the channel one page, and the thumb is dragged.
            /// </summary>
            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }

                int first = this.grid.FirstDisplayedScrollingRowIndex;
                int page = Math.Max(1, this.grid.DisplayedRowCount(false));
                Rectangle thumb = this.ThumbRect;

                if (e.Y < this.UpHeight)
                {
                    this.grid.ScrollToRow(first - 1);
                }
                else if (e.Y >= this.ChannelRect.Bottom)
                {
                    this.grid.ScrollToRow(first + 1);
                }
                else if (e.Y < thumb.Top)
                {
                    this.grid.ScrollToRow(first - page);
                }
                else if (e.Y >= thumb.Bottom)
                {
                    this.grid.ScrollToRow(first + page);
                }
                else
                {
                    this.dragOffset = e.Y - thumb.Top;
                    this.Capture = true;
                }
                this.Invalidate();
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                if (this.dragOffset < 0)
                {
                    return;
                }

                Rectangle channel = this.ChannelRect;
                Rectangle thumb = this.ThumbRect;
                int room = channel.Height - thumb.Height;
                if (room <= 0)
                {
                    return;
                }

                int maxFirst = Math.Max(0, this.grid.Rows.Count - this.grid.DisplayedRowCount(false));
                int y = e.Y - this.dragOffset - channel.Top;
                int first = (int)Math.Round((double)y * maxFirst / room);
                if (first != this.grid.FirstDisplayedScrollingRowIndex)
                {
                    this.grid.ScrollToRow(first);
                    this.Invalidate();
                }
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                this.dragOffset = -1;
                this.Capture = false;
            }
        }
    }
}
