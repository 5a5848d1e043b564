/*
 * Builds a bitmap of a requested size from a source image by stretching a single column and a
 * single row, and copying the edges at their original size so borders keep their pixels.
 * ScaleImage runs the horizontal pass first, then the vertical pass on its result, and disposes
 * the intermediate bitmap. When the source is already at least as large as the target in a
 * direction, that pass scales the whole image uniformly instead.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System;

namespace SportsDriveRecorder.Util
{
    internal class ImageUtil
    {
        private ImageUtil()
        {
        }


        /// <summary>
        /// 画像を描画する領域に沿って膨張して作成
        /// </summary>
        /// <param name="src"></param>
        /// <param name="drawSize"></param>
        /// <param name="widenX"></param>
        /// <param name="widenY"></param>
        /// <returns></returns>
        public static Bitmap ScaleImage(Image src, Size drawSize, int widenX, int widenY)
        {
            // A null source gives null; otherwise the caller owns and disposes the returned
            // bitmap.
            if (src == null)
            {
                return null;
            }
            // dst1 is disposed after ScaleImageHeight has drawn it into a new bitmap, so only the
            // final bitmap leaves this method.
            using (Bitmap dst1 = ScaleImageWidth(src, drawSize.Width, widenX))
            {
                return ScaleImageHeight(dst1, drawSize.Height, widenY);
            }
        }

        /// <summary>
        /// 画像を描画する領域に沿って横幅を膨張して作成
        /// </summary>
        /// <param name="src"></param>
        /// <param name="drawWidth"></param>
        /// <param name="widenX"></param>
        /// <returns></returns>
        private static Bitmap ScaleImageWidth(Image src, int drawWidth, int widenX)
        {
            if (src == null)
            {
                return null;
            }

            //画像作成
            Bitmap dst = new Bitmap(drawWidth, src.Height);

            //画像の横幅が小さい場合
            if (src.Width < drawWidth)
            {
                // Example with src width 20, drawWidth 100 and widenX 5: outline 1, left padding
                // 5, right padding 20 - 1 - 5 = 14. Columns 0..4 copy to 0..4, column 5 stretches
                // over x 5..85 (width 100 - 5 - 14 = 81), and columns 6..19 copy to 86..99.
                using (Graphics g = Graphics.FromImage(dst))
                {
                    //左枠線の横幅
                    int outlineLeftWidth = widenX < 0 && widenX >= src.Width ? 0 : 1;
                    //左余白
                    int paddingLeftWidth = Math.Max(widenX, 0);
                    //右余白
                    int paddingrightWidth = (src.Width - outlineLeftWidth) - paddingLeftWidth;

                    //左枠線描画
                    if (outlineLeftWidth > 0)
                    {
                        Rectangle srcRectangleLeft = new Rectangle(widenX, 0, outlineLeftWidth, src.Height);
                        Rectangle dstRectangleLeft = new Rectangle(paddingLeftWidth, 0,
                                                                dst.Width - paddingLeftWidth - paddingrightWidth, dst.Height);
                        // Drawn first across its full target span; the padding copies below are
                        // drawn next to it at their original widths.
                        g.DrawImage(src, dstRectangleLeft, srcRectangleLeft, GraphicsUnit.Pixel);
                    }

                    //左余白描画
                    if (paddingLeftWidth > 0)
                    {
                        Rectangle srcRectangleLeft = new Rectangle(0, 0, paddingLeftWidth, src.Height);
                        Rectangle dstRectangleLeft = new Rectangle(0, 0, paddingLeftWidth, dst.Height);
                        g.DrawImage(src, dstRectangleLeft, srcRectangleLeft, GraphicsUnit.Pixel);
                    }
                    //右余白描画
                    if (paddingrightWidth > 0)
                    {
                        Rectangle srcRectangleLeft = new Rectangle(
                                                                paddingLeftWidth + outlineLeftWidth, 0,
                                                                paddingrightWidth, src.Height);
                        Rectangle dstRectangleLeft = new Rectangle(
                                                                dst.Width - paddingrightWidth, 0,
                                                                paddingrightWidth, dst.Height);
                        g.DrawImage(src, dstRectangleLeft, srcRectangleLeft, GraphicsUnit.Pixel);
                    }
                }
            }
            else
            {
                //画像の横幅が大きい場合
                //引き伸ばし
                using (Graphics g = Graphics.FromImage(dst))
                {
                    // Covers both an equal width and a wider source, which is squeezed to
                    // drawWidth; the height does not change in this pass.
                    g.DrawImage(src, 0, 0, drawWidth, src.Height);
                }
            }
            return dst;
        }

        /// <summary>
        /// 画像を描画する領域に沿って縦を膨張して作成
        /// </summary>
        /// <param name="src"></param>
        /// <param name="drawHeight"></param>
        /// <param name="widenY"></param>
        /// <returns></returns>
        private static Bitmap ScaleImageHeight(Image src, int drawHeight, int widenY)
        {
            if (src == null)
            {
                return null;
            }
            // Mirrors ScaleImageWidth using rows: widenY top rows are kept, the row at widenY
            // stretches, and the remaining rows stay at the bottom.
            Bitmap dst = new Bitmap(src.Width, drawHeight);
            if (src.Height < drawHeight)
            {
                // Example with src height 10, drawHeight 40 and widenY 3: rows 0..2 copy to 0..2,
                // row 3 fills y 3..33 (height 40 - 3 - 6 = 31), and rows 4..9 copy to 34..39.
                using (Graphics g = Graphics.FromImage(dst))
                {
                    //上枠線の高さ
                    int outlineTopHigh = widenY < 0 && widenY >= src.Height ? 0 : 1;
                    //上余白
                    int paddingTopHigh = Math.Max(widenY, 0);
                    //下余白
                    int paddingBottomHigh = (src.Height - outlineTopHigh) - paddingTopHigh;

                    //上枠線描画
                    if (outlineTopHigh > 0)
                    {
                        Rectangle srcRectangleTop = new Rectangle(0, widenY, src.Width, outlineTopHigh);
                        Rectangle dstRectangleTop = new Rectangle(0, paddingTopHigh, dst.Width,
                                                                    dst.Height - paddingTopHigh - paddingBottomHigh);
                        g.DrawImage(src, dstRectangleTop, srcRectangleTop, GraphicsUnit.Pixel);
                    }
                    //上余白描画
                    if (paddingTopHigh > 0)
                    {
                        Rectangle srcRectangleTop = new Rectangle(0, 0, src.Width, paddingTopHigh);
                        Rectangle dstRectangleTop = new Rectangle(0, 0, dst.Width, paddingTopHigh);
                        g.DrawImage(src, dstRectangleTop, srcRectangleTop, GraphicsUnit.Pixel);
                    }

                    //下余白描画
                    if (paddingBottomHigh > 0)
                    {
                        Rectangle srcRectangleTop = new Rectangle(0, paddingTopHigh + outlineTopHigh, src.Width, paddingBottomHigh);
                        Rectangle dstRectangleTop = new Rectangle(0, dst.Height - paddingBottomHigh, dst.Width, paddingBottomHigh);
                        g.DrawImage(src, dstRectangleTop, srcRectangleTop, GraphicsUnit.Pixel);
                    }
                }
            }
            else
            {
                //画像の高さが大きい場合
                //引き伸ばし
                using (Graphics g = Graphics.FromImage(dst))
                {
                    // Only the height changes here; the width already matches the horizontal pass.
                    g.DrawImage(src, 0, 0, src.Width, drawHeight);
                }
            }
            return dst;
        }
    }
}
