/*
 * Drives the main form's record-file workflow: opening a source, loading it into CardData, filling
 * the lists, graphs and map, wiring the camera players, and closing it again. OpenFile asks the
 * user for a PC file, card folder or backup folder and checks that the management files are there.
 * It then calls CloseFile and hands the path to ReadFile, which rebuilds the screen from the
 * loaded data. Both OpenFile and ReadFile set the shared isLoading flag while they work and
 * restore the caller's value in finally, so nested calls keep the outer state. The two
 * CellPainting handlers draw a marker icon on date cells only while a Beta-model folder is loaded
 * and its management file exists.
 */
using DataLibrary;
using DataLibrary.Db.Types;
using DataLibrary.Setting.Types;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Dialogs;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WebMapControl;

namespace SportsDriveRecorder
{
    /// <summary>
    /// 全体メイン画面クラス。
    /// </summary>
    public partial class frmMain : Form
    {
        #region #プロパティ
        /// <summary>
        /// フロント向けカメラ動画再生制御を取得又は設定します。
        /// </summary>
        public Controls.PlayMovieControl PlayMovieCtrl { get => playMovieCtrl; set => playMovieCtrl = value; }

        /// <summary>
        /// リア向けカメラ動画再生制御を取得又は設定します。
        /// </summary>
        public Controls.PlayMovieControl PlayMovieCtrlR { get => playMovieCtrlR; set => playMovieCtrlR = value; }

        /// <summary>
        /// 車内向けカメラ動画再生制御を取得又は設定します。
        /// </summary>
        public Controls.PlayMovieControl PlayMovieCtrlIV { get => playMovieCtrlIV; set => playMovieCtrlIV = value; }

        #endregion

