using SportsDriveRecorder.Const;
using SportsDriveRecorder.Types;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// Stopwatch over the playback timeline. Start, laps and stop are marks on the timeline
    /// (summed frame time spans in ms, the value of the play track bar), so the measured times
    /// are times of the recording, not of the viewer's clock. The main form feeds the playback
    /// position through CurrentSumFrameTimeSpan and draws the marks when ChangeLapList is raised.
    /// </summary>
    public class StopWatchDialog : CustomDialog
    {
        /// <summary>
        /// The play track bar has marker images for nine laps.
        /// </summary>
        private const int MAX_LAP_COUNT = 9;

        private StopWatchStatus status = StopWatchStatus.Ready;
        private int currentSumFrameTimeSpan;
        private int startSumFrameTimeSpan;
        private int stopSumFrameTimeSpan;
        private int lastLapSumFrameTimeSpan;
        private List<int> lapSumFrameTimeSpanList = new List<int>();
        private bool hasContents;
        private bool isLoaded;
        private CommonConst.DispMode dispMode;

        private Label lblTime;
        private Label lblLapTime;
        private Button btnStartStop;
        private Button btnLapReset;
        private ListView lvLap;
        private ColumnHeader colLapNo;
        private ColumnHeader colLapTime;
        private ColumnHeader colSplitTime;

        /// <summary>
        /// Raised whenever the start, lap or stop marks change.
        /// </summary>
        public event EventHandler ChangeLapList;

        public StopWatchDialog()
        {
            InitializeComponent();
            UpdateView();
        }

        #region プロパティ
        [Browsable(false)]
        public StopWatchStatus Status
        {
            get { return status; }
        }

        /// <summary>
        /// Current playback position; the running time follows it while the stopwatch is started.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CurrentSumFrameTimeSpan
        {
            get { return currentSumFrameTimeSpan; }
            set
            {
                currentSumFrameTimeSpan = value;
                UpdateTime();
            }
        }

        public int StartSumFrameTimeSpan
        {
            get { return startSumFrameTimeSpan; }
            set { startSumFrameTimeSpan = value; }
        }

        public int StopSumFrameTimeSpan
        {
            get { return stopSumFrameTimeSpan; }
            set { stopSumFrameTimeSpan = value; }
        }

        /// <summary>
        /// Position where the running lap began: the last lap mark, or the start when no lap
        /// was taken yet.
        /// </summary>
        [Browsable(false)]
        public int LastLapSumFrameTimeSpan
        {
            get { return lastLapSumFrameTimeSpan; }
        }

        [Browsable(false)]
        public List<int> LapSumFrameTimeSpanList
        {
            get { return lapSumFrameTimeSpanList; }
        }

        [Browsable(false)]
        public bool IsLoaded
        {
            get { return isLoaded; }
        }

        /// <summary>
        /// Display mode of the main screen. The main screen shows the same panels in every
        /// mode, and so does this dialog; the value is kept with the dialog.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CommonConst.DispMode DispMode
        {
            get { return dispMode; }
            set { dispMode = value; }
        }
        #endregion

        #region 公開メソッド
        /// <summary>
        /// A new trip was opened: the marks of the old timeline are cleared.
        /// </summary>
        public void SetContents(List<ChapterData> chapterDataList)
        {
            hasContents = chapterDataList != null && chapterDataList.Count > 0;
            LapReset();
        }

        /// <summary>
        /// A new event or surveillance recording was opened: the marks of the old timeline are
        /// cleared.
        /// </summary>
        public void SetContents(CardData cardData, MoveProtectInfo moveProtectInfo)
        {
            hasContents = cardData != null && moveProtectInfo != null;
            LapReset();
        }

        /// <summary>
        /// Stops the measurement at the given position.
        /// </summary>
        public void Stop(int sumFrameTimeSpan)
        {
            if (status != StopWatchStatus.Start)
            {
                return;
            }
            currentSumFrameTimeSpan = sumFrameTimeSpan;
            stopSumFrameTimeSpan = sumFrameTimeSpan;
            status = StopWatchStatus.Stop;
            UpdateView();
            OnChangeLapList();
        }

        /// <summary>
        /// Clears the measurement and the laps (back to Ready).
        /// </summary>
        public void LapReset()
        {
            status = StopWatchStatus.Ready;
            startSumFrameTimeSpan = 0;
            stopSumFrameTimeSpan = 0;
            lastLapSumFrameTimeSpan = 0;
            lapSumFrameTimeSpanList.Clear();
            UpdateView();
            OnChangeLapList();
        }
        #endregion

        #region イベント
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            isLoaded = true;
        }

        /// <summary>
        /// The dialog lives as long as the main form; closing it by the user only hides it.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
            base.OnFormClosing(e);
        }

        private void btnStartStop_Click(object sender, EventArgs e)
        {
            if (status == StopWatchStatus.Ready)
            {
                startSumFrameTimeSpan = currentSumFrameTimeSpan;
                lastLapSumFrameTimeSpan = currentSumFrameTimeSpan;
                stopSumFrameTimeSpan = 0;
                lapSumFrameTimeSpanList.Clear();
                status = StopWatchStatus.Start;
                UpdateView();
                OnChangeLapList();
            }
            else if (status == StopWatchStatus.Start)
            {
                Stop(currentSumFrameTimeSpan);
            }
        }

        private void btnLapReset_Click(object sender, EventArgs e)
        {
            if (status == StopWatchStatus.Start)
            {
                if (lapSumFrameTimeSpanList.Count < MAX_LAP_COUNT)
                {
                    lapSumFrameTimeSpanList.Add(currentSumFrameTimeSpan);
                    lastLapSumFrameTimeSpan = currentSumFrameTimeSpan;
                    UpdateView();
                    OnChangeLapList();
                }
            }
            else if (status == StopWatchStatus.Stop)
            {
                LapReset();
            }
        }

        private void OnChangeLapList()
        {
            if (ChangeLapList != null)
            {
                ChangeLapList(this, EventArgs.Empty);
            }
        }
        #endregion

        #region 表示
        /// <summary>
        /// Buttons and lap list follow the status.
        /// </summary>
        private void UpdateView()
        {
            btnStartStop.Text = (status == StopWatchStatus.Start) ? "Stop" : "Start";
            btnStartStop.Enabled = (status == StopWatchStatus.Start) || (status == StopWatchStatus.Ready && hasContents);
            btnLapReset.Text = (status == StopWatchStatus.Stop) ? "Reset" : "Lap";
            btnLapReset.Enabled = (status == StopWatchStatus.Stop)
                || (status == StopWatchStatus.Start && lapSumFrameTimeSpanList.Count < MAX_LAP_COUNT);

            lvLap.BeginUpdate();
            lvLap.Items.Clear();
            int bestIndex = -1;
            int bestLap = 0;
            int prev = startSumFrameTimeSpan;
            for (int i = 0; i < lapSumFrameTimeSpanList.Count; i++)
            {
                int lap = lapSumFrameTimeSpanList[i] - prev;
                ListViewItem item = new ListViewItem((i + 1).ToString());
                item.SubItems.Add(FormatTime(lap));
                item.SubItems.Add(FormatTime(lapSumFrameTimeSpanList[i] - startSumFrameTimeSpan));
                lvLap.Items.Add(item);
                if (bestIndex < 0 || lap < bestLap)
                {
                    bestIndex = i;
                    bestLap = lap;
                }
                prev = lapSumFrameTimeSpanList[i];
            }
            // The shortest lap is the best lap.
            if (bestIndex >= 0)
            {
                lvLap.Items[bestIndex].ForeColor = Color.Red;
            }
            lvLap.EndUpdate();

            UpdateTime();
        }

        /// <summary>
        /// Running time since the start and time of the running lap.
        /// </summary>
        private void UpdateTime()
        {
            int end;
            switch (status)
            {
                case StopWatchStatus.Start:
                    end = currentSumFrameTimeSpan;
                    break;
                case StopWatchStatus.Stop:
                    end = stopSumFrameTimeSpan;
                    break;
                default:
                    end = startSumFrameTimeSpan;
                    break;
            }
            lblTime.Text = FormatTime(end - startSumFrameTimeSpan);
            lblLapTime.Text = "Lap " + FormatTime(end - lastLapSumFrameTimeSpan);
        }

        /// <summary>
        /// h:mm:ss.ff (hundredths); a mark before the start gives a negative time.
        /// </summary>
        private static string FormatTime(int milliseconds)
        {
            string sign = milliseconds < 0 ? "-" : "";
            TimeSpan ts = TimeSpan.FromMilliseconds(Math.Abs((long)milliseconds));
            return string.Format("{0}{1}:{2:00}:{3:00}.{4:00}", sign, (int)ts.TotalHours, ts.Minutes, ts.Seconds, ts.Milliseconds / 10);
        }
        #endregion

        private void InitializeComponent()
        {
            this.lblTime = new Label();
            this.lblLapTime = new Label();
            this.btnStartStop = new Button();
            this.btnLapReset = new Button();
            this.lvLap = new ListView();
            this.colLapNo = new ColumnHeader();
            this.colLapTime = new ColumnHeader();
            this.colSplitTime = new ColumnHeader();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTime
            // 
            this.lblTime.Font = new Font(FontFamily.GenericMonospace, 20F, FontStyle.Bold);
            this.lblTime.Location = new Point(8, 8);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new Size(224, 36);
            this.lblTime.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblLapTime
            // 
            this.lblLapTime.Location = new Point(8, 44);
            this.lblLapTime.Name = "lblLapTime";
            this.lblLapTime.Size = new Size(224, 20);
            this.lblLapTime.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnStartStop
            // 
            this.btnStartStop.Location = new Point(8, 68);
            this.btnStartStop.Name = "btnStartStop";
            this.btnStartStop.Size = new Size(108, 28);
            this.btnStartStop.TabIndex = 0;
            this.btnStartStop.Click += new EventHandler(this.btnStartStop_Click);
            // 
            // btnLapReset
            // 
            this.btnLapReset.Location = new Point(124, 68);
            this.btnLapReset.Name = "btnLapReset";
            this.btnLapReset.Size = new Size(108, 28);
            this.btnLapReset.TabIndex = 1;
            this.btnLapReset.Click += new EventHandler(this.btnLapReset_Click);
            // 
            // lvLap
            // 
            this.colLapNo.Text = "No.";
            this.colLapNo.Width = 40;
            this.colLapTime.Text = "Lap";
            this.colLapTime.Width = 88;
            this.colSplitTime.Text = "Split";
            this.colSplitTime.Width = 88;
            this.lvLap.Columns.AddRange(new ColumnHeader[] { this.colLapNo, this.colLapTime, this.colSplitTime });
            this.lvLap.FullRowSelect = true;
            this.lvLap.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lvLap.Location = new Point(8, 104);
            this.lvLap.MultiSelect = false;
            this.lvLap.Name = "lvLap";
            this.lvLap.Size = new Size(224, 180);
            this.lvLap.TabIndex = 2;
            this.lvLap.View = View.Details;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.lblTime);
            this.pnlMain.Controls.Add(this.lblLapTime);
            this.pnlMain.Controls.Add(this.btnStartStop);
            this.pnlMain.Controls.Add(this.btnLapReset);
            this.pnlMain.Controls.Add(this.lvLap);
            // 
            // StopWatchDialog
            // 
            this.ClientSize = new Size(240, 318);
            this.Name = "StopWatchDialog";
            this.Title = "Stopwatch";
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
