/*
 * Handles the main form's toolbar, map and playback events: cutting and exporting the selected
 * frame range, saving a snapshot, zooming, showing the stopwatch dialog, exporting a KMZ file for
 * Google Earth, jumping to items from map marker clicks, and refreshing buttons and graphs when
 * the zoom or play state changes. The cut runs in btnCut_DoWork on a BackgroundWorker thread. It
 * takes its options from the ExportMovieDialog passed as the worker argument and its range from
 * playMoviePanel. It reserves the export path with a placeholder file, builds per-chapter
 * metadata, cuts each chapter into a temporary MP4 through ffmpegMovieCut, merges the parts,
 * appends a length-prefixed metadata record and moves the result onto the export path. Several
 * handlers branch when VersionInfo.dalvadexModel equals model value 1 and no file is selected, and
 * then use the chapter list of whichever camera is at position 0.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataLibrary.Pictures.Types;
using DataLibrary.Setting.Types;
using DataLibrary.Util;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Dialogs;
using SportsDriveRecorder.Properties;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;
using WebMapControl;
using Resources = SportsDriveRecorder.Properties.Resources;

namespace SportsDriveRecorder
{
    /// <summary>
    /// フォームメイン
    /// </summary>
    public partial class frmMain : Form
    {
        #region btnCut
        /// <summary>
        /// Worker body for the cut export; it reads the dialog through e.Argument and reports
        /// progress with a resource message as user state. It leaves e.Result as DialogResult.OK
        /// only when every step finishes; cancellation sets e.Cancel and returns with e.Result
        /// still null, and any thrown exception ends the worker, which BackgroundWorker hands to
        /// its completion event as Error.
        /// </summary>
        private void btnCut_DoWork(object sender, DoWorkEventArgs e)
        {
            Loggers logger = new Loggers();

            // A worker thread does not take the form's UI culture, so it is set here so that
            // Resources strings for progress and error messages come out in the chosen language.
            System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
            BackgroundWorker worker = (BackgroundWorker)sender;

            // プログレスバーインクリメント値
            double dblProgressInc = 0;
            // 処理の結果
            e.Result = null;
            // プログレスバーを初期化
            worker.ReportProgress(0, Resources.ReportProgressCuttingVideo);
            logger.Debug("★★★映像切り取り START");

            //切り取り設定
            string tempFilePath = ((ExportMovieDialog)e.Argument).PathExport;
            // e.Argument must be the ExportMovieDialog that also supplies tempFilePath; any other
            // object makes these casts throw InvalidCastException out of the worker.
            bool chkDatetime = ((ExportMovieDialog)e.Argument).ChkDatetime;
            bool chkSpeed = ((ExportMovieDialog)e.Argument).ChkSpeed;
            bool chkAcceleration = ((ExportMovieDialog)e.Argument).ChkAcceleration;
            bool chkPoint = ((ExportMovieDialog)e.Argument).ChkPoint;

            //切り取り対象の取得
            int startFrameTS = playMoviePanel.SelectStartSumFrameTS;
            // Both values are positions on the whole joined timeline, summed over all chapters;
            // GetPictureIndex below splits each one into a chapter index and an offset inside that
            // chapter.
            int endFrameTS = playMoviePanel.SelectEndSumFrameTS;

            int startChapterIndex;
            int startPictureIndex;

            int endChapterIndex;
            int endPictureIndex;


            //切り取り開始地点&終了地点の章を取得
            PictureDataUtil.GetPictureIndex(playMoviePanel.ChapterDataList, startFrameTS, out startChapterIndex, out startPictureIndex);
            PictureDataUtil.GetPictureIndex(playMoviePanel.ChapterDataList, endFrameTS, out endChapterIndex, out endPictureIndex);

            logger.Debug(string.Format("章の抽出/開始=[ChapterIndex:{0},PictureIndex:{1}]", startChapterIndex, startPictureIndex));
            logger.Debug(string.Format("章の抽出/終了=[ChapterIndex:{0},PictureIndex:{1}]", endChapterIndex, endPictureIndex));


            //切り取りの章全体での開始/終了位置とその章にしかない開始/終了位置が章を超えないように調整
            //章全体での開始位置が開始章の終了位置を超えてしまっていたら（最後のコマの時だけ起こりそう)
            int startChapterRemaining = playMoviePanel.ChapterDataList[startChapterIndex].FrameTimeSpan;
            int endChapterRemaining = playMoviePanel.ChapterDataList[endChapterIndex].FrameTimeSpan;
            // If the start lies within the last 1100 units of its chapter, it is pulled back to
            // 1100 before the chapter's end, but not below 0. Example: chapter span 60000, start
            // offset 59500, gap 500 < 1100, new offset 58900; a chapter of span 800 gives
            // Math.Max(0, -300) = 0.
            if ((startChapterRemaining - startPictureIndex) < 1100)
            {
                startPictureIndex = Math.Max(0, startChapterRemaining - 1100);//開始章のラストから1100msまで。
                // The timeline position is recomputed from the corrected offset so startFrameTS,
                // later turned into the start stopwatch value, agrees with startPictureIndex.
                startFrameTS = PictureDataUtil.GetSumFrameTimeSpan(playMoviePanel.ChapterDataList, startChapterIndex, startPictureIndex);
            }
            /* 切り取り終了位置调整
             */
            if (endPictureIndex < 1100)
            {
                // An end offset under 1100 is pushed out to 1100, but not past the end chapter's
                // span. Example: offset 300 in a 60000 chapter becomes 1100; in a 700 chapter it
                // becomes 700.
                endPictureIndex = Math.Min(1100, endChapterRemaining);
                endFrameTS = PictureDataUtil.GetSumFrameTimeSpan(playMoviePanel.ChapterDataList, endChapterIndex, endPictureIndex);
            }

            logger.Debug(string.Format("章/補正後/開始=[StartSumFrameTS:{0},ChapterIndex:{1},PictureIndex:{2}]", startFrameTS, startChapterIndex, startPictureIndex));
            logger.Debug(string.Format("章/補正後/終了=[EndSumFrameTS:{0},ChapterIndex:{1},PictureIndex:{2}]", endFrameTS, endChapterIndex, endPictureIndex));

            // One step per chapter in each of the two chapter loops plus four single steps (merge,
            // record append, after append, save), so the last report reaches 100%. Example:
            // chapters 3 to 5 give 3 chapters, (3 * 2) + 4 = 10 steps, each worth 10%.
            double progressMax = (((endChapterIndex - startChapterIndex) + 1) * 2) + 4;

            // 一時フォルダにダミーを出力しないとファイルの存在確認がうまく動かない。
            logger.Debug("☆☆☆映像切り取り [保存先ファイルをダミーで生成] START");
            //生成ファイルは一時フォルダに吐き出しているので移動（副作用的な処理を使用がダサい。。）
            FileUtil.Move(FileUtil.CreateTempFile(Encoding.ASCII, CommonConst.DIR_PATH_TMP, string.Empty), tempFilePath);
            logger.Debug("☆☆☆映像切り取り [保存先ファイルをダミーで生成] END");


            //一時的に作成するファイルたち
            string resultFilePath = string.Empty;

            // From here the placeholder at tempFilePath is held open by fs; the finally deletes it
            // after the using block has closed it, on success, cancellation and exception alike,
            // and only the success path then moves resultFilePath onto the same path.
            try
            {
                // fs is never written to; its open handle, shared for reading only, keeps other
                // writers off the placeholder while the cut runs.
                using (FileStream fs = new FileStream(tempFilePath, FileMode.Append, FileAccess.Write))
                {
                    logger.Debug("☆☆☆映像切り取り [画像データ⇒シリアル化用クラス] START");
                    //①動画のバイナリ化
                    CutVideoKihonInfo cutVideoKihonInfo = null;

                    // First pass: builds one CutVideoKihonInfo covering every chapter in the
                    // range, to be serialized into the record appended to the merged file.
                    for (int chapterIndex = startChapterIndex; chapterIndex <= endChapterIndex; chapterIndex++)
                    {
                        // Cancelling returns straight away; the finally still deletes the
                        // placeholder.
                        if (worker.CancellationPending == true)
                        {
                            e.Cancel = true;
                            return;
                        }

                        // Every chapter but the last is taken to its full FrameTimeSpan; only the
                        // last stops at endPictureIndex. Example: chapters 2 to 4 give delimiters
                        // span(2), span(3), endPictureIndex; a single-chapter cut gets
                        // endPictureIndex.
                        ChapterData chapter = playMoviePanel.ChapterDataList[chapterIndex];

                        // 切取対象が章内か章跨ぎかによって、切取終了地点を調整
                        int intDelimiterPictureIndex = chapterIndex == endChapterIndex ? endPictureIndex : chapter.FrameTimeSpan;

                        //　元の動画の再生時間をMP4ファイルから取得する。
                        int originalFramesTimeSpan = 0;
                        // The length is read from the MP4 itself; on any exception the chapter's
                        // own FrameTimeSpan is used instead.
                        try
                        {
                            // The filter gets a new Control of its own and is disposed as soon as
                            // Duration is read.
                            using (PlayMovieFilter pmf = new PlayMovieFilter(chapter, new Control()))
                            {
                                originalFramesTimeSpan = pmf.Duration;
                            }
                        }
                        catch
                        {
                            // 取得失敗時は章の再生時間から取得する
                            originalFramesTimeSpan = chapter.FrameTimeSpan;
                        }

                        // Only the first chapter creates the info object and passes
                        // startPictureIndex; every later chapter goes through Add with just its
                        // end point and length.
                        if (cutVideoKihonInfo == null)
                        {
                            // For model value 1 with no file selected, the chapter is taken from
                            // the list of the camera at position 0: main, left, right, or for a
                            // camera located beyond index 2 the left or right list chosen by
                            // tmpfrontLeft. If none matches, the main-list chapter stays.
                            if ((DataLibrary.CommonConst.DALVADEXModel)1 == VersionInfo.dalvadexModel && !IsFileSelected)
                            {
                                if (playMoviePanel.WhoIsMainCamera == 0)
                                {
                                    chapter = playMoviePanel.ChapterDataList[chapterIndex];
                                }
                                else if (playMoviePanel.WhoIsLeftCamera == 0)
                                {
                                    chapter = playMoviePanel.ChapterDataListLeft[chapterIndex];
                                }
                                else if (playMoviePanel.WhoIsRightCamera == 0)
                                {
                                    chapter = playMoviePanel.ChapterDataListRight[chapterIndex];
                                }
                                else if (playMoviePanel.LocateCamera(0) > 2)
                                {
                                    //前や外に表示されているカメラを接続した場合
                                    if (playMoviePanel.tmpfrontLeft)
                                    {
                                        chapter = playMoviePanel.ChapterDataListLeft[chapterIndex];
                                    }
                                    else
                                    {
                                        chapter = playMoviePanel.ChapterDataListRight[chapterIndex];
                                    }
                                }
                            }
                            // The first chapter's video info decides whether the source is itself
                            // a cut video.
                            VideoInfo pictureData = chapter.GetPictureData(true).Video;
                            // A cut-video source keeps its own overlay flags, so the dialog's
                            // check boxes are ignored for it.
                            if (pictureData.IsCutVideo)
                            {
                                cutVideoKihonInfo =
                                    new CutVideoKihonInfo(
                                        // カメトトークから切り出したものは日時（どの日時かは同じルール）とスピード情報を常時おりこむ
                                        pictureData,
                                        startPictureIndex
                                        , intDelimiterPictureIndex
                                        , originalFramesTimeSpan
                                        , pictureData.IsDatetime
                                        , pictureData.IsSpeed
                                        , pictureData.IsAcceleration
                                        , pictureData.IsPoint
                                        );
                            }
                            else
                            {
                                // Otherwise the overlay flags come from the export dialog.
                                cutVideoKihonInfo =
                                    new CutVideoKihonInfo(
                                        pictureData
                                        , startPictureIndex
                                        , intDelimiterPictureIndex
                                        , originalFramesTimeSpan
                                        , chkDatetime
                                        , chkSpeed
                                        , chkAcceleration
                                        , chkPoint
                                        );
                            }
                        }
                        else
                        {
                            // Later chapters always use the main ChapterDataList, whatever camera
                            // the first chapter came from.
                            cutVideoKihonInfo.Add(chapter.GetPictureData(true).Video, intDelimiterPictureIndex, originalFramesTimeSpan);
                        }

                        //プログレスバーをインクリメントする
                        worker.ReportProgress((int)((dblProgressInc = dblProgressInc + 1) / progressMax * 100), Resources.ReportProgressCuttingVideo);

                    }
                    logger.Debug("☆☆☆映像切り取り [画像データ⇒シリアル化用クラス] END");


                    // Temporary cut parts in chapter order, which is the order MargeMovie joins
                    // them in.
                    IList<string> pathMp4List = new List<string>();

                    //②動画のカット作成
                    for (int chapterIndex = startChapterIndex; chapterIndex <= endChapterIndex; chapterIndex++)
                    {
                        // Second pass: cuts each chapter to a temporary MP4 with ASS subtitles
                        // burned in.
                        logger.Debug("☆☆☆映像切り取り [MP4 ＋ 字幕ファイル(ass形式) ⇒ 字幕付き動画ファイル(切取り済み)] START：" + (chapterIndex - startChapterIndex + 1).ToString() + "/" + (endChapterIndex - startChapterIndex + 1).ToString() + "件目");

                        if (worker.CancellationPending == true)
                        {
                            e.Cancel = true;
                            return;
                        }

                        // This pass always reads the main ChapterDataList; the camera switch above
                        // only affects the metadata.
                        ChapterData chapter = playMoviePanel.ChapterDataList[chapterIndex];

                        String strAssData = null;

                        // Subtitles are built only when at least one overlay is wanted; otherwise
                        // null goes to SaveAssSubtitleMovie.
                        if (chkDatetime == true || chkSpeed == true || chkAcceleration == true || chkPoint == true)
                        {
                            strAssData = CreateAssSubtitle(chapter, chkDatetime, chkSpeed, chkAcceleration, chkPoint);
                        }

                        //開始ストップウォッチ
                        int? startSecMillSec = null;
                        // A start time is passed only for the first chapter, converted from the
                        // timeline position by GetMovieTimeStamp; middle chapters get null at both
                        // ends.
                        if (chapterIndex == startChapterIndex)
                        {
                            startSecMillSec = (int)PictureDataUtil.GetMovieTimeStamp(playMoviePanel.ChapterDataList, startFrameTS);
                        }

                        //終了ストップウォッチ
                        int? endSecMillSec = null;
                        // An end time is passed only for the last chapter, so a single-chapter cut
                        // gets both a start and an end time.
                        if (chapterIndex == endChapterIndex)
                        {
                            endSecMillSec = (int)PictureDataUtil.GetMovieTimeStamp(playMoviePanel.ChapterDataList, endFrameTS);
                        }

                        // Each part gets a random file name in the temporary folder, with the
                        // extension changed to MP4 on the next line.
                        string tmpMp4FilePath = FileUtil.CombinePath(CommonConst.DIR_PATH_TMP, Path.GetRandomFileName());
                        tmpMp4FilePath = Path.ChangeExtension(tmpMp4FilePath, FileUtil.EXTENSION_MP4);
                        // A false return counts as a cancellation when one is pending, because
                        // stopping the worker can make the cut fail; otherwise it is thrown as a
                        // cut failure.
                        if (ffmpegMovieCut.SaveAssSubtitleMovie(chapter.PathMp4, strAssData, startSecMillSec, endSecMillSec, tmpMp4FilePath) == false)
                        {
                            if (worker.CancellationPending == true)
                            {
                                e.Cancel = true;
                                return;
                            }
                            else
                            {
                                throw new Exception(Resources.ErrorFailedCut);
                            }
                        }
                        // Only parts that were written successfully are listed for merging.
                        pathMp4List.Add(tmpMp4FilePath);

                        //プログレスバーをインクリメントする
                        worker.ReportProgress((int)((dblProgressInc = dblProgressInc + 1) / progressMax * 100), Resources.ReportProgressCuttingVideo);
                        logger.Debug("☆☆☆映像切り取り [MP4 ＋ 字幕ファイル(ass形式) ⇒ 字幕付き動画ファイル(切取り済み)] END：" + (chapterIndex - startChapterIndex + 1).ToString() + "/" + (endChapterIndex - startChapterIndex + 1).ToString() + "件目");
                    }

                    // Checked again so a cancel arriving during the last cut skips the merge.
                    if (worker.CancellationPending == true)
                    {
                        e.Cancel = true;
                        return;
                    }

                    //③切り取った動画の結合
                    logger.Debug("☆☆☆映像切り取り [字幕付き動画ファイル(切取り済み) 複数ファイル ⇒ 動画結合] START");

                    // The merged output goes to a new random MP4 path in the temporary folder; it
                    // becomes the export file only after the final move.
                    resultFilePath = FileUtil.CombinePath(CommonConst.DIR_PATH_TMP, Path.GetRandomFileName());
                    resultFilePath = Path.ChangeExtension(resultFilePath, FileUtil.EXTENSION_MP4);

                    //プログレスバーをインクリメントする
                    worker.ReportProgress((int)((dblProgressInc = dblProgressInc + 1) / progressMax * 100), Resources.ReportProgressCombining);

                    //動画の結合
                    if (ffmpegMovieCut.MargeMovie(pathMp4List.ToArray(), resultFilePath) == false)
                    {
                        // As with the cut, a failed merge with a pending cancel ends as a
                        // cancellation, not as an error.
                        if (worker.CancellationPending == true)
                        {
                            e.Cancel = true;
                            return;
                        }
                        else
                        {
                            throw new Exception(Resources.ErrorFailedCombining);
                        }
                    }

                    logger.Debug("☆☆☆映像切り取り [字幕付き動画ファイル(切取り済み) 複数ファイル ⇒ 結合動画] END");

                    // Last cancel point before the metadata record is appended.
                    if (worker.CancellationPending == true)
                    {
                        e.Cancel = true;
                        return;
                    }
                    logger.Debug("☆☆☆映像切り取り [シリアル化用クラス ⇒ バイナリ化して結合動画に追記] START");

                    //プログレスバーをインクリメントする
                    worker.ReportProgress((int)((dblProgressInc = dblProgressInc + 1) / progressMax * 100), Resources.ReportProgressCuttingVideo);

                    // The record is appended after the merged video data, as a 32-bit size, a
                    // four-character key, the SettingInfo file info bytes and the serialized cut
                    // info.
                    using (FileStream fsResult = new FileStream(resultFilePath, FileMode.Append, FileAccess.Write))
                    {
                        byte[] bKey = Encoding.ASCII.GetBytes("udat");
                        byte[] bKihonData = new SettingInfo().FileInfoData;
                        byte[] bSimpleRead = CutVideoUtility.WriteBinaryData(cutVideoKihonInfo);

                        // The size counts its own 4 bytes. Example: key 4 bytes, file info 100 and
                        // cut info 200 give 4 + 4 + 100 + 200 = 308.
                        byte[] bLen = BitConverter.GetBytes((uint)(4 + bKey.Length + bKihonData.Length + bSimpleRead.Length));
                        // BitConverter yields the machine's byte order; reversing it on a
                        // little-endian machine stores the size big-endian, so 308 is written as
                        // 00 00 01 34.
                        Array.Reverse(bLen, 0, 4);

                        // The write order must match the size above: size, key, file info, cut
                        // info.
                        fsResult.Write(bLen, 0, bLen.Length);
                        fsResult.Write(bKey, 0, bKey.Length);
                        fsResult.Write(bKihonData, 0, bKihonData.Length);
                        fsResult.Write(bSimpleRead, 0, bSimpleRead.Length);
                    }
                    logger.Debug("☆☆☆映像切り取り [シリアル化用クラス ⇒ バイナリ化して結合動画に追記] END");

                    //プログレスバーをインクリメントする
                    worker.ReportProgress((int)((dblProgressInc = dblProgressInc + 1) / progressMax * 100), Resources.ReportProgressCuttingVideo);
                    System.Threading.Thread.Sleep(400);

                    // A cancel here still discards the finished result: the placeholder is deleted
                    // and resultFilePath is not moved to the export path.
                    if (worker.CancellationPending == true)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
            finally
            {
                //不要ファイルを削除する
                File.Delete(tempFilePath);
            }

            // 処理の結果
            e.Result = DialogResult.OK;
            //プログレスバーをインクリメントする
            worker.ReportProgress((int)((dblProgressInc = dblProgressInc + 1) / progressMax * 100), Resources.ReportProgressSave);

            //ファイル移動
            FileUtil.Move(resultFilePath, tempFilePath);

            logger.Debug("★★★映像切り取り END");
        }

        /// <summary>
        /// Keeps the cut button's checked state equal to the panel's frame selection, whatever
        /// state the click set.
        /// </summary>
        private void btnCut_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                btnCut.Checked = playMoviePanel.SelectFrame;
                // For model value 1 with no file selected, the playback-screen button and both
                // change-to-main buttons are disabled while a frame range is selected and enabled
                // again once it is cleared.
                if ((DataLibrary.CommonConst.DALVADEXModel)1 == VersionInfo.dalvadexModel && !fileSelected)
                {
                    if (playMoviePanel.SelectFrame)
                    {
                        IsBtnPlayBackScreenEnabled = false;
                        playMovieCtrlR.IsChangeToMainBtnEnabled = false;
                        playMovieCtrlIV.IsChangeToMainBtnEnabled = false;
                    }
                    else
                    {
                        IsBtnPlayBackScreenEnabled = true;
                        playMovieCtrlR.IsChangeToMainBtnEnabled = true;
                        playMovieCtrlIV.IsChangeToMainBtnEnabled = true;
                    }
                }
                // Labels and top buttons are refreshed after the state change in both cases.
                UpdateDateTimeLabel();
                UpdateTopButtons();
            }
            catch (Exception ex)
            {
                // Any exception is logged as a warning with the method name, its details are
                // logged at debug level, and its message is shown to the user.
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region btnSnapShot
        /// <summary>
        /// Pauses playback and exports the current frame as a still image, with optional overlays,
        /// to a folder picked in ExportPictureDialog.
        /// </summary>
        private void btnSnapShot_Click(object sender, EventArgs e)
        {
            try
            {
                playMoviePanel.Pause();
                // The frame's video info is read once; IsCutVideo controls both the dialog's mode
                // and whether the overlay choices are saved.
                VideoInfo picData = playMoviePanel.CurrentPictureData.Video;
                using (ExportPictureDialog exportPictureDialog = new ExportPictureDialog(dispMode, picData.IsCutVideo))
                {
                    exportPictureDialog.PathExport = Settings.Default.pathDirSnapShot;
                    exportPictureDialog.ChkDatetime = Settings.Default.expDlgDatetime;
                    exportPictureDialog.ChkSpeed = Settings.Default.expDlgSpeed;
                    exportPictureDialog.ChkAcceleration = Settings.Default.expDlgAcceleration;
                    exportPictureDialog.ChkPoint = Settings.Default.expDlgPoint;
                    // The dialog opens with its top-left corner at the snapshot button's screen
                    // position.
                    exportPictureDialog.Location = btnSnapShot.PointToScreen(new Point(0, 0));
                    // 処理中止の場合はfalse
                    if (exportPictureDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // The overlay check states are stored as preferences only for non-cut
                        // sources, so a cut video's fixed flags leave the saved choices unchanged.
                        if (!picData.IsCutVideo)
                        {
                            Settings.Default.expDlgDatetime = exportPictureDialog.ChkDatetime;
                            Settings.Default.expDlgSpeed = exportPictureDialog.ChkSpeed;
                            Settings.Default.expDlgAcceleration = exportPictureDialog.ChkAcceleration;
                            Settings.Default.expDlgPoint = exportPictureDialog.ChkPoint;
                        }
                        // The chosen folder is always remembered, whatever the source.
                        Settings.Default.pathDirSnapShot = exportPictureDialog.PathExport;
                        try
                        {
                            // A failed save is caught here so the user sees the failed-to-save
                            // message rather than the raw exception text, and the success message
                            // is skipped.
                            SavePictureCapture(
                                exportPictureDialog.PathExport
                                , exportPictureDialog.ChkDatetime
                                , exportPictureDialog.ChkSpeed
                                , exportPictureDialog.ChkAcceleration
                                , exportPictureDialog.ChkPoint);
                        }
                        catch (Exception ex)
                        {
                            Loggers logger = new Loggers();
                            logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                            logger.Debug(ex);
                            MessageBox.Show(Resources.MessageBoxFailedToSave, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        // Reached only when SavePictureCapture returned without an exception.
                        MessageBox.Show(Resources.MessageBoxSave, Resources.MessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions outside the save itself, such as from the dialog or playback, show
                // their own message.
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region btnZoom
        /// <summary>
        /// The zoom button only opens the zoom combo box; the zoom change happens in
        /// cmbZoom_SelectedIndexChanged.
        /// </summary>
        private void btnZoom_Click(object sender, EventArgs e)
        {
            cmbZoom.Visible = true;
            cmbZoom.Select();
            cmbZoom.DroppedDown = true;
        }

        private void btnZoom_CheckedChanged(object sender, EventArgs e)
        {
            // The button's checked state follows the panel's real zoom state, not the click.
            btnZoom.Checked = playMoviePanel.IsZoom();
            UpdateTopButtons();
        }

        /// <summary>
        /// Owner-draws each zoom list item as an image: indexes 0 to 4 map to the five zoom images,
        /// and the click variants are used for the highlighted item.
        /// </summary>
        private void cmbZoom_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Default image for any index outside 0 to 4, such as -1 when there is no item to
            // draw.
            Image img = Resources.button_zoom_10;
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                switch (e.Index)
                {
                    case 0:
                        img = Resources.button_zoom_10_click;
                        break;
                    case 1:
                        img = Resources.button_zoom_20_click;
                        break;
                    case 2:
                        img = Resources.button_zoom_30_click;
                        break;
                    case 3:
                        img = Resources.button_zoom_40_click;
                        break;
                    case 4:
                        img = Resources.button_zoom_50_click;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (e.Index)
                {
                    case 0:
                        img = Resources.button_zoom_10;
                        break;
                    case 1:
                        img = Resources.button_zoom_20;
                        break;
                    case 2:
                        img = Resources.button_zoom_30;
                        break;
                    case 3:
                        img = Resources.button_zoom_40;
                        break;
                    case 4:
                        img = Resources.button_zoom_50;
                        break;
                }
            }
            // The whole source image is scaled into the item's bounds.
            e.Graphics.DrawImage(img, e.Bounds, new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Applies the chosen zoom factor to the movie panel.
        /// </summary>
        private void cmbZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Binding a DataSource raises this event before ValueMember is set; that call is
                // ignored.
                if (cmbZoom.ValueMember == string.Empty)
                {   // DataSource直後にSelectedIndexChangedを実行される対応
                    return;
                }
                // SelectedValue must be a boxed double; any other type makes the cast throw, and
                // the catch below reports it.
                if ((double)cmbZoom.SelectedValue == 1d)
                {
                    // A factor of exactly 1 resets the scale instead of scaling by 1.
                    playMoviePanel.ResetScale();
                }
                else
                {
                    playMoviePanel.ChangeScale((double)cmbZoom.SelectedValue);
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The combo box is hidden only when it is visible and focused, and focus then goes back to
        /// the zoom button.
        /// </summary>
        private void cmbZoom_DropDownClosed(object sender, EventArgs e)
        {
            // コンボボックスを表示していてフォーカスがある場合に選択状態を解除する
            if (cmbZoom.Visible && cmbZoom.Focused)
            {
                cmbZoom.Visible = false;
                btnZoom.Select();
            }
        }

        /// <summary>
        /// Losing focus always hides the combo box, so it only shows while in use.
        /// </summary>
        private void cmbZoom_Leave(object sender, EventArgs e)
        {
            cmbZoom.Visible = false;
            btnZoom.Select();
        }
        #endregion

        #region btnStopWatch
        /// <summary>
        /// Shows or hides the modeless stopwatch dialog to match the toggle button;
        /// stopWatchDialog_VisibleChanged feeds changes back, keeping the two in step.
        /// </summary>
        private void btnStopWatch_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (btnStopWatch.Checked)
                {
                    if (!stopWatchDialog.Visible)
                    {
                        // ストップウォッチ用ダイアログを表示する
                        if (!stopWatchDialog.IsLoaded)
                        {
                            // The dialog is placed at the right panel's padded top-left corner
                            // only before its first load, so a position the user moved it to is
                            // kept.
                            stopWatchDialog.Location = pnlRight.PointToScreen(new Point(pnlRight.Padding.Left, pnlRight.Padding.Top));
                        }
                        // Shown with this form as owner.
                        stopWatchDialog.Show(this);
                    }
                    // Runs even when the dialog is already visible, so checking the button again
                    // brings the dialog to focus.
                    stopWatchDialog.Select();
                }
                else
                {
                    // Hiding raises VisibleChanged, which sets the button's checked state back to
                    // false.
                    stopWatchDialog.Hide();
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void stopWatchDialog_VisibleChanged(object sender, EventArgs e)
        {
            // Closing or hiding the dialog by other means unchecks the button; the resulting Hide
            // call from btnStopWatch_CheckedChanged finds the dialog already hidden.
            btnStopWatch.Checked = stopWatchDialog.Visible;
        }
        #endregion

        #region btnGoogleEarth
        /// <summary>
        /// Pauses playback and exports the position track as a KMZ file for Google Earth to a path
        /// picked in a save dialog, then offers to open it.
        /// </summary>
        private void btnGoogleEarth_Click(object sender, EventArgs e)
        {
            try
            {
                playMoviePanel.Pause();
                // Nothing is exported while the player is not ready.
                if (playMoviePanel.PlayStatus == CommonConst.PlayStatus.NotReady)
                {
                    return;
                }

                string path;
                string basename;
                // The folder of the last export is used as the start folder if it still exists,
                // else the default Google Earth folder.
                FileUtil.GetFileName(Settings.Default.pathDirGoogleEarth, out path, out basename);
                saveFileDialog.InitialDirectory = Directory.Exists(path) ? path : CommonConst.DIR_PATH_GOOGLEEARTH;
                // The name is cleared so the dialog does not suggest a previous file name.
                saveFileDialog.FileName = string.Empty;
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The full chosen path is stored; its folder becomes the start folder next
                    // time.
                    Settings.Default.pathDirGoogleEarth = saveFileDialog.FileName;
                    string expPath = saveFileDialog.FileName;


                    // For event playback, the MoveProtectInfo of the event grid's current row
                    // finds the chapters and the event position to export around.
                    if (playMoviePanel.PlayType == CommonConst.PlayType.Event)
                    {
                        // Assumes the event grid has a current row bound to a DataRowView;
                        // otherwise the exception is reported by the catch below.
                        MoveProtectInfo moveProtectInfo = (MoveProtectInfo)((DataRowView)dgvEvent.Rows[dgvEvent.CurrentRow.Index].DataBoundItem).Row[colEventMoveProtectInfo];
                        List<ChapterData> chapters;
                        int eventIndex, eventChapterIndex, eventPictureIndex;
                        cardData.GetEventChapter(moveProtectInfo, out chapters, out eventIndex, out eventChapterIndex, out eventPictureIndex);
                        // GoogleEarth用のkmzファイルを作成する
                        KmlUtil.ExportKmz(chapters, eventChapterIndex, eventPictureIndex, moveProtectInfo, expPath);
                    }
                    else if (playMoviePanel.PlayType == CommonConst.PlayType.Surveillance)
                    {
                        // Surveillance playback works the same way using the surveillance grid's
                        // current row.
                        MoveProtectInfo moveProtectInfo = (MoveProtectInfo)((DataRowView)dgvSurveillance.Rows[dgvSurveillance.CurrentRow.Index].DataBoundItem).Row[colSurveillanceMoveProtectInfo];
                        List<ChapterData> chapters;
                        int eventIndex, surveillanceChapterIndex, surveillancePictureIndex;
                        cardData.GetSurveillanceChapter(moveProtectInfo, out chapters, out eventIndex, out surveillanceChapterIndex, out surveillancePictureIndex);
                        // GoogleEarth用のkmzファイルを作成する
                        KmlUtil.ExportKmz(chapters, surveillanceChapterIndex, surveillancePictureIndex, moveProtectInfo, expPath);
                    }
                    else
                    {
                        // GoogleEarth用のkmzファイルを作成する
                        KmlUtil.ExportKmz(playMoviePanel.ChapterDataList, expPath);
                        // In other playback modes the main list is exported first; for model value
                        // 1 with no file selected, a second export of the list for the camera at
                        // position 0 then writes to the same path.
                        if ((DataLibrary.CommonConst.DALVADEXModel)1 == VersionInfo.dalvadexModel && !IsFileSelected)
                        {
                            if (playMoviePanel.WhoIsMainCamera == 0)
                            {
                                // GoogleEarth用のkmzファイルを作成する
                                KmlUtil.ExportKmz(playMoviePanel.ChapterDataList, expPath);
                            }
                            else if (playMoviePanel.WhoIsLeftCamera == 0)
                            {
                                // GoogleEarth用のkmzファイルを作成する
                                KmlUtil.ExportKmz(playMoviePanel.ChapterDataListLeft, expPath);
                            }
                            else if (playMoviePanel.WhoIsRightCamera == 0)
                            {
                                // GoogleEarth用のkmzファイルを作成する
                                KmlUtil.ExportKmz(playMoviePanel.ChapterDataListRight, expPath);
                            }
                            else if (playMoviePanel.LocateCamera(0) > 2)
                            {
                                //前や外に表示されているカメラを接続した場合
                                if (playMoviePanel.tmpfrontLeft)
                                {
                                    // GoogleEarth用のkmzファイルを作成する
                                    KmlUtil.ExportKmz(playMoviePanel.ChapterDataListLeft, expPath);
                                }
                                else
                                {
                                    // GoogleEarth用のkmzファイルを作成する
                                    KmlUtil.ExportKmz(playMoviePanel.ChapterDataListRight, expPath);
                                }
                            }
                        }
                    }

                    // No is the default button, so pressing Enter does not launch the file.
                    if (MessageBox.Show(Resources.MessageBoxQuestionGE, Resources.MessageBoxQuestionTilteGE,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        // プロセスを生成
                        FileUtil.CreateProcess(expPath);
                    }
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 地図マーカー
        /// <summary>
        /// Selects the trip, event or surveillance item for a clicked map marker and switches to
        /// its tab; out-of-range indexes are ignored.
        /// </summary>
        private void webMapControl_MarkerClick(object sender, MapEventArgs e)
        {
            // isLoading is forced true while grids and tabs change, and its earlier value is
            // restored in finally, even on an early return or an exception.
            bool tmp = isLoading;
            isLoading = true;
            try
            {
                if (e.Marker == MarkerType.Chapter)
                {
                    // The trip index must be a valid row of the recordings grid.
                    if (0 <= e.TripIndex && e.TripIndex < dgvRec.Rows.Count)
                    {
                        // If a movie with chapters is playing and the clicked trip is already
                        // selected, only the chapter tab is told which chapter to show; the movie
                        // is not reloaded.
                        if ((playMoviePanel.PlayType == CommonConst.PlayType.Movie && playMoviePanel.ChapterDataList.Count > 0) && dgvRec.Rows[e.TripIndex].Selected)
                        { // 地点選択表示
                            if (0 <= e.ChapterIndex && e.ChapterIndex < dgvChapter.Rows.Count)
                            { // 章タブへ通知
                                // Notifies the chapter tab, identified by "C", of the chapter
                                // index, which was checked against the chapter grid.
                                notifyTabInfo("C", e.ChapterIndex);

                            }
                        }
                        else if (!ChangeRecSelectRow(e.TripIndex, e.ChapterIndex)) //動画再生
                        {
                            // If the trip selection cannot be changed, the handler stops without
                            // switching tabs.
                            return;
                        }
                        // Reached from both branches above, so the chapter tab opens after either
                        // a chapter notice or a trip change.
                        tabControl.SelectedTab = tabChapter;
                    }
                }
                else if (e.Marker == MarkerType.Event)
                {
                    if (0 <= e.EventIndex && e.EventIndex < dgvEvent.Rows.Count)
                    {
                        // The event tab opens only if the event row was really selected.
                        if (ChangeEventSelectRow(e.EventIndex))
                        {
                            tabControl.SelectedTab = tabEvent;
                        }
                    }
                }
                else if (e.Marker == MarkerType.Surveillance)
                {
                    if (0 <= e.EventIndex && e.EventIndex < dgvSurveillance.Rows.Count)
                    {
                        // The surveillance tab opens only if the surveillance row was really
                        // selected.
                        if (ChangeSurveillanceSelectRow(e.EventIndex))
                        {
                            tabControl.SelectedTab = tabSurveillance;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Restores the caller's loading flag rather than setting it to false.
                isLoading = tmp;
            }
        }
        #endregion

        #region ZoomButtons
        /// <summary>
        /// Keeps the zoom button and combo box in step when the panel's zoom changes by any means.
        /// </summary>
        private void playMoviePanel_ChangeZoomState(object sender, EventArgs e)
        {
            btnZoom.Checked = playMoviePanel.IsZoom();
            if (!playMoviePanel.IsZoom())
            {
                // When zoom is off, the combo box goes back to its first item; if the index really
                // changes, cmbZoom_SelectedIndexChanged runs with that item's value.
                cmbZoom.SelectedIndex = 0;
            }
            // Top buttons are refreshed in both cases.
            UpdateTopButtons();
        }
        #endregion

        #region 再生状態の変更
        /// <summary>
        /// Refreshes buttons, graphs and form title whenever the panel's play state changes.
        /// </summary>
        private void playMoviePanel_ChangePlayState(object sender, EventArgs e)
        {
            try
            {
                UpdateTopButtons();
                // Entering Play refreshes the graphs fully; any other state updates them without
                // refreshing.
                if (playMoviePanel.PlayStatus == CommonConst.PlayStatus.Play)
                { // 再生状態
                    // Model value 1 with no file selected uses the DALVADEX graph update; every
                    // other case uses the standard one.
                    if ((DataLibrary.CommonConst.DALVADEXModel)1 == VersionInfo.dalvadexModel && !IsFileSelected)
                    {
                        UpdateGraphs22DALVADEX(true);                              // モード変更時はリフレッシュする
                    }
                    else
                    {
                        UpdateGraphs(true);                              // モード変更時はリフレッシュする
                    }
                }
                else
                {
                    if ((DataLibrary.CommonConst.DALVADEXModel)1 == VersionInfo.dalvadexModel && !IsFileSelected)
                    {                            // インデックス変更時はリフレッシュしない
                        UpdateGraphs22DALVADEX(false);
                    }
                    else
                    {
                        UpdateGraphs(false);
                    }
                }
                // The title is updated last, after the buttons and graphs.
                UpdateFormTitle();
            }
            catch (Exception ex)
            {
                Loggers logger = new Loggers();
                logger.Warn(string.Format("{0} {1}:{2}", Loggers.GetMethodName(), Resources.WARNING, ex.Message));
                logger.Debug(ex);
                MessageBox.Show(ex.Message, Resources.MessageBoxWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}
