using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using DirectShowLib;
using SportsDriveRecorder.Types;

namespace SportsDriveRecorder.Util
{
    /// <summary>
    /// Plays one chapter's MP4 through a DirectShow graph into a host control. The control shows
    /// the renderer's frame letterboxed in DispRct, zoomed and brightened as set, with the overlay
    /// bitmap on top. Positions and lengths are in milliseconds of the MP4.
    /// </summary>
    public class PlayMovieFilter : IDisposable
    {
        public delegate void UpdateCheckAreaBottomHandler(object sender, Rectangle dispCheckAreaBottom);

        /// <summary>
        /// 再生を開始した
        /// </summary>
        public event EventHandler Played;

        /// <summary>
        /// 一時停止した
        /// </summary>
        public event EventHandler Paused;

        /// <summary>
        /// 停止した
        /// </summary>
        public event EventHandler Stoped;

        /// <summary>
        /// 映像下部の確認領域(表示座標)が変わった
        /// </summary>
        public event UpdateCheckAreaBottomHandler UpdateCheckAreaBottom;

        private const int VFW_E_UNSUPPORTED_STREAM = unchecked((int)0x80040265);

        private ChapterData chapterData;
        private Control owner;

        private FilterGraph graph;
        private IMediaControl mediaControl;
        private IMediaSeeking mediaSeeking;
        private IMediaEventEx mediaEventEx;
        private IBasicAudio basicAudio;
        private IBasicVideo basicVideo;

        private Size originalSize;
        private int avgFrameRate;
        private int duration;
        private int chapterIndex;

        // 表示関連
        private Bitmap frame;
        private Bitmap alphaBitmap;
        private Color alphaColorKey;
        private float alpha;
        private PointF zoomCenter = new PointF(0, 0);
        private double zoomScale = 1.0;
        private int brightness;
        private int checkAreaBottom;
        private bool suspendUpdateVideo;

        #region プロパティ

        public ChapterData ChapterData
        {
            get { return chapterData; }
        }

        public int ChapterIndex
        {
            set { chapterIndex = value; }
        }

        public IMediaEventEx MediaEventEx
        {
            get { return mediaEventEx; }
        }

        public FilterState CurrentStatus
        {
            get
            {
                FilterState state;
                mediaControl.GetState(0, out state);
                return state;
            }
        }

        /// <summary>
        /// 現在位置(ミリ秒)
        /// </summary>
        public int CurrentPosition
        {
            get
            {
                long position;
                mediaSeeking.GetCurrentPosition(out position);
                return (int)(position / 10000);
            }
        }

        /// <summary>
        /// 長さ(ミリ秒)
        /// </summary>
        public int Duration
        {
            get { return duration; }
        }

        /// <summary>
        /// フレームレート×100
        /// </summary>
        public int AvgFrameRate
        {
            get { return avgFrameRate; }
        }

        /// <summary>
        /// 映像の元のサイズ
        /// </summary>
        public Size OriginalSize
        {
            get { return originalSize; }
        }

        public double FilterAspectRate
        {
            get { return (double)originalSize.Width / originalSize.Height; }
        }

        /// <summary>
        /// The movie's rectangle in the host control: as large as fits, keeping the aspect ratio,
        /// centred.
        /// </summary>
        public Rectangle DispRct
        {
            get
            {
                Size client = owner.ClientSize;
                double scale = Math.Min((double)client.Width / originalSize.Width, (double)client.Height / originalSize.Height);
                int width = (int)(originalSize.Width * scale);
                int height = (int)(originalSize.Height * scale);
                return new Rectangle((client.Width - width) / 2, (client.Height - height) / 2, width, height);
            }
        }

        /// <summary>
        /// Height in movie pixels of the strip at the bottom kept for checking (0 for none).
        /// </summary>
        public int CheckAreaBottom
        {
            set
            {
                checkAreaBottom = value;
                OnUpdateCheckAreaBottom();
            }
        }

        /// <summary>
        /// While true, UpdateVideo does not repaint.
        /// </summary>
        public bool SuspendUpdateVideo
        {
            set { suspendUpdateVideo = value; }
        }

