/*
 * Refreshes the main form's playback views from the movie panel's current position: speed meters,
 * line and circle charts, GPS icon, map car marker and route polylines, toolbar buttons, date
 * label, window title, and the trip, chapter, event and surveillance lists with their map markers.
 * Both graph updaters resolve a map position in stages: first the latest enabled summary frame,
 * then earlier chapters, then any chapter of the list, treating a (0, 0) coordinate as no fix. The
 * isMapZoomAndCenter field is shared: whichever method first places a position applies the saved
 * zoom once and raises the flag. The list updaters fill DataTables and attach thumbnail handlers,
 * then the marker builders read the bound grid rows back to place map markers.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Data;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using Microsoft.Win32.SafeHandles;

using static DataLibrary.CommonConst;
using DataLibrary.Db.Types;
using DataLibrary.Util;
using DataLibrary.Pictures.Types;
using DataLibrary.Setting.Types;
using SportsDriveRecorder;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Properties;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;

using ICSharpCode.SharpZipLib.Zip;
using WebMapControl;

namespace SportsDriveRecorder
{
    public partial class frmMain : System.Windows.Forms.Form
    {
 
        /// <summary>
        /// グラフの更新
        /// </summary>
        /// <param name="isSpeedMeterAnimation">速度メーターの針をアニメーションさせる為のフラグ</param>
        private void UpdateGraphs(bool isSpeedMeterAnimation)
        {

            // With no picture loaded, every view is reset and the method returns before any frame
            // lookup, because the lookups below dereference CurrentPictureData.
            if (playMoviePanel.CurrentPictureData == null)
            {

                // 最初は落ちる
                lineChart.SetContents(null);
                circleChart.SetContents(null);
                sMeterAnalog.ClearContents();
                sMeterDigital.ClearContents();
                sMeterMPHAnalog.ClearContents();
                sMeterMPHDigital.ClearContents();
                // The GPS icon shows off whenever there is nothing to report.
                pctGps.Image = Resources.parts_gps_off;

                return;

            }

            // 現在のフレームを取得
            VideoFrame videoFrame = PictureDataUtil.GetCameraFrame(playMoviePanel.ChapterDataList, playMoviePanel.Value);

            // サマリーフレームを検索
            VideoFrame summaryFrame = null;
            // Finds the summary frame, which is the enabled camera-0 frame with the largest key
            // not past CurrentFrame. Any exception leaves summaryFrame null, so the fallbacks
            // below supply a position instead of the update failing.
            try
            {
                // Example: keys 0, 30, 60 and 90 with CurrentFrame 70 and frame 60 disabled give
                // the list {0, 30}, so frame 30 is chosen.
                List<int> list = playMoviePanel.CurrentPictureData.Video.GetCameraFrames(0).Where(info => (info.Key <= playMoviePanel.CurrentFrame && info.Value.Ex.IsFrameEnable)).Select(info => info.Key).ToList();

                // An empty list means no enabled frame has been reached yet, and Max would throw
                // on it.
                if (list.Count > 0)
                {
                    summaryFrame = playMoviePanel.CurrentPictureData.Video.GetCameraFrames(0)[list.Max()];
                }
            }
            catch (Exception ex)
            {

            }


            // (0, 0) is the no-fix value for every test below; a position counts as found when
            // either coordinate is non-zero.
            Location location = new Location(0, 0);
            // The direction icon and GPS flag come only from the summary frame; every fallback
            // position keeps ICON_NONE and false.
            IconId iconId = IconId.ICON_NONE;

            // Iconフラグ
            bool iconFlag = false;

            if (summaryFrame != null)
            {

                // A summary frame with both coordinates zero is passed over, which leaves the
                // chapter searches to supply a position.
                if (summaryFrame.Longitude != 0 || summaryFrame.Latitude != 0)
                {

                    location.Longitude = summaryFrame.Longitude;
                    location.Latitude = summaryFrame.Latitude;
                    iconId = summaryFrame.Ex.Direction;
                    iconFlag = summaryFrame.GPS;

                }

            }

            // Walks backwards through the earlier chapters, nearest first, and takes the first one
            // whose frame from GetCameraFrames(0, GetFrameTimeSpan, true) has a non-zero
            // coordinate.
            if (location.Longitude == 0 && location.Latitude == 0)
            {

                // タイトル検索
                ChapterData prevChapter = playMoviePanel.CurrentChapterData.PrevChapterData;
                while (prevChapter != null)
                {

                    // GetPictureData(false) may return null here; such chapters are skipped and
                    // the walk continues with the one before.
                    PictureData pictureData = prevChapter.GetPictureData(false);

                    if (pictureData != null)
                    {

                        VideoFrame videoFrame2 = pictureData.Video.GetCameraFrames(0, pictureData.GetFrameTimeSpan, true);

                        if (videoFrame2.Longitude != 0 || videoFrame2.Latitude != 0)
                        {

                            location.Longitude = videoFrame2.Longitude;
                            location.Latitude = videoFrame2.Latitude;
                            break;

                        }

                    }
                    // A chapter with no predecessor ends the walk with the location still zero.
                    prevChapter = prevChapter.PrevChapterData;

                }

            }

            // どうしてもだめならトリップやチャプターを検索
            if (location.Longitude == 0 && location.Latitude == 0)
            {

                // Last resort: scans the whole chapter list from its start and takes the first
                // chapter that has a position, whether it lies before or after the current one.
                foreach (ChapterData chapter in playMoviePanel.ChapterDataList)
                {

                    int tmpLongitude = 0, tmpLatitude = 0;

                    // 緯度経度を取得
                    VrecMoveManagerInfo vrecMoveManagerInfo = chapter.VrecMoveManagerInfo;

                    // VrecMoveManagerInfo is used directly when present; otherwise the chapter's
                    // picture data is loaded with GetPictureData(true) and its frame at 0 is read.
                    if (vrecMoveManagerInfo == null)
                    {
                        VideoFrame videoFrame3 = chapter.GetPictureData(true).Video.GetCameraFrames(0, 0, false);
                        tmpLongitude = videoFrame3.Longitude;
                        tmpLatitude = videoFrame3.Latitude;
                    }
                    else
                    {
                        tmpLongitude = vrecMoveManagerInfo.Longitude;
                        tmpLatitude = vrecMoveManagerInfo.Latitude;
                    }

                    // The first chapter with a non-zero coordinate ends the scan.
                    if (tmpLongitude != 0 || tmpLatitude != 0)
                    {

                        location.Longitude = tmpLongitude;
                        location.Latitude = tmpLatitude;
                        break;

                    }

                }

            }

            // Only a found position reaches the map; with none, DrawMyCar is not called at all.
            if (location.Longitude != 0 || location.Latitude != 0)
            {

                // Stored integer coordinates pass through KmlUtil.ConvS2D with 6 before reaching
                // the map, as in every map call in this file.
                double lat = KmlUtil.ConvS2D(location.Latitude, 6);
                double lng = KmlUtil.ConvS2D(location.Longitude, 6);

                webMapControl.DrawMyCar(lat, lng, iconId, iconFlag);

                // The saved zoom is applied once; after isMapZoomAndCenter is raised here or by
                // CreateMapChapterPoint, later calls skip SetZoom.
                if (!isMapZoomAndCenter)
                {
                    webMapControl.SetZoom(Settings.Default.iniMapZoom);
                    isMapZoomAndCenter = true;
                }

            }

            // 再生中か判定
            if (playMoviePanel.IsSettingRatePlay)
            {
                // Speed
                if (speedMeter == SpeedMeterType.RoundMeter)
                {
                    // The needle animation flag is passed through only while IsSettingRatePlay is
                    // true; otherwise the meters are set with false. Only the analog and digital
                    // pair for the chosen speedMeter type is updated, and the other pair keeps its
                    // contents.
                    sMeterAnalog.SetContents(videoFrame, isSpeedMeterAnimation);
                    sMeterDigital.SetContents(videoFrame, isSpeedMeterAnimation);
                }
                else
                {
                    sMeterMPHAnalog.SetContents(videoFrame, isSpeedMeterAnimation);
                    sMeterMPHDigital.SetContents(videoFrame, isSpeedMeterAnimation);
                }

            }
            else
            {
                // Speed
                if (speedMeter == SpeedMeterType.RoundMeter)
                {
                    sMeterAnalog.SetContents(videoFrame, false);
                    sMeterDigital.SetContents(videoFrame, false);
                }
                else
                {
                    sMeterMPHAnalog.SetContents(videoFrame, false);
                    sMeterMPHDigital.SetContents(videoFrame, false);
                }
            }

            // 進捗度を更新
            lineChart.Value = playMoviePanel.Value;
            // The line chart value and the circle marker both follow the panel's Value; the circle
            // also receives PlayStatus.
            circleChart.SetMarkerValue(playMoviePanel.Value, playMoviePanel.PlayStatus);

            // The GPS icon reflects the current frame, not the summary frame used for the map
            // position.
            if (videoFrame.GPS)
            {
                pctGps.Image = Resources.parts_gps_on;
            }
            else
            {
                pctGps.Image = Resources.parts_gps_off;
            }

        }

        /// <summary>
        /// Variant of UpdateGraphs for multi-camera playback that drives every view from whichever
        /// stream is shown on the front screen. Streams are checked in the order main, left, right.
        /// If none of them holds the front screen and LocateCamera returned more than 2,
        /// tmpfrontLeft picks left or right. Below 3 the map position comes from the summary-frame
        /// search with its fallbacks; from 3 up it comes from the current frame alone. Frame
        /// lookups are shifted by LineChartHosei.
        /// </summary>
        private void UpdateGraphs22DALVADEX(bool isSpeedMeterAnimation)
        {
            PictureData tmpPictureData = null;
            List<ChapterData> tmpChapterDataList = null;

            int tmpCurrentFrame = 0;

            // cameraType decides both the last selection branch and, further down, which
            // map-position rule applies.
            int cameraType = playMoviePanel.LocateCamera(CameraScreen.SCREEN_FRONT);

            if (playMoviePanel.WhoIsMainCamera == CameraScreen.SCREEN_FRONT)
            {
                tmpPictureData = playMoviePanel.CurrentPictureData;
                tmpChapterDataList = playMoviePanel.ChapterDataList;
                tmpCurrentFrame = playMoviePanel.CurrentFrame;
            }
            else if (playMoviePanel.WhoIsLeftCamera == CameraScreen.SCREEN_FRONT)
            {
                tmpPictureData = playMoviePanel.CurrentPictureDataLeft;
                tmpChapterDataList = playMoviePanel.ChapterDataListLeft;
                tmpCurrentFrame = playMoviePanel.CurrentFrameLeft;
            }
            else if (playMoviePanel.WhoIsRightCamera == CameraScreen.SCREEN_FRONT)
            {
                tmpPictureData = playMoviePanel.CurrentPictureDataRight;
                tmpChapterDataList = playMoviePanel.ChapterDataListRight;
                tmpCurrentFrame = playMoviePanel.CurrentFrameRight;
            }
            else if (cameraType > 2)
            {
                // In this branch, the left or right data is paired with the main CurrentFrame, not
                // with CurrentFrameLeft or CurrentFrameRight.
                if (playMoviePanel.tmpfrontLeft)
                {
                    tmpPictureData = playMoviePanel.CurrentPictureDataLeft;
                    tmpChapterDataList = playMoviePanel.ChapterDataListLeft;
                    tmpCurrentFrame = playMoviePanel.CurrentFrame;
                }
                else
                {
                    tmpPictureData = playMoviePanel.CurrentPictureDataRight;
                    tmpChapterDataList = playMoviePanel.ChapterDataListRight;
                    tmpCurrentFrame = playMoviePanel.CurrentFrame;
                }
            }
                

            // 何も読み込まれていなかったら終わる
            if (tmpPictureData == null || tmpChapterDataList.Count == 0)
            {
                // 最初は落ちる
                lineChart.SetContents(null);
                // This reset is reached when no stream was selected: tmpPictureData is still null,
                // so the || short-circuits before the null tmpChapterDataList is read. The views
                // are then cleared as in UpdateGraphs.
                circleChart.SetContents(null);
                sMeterAnalog.ClearContents();
                sMeterDigital.ClearContents();
                sMeterMPHAnalog.ClearContents();
                sMeterMPHDigital.ClearContents();
                pctGps.Image = Resources.parts_gps_off;

                return;
            }

            // 現在のフレームを取得
            VideoFrame videoFrame = new VideoFrame();

            // The frame lookup repeats the same stream order and reads at Value minus
            // LineChartHosei; for example, Value 500 with LineChartHosei 20 looks up 480. The
            // conditions match the selection above, so past the early return one branch always
            // replaces the placeholder frame.
            if (playMoviePanel.WhoIsMainCamera == CameraScreen.SCREEN_FRONT)
            {
                videoFrame = PictureDataUtil.GetCameraFrame(playMoviePanel.ChapterDataList, playMoviePanel.Value - playMoviePanel.LineChartHosei);

            }
            else if (playMoviePanel.WhoIsLeftCamera == CameraScreen.SCREEN_FRONT)
            {
                videoFrame = PictureDataUtil.GetCameraFrame(playMoviePanel.ChapterDataListLeft, playMoviePanel.Value - playMoviePanel.LineChartHosei);
            }
            else if (playMoviePanel.WhoIsRightCamera == CameraScreen.SCREEN_FRONT)
            {
                videoFrame = PictureDataUtil.GetCameraFrame(playMoviePanel.ChapterDataListRight, playMoviePanel.Value - playMoviePanel.LineChartHosei);
            }
            else if (cameraType > 2)
            {
                if (playMoviePanel.tmpfrontLeft)
                {
                    videoFrame = PictureDataUtil.GetCameraFrame(playMoviePanel.ChapterDataListLeft, playMoviePanel.Value - playMoviePanel.LineChartHosei);
                }
                else
                {
                    videoFrame = PictureDataUtil.GetCameraFrame(playMoviePanel.ChapterDataListRight,playMoviePanel.Value - playMoviePanel.LineChartHosei);
                }
            }
            
            Location location = new Location(0, 0);
            IconId iconId = IconId.ICON_NONE;
            bool iconFlag = false;

            

            // Below 3, the map uses the same summary-frame and chapter fallback search as
            // UpdateGraphs, applied to the selected stream and tmpCurrentFrame.
            if (cameraType < 3)
            {
                VideoFrame summaryFrame = null;
                
            // サマリーフレームを検索
            try
            {
                // As in UpdateGraphs, the greatest enabled key not past tmpCurrentFrame wins, and
                // any exception leaves summaryFrame null.
                List<int> list = tmpPictureData.Video.GetCameraFrames(0).Where(info => (info.Key <= tmpCurrentFrame && info.Value.Ex.IsFrameEnable)).Select(info => info.Key).ToList();
                if (list.Count > 0)
                {
                    summaryFrame = tmpPictureData.Video.GetCameraFrames(0)[list.Max()];
                }
            }
            catch (Exception ex)
            {

            }
            
            
            
            if (summaryFrame != null)
            {

                if (summaryFrame.Longitude != 0 || summaryFrame.Latitude != 0)
                {

                    location.Longitude = summaryFrame.Longitude;
                    location.Latitude = summaryFrame.Latitude;
                    iconId = summaryFrame.Ex.Direction;
                    iconFlag = summaryFrame.GPS;

                }

            }
            

            if (location.Longitude == 0 && location.Latitude == 0)
            {

                ChapterData p = null;
                // A missing CurrentChapterData is tolerated here: p stays null and the backward
                // walk is skipped.
                if (playMoviePanel.CurrentChapterData != null)
                {
                    p = playMoviePanel.CurrentChapterData.PrevChapterData;
                }

                // タイトル検索
                while (p != null)
                    {

                        PictureData pictureData = p.GetPictureData(false);

                        if (pictureData != null)
                        {

                            VideoFrame videoFrame2 = pictureData.Video.GetCameraFrames(0, pictureData.GetFrameTimeSpan, true);

                            if (videoFrame2.Longitude != 0 || videoFrame2.Latitude != 0)
                            {

                                location.Longitude = videoFrame2.Longitude;
                                location.Latitude = videoFrame2.Latitude;
                                break;

                            }

                        }
                        p = p.PrevChapterData;
                    }



                    // どうしてもだめならトリップやチャプターを検索
                    if (location.Longitude == 0 && location.Latitude == 0)
                    {

                        // The last-resort scan covers tmpChapterDataList, which holds the selected
                        // stream's chapters.
                        foreach (ChapterData chapter in tmpChapterDataList)
                        {

                            int tmpLongitude = 0, tmpLatitude = 0;

                            // 緯度経度を取得
                            VrecMoveManagerInfo vrecMoveManagerInfo = chapter.VrecMoveManagerInfo;

                            if (vrecMoveManagerInfo == null)
                            {
                                VideoFrame videoFrame3 = chapter.GetPictureData(true).Video.GetCameraFrames(0, 0, false);
                                tmpLongitude = videoFrame3.Longitude;
                                tmpLatitude = videoFrame3.Latitude;
                            }
                            else
                            {
                                tmpLongitude = vrecMoveManagerInfo.Longitude;
                                tmpLatitude = vrecMoveManagerInfo.Latitude;
                            }

                            if (tmpLongitude != 0 || tmpLatitude != 0)
                            {

                                location.Longitude = tmpLongitude;
                                location.Latitude = tmpLatitude;
                                break;

                            }

                        }

                    }

                }

                // Drawing happens inside the below-3 branch; the other branch draws from the
                // current frame.
                if (location.Longitude != 0 || location.Latitude != 0)
                {

                    double lat = KmlUtil.ConvS2D(location.Latitude, 6);
                    double lng = KmlUtil.ConvS2D(location.Longitude, 6);

                    webMapControl.DrawMyCar(lat, lng, iconId, iconFlag);

                    if (!isMapZoomAndCenter)
                    {
                        webMapControl.SetZoom(Settings.Default.iniMapZoom);
                        isMapZoomAndCenter = true;
                    }

                }

            }
            else
            {
                // From 3 up there is no search: the current frame's own position, direction and
                // GPS flag move the car, and a zero position leaves the map untouched.
                if (videoFrame.Longitude != 0 || videoFrame.Latitude != 0)
                {
                    double lat = KmlUtil.ConvS2D(videoFrame.Latitude, 6);
                    double lng = KmlUtil.ConvS2D(videoFrame.Longitude, 6);
                    iconId = videoFrame.Ex.Direction;
                    iconFlag = videoFrame.GPS;

                    webMapControl.DrawMyCar(lat, lng, iconId, iconFlag);

                    if (!isMapZoomAndCenter)
                    {
                        webMapControl.SetZoom(Settings.Default.iniMapZoom);
                        isMapZoomAndCenter = true;
                    }

                }
            }

            // 再生中か判定
            if (playMoviePanel.IsSettingRatePlay)
            {
                // Speed
                if (speedMeter == SpeedMeterType.RoundMeter)
                {
                    // The same meter rule as in UpdateGraphs applies: animation only while
                    // IsSettingRatePlay, and only the pair for the chosen meter type.
                    sMeterAnalog.SetContents(videoFrame, isSpeedMeterAnimation);
                    sMeterDigital.SetContents(videoFrame, isSpeedMeterAnimation);
                }
                else
                {
                    sMeterMPHAnalog.SetContents(videoFrame, isSpeedMeterAnimation);
                    sMeterMPHDigital.SetContents(videoFrame, isSpeedMeterAnimation);
                }

            }
            else
            {
                // Speed
                if (speedMeter == SpeedMeterType.RoundMeter)
                {
                    sMeterAnalog.SetContents(videoFrame, false);
                    sMeterDigital.SetContents(videoFrame, false);
                }
                else
                {
                    sMeterMPHAnalog.SetContents(videoFrame, false);
                    sMeterMPHDigital.SetContents(videoFrame, false);
                }
            }

            // 進捗度を更新
            lineChart.SetContents(tmpChapterDataList);
            // The line chart is reloaded with the selected stream's chapters on every call, then
            // positioned. Movie playback adds LineChartHosei to Value, while other play types
            // subtract it; with Value 500 and LineChartHosei 20 that gives 520 or 480.
            if (playMoviePanel.PlayType == CommonConst.PlayType.Movie)
            {
                lineChart.Value = playMoviePanel.Value + playMoviePanel.LineChartHosei;
                circleChart.SetMarkerValue(playMoviePanel.Value + playMoviePanel.LineChartHosei, playMoviePanel.PlayStatus);
            }
            else
            {
                lineChart.Value = playMoviePanel.Value - playMoviePanel.LineChartHosei;
                circleChart.SetMarkerValue(playMoviePanel.Value - playMoviePanel.LineChartHosei, playMoviePanel.PlayStatus);
            }

            

            // The GPS icon follows the frame read at the shifted position.
            if (videoFrame.GPS)
            {
                pctGps.Image = Resources.parts_gps_on;
            }
            else
            {
                pctGps.Image = Resources.parts_gps_off;
            }
            

        }

        /// <summary>
        /// ツールバーの更新
        /// </summary>
        private void UpdateTopButtons()
        {
            // Drawer is Close
            if (!playMoviePanel.IsFilter)
            {
                // While IsFilter is false, only the settings and open-file buttons stay usable;
                // every playback tool is disabled.
                btnSetting.Enabled = true;
                btnCut.Enabled = false;
                btnSnapShot.Enabled = false;
                btnOpenFile.Enabled = true;
                btnZoom.Enabled = false;
                btnStopWatch.Enabled = false;
                btnGoogleEarth.Enabled = false;
                btnFullScreen.Enabled = false;

            }
            else
            {
                // Statuses other than NotReady, Play and Pause match no case and leave every
                // button as it was.
                switch (playMoviePanel.PlayStatus)
                {
                    case CommonConst.PlayStatus.NotReady:
                        btnSetting.Enabled = true;
                        btnCut.Enabled = false;
                        btnSnapShot.Enabled = false;
                        btnOpenFile.Enabled = true;
                        btnZoom.Enabled = false;
                        btnStopWatch.Enabled = false;
                        btnGoogleEarth.Enabled = false;
                        btnFullScreen.Enabled = false;
                        break;

                    case CommonConst.PlayStatus.Play:
                    case CommonConst.PlayStatus.Pause:

                        // Dealer mode locks the toolbar during playback. It also disables btnSave,
                        // which no other branch touches, and shows btnSetTitl in place of
                        // btnGhost.
                        if (mDealerMode)
                        {
                            btnOpenFile.Enabled = false;
                            btnSave.Enabled = false;
                            btnSetting.Enabled = false;
                            btnCut.Enabled = false;
                            btnSnapShot.Enabled = false;
                            btnZoom.Enabled = false;
                            btnStopWatch.Enabled = false;
                            btnGoogleEarth.Enabled = false;
                            btnFullScreen.Enabled = false;
                            btnGhost.Visible = false;
                            btnSetTitl.Visible = true;

                        }
                        else
                        {

                            btnSetting.Enabled = true;
                            // Cut and snapshot are disabled while zoom is checked, and zoom is
                            // disabled while cut is checked, so the two modes exclude each other.
                            if (btnZoom.Checked)
                            {
                                btnCut.Enabled = false;
                                btnSnapShot.Enabled = false;
                            }
                            else
                            {
                                btnCut.Enabled = true;
                                btnSnapShot.Enabled = true;
                            }
                            btnOpenFile.Enabled = true;
                            // btnCut.Checked is read here before the last line refreshes it from
                            // SelectFrame, so this uses the checked state left by the previous
                            // update or by the user.
                            btnZoom.Enabled = !btnCut.Checked;
                            btnStopWatch.Enabled = true;
                            btnGoogleEarth.Enabled = true;
                            btnFullScreen.Enabled = true;

                        }
                        break;
                }

            }

            // This runs for every branch and keeps the cut button's checked state in step with the
            // panel's frame selection.
            btnCut.Checked = playMoviePanel.SelectFrame;
        }

        /// <summary>
        /// 日時を更新
        /// </summary>
        public void UpdateDateTimeLabel()
        {
            // When nothing is ready, the label shows the no-data text keyed by the iniDateFormat
            // setting cast to DateFormatType.
            if (playMoviePanel.PlayStatus == CommonConst.PlayStatus.NotReady)
            {
                // Stopした場合
                lblDateTime.Text =
                    DateFormatTypeUtil.NoDataDateFormatList[(DataLibrary.Db.Types.DateFormatType)Settings.Default.iniDateFormat];
            }
            else
            {
                // While a frame range is selected, the label shows the time of the frame at
                // SelectStartSumFrameTS, formatted with dateFormat and dateTimeCultureInfo,
                // followed by " ～ " and the panel's own text.
                if (playMoviePanel.SelectFrame)
                {

                // セレクトされている時
                string dateString = PictureDataUtil.GetCameraFrame(playMoviePanel.ChapterDataList, playMoviePanel.SelectStartSumFrameTS).Time.ToString(dateFormat, this.dateTimeCultureInfo);

                    dateString += " ～ ";
                    dateString += playMoviePanel.ToString();

                    lblDateTime.Text = dateString;
                }
                else
                {
                // For the DALVADEX_TYPE_4 model the two enum values are compared as ints. The main
                // camera's text is prefixed unless IsFileSelected, in which case only the panel
                // text is shown.
                if ((int)DALVADEXModel.DALVADEX_TYPE_4 == (int)VersionInfo.dalvadexModel)
                {
                    // ４の場合
                    if (IsFileSelected)
                    {
                        lblDateTime.Text = playMoviePanel.ToString();
                    }
                    else
                    {

                        CameraScreen mainCameraType = playMoviePanel.WhoIsMainCamera;

                        // GetMainCameraText receives the enum member's name as produced by
                        // ToString.
                        String dateString = playMoviePanel.GetMainCameraText(mainCameraType.ToString());
                        dateString += " ";
                        dateString += playMoviePanel.ToString();

                        lblDateTime.Text = dateString;

                    }

                    
                }
                else
                {
                    // その他はそのまま
                    lblDateTime.Text = playMoviePanel.ToString();
                }
                }
            }

        }

        /// <summary>
        /// タイトルを更新
        /// </summary>
        private void UpdateFormTitle()
        {
            // The default title is used when nothing is ready, and always for DALVADEX_TYPE_4;
            // other models show the current chapter's PathMp4 in the movie or event format.
            if (playMoviePanel.PlayStatus == CommonConst.PlayStatus.NotReady)
            {
                // Stopした場合
                this.Text = CommonConst.FMT_FORM_TITLE_DEFAULT;
            }
            else
            {
                if ((int)DALVADEXModel.DALVADEX_TYPE_4 == (int)VersionInfo.dalvadexModel)
                {
                    // ４の場合
                    this.Text = CommonConst.FMT_FORM_TITLE_DEFAULT;
                }
                else
                {
                    string format;

                    // PlayType Movie picks the movie format and every other play type uses the
                    // event format; CurrentChapterData is dereferenced below, so it must be
                    // non-null here.
                    if (playMoviePanel.PlayType == CommonConst.PlayType.Movie)
                    {
                        format = CommonConst.FMT_FORM_TITLE_MOVIE;
                    }
                    else
                    {
                        format = CommonConst.FMT_FORM_TITLE_EVENT;
                    }
                    // 再生中
                    this.Text = string.Format(format, playMoviePanel.CurrentChapterData.PathMp4);
                }
            }

        }

        /// <summary>
        /// ポリラインのオブジェクトの作成
        /// </summary>
        private void DrawPolyline( SportsDriveRecorder.Types.TripData trip)
        {
            // Collects points for the whole trip in chapter order, then draws them as one
            // polyline.
            foreach (ChapterData chp in trip.ChapterDataList)
            {

                PictureData pd = chp.GetPictureData(false);

                // The first chapter without picture data stops the loop, so later chapters add no
                // points, yet the points collected so far are still drawn.
                if (pd == null)
                {
                    break;
                }

                VideoFrame[] vfs = KmlUtil.getVideoFrames(pd);

                if (vfs != null)
                {

                    foreach (VideoFrame vf in vfs)
                    {
                        // Only enabled frames with a non-zero coordinate become points;
                        // AddPolyPoint takes latitude first.
                        if (vf.Ex.IsFrameEnable)
                        {

                            if (vf.Longitude != 0 || vf.Latitude != 0)
                            {
                                double dLongitude = KmlUtil.ConvS2D(vf.Longitude, 6);
                                double dLatitude = KmlUtil.ConvS2D(vf.Latitude, 6);

                                webMapControl.AddPolyPoint(dLatitude, dLongitude);
                            }
                        }

                    }

                }

            }

            // DrawPolyline runs even when no point was added.
            webMapControl.DrawPolyline();

        }

        /// <summary>
        /// Draws the route between startSTS and endSTS across chpList, using the frames gathered by
        /// KmlUtil.getVideoFrames.
        /// </summary>
        private void DrawPolylineEvent(List<ChapterData> chpList, int startSTS, int endSTS)
        {


            VideoFrame[] vfs = KmlUtil.getVideoFrames(chpList, startSTS, endSTS);

                if (vfs != null)
                {

                    foreach (VideoFrame vf in vfs)
                    {


                            // Frames here are not filtered on IsFrameEnable; only zero positions
                            // are dropped.
                            if (vf.Longitude != 0 || vf.Latitude != 0)
                            {
                                double dLongitude = KmlUtil.ConvS2D(vf.Longitude, 6);
                                double dLatitude = KmlUtil.ConvS2D(vf.Latitude, 6);

                                webMapControl.AddPolyPoint(dLatitude, dLongitude);
                            }
                        


                    }

                }
            
            // This runs even when vfs is null.
            webMapControl.DrawPolyline();

        }

        /// <summary>
        /// Rebuilds tblRec with one row per trip, labeled by its first chapter's start time
        /// formatted with tabDateFormat.
        /// </summary>
        private void UpdateRecList(List<SportsDriveRecorder.Types.TripData> tripList)
        {

            // Clearing happens before the null check, so a null tripList leaves an empty table.
            tblRec.Rows.Clear();

            if (tripList != null)
            {
                // 収集データ一覧
                foreach (TripData td in tripList)
                {
                    // ChpaterList
                    ChapterData cd = td.ChapterDataList.First();

                    // 時間を表示するのに必要
                    DateTime datetime = cd.StartTime;

                    // The First() call above throws InvalidOperationException on an empty chapter
                    // list, so each trip needs at least one chapter.
                    DataRow row = tblRec.NewRow();

                    // 収集データのサムネイル
                    row[colRecDateString] = datetime.ToString(tabDateFormat, dateTimeCultureInfo);
                    // The TripData object is stored in colRecData alongside the date text.
                    row[colRecData] = td;
                    
                    tblRec.Rows.Add(row);


                    // The first chapter's CreatedThumbnail event is handled for thumbnails made
                    // later. If a thumbnail path already exists, the handler is called at once
                    // with that chapter, and the row is already in tblRec by then.
                    cd.CreatedThumbnail += Chapter_CreatedRecThumbnail;

                    if (!string.IsNullOrEmpty(cd.GetPathThumbnail(false)))
                    {
                        Chapter_CreatedRecThumbnail(cd, new EventArgs());
                    }



                }

            }

        }

        /// <summary>
        /// チャプターリストを更新
        /// </summary>
        private void UpdateChapterList(SportsDriveRecorder.Types.TripData trip, int selectIndex)
        {

            // A null trip leaves the table and the selection unchanged.
            if (trip != null)
            {
                // チャプター
                foreach (ChapterData chapterData in trip.ChapterDataList)
                {

                    // 時間を表示するのに必要
                    DateTime datetime = chapterData.StartTime;

                    // Rows are appended; tblChapter is not cleared in this method, so callers that
                    // want a fresh list must clear it first.
                    DataRow row = tblChapter.NewRow();

                    // サムネイル
                    row[colChapterDateString] = datetime.ToString(tabDateFormat, dateTimeCultureInfo);
                    row[colChapterChapterData] = chapterData;
                    tblChapter.Rows.Add(row);


                    // The same thumbnail pattern as UpdateRecList: the handler is attached, then
                    // called at once when a thumbnail path already exists.
                    chapterData.CreatedThumbnail += Chapter_CreatedChapterThumbnail;

                    if (!string.IsNullOrEmpty(chapterData.GetPathThumbnail(false)))
                    {
                        Chapter_CreatedChapterThumbnail(chapterData, new EventArgs());
                    }

                }

                // selectIndex must be a valid index into dgvChapter's rows. A row not yet selected
                // becomes the current cell's row, is selected, and the grid is repainted; an
                // already selected row is left as it is.
                if (!dgvChapter.Rows[selectIndex].Selected)
                {
                    this.dgvChapter.CurrentCell = this.dgvChapter.Rows[selectIndex].Cells[0];
                    this.dgvChapter.Rows[selectIndex].Selected = true;
                    this.dgvChapter.Invalidate();
                }

            }

        }

        /// <summary>
        /// Rebuilds event markers and fills tblEvent with the entries that are not surveillance
        /// detections, that have a chapter from cardData.GetEventChapterData, and that have
        /// CameraType 1.
        /// </summary>
        private void UpdateEventList(List<MoveProtectInfo> mpiList, String cam)
        {
       
            // EVENT_TIME markers are removed for every cam value, but rows are cleared only for
            // "front", so any other cam value appends to the existing rows.
            webMapControl.RemoveMarker(MarkerType.EVENT_TIME);
            if (cam == "front")
            {
                tblEvent.Rows.Clear();
            }
            
        if (mpiList != null)
            {
                // 収集データ一覧
                foreach (MoveProtectInfo mpi in mpiList)
                {
                    if (!(mpi.Detect == MoveProtectInfo.DetectStatus.SURV) && (cardData.GetEventChapterData(mpi)) != null)
                {

                    if (mpi.CameraType == 1)
                    {
                        DataRow row = tblEvent.NewRow();

                        row[colEventDateString] = mpi.DateTime.ToString(tabDateFormat, dateTimeCultureInfo);
                        row[colEventMoveProtectInfo] = mpi;

                        tblEvent.Rows.Add(row);

                        // The handler is attached on cardData, and it is run at once when mpi
                        // already has a thumbnail path.
                        cardData.CreatedProtectThumbnail += cardData_CreatedProtectThumbnail;

                        if (!string.IsNullOrEmpty(mpi.PathThumbnail))
                        {
                            cardData_CreatedProtectThumbnail(mpi, new EventArgs());
                        }
                    }
                    }

                }


            }

            // Markers are rebuilt from dgvEvent's rows, even when mpiList is null.
            CreateMapEventPoint();
        }

        /// <summary>
        /// Works like UpdateEventList but only for surveillance detections, and the table is always
        /// cleared first.
        /// </summary>
        private void UpdateSurveillanceList(List<MoveProtectInfo> mpiList)
        {
            webMapControl.RemoveMarker(MarkerType.SURVEILLANCE_TIME);
            tblSurveillance.Rows.Clear();

            if (mpiList != null)
            {
                // 収集データ一覧
                foreach (MoveProtectInfo mpi in mpiList)
                {
                        if ((mpi.Detect == MoveProtectInfo.DetectStatus.SURV) &&(cardData.GetEventChapterData(mpi)) != null)
                        {
                            DataRow row = tblSurveillance.NewRow();

                            row[colSurveillanceDateString] = mpi.DateTime.ToString(tabDateFormat, dateTimeCultureInfo);
                            row[colSurveillanceMoveProtectInfo] = mpi;
                        // A row is built for every matching entry but added only for CameraType 1;
                        // the thumbnail handler below is attached and called for every match
                        // regardless of camera type.
                        if (mpi.CameraType == 1)
                        {
                            tblSurveillance.Rows.Add(row);
                        }
                            
                            cardData.CreatedSurveillanceThumbnail += cardData_CreatedSurveillanceThumbnail;

                            if (!string.IsNullOrEmpty(mpi.PathThumbnail))
                            {
                                cardData_CreatedSurveillanceThumbnail(mpi, new EventArgs());
                            }

                        }

                }

            }

            // The marker rebuild reads dgvSurveillance's rows.
            CreateMapSurveillancePoint();

        }

        /// <summary>
        /// Adds one CHAPTER_TIME marker for each chapter of every trip that has a position, then
        /// draws them, and centers and zooms the map on the first marker if that has not been done
        /// yet.
        /// </summary>
        private void CreateMapChapterPoint() {
            DateTime? time = null;
            // latMin and lngMin hold the first plotted position, not a minimum; (0, 0) means
            // nothing has been plotted yet.
            double latMin = 0.0, lngMin = 0.0;

            // 緯度経度
            int latitude = 0, longitude = 0;

            // Chapter
            for (int tripIdx = 0; tripIdx < cardData.TripList.Count; tripIdx++)
            {
                TripData trip = cardData.TripList[tripIdx];

                for (int chapterIdx = 0; chapterIdx < trip.ChapterDataList.Count; chapterIdx++)
                {
                    ChapterData chapter = trip.ChapterDataList[chapterIdx];

                    // Position and time come from VrecMoveManagerInfo when present, otherwise from
                    // the chapter's loaded picture data, using its StartTime and its frame 0.
                    VrecMoveManagerInfo vrecMoveManagerInfo = chapter.VrecMoveManagerInfo;

                    if (vrecMoveManagerInfo == null)
                    {
                        PictureData pictureData = chapter.GetPictureData(true);

                        VideoFrame videoFrame = pictureData.Video.GetCameraFrames(0, 0, false);

                        time = pictureData.StartTime;
                        latitude = videoFrame.Latitude;
                        longitude = videoFrame.Longitude;
                    }
                    else
                    {
                        time = vrecMoveManagerInfo.DateTime;
                        latitude = vrecMoveManagerInfo.Latitude;
                        longitude = vrecMoveManagerInfo.Longitude;
                    }

                    // 緯度経度に変換
                    double lat = KmlUtil.ConvS2D(latitude, 6);
                    double lng = KmlUtil.ConvS2D(longitude, 6);

                    // The zero test is made after conversion, so a chapter at (0, 0) gets no
                    // marker.
                    if (lat != 0 || lng != 0)
                    {
                        // time is set in both branches above, so Value is always present here.
                        string timeString = time.Value.ToString(dateFormat, dateTimeCultureInfo);
                        // Labels carry the trip and chapter indexes; trip 1, chapter 3 gives
                        // "C1-3", and the same indexes are passed to AddMarker.
                        string sLabel = string.Format("{0}{1}-{2}", "C", tripIdx, chapterIdx);

                        webMapControl. AddMarker(sLabel, lat, lng, timeString,MarkerType.CHAPTER_TIME,tripIdx,chapterIdx);

                        if (latMin == 0 && lngMin == 0)
                        {
                            latMin = lat;
                            lngMin = lng;
                        }
                    }
                }
            }

            webMapControl.DrawMarker();

            if (!isMapZoomAndCenter)
            {
                if (latMin != 0 || lngMin != 0)
                {
                    // The doubles are passed to SetCenter after a round trip through their string
                    // form parsed as decimal. The saved zoom is then applied and the shared flag
                    // raised, so no later call recenters the map.
                    webMapControl.SetCenter(decimal.Parse(latMin.ToString()), decimal.Parse(lngMin.ToString()));
                    webMapControl.SetZoom(Settings.Default.iniMapZoom);

                    isMapZoomAndCenter = true;
                }
            }
        }
        private void CreateMapEventPoint()
        {
            // Markers are built from the grid rows; each DataBoundItem is read as a DataRowView
            // holding the MoveProtectInfo in colEventMoveProtectInfo.
            for (int i = 0; i < dgvEvent.Rows.Count; i++)
            {
                MoveProtectInfo mpi = (MoveProtectInfo)((DataRowView)dgvEvent.Rows[i].DataBoundItem).Row[colEventMoveProtectInfo];

                // 緯度経度に変換
                double lat = KmlUtil.ConvS2D(mpi.Latitude, 6);
                double lng = KmlUtil.ConvS2D(mpi.Longitude, 6);

                if (lat != 0 || lng != 0)
                {
                    
                        string timeString = mpi.DateTime.ToString(dateFormat, dateTimeCultureInfo);
                        // The index is the grid row index, so row 2 gives "E2"; rows skipped for a
                        // zero position still use up their index.
                        string sLabel = string.Format("{0}{1}", "E",i);

                        webMapControl.AddMarker(sLabel,lat,lng,timeString, MarkerType.EVENT_TIME,i);
                }
            }

            // DrawMarker runs after the loop, even when no marker was added.
            webMapControl.DrawMarker();

        }

        private void CreateMapSurveillancePoint()
        {

            for (int i = 0; i < dgvSurveillance.Rows.Count; i++)
            {
                // Bound rows are read the same way as in CreateMapEventPoint, using
                // colSurveillanceMoveProtectInfo.
                MoveProtectInfo mpi = (MoveProtectInfo)((DataRowView)dgvSurveillance.Rows[i].DataBoundItem).Row[colSurveillanceMoveProtectInfo];

                // 緯度経度に変換
                double lat = KmlUtil.ConvS2D(mpi.Latitude, 6);
                double lng = KmlUtil.ConvS2D(mpi.Longitude, 6);

                if (lat != 0 || lng != 0)
                {

                    string timeString = mpi.DateTime.ToString(dateFormat, dateTimeCultureInfo);
                    // Row 0 gives "S0", and the row index is passed to AddMarker as well.
                    string sLabel = string.Format("{0}{1}", "S", i);

                    webMapControl.AddMarker(sLabel, lat, lng, timeString, MarkerType.SURVEILLANCE_TIME, i);
                }
            }
            webMapControl.DrawMarker();

        }

    }
}
