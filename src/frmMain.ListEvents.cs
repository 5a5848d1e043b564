/*
 * Handles the main form's list, map and thumbnail events. A selection change in the recording,
 * chapter, event or surveillance grid is passed to ChangeRecSelectRow, ChangeEventSelectRow or
 * ChangeSurveillanceSelectRow. The matching map marker is then highlighted by a prefixed name, and
 * the row's thumbnail cell is filled if it is still empty. Thumbnail and picture-data events
 * raised by chapters and card data write images into the backing tables or redraw the map
 * polyline. The shared isLoading flag makes the grid selection handlers return early while rows
 * change for reasons other than a user pick; tabControl_Selecting saves and sets it, and
 * tabControl_SelectedIndexChanged restores it, so the two run as a pair. The map panel moves
 * between the form and a pop-up dialog, and pnlMapMain's parent records which of them holds it.
 */
namespace SportsDriveRecorder
{
    using DataLibrary.Setting.Types;
    using DataLibrary.Util;
    using SportsDriveRecorder.Const;
    using SportsDriveRecorder.Controls;
    using SportsDriveRecorder.Dialogs;
    using SportsDriveRecorder.Properties;
    using SportsDriveRecorder.Types;
    using SportsDriveRecorder.Util;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using WebMapControl;

    public partial class frmMain : Form
    {
        /// <summary>
        /// Reacts to a new trip row. After the null, range and isLoading guards, it asks
        /// ChangeRecSelectRow to switch to that trip starting at chapter 0. Only if that succeeds
        /// does it fill the row's thumbnail from the trip's first chapter, and only while the cell
        /// is still DBNull. Thumbnail failures are logged at debug level without a message box and
        /// leave the cell empty; any other exception shows a warning dialog.
        /// </summary>
        private void dgvRec_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // The grid can raise SelectionChanged while rows are being cleared or rebound,
                // when it has no current row or cell.
                if (this.dgvRec.CurrentRow == null || this.dgvRec.CurrentCell == null)
                {
                    return;
                }

                int index = this.dgvRec.CurrentRow.Index;
                if (index < 0 || this.dgvRec.RowCount <= index)
                {
                    return;
                }

                // A selection made while isLoading is set is ignored, so reselecting rows during a
                // load or tab switch does not restart playback.
                if (this.isLoading)
                {
                    return;
                }