        #endregion // プロパティ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="chapterData">再生するチャプター</param>
        /// <param name="owner">表示先</param>
        public PlayMovieFilter(ChapterData chapterData, Control owner)
        {
            this.chapterData = chapterData;
            this.owner = owner;

            graph = new FilterGraph();
            VideoMixingRenderer9 renderer = new VideoMixingRenderer9();
            int hr = graph.AddFilter(renderer, "Video Mixing Renderer 9");
            Marshal.ThrowExceptionForHR(hr);
            hr = graph.RenderFile(chapterData.PathMp4, null);
            if (hr == VFW_E_UNSUPPORTED_STREAM)
            {
                throw new FilterNotFoundException("No filter renders " + chapterData.PathMp4);
            }
            Marshal.ThrowExceptionForHR(hr);

            mediaControl = graph;
            mediaSeeking = graph;
            mediaEventEx = graph;
            basicAudio = graph;
            basicVideo = renderer;

            int width, height;
            basicVideo.GetVideoSize(out width, out height);
            originalSize = new Size(width, height);
            double avgTimePerFrame;
            basicVideo.get_AvgTimePerFrame(out avgTimePerFrame);
            if (avgTimePerFrame > 0)
            {
                avgFrameRate = (int)Math.Round(100 / avgTimePerFrame);
            }
            long length;
            mediaSeeking.GetDuration(out length);
            duration = (int)(length / 10000);

            owner.Paint += owner_Paint;
            owner.Resize += owner_Resize;
        }

        public void Dispose()
        {
            owner.Paint -= owner_Paint;
            owner.Resize -= owner_Resize;
            mediaControl.Stop();
            mediaEventEx.SetNotifyWindow(IntPtr.Zero, 0, IntPtr.Zero);
            if (frame != null)
            {
                frame.Dispose();
                frame = null;
            }
            if (alphaBitmap != null)
            {
                alphaBitmap.Dispose();
                alphaBitmap = null;
            }
            owner.Invalidate();
        }

        #region 再生操作

        public void PlayClip(bool isRaiseEvent)
        {
            mediaControl.Run();
            if (isRaiseEvent && Played != null)
            {
                Played(this, new EventArgs());
            }
        }

        public void PauseClip(bool isRaiseEvent)
        {
            mediaControl.Pause();
            if (isRaiseEvent && Paused != null)
            {
                Paused(this, new EventArgs());
            }
        }

        /// <summary>
        /// 停止して先頭に戻す
        /// </summary>
        public void StopClip(bool isRaiseEvent)
        {
            StopClip(0, isRaiseEvent);
        }

        /// <summary>
        /// 停止して指定位置(ミリ秒)に戻す
        /// </summary>
        public void StopClip(int position, bool isRaiseEvent)
        {
            mediaControl.Stop();
            SetPositions(position);
            if (isRaiseEvent && Stoped != null)
            {
                Stoped(this, new EventArgs());
            }
        }

        /// <summary>
        /// 再生位置(ミリ秒)を設定
        /// </summary>
        public void SetPositions(int position)
        {
            mediaSeeking.SetPositions(new DsLong(position * 10000L), AMSeekingSeekingFlags.AbsolutePositioning, null, AMSeekingSeekingFlags.NoPositioning);
        }

        public void SetRate(double rate)
        {
            mediaSeeking.SetRate(rate);
        }

        /// <summary>
        /// 音量(-10000～0)
        /// </summary>
        public void SetVolume(int volume)
        {
            basicAudio.put_Volume(volume);
        }

        /// <summary>
        /// Waits until the graph has finished changing state; false when it did not in time.
        /// </summary>
        public bool WaitStatusChanging(int timeout)
        {
            FilterState state;
            return mediaControl.GetState(timeout, out state) == 0;
        }

        #endregion // 再生操作

        #region 表示

        /// <summary>
        /// 明るさ(-100～100)
        /// </summary>
        public void SetBrightness(int brightness)
        {
            this.brightness = brightness;
        }

        public bool IsBrightnessSupport()
        {
            return true;
        }

        /// <summary>
        /// Overlay drawn over DispRct: pixels of colorKey are left out and the rest is blended at
        /// alpha (0 to 1). null removes it. The bitmap is copied.
        /// </summary>
        public void SetAlphaBitmap(Bitmap bitmap, Color colorKey, float alpha)
        {
            if (alphaBitmap != null)
            {
                alphaBitmap.Dispose();
            }
            alphaBitmap = bitmap == null ? null : new Bitmap(bitmap);
            alphaColorKey = colorKey;
            this.alpha = alpha;
        }

