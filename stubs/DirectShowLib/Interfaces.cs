// Stands in for the DirectShowLib interfaces (the managed DirectShow wrapper) that the player uses.
// Methods return an HRESULT: 0 on success, negative on failure.
using System;

namespace DirectShowLib
{
    public interface IBaseFilter
    {
    }

    public interface IGraphBuilder
    {
        int AddFilter(IBaseFilter pFilter, string pName);

        int RenderFile(string lpcwstrFile, string lpcwstrPlayList);
    }

    public interface IMediaControl
    {
        int Run();

        int Pause();

        int Stop();

        int GetState(int msTimeout, out FilterState pfs);
    }

    /// <summary>
    /// Positions and durations are in 100 ns units.
    /// </summary>
    public interface IMediaSeeking
    {
        int GetDuration(out long pDuration);

        int GetCurrentPosition(out long pCurrent);

        int SetPositions(DsLong pCurrent, AMSeekingSeekingFlags dwCurrentFlags, DsLong pStop, AMSeekingSeekingFlags dwStopFlags);

        int SetRate(double dRate);
    }

    public interface IMediaEventEx
    {
        int GetEvent(out EventCode lEventCode, out IntPtr lParam1, out IntPtr lParam2, int msTimeout);

        int FreeEventParams(EventCode lEvCode, IntPtr lParam1, IntPtr lParam2);

        int SetNotifyWindow(IntPtr hwnd, int lMsg, IntPtr lInstanceData);
    }

    public interface IBasicAudio
    {
        /// <summary>
        /// -10000 (silent) to 0 (full volume).
        /// </summary>
        int put_Volume(int lVolume);
    }

    public interface IBasicVideo
    {
        /// <summary>
        /// Seconds per frame.
        /// </summary>
        int get_AvgTimePerFrame(out double pAvgTimePerFrame);

        int GetVideoSize(out int pWidth, out int pHeight);

        /// <summary>
        /// Copies the current frame as a packed DIB (BITMAPINFOHEADER and 32-bit bottom-up pixels).
        /// With pDIBImage zero only the size needed is returned in pBufferSize.
        /// </summary>
        int GetCurrentImage(ref int pBufferSize, IntPtr pDIBImage);
    }

    /// <summary>
    /// A 64-bit value passed by reference.
    /// </summary>
    public class DsLong
    {
        private long value;

        public DsLong(long value)
        {
            this.value = value;
        }

        public long ToInt64()
        {
            return this.value;
        }
    }
}