        #region #イベント
        /// <summary>
        /// イベント一覧セル塗りつぶし時の処理
        /// </summary>
        /// <param name="sender">イベント発生場所</param>
        /// <param name="e">イベントデータ</param>
        private void dgvChapter_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // カードデータが読み込みされている場合のみ実行
            if (this.cardData != null)
            {
                // The management file is looked for under OpenSourcePath in the MOVEINFO
                // subfolder, which is the folder layout OpenFile accepts as its second choice. The
                // path is rebuilt and File.Exists is called each time a cell is painted, so the
                // marker appears or vanishes as soon as the file is added or removed.
                string vrecPath = FileUtil.CombinePath(cardData.OpenSourcePath, FileUtil.CombinePath("MOVEINFO", Const.CommonConst.FILE_NAME_VREC));
                // 22HACモデルでファイル未選択、かつ管理ファイルが存在する場合
                if (CommonConst.DALVADEXModel.Beta == VersionInfo.dalvadexModel && this.IsFileSelected == false && System.IO.File.Exists(vrecPath))
                {
                    // セルのロゴを滑らかに表示
                    if (e.Graphics != null)
                    {
                        // ClearType grid fitting is set on the cell's Graphics before anything is
                        // drawn, so both the icon pass and the text pass below use it.
                        e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    }
                    // セル背景を描画時
                    if ((e.PaintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
                    {
                        // 対象セルが日付セルの場合、ロゴの描画確認
                        if ((e.ColumnIndex >= 0) && (e.RowIndex >= 0)
                                && (this.dgvChapter.Columns[e.ColumnIndex].DataPropertyName == this.colChapterDateString.ColumnName))
                        {
                            // Only date-column cells are taken over here; every other cell keeps
                            // the grid's default painting. Passing true also paints the selection
                            // colour, so a selected row keeps its highlight under the icon.
                            e.PaintBackground(e.ClipBounds, true);
                            // The row's hidden ChapterData column holds the bound object itself.
                            // The cast needs DataBoundItem to be a DataRowView, which holds while
                            // the grid is bound to tblChapter.
                            ChapterData chapterData = (ChapterData)((DataRowView)this.dgvChapter.Rows[e.RowIndex].DataBoundItem).Row[this.colChapterChapterData];
                            // 保護対象ファイルがある場合
                            for (int i = 0; i < cardData.JinTaiMoveProtectList.Count; i++)
                            {
                                // Entries are matched by exact string equality of the file name.
                                // If more than one protect entry matches the same file, the icon
                                // is drawn again at the same spot, which gives the same picture.
                                if (cardData.JinTaiMoveProtectList[i].FileName == chapterData.VrecMoveManagerInfo.FileName)
                                {
                                    // The icon is drawn at the cell's top-left corner, after the
                                    // background and before the text, so any text that overlaps it
                                    // stays readable on top.
                                    e.Graphics.DrawImage(Properties.Resources.icon_Backward_detection, e.CellBounds.X, e.CellBounds.Y);
                                }
                            }
                            // 文字の出力
                            DataGridViewPaintParts paintPart = e.PaintParts & (~DataGridViewPaintParts.Background);
                            // The text, border and other remaining parts are painted without the
                            // background, so the icon drawn just above is not covered.
                            e.Paint(e.ClipBounds, paintPart);
                            // Setting Handled stops the grid from running its default painting
                            // afterwards. Without it the default pass would repaint the background
                            // and erase the icon.
                            e.Handled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 記録一覧セル塗りつぶし時の処理
        /// </summary>
        /// <param name="sender">イベント発生場所</param>
        /// <param name="e">イベントデータ</param>
        private void dgvRec_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // カードデータが読み込みされている場合のみ実行
            if (this.cardData != null)
            {
                // Same file test as in the event list: the markers are shown only when the
                // MOVEINFO management file exists under the loaded source path.
                string vrecPath = FileUtil.CombinePath(cardData.OpenSourcePath, FileUtil.CombinePath("MOVEINFO", Const.CommonConst.FILE_NAME_VREC));
                // 22HACモデルでファイル未選択、かつ管理ファイルが存在する場合
                if (CommonConst.DALVADEXModel.Beta == VersionInfo.dalvadexModel && this.IsFileSelected == false && System.IO.File.Exists(vrecPath))
                {
                    // セルのロゴを滑らかに表示
                    if (e.Graphics != null)
                    {
                        // The rendering hint is set before the background and text are painted, as
                        // in the event-list handler.
                        e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    }
                    // セル背景を描画時
                    if ((e.PaintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
                    {
                        // Unlike the event list, the background is painted here for every cell,
                        // and the text pass and Handled below also run for every cell. Only the
                        // icon is limited to the date column.
                        e.PaintBackground(e.ClipBounds, true);
                        // 対象セルが日付セルの場合、ロゴの描画確認
                        if ((e.ColumnIndex >= 0) && (e.RowIndex >= 0)
                                && (this.dgvRec.Columns[e.ColumnIndex].DataPropertyName == this.colRecDateString.ColumnName))
                        {
                            // The hidden data column of the record row holds the TripData object
                            // whose TripName is compared below.
                            TripData tripData = (TripData)((DataRowView)this.dgvRec.Rows[e.RowIndex].DataBoundItem).Row[this.colRecData];
                            // 保護対象ファイルがある場合
                            for (int i = 0; i < cardData.JinTaiMoveProtectList.Count; i++)
                            {
                                // A protect entry lists a single file. GetTripName turns that file
                                // name into a trip name, so a trip row gets the icon when any of
                                // its files is in the protect list.
                                if (FileUtil.GetTripName(cardData.JinTaiMoveProtectList[i].FileName) == tripData.TripName)
                                {
                                    // If several protected files belong to the same trip, the icon
                                    // is drawn once for each of them at the same position.
                                    e.Graphics.DrawImage(Properties.Resources.icon_Backward_detection, e.CellBounds.X, e.CellBounds.Y);
                                }
                            }
                        }
                        // 文字の出力
                        DataGridViewPaintParts paintPart = e.PaintParts & (~DataGridViewPaintParts.Background);
                        // The remaining parts are painted without the background, so the icon
                        // stays under the text. This pass also runs for non-date cells, whose
                        // default painting is then skipped by Handled.
                        e.Paint(e.ClipBounds, paintPart);
                        // Handled suppresses the grid's own painting for every cell in this grid,
                        // not just the date column, as long as the outer conditions hold.
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// GPS状態アイコン表示イベント
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベントデータ</param>
        private void pnlGps_Resize(object sender, EventArgs e)
        {
            // The GPS icon is centred across the panel's width and keeps its vertical position.
            Point point = this.pctGps.Location;
            // Integer division centres the icon. For example, a 100-pixel panel and a 24-pixel
            // icon give X = (100 − 24) / 2 = 38. A panel narrower than the icon gives a negative
            // X.
            point.X = (this.pnlGps.Width - this.pctGps.Width) / 2;
            // Point is a struct, so the edited copy has to be assigned back to Location for the
            // move to take effect.
            this.pctGps.Location = point;
        }

        /// <summary>
        /// 動画再生画面ボタンイベント
        /// </summary>
        /// <param name="sender">イベント発生元場</param>
        /// <param name="e">イベントデータ</param>
        private void btnPlaybackScrn_Click(object sender, EventArgs e)
        {
            // The screen switch only runs for a real click with a sender. A null sender does
            // nothing.
            if (sender != null)
            {
                // If the stopwatch is running and the user cancels the lap-reset question, the
                // playback screen is not shown.
                if (this != null && LapResetAndMessage() == false)
                {
                    return;
                }
                // Reached only after the stopwatch is Ready or its laps have been reset.
                this.PlaybackScreenSetting();
            }
        }
        #endregion //#イベント

        #region #メソッド
        /// <summary>
        /// 設定値からカメラの表示位置を割り当てる。
        /// </summary>
        private void InitialCameraAssignment()
        {

            // whoIsMain
            if (Properties.Settings.Default.whoIsMain == "Front")
            {
                // Setting values are matched exactly and are case sensitive. A value that matches
                // no branch leaves WhoIsMainCamera unchanged, and the main slot has no "None"
                // option.
                playMoviePanel.WhoIsMainCamera = CommonConst.CameraScreen.Front;
            }
            else if (Properties.Settings.Default.whoIsMain == "Rear")
            {
                playMoviePanel.WhoIsMainCamera = CommonConst.CameraScreen.Rear;
            }
            else if (Properties.Settings.Default.whoIsMain == "InVehicle")
            {
                playMoviePanel.WhoIsMainCamera = CommonConst.CameraScreen.InVehicle;
            }

            // whoIsLeft
            if (Properties.Settings.Default.whoIsLeft == "Front")
            {
                // The left slot accepts the same three camera names plus "None". Any other string
                // leaves the current assignment as it is.
                playMoviePanel.WhoIsLeftCamera = CommonConst.CameraScreen.Front;
            }
            else if (Properties.Settings.Default.whoIsLeft == "Rear")
            {
                playMoviePanel.WhoIsLeftCamera = CommonConst.CameraScreen.Rear;
            }
            else if (Properties.Settings.Default.whoIsLeft == "InVehicle")
            {
                playMoviePanel.WhoIsLeftCamera = CommonConst.CameraScreen.InVehicle;
            }
            else if (Properties.Settings.Default.whoIsLeft == "None")
            {
                // With "None" the left player is hidden. This method never sets Visible back to
                // true, so the player stays hidden until other code shows it.
                playMoviePanel.WhoIsLeftCamera = CommonConst.CameraScreen.None;
                // The hidden player is still the one that ReadFile later binds to PlayMovieCtrlR.
                playMoviePanel.PlayMovieLeft.Visible = false;
            }

            // whoIsRight
            if (Properties.Settings.Default.whoIsRight == "Front")
            {
                // The right slot follows the same rules as the left slot.
                playMoviePanel.WhoIsRightCamera = CommonConst.CameraScreen.Front;
            }
            else if (Properties.Settings.Default.whoIsRight == "Rear")
            {
                playMoviePanel.WhoIsRightCamera = CommonConst.CameraScreen.Rear;
            }
            else if (Properties.Settings.Default.whoIsRight == "InVehicle")
            {
                playMoviePanel.WhoIsRightCamera = CommonConst.CameraScreen.InVehicle;
            }
            else if (Properties.Settings.Default.whoIsRight == "None")
            {
                // With "None" the right player is hidden in the same way and is not made visible
                // again here.
                playMoviePanel.WhoIsRightCamera = CommonConst.CameraScreen.None;
                // Hiding this player does not unbind it: ReadFile still assigns PlayMovieRight to
                // PlayMovieCtrlIV.
                playMoviePanel.PlayMovieRight.Visible = false;
            }

        }

        /// <summary>
        /// ファイル情報の読込み後、処理を行う。
        /// </summary>
        /// <param name="filePath">読込んだファイルのパス</param>
        public bool ReadFile(string filePath)
        {
            // 現在のソースを残しておく
            bool oldIsLoading = this.isLoading;
            // isLoading stays true for the whole load so other handlers can tell a load is in
            // progress. The finally block restores the value the caller had.
            this.isLoading = true;

            // The panel is cleared before the try block and before the play-state check, so even a
            // load rejected below leaves the panel cleared.
            this.playMoviePanel.ClearContents(true);  // クリア処理

            // Every return inside this block passes through finally, so isLoading is restored on
            // each exit path.
            try
            {
                // 動画再生中の場合は処理を中断する
                if (this.playMoviePanel.PlayStatus != Const.CommonConst.PlayStatus.NotReady)
                {
                    // Loading is refused while the player is in any state other than NotReady. In
                    // that case the old cardData is left in place.
                    return false;
                }

                // 以前の情報を解放
                if (this.cardData != null)
                {
                    // The previous data is disposed before the new CardData replaces it. cardData
                    // is reassigned on the next line, so the field never points at a disposed
                    // object for long.
                    cardData.Dispose();
                }
                // 読み込み処理
                this.cardData = new CardData(filePath);

                //保護動画無しの場合
                if (this.cardData.TripList.Count == 0)
                {
                    // With no trips, the newly loaded cardData stays assigned even though false is
                    // returned. Callers have to treat a false result as an empty screen.
                    MessageBox.Show(Properties.Resources.MessageBoxFileNotFound
                           , Properties.Resources.MessageBoxWarning
                           , MessageBoxButtons.OK
                           , MessageBoxIcon.Warning
                           , MessageBoxDefaultButton.Button1);
                    // OpenFile returns on false without enabling the save buttons.
                    return false;
                }

                #region #ファイルバージョン確認
                // ファイルバージョン確認
                if (!this.CheckFileVersion(this.cardData.TripList[0].ChapterDataList[0]))
                {
                    // 表示内容をクリアする
                    this.playMoviePanel.ClearContents(false);

                    // The version check looks only at the first chapter of the first trip. That
                    // chapter has to exist, because there is no count check on ChapterDataList.
                    MessageBox.Show(Properties.Resources.MessageBoxCheckMukesaki
                           , Properties.Resources.MessageBoxWarning
                           , MessageBoxButtons.OK
                           , MessageBoxIcon.Warning
                           , MessageBoxDefaultButton.Button1);
                    // The panel has been cleared a second time above, so nothing from the rejected
                    // data stays on screen.
                    return false;
                }
                #endregion #ファイルバージョン確認

                // パラメータ再読込(MPから取得したmoveファイルの開始、終了時刻更新のため)
                if (this.cardData.DataReload)
                {
                    // 以前の情報を解放
                    if (this.cardData != null)
                    {
                        // DataReload is checked once. The reloaded CardData's own DataReload flag
                        // is not looked at again, so at most one reload happens.
                        cardData.Dispose();
                    }
                    // 読み込み処理
                    this.cardData = new CardData(filePath);

                    //保護動画無しの場合
                    if (this.cardData.TripList.Count == 0)
                    {
                        // The reloaded data is checked for trips again, because the second read
                        // can produce a different list.
                        MessageBox.Show(Properties.Resources.MessageBoxFileNotFound
                               , Properties.Resources.MessageBoxWarning
                               , MessageBoxButtons.OK
                               , MessageBoxIcon.Warning
                               , MessageBoxDefaultButton.Button1);
                        // This return matches the first empty-trip case and leaves the reloaded,
                        // empty cardData assigned.
                        return false;
                    }
                }

                // The record tab is selected before the lists are filled, so the first record row
                // is shown when ChangeRecSelectRow runs below.
                this.tabControl.SelectedTab = this.tabRec;

                // 地図の表示倍率・中心座標を設定に保存
                if (this.isMapZoomAndCenter)
                {
                    // The map's current view is saved into the settings once and the flag is then
                    // cleared. The null-conditional ToString stores null when a getter returns no
                    // value.
                    Properties.Settings.Default.iniMapCenterLat = this.webMapControl.GetCenterLat()?.ToString();
                    // Same for the longitude of the centre.
                    Properties.Settings.Default.iniMapCenterLng = this.webMapControl.GetCenterLng()?.ToString();
                    // Same for the zoom level. The settings are changed in memory only; Save is
                    // not called here.
                    Properties.Settings.Default.iniMapZoom = this.webMapControl.GetZoom()?.ToString();
                    // Clearing the flag means a later load does not overwrite the saved view until
                    // something sets it again.
                    this.isMapZoomAndCenter = false;
                }

                // フィルター機能によるキーフレームの有効化を解除
                this.btnCut.Checked = false;
                // The panel is cleared once more after the keyframe filter button is unchecked, so
                // no filtered state is carried into the new data.
                this.playMoviePanel.ClearContents();

                // グラフ表示
                if (CommonConst.DALVADEXModel.Beta == VersionInfo.dalvadexModel && this.IsFileSelected == false)
                {
                    // The 22DALVADEX graph path applies only to the Beta model when no single file was
                    // chosen; every other case uses the common graphs.
                    this.UpdateGraphs22DALVADEX(false);
                }
                else
                {
                    // The common graph path is used for the Zeta model, and for Beta when a single
                    // file was chosen.
                    this.UpdateGraphs(false);
                }
                // After the graphs, the date label, the map line, the map view and the chapter
                // table are reset before the new lists are filled.
                this.UpdateDateTimeLabel();
                // The old route line is removed here. The new chapter points are added later by
                // CreateMapChapterPoint.
                this.webMapControl.RemovePolyLine();
                // The map's stored zoom and centre are cleared so the new data is not shown with
                // the old view.
                this.webMapControl.ClearZoomAndCenter();
                // Only the chapter table is cleared here. The record, event and parking lists are
                // replaced by the Update calls below.
                this.tblChapter.Rows.Clear();

                // The form repaints after clearing, before the display mode and lists change.
                this.Refresh();

                // 画面の表示モードを設定する
                if (this.cardData.TripList[0].TerminalType == TerminalType.Front)
                {
                    // The first trip's terminal type picks the mode: Front gives Separate and
                    // every other type gives AllInOne. UpdateDispMode then applies both modes
                    // through the same branch.
                    this.dispMode = Const.CommonConst.DispMode.Separate;
                }
                else
                {
                    // Any non-Front terminal type falls into AllInOne.
                    this.dispMode = Const.CommonConst.DispMode.AllInOne;
                }
                // UpdateDispMode also passes the chosen mode to the stopwatch dialog.
                this.UpdateDispMode();

                // 記録一覧を表示
                this.UpdateRecList(cardData.TripList);  //一覧上
                                                        // 保護動画一覧を表示
                this.UpdateEventList(cardData.MoveProtectList, "front");
                // 常時録画データ一覧を表示
                this.UpdateSurveillanceList(cardData.ParkingRecListFront);

                // Same model and selection test as for the graphs. It picks the three-camera
                // layout over the single-player one.
                if (CommonConst.DALVADEXModel.Beta == VersionInfo.dalvadexModel && this.IsFileSelected == false)
                {
                    // PlayMovieCtrl設定
                    if (this.camInit_flag == false)
                    {
                        // カメラ位置初回起動時は記憶しておいたカメラ位置
                        this.playMoviePanel.WhoIsMainCamera = this.playMoviePanel.PrevWhoIsMainCamera;
                        // These Prev values are written by OpenFile just before the dialog opens,
                        // and camInit_flag is cleared there at the same time. So a Beta folder
                        // reopened through OpenFile keeps the user's current camera layout.
                        this.playMoviePanel.WhoIsLeftCamera = this.playMoviePanel.PrevWhoIsLeftCamera;
                        // Same for the right slot.
                        this.playMoviePanel.WhoIsRightCamera = this.playMoviePanel.PrevWhoIsRightCamera;
                    }
                    else
                    {
                        // When the flag is set, the layout comes from the saved settings instead,
                        // through InitialCameraAssignment.
                        this.InitialCameraAssignment();
                    }

                    // The three players are bound by screen slot, not by camera. Main becomes
                    // PlayMovieCtrl, left becomes PlayMovieCtrlR and right becomes
                    // PlayMovieCtrlIV, whatever camera is assigned to each slot.
                    this.PlayMovieCtrl = this.playMoviePanel.PlayMovieMain;
                    // The left slot player is bound to the rear property.
                    this.PlayMovieCtrlR = this.playMoviePanel.PlayMovieLeft;
                    // The right slot player is bound to the in-vehicle property.
                    this.PlayMovieCtrlIV = this.playMoviePanel.PlayMovieRight;

                    // Each player gets a back-reference to the panel that hosts it.
                    this.PlayMovieCtrl.PlayMovPnl = this.playMoviePanel;
                    // Same back-reference for the left player.
                    this.PlayMovieCtrlR.PlayMovPnl = this.playMoviePanel;
                    // Same back-reference for the right player.
                    this.PlayMovieCtrlIV.PlayMovPnl = this.playMoviePanel;
                    // Each player gets the current selection mode. In this branch it is always
                    // false, because of the enclosing condition.
                    this.PlayMovieCtrl.FileSelection = this.IsFileSelected;
                    // Same selection mode for the left player.
                    this.PlayMovieCtrlR.FileSelection = this.IsFileSelected;
                    // Same selection mode for the right player.
                    this.PlayMovieCtrlIV.FileSelection = this.IsFileSelected;

                }
                else
                {
                    // PlayMovieCtrl設定
                    if (VersionInfo.dalvadexModel == CommonConst.DALVADEXModel.Zeta)
                    {
                        // The Zeta model always starts with the front camera in the main slot,
                        // without looking at the file.
                        this.playMoviePanel.WhoIsMainCamera = CommonConst.CameraScreen.Front;
                    }
                    else if (FileUtil.GetCamType(this.cardData.TripList[0].ChapterDataList[0].PathMp4) == "M")
                    {
                        // For other cases the camera comes from the type letter that GetCamType
                        // reads from the first chapter's MP4 path: "M" selects the front camera.
                        this.playMoviePanel.WhoIsMainCamera = CommonConst.CameraScreen.Front;
                    }
                    else if (FileUtil.GetCamType(this.cardData.TripList[0].ChapterDataList[0].PathMp4) == "S")
                    {
                        // "S" selects the rear camera.
                        this.playMoviePanel.WhoIsMainCamera = CommonConst.CameraScreen.Rear;
                    }
                    else if (FileUtil.GetCamType(this.cardData.TripList[0].ChapterDataList[0].PathMp4) == "C")
                    {
                        // "C" selects the in-vehicle camera. Any other letter leaves the previous
                        // main camera unchanged.
                        this.playMoviePanel.WhoIsMainCamera = CommonConst.CameraScreen.InVehicle;
                    }

                    // Only the main player is rebound in this branch. PlayMovieCtrlR and
                    // PlayMovieCtrlIV keep whatever they were last given.
                    this.PlayMovieCtrl = this.playMoviePanel.PlayMovieMain;
                    // The single player is told whether one file was chosen, so it can follow the
                    // matching single-file behaviour.
                    this.PlayMovieCtrl.FileSelection = this.IsFileSelected;

                }


                // 地図表示データが読み込まれていない場合、読み込む
                if (this.webMapControl.CurrentMapState == MapState.NotLoad)
                {
                    // The map page is loaded only if it has never been loaded, before chapter
                    // points are placed on it.
                    this.webMapControl.Reload();
                }

                // The chapter points are placed on the map from the newly loaded data.
                this.CreateMapChapterPoint();

                // 記録一覧の最初のセルをクリックした状態にする
                if (this.ChangeRecSelectRow(0, 0) == false)
                {
                    // Selecting the first record's first cell starts the normal row-selection
                    // flow. If that fails, the load is reported as failed to OpenFile.
                    return false;
                }
            }
            finally
            {
                // The caller's flag is restored rather than set to false. When OpenFile calls this
                // method, isLoading stays true until OpenFile finishes.
                this.isLoading = oldIsLoading;
            }

            // Reached only when every check passed and the first row was selected.
            return true;
        }

        /// <summary>
        /// ファイル情報を解放し、表示をクリアする
        /// </summary>
        public void CloseFile()
        {
            // Playback is stopped first, so nothing is still reading the data disposed at the end
            // of this method.
            this.playMoviePanel.Stop();
            // Unchecking the cut button drops any keyframe filter before the panel is cleared.
            this.btnCut.Checked = false;

            // The displays are reset while cardData still exists, and the data is released only at
            // the end.
            this.playMoviePanel.ClearContents(false);

            // The date label and graphs are reset next. The graph path follows the same model and
            // selection test as ReadFile.
            this.UpdateDateTimeLabel();
            if (CommonConst.DALVADEXModel.Beta == VersionInfo.dalvadexModel && this.IsFileSelected == false)
            {
                // The Beta path is used when no single file was chosen, as in ReadFile.
                this.UpdateGraphs22DALVADEX(false);
            }
            else
            {
                // The common path covers Zeta, and Beta with a single selected file.
                this.UpdateGraphs(false);
            }
            // All map overlays are removed: the route line, every marker and the vehicle marker.
            this.webMapControl.RemovePolyLine();
            // Every marker is removed.
            this.webMapControl.RemoveMarkerAll();
            // The vehicle marker is removed.
            this.webMapControl.RemoveMyCar();

            // 切り出しボタンの制御
            this.btnSave.Enabled = false;
            // Save As is disabled together with Save. OpenFile turns all three back on only for a
            // card source.
            this.tsmiSaveAs.Enabled = false;
            // Backup is disabled in the same way.
            this.tsmiBackupBackup.Enabled = false;

            // All five tables are emptied, so the grids bound to them show no rows.
            this.tblEvent.Rows.Clear();
            // The chapter table is emptied.
            this.tblChapter.Rows.Clear();
            // The record table is emptied.
            this.tblRec.Rows.Clear();
            // The surveillance table is emptied.
            this.tblSurveillance.Clear();
            // The adventure table is emptied.
            this.tblAdventure.Clear();

            // 保持データの解放
            if (this.cardData != null)
            {
                // Setting the field to null after Dispose is what the CellPainting handlers check
                // before they read cardData.
                cardData.Dispose();  // 保持データを解放
                // A second CloseFile call, or a later ReadFile, then skips the Dispose step.
                cardData = null;
            }
            // UpdateDispMode runs with the last dispMode, which restores the panels and the event
            // tab after the clear.
            this.UpdateDispMode();
            // A collection is forced after the data is released.
            GC.Collect();  // GC実行
        }

        /// <summary>
        /// ラップリセットの確認メッセージ処理
        /// </summary>
        public bool LapResetAndMessage()
        {
            // The method returns true only when it is fine to go on: either the stopwatch was
            // idle, or the user agreed to reset its laps.
            bool ret = false;
            {
                // A Ready stopwatch needs no question.
                if (this.stopWatchDialog.Status == StopWatchStatus.Ready)
                {
                    ret = true;
                }
                else
                {
                    // isFullscreenClosing is cleared while the message box is open and set to true
                    // afterwards. It ends up true even if it was false before this call.
                    isFullscreenClosing = false;
                    // Cancel is the default button (Button2), so pressing Enter keeps the laps and
                    // returns false.
                    DialogResult result = MessageBox.Show(Properties.Resources.MessageBoxQuestionStopWatch
                       , Properties.Resources.MessageBoxConfirmation
                       , MessageBoxButtons.OKCancel
                       , MessageBoxIcon.Question
                       , MessageBoxDefaultButton.Button2);
                    // The flag is set again right after the dialog closes, before the answer is
                    // checked.
                    isFullscreenClosing = true;
                    // Only OK resets the laps. Cancel leaves ret false.
                    if (result == DialogResult.OK)
                    {
                        // The laps are reset before true is returned, so the caller always
                        // continues with a cleared stopwatch.
                        this.stopWatchDialog.LapReset();
                        ret = true;
                    }
                }
                // Returns the result for both the Ready case and the prompted case.
                return ret;
            }
        }

        /// <summary>
        /// フロントカメラの再生画面を表示する。
        /// </summary>
        public void ShowFrontScreen()
        {
            // These six methods only forward to the panel, each with a fixed camera value for show
            // or close.
            this.playMoviePanel.ShowCameraScreen(CommonConst.CameraScreen.Front);
        }

        /// <summary>
        /// フロントカメラの再生画面を閉じる。
        /// </summary>
        public void CloseFrontScreen()
        {
            // Closes the front camera screen.
            this.playMoviePanel.CloseCameraScreen(CommonConst.CameraScreen.Front);
        }

        /// <summary>
        /// リアカメラの再生画面を表示する。
        /// </summary>
        public void ShowRearScreen()
        {
            // Shows the rear camera screen.
            this.playMoviePanel.ShowCameraScreen(CommonConst.CameraScreen.Rear);
        }

        /// <summary>
        /// リアカメラの再生画面を閉じる。
        /// </summary>
        public void CloseRearScreen()
        {
            // Closes the rear camera screen.
            this.playMoviePanel.CloseCameraScreen(CommonConst.CameraScreen.Rear);
        }

        /// <summary>
        /// 車内カメラの再生画面を表示する。
        /// </summary>
        public void ShowInVehicleScreen()
        {
            // Shows the in-vehicle camera screen.
            this.playMoviePanel.ShowCameraScreen(CommonConst.CameraScreen.InVehicle);
        }

        /// <summary>
        /// 車内カメラの再生画面を閉じる。
        /// </summary>
        public void CloseInVehicleScreen()
        {
            // Closes the in-vehicle camera screen.
            this.playMoviePanel.CloseCameraScreen(CommonConst.CameraScreen.InVehicle);
        }

        /// <summary>
        /// ファイルを開くボタンがクリックされたときの
        /// </summary>
        private void OpenFile()
        {
            // 現在のソースを残しておく
            bool oldIsLoading = this.isLoading;
            // isLoading stays true across the dialog, CloseFile, ReadFile and the tilt dialog, and
            // finally restores it.
            this.isLoading = true;
            
            // Every return below passes through finally, which restores isLoading and can hide the
            // stopwatch.
            try
            {
                // For a Beta folder, the current camera layout is saved and camInit_flag is
                // cleared, so the next ReadFile restores this layout instead of reading the
                // settings.
                if (VersionInfo.dalvadexModel == CommonConst.DALVADEXModel.Beta && this.IsFileSelected == false)
                {
                    // 前回のカメラを記憶しておく
                    this.playMoviePanel.PrevWhoIsMainCamera = this.playMoviePanel.WhoIsMainCamera;
                    // The left assignment is saved.
                    this.playMoviePanel.PrevWhoIsLeftCamera = this.playMoviePanel.WhoIsLeftCamera;
                    // The right assignment is saved.
                    this.playMoviePanel.PrevWhoIsRightCamera = this.playMoviePanel.WhoIsRightCamera;

                    // ReadFile reads this flag to choose between restoring the saved layout and
                    // calling InitialCameraAssignment.
                    this.camInit_flag = false;
                }

                // The dialog is disposed when the using block ends, after all its values have been
                // read.
                using (var dlg = new Dialogs.MovieTypeSelectDialog())
                {
                    // The dialog starts with the last card folder, PC file and backup folder from
                    // the settings.
                    dlg.DirPathCard = Properties.Settings.Default.pathDirCard;
                    // The last PC file path is passed in.
                    dlg.DirPathPC = Properties.Settings.Default.pathFilePC;
                    // The last backup folder is passed in.
                    dlg.DirPathBackup = Properties.Settings.Default.pathBackup; //バインドができないので、処理追加　2023.04.26　
                    // The dialog's top-left corner is placed at the Open button's top-left corner
                    // on the screen.
                    dlg.Location = this.btnOpenFile.PointToScreen(new Point(0, 0));
                    // The dialog gets a reference to this form.
                    dlg.MainForm = this;

                    // The dialog is told whether dealer mode is on.
                    dlg.IsDealerMode = mDealerMode;

                    // Any result other than OK leaves the current file open and returns.
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        // The current file is closed before the new selection is checked. Any
                        // warning and return below therefore leaves the screen empty.
                        this.CloseFile();
                        // Both source flags are reset here, and the matching one is set again
                        // below.
                        this.isCardSelected = false;    //microSD選択フラグ
                        this.isBackupSelected = false;
                        // fileName ends up as a file path for the PC source and a folder path for
                        // the card and backup sources. That value is what ReadFile receives.
                        string fileName = string.Empty;
                        if (dlg.SelectMovieType == Dialogs.MovieTypeSelectDialog.MovieType.PC)
                        {
                            // The path is saved to the settings before its extension is checked,
                            // so a rejected file is still remembered.
                            fileName = dlg.DirPathPC;
                            // The PC path is saved to the settings.
                            Properties.Settings.Default.pathFilePC = dlg.DirPathPC; //バインドができないので、処理追加　2023.04.26　
                            // 拡張子を確認する
                            if (!FileUtil.ExtensionEquals(fileName, FileUtil.EXTENSION_MP4) && !FileUtil.ExtensionEquals(fileName, FileUtil.EXTENSION_DAT))
                            {
                                // Only .mp4 and .dat paths are accepted for the PC source.
                                MessageBox.Show(Properties.Resources.MessageBoxUnsupportFile
                               , Properties.Resources.MessageBoxWarning
                               , MessageBoxButtons.OK
                               , MessageBoxIcon.Warning
                               , MessageBoxDefaultButton.Button1);
                                //error
                                return;
                            }
                        }
                        else if (dlg.SelectMovieType == Dialogs.MovieTypeSelectDialog.MovieType.Card || dlg.SelectMovieType == Dialogs.MovieTypeSelectDialog.MovieType.Backup)
                        {
                            // prctpath and jintaipath are only used for the existence checks
                            // below.
                            string prctpath = null;
                            // jintaipath stays null unless the MOVEINFO layout is checked.
                            string jintaipath = null;
                            // The card source uses a fixed subfolder under the chosen card folder.
                            if (dlg.SelectMovieType == Dialogs.MovieTypeSelectDialog.MovieType.Card)
                            {
                                // This flag marks that the source is the card.
                                isCardSelected = true;  //microSD選択フラグ
                                // The fixed subfolder is joined to the chosen card folder.
                                fileName = FileUtil.CombinePath(dlg.DirPathCard, Const.CommonConst.DIR_PATH_CARD_SUBDIR);
                                // The card folder is saved to the settings.
                                Properties.Settings.Default.pathDirCard = dlg.DirPathCard;   //バインドができないので、処理追加　2023.04.26　
                                                                                             //ファイル確認
                                string checkVrec;
                                // The flat layout needs the vrec and prct files directly in the
                                // folder.
                                checkVrec = FileUtil.CombinePath(fileName, Const.CommonConst.FILE_NAME_VREC);
                                // The prct path for the flat layout.
                                prctpath = FileUtil.CombinePath(fileName, Const.CommonConst.FILE_NAME_PRCT);
                                // If either flat file is missing, the MOVEINFO layout is tried
                                // next.
                                if (!System.IO.File.Exists(checkVrec) || !System.IO.File.Exists(prctpath))
                                {
                                    // FTRoad形式かも
                                    checkVrec = FileUtil.CombinePath(fileName, FileUtil.CombinePath("MOVEINFO", Const.CommonConst.FILE_NAME_VREC));
                                    // The MOVEINFO layout needs three files: vrec, prct and the
                                    // jintai file.
                                    prctpath = FileUtil.CombinePath(fileName, FileUtil.CombinePath("MOVEINFO", Const.CommonConst.FILE_NAME_PRCT));
                                    // The jintai path for the MOVEINFO layout.
                                    jintaipath = FileUtil.CombinePath(fileName, FileUtil.CombinePath("MOVEINFO", Const.CommonConst.FILE_NAME_JIN_TAI));
                                    // If any one of the three is missing, the source is rejected.
                                    if (!System.IO.File.Exists(checkVrec) || !System.IO.File.Exists(prctpath) || !System.IO.File.Exists(jintaipath))
                                    {
                                        // The card-specific warning is shown before returning.
                                        MessageBox.Show(Properties.Resources.MessageBoxSDNoManageFiles
                                       , Properties.Resources.MessageBoxWarning
                                       , MessageBoxButtons.OK
                                       , MessageBoxIcon.Warning
                                       , MessageBoxDefaultButton.Button1);
                                        //error
                                        return;
                                    }
                                }
                            }
                            else if (dlg.SelectMovieType == Dialogs.MovieTypeSelectDialog.MovieType.Backup)
                            {
                                // The backup source uses the folder picked in the dialog directly,
                                // with no subfolder. It then runs the same two-layout check as the
                                // card source.
                                isBackupSelected = true;    //バックアップファイル選択フラグ
                                // The folder picked in the dialog is used as is.
                                fileName = dlg.SelectBackupPath;
                                //ファイル確認
                                string checkVrec = FileUtil.CombinePath(fileName, Const.CommonConst.FILE_NAME_VREC);
                                // The prct path for the flat layout.
                                prctpath = FileUtil.CombinePath(fileName, Const.CommonConst.FILE_NAME_PRCT);
                                // If either flat file is missing, the MOVEINFO layout is tried
                                // next.
                                if (!System.IO.File.Exists(checkVrec) || !System.IO.File.Exists(prctpath))
                                {
                                    // FTRoad形式かも
                                    checkVrec = FileUtil.CombinePath(fileName, FileUtil.CombinePath("MOVEINFO", Const.CommonConst.FILE_NAME_VREC));
                                    // The MOVEINFO layout needs the same three files as for a
                                    // card.
                                    prctpath = FileUtil.CombinePath(fileName, FileUtil.CombinePath("MOVEINFO", Const.CommonConst.FILE_NAME_PRCT));
                                    // The jintai path for the MOVEINFO layout.
                                    jintaipath = FileUtil.CombinePath(fileName, FileUtil.CombinePath("MOVEINFO", Const.CommonConst.FILE_NAME_JIN_TAI));
                                    // If any one of the three is missing, the backup is rejected.
                                    if (!System.IO.File.Exists(checkVrec) || !System.IO.File.Exists(prctpath) || !System.IO.File.Exists(jintaipath))
                                    {
                                        // The backup-specific warning is shown before returning.
                                        MessageBox.Show(Properties.Resources.MessageBoxBKNoManageFiles
                                       , Properties.Resources.MessageBoxWarning
                                       , MessageBoxButtons.OK
                                       , MessageBoxIcon.Warning
                                       , MessageBoxDefaultButton.Button1);
                                        //error
                                        return;
                                    }
                                }
                            }
                            // The folder must exist for both card and backup sources.
                            if (!Directory.Exists(fileName))
                            {
                                // The file-not-found warning is shown when the folder does not
                                // exist.
                                MessageBox.Show(Properties.Resources.MessageBoxFileNotFound
                             , Properties.Resources.MessageBoxWarning
                             , MessageBoxButtons.OK
                             , MessageBoxIcon.Warning
                             , MessageBoxDefaultButton.Button1);
                                // Returns with the screen left empty by the earlier CloseFile.
                                return;
                            }
                            else
                            {
                                // The folder must also contain at least one move file, as counted
                                // by GetMoveFiles.
                                if (FileUtil.GetMoveFiles(fileName).Count == 0)
                                {
                                    // The same warning is used when no move files are found.
                                    MessageBox.Show(Properties.Resources.MessageBoxFileNotFound
                                 , Properties.Resources.MessageBoxWarning
                                 , MessageBoxButtons.OK
                                 , MessageBoxIcon.Warning
                                 , MessageBoxDefaultButton.Button1);
                                    // Returns with the screen left empty.
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // A selection type other than PC, Card or Backup ends the method
                            // without loading anything.
                            return;
                        }
                        // 読込み
                        if (this.ReadFile(fileName) == false)
                        {
                            // A failed load skips the button setup and the dealer-mode dialog.
                            return;
                        }

                        // ボタン制御
                        this.btnSave.Enabled = (dlg.SelectMovieType == Dialogs.MovieTypeSelectDialog.MovieType.Card);
                        // Save, Save As and Backup are enabled only for a card source, and stay
                        // disabled for PC and backup sources.
                        this.tsmiSaveAs.Enabled = (dlg.SelectMovieType == Dialogs.MovieTypeSelectDialog.MovieType.Card);
                        // Backup follows the same rule.
                        this.tsmiBackupBackup.Enabled = (dlg.SelectMovieType == Dialogs.MovieTypeSelectDialog.MovieType.Card);

                        // If the panel is in filter mode after the load, playback starts at once.
                        if (this.playMoviePanel.IsFilter)
                        {
                            // Playback starts here only in filter mode.
                            this.playMoviePanel.Play();
                        }
                    }
                    else
                    {
                        return;
                    }
                }


                // This point is reached only after the dialog was confirmed and ReadFile
                // succeeded, because every other path returned earlier.
                if (this.mDealerMode == true)
                {
                    // パラメータ設定ダイアログ表示
                    using (var dlg = new Dialogs.TiltSettingDialog())
                    {
                        // The dialog starts with the current A, B and C values.
                        dlg.IndexofA = this.IndexofA;
                        // The current B value is passed in.
                        dlg.IndexofB = this.IndexofB;
                        // The current C value is passed in.
                        dlg.IndexofC = this.IndexofC;
                        // The values are copied back only when the dialog closes with OK. Cancel
                        // keeps the previous values.
                        dlg.ShowDialog(this);
                        // The dialog's result is checked after it closes.
                        if (dlg.DialogResult == DialogResult.OK)
                        {
                            // The A value from the dialog is stored.
                            this.IndexofA = dlg.IndexofA;
                            // The B value from the dialog is stored.
                            this.IndexofB = dlg.IndexofB;
                            // The C value from the dialog is stored.
                            this.IndexofC = dlg.IndexofC;

                            // The parameters go only to the field bound as PlayMovieCtrl, which
                            // ReadFile has just set to the main player.
                            playMovieCtrl.ParaArray = dlg.ParaArray;
                            // The main player is put into dealer mode.
                            playMovieCtrl.IsDealerMode = mDealerMode;
                            // The button is shown once parameters have been set.
                            btnSetTitl.Visible = true;
                        }
                    }
                }
            }
            finally
            {
                // The caller's isLoading value is restored.
                this.isLoading = oldIsLoading;

                // The stopwatch window is hidden whenever playback did not start. This includes
                // each early return after CloseFile.
                if (this.playMoviePanel.PlayStatus == Const.CommonConst.PlayStatus.NotReady)
                {
                    // The stopwatch is hidden here when the player is not ready.
                    stopWatchDialog.Hide();
                }
            }
        }

        /// <summary>
        /// HACモデル更新
        /// </summary>
        /// <param name="model">ΖモデルorΥモデル</param>
        private void UpdateDALVADEXModel(CommonConst.DALVADEXModel model)
        {
            // Layout is suspended so the panel rearranges once, at ResumeLayout.
            this.playMoviePanel.SuspendLayout();
            // Beta turns the 22DALVADEX display on.
            if (model == CommonConst.DALVADEXModel.Beta)
            {
                // The 22DALVADEX display is switched on for Beta.
                this.playMoviePanel.Show22DALVADEXDisplay(true);
            }
            else if (model == CommonConst.DALVADEXModel.Zeta)
            {
                // Zeta turns it off. Any other model value leaves the display as it is.
                this.playMoviePanel.Show22DALVADEXDisplay(false);
            }

            // The panel lays out once with the new display.
            this.playMoviePanel.ResumeLayout();
        }

        /// <summary>
        /// 画面の表示モードを更新する。
        /// </summary>
        private void UpdateDispMode()
        {
            // Layout is suspended while many panels change visibility, then done once at
            // ResumeLayout.
            this.SuspendLayout();

            // Separate, AllInOne and any other value all share one branch, so the screen looks the
            // same in every mode.
            switch (dispMode)
            {
                // Separate is handled by the shared branch.
                case Const.CommonConst.DispMode.Separate:
                // AllInOne is handled by the same branch.
                case Const.CommonConst.DispMode.AllInOne:
                // Any other value falls through to the same branch.
                default:
                    // Google Earth and the main panels are always made visible in this branch.
                    this.btnGoogleEarth.Visible = true;
                    // The right panel is shown.
                    this.pnlRight.Visible = true;
                    // The bottom panel is shown.
                    this.pnlBottom.Visible = true;
                    // The centre panel is shown.
                    this.pnlCenter.Visible = true;
                    // The line chart panel is shown.
                    this.pnlLineChart.Visible = true;
                    // The speed panel and circle chart follow the user's display settings, not the
                    // mode.
                    this.pnlSpeed.Visible = Properties.Settings.Default.dispSpeed;
                    // The circle chart follows its own setting.
                    this.pnlCircleChart.Visible = Properties.Settings.Default.dispCircleChart;
                    // The graph bottom panel is shown.
                    this.pnlGraphBottom.Visible = true;
                    // The bottom panel's text is cleared.
                    this.pnlBottom.Text = string.Empty;
                    // Map visibility is applied only while the map is hosted in this form. When it
                    // has been moved into webMapForm, this form leaves it alone.
                    if (this.pnlMapMain.Parent != this.webMapForm)
                    {
                        // The map and the button that opens it are shown in turn: one is visible
                        // exactly when the other is not.
                        this.pnlMap.Visible = isMapVisible;
                        // The map control follows the same visibility as its panel.
                        this.webMapControl.Visible = isMapVisible;
                        // The open-map button is shown only when the map is hidden.
                        this.pnlMapButton.Visible = !isMapVisible;
                    }
                    // The event tab is added back if it was removed, and is never added twice.
                    if (this.tabControl.Contains(this.tabEvent) == false)
                    {
                        // The tab is added back here.
                        this.tabControl.TabPages.Add(this.tabEvent);
                    }
                    // The shared branch ends here.
                    break;
            }

            // The stopwatch dialog is given the same mode as the form.
            this.stopWatchDialog.DispMode = this.dispMode;

            // 画面を再表示する。
            // マルチディスプレイ環境での表示崩れ対策
            DockStyle dockStyle = this.pnlTop.Dock;
            // Setting Dock to None and back to the saved value makes the form lay out pnlTop again
            // when layout resumes.
            this.pnlTop.Dock = DockStyle.None;
            // The saved Dock value is put back.
            this.pnlTop.Dock = dockStyle;
            
            // Layout resumes, then the whole form is repainted with the new visibility.
            this.ResumeLayout();
            // The form is repainted.
            this.Refresh();
        }
        #endregion #メソッド
    }

}
