// Stands in for DirectShowLib's FilterGraph (the DirectShow filter graph manager). Nothing is
// decoded: the graph keeps the play state, advances the position by the clock at the set rate,
// takes the length from the file's moov/mvhd box, and reports the end of the movie as
// EventCode.Complete through IMediaEventEx.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace DirectShowLib
{
    public class FilterGraph : IGraphBuilder, IMediaControl, IMediaSeeking, IMediaEventEx, IBasicAudio
    {
        private const int E_ABORT = unchecked((int)0x80004004);
        private const int E_INVALIDARG = unchecked((int)0x80070057);
        private const int E_FILE_NOT_FOUND = unchecked((int)0x80070002);
        private const int VFW_E_UNKNOWN_FILE_TYPE = unchecked((int)0x80040240);
        private const int VFW_E_UNSUPPORTED_STREAM = unchecked((int)0x80040265);

        private readonly object sync = new object();

        private VideoMixingRenderer9 renderer;

        private FilterState state = FilterState.Stopped;

        /// <summary>
        /// Length and position in 100 ns units. While running, the position is the value kept
        /// here plus the time on the clock multiplied by the rate.
        /// </summary>
        private long duration;

        private long position;

        private Stopwatch clock = new Stopwatch();

        private double rate = 1.0;

        private int volume;

        private Queue<EventCode> events = new Queue<EventCode>();

        private IntPtr notifyWindow;

        private int notifyMessage;

        private IntPtr notifyInstanceData;

        private System.Threading.Timer completeTimer;

        public FilterGraph()
        {
            this.completeTimer = new System.Threading.Timer(this.OnComplete);
        }

        #region IGraphBuilder

        public int AddFilter(IBaseFilter pFilter, string pName)
        {
            if (pFilter is VideoMixingRenderer9)
            {
                this.renderer = (VideoMixingRenderer9)pFilter;
            }
            return 0;
        }

        public int RenderFile(string lpcwstrFile, string lpcwstrPlayList)
        {
            if (!File.Exists(lpcwstrFile))
            {
                return E_FILE_NOT_FOUND;
            }
            Mp4Header header = Mp4Header.Read(lpcwstrFile);
            if (header == null)
            {
                return VFW_E_UNKNOWN_FILE_TYPE;
            }
            // No filter can render a file without a video track.
            if (header.Width == 0 || header.Height == 0)
            {
                return VFW_E_UNSUPPORTED_STREAM;
            }
            lock (this.sync)
            {
                this.duration = header.Duration;
                if (this.renderer == null)
                {
                    this.renderer = new VideoMixingRenderer9();
                }
                this.renderer.SetVideo(header.Width, header.Height, header.AvgTimePerFrame);
            }
            return 0;
        }

        #endregion

        #region IMediaControl

        public int Run()
        {
            return this.SetState(FilterState.Running);
        }

        public int Pause()
        {
            return this.SetState(FilterState.Paused);
        }

        public int Stop()
        {
            return this.SetState(FilterState.Stopped);
        }

        public int GetState(int msTimeout, out FilterState pfs)
        {
            lock (this.sync)
            {
                pfs = this.state;
            }
            return 0;
        }

        #endregion

        #region IMediaSeeking

        public int GetDuration(out long pDuration)
        {
            lock (this.sync)
            {
                pDuration = this.duration;
            }
            return 0;
        }

        public int GetCurrentPosition(out long pCurrent)
        {
            lock (this.sync)
            {
                pCurrent = this.GetPosition();
            }
            return 0;
        }

        public int SetPositions(DsLong pCurrent, AMSeekingSeekingFlags dwCurrentFlags, DsLong pStop, AMSeekingSeekingFlags dwStopFlags)
        {
            // Only the current position is kept; the stop position is always the end.
            if (pCurrent != null && (dwCurrentFlags & AMSeekingSeekingFlags.AbsolutePositioning) != 0)
            {
                lock (this.sync)
                {
                    this.position = Math.Max(0, Math.Min(pCurrent.ToInt64(), this.duration));
                    this.clock.Reset();
                    if (this.state == FilterState.Running)
                    {
                        this.clock.Start();
                    }
                    this.ScheduleComplete();
                }
            }
            return 0;
        }

        public int SetRate(double dRate)
        {
            if (dRate <= 0)
            {
                return E_INVALIDARG;
            }
            lock (this.sync)
            {
                // The time run so far counts at the old rate.
                this.position = this.GetPosition();
                this.clock.Reset();
                if (this.state == FilterState.Running)
                {
                    this.clock.Start();
                }
                this.rate = dRate;
                this.ScheduleComplete();
            }
            return 0;
        }

        #endregion

        #region IMediaEventEx

        public int GetEvent(out EventCode lEventCode, out IntPtr lParam1, out IntPtr lParam2, int msTimeout)
        {
            lParam1 = IntPtr.Zero;
            lParam2 = IntPtr.Zero;
            lock (this.sync)
            {
                if (this.events.Count == 0 && msTimeout != 0)
                {
                    Monitor.Wait(this.sync, msTimeout);
                }
                if (this.events.Count == 0)
                {
                    lEventCode = 0;
                    return E_ABORT;
                }
                lEventCode = this.events.Dequeue();
            }
            return 0;
        }

        public int FreeEventParams(EventCode lEvCode, IntPtr lParam1, IntPtr lParam2)
        {
            // The stand-in's events carry no parameters to free.
            return 0;
        }

        public int SetNotifyWindow(IntPtr hwnd, int lMsg, IntPtr lInstanceData)
        {
            lock (this.sync)
            {
                this.notifyWindow = hwnd;
                this.notifyMessage = lMsg;
                this.notifyInstanceData = lInstanceData;
            }
            return 0;
        }

        #endregion

        #region IBasicAudio

        public int put_Volume(int lVolume)
        {
            if (lVolume < -10000 || lVolume > 0)
            {
                return E_INVALIDARG;
            }
            // No sound is played; the volume is only kept.
            this.volume = lVolume;
            return 0;
        }

        #endregion

        private int SetState(FilterState newState)
        {
            lock (this.sync)
            {
                this.position = this.GetPosition();
                this.clock.Reset();
                this.state = newState;
                if (newState == FilterState.Running)
                {
                    this.clock.Start();
                }
                this.ScheduleComplete();
            }
            return 0;
        }

        /// <summary>
        /// Called under the lock.
        /// </summary>
        private long GetPosition()
        {
            // Stopwatch ticks of the elapsed TimeSpan are 100 ns units, as positions are.
            long pos = this.position + (long)(this.clock.Elapsed.Ticks * this.rate);
            return Math.Min(pos, this.duration);
        }

        /// <summary>
        /// Called under the lock: sets the timer to the moment a running graph reaches the end.
        /// </summary>
        private void ScheduleComplete()
        {
            if (this.state == FilterState.Running)
            {
                long dueMs = (long)Math.Ceiling((this.duration - this.GetPosition()) / this.rate / 10000);
                this.completeTimer.Change(Math.Max(dueMs, 0), Timeout.Infinite);
            }
            else
            {
                this.completeTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        private void OnComplete(object state)
        {
            IntPtr hwnd;
            int msg;
            IntPtr instanceData;
            lock (this.sync)
            {
                if (this.state != FilterState.Running)
                {
                    return;
                }
                // The graph stays running at the end, as a real one does, until it is paused or
                // stopped.
                this.events.Enqueue(EventCode.Complete);
                Monitor.PulseAll(this.sync);
                hwnd = this.notifyWindow;
                msg = this.notifyMessage;
                instanceData = this.notifyInstanceData;
            }
            if (hwnd == IntPtr.Zero)
            {
                return;
            }
            // Mono cannot post a message to the window, so the message is handed to the window's
            // own handler (its WndProc) on the thread that owns the window.
            Control target = Control.FromHandle(hwnd);
            if (target == null)
            {
                return;
            }
            try
            {
                target.BeginInvoke((MethodInvoker)delegate
                {
                    Message m = Message.Create(hwnd, msg, instanceData, IntPtr.Zero);
                    target.WindowTarget.OnMessage(ref m);
                });
            }
            catch (InvalidOperationException)
            {
                // The window was destroyed meanwhile; a posted message would be lost as well.
            }
        }
    }
}