                if (this.ChangeRecSelectRow(index, 0))
                {
                    DataRowView dataRowView = (DataRowView)this.dgvRec.CurrentRow.DataBoundItem;
                    // A value other than DBNull means the image is already in the row, put there
                    // either by this handler or by Chapter_CreatedRecThumbnail, so the file is not
                    // read again.
                    if (dataRowView.Row[this.colRecThumb] != DBNull.Value)
                    {
                        return;
                    }
                    try
                    {
                        // The grid row index is used directly as the TripList index, so tblRec
                        // rows must stay in TripList order. First throws on a trip with no
                        // chapters, and that exception is caught by the inner catch.
                        string pathThumbnail = cardData.TripList[index].ChapterDataList.First().GetPathThumbnail(true);
                        dataRowView.Row[this.colRecThumb] = FileUtil.CreateImage(pathThumbnail);
                    }
                    catch (Exception ex)
                    {
                        Loggers logger = new Loggers();
                        logger.Debug(ex);
                    }
                    return;
                }
                return;
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), global::SportsDriveRecorder.Properties.Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(ex.Message, global::SportsDriveRecorder.Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Handles a chapter row change. It saves isLoading and sets it to true so that selection
        /// events raised during the work return early, then restores the saved value at the end,
        /// also after a caught exception. It highlights the chapter's map marker and loads the
        /// thumbnail if missing. If the play type is Movie and the row falls within the player's
        /// chapter list, the player moves to that chapter; otherwise the recording selection is
        /// switched to this chapter's trip and row through ChangeRecSelectRow.
        /// </summary>
        private void dgvChapter_SelectionChanged(object sender, EventArgs e)
        {
            // Saving the value lets the restore at the end give back whatever state the caller
            // had, rather than forcing false.
            bool current = this.isLoading;
            try
            {
                Console.WriteLine("[SELECT ANOTHER CHAPTER] press");
                if (this.dgvChapter.CurrentRow == null || this.dgvChapter.CurrentCell == null)
                {
                    return;
                }
                int num = this.dgvChapter.CurrentRow.Index;
                if (num < 0 || this.dgvChapter.RowCount <= num)
                {
                    return;
                }
                if (this.isLoading)
                {
                    return;
                }
                // Set only after every early return, because those returns skip the restore at the
                // end of the method. From here on, control always falls through to that restore.
                this.isLoading = true;

                var dataRowView = (DataRowView)this.dgvChapter.CurrentRow.DataBoundItem;
                // The chapter object is kept in a column of the row, so its Parent trip is reached
                // without indexing TripList by grid position.
                var chapterData = (SportsDriveRecorder.Types.ChapterData)dataRowView.Row[this.colChapterChapterData];

                // Map markers for chapters are named "C" plus the trip index and the row index. The
                // name must match the one used when the markers were added, or no marker is highlighted.
                string markerName = String.Format("{0}{1}-{2}", "C", this.cardData.TripList.IndexOf(chapterData.Parent), num);
                this.webMapControl.ChangeActiveMarker(markerName);

                if (dataRowView.Row[this.colChapterThumb] == DBNull.Value)
                {
                    try
                    {
                        string pathThumbnail = chapterData.GetPathThumbnail(true);
                        dataRowView.Row[this.colChapterThumb] = FileUtil.CreateImage(pathThumbnail);
                    }
                    catch (Exception ex)
                    {
                        Loggers logger = new Loggers();
                        logger.Debug(ex);
                    }
                }

                // With the event view active, the current playback position is turned into a
                // summed frame time span over TripMain's chapters, and the player is reloaded with
                // those chapters at that position.
                if (this.cardData.DispActiveType.Equals(CardData.ActiveType.EventRec))
                {
                    var sumFrameTimeSpan = PictureDataUtil.GetSumFrameTimeSpan(this.TripMain.ChapterDataList, this.playMoviePanel.ChpIndexMain, this.playMoviePanel.Value);
                    this.playMoviePanel.SetContents(this.cardData, this.TripMain.ChapterDataList, sumFrameTimeSpan);
                }

                // The bound for the row index defaults to the player's main chapter list. For the
                // RenreLor model with no single file selected, it comes from the left or right
                // camera list, whichever is shown on the left screen.
                int chapterDataListCount = this.playMoviePanel.ChapterDataList.Count;
                if (VersionInfo.dalvadexModel == DataLibrary.CommonConst.DALVADEXModel.RenreLor && !fileSelected)
                {
                    if (playMoviePanel.WhoIsLeftCamera == DataLibrary.CommonConst.CameraScreen.Left)
                    {
                        chapterDataListCount = this.playMoviePanel.ChapterDataListLeft.Count;
                    }
                    else if (playMoviePanel.WhoIsRightCamera == DataLibrary.CommonConst.CameraScreen.Left)
                    {
                        chapterDataListCount = this.playMoviePanel.ChapterDataListRight.Count;
                    }
                    else
                    {
                        // When neither main camera is on the left screen, a LocateCamera result
                        // above 2 together with tmpfrontLeft picks the list. In every other case
                        // the default count stays.
                        if (playMoviePanel.LocateCamera(DataLibrary.CommonConst.CameraScreen.Left) > 2)
                        {
                            if(playMoviePanel.tmpfrontLeft)
                                chapterDataListCount = this.playMoviePanel.ChapterDataListLeft.Count;
                            else
                                chapterDataListCount = this.playMoviePanel.ChapterDataListRight.Count;
                        }
                    }
                }
                // Example: with 5 chapters in the player, selecting row 3 in Movie mode stays in
                // the player. Row 7, or any row while the play type is not Movie, takes the else
                // branch and reselects the trip instead.
                if (this.playMoviePanel.PlayType == CommonConst.PlayType.Movie && chapterDataListCount > 0 && num < chapterDataListCount)
                {
                    this.notifyTabInfo("C", num);
                    if (VersionInfo.dalvadexModel == DataLibrary.CommonConst.DALVADEXModel.RenreLor)
                    {
                        if (!fileSelected)
                        {
                            // With more than one screen open, the controls are refreshed while
                            // playback is paused. Playback resumes only if it was playing before,
                            // so a paused player stays paused.
                            if (this.playMoviePanel.CountOpenScreens > 1)
                            {
                                CommonConst.PlayStatus playStatus = this.playMoviePanel.PlayStatus;
                                if (this.playMoviePanel.PlayStatus == CommonConst.PlayStatus.Play)
                                    this.playMoviePanel.Pause();
                                this.playMoviePanel.RefreshPlayMovieControls();
                                if (playStatus == CommonConst.PlayStatus.Play)
                                    this.playMoviePanel.Play();
                            }
                        }
                    }
                    // While the stopwatch is running or a frame is being selected, the highlighted
                    // row is forced back to the player's current chapter. isLoading is true here,
                    // so that reselection returns early when it re-enters this handler.
                    if (this.stopWatchDialog.Status == StopWatchStatus.Start || this.playMoviePanel.SelectFrame)
                    {
                        int currentIndex = this.playMoviePanel.CurrentIndex;
                        if (this.dgvChapter.Rows.Count > currentIndex && !this.dgvChapter.Rows[currentIndex].Selected)
                        {
                            this.dgvChapter.CurrentCell = this.dgvChapter.Rows[currentIndex].Cells[0];
                            this.dgvChapter.Rows[currentIndex].Selected = true;
                            this.dgvChapter.Refresh();
                        }
                    }
                }
                else
                {
                    // The chapter's Parent position in TripList gives the trip index, and the grid
                    // row number is passed as the chapter to start at.
                    int num1 = this.cardData.TripList.IndexOf(chapterData.Parent);
                    this.ChangeRecSelectRow(num1, num);
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), global::SportsDriveRecorder.Properties.Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(ex.Message, global::SportsDriveRecorder.Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
            this.isLoading = current;
        }

        /// <summary>
        /// Handles an event-list row change. After the guards, it asks ChangeEventSelectRow to play
        /// the event and, on success, highlights the marker named "E" plus the row index, for
        /// example "E3" for the fourth row. eventIndex is stored before the range and isLoading
        /// checks, so it follows the grid's current row even when the change is not acted on.
        /// </summary>
        private void dgvEvent_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.dgvEvent.CurrentRow == null || this.dgvEvent.CurrentCell == null)
                {
                    return;
                }
                int index = this.dgvEvent.CurrentRow.Index;
                eventIndex = index;
                if (index < 0 || this.dgvEvent.RowCount <= index)
                {
                    return;
                }
                if (this.isLoading)
                {
                    return;
                }
                if (this.ChangeEventSelectRow(index))
                {
                    string markerName = String.Format("{0}{1}", "E", index);
                    this.webMapControl.ChangeActiveMarker(markerName);

                    var dataRowView = (DataRowView)this.dgvEvent.CurrentRow.DataBoundItem;
                    if (dataRowView.Row[this.colEventThumb] != DBNull.Value)
                        return;
                    return;
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), global::SportsDriveRecorder.Properties.Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(ex.Message, global::SportsDriveRecorder.Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Same flow as the event list, but for surveillance rows: ChangeSurveillanceSelectRow
        /// plays the record and the marker name uses "S", for example "S0" for the first row.
        /// surveillanceIndex is stored before the range and isLoading checks.
        /// </summary>
        private void dgvSurveillance_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.dgvSurveillance.CurrentRow == null || this.dgvSurveillance.CurrentCell == null)
                {
                    return;
                }
                int index = this.dgvSurveillance.CurrentRow.Index;
                surveillanceIndex = index;
                if (index < 0 || this.dgvSurveillance.RowCount <= index)
                {
                    return;
                }
                if (this.isLoading)
                {
                    return;
                }
                if (this.ChangeSurveillanceSelectRow(index))
                {
                    string markerName = String.Format("{0}{1}", "S", index);
                    this.webMapControl.ChangeActiveMarker(markerName);

                    var dataRowView = (DataRowView)this.dgvSurveillance.CurrentRow.DataBoundItem;
                    if (dataRowView.Row[this.colSurveillanceThumb] != DBNull.Value)
                        return;
                    return;
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), global::SportsDriveRecorder.Properties.Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(ex.Message, global::SportsDriveRecorder.Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Shows the map wherever it currently lives. If pnlMapMain sits in the pop-up dialog, that
        /// dialog is shown; otherwise the docked panel and the map control are made visible.
        /// </summary>
        private void btnMap_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.pnlMapMain.Parent == this.webMapForm)
                {
                    this.webMapForm.Show();
                }
                else
                {
                    this.pnlMap.Visible = true;
                    this.webMapControl.Visible = true;
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), global::SportsDriveRecorder.Properties.Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(ex.Message, global::SportsDriveRecorder.Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Hides the docked map only. While the map is in the pop-up dialog, nothing changes here;
        /// the dialog is hidden through btnMapPopup_Click.
        /// </summary>
        private void btnMapHide_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.pnlMapMain.Parent != this.webMapForm)
                {
                    this.webMapControl.Visible = false;
                    this.pnlMap.Visible = false;
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), global::SportsDriveRecorder.Properties.Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(ex.Message, global::SportsDriveRecorder.Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Toggles the map between the docked pnlMap and a floating CustomDialog by moving
        /// pnlMapMain between them. The dialog is built on first use or after it has been disposed,
        /// and is reused otherwise, so its handlers are attached once per dialog instance.
        /// </summary>
        private void btnMapPopup_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.webMapForm == null || this.webMapForm.IsDisposed)
                {
                    Size frameBorderSize = SystemInformation.FrameBorderSize;
                    this.webMapForm = new CustomDialog();
                    this.webMapForm.Title = this.lblMapTitle.Text;
                    this.webMapForm.TitleBackgroundImage = Resources.parts_map_obi_kahen;
                    this.webMapForm.BtnCloseVisible = false;
                    this.webMapForm.AutoScaleMode = base.AutoScaleMode;
                    // The client size is pnlMap's size minus the system frame border, and the
                    // location is pnlMap's screen origin, so the pop-up opens over the docked
                    // panel. For example, a 400x300 panel with a 4x4 border gives a 396x296 client
                    // area.
                    this.webMapForm.ClientSize = new Size(this.pnlMap.Width - frameBorderSize.Width, this.pnlMap.Height - frameBorderSize.Height);
                    this.webMapForm.BackColor = base.BackColor;
                    this.webMapForm.ForeColor = base.ForeColor;
                    this.webMapForm.StartPosition = FormStartPosition.Manual;
                    this.webMapForm.Location = this.pnlMap.PointToScreen(new Point(0, 0));
                    this.webMapForm.FormBorderStyle = FormBorderStyle.Sizable;
                    this.webMapForm.ShowIcon = false;
                    this.webMapForm.ShowInTaskbar = false;
                    this.webMapForm.CanMaximize = true;
                    // A close by the user is cancelled and turned into a toggle, which docks the
                    // map back and hides the dialog instead of disposing it. Closes for any other
                    // reason go ahead.
                    this.webMapForm.FormClosing += delegate (object s_, FormClosingEventArgs e_)
                    {
                        if (e_.CloseReason == CloseReason.UserClosing)
                        {
                            e_.Cancel = true;
                            this.btnMapPopup_Click(s_, e_);
                            if (this.webMapForm.Owner != null && !this.webMapForm.Owner.IsDisposed)
                            {
                                this.webMapForm.Owner.Activate();
                            }
                        }
                    };
                    // The dialog's visibility changes go to the same handler as the map control,
                    // which updates pnlMapButton and isMapVisible.
                    this.webMapForm.VisibleChanged += new EventHandler(this.webMapControl_VisibleChanged);
                    this.webMapForm.BtnPopupClick += new EventHandler(this.btnMapPopup_Click);
                }
                if (this.pnlMapMain.Parent == this.webMapForm)
                {
                    this.pnlMap.Visible = true;
                    // Moving pnlMapMain back into pnlMap before hiding the dialog keeps the map
                    // content on the main form. BringToFront places it above pnlMap's other
                    // children.
                    this.pnlMapMain.Parent = this.pnlMap;
                    this.pnlMapMain.BringToFront();
                    this.webMapForm.Hide();
                    // Activating the owner returns focus to the main form once the dialog is
                    // hidden.
                    if (this.webMapForm.Owner != null && !this.webMapForm.Owner.IsDisposed)
                    {
                        this.webMapForm.Owner.Activate();
                    }
                }
                else
                {
                    this.pnlMap.Visible = false;
                    this.pnlMapMain.Parent = this.webMapForm;
                    this.pnlMapMain.BringToFront();
                    // Show(this) makes the main form the dialog's Owner, which the closing handler
                    // and the docking branch above then activate.
                    this.webMapForm.Show(this);
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), global::SportsDriveRecorder.Properties.Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(ex.Message, global::SportsDriveRecorder.Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// The map button panel is visible exactly when the map control is not, so there is a way
        /// to reopen a hidden map. The handler reads webMapControl.Visible even when the dialog
        /// raised the event.
        /// </summary>
        private void webMapControl_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                this.pnlMapButton.Visible = !this.webMapControl.Visible;
                this.isMapVisible = this.webMapControl.Visible;
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), global::SportsDriveRecorder.Properties.Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(ex.Message, global::SportsDriveRecorder.Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Shows or hides the speed panel to match the toggle and records the choice in
        /// Settings.Default.dispSpeed.
        /// </summary>
        private void btnSpeed_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.pnlSpeed.Visible = this.btnSpeed.Checked;
                Settings.Default.dispSpeed = this.btnSpeed.Checked;
                this.pnlSpeed.Refresh();
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), global::SportsDriveRecorder.Properties.Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(ex.Message, global::SportsDriveRecorder.Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Same as the speed toggle, for the circle chart panel and the dispCircleChart setting.
        /// </summary>
        private void btnCircleChart_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.pnlCircleChart.Visible = this.btnCircleChart.Checked;
                Settings.Default.dispCircleChart = this.btnCircleChart.Checked;
                this.pnlCircleChart.Refresh();
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), global::SportsDriveRecorder.Properties.Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(ex.Message, global::SportsDriveRecorder.Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }


        /// <summary>
        /// Copies the stopwatch dialog's status and its start, lap, stop and last-lap summed frame
        /// time spans into the play panel, so the panel shows the same laps after every change to
        /// the lap list.
        /// </summary>
        private void stopWatchDialog_ChangeLapList(object sender, EventArgs e)
        {
            try
            {
                StopWatchStatus status = this.stopWatchDialog.Status;
                int startSumFrameTimeSpan = this.stopWatchDialog.StartSumFrameTimeSpan;
                List<int> lapSumFrameTimeSpanList = this.stopWatchDialog.LapSumFrameTimeSpanList;
                int stopSumFrameTimeSpan = this.stopWatchDialog.StopSumFrameTimeSpan;
                int lastLapSumFrameTimeSpan = this.stopWatchDialog.LastLapSumFrameTimeSpan;
                this.playMoviePanel.SetStopWatchData(status, startSumFrameTimeSpan, lapSumFrameTimeSpanList, stopSumFrameTimeSpan, lastLapSumFrameTimeSpan);
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), global::SportsDriveRecorder.Properties.Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(ex.Message, global::SportsDriveRecorder.Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Redraws the map route when a chapter finishes building its picture data. In Movie mode
        /// the whole trip of that chapter is drawn. In Adventure mode the route covers the player's
        /// adventure record. Otherwise it covers the event or surveillance record chosen by
        /// ProtectInfo.Detect. Each branch removes the old polyline first, so routes do not pile
        /// up. The start chapter index returned by the lookups is not passed on; only the chapter
        /// list and frame range reach DrawPolylineEvent.
        /// </summary>
        private void Chapter_CreatedPictureData(ChapterData sender, EventArgs e)
        {
            if (this.playMoviePanel.PlayType == CommonConst.PlayType.Movie)
            {
                this.webMapControl.RemovePolyLine();
                this.DrawPolyline(sender.Parent);
                return;
            }
            List<ChapterData> list;
            int startChpIndex;
            int startFrameIndex;
            int endFrameIndex;
            if (this.playMoviePanel.PlayType == CommonConst.PlayType.Adventure)
            {
                this.webMapControl.RemovePolyLine();
                this.cardData.GetAdventureChapter(this.playMoviePanel.AdvProtectInfo, out list, out startChpIndex, out startFrameIndex, out endFrameIndex);
                this.DrawPolylineEvent(list, startFrameIndex, endFrameIndex);
                return;
            }
            this.webMapControl.RemovePolyLine();
            List<ChapterData> list2;
            int startChpIndex2;
            int startFrameIndex2;
            int endFrameIndex2;
            // A SURV detect status marks a surveillance record, whose chapters come from
            // GetSurveillanceChapter rather than GetEventChapter.
            if (this.playMoviePanel.ProtectInfo.Detect != MoveProtectInfo.DetectStatus.SURV)
            {
                this.cardData.GetEventChapter(this.playMoviePanel.ProtectInfo, out list2, out startChpIndex2, out startFrameIndex2, out endFrameIndex2);
            }
            else
            {
                this.cardData.GetSurveillanceChapter(this.playMoviePanel.ProtectInfo, out list2, out startChpIndex2, out startFrameIndex2, out endFrameIndex2);
            }
            this.DrawPolylineEvent(list2, startFrameIndex2, endFrameIndex2);
        }

        /// <summary>
        /// Puts a newly created trip thumbnail into tblRec at the trip's TripList position, which
        /// relies on tblRec rows being in TripList order. Failures are logged at debug level only.
        /// </summary>
        private void Chapter_CreatedRecThumbnail(ChapterData sender, EventArgs e)
        {
            try
            {
                string pathThumbnail = sender.GetPathThumbnail(false);
                int index = sender.Parent.Parent.TripList.IndexOf(sender.Parent);
                this.tblRec.Rows[index][this.colRecThumb] = FileUtil.CreateImage(pathThumbnail);
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Debug(ex);
            }
        }

        /// <summary>
        /// Updates tblChapter only when the chapter's trip is the one selected in dgvRec, using the
        /// chapter's position in its trip's list as the row index. For other trips the image is not
        /// stored here and is loaded lazily on selection instead.
        /// </summary>
        private void Chapter_CreatedChapterThumbnail(ChapterData sender, EventArgs e)
        {
            try
            {
                int index = sender.Parent.ChapterDataList.IndexOf(sender);
                int index2 = sender.Parent.Parent.TripList.IndexOf(sender.Parent);
                if (this.dgvRec.CurrentRow.Index == index2)
                {
                    string pathThumbnail = sender.GetPathThumbnail(false);
                    this.tblChapter.Rows[index][this.colChapterThumb] = FileUtil.CreateImage(pathThumbnail);
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Debug(ex);
            }
        }

        /// <summary>
        /// Finds the event row whose MoveProtectInfo column holds this same object and sets that
        /// row's thumbnail. The comparison is on object references. The loop stops at the first
        /// match, and no match leaves the table unchanged.
        /// </summary>
        private void cardData_CreatedProtectThumbnail(MoveProtectInfo sender, EventArgs e)
        {
            try
            {
                string pathProtectThumbnail = this.cardData.GetPathProtectThumbnail(false, sender);
                foreach (object obj in this.tblEvent.Rows)
                {
                    var dataRow = (DataRow)obj;
                    if (dataRow[this.colEventMoveProtectInfo] == sender)
                    {
                        dataRow[this.colEventThumb] = FileUtil.CreateImage(pathProtectThumbnail);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Debug(ex);
            }
        }

        /// <summary>
        /// Same lookup as for event thumbnails, against tblSurveillance and its MoveProtectInfo
        /// column.
        /// </summary>
        private void cardData_CreatedSurveillanceThumbnail(MoveProtectInfo sender, EventArgs e)
        {
            try
            {
                string pathSurveillanceThumbnail = this.cardData.GetPathSurveillanceThumbnail(false, sender);
                foreach (object obj in this.tblSurveillance.Rows)
                {
                    var dataRow = (DataRow)obj;
                    if (dataRow[this.colSurveillanceMoveProtectInfo] == sender)
                    {
                        dataRow[this.colSurveillanceThumb] = FileUtil.CreateImage(pathSurveillanceThumbnail);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Debug(ex);
            }
        }

        /// <summary>
        /// Same lookup for adventure records, matching the AdvMoveProtectInfo object by reference
        /// in tblAdventure.
        /// </summary>
        private void cardData_CreatedAdventureThumbnail(AdvMoveProtectInfo sender, EventArgs e)
        {
            try
            {
                string pathAdventureThumbnail = this.cardData.GetPathAdventureThumbnail(false, sender);
                foreach (object obj in this.tblAdventure.Rows)
                {
                    var dataRow = (DataRow)obj;
                    if (dataRow[this.colAdventureMoveProtectInfo] == sender)
                    {
                        dataRow[this.colAdventureThumb] = FileUtil.CreateImage(pathAdventureThumbnail);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Debug(ex);
            }
        }

        /// <summary>
        /// Clears selection in the grids that don't belong to the current play type, so highlighted
        /// rows match what is playing. It then sets the card data's active type from the chosen
        /// tab: Event, Surveillance, or MovieRec with the selected trip, or null if no trip row is
        /// current. It runs with isLoading set by tabControl_Selecting, so the selection events
        /// fired by ClearSelection return early, and the finally block puts back the value saved
        /// there.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // In Movie mode both recording grids keep their selection; in Adventure mode all
                // four grids are cleared.
                if (this.playMoviePanel.PlayType == CommonConst.PlayType.Movie)
                {
                    this.dgvEvent.ClearSelection();
                    this.dgvSurveillance.ClearSelection();
                }
                else if (this.playMoviePanel.PlayType == CommonConst.PlayType.Event)
                {
                    this.dgvRec.ClearSelection();
                    this.dgvChapter.ClearSelection();
                    this.dgvSurveillance.ClearSelection();
                }
                else if (this.playMoviePanel.PlayType == CommonConst.PlayType.Surveillance)
                {
                    this.dgvRec.ClearSelection();
                    this.dgvChapter.ClearSelection();
                    this.dgvEvent.ClearSelection();
                }
                else if (this.playMoviePanel.PlayType == CommonConst.PlayType.Adventure)
                {
                    this.dgvRec.ClearSelection();
                    this.dgvChapter.ClearSelection();
                    this.dgvEvent.ClearSelection();
                    this.dgvSurveillance.ClearSelection();
                }

                if (this.cardData != null)
                {
                    if (this.tabControl.SelectedTab == this.tabEvent)
                    {
                        this.cardData.SetActiveType(CardData.ActiveType.EventRec, null);
                    }
                    else if (this.tabControl.SelectedTab == this.tabSurveillance)
                    {
                        this.cardData.SetActiveType(CardData.ActiveType.ParkRec, null);
                    }
                    else
                    {
                        TripData tripData = null;
                        if (this.dgvRec.CurrentRow != null)
                        {
                            // dgvRec's current row index is used directly as the TripList index.
                            tripData = this.cardData.TripList[this.dgvRec.CurrentRow.Index];
                        }
                        this.cardData.SetActiveType(CardData.ActiveType.MovieRec, tripData);
                    }
                }
                
                // When the cut button is not checked, IsRec is set to false on the chapter and
                // recording tabs. On other tabs it is left as it is.
                if (this.tabControl.SelectedTab == this.tabChapter && !btnCut.Checked)
                {
                   if(playMovieCtrl != null) playMovieCtrl.IsRec = false;
                }
                else if (this.tabControl.SelectedTab == this.tabRec && !btnCut.Checked)
                {
                    if(playMovieCtrl != null) playMovieCtrl.IsRec = false;
                }

                // Only the grid on the shown tab has its scroll bar updated.
                if (this.tabControl.SelectedTab == this.tabRec)
                {
                    this.dgvRec.updateScrollBar();
                }
                else if (this.tabControl.SelectedTab == this.tabChapter)
                {
                    this.dgvChapter.updateScrollBar();
                }
                else if (this.tabControl.SelectedTab == this.tabEvent)
                {
                    this.dgvEvent.updateScrollBar();
                }
                else if (this.tabControl.SelectedTab == this.tabSurveillance)
                {
                    this.dgvSurveillance.updateScrollBar();
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), global::SportsDriveRecorder.Properties.Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(ex.Message, global::SportsDriveRecorder.Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                this.isLoading = this.tabTmpIsLoading;
            }
        }

        /// <summary>
        /// Runs before the tab changes. It saves isLoading and sets it, so selection events fired
        /// during the switch are ignored; tabControl_SelectedIndexChanged restores the saved value
        /// in its finally block.
        /// </summary>
        private void tabControl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            this.tabTmpIsLoading = this.isLoading;
            this.isLoading = true;
        }

        /// <summary>
        /// Custom-draws the date column of the event list. It paints the background first, then a
        /// label for the detect status (the G text, the SW text, or a default text) near the cell's
        /// bottom-left in the selected or normal fore colour. Next comes an optional icon at the
        /// top-left, and last the remaining default parts on top. Setting Handled stops the grid
        /// from painting that cell again.
        /// </summary>
        private void dgvEvent_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.Graphics != null)
            {
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            }
            // Only a data cell in the date-string column takes this path, and only when its
            // background is requested. Headers have index -1 and are excluded; all other cells
            // paint normally.
            if ((e.PaintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background && e.ColumnIndex >= 0 && e.RowIndex >= 0 && (this.dgvEvent.Columns[e.ColumnIndex].DataPropertyName == this.colEventDateString.ColumnName))
            {
                e.PaintBackground(e.ClipBounds, true);
                var dataRowView = (DataRowView)this.dgvEvent.Rows[e.RowIndex].DataBoundItem;
                MoveProtectInfo protectInfo = (MoveProtectInfo)dataRowView.Row[this.colEventMoveProtectInfo];
                string move_event_list_type;
                switch (protectInfo.Detect)
                {
                    case MoveProtectInfo.DetectStatus.G:
                        move_event_list_type = global::SportsDriveRecorder.Properties.Resources.EVENT_LIST_TYPE_G;
                        break;

                    case MoveProtectInfo.DetectStatus.SW:
                        move_event_list_type = global::SportsDriveRecorder.Properties.Resources.EVENT_LIST_TYPE_SW;
                        break;

                    default:
                        move_event_list_type = global::SportsDriveRecorder.Properties.Resources.EVENT_LIST_TYPE_NON;
                        break;
                }
                // The label sits 5 pixels in from the left, with its bottom 5 pixels above the
                // cell bottom. For example, a cell spanning Y=100 to 140 with a 14-pixel-high
                // label gives y = 140 - 5 - 14 = 121.
                PointF location = new PointF((float)(e.CellBounds.X + 5), (float)(e.CellBounds.Bottom - 5 - (int)e.Graphics.MeasureString(move_event_list_type, this.fontEventDetectType).Height));
                // Choosing the selection fore colour only when the cell is selected and its
                // selection background is painted keeps the label readable on either background.
                if ((e.PaintParts & DataGridViewPaintParts.SelectionBackground) == DataGridViewPaintParts.SelectionBackground && (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                {
                    using (Brush brush = new SolidBrush(this.dgvEvent.DefaultCellStyle.SelectionForeColor))
                    {
                        e.Graphics.DrawString(move_event_list_type, this.fontEventDetectType, brush, location);
                    }
                }
                else
                {
                    using (Brush brush2 = new SolidBrush(this.dgvEvent.DefaultCellStyle.ForeColor))
                    {
                        e.Graphics.DrawString(move_event_list_type, this.fontEventDetectType, brush2, location);
                    }
                }
                if(cardData != null)
                {
                    // The icon is drawn only for the RenreLor model, only when no single file is
                    // selected and the MOVEINFO file exists under the card's source path, and only
                    // for events whose file name appears in JinTaiMoveProtectList.
                    string iniPath = FileUtil.CombinePath(cardData.OpenSourcePath, FileUtil.CombinePath("MOVEINFO", CommonConst.FILE_NAME_VREC));
                    if (DataLibrary.CommonConst.DALVADEXModel.RenreLor == VersionInfo.dalvadexModel && IsFileSelected == false && File.Exists(iniPath))
                    {
                        for (int i = 0; i < cardData.JinTaiMoveProtectList.Count; i++)
                        {
                            if (cardData.JinTaiMoveProtectList[i].FileName == protectInfo.FileName)
                            {
                                e.Graphics.DrawImage(SportsDriveRecorder.Properties.Resources.icon_Backward_detection, e.CellBounds.X, e.CellBounds.Y);
                            }
                        }
                    }
                }
                // Background is taken out of the parts painted now, so the default text and
                // borders are drawn over the custom label and icon without erasing them.
                DataGridViewPaintParts paintParts = e.PaintParts & ~DataGridViewPaintParts.Background;
                e.Paint(e.ClipBounds, paintParts);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handled stays false, so surveillance cells are painted entirely by the grid's default
        /// painting.
        /// </summary>
        private void dgvSurveillance_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
           
        }

        /// <summary>
        /// Handled stays false, so adventure cells are painted entirely by the grid's default
        /// painting.
        /// </summary>
        private void dgvAdventure_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            
        }
    }
}
