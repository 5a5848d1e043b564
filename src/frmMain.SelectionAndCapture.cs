/*
 * Switches the playback view when a row is chosen in the trip, event or parking-surveillance
 * grids, and produces captioned still images and subtitle scripts from the loaded footage. Each
 * Change…SelectRow method guards itself with isSelectRowChanging and pauses playback. It then asks
 * LapResetAndMessage whether to go on, and tears down the previous contents: picture-data
 * handlers, movie panel and map overlays. After validating the MP4 files, it loads the new
 * chapters into the movie panel, map and charts, and re-subscribes the handler. For the DALVADEX22
 * model outside file-selection mode, the chapter list of whichever camera shows Front is used both
 * for seeking and for capturing. GetSubtitlesText builds the caption text used by both the JPEG
 * capture and the ASS subtitle export.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;


namespace SportsDriveRecorder
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// 走行データの変更
        /// </summary>
        /// <param name="recIndex">特定のトリップ</param>
        /// <param name="chpIndex">特定のチャプター</param>
        /// <returns></returns>
        private bool ChangeRecSelectRow(int recIndex, int chpIndex)
        {
            // Re-entrancy guard: if the target row is already selected while another change is
            // still in progress, the call returns true without reloading anything.
            if (dgvRec.Rows[recIndex].Selected && isSelectRowChanging)
                return true;

            // The flag is set before any work and cleared in the finally block, so every return
            // path, including an exception, releases the guard.
            this.isSelectRowChanging = true;
            try
            {
                // Playback is paused and the camera flags are reset first, so the panel is idle
                // even when the change is cancelled just below.
                playMoviePanel.Pause();
                playMoviePanel.playMovie_CamFlagsReset();
                // When LapResetAndMessage returns false the change is abandoned and the grid moves
                // back to its previous row with isLoading forced to true. Afterwards isLoading is
                // restored to its saved value rather than cleared, so a change made during loading
                // stays in the loading state.
                if (!this.LapResetAndMessage())
                {   // ベストラップのリセットとメッセージ(キャンセルならば処理中止)
                    bool lastLoading = this.isLoading;
                    this.isLoading = true;
                    this.dgvRec.SelectBeforeRow();
                    this.isLoading = lastLoading;
                    return false;
                }

                // When the row is not yet selected, the current cell and selection are set here so
                // the grid agrees with recIndex.
                if (!dgvRec.Rows[recIndex].Selected)
                {
                    this.dgvRec.CurrentCell = this.dgvRec.Rows[recIndex].Cells[0];
                    this.dgvRec.Rows[recIndex].Selected = true;
                    this.dgvRec.Invalidate();
                }
                // Handlers are removed from every chapter of every trip before the new trip's
                // chapters are re-subscribed at the end. Because of that order, a chapter that is
                // selected again ends up with one subscription, not two.
                foreach (var trip in cardData.TripList)
                {
                    foreach (var chapter in trip.ChapterDataList)
                    {
                        chapter.CreatedPictureData -= Chapter_CreatedPictureData;
                    }
                }
                // The cut toggle, panel contents, graphs and map overlays are cleared before
                // validation, so an early return below leaves an empty view rather than the
                // previous trip.
                this.btnCut.Checked = false;
                this.playMoviePanel.ClearContents();
                // Graphs are refreshed here against the cleared panel and again after the new
                // contents are set; the DALVADEX22 variant is used only when no file is selected.
                if (DataLibrary.Setting.Types.VersionInfo.dalvadexModel == DataLibrary.CommonConst.DALVADEXModel.DALVADEX22 && !IsFileSelected)
                {   // Version No.から機種取得
                    this.UpdateGraphs22DALVADEX(false);
                }
                else
                {
                    this.UpdateGraphs(false);
                }
                this.UpdateDateTimeLabel();

                this.webMapControl.RemoveMyCar();
                this.webMapControl.RemovePolyLine();

                // The chapter table is emptied here and refilled later by UpdateChapterList;
                // GC.Collect follows the release of the previous contents.
                tblChapter.Rows.Clear();
                System.GC.Collect();

                Types.TripData recData = cardData.TripList[recIndex];
                // Every chapter file of the trip must exist before anything is loaded. A single
                // missing MP4 clears the panel, shows the not-found warning and returns false.
                foreach (var chpData in recData.ChapterDataList)
                {
                    if (!System.IO.File.Exists(chpData.PathMp4))
                    {
                        this.playMoviePanel.ClearContents(false);
                        MessageBox.Show(Properties.Resources.MessageBoxNotFileRead,
                            Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
                // Only the requested chapter (chpIndex) is version-checked here, whereas the event
                // and surveillance paths pass the whole chapter list to CheckFileVersion.
                if (!CheckFileVersion(recData.ChapterDataList[chpIndex]))
                {   // ファイルのバージョンチェック
                    this.playMoviePanel.ClearContents(false);
                    MessageBox.Show(Properties.Resources.MessageBoxCheckMukesaki,
                        Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // From here the trip is the active MovieRec data, and tripMain and chpIndexMain
                // are handed to the panel through the TripMain and ChpIndexMain properties.
                cardData.SetActiveType(Types.CardData.ActiveType.MovieRec, recData);

                this.tripMain = recData;
                this.chpIndexMain = chpIndex;
                this.playMoviePanel.TripMain = this.TripMain;
                this.playMoviePanel.ChpIndexMain = this.ChpIndexMain;
                // sumFrameMs is the value GetSumFrameTimeSpan returns for chapter chpIndex, frame
                // 0. The panel receives the trip's whole chapter list together with this start
                // offset.
                int sumFrameMs = Util.PictureDataUtil.GetSumFrameTimeSpan(recData.ChapterDataList, chpIndex, 0);
                this.playMoviePanel.SetContents(cardData, recData.ChapterDataList, sumFrameMs);

                // This second existence pass runs after SetContents. A file missing at this point
                // returns false with no message, and the chapter list, route, navigation flags and
                // charts are left without an update.
                foreach (var chapterData in recData.ChapterDataList)
                {
                    if (!System.IO.File.Exists(chapterData.PathMp4))
                    {   // MP4ファイルが存在しない
                        return false;
                    }
                }
                UpdateChapterList(recData, chpIndex);

                // 経路描画
                this.DrawPolyline(recData);

                // The navigation flags follow the row position. With five rows, recIndex 0 gives
                // IsPrevTrip false and IsNextTrip true, while recIndex 4 gives true and false; a
                // single row turns both off.
                if (recIndex > 0)
                {
                    this.playMoviePanel.IsPrevTrip = true;
                }
                else
                {
                    this.playMoviePanel.IsPrevTrip = false;
                }
                if (recIndex < this.dgvRec.Rows.Count - 1)
                {
                    this.playMoviePanel.IsNextTrip = true;
                }
                else
                {
                    this.playMoviePanel.IsNextTrip = false;
                }

                // The stopwatch and both charts receive the trip's chapter list, so the second
                // graph refresh below runs with the new contents in place.
                this.stopWatchDialog.SetContents(recData.ChapterDataList);
                this.lineChart.SetContents(recData.ChapterDataList);
                this.circleChart.SetContents(recData.ChapterDataList);

                if (DataLibrary.Setting.Types.VersionInfo.dalvadexModel == DataLibrary.CommonConst.DALVADEXModel.DALVADEX22 && !IsFileSelected)
                {   // Version No.から機種取得
                    this.UpdateGraphs22DALVADEX(false);
                }
                else
                {
                    this.UpdateGraphs(false);
                }
                this.UpdateDateTimeLabel();

                // Only the new trip's chapters are re-subscribed, pairing with the removal loop
                // above; notifyTabInfo then seeks playback to the start of chpIndex.
                foreach (var chapter in recData.ChapterDataList)
                {
                    chapter.CreatedPictureData += Chapter_CreatedPictureData;
                }

                // 外部に通知
                notifyTabInfo("C", chpIndex);
            }
            finally
            {
                this.isSelectRowChanging = false;
            }
            return true;
        }

        /// <summary>
        /// イベントデータの変更
        /// </summary>
        /// <param name="index">行のインデックス番号</param>
        /// <returns></returns>
        private bool ChangeEventSelectRow(int index)
        {
            // Same guard as the trip path, except that a nested call on an already-selected row
            // returns false here instead of true.
            if (dgvEvent.Rows[index].Selected && isSelectRowChanging)
                return false;

            this.isSelectRowChanging = true;
            try
            {
                playMoviePanel.Pause();
                playMoviePanel.playMovie_CamFlagsReset();

                // On cancellation dgvEvent is moved back to its previous row, with isLoading saved
                // and restored in the same way as in the trip path.
                if (!this.LapResetAndMessage())
                {   // ベストラップのリセットとメッセージ(キャンセルならば処理中止)
                    bool lastLoading = this.isLoading;
                    this.isLoading = true;
                    this.dgvEvent.SelectBeforeRow();
                    this.isLoading = lastLoading;
                    return false;
                }

                if (!dgvEvent.Rows[index].Selected)
                {
                    this.dgvEvent.CurrentCell = this.dgvEvent.Rows[index].Cells[0];
                    this.dgvEvent.Rows[index].Selected = true;
                    this.dgvEvent.Invalidate();
                }

                // Unlike the trip path, this path leaves the cut toggle and chapter table
                // untouched and does not call notifyTabInfo at the end.
                foreach (var trip in cardData.TripList)
                {
                    foreach (var chapter in trip.ChapterDataList)
                    {
                        chapter.CreatedPictureData -= Chapter_CreatedPictureData;
                    }
                }
                this.playMoviePanel.ClearContents();
                if (DataLibrary.Setting.Types.VersionInfo.dalvadexModel == DataLibrary.CommonConst.DALVADEXModel.DALVADEX22 && !IsFileSelected)
                {   // Version No.から機種取得
                    this.UpdateGraphs22DALVADEX(false);
                }
                else
                {
                    this.UpdateGraphs(false);
                }
                this.UpdateDateTimeLabel();

                this.webMapControl.RemoveMyCar();
                this.webMapControl.RemovePolyLine();

                System.GC.Collect();

                // The event's MoveProtectInfo is read from the colEventMoveProtectInfo column of
                // the bound DataRowView. GetEventChapter resolves it to the chapters it spans,
                // plus the first and last frame indices used later for the route.
                Types.MoveProtectInfo moveProtectInfo = (Types.MoveProtectInfo)((DataRowView)dgvEvent.Rows[index].DataBoundItem).Row[this.colEventMoveProtectInfo];
                List<Types.ChapterData> chpList;
                int firstChpIndex, firstFrameIndex, lastFrameIndex;
                cardData.GetEventChapter(moveProtectInfo, out chpList, out firstChpIndex, out firstFrameIndex, out lastFrameIndex);
                // A missing MP4 is reported by calling the panel's not-found handler directly
                // instead of showing a message box, and the method returns false.
                foreach (var chpData in chpList)
                {
                    if (!System.IO.File.Exists(chpData.PathMp4))
                    {   // MP4ファイルが存在しない
                        playMoviePanel_PlayMoveNotFound(this, EventArgs.Empty);
                        return false;
                    }
                }
                // An empty chapter list is treated the same as a failed version check: the panel
                // is cleared and the warning is shown.
                if (chpList == null || chpList.Count == 0 || !CheckFileVersion(chpList))
                {   // ファイルのバージョンチェック
                    this.playMoviePanel.ClearContents(false);
                    MessageBox.Show(Properties.Resources.MessageBoxCheckMukesaki,
                        Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // EventRec is made active without a trip, and the panel receives the
                // MoveProtectInfo together with a start offset of 0.
                cardData.SetActiveType(Types.CardData.ActiveType.EventRec, null);

                int sumFrameMs = 0;
                this.playMoviePanel.SetContents(cardData, moveProtectInfo, sumFrameMs);
                foreach (var chapterData in chpList)
                {
                    if (!System.IO.File.Exists(chapterData.PathMp4))
                    {   // MP4ファイルが存在しない
                        return false;
                    }
                }
                // The map route is limited to the frames firstFrameIndex through lastFrameIndex
                // across the event's chapters.
                this.DrawPolylineEvent(chpList, firstFrameIndex, lastFrameIndex);

                // The previous/next flags follow the row position in the event grid, using the
                // same rule as for trips.
                if (index > 0)
                {
                    this.playMoviePanel.IsPrevTrip = true;
                }
                else
                {
                    this.playMoviePanel.IsPrevTrip = false;
                }
                if (index < this.dgvEvent.Rows.Count - 1)
                {
                    this.playMoviePanel.IsNextTrip = true;
                }
                else
                {
                    this.playMoviePanel.IsNextTrip = false;
                }

                // The stopwatch and charts receive cardData and the MoveProtectInfo rather than a
                // chapter list.
                this.stopWatchDialog.SetContents(cardData, moveProtectInfo);
                this.lineChart.SetContents(cardData, moveProtectInfo);
                this.circleChart.SetContents(cardData, moveProtectInfo);

                if (DataLibrary.Setting.Types.VersionInfo.dalvadexModel == DataLibrary.CommonConst.DALVADEXModel.DALVADEX22 && !IsFileSelected)
                {   // Version No.から機種取得
                    this.UpdateGraphs22DALVADEX(false);
                }
                else
                {
                    this.UpdateGraphs(false);
                }
                this.UpdateDateTimeLabel();

                // Only the event's chapters are re-subscribed, pairing with the removal loop
                // above.
                foreach (var chapter in chpList)
                {
                    chapter.CreatedPictureData += Chapter_CreatedPictureData;
                }
            }
            finally
            {
                this.isSelectRowChanging = false;
            }
            return true;
        }

        /// <summary>
        /// 駐車監視データの変更
        /// </summary>
        /// <param name="index">行のインデックス番号</param>
        /// <returns></returns>
        private bool ChangeSurveillanceSelectRow(int index)
        {
            // The parking-surveillance path mirrors the event path, and its guard likewise returns
            // false.
            if (dgvSurveillance.Rows[index].Selected && isSelectRowChanging)
                return false;

            this.isSelectRowChanging = true;
            try
            {
                playMoviePanel.Pause();
                playMoviePanel.playMovie_CamFlagsReset();


                if (!this.LapResetAndMessage())
                {   // ベストラップのリセットとメッセージ(キャンセルならば処理中止)
                    bool lastLoading = this.isLoading;
                    this.isLoading = true;
                    this.dgvSurveillance.SelectBeforeRow();
                    this.isLoading = lastLoading;
                    return false;
                }
                if (!dgvSurveillance.Rows[index].Selected)
                {
                    this.dgvSurveillance.CurrentCell = this.dgvSurveillance.Rows[index].Cells[0];
                    this.dgvSurveillance.Rows[index].Selected = true;
                    this.dgvSurveillance.Invalidate();
                }

                foreach (var trip in cardData.TripList)
                {
                    foreach (var chapter in trip.ChapterDataList)
                    {
                        chapter.CreatedPictureData -= Chapter_CreatedPictureData;
                    }
                }
                this.playMoviePanel.ClearContents();
                if (DataLibrary.Setting.Types.VersionInfo.dalvadexModel == DataLibrary.CommonConst.DALVADEXModel.DALVADEX22 && !IsFileSelected)
                {   // Version No.から機種取得
                    this.UpdateGraphs22DALVADEX(false);
                }
                else
                {
                    this.UpdateGraphs(false);
                }
                this.UpdateDateTimeLabel();

                this.webMapControl.RemoveMyCar();
                this.webMapControl.RemovePolyLine();

                System.GC.Collect();

                // GetSurveillanceChapter resolves the record taken from the
                // colSurveillanceMoveProtectInfo column into its chapters and frame range.
                Types.MoveProtectInfo moveProtectInfo = (Types.MoveProtectInfo)((DataRowView)dgvSurveillance.Rows[index].DataBoundItem).Row[this.colSurveillanceMoveProtectInfo];
                List<Types.ChapterData> chpList;
                int firstChpIndex, firstFrameIndex, lastFrameIndex;
                cardData.GetSurveillanceChapter(moveProtectInfo, out chpList, out firstChpIndex, out firstFrameIndex, out lastFrameIndex);
                foreach (var chpData in chpList)
                {
                    if (!System.IO.File.Exists(chpData.PathMp4))
                    {   // MP4ファイルが存在しない
                        playMoviePanel_PlayMoveNotFound(this, EventArgs.Empty);
                        return false;
                    }
                }
                if (chpList == null || chpList.Count == 0 || !CheckFileVersion(chpList))
                {   // ファイルのバージョンチェック
                    this.playMoviePanel.ClearContents(false);
                    MessageBox.Show(Properties.Resources.MessageBoxCheckMukesaki,
                        Properties.Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                cardData.SetActiveType(Types.CardData.ActiveType.ParkRec, null);

                // Unlike the event path, the start offset here is not zero: it is
                // GetSumFrameTimeSpan for chapter 0 at firstFrameIndex, and it is passed to
                // SetContents.
                int sumFrameMs = Util.PictureDataUtil.GetSumFrameTimeSpan(chpList, 0, firstFrameIndex);
                this.playMoviePanel.SetContents(cardData, moveProtectInfo, sumFrameMs);
                foreach (var chapterData in chpList)
                {
                    if (!System.IO.File.Exists(chapterData.PathMp4))
                    {   // MP4ファイルが存在しない
                        return false;
                    }
                }
                this.DrawPolylineEvent(chpList, firstFrameIndex, lastFrameIndex);

                if (index > 0)
                {
                    this.playMoviePanel.IsPrevTrip = true;
                }
                else
                {
                    this.playMoviePanel.IsPrevTrip = false;
                }
                if (index < this.dgvSurveillance.Rows.Count - 1)
                {
                    this.playMoviePanel.IsNextTrip = true;
                }
                else
                {
                    this.playMoviePanel.IsNextTrip = false;
                }

                this.stopWatchDialog.SetContents(cardData, moveProtectInfo);
                this.lineChart.SetContents(cardData, moveProtectInfo);
                this.circleChart.SetContents(cardData, moveProtectInfo);

                if (DataLibrary.Setting.Types.VersionInfo.dalvadexModel == DataLibrary.CommonConst.DALVADEXModel.DALVADEX22 && !IsFileSelected)
                {   // Version No.から機種取得
                    this.UpdateGraphs22DALVADEX(false);
                }
                else
                {
                    this.UpdateGraphs(false);
                }
                this.UpdateDateTimeLabel();

                foreach (var chapter in chpList)
                {
                    chapter.CreatedPictureData += Chapter_CreatedPictureData;
                }
            }
            finally
            {
                this.isSelectRowChanging = false;
            }
            return true;
        }


        /// <summary>
        /// タブ情報
        /// </summary>
        /// <param name="tabId">タブのID</param>
        /// <param name="index">行のインデックス番号</param>
        private void notifyTabInfo(string tabId, int index)
        {
            // Only tab ID "C" is handled; any other ID leaves playback unchanged.
            switch (tabId)
            {
                case "C":
                    // For DALVADEX22 outside file mode, the seek offset is taken from the list of
                    // whichever camera shows Front: main, left or right. When LocateCamera returns
                    // more than 2, tmpfrontLeft picks between the left and right lists. Left and
                    // right offsets are reduced by their HoseiDeltaT value, so 60000 ms on the
                    // left list with HoseiDeltaTLeft 500 gives 59500. If no branch matches, Value
                    // is set to 0.
                    if (DataLibrary.Setting.Types.VersionInfo.dalvadexModel == DataLibrary.CommonConst.DALVADEXModel.DALVADEX22 && !IsFileSelected)
                    {
                        int sumFrameMs = 0;

                        if (playMoviePanel.WhoIsMainCamera == DataLibrary.CommonConst.CameraScreen.Front)
                        {
                            sumFrameMs = Util.PictureDataUtil.GetSumFrameTimeSpan(playMoviePanel.ChapterDataList, index, 0);
                        }
                        else if (playMoviePanel.WhoIsLeftCamera == DataLibrary.CommonConst.CameraScreen.Front)
                        {
                            sumFrameMs = Util.PictureDataUtil.GetSumFrameTimeSpan(playMoviePanel.ChapterDataListLeft, index, 0);
                            sumFrameMs -= playMoviePanel.HoseiDeltaTLeft;
                        }
                        else if (playMoviePanel.WhoIsRightCamera == DataLibrary.CommonConst.CameraScreen.Front)
                        {
                            sumFrameMs = Util.PictureDataUtil.GetSumFrameTimeSpan(playMoviePanel.ChapterDataListRight, index, 0);
                            sumFrameMs -= playMoviePanel.HoseiDeltaTRight;
                        }
                        else if (playMoviePanel.LocateCamera(DataLibrary.CommonConst.CameraScreen.Front) > 2)
                        {
                            if (playMoviePanel.tmpfrontLeft)
                            {
                                sumFrameMs = Util.PictureDataUtil.GetSumFrameTimeSpan(playMoviePanel.ChapterDataListLeft, index, 0);
                                sumFrameMs -= playMoviePanel.HoseiDeltaTLeft;
                            }
                            else
                            {
                                sumFrameMs = Util.PictureDataUtil.GetSumFrameTimeSpan(playMoviePanel.ChapterDataListRight, index, 0);
                                sumFrameMs -= playMoviePanel.HoseiDeltaTRight;
                            }
                        }
                        playMoviePanel.Value = sumFrameMs;
                        // isChangeChapter is raised only on this branch, after Value has been set.
                        this.isChangeChapter = true;
                    }
                    else
                    {
                        // Other models and file mode always seek within the main chapter list.
                        int sumFrameMs = Util.PictureDataUtil.GetSumFrameTimeSpan(playMoviePanel.ChapterDataList, index, 0);
                        playMoviePanel.Value = sumFrameMs;
                    }
                    break;
            }
        }

        /// <summary>
        /// Saves the panel's current original-size frame as a JPEG at fileName, with the chosen
        /// caption fields drawn in white with a black outline near the bottom-left edge.
        /// </summary>
        private void SavePictureCapture(string fileName, bool chkDatetime, bool chkSpeed, bool chkAcceleration, bool chkPoint)
        {
            // The caption font is 18-point bold by default and is replaced by 8-point bold when
            // the image is no wider than LONG_MODE_IMAGE_WIDTH.
            System.Drawing.Font font = new System.Drawing.Font(this.Font.FontFamily, 18, System.Drawing.FontStyle.Bold);
            System.Drawing.Color fontColor = System.Drawing.Color.White;
            System.Drawing.Color edgeColor = System.Drawing.Color.Black;

            // Caption data comes from the frame at the panel's current Value in the main list. The
            // DALVADEX22 branch swaps in the list of the camera showing Front, choosing it in the
            // same order as notifyTabInfo but without any HoseiDeltaT adjustment.
            DataLibrary.Pictures.Types.VideoFrame videoFrame = Util.PictureDataUtil.GetCameraFrame(this.playMoviePanel.ChapterDataList, this.playMoviePanel.Value);

            if (DataLibrary.Setting.Types.VersionInfo.dalvadexModel == DataLibrary.CommonConst.DALVADEXModel.DALVADEX22 && !IsFileSelected)
            {
                if (playMoviePanel.WhoIsMainCamera == DataLibrary.CommonConst.CameraScreen.Front)
                {
                    videoFrame = Util.PictureDataUtil.GetCameraFrame(playMoviePanel.ChapterDataList, playMoviePanel.Value);
                }
                else if (playMoviePanel.WhoIsLeftCamera == DataLibrary.CommonConst.CameraScreen.Front)
                {
                    videoFrame = Util.PictureDataUtil.GetCameraFrame(playMoviePanel.ChapterDataListLeft, playMoviePanel.Value);
                }
                else if (playMoviePanel.WhoIsRightCamera == DataLibrary.CommonConst.CameraScreen.Front)
                {
                    videoFrame = Util.PictureDataUtil.GetCameraFrame(playMoviePanel.ChapterDataListRight, playMoviePanel.Value);
                }
                else if (playMoviePanel.LocateCamera(DataLibrary.CommonConst.CameraScreen.Front) > 2)
                {
                    if (playMoviePanel.tmpfrontLeft)
                    {
                        videoFrame = Util.PictureDataUtil.GetCameraFrame(playMoviePanel.ChapterDataListLeft, playMoviePanel.Value);
                    }
                    else
                    {
                        videoFrame = Util.PictureDataUtil.GetCameraFrame(playMoviePanel.ChapterDataListRight, playMoviePanel.Value);
                    }
                }
            }
            // When every flag is false the subtitles string is empty, so nothing is drawn and the
            // image is saved unchanged as a JPEG.
            string subtitles = GetSubtitlesText(videoFrame, chkDatetime, chkSpeed, chkAcceleration, chkPoint);
            // The panel's image is written to a randomly named BMP in the temporary directory and
            // then disposed. Drawing happens on a new Bitmap loaded from that file, not on the
            // panel's bitmap.
            string tmpFileName = Util.FileUtil.CombinePath(Const.CommonConst.DIR_PATH_TMP, System.IO.Path.GetRandomFileName());
            using (System.Drawing.Bitmap tmpBmp = playMoviePanel.GetCurrentOrgImage())
            {
                tmpBmp.Save(tmpFileName, System.Drawing.Imaging.ImageFormat.Bmp);
            }

            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(tmpFileName))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
                {
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                    if (!string.IsNullOrEmpty(subtitles))
                    {
                        if (bmp.Width <= LONG_MODE_IMAGE_WIDTH)
                        {
                            font = new System.Drawing.Font(this.Font.FontFamily, 8, System.Drawing.FontStyle.Bold);
                        }

                        // 文字列を描画した時のサイズを計測
                        System.Drawing.SizeF rectSize = g.MeasureString(subtitles, font, bmp.Width, System.Drawing.StringFormat.GenericDefault);

                        // The text size was measured with wrapping at the image width, so a long
                        // caption wraps onto several lines and its block is lifted by the measured
                        // height.
                        using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(fontColor))
                        using (System.Drawing.SolidBrush clipVP = new System.Drawing.SolidBrush(edgeColor))
                        {
                            // The text block starts at x 0 with its bottom edge 10 px above the
                            // image bottom; an image 720 px high with a 30 px tall block gives y
                            // 680.
                            var rot = new System.Drawing.PointF(0, (bmp.Height - rectSize.Height) - 10);
                            // Four black copies shifted by one pixel left, right, up and down form
                            // the outline. The white text drawn last at the unshifted position
                            // sits on top of them.
                            g.DrawString(subtitles, font, clipVP, new System.Drawing.RectangleF(rot.X - 1, rot.Y, rectSize.Width, rectSize.Height), System.Drawing.StringFormat.GenericDefault);
                            g.DrawString(subtitles, font, clipVP, new System.Drawing.RectangleF(rot.X + 1, rot.Y, rectSize.Width, rectSize.Height), System.Drawing.StringFormat.GenericDefault);
                            g.DrawString(subtitles, font, clipVP, new System.Drawing.RectangleF(rot.X, rot.Y - 1, rectSize.Width, rectSize.Height), System.Drawing.StringFormat.GenericDefault);
                            g.DrawString(subtitles, font, clipVP, new System.Drawing.RectangleF(rot.X, rot.Y + 1, rectSize.Width, rectSize.Height), System.Drawing.StringFormat.GenericDefault);

                            g.DrawString(subtitles, font, brush, new System.Drawing.RectangleF(rot, rectSize), System.Drawing.StringFormat.GenericDefault);
                        }
                    }
                }
                // The image is saved as JPEG whatever extension fileName has.
                bmp.Save(fileName, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// Builds an ASS subtitle script for one chapter, with one caption line for each interval
        /// between Front-camera frame timestamps. The script is written to a new randomly named
        /// .ass file and its path is returned.
        /// </summary>
        private string CreateAssSubtitle(Types.ChapterData chp, bool chkDatetime, bool chkSpeed, bool chkAcceleration, bool chkPoint)
        {
            string assFilePath = string.Empty;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The font size is 24, or 13 when the original video width is at most
            // LONG_MODE_IMAGE_WIDTH; this parallels the capture's switch between 18 and 8 points.
            int fontSize = 24;
            if (playMoviePanel.OriginalSize.Width <= LONG_MODE_IMAGE_WIDTH)
            {
                fontSize = 13;
            }

            // ass header
            sb.AppendLine("[Script Info]");
            sb.AppendLine("ScriptType: v4.00+");
            sb.AppendLine("Collisions: Normal");
            sb.AppendLine("ScaledBorderAndShadow: Yes");
            // PlayResX and PlayResY are set to the panel's original video size, so the ASS font
            // size and margins are measured in source-video pixels.
            sb.AppendLine("PlayResX: " + playMoviePanel.OriginalSize.Width.ToString());
            sb.AppendLine("PlayResY: " + playMoviePanel.OriginalSize.Height.ToString());
            sb.AppendLine("Timer: 100.0000");
            sb.AppendLine("WrapStyle: 0");
            sb.AppendLine();
            sb.AppendLine("[V4+ Styles]");
            sb.AppendLine("Format: Name, Fontname, Fontsize, PrimaryColour, SecondaryColour, OutlineColour, BackColour, Bold, Italic, Underline, StrikeOut, ScaleX, ScaleY, Spacing, Angle, BorderStyle, Outline, Shadow, Alignment, MarginL, MarginR, MarginV, Encoding");
            // The Style values follow the Format line above field by field. Among them, Bold is
            // -1, BorderStyle is 1 with Outline 2, and Alignment is 1, which in ASS places the
            // text at the bottom left, like the JPEG caption.
            sb.Append("Style: Default,")
                .Append("MS UI Gothic,")
                .Append(fontSize.ToString() + ",")
                .Append("&H00f8ffff,")
                .Append("&H0000ffff,")
                .Append("&H00000000,")
                .Append("&H00000000,")
                .Append("-1,")
                .Append("0,")
                .Append("0,")
                .Append("0,")
                .Append("100,")
                .Append("100,")
                .Append("0,")
                .Append("0.00,")
                .Append("1,")
                .Append("2,")
                .Append("0,")
                .Append("1,")
                .Append("0,")
                .Append("0,")
                .Append("0,")
                .Append("128")
                .AppendLine();
            sb.AppendLine();
            sb.AppendLine("[Events]");
            sb.AppendLine("Format: Layer, Start, End, Style, Actor, MarginL, MarginR, MarginV, Effect, Text");

            // Frames come from the Front camera of the chapter's picture data. Each key's movie
            // time comes from GetMovieTimeStamp, truncated to whole milliseconds.
            var dict = chp.GetPictureData(true).Video.GetCameraFrames((int)DataLibrary.CommonConst.CameraScreen.Front);
            int startMs = -1;
            foreach (var key in dict.Keys)
            {
                var frame = dict[key];
                int movieTimeMs = (int)Util.PictureDataUtil.GetMovieTimeStamp(chp.GetPictureData(true), key);
                // The first frame only opens an interval. Each later frame with a larger timestamp
                // closes it with a line running from the previous timestamp to this one and
                // showing this frame's values. A frame whose timestamp is not larger is skipped,
                // and the start stays where it was. Timestamps 0, 100 and 200 ms give two lines,
                // 0:00:00.00 to 0:00:00.10 and 0:00:00.10 to 0:00:00.20, showing the second and
                // third frames.
                if (startMs == -1)
                {
                    startMs = movieTimeMs;
                }
                else
                {
                    if (startMs < movieTimeMs)
                    {
                        TimeSpan start = new TimeSpan(0, 0, 0, 0, startMs);
                        TimeSpan end = new TimeSpan(0, 0, 0, 0, movieTimeMs);
                        // Times use the ASS h:mm:ss.cc form, with centiseconds from truncated
                        // milliseconds; 83456 ms becomes 0:01:23.45.
                        sb.AppendLine(string.Format("Dialogue: 0,{0},{1},Default,,0000,0000,0000,,{2}",
                            string.Format("{0:0}:{1:00}:{2:00}.{3:00}", (int)start.TotalHours, start.Minutes, start.Seconds, start.Milliseconds / 10),
                            string.Format("{0:0}:{1:00}:{2:00}.{3:00}", (int)end.TotalHours, end.Minutes, end.Seconds, end.Milliseconds / 10),
                            GetSubtitlesText(frame, chkDatetime, chkSpeed, chkAcceleration, chkPoint)));
                        startMs = movieTimeMs;
                    }
                }
            }

            // The output folder is the common application data folder, then DIR_PATH_COMPANY_NAME,
            // then the executing assembly's file name without its extension; the folder is created
            // when it is absent.
            string dirPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Const.CommonConst.DIR_PATH_COMPANY_NAME, Path.GetFileNameWithoutExtension(GetType().Assembly.Location));
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }

            // The random file name has its extension replaced by .ass. The file is then written as
            // UTF-8 with a byte-order mark, overwriting any existing file.
            assFilePath = Util.FileUtil.CombinePath(dirPath, Path.GetRandomFileName());
            assFilePath = Path.ChangeExtension(assFilePath, "ass");
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(assFilePath, false, System.Text.Encoding.UTF8))
            {
                sw.Write(sb.ToString());
            }

            return assFilePath;
        }

        /// <summary>
        /// Concatenates the enabled fields in a fixed order: time, speed, acceleration, then
        /// position. Each field is prefixed by two spaces and its localized label with a full-width
        /// colon, and all flags false returns an empty string.
        /// </summary>
        private string GetSubtitlesText(DataLibrary.Pictures.Types.VideoFrame frame, bool chkDatetime, bool chkSpeed, bool chkAcceleration, bool chkPoint)
        {
            string text = string.Empty;
            if (chkDatetime)
            {
                text += string.Format("  {0}：", Properties.Resources.SubtitlesTime) + frame.Time.ToString(this.dateFormat, this.dateTimeCultureInfo);
            }
            if (chkSpeed)
            {
                // The speed unit follows the speedMeter setting: km/h uses frame.Speed, and any
                // other setting uses frame.SpeedMPH with the MPH suffix.
                if (this.speedMeter == DataLibrary.Db.Types.SpeedMeterType.KmH)
                {
                    text += string.Format("  {0}：", Properties.Resources.SubtitlesSpeed) + frame.Speed.ToString() + "[km/h]";
                }
                else
                {
                    text += string.Format("  {0}：", Properties.Resources.SubtitlesSpeed) + frame.SpeedMPH.ToString() + "[MPH]";
                }
            }
            if (chkAcceleration)
            {
                // The G value is shown with three decimals, so 0.25 becomes 0.250[G].
                text += string.Format("  {0}：", Properties.Resources.SubtitlesAcceleration) + frame.GValue.ToString("0.000") + "[G]";
            }
            if (chkPoint)
            {
                // Latitude and longitude are converted by KmlUtil.ConvS2D with argument 6 and
                // printed with six decimal places.
                double latitude = Util.KmlUtil.ConvS2D(frame.Latitude, 6);
                double longitude = Util.KmlUtil.ConvS2D(frame.Longitude, 6);
                text += string.Format("  {0}：", Properties.Resources.SubtitlesLatitude) + latitude.ToString("0.000000")
                    + string.Format("  {0}：", Properties.Resources.SubtitlesLongitude) + longitude.ToString("0.000000");
            }
            return text;
        }
    }
}
