// Stands in for DirectShowLib's VideoMixingRenderer9 (the DirectShow video renderer). The renderer
// is not rebuilt: it knows the movie's frame size and rate and gives black frames of that size.
using System;
using System.Runtime.InteropServices;

namespace DirectShowLib
{
    public class VideoMixingRenderer9 : IBaseFilter, IBasicVideo
    {
        private const int E_INVALIDARG = unchecked((int)0x80070057);
        private const int VFW_E_NOT_CONNECTED = unchecked((int)0x80040209);

        private int width;

        private int height;

        private double avgTimePerFrame;

        /// <summary>
        /// Called by the graph when a file is rendered.
        /// </summary>
        internal void SetVideo(int width, int height, double avgTimePerFrame)
        {
            this.width = width;
            this.height = height;
            this.avgTimePerFrame = avgTimePerFrame;
        }

        public int get_AvgTimePerFrame(out double pAvgTimePerFrame)
        {
            pAvgTimePerFrame = this.avgTimePerFrame;
            return this.width == 0 ? VFW_E_NOT_CONNECTED : 0;
        }

        public int GetVideoSize(out int pWidth, out int pHeight)
        {
            pWidth = this.width;
            pHeight = this.height;
            return this.width == 0 ? VFW_E_NOT_CONNECTED : 0;
        }

        public int GetCurrentImage(ref int pBufferSize, IntPtr pDIBImage)
        {
            if (this.width == 0)
            {
                return VFW_E_NOT_CONNECTED;
            }
            int imageSize = this.width * 4 * this.height;
            if (pDIBImage == IntPtr.Zero)
            {
                pBufferSize = 40 + imageSize;
                return 0;
            }
            if (pBufferSize < 40 + imageSize)
            {
                return E_INVALIDARG;
            }
            // BITMAPINFOHEADER: size, width, height, planes, bit count, compression (BI_RGB),
            // image size; the other fields stay 0.
            byte[] header = new byte[40];
            BitConverter.GetBytes(40).CopyTo(header, 0);
            BitConverter.GetBytes(this.width).CopyTo(header, 4);
            BitConverter.GetBytes(this.height).CopyTo(header, 8);
            BitConverter.GetBytes((short)1).CopyTo(header, 12);
            BitConverter.GetBytes((short)32).CopyTo(header, 14);
            BitConverter.GetBytes(imageSize).CopyTo(header, 20);
            Marshal.Copy(header, 0, pDIBImage, 40);
            // A black frame.
            Marshal.Copy(new byte[imageSize], 0, pDIBImage + 40, imageSize);
            return 0;
        }
    }
}
