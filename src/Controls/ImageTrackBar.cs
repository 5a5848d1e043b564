using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// Track bar drawn from images. BackImage fills the control; SlideImage is the track, laid
    /// between the left and right margins at SlideLocationY; SlidePastImage (SlidePastImageInactive
    /// while disabled) covers the track from its left end to the thumb; ThumbImage is centred on
    /// the value at ThumbLocationY. A left press on the bar moves the value to the mouse, and
    /// dragging follows it. Values from the mouse are rounded to DecimalPlaces.
    /// </summary>
    public class ImageTrackBar : Control
    {
        private decimal value = 0m;
        private decimal minValue = 0m;
        private decimal maxValue = 100m;
        private int decimalPlaces = 0;
        private Image backImage;
        private Image slideImage;
        private Image slidePastImage;
        private Image slidePastImageInactive;
        private Image thumbImage;
        private int slideLocationY = 0;
        private int thumbLocationY = 0;
        private int marginLeftWidth = 0;
        private int marginRightWidth = 0;
        private bool tooltipVisible = true;

        /// <summary>
        /// True from a left press on the bar until the button is released.
        /// </summary>
        protected bool isDragging;

        private readonly ToolTip valueToolTip = new ToolTip();

        public ImageTrackBar()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// 値変更イベント
        /// </summary>
        [Browsable(true), Description("Value が変更された時に発生します。")]
        public event EventHandler ValueChanged;

        #region プロパティ

        /// <summary>
        /// The value, kept within MinValue and MaxValue. Setting a different value repaints and
        /// raises ValueChanged.
        /// </summary>
        [Browsable(true), Description("現在の値です。")]
        public decimal Value
        {
            get { return this.value; }
            set { this.SetValue(value, true); }
        }

        /// <summary>
        /// Lowest value. Raising it above MaxValue or Value moves those up with it, without an
        /// event.
        /// </summary>
        [Browsable(true), Description("最小値です。")]
        public decimal MinValue
        {
            get { return this.minValue; }
            set
            {
                this.minValue = value;
                if (this.maxValue < value) this.maxValue = value;
                if (this.value < value) this.value = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Highest value. Lowering it below MinValue or Value moves those down with it, without
        /// an event.
        /// </summary>
        [Browsable(true), Description("最大値です。")]
        public decimal MaxValue
        {
            get { return this.maxValue; }
            set
            {
                this.maxValue = value;
                if (this.minValue > value) this.minValue = value;
                if (this.value > value) this.value = value;
                this.Invalidate();
            }
        }

        [Browsable(true), Description("マウス操作で決まる値の小数点以下の桁数です。")]
        [DefaultValue(0)]
        public int DecimalPlaces
        {
            get { return this.decimalPlaces; }
            set { this.decimalPlaces = value; }
        }

        [Browsable(true), Description("背景イメージです。")]
        [DefaultValue(null)]
        public Image BackImage
        {
            get { return this.backImage; }
            set { this.backImage = value; this.Invalidate(); }
        }

        [Browsable(true), Description("スライド部分のイメージです。")]
        [DefaultValue(null)]
        public Image SlideImage
        {
            get { return this.slideImage; }
            set { this.slideImage = value; this.Invalidate(); }
        }

        [Browsable(true), Description("つまみより左のスライド部分のイメージです。")]
        [DefaultValue(null)]
        public Image SlidePastImage
        {
            get { return this.slidePastImage; }
            set { this.slidePastImage = value; this.Invalidate(); }
        }

        [Browsable(true), Description("無効時のつまみより左のスライド部分のイメージです。")]
        [DefaultValue(null)]
        public Image SlidePastImageInactive
        {
            get { return this.slidePastImageInactive; }
            set { this.slidePastImageInactive = value; this.Invalidate(); }
        }

        [Browsable(true), Description("つまみのイメージです。")]
        [DefaultValue(null)]
        public Image ThumbImage
        {
            get { return this.thumbImage; }
            set { this.thumbImage = value; this.Invalidate(); }
        }

        [Browsable(true), Description("スライド部分の Y 座標です。")]
        [DefaultValue(0)]
        public int SlideLocationY
        {
            get { return this.slideLocationY; }
            set { this.slideLocationY = value; this.Invalidate(); }
        }

        [Browsable(true), Description("つまみの Y 座標です。")]
        [DefaultValue(0)]
        public int ThumbLocationY
        {
            get { return this.thumbLocationY; }
            set { this.thumbLocationY = value; this.Invalidate(); }
        }

        [Browsable(true), Description("スライド部分の左の余白です。")]
        [DefaultValue(0)]
        public int MarginLeftWidth
        {
            get { return this.marginLeftWidth; }
            set { this.marginLeftWidth = value; this.Invalidate(); }
        }

        [Browsable(true), Description("スライド部分の右の余白です。")]
        [DefaultValue(0)]
        public int MarginRightWidth
        {
            get { return this.marginRightWidth; }
            set { this.marginRightWidth = value; this.Invalidate(); }
        }

        [Browsable(true), Description("ドラッグ中に値をツールチップで表示するかどうかです。")]
        [DefaultValue(true)]
        public bool TooltipVisible
        {
            get { return this.tooltipVisible; }
            set { this.tooltipVisible = value; }
        }

        #endregion

        /// <summary>
        /// The value as text with DecimalPlaces decimals; the tooltip shows it.
        /// </summary>
        public override string ToString()
        {
            return this.value.ToString("F" + this.decimalPlaces);
        }

        /// <summary>
        /// Sets the value within the range; raises ValueChanged only when asked and it changed.
        /// </summary>
        protected void SetValue(decimal newValue, bool raiseEvent)
        {
            newValue = Math.Max(this.minValue, Math.Min(this.maxValue, newValue));
            if (newValue == this.value)
            {
                return;
            }
            this.value = newValue;
            this.Invalidate();
            if (raiseEvent)
            {
                this.OnValueChanged(EventArgs.Empty);
            }
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            if (this.ValueChanged != null) this.ValueChanged(this, e);
        }

        #region 座標と値の変換

        private int ThumbWidth
        {
            get { return this.thumbImage != null ? this.thumbImage.Width : 0; }
        }

        /// <summary>
        /// The track between the margins, over the whole height.
        /// </summary>
        protected Rectangle SlideRectangle
        {
            get
            {
                return new Rectangle(this.marginLeftWidth, 0,
                    Math.Max(0, this.Width - this.marginLeftWidth - this.marginRightWidth), this.Height);
            }
        }

        /// <summary>
        /// X of the thumb centre for a value. The centre runs from half a thumb inside the left
        /// end of the track to half a thumb inside the right end.
        /// </summary>
        protected int ValueToX(decimal v)
        {
            Rectangle slide = this.SlideRectangle;
            int left = slide.Left + this.ThumbWidth / 2;
            int span = Math.Max(0, slide.Width - this.ThumbWidth);
            if (this.maxValue <= this.minValue)
            {
                return left;
            }
            decimal rate = (Math.Max(this.minValue, Math.Min(this.maxValue, v)) - this.minValue) / (this.maxValue - this.minValue);
            return left + (int)Math.Round(rate * span);
        }

        /// <summary>
        /// Value under an X, kept within the range and rounded to DecimalPlaces.
        /// </summary>
        protected decimal XToValue(int x)
        {
            Rectangle slide = this.SlideRectangle;
            int left = slide.Left + this.ThumbWidth / 2;
            int span = slide.Width - this.ThumbWidth;
            if (span <= 0 || this.maxValue <= this.minValue)
            {
                return this.minValue;
            }
            decimal rate = Math.Max(0m, Math.Min(1m, (decimal)(x - left) / span));
            return Math.Round(this.minValue + rate * (this.maxValue - this.minValue), this.decimalPlaces);
        }

        #endregion

        #region マウス

        /// <summary>
        /// MouseDown is raised first, so its handlers see the value from before the press.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || !this.Enabled)
            {
                return;
            }

            this.isDragging = true;
            this.Capture = true;
            this.SetValue(this.XToValue(e.X), true);
            this.ShowValueToolTip(e.X);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!this.isDragging)
            {
                return;
            }

            this.SetValue(this.XToValue(e.X), true);
            this.ShowValueToolTip(e.X);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && this.isDragging)
            {
                this.isDragging = false;
                this.Capture = false;
                this.valueToolTip.Hide(this);
            }
            base.OnMouseUp(e);
        }

        private void ShowValueToolTip(int x)
        {
            if (this.tooltipVisible)
            {
                this.valueToolTip.Show(this.ToString(), this, x, this.Height);
            }
        }

        #endregion

        #region 描画

        protected override void OnEnabledChanged(EventArgs e)
        {
            this.Invalidate();
            base.OnEnabledChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            if (this.backImage != null)
            {
                g.DrawImage(this.backImage, this.ClientRectangle);
            }

            this.PaintSlide(g);

            if (this.thumbImage != null)
            {
                g.DrawImage(this.thumbImage, this.ValueToX(this.value) - this.thumbImage.Width / 2, this.thumbLocationY,
                    this.thumbImage.Width, this.thumbImage.Height);
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Draws the track and its part left of the thumb; the thumb is drawn after it.
        /// </summary>
        protected virtual void PaintSlide(Graphics g)
        {
            Rectangle slide = this.SlideRectangle;
            if (this.slideImage != null)
            {
                g.DrawImage(this.slideImage, slide.Left, this.slideLocationY, slide.Width, this.slideImage.Height);
            }

            Image pastImage = this.Enabled ? this.slidePastImage : (this.slidePastImageInactive ?? this.slidePastImage);
            int pastWidth = this.ValueToX(this.value) - slide.Left;
            if (pastImage != null && pastWidth > 0)
            {
                g.DrawImage(pastImage, slide.Left, this.slideLocationY, pastWidth, pastImage.Height);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.valueToolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