        /// <summary>
        /// Shows 1/scale of the movie around center, given as fractions (0 to 1) of its width and
        /// height; the shown part is kept inside the movie.
        /// </summary>
        public void SetZoom(PointF center, double scale)
        {
            zoomCenter = center;
            zoomScale = scale;
        }

        /// <summary>
        /// 現在の映像を再描画する
        /// </summary>
        public void UpdateVideo()
        {
            if (!suspendUpdateVideo)
            {
                owner.Invalidate();
            }
        }

        /// <summary>
        /// The renderer's current frame at the movie's own size.
        /// </summary>
        public Bitmap GetSnapImage()
        {
            int size = 0;
            Marshal.ThrowExceptionForHR(basicVideo.GetCurrentImage(ref size, IntPtr.Zero));
            IntPtr dib = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.ThrowExceptionForHR(basicVideo.GetCurrentImage(ref size, dib));
                // A packed DIB: a 40-byte BITMAPINFOHEADER, then 32-bit rows from the bottom up,
                // whose fourth byte is unused (made opaque here).
                int width = Marshal.ReadInt32(dib, 4);
                int height = Marshal.ReadInt32(dib, 8);
                Bitmap image = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                BitmapData bits = image.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                byte[] row = new byte[width * 4];
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(dib + 40 + (height - 1 - y) * row.Length, row, 0, row.Length);
                    for (int x = 3; x < row.Length; x += 4)
                    {
                        row[x] = 0xFF;
                    }
                    Marshal.Copy(row, 0, bits.Scan0 + y * bits.Stride, row.Length);
                }
                image.UnlockBits(bits);
                return image;
            }
            finally
            {
                Marshal.FreeHGlobal(dib);
            }
        }

        private void owner_Paint(object sender, PaintEventArgs e)
        {
            if (frame == null)
            {
                frame = GetSnapImage();
            }
            Rectangle dispRct = DispRct;

            // 拡大範囲
            int srcWidth = (int)(frame.Width / zoomScale);
            int srcHeight = (int)(frame.Height / zoomScale);
            int srcX = Math.Min(Math.Max((int)(frame.Width * zoomCenter.X) - srcWidth / 2, 0), frame.Width - srcWidth);
            int srcY = Math.Min(Math.Max((int)(frame.Height * zoomCenter.Y) - srcHeight / 2, 0), frame.Height - srcHeight);

            // 明るさ: -100～100 adds -1 to 1 to each colour.
            using (ImageAttributes attributes = new ImageAttributes())
            {
                float add = brightness / 100F;
                attributes.SetColorMatrix(new ColorMatrix(new float[][]
                {
                    new float[] { 1, 0, 0, 0, 0 },
                    new float[] { 0, 1, 0, 0, 0 },
                    new float[] { 0, 0, 1, 0, 0 },
                    new float[] { 0, 0, 0, 1, 0 },
                    new float[] { add, add, add, 0, 1 }
                }));
                e.Graphics.DrawImage(frame, dispRct, srcX, srcY, srcWidth, srcHeight, GraphicsUnit.Pixel, attributes);
            }

            if (alphaBitmap != null)
            {
                using (ImageAttributes attributes = new ImageAttributes())
                {
                    attributes.SetColorKey(alphaColorKey, alphaColorKey);
                    ColorMatrix matrix = new ColorMatrix();
                    matrix.Matrix33 = alpha;
                    attributes.SetColorMatrix(matrix);
                    e.Graphics.DrawImage(alphaBitmap, dispRct, 0, 0, alphaBitmap.Width, alphaBitmap.Height, GraphicsUnit.Pixel, attributes);
                }
            }
        }

        private void owner_Resize(object sender, EventArgs e)
        {
            OnUpdateCheckAreaBottom();
        }

        /// <summary>
        /// Reports the check area in the host's coordinates: the bottom checkAreaBottom movie
        /// pixels of DispRct, scaled to its size.
        /// </summary>
        private void OnUpdateCheckAreaBottom()
        {
            if (UpdateCheckAreaBottom == null)
            {
                return;
            }
            Rectangle dispRct = DispRct;
            int height = checkAreaBottom * dispRct.Height / originalSize.Height;
            UpdateCheckAreaBottom(this, new Rectangle(dispRct.X, dispRct.Bottom - height, dispRct.Width, height));
        }

        #endregion // 表示
    }
}
