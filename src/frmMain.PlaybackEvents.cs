/*
 * Handles the main form's playback-side events: full-screen toggling, repacking the camera screens
 * when one closes, keeping graphs, the date label and the stopwatch in step with the playback
 * position, syncing the chapter grid, moving between trips, blacking out missing video, scrubbing
 * on the line chart, and cycling the G-circle scale. Shared state runs through these handlers.
 * dialogFullscreen is non-null only while full screen is up, and isFullscreenClosing gates whether
 * that dialog may close. isLoading is raised and then restored around list changes, and
 * isMouseDown with tmpPlayStatus carry a chart drag from MouseDown through MouseMove to MouseUp.
 * Full screen must follow Click, Load, Shown, then a flagged Close, then FormClosed, which moves
 * the panels back and clears the field.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Security.Cryptography;
using DataLibrary.Util;
using SportsDriveRecorder.Properties;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Util;
using DataLibrary.Setting;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Dialogs;

using WebMapControl;
using System.Linq;
using CameraScreen = DataLibrary.CommonConst.CameraScreen;
using DALVADEXModel = DataLibrary.CommonConst.DALVADEXModel;
using VersionInfo = DataLibrary.Setting.Types.VersionInfo;


namespace SportsDriveRecorder
{
    /// <summary>
    /// Form
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// btnFullScreen ボタンがクリックされた時
        /// </summary>
        private void btnFullScreen_Click(object sender, EventArgs e)
        {
            // Every handler in this form follows the same failure pattern: catch any exception,
            // log a warning with the method name and the message, log the exception at debug
            // level, then show the message in a warning box so the UI thread keeps running.
            try
            {
                // 再生されているとき
                if (playMoviePanel.PlayStatus != CommonConst.PlayStatus.NotReady)
                {
                    // 拡大・移動を元に戻す
                    playMoviePanel.ResetScale();

                    // フルスクリーンダイアログの作成
                    if (dialogFullscreen == null)
                    {
                        // Creating the dialog only when the field is null makes the field the
                        // single full-screen flag. Paint, EnabledChanged and the play-area click
                        // all test it.
                        dialogFullscreen = new FullscreenDialog();
                        // The handlers are attached before ShowDialog because Load and Shown fire
                        // inside that call. Attaching them afterwards would miss both events.
                        dialogFullscreen.Load += new EventHandler(dialogFullscreen_Load);
                        dialogFullscreen.Shown += new EventHandler(dialogFullscreen_Shown);
                        dialogFullscreen.FormClosing += new FormClosingEventHandler(dialogFullscreen_FormClosing);
                        dialogFullscreen.FormClosed += new FormClosedEventHandler(dialogFullscreen_FormClosed);
                        // ShowDialog is modal and does not return until the dialog has closed.
                        // FormClosed runs before it returns, so by then the dialog is disposed and
                        // the field is back to null. While the dialog is up, a further click on
                        // this button sees a non-null field and takes the else branch below.
                        dialogFullscreen.ShowDialog(this);
                    }
                    // もう１度クリックした場合、フルスクリーンダイアログを閉じる
                    else
                    {
                        // Second-click path: the dialog already exists, so this click closes it
                        // instead of opening another one.
                        playMoviePanel.ChangeSubCameraSize = false;
                        // The flag must be set before Close(). dialogFullscreen_FormClosing
                        // cancels any close that arrives while this flag is false.
                        isFullscreenClosing = true;
                        dialogFullscreen.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // The log line has the form "<method> <warning text>:<exception message>",
                // followed by the full exception at debug level.
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                loggers.Debug(ex);

                // 警告
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary> 
        /// btnFullScreen ボタンが描画された時
        /// </summary>
        private void btnFullScreen_Paint(object sender, PaintEventArgs e)
        {
            // Painting the button doubles as a state check. Whenever no full-screen dialog exists,
            // the toggle is shown unchecked, so its look follows the dialog's life rather than
            // click history.
            try
            {
                // フルスクリーンを表示しているかどうか
                if (dialogFullscreen == null)
                {
                    // Checked を解除する
                    btnFullScreen.Checked = false;
                }
            }
            catch (Exception ex)
            {
                // Same log-and-warn pattern as the click handler.
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                loggers.Debug(ex);

                // 警告
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary> 
        /// btnFullScreen のEnableが変更された時
        /// </summary>
        private void btnFullScreen_EnabledChanged(object sender, EventArgs e)
        {
            // フルスクリーン表示中の時
            if (dialogFullscreen != null)
            {
                // While full screen is showing, any attempt to disable the button is undone at
                // once, so the dialog keeps a working exit control. Assigning true again raises no
                // further event because the value no longer changes, so this does not recurse.
                btnFullScreen.Enabled = true;   // 強制的にEnabledに設定する
            }
        }

        /// <summary>
        /// フルスクリーンScreenがロードされた時
        /// </summary>
        private void dialogFullscreen_Load(object sender, EventArgs e)
        {
            // BackColor,ForeColor
            dialogFullscreen.BackColor = BackColor;
            // The dialog takes the main form's colours so the moved playback panel does not sit on
            // a mismatched background.
            dialogFullscreen.ForeColor = ForeColor;
        }

        /// <summary>
        /// フルスクリーンScreenが表示された時
        /// </summary>
        private void dialogFullscreen_Shown(object sender, EventArgs e)
        {
            // pnlPlayMoviePanelのParent
            pnlPlayMoviePanel.Parent = dialogFullscreen;
            // btnFullScreenのCancelButton
            dialogFullscreen.CancelButton = btnFullScreen;
            // btnFullScreenにフォーカス
            btnFullScreen.Select();
            // btnFullScreenに登録
            dialogFullscreen.toolTip.SetToolTip(btnFullScreen, Resources.TOOLTIP_FULLSCREEN_CLOSE);
            // playMoviePanelにToolTipを登録
            playMoviePanel.OtherTooltip = dialogFullscreen.toolTip;
            // btnPlaybackScrnにTooltip設定
            dialogFullscreen.toolTip.SetToolTip(btnPlaybackScrn, "再生画面選択");
        }
        /// <summary> 
        /// フルスクリーンScreenがクローズする時
        /// </summary>
        private void dialogFullscreen_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close the form did not request, such as the window's own close command, is
            // cancelled here. Escape reaches btnFullScreen through CancelButton and goes through
            // btnFullScreen_Click, which sets the flag first, so that path does close.
            if (!isFullscreenClosing)
            {
                // Cancelling keeps the dialog open, so the playback panel stays reparented and
                // ShowDialog keeps blocking.
                e.Cancel = true; // フルスクリーンを終了しない
            }
        }

        /// <summary>
        /// フルスクリーンScreenが閉じられた時
        /// </summary>
        private void dialogFullscreen_FormClosed(object sender, FormClosedEventArgs e)
        {
            // pnlPlayMoviePanelのParent
            pnlCenter.Controls.Add(pnlPlayMoviePanel);
            // Adding the panels back to pnlCenter pulls pnlPlayMoviePanel out of the dialog,
            // because a control has only one parent. pnlBottom is added as well so both are in the
            // container before the z-order fix below.
            pnlCenter.Controls.Add(pnlBottom);
            // Docked first, as in the designer (Mono's Add leaves a control that is already there where it is)
            pnlBottom.SendToBack();

            // playMoviePanelからToolTipを解除する
            playMoviePanel.OtherTooltip = null;
            // btnFullScreenにフォーカス
            btnFullScreen.Select();
            // dialogFullScreen
            dialogFullscreen.Dispose();
            // Clearing the field ends full-screen mode everywhere. Paint unchecks the button,
            // EnabledChanged stops forcing it on, and the next click builds a fresh dialog.
            dialogFullscreen = null;

            // 最上位のボタンを有効か無効か判断する
            UpdateTopButtons();

            // last
            Show();
        }

        /// <summary>
        /// 再生エリアがクリックされた時
        /// </summary>
        private void playMoviePanel_ClickPlayMoveArea(object sender, EventArgs e)
        {
            // フルスクリーン表示中の場合、フルスクリーンを閉じる
            if (dialogFullscreen != null)
            {
                // Clicking the picture while in full screen takes the same flagged close path as a
                // second click on the button.
                playMoviePanel.ChangeSubCameraSize = false;
                // Without this flag, dialogFullscreen_FormClosing would cancel the Close() below.
                isFullscreenClosing = true;
                // Close() leads to FormClosed, which moves the panel back and disposes the dialog.
                dialogFullscreen.Close();
            }
        }

        /// <summary>
        /// 開いている画面数が変わった時、空いたメインスクリーンにカメラを詰める
        /// </summary>
        public void playMoviePanel_CountOpenScreensCountChanged()
        {
            // The three screen assignments are captured up front because the code below reassigns
            // the panel's properties as it goes. Decisions must be based on the layout before any
            // move.
            CameraScreen mainCamera = playMoviePanel.WhoIsMainCamera;
            CameraScreen leftCamera = playMoviePanel.WhoIsLeftCamera;
            CameraScreen rightCamera = playMoviePanel.WhoIsRightCamera;

            // Case of one open screen and an empty main screen: the camera from a side screen is
            // promoted into the main slot.
            if (mainCamera == CameraScreen.None && playMoviePanel.CountOpenScreens == 1)
            {
                // フロント → リア → 車内の順に、左・右の画面から探してメインへ移す
                CameraScreen[] priority = { CameraScreen.FrontCamera, CameraScreen.RearCamera, CameraScreen.InvehicleCamera };
                // The first camera in priority order found on the left, then the right, wins.
                // Example: left None, right RearCamera. FrontCamera matches neither side, so
                // RearCamera matches the right side, the right screen is closed and main becomes
                // RearCamera.
                foreach (CameraScreen camera in priority)
                {
                    if (leftCamera == camera)
                    {
                        // The side screen is closed before the camera is assigned to main, so the
                        // camera is not shown twice.
                        playMoviePanel.CloseCameraScreen(leftCamera);
                        playMoviePanel.WhoIsMainCamera = camera;
                        break;
                    }
                    if (rightCamera == camera)
                    {
                        playMoviePanel.CloseCameraScreen(rightCamera);
                        playMoviePanel.WhoIsMainCamera = camera;
                        break;
                    }
                }
                // Both side slots are cleared even when no camera matched. The single remaining
                // screen then lives only in main.
                playMoviePanel.WhoIsLeftCamera = CameraScreen.None;
                playMoviePanel.WhoIsRightCamera = CameraScreen.None;
            }
            else if (mainCamera == CameraScreen.None && playMoviePanel.CountOpenScreens == 2)
            {
                // Case of two open screens and an empty main screen. FrontCamera is preferred for
                // main, then RearCamera, and whatever remains is packed into the left slot.
                if (leftCamera == CameraScreen.FrontCamera)
                {
                    // 左のフロントをメインへ、右の画面を左へ
                    playMoviePanel.WhoIsMainCamera = CameraScreen.FrontCamera;
                    // The right camera moves to the left only if it is RearCamera or
                    // InvehicleCamera. Its right screen is closed first, then it is assigned left.
                    if (rightCamera == CameraScreen.RearCamera || rightCamera == CameraScreen.InvehicleCamera)
                    {
                        playMoviePanel.CloseCameraScreen(rightCamera);
                        playMoviePanel.WhoIsLeftCamera = rightCamera;
                    }
                }
                else if (rightCamera == CameraScreen.FrontCamera)
                {
                    // 右のフロントをメインへ
                    playMoviePanel.CloseCameraScreen(rightCamera);
                    // With front on the right, the right screen is closed and front becomes main.
                    // The left camera stays where it is, and the assignment below only restates
                    // it.
                    playMoviePanel.WhoIsMainCamera = CameraScreen.FrontCamera;
                    if (leftCamera == CameraScreen.RearCamera || leftCamera == CameraScreen.InvehicleCamera)
                    {
                        playMoviePanel.WhoIsLeftCamera = leftCamera;
                    }
                }
                else if (leftCamera == CameraScreen.RearCamera)
                {
                    // 左のリアをメインへ、右の車内を左へ
                    playMoviePanel.WhoIsMainCamera = CameraScreen.RearCamera;
                    // Left RearCamera goes to main. Only an InvehicleCamera on the right is then
                    // moved over to the left.
                    if (rightCamera == CameraScreen.InvehicleCamera)
                    {
                        playMoviePanel.CloseCameraScreen(rightCamera);
                        playMoviePanel.WhoIsLeftCamera = CameraScreen.InvehicleCamera;
                    }
                }
                else if (leftCamera == CameraScreen.InvehicleCamera)
                {
                    // 右のリアをメインへ、左は車内のまま
                    if (rightCamera == CameraScreen.RearCamera)
                    {
                        // Left is InvehicleCamera: only a RearCamera on the right is promoted to
                        // main, and the left keeps InvehicleCamera. If the right is anything else,
                        // no camera moves, but the right slot is still cleared below.
                        playMoviePanel.CloseCameraScreen(rightCamera);
                        playMoviePanel.WhoIsMainCamera = CameraScreen.RearCamera;
                        playMoviePanel.WhoIsLeftCamera = CameraScreen.InvehicleCamera;
                    }
                }
                else
                {
                    // No recognised camera on the left and none on the right: the layout is left
                    // unchanged apart from the refresh. The early return skips clearing the right
                    // slot.
                    playMoviePanel.SetPlaybackScreen(true);
                    playMoviePanel.SetPlayMovContents();
                    return;
                }
                // After any branch that matched, the right slot is emptied, because its camera has
                // either moved or been closed.
                playMoviePanel.WhoIsRightCamera = CameraScreen.None;
            }

            // Reached for every other case too: main already set, or a screen count other than 1
            // or 2. The screens and their contents are always rebuilt after any reassignment.
            playMoviePanel.SetPlaybackScreen(true);
            playMoviePanel.SetPlayMovContents();
        }

        /// <summary>
        /// 再生ポインタの値が変わった時
        /// </summary>
        private void playMoviePanel_ValueChanged(object sender, EventArgs e)
        {
            // This fires as playback advances. The graph refresh mode follows whether the player
            // is currently playing.
            try
            {
                // 再生中かどうかでグラフの更新方法を切り替える
                bool isPlaying = playMoviePanel.PlayStatus == CommonConst.PlayStatus.Play;
                // The D56Z model, when no file has been chosen by hand, uses its own graph
                // routine. Every handler below that refreshes graphs makes the same choice.
                if (VersionInfo.dalvadexModel == DALVADEXModel.D56Z && !IsFileSelected)
                    UpdateGraphs22DALVADEX(isPlaying);
                else
                    // グラフ更新
                    UpdateGraphs(isPlaying);

                // 日時ラベル更新
                UpdateDateTimeLabel();
                // ストップウォッチへ現在位置を通知
                stopWatchDialog.CurrentSumFrameTimeSpan = playMoviePanel.Value;
            }
            catch (Exception ex)
            {
                // Same log-and-warn pattern.
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                loggers.Debug(ex);

                // 警告
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// ユーザー操作で再生ポインタの値が変わった時
        /// </summary>
        private void playMoviePanel_UserValueChanged(object sender, EventArgs e)
        {
            // User-driven seek: unlike ValueChanged, graphs are always refreshed with false, as if
            // paused, whatever the play status.
            try
            {
                if (VersionInfo.dalvadexModel == DALVADEXModel.D56Z && !IsFileSelected)
                    UpdateGraphs22DALVADEX(false);
                else
                    // グラフ更新
                    UpdateGraphs(false);

                // 日時ラベル更新
                UpdateDateTimeLabel();
                // ストップウォッチへ現在位置を通知
                stopWatchDialog.CurrentSumFrameTimeSpan = playMoviePanel.Value;
            }
            catch (Exception ex)
            {
                // Same log-and-warn pattern.
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                loggers.Debug(ex);

                // 警告
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// インデックスが切り替わった時
        /// </summary>
        private void playMoviePanel_IndexChanged(object sender, EventArgs e)
        {
            // The previous isLoading value is saved so the finally block restores it instead of
            // forcing false. That keeps an enclosing load that had already set the flag in effect.
            bool tmpIsLoading = isLoading;

            // Raised for the whole update, including the grid selection below.
            isLoading = true;

            // 拡大・移動を元に戻す
            playMoviePanel.ResetScale();

            // Title and map are refreshed for every index change, even when the player is not
            // ready.
            try
            {
                // フォームタイトル更新
                UpdateFormTitle();

                // インデックスが切り替わりWebBrowserのコントロール用フラグを強制切替
                if (webMapControl.CurrentMapState == MapState.Wait)
                    webMapControl.Reload();

                // Display mode and chapter selection are touched only once the player has
                // something loaded.
                if (playMoviePanel.PlayStatus != CommonConst.PlayStatus.NotReady)
                {
                    // Every index change forces the Separate display mode, whatever mode was
                    // active before.
                    dispMode = CommonConst.DispMode.Separate;
                    // 表示モード
                    UpdateDispMode();

                    // The chapter grid is synced only for Movie playback. Event, Surveillance and
                    // Rec playback leave it alone.
                    if (playMoviePanel.PlayType == CommonConst.PlayType.Movie)
                    {
                        int chapterIdx;

                        // For D56Z without a hand-picked file, the chapter row follows the front
                        // camera's index, not the main screen's. Any other case uses CurrentIndex
                        // directly.
                        if (VersionInfo.dalvadexModel == DALVADEXModel.D56Z && !IsFileSelected)
                        {
                            // Starts at 0. If none of the lookup branches below runs, row 0 is the
                            // row selected.
                            var idxCsv = 0;
                            // Front camera on the main screen: its CurrentIndex already is the
                            // front index.
                            if (playMoviePanel.WhoIsMainCamera == CameraScreen.FrontCamera)
                            {
                                idxCsv = playMoviePanel.CurrentIndex;
                            }
                            else
                            {
                                int idxVideo, clusterVideo;
                                // Front camera on the left screen: the index is looked up in the
                                // left chapter list at the shared position plus the left offset
                                // and DELTAT_HOSEI_VALUE. The cluster output is not used.
                                if (playMoviePanel.WhoIsLeftCamera == CameraScreen.FrontCamera)
                                {
                                    int currentIndex = playMoviePanel.CurrentIndex; //メインスクリーンのIndexで判定はまちがいのもとだった・・・。
                                    // For example, with Value 100 and HoseiDeltaTLeft 5, the
                                    // lookup time is 105 + DELTAT_HOSEI_VALUE in the left list.
                                    PictureDataUtil.GetPictureIndex(playMoviePanel.ChapterDataListLeft, (playMoviePanel.Value + playMoviePanel.HoseiDeltaTLeft) + DELTAT_HOSEI_VALUE, out idxVideo, out clusterVideo);
                                    idxCsv = idxVideo;
                                }
                                else if (playMoviePanel.WhoIsRightCamera == CameraScreen.FrontCamera)
                                {
                                    int currentIndex = playMoviePanel.CurrentIndex;
                                    // Mirror of the left-screen lookup, using the right chapter
                                    // list and the right offset.
                                    PictureDataUtil.GetPictureIndex(playMoviePanel.ChapterDataListRight, (playMoviePanel.Value + playMoviePanel.HoseiDeltaTRight) + DELTAT_HOSEI_VALUE, out idxVideo, out clusterVideo);
                                    idxCsv = idxVideo;
                                }
                                else
                                {
                                    // Front camera on no screen: the lookup runs only when
                                    // LocateCamera returns more than 2. Then tmpfrontLeft picks
                                    // which side's list and offset to use. Otherwise idxCsv stays
                                    // 0.
                                    if (playMoviePanel.LocateCamera(CameraScreen.FrontCamera) > 2)
                                    {
                                        // カメラがない場合
                                        if (playMoviePanel.tmpfrontLeft)
                                        {
                                            int currentIndex = playMoviePanel.CurrentIndex;
                                            PictureDataUtil.GetPictureIndex(playMoviePanel.ChapterDataListLeft, (playMoviePanel.Value + playMoviePanel.HoseiDeltaTLeft) + DELTAT_HOSEI_VALUE, out idxVideo, out clusterVideo);
                                            idxCsv = idxVideo;
                                        }
                                        else
                                        {
                                            int currentIndex = playMoviePanel.CurrentIndex;
                                            PictureDataUtil.GetPictureIndex(playMoviePanel.ChapterDataListRight, (playMoviePanel.Value + playMoviePanel.HoseiDeltaTRight) + DELTAT_HOSEI_VALUE, out idxVideo, out clusterVideo);
                                            idxCsv = idxVideo;
                                        }
                                    }
                                }
                            }
                            // The computed row index drives the chapter grid below.
                            chapterIdx = idxCsv;
                        }
                        else
                            chapterIdx = playMoviePanel.CurrentIndex;
                        // チャプターのインデックスの再生ファイルが選択されていなければ選択状態にする
                        if (dgvChapter.Rows.Count > chapterIdx && !dgvChapter.Rows[chapterIdx].Selected)
                        {
                            // The bounds check above skips the update when the index is past the
                            // last row. Setting CurrentCell moves the grid's current row to the
                            // chapter.
                            dgvChapter.CurrentCell = dgvChapter.Rows[chapterIdx].Cells[0];
                            // The row is marked selected explicitly, so the test above is false on
                            // the next call and the work is not repeated.
                            dgvChapter.Rows[chapterIdx].Selected = true;
                            // Repainting at once shows the new selection without waiting for the
                            // next paint cycle.
                            dgvChapter.Refresh();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                loggers.Debug(ex);
                // The extra debug line records the row count next to CurrentIndex, so an
                // out-of-range row can be diagnosed from the log.
                loggers.Debug("dgvChapter.Rows.Count=" + dgvChapter.Rows.Count.ToString() + ", playMoviePanel.CurrentIndex" + playMoviePanel.CurrentIndex.ToString());

                // 警告
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                // Restores the caller's loading state even when an exception occurred.
                isLoading = tmpIsLoading;
            }
        }

        /// <summary>
        /// 再生でNext Trip（Event ⇒ Surveillance ⇒ Rec ⇒ NextMovie）
        /// </summary>
        private void playMoviePanel_NextTrip(object sender, EventArgs e)
        {
            // Save/raise/restore of isLoading, as in playMoviePanel_IndexChanged.
            bool tmpIsLoading = isLoading;
            isLoading = true;

            try
            {
                // The grid to step through depends on PlayType: Event, then Surveillance; any
                // other type uses the recorded-file grid.
                if (playMoviePanel.PlayType == CommonConst.PlayType.Event)
                {
                    // 最後のイベントではない場合
                    if (dgvEvent.CurrentRow.Index < dgvEvent.Rows.Count - 1)
                    {
                        // BeforeRowIndex records the row being left before the selection moves. On
                        // the last row nothing happens, so playback stays on the current trip.
                        dgvEvent.BeforeRowIndex = dgvEvent.CurrentRow.Index;
                        // イベント一覧の選択行変更
                        ChangeEventSelectRow(dgvEvent.CurrentRow.Index + 1);
                    }
                }
                else if (playMoviePanel.PlayType == CommonConst.PlayType.Surveillance)
                {
                    // 最後の不安全運転ではない場合
                    if (dgvSurveillance.CurrentRow.Index < dgvSurveillance.Rows.Count - 1)
                    {
                        // Same step-forward rule for the surveillance list, which is a no-op on
                        // its last row.
                        dgvSurveillance.BeforeRowIndex = dgvSurveillance.CurrentRow.Index;
                        // 不安全運転一覧の選択行変更
                        ChangeSurveillanceSelectRow(dgvSurveillance.CurrentRow.Index + 1);
                    }
                }
                else
                {
                    // 最後の録画ファイルではない場合
                    if (dgvRec.CurrentRow.Index < dgvRec.Rows.Count - 1)
                    {
                        // Recorded-file list, with the second argument fixed at 0.
                        dgvRec.BeforeRowIndex = dgvRec.CurrentRow.Index;
                        // 録画ファイルの選択行変更
                        ChangeRecSelectRow(dgvRec.CurrentRow.Index + 1, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                // Same log-and-warn pattern.
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                loggers.Debug(ex);

                // 警告
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                // Restored in finally, as in the other isLoading handlers.
                isLoading = tmpIsLoading;
            }
        }

        /// <summary>
        /// 再生でPrev Trip（Event ⇒ Surveillance ⇒ Rec ⇒ NextMovie）
        /// </summary>
        private void playMoviePanel_PrevTrip(object sender, EventArgs e)
        {
            // Same isLoading save and raise as NextTrip.
            bool tmpIsLoading = isLoading;
            isLoading = true;

            try
            {
                // Mirror of NextTrip: step back one row, and do nothing on row 0.
                if (playMoviePanel.PlayType == CommonConst.PlayType.Event)
                {
                    // 最初のイベントではない場合
                    if (dgvEvent.CurrentRow.Index > 0)
                    {
                        // The row being left is recorded before the selection moves back.
                        dgvEvent.BeforeRowIndex = dgvEvent.CurrentRow.Index;
                        // イベント一覧の選択行変更
                        ChangeEventSelectRow(dgvEvent.CurrentRow.Index - 1);
                    }
                }
                else if (playMoviePanel.PlayType == CommonConst.PlayType.Surveillance)
                {
                    // 最初の不安全運転ではない場合
                    if (dgvSurveillance.CurrentRow.Index > 0)
                    {
                        dgvSurveillance.BeforeRowIndex = dgvSurveillance.CurrentRow.Index;
                        // 不安全運転一覧の選択行変更
                        ChangeSurveillanceSelectRow(dgvSurveillance.CurrentRow.Index - 1);
                    }
                }
                else
                {
                    // 最初の録画ファイルではない場合
                    if (dgvRec.CurrentRow.Index > 0)
                    {
                        // Recorded-file list steps back with the second argument fixed at 0.
                        dgvRec.BeforeRowIndex = dgvRec.CurrentRow.Index;
                        // 録画ファイルの選択行変更
                        ChangeRecSelectRow(dgvRec.CurrentRow.Index - 1, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                // Same log-and-warn pattern.
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                loggers.Debug(ex);

                // 警告
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                // Restores the caller's loading state.
                isLoading = tmpIsLoading;
            }
        }

        /// <summary>
        /// 再生ポインタが変更された時
        /// </summary>
        private void playMoviePanel_ValuePlayFirstChanged(object sender, EventArgs e)
        {
            // Runs when the playback position is changed in a way that invalidates a running
            // stopwatch or a pending reverse-frame selection.
            try
            {
                // ストップウォッチ開始中の場合、動画再生状態が変わったので、
                // ストップウォッチ開始状態として不整合が発生するので、ストップとかける
                if (stopWatchDialog.Status == StopWatchStatus.Start)
                {
                    // The stopwatch is stopped at the current position so its stored state matches
                    // where playback now is.
                    stopWatchDialog.Stop(playMoviePanel.Value);
                }

                // リバースのコマ数選択が終わってたら選択状態を解除する
                if (playMoviePanel.SelectFrame)
                {
                    // The frame-selection mode and the btnCut toggle are cleared together, so the
                    // button never shows a mode that is off.
                    playMoviePanel.SelectFrame = false;
                    btnCut.Checked = playMoviePanel.SelectFrame;
                }
            }
            catch (Exception ex)
            {
                // Same log-and-warn pattern.
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                loggers.Debug(ex);

                // 警告
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 再生時の動画が見つからない場合
        /// </summary>
        private void playMoviePanel_PlayMoveNotFound(object sender, EventArgs e)
        {
            try
            {
                // D17v1, or any hand-picked file: a missing video closes the file and warns the
                // user. Other models keep the file open and black out individual screens instead.
                if (VersionInfo.dalvadexModel == DALVADEXModel.D17v1 || IsFileSelected)
                {
                    // ファイルを閉じる
                    CloseFile();

                    // 警告
                    MessageBox.Show(Resources.MessageBoxNotFileRead, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    // A screen goes black only when all three cameras are disabled for it and its
                    // index matches its fixed slot: main 0, left 1, right 2. Only the main screen
                    // also sets IsMainBlackScreen.
                    if (playMoviePanel.frontCamDisabled_M && playMoviePanel.rearCamDisabled_M && playMoviePanel.invehicleCamDisabled_M && playMoviePanel.indexMain == 0)
                    {
                        playMoviePanel.PlayMovieMain.IsMainBlackScreen = true;
                        playMoviePanel.PlayMovieMain.SetBlackScreen(true);
                        playMoviePanel.PlayMovieMain.IsBlackScreen = true;
                    }
                    // Left screen: the same all-disabled test, tied to slot 1.
                    if (playMoviePanel.frontCamDisabled_L && playMoviePanel.rearCamDisabled_L && playMoviePanel.invehicleCamDisabled_L && playMoviePanel.indexLeft == 1)
                    {
                        playMoviePanel.PlayMovieLeft.SetBlackScreen(true);
                        playMoviePanel.PlayMovieLeft.IsBlackScreen = true;
                    }
                    // Right screen: the same all-disabled test, tied to slot 2.
                    if (playMoviePanel.frontCamDisabled_R && playMoviePanel.rearCamDisabled_R && playMoviePanel.invehicleCamDisabled_R && playMoviePanel.indexRight == 2)
                    {
                        playMoviePanel.PlayMovieRight.SetBlackScreen(true);
                        playMoviePanel.PlayMovieRight.IsBlackScreen = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Same log-and-warn pattern.
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                loggers.Debug(ex);
                // 警告
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 再生開始時の動画が見つかった場合
        /// </summary>
        private void playMoviePanel_PlayMoveFound(object sender, EventArgs e)
        {
            try
            {
                // Counterpart of PlayMoveNotFound, applied only for D56Z without a hand-picked
                // file. For any other model this handler does nothing.
                if (VersionInfo.dalvadexModel == DALVADEXModel.D56Z && !IsFileSelected)
                {
                    // The black screen is lifted once at least one camera is not disabled for that
                    // screen and the slot index matches. IsMainBlackScreen is left as it was.
                    if (!playMoviePanel.frontCamDisabled_M || !playMoviePanel.rearCamDisabled_M || !playMoviePanel.invehicleCamDisabled_M)
                    {
                        if (playMoviePanel.indexMain == 0)
                        {
                            playMoviePanel.PlayMovieMain.SetBlackScreen(false);
                            playMoviePanel.PlayMovieMain.IsBlackScreen = false;
                        }
                    }
                    // Left screen: the same any-enabled test, tied to slot 1.
                    if (!playMoviePanel.frontCamDisabled_L || !playMoviePanel.rearCamDisabled_L || !playMoviePanel.invehicleCamDisabled_L)
                    {
                        if (playMoviePanel.indexLeft == 1)
                        {
                            playMoviePanel.PlayMovieLeft.SetBlackScreen(false);
                            playMoviePanel.PlayMovieLeft.IsBlackScreen = false;
                        }
                    }
                    // Right screen: the same any-enabled test, tied to slot 2.
                    if (!playMoviePanel.frontCamDisabled_R || !playMoviePanel.rearCamDisabled_R || !playMoviePanel.invehicleCamDisabled_R)
                    {
                        if (playMoviePanel.indexRight == 2)
                        {
                            playMoviePanel.PlayMovieRight.SetBlackScreen(false);
                            playMoviePanel.PlayMovieRight.IsBlackScreen = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Same log-and-warn pattern.
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                loggers.Debug(ex);

                // 警告
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// lineChartのPaint
        /// </summary>
        private void lineChart_Paint(object sender, PaintEventArgs e)
        {
            // ドラッグ中に左ボタンが離されていた場合は MouseUp として扱う
            if (isMouseDown && (Control.MouseButtons & MouseButtons.Left) != MouseButtons.Left)
            {
                // If the left button was released where lineChart never saw it, the next paint
                // finishes the drag with a synthetic MouseUp. That clears isMouseDown and restores
                // playback.
                lineChart_MouseUp(sender, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            }
        }

        /// <summary>
        /// lineChartのMouseDown
        /// </summary>
        private void lineChart_MouseDown(object sender, MouseEventArgs e)
        {
            // Ignored when the chart is disabled, for buttons other than left, for points where
            // GetLocationToX gives a negative value, and while a drag is already in progress.
            try
            {
                // lineChartが有効でない場合、左ボタン以外の場合は処理しない
                if (!lineChart.Enabled || e.Button != MouseButtons.Left || lineChart.GetLocationToX(e.Location) < 0 || isMouseDown == true) return;

                // 現在の検索状態を保存する
                tmpPlayStatus = playMoviePanel.PlayStatus;
                // マウスが押された
                isMouseDown = true;

                // X位置を取得する
                int value = lineChart.GetLocationToX(e.Location);
                // Playback is paused before seeking, so the player does not advance during the
                // drag. tmpPlayStatus, saved above, lets MouseUp resume it.
                if (value >= 0)
                {
                    // 一旦ポーズする
                    playMoviePanel.Pause();
                    // 再生ポインタの更新
                    playMoviePanel.Value = value;
                    // Graphs are refreshed in non-playing mode to match the pause.
                    if (VersionInfo.dalvadexModel == DALVADEXModel.D56Z && !IsFileSelected)
                        UpdateGraphs22DALVADEX(false);
                    else
                        // グラフ更新
                        UpdateGraphs(false);
                }
            }
            catch (Exception ex)
            {
                // Same log-and-warn pattern.
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                loggers.Debug(ex);

                // 警告
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// lineChartのMouseMove
        /// </summary>
        private void lineChart_MouseMove(object sender, MouseEventArgs e)
        {
            // Only acts between MouseDown and MouseUp. Plain hovering does nothing.
            try
            {
                // マウスのクリックされていない場合処理しない
                if (!isMouseDown) return;

                // X位置を取得する
                int value = lineChart.GetLocationToXMarume(e.Location);
                // Position comes from GetLocationToXMarume rather than GetLocationToX. A negative
                // result skips the update and keeps the last valid position.
                if (value >= 0)
                {
                    // 一旦ポーズする
                    playMoviePanel.Pause();
                    // 再生ポインタの更新
                    playMoviePanel.Value = value;
                    // Each move seeks and refreshes the graphs, then forces a chart redraw so the
                    // position line follows the pointer.
                    if (VersionInfo.dalvadexModel == DALVADEXModel.D56Z && !IsFileSelected)
                        UpdateGraphs22DALVADEX(false);
                    else
                        // グラフ更新
                        UpdateGraphs(false);

                    // Line再描画
                    lineChart.Refresh();
                }
            }
            catch (Exception ex)
            {
                // Same log-and-warn pattern.
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                loggers.Debug(ex);

                // 警告
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// lineChartのMouseUp
        /// </summary>
        private void lineChart_MouseUp(object sender, MouseEventArgs e)
        {
            // Guard: the early return makes a second MouseUp harmless, including one synthesised
            // from Paint.
            try
            {
                // マウスのクリックされていない場合処理しない
                if (!isMouseDown) return;
                // マウスが離された
                isMouseDown = false;

                // Only a drag that began during Play resumes, and only if the new position is
                // before the end. Example: EndValue 1000 and Value 1000 gives no resume; Value 999
                // resumes.
                switch (tmpPlayStatus)
                {
                    // 再生中だった場合は、前回の再生状態に戻す
                    case CommonConst.PlayStatus.Play:

                        // 最終ポインタの場合は再生しない
                        if (playMoviePanel.EndValue > playMoviePanel.Value)
                        {
                            // 再生
                            playMoviePanel.Play();
                        }
                        break;
                    // Pause, NotReady and any other state stay paused after the drag.
                    case CommonConst.PlayStatus.Pause:
                    case CommonConst.PlayStatus.NotReady:
                    default:
                        break;
                }

                // Graphs are refreshed in non-playing mode even if playback was just resumed.
                if (VersionInfo.dalvadexModel == DALVADEXModel.D56Z && !IsFileSelected)
                    UpdateGraphs22DALVADEX(false);
                else

                    // グラフ更新
                    UpdateGraphs(false);
            }
            catch (Exception ex)
            {
                // Same log-and-warn pattern.
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                loggers.Debug(ex);

                // 警告
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }


        /// <summary>
        /// 　btnMaxGのClick
        /// </summary>
        private void btnMaxG_Click(object sender, EventArgs e)
        {
            try
            {
                // Each click raises the circle chart's maximum by 0.5 G and wraps above 3 G. The
                // cycle is 0.5, 1.0, 1.5, 2.0, 2.5, 3.0, then back to 0.5.
                double setGValue = circleChart.MaxG;
                setGValue += 0.5; //0.5 = 0.5G
                // Example: 3.0 + 0.5 = 3.5 > 3 gives 0.5. A stored value off the 0.5 grid, such as
                // 2.8, becomes 3.3 and also wraps to 0.5.
                if (setGValue > 3)
                {
                    setGValue = 0.5;
                }
                // Fetches the normal and pushed button images that match the new scale.
                GetMaxGImage(setGValue, out Image setImage, out Image setImge_Click);
                circleChart.MaxG = setGValue;
                btnMaxG.Image = setImage;
                btnMaxG.ImagePushed = setImge_Click;
                // The new scale is written to the dispMaxG user setting along with the chart and
                // button images, so all three agree.
                Settings.Default.dispMaxG = setGValue;
            }
            catch (Exception ex)
            {
                // Same log-and-warn pattern.
                Loggers loggers = new Loggers();
                loggers.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                loggers.Debug(ex);

                // 警告
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }
    }
}
