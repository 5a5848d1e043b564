/*
 * Builds an index of a drive recorder's recordings from a card folder or a single movie file, then
 * fills in picture data and thumbnails in the background. The constructor checks the first move
 * file's version against the running model. It groups move files per trip and camera into runs of
 * consecutive Oiban, reads the VREC, PRCT, ADVP and JIN_TAI tables into event lists, and sorts
 * those lists by time. Event entries are tied lazily to their chapter, and GetEventChapter and its
 * siblings widen that chapter to clip ranges. Two worker threads, steered by SetActiveType, create
 * one item per pass until nothing is left or Dispose runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using DataLibrary.Setting.Types;
using DataLibrary.Util;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Util;
using static DataLibrary.CommonConst;

namespace SportsDriveRecorder.Types
{
    /// <summary>
    /// SDカードの1ファイル動画情報を保持する。
    /// </summary>
    public class CardData : IDisposable
    {
        /// <summary>
        /// Raised after an event entry's thumbnail file has been created and its path stored.
        /// OnCreatedProtectThumbnail calls each subscriber separately and marshals calls to Control
        /// subscribers onto their UI thread, so handlers may be reached from the thumbnail worker
        /// or from any thread that asked for a thumbnail.
        /// </summary>
        public delegate void CreatedProtectThumbnailHandler(MoveProtectInfo sender, EventArgs e);
        /// <summary>
        /// Same shape as the protect handler, but raised only by GetPathSurveillanceThumbnail,
        /// which serves entries whose Detect is SURV.
        /// </summary>
        public delegate void CreatedSurveillanceThumbnailHandler(MoveProtectInfo sender, EventArgs e);
        /// <summary>
        /// Raised by GetPathAdventureThumbnail with the adventure entry whose thumbnail file was
        /// just created and stored.
        /// </summary>
        public delegate void CreatedAdventureThumbnailHandler(AdvMoveProtectInfo sender, EventArgs e);

        /// <summary>
        /// Set through SetActiveType and read by MakeNextPictureData and MakeNextThumbnail to
        /// decide which list they serve before their general sweeps, so it changes the order in
        /// which items are made.
        /// </summary>
        public enum ActiveType
        {
            /// <summary>
            /// 動画記録
            /// </summary>
            MovieRec,
            /// <summary>
            /// 衝撃記録
            /// </summary>
            EventRec,
            /// <summary>
            /// 駐車記録
            /// </summary>
            ParkRec,
            /// <summary>
            /// アドベンチャー記録
            /// </summary>
            AdventureRec
        }

        /// <summary>
        /// スレッドのスリープ時間
        /// </summary>
        private const int THREADED_SLEEP_MSEC = 200;

        /// <summary>
        /// Per-item attempt caps: the workers skip a chapter or entry once its retry counter
        /// reaches 5, which lets their loops run out of work and end.
        /// </summary>
        private const int MAX_RETRY_CNT_PICTUREDATA = 5;
        private const int MAX_RETRY_CNT_THUMBNAIL = 5;
        // アクティブステータス
        private ActiveType activeType;

        /// <summary>
        /// スレッド
        /// </summary>
        private Thread wkThreadPctData;

        /// <summary>
        /// Second worker, running ThreadedThumbnail. It is created and started together with
        /// wkThreadPctData only when the constructor runs threaded, and Dispose stops it.
        /// </summary>
        private Thread wkThreadThumbnail;

        /// <summary>
        /// Chapter情報リスト
        /// </summary>
        private List<TripData> tripList;
        /// <summary>
        /// Trips built from camera type "S" files by SetTripList. They are kept in that order (trip
        /// name key order, then Oiban runs) and are not re-sorted by start time as tripList is.
        /// </summary>
        private List<TripData> tripListRear;
        /// <summary>
        /// Trips built from camera type "C" files, kept in the same SetTripList order as
        /// tripListRear.
        /// </summary>
        private List<TripData> tripListInvehicle;
        /// <summary>
        /// Event情報リスト
        /// </summary>
        private List<MoveProtectInfo> moveProtectList;
        /// <summary>
        /// Rear and in-vehicle entries built from the same PRCT slot bytes as each front entry, so
        /// the three event lists always grow together and hold the same count.
        /// </summary>
        private List<MoveProtectInfo> moveProtectListRear;
        private List<MoveProtectInfo> moveProtectListInvehicle;

        /// <summary>
        /// 駐車記録MovePrct情報
        /// </summary>
        private List<MoveProtectInfo> parkingRecListFront;

        /// <summary>
        /// Rear and in-vehicle entries for each enabled SURV slot, added alongside the front entry
        /// so all three parking lists hold the same number of entries.
        /// </summary>
        private List<MoveProtectInfo> parkingRecListRear;
        private List<MoveProtectInfo> parkingRecListInvehicle;

        /// <summary>
        /// VREC情報
        /// </summary>
        private List<VrecMoveManagerInfo> vrecList;

        /// <summary>
        /// Adventure entries from the ADVP table, sorted by DateTime in the constructor;
        /// GetFrontAdventure and GetBackAdventure search it in that order to chain neighbouring
        /// entries.
        /// </summary>
        private List<AdvMoveProtectInfo> advMoveProtectList;
        /// <summary>
        /// Entries from the JIN_TAI table, kept in file order because the constructor does not
        /// re-sort this list.
        /// </summary>
        private List<JinTaiMoveProtectInfo> jinTaiProtectList;


        // ユーティリティー
        private FfmpegUtil ffmpeg;

        /// <summary>
        /// Set only at the end of the constructor, so the early returns for an empty card or a
        /// version mismatch leave it null.
        /// </summary>
        private string openSourcePath;

        /// <summary>
        /// Set when the VREC table exists only under MOVEINFO. It selects 128-byte records instead
        /// of 80 and is passed on to each VrecMoveManagerInfo.
        /// </summary>
        private bool IsDALVADEX22_VREC = false;

        /// <summary>
        /// Set when the PRCT table exists only under MOVEINFO. It swaps the positions of the SURV
        /// and SW blocks in ReadDataPrctData and is passed on to each MoveProtectInfo.
        /// </summary>
        private bool IsDALVADEX22_PRCT = false;

        /// <summary>
        /// Set when the JIN_TAI table exists only under MOVEINFO. It is passed to each
        /// JinTaiMoveProtectInfo, while the slot positions read stay the same.
        /// </summary>
        private bool IsDALVADEX22_JINTAI = false;

        // 破棄
        private bool isDispose;

        /// <summary>
        /// Set true when the constructor keeps only the probe trip after a version mismatch, or
        /// when a single movie file is opened. Set false when the version matches or is unknown; it
        /// is left at its default when the card has no move files.
        /// </summary>
        private bool dataReload;

        /// <summary>
        /// アクティブ種類を取得する。
        /// </summary>
        public ActiveType DispActiveType
        {
            get
            {
                return activeType;
            }
        }

        /// <summary>
        /// Chapter情報リストを取得する。
        /// </summary>
        public List<TripData> TripList
        {
            // Returns the live list instance, which the worker threads also iterate and
            // SetActiveType flags; callers get no copy.
            get
            {
                return tripList;
            }
        }

        /// <summary>
        /// Chapter情報リストを取得する。
        /// </summary>
        public List<TripData> TripListRear
        {
            get
            {
                return tripListRear;
            }
        }

        /// <summary>
        /// Chapter情報リストを取得する。
        /// </summary>
        public List<TripData> TripListInvehicle
        {
            get
            {
                return tripListInvehicle;
            }
        }

        /// <summary>
        /// Event情報リストを取得する。
        /// </summary>
        public List<MoveProtectInfo> MoveProtectList
        {
            get
            {
                // The constructor replaces this field with a DateTime-ordered copy before
                // returning, so every reader sees the sorted instance.
                return moveProtectList;
            }
        }

        /// <summary>
        /// Event情報リストを取得する。
        /// </summary>
        public List<MoveProtectInfo> MoveProtectListRear
        {
            get
            {
                return moveProtectListRear;
            }
        }

        /// <summary>
        /// Event情報リストを取得する。
        /// </summary>
        public List<MoveProtectInfo> MoveProtectListInvehicle
        {
            get
            {
                return moveProtectListInvehicle;
            }
        }

        /// <summary>
        /// Vrec情報リストを取得する。
        /// </summary>
        public List<VrecMoveManagerInfo> VrecList
        {
            get
            {
                return vrecList;
            }
        }

        /// <summary>
        /// Event情報リストを取得する。
        /// </summary>
        public List<AdvMoveProtectInfo> AdvMoveProtectList
        {
            get
            {
                return advMoveProtectList;
            }
        }

        /// <summary>
        /// Event情報リストを取得する。
        /// </summary>
        public List<JinTaiMoveProtectInfo> JinTaiMoveProtectList
        {
            get
            {
                return jinTaiProtectList;
            }
        }

        /// <summary>
        /// 駐車記録MovePrct情報リストを取得する。
        /// </summary>
        public List<MoveProtectInfo> ParkingRecListFront
        {
            get
            {
                // The thumbnail worker serves only this front parking list; the rear and
                // in-vehicle parking entries get thumbnails only when a caller asks for them.
                return parkingRecListFront;
            }
        }

        /// <summary>
        /// 駐車記録MovePrct情報リストを取得する。
        /// </summary>
        public List<MoveProtectInfo> ParkingRecListRear
        {
            get
            {
                return parkingRecListRear;
            }
        }

        /// <summary>
        /// 駐車記録MovePrct情報リストを取得する。
        /// </summary>
        public List<MoveProtectInfo> ParkingRecListInvehicle
        {
            get
            {
                return parkingRecListInvehicle;
            }
        }

        /// <summary>
        /// 開いたSDカード内のパスを取得する。
        /// </summary>
        public string OpenSourcePath
        {
            get
            {
                // Null when the constructor returned early.
                return openSourcePath;
            }
        }

        public bool DataReload
        {
            get
            {
                // Plain flag; the constructor sets it after the version probe, and callers may
                // overwrite it.
                return dataReload;
            }
            set
            {
                dataReload = value;
            }
        }
        #region Constractor
        /// <summary>
        /// インスタンスを初期化する。
        /// </summary>
        /// <param name="path">アクセスしているパス</param>
        public CardData(string path)
            : this(path, true)
        {
        }

        /// <summary>
        /// インスタンスを初期化する。
        /// </summary>
        /// <param name="path">アクセスしているパス</param>
        public CardData(string path, bool isRunThreaded)
        {
            // -----------------------------------
            // MOVE情報取得
            // -----------------------------------
            tripList = new List<TripData>();
            tripListRear = new List<TripData>();
            tripListInvehicle = new List<TripData>();
            moveProtectList = new List<MoveProtectInfo>();
            moveProtectListRear = new List<MoveProtectInfo>();
            moveProtectListInvehicle = new List<MoveProtectInfo>();
            // Shared by all three thumbnail methods; Dispose kills its process and clears the
            // field.
            ffmpeg = new FfmpegUtil();
            parkingRecListFront = new List<MoveProtectInfo>();
            parkingRecListRear = new List<MoveProtectInfo>();
            parkingRecListInvehicle = new List<MoveProtectInfo>();
            vrecList = new List<VrecMoveManagerInfo>();
            advMoveProtectList = new List<AdvMoveProtectInfo>();
            jinTaiProtectList = new List<JinTaiMoveProtectInfo>();
            string dcimPath, movName;
            // The folder and file name come back through out parameters. An empty name, or one
            // equal to one of the four table names after ToUpper, is treated as opening the card
            // folder; any other name is opened as a single movie file.
            FileUtil.GetFileName(path, out dcimPath, out movName);
            // SDカードの場合
            if (string.IsNullOrEmpty(movName)
                || ((movName.ToUpper() == CommonConst.FILE_NAME_VREC)
                || (movName.ToUpper() == CommonConst.FILE_NAME_PRCT)
                || (movName.ToUpper() == CommonConst.FILE_NAME_JIN_TAI)
                || (movName.ToUpper() == CommonConst.FILE_NAME_ADVP)
                ))
            {
                // Each table is first looked for beside the movies; if only the copy under
                // MOVEINFO exists, the matching IsDALVADEX22 flag is set and later changes the record
                // size or layout used to parse it.
                var pathVrec = FileUtil.CombinePath(dcimPath, CommonConst.FILE_NAME_VREC);
                if (!File.Exists(pathVrec))
                {
                    pathVrec = FileUtil.CombinePath(dcimPath, FileUtil.CombinePath("MOVEINFO", CommonConst.FILE_NAME_VREC));
                    if (File.Exists(pathVrec))
                    {
                        IsDALVADEX22_VREC = true;
                    }
                }

                var pathPrct = FileUtil.CombinePath(dcimPath, CommonConst.FILE_NAME_PRCT);
                if (!File.Exists(pathPrct))
                {
                    pathPrct = FileUtil.CombinePath(dcimPath, FileUtil.CombinePath("MOVEINFO", CommonConst.FILE_NAME_PRCT));
                    if (File.Exists(pathPrct))
                    {
                        IsDALVADEX22_PRCT = true;
                    }
                }
                var pathJinTai = FileUtil.CombinePath(dcimPath, CommonConst.FILE_NAME_JIN_TAI);
                if (!File.Exists(pathJinTai))
                {
                    pathJinTai = FileUtil.CombinePath(dcimPath, FileUtil.CombinePath("MOVEINFO", CommonConst.FILE_NAME_JIN_TAI));
                    if (File.Exists(pathJinTai))
                    {
                        IsDALVADEX22_JINTAI = true;
                    }
                }
                // The ADVP table has no MOVEINFO fallback and no layout flag, so only this path is
                // tried.
                var pathAdvPrct = FileUtil.CombinePath(dcimPath, CommonConst.FILE_NAME_ADVP);

                // Only the first move file is opened to read the file version. A card without
                // move files returns with empty lists, as an unknown version does.
                var moveFileListByFirstTrip = FileUtil.GetMoveFiles(path);
                if (moveFileListByFirstTrip.Count == 0)
                {
                    return;
                }
                // The probe trip wraps only the first move file. GetPictureData(true) on its first
                // chapter supplies the Video.FileVersion compared below.
                var testTrip = new TripData(this, new string[] { moveFileListByFirstTrip[0] }, string.Empty);
                var w = testTrip.ChapterDataList[0].GetPictureData(true).Video.FileVersion;

                // FILE_VERSION goes on to full indexing only when the model is DALVADEX17, and
                // FILE_VERSION_22 only when it is DALVADEX22. With the other model, only the probe
                // trip is kept and construction stops before any table is read. Any other version
                // leaves every list empty.
                if(ResTemplId.FILE_VERSION == w)
                {
                    if (VersionInfo.dalvadexModel != DALVADEXModel.DALVADEX17)
                    {
                        tripList.Add(testTrip);
                        dataReload = true;
                        return;
                    }
                    else
                    {
                        dataReload = false;
                    }
                }
                else if(ResTemplId.FILE_VERSION_22 == w)
                {
                    if (VersionInfo.dalvadexModel != DALVADEXModel.DALVADEX22)
                    {
                        tripList.Add(testTrip);
                        dataReload = true;
                        return;
                    }
                    else
                    {
                        dataReload = false;
                    }
                }
                else
                {
                    dataReload = false;
                    return;
                }

                // Each map keys trip names to that camera's move files. SortedList keeps the keys
                // ordered, so SetTripList later builds trips name by name in key order.
                SortedList<string, List<string>> tripFileListFront = new SortedList<string, List<string>>();
                SortedList<string, List<string>> tripFileListRear = new SortedList<string, List<string>>();
                SortedList<string, List<string>> tripFileListInVehicle = new SortedList<string, List<string>>();
                //ソートしたMoveファイル情報

                foreach (string moveFile in moveFileListByFirstTrip)
                {
                    // Files of camera type "C" go to the in-vehicle map, "S" to the rear map, and
                    // any other type to the front map. Within one trip, a file whose Oiban is
                    // already present is dropped, so the first file seen wins. Example: Oiban 3, 4
                    // and a second 3 leave 3 and 4.
                    string tripName = FileUtil.GetTripName(moveFile);
                    string camType = FileUtil.GetCamType(moveFile);
                    bool isSet = true;
                    if (camType == "C")
                    {
                        if (tripFileListInVehicle.ContainsKey(tripName))
                        {
                            int thisOiban = FileUtil.GetOiban(moveFile);
                            foreach (var tripMv in tripFileListInVehicle[tripName])
                            {
                                if (FileUtil.GetOiban(tripMv) == thisOiban)
                                {
                                    isSet = false;
                                    break;
                                }
                            }
                            if (isSet)
                            {
                                tripFileListInVehicle[tripName].Add(moveFile);
                            }
                        }
                        else
                        {
                            List<string> orderdList = new List<string>();
                            orderdList.Add(moveFile);
                            tripFileListInVehicle[tripName] = orderdList;
                        }
                    }
                    else if (camType == "S")
                    {
                        if (tripFileListRear.ContainsKey(tripName))
                        {
                            int thisOiban = FileUtil.GetOiban(moveFile);
                            foreach (var tripMv in tripFileListRear[tripName])
                            {
                                if (FileUtil.GetOiban(tripMv) == thisOiban)
                                {
                                    isSet = false;
                                    break;
                                }
                            }
                            if (isSet)
                            {
                                tripFileListRear[tripName].Add(moveFile);
                            }
                        }
                        else
                        {
                            List<string> orderdList = new List<string>();
                            orderdList.Add(moveFile);
                            tripFileListRear[tripName] = orderdList;
                        }
                    }
                    else
                    {
                        if (tripFileListFront.ContainsKey(tripName))
                        {
                            int thisOiban = FileUtil.GetOiban(moveFile);
                            foreach (var tripMv in tripFileListFront[tripName])
                            {
                                if (FileUtil.GetOiban(tripMv) == thisOiban)
                                {
                                    isSet = false;
                                    break;
                                }
                            }
                            if (isSet)
                            {
                                tripFileListFront[tripName].Add(moveFile);
                            }
                        }
                        else
                        {
                            List<string> orderdList = new List<string>();
                            orderdList.Add(moveFile);
                            tripFileListFront[tripName] = orderdList;
                        }
                    }
                }

                // The tables are read only after the version check passes. Each reader returns
                // without adding anything when its file is missing.
                ReadDataVrec(pathVrec);

                ReadDataPrct(pathPrct);


                ReadDataAdvPrct(pathAdvPrct);

                ReadDataJINTAIData(pathJinTai);

                { var ml = new List<MoveProtectInfo>(); ml.AddRange(moveProtectList.OrderBy(prct => prct.DateTime)); moveProtectList = ml; }
                { var ml = new List<MoveProtectInfo>(); ml.AddRange(moveProtectListRear.OrderBy(prct => prct.DateTime)); moveProtectListRear = ml; }
                { var ml = new List<MoveProtectInfo>(); ml.AddRange(moveProtectListInvehicle.OrderBy(prct => prct.DateTime)); moveProtectListInvehicle = ml; }
                { var ml = new List<MoveProtectInfo>(); ml.AddRange(parkingRecListFront.OrderBy(prct => prct.DateTime)); parkingRecListFront = ml; }
                { var ml = new List<MoveProtectInfo>(); ml.AddRange(parkingRecListRear.OrderBy(prct => prct.DateTime)); parkingRecListRear = ml; }
                { var ml = new List<MoveProtectInfo>(); ml.AddRange(parkingRecListInvehicle.OrderBy(prct => prct.DateTime)); parkingRecListInvehicle = ml; }
                { var ml = new List<AdvMoveProtectInfo>(); ml.AddRange(advMoveProtectList.OrderBy(advPrct => advPrct.DateTime)); advMoveProtectList = ml; }

                // Just above, each event list was replaced by an OrderBy DateTime copy; OrderBy is
                // stable, so entries with equal times keep file order. Trips are then built per
                // camera, with the string "front", "rear" or "invehicle" selecting the target
                // list.
                SetTripList(tripFileListFront, "front");
                SetTripList(tripFileListRear, "rear");
                SetTripList(tripFileListInVehicle, "invehicle");

                // Only the front list is re-sorted, by the StartTime of each trip's first chapter,
                // so trips of different names interleave by time. List.Sort is not stable, so
                // trips with equal start times may swap places.
                tripList.Sort(delegate (TripData x, TripData y) { return x.ChapterDataList.First().StartTime.CompareTo(y.ChapterDataList.First().StartTime); });
            }
            else      // ファイルの場合
            {
                // A single movie file becomes one front trip with an empty trip name. No tables
                // are read, so every event list stays empty.
                dataReload = true;
                TripData trip = new TripData(this, new string[] { path }, string.Empty);
                tripList.Add(trip);
            }

            openSourcePath = path;

            // Both workers are background threads at below-normal priority and start only after
            // every list is filled. They then read those lists while callers may also use them.
            if (isRunThreaded)
            {
                wkThreadPctData = new Thread(new ThreadStart(ThreadedPictureData));
                wkThreadPctData.IsBackground = true;
                wkThreadPctData.Priority = ThreadPriority.BelowNormal;
                wkThreadPctData.Start();

                wkThreadThumbnail = new Thread(new ThreadStart(ThreadedThumbnail));
                wkThreadThumbnail.IsBackground = true;
                wkThreadThumbnail.Priority = ThreadPriority.BelowNormal;
                wkThreadThumbnail.Start();
            }
        }

        #endregion

        #region SetTripList
        /// <summary>
        /// Splits each trip's files into runs of consecutive Oiban and makes one TripData per run,
        /// added to the list chosen by cam ("front", "rear", or anything else for in-vehicle).
        /// Example: Oiban 3, 4, 5, 8, 9 give two trips, [3, 4, 5] and [8, 9]. A single file gives a
        /// one-file trip.
        /// </summary>
        private void SetTripList(SortedList<string, List<string>> moveFileList, string cam)
        {


            foreach (string tripName in moveFileList.Keys)
            {
                List<string> files = new List<string>();

                // moveFileListのソートが使えないためソート済みのリストを生成
                files.AddRange(moveFileList[tripName].OrderBy(x => FileUtil.GetOiban(x)));

                // 連番のMoveファイルごとにリストを作り、それぞれからトリップ情報を作る
                List<string> moveFiles = new List<string>();
                string lastMoveFile = string.Empty;
                foreach (string moveFile in files)
                {
                    // The first file always opens a run. Each later file extends the run only when
                    // its Oiban is exactly one more than the previous file's.
                    if (string.IsNullOrEmpty(lastMoveFile))
                    {
                        moveFiles.Add(moveFile);
                    }
                    else if (FileUtil.GetOiban(lastMoveFile) + 1 == FileUtil.GetOiban(moveFile))
                    {
                        moveFiles.Add(moveFile);
                    }
                    else
                    {
                        // ToArray copies the finished run before Clear, so the new TripData is
                        // unaffected when the list is reused for the next run.
                        TripData trip = new TripData(this, moveFiles.ToArray(), tripName);
                        if (cam == "front")
                        {
                            tripList.Add(trip);
                        }
                        else if (cam == "rear")
                        {
                            tripListRear.Add(trip);
                        }
                        else
                        {
                            tripListInvehicle.Add(trip);
                        }
                        moveFiles.Clear();
                        moveFiles.Add(moveFile);
                    }

                    lastMoveFile = moveFile;
                }

                // Flushes the last run, which holds at least one file whenever the trip had any.
                if (moveFiles.Count > 0)
                {
                    TripData trip = new TripData(this, moveFiles.ToArray(), tripName);
                    if (cam == "front")
                    {
                        tripList.Add(trip);
                    }
                    else if (cam == "rear")
                    {
                        tripListRear.Add(trip);
                    }
                    else
                    {
                        tripListInvehicle.Add(trip);
                    }
                }
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// 破棄処理
        /// </summary>
        public void Dispose()
        {
            // isDispose is set under the lock, and both worker loops test it before each pass.
            // Each worker gets up to 500 ms to finish before Abort, and its reference is then
            // dropped so a second Dispose skips it.
            lock (this)
            {
                isDispose = true;

                if (wkThreadPctData != null && wkThreadPctData.IsAlive)
                {
                    wkThreadPctData.Join(500);
                    wkThreadPctData.Abort();
                    wkThreadPctData = null;
                }
                if (wkThreadThumbnail != null && wkThreadThumbnail.IsAlive)
                {
                    wkThreadThumbnail.Join(500);
                    wkThreadThumbnail.Abort();
                    wkThreadThumbnail = null;
                }
            }
            if (ffmpeg != null)
            {
                // Stops any ffmpeg process still making a thumbnail before the trips are released.
                ffmpeg.KillProcess();
                ffmpeg = null;
            }

            // Only the front trips are disposed and cleared here.
            foreach (TripData trip in tripList)
            {
                trip.Dispose();
            }
            tripList.Clear();
            GC.Collect();
        }

        public event CreatedProtectThumbnailHandler CreatedProtectThumbnail;
        /// <summary>
        /// Move情報を作成した場合
        /// </summary>
        /// <param name="sender">イベント発生源。</param>
        /// <param name="e">イベント データを格納している EventArgs。</param>
        protected virtual void OnCreatedProtectThumbnail(MoveProtectInfo sender, EventArgs e)
        {
            // Each subscriber is called on its own rather than through the multicast delegate, so
            // a handler that throws is swallowed and the remaining handlers still run. Invoke on a
            // Control target is synchronous and blocks the raising thread until that handler
            // returns.
            if (CreatedProtectThumbnail != null)
            {
                Delegate[] delegates = CreatedProtectThumbnail.GetInvocationList();
                foreach (Delegate dlg in delegates)
                {
                    // 対象インスタンスがUIの一部か確認
                    if (dlg.Target is Control && ((Control)dlg.Target).InvokeRequired)
                    {
                        // 実行先スレッドでInvoke呼出しを行う事により、スレッドセーフに処理可
                        try
                        {
                            ((Control)dlg.Target).Invoke(dlg, new object[] { sender, e });
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // 対象インスタンスがnullの可能性がある為、呼出し可否を必ず確認
                        try
                        {
                            dlg.DynamicInvoke(new object[] { sender, e });
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        public event CreatedSurveillanceThumbnailHandler CreatedSurveillanceThumbnail;
        /// <summary>
        /// Move情報を作成した場合
        /// </summary>
        /// <param name="sender">イベント発生源。</param>
        /// <param name="e">イベント データを格納している EventArgs。</param>
        protected virtual void OnCreatedSurveillanceThumbnail(MoveProtectInfo sender, EventArgs e)
        {
            // Same per-subscriber dispatch as OnCreatedProtectThumbnail, for
            // CreatedSurveillanceThumbnail.
            if (CreatedSurveillanceThumbnail != null)
            {
                Delegate[] delegates = CreatedSurveillanceThumbnail.GetInvocationList();
                foreach (Delegate dlg in delegates)
                {
                    // 対象インスタンスがUIの一部か確認
                    if (dlg.Target is Control && ((Control)dlg.Target).InvokeRequired)
                    {
                        // 実行先スレッドでInvoke呼出しを行う事により、スレッドセーフに処理可
                        try
                        {
                            ((Control)dlg.Target).Invoke(dlg, new object[] { sender, e });
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // 対象インスタンスがnullの可能性がある為、呼出し可否を必ず確認
                        try
                        {
                            dlg.DynamicInvoke(new object[] { sender, e });
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        public event CreatedAdventureThumbnailHandler CreatedAdventureThumbnail;
        /// <summary>
        /// Move情報を作成した場合
        /// </summary>
        /// <param name="sender">イベント発生源。</param>
        /// <param name="e">イベント データを格納している EventArgs。</param>
        protected virtual void OnCreatedAdventureThumbnail(AdvMoveProtectInfo sender, EventArgs e)
        {
            // Same per-subscriber dispatch as OnCreatedProtectThumbnail, for
            // CreatedAdventureThumbnail.
            if (CreatedAdventureThumbnail != null)
            {
                Delegate[] delegates = CreatedAdventureThumbnail.GetInvocationList();
                foreach (Delegate dlg in delegates)
                {
                    // 対象インスタンスがUIの一部か確認
                    if (dlg.Target is Control && ((Control)dlg.Target).InvokeRequired)
                    {
                        // 実行先スレッドでInvoke呼出しを行う事により、スレッドセーフに処理可
                        try
                        {
                            ((Control)dlg.Target).Invoke(dlg, new object[] { sender, e });
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // 対象インスタンスがnullの可能性がある為、呼出し可否を必ず確認
                        try
                        {
                            dlg.DynamicInvoke(new object[] { sender, e });
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        #endregion Dispose

        #region Method
        /// <summary>
        /// Returns the chapter holding the event and caches it in info.EventChapter on first use.
        /// CameraType 1 searches the front trips, 2 the rear trips, and any other value the
        /// in-vehicle trips. SURV entries go through SetSurveillanceChapterData and all others
        /// through SetEventChapterData. With no match it returns null and searches again on the
        /// next call.
        /// </summary>
        public ChapterData GetEventChapterData(MoveProtectInfo info)
        {
            ChapterData chp = info.EventChapter;
            List<TripData> cmpTripList;
            if (info.CameraType == 1)
            {
                cmpTripList = TripList;
            }
            else if (info.CameraType == 2)
            {
                cmpTripList = tripListRear;
            }
            else
            {
                cmpTripList = tripListInvehicle;
            }
            if (null == chp)
            {
                if (info.Detect != MoveProtectInfo.DetectStatus.SURV)
                {
                    SetEventChapterData(info, cmpTripList);
                }
                else
                {
                    SetSurveillanceChapterData(info, cmpTripList);
                }
                chp = info.EventChapter;
            }
            return chp;
        }

        /// <summary>
        /// Same lazy caching for adventure entries; SetAdventureChapterData matches them only
        /// against the front trips.
        /// </summary>
        public ChapterData GetAdventureChapterData(AdvMoveProtectInfo info)
        {
            ChapterData chp = info.EventChapter;
            if (null == chp)
            {
                SetAdventureChapterData(info);
                chp = info.EventChapter;
            }
            return chp;
        }
        #endregion Method

        #region SetActiveType
        /// <summary>
        /// アクティブ種類をセットする。
        /// </summary>
        /// <param name="type">ActiveType。</param>
        /// <param name="trip">TripData。</param>
        public void SetActiveType(ActiveType type, TripData trip)
        {
            // Both workers read activeType on each pass, so a change steers the very next item
            // they pick.
            activeType = type;

            // A null trip changes only the type and leaves every IsActive flag as it was.
            // Otherwise each front trip equal to trip is flagged active and every other front trip
            // is cleared; rear and in-vehicle trips are never touched.
            if (trip != null)
            {
                foreach (var t in tripList)
                {
                    if (t.Equals(trip))
                    {
                        t.IsActive = true;
                    }
                    else
                    {
                        t.IsActive = false;
                    }
                }
            }
        }
        #endregion SetActiveType


        #region GetPathHilight
        /// <summary>
        /// Returns the stored thumbnail path, first creating it when isCreate is true and none
        /// exists. Returns null when the event has no chapter. Each creating call adds one to
        /// RetryCntThumbnail before trying, and MakeThumbnail reads that count to stop after five
        /// attempts.
        /// </summary>
        public string GetPathProtectThumbnail(bool isCreate, MoveProtectInfo info)
        {
            // 対象画像ファイルの存在チェック
            ChapterData chp = GetEventChapterData(info);
            if (chp == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(info.PathThumbnail))
            {
                if (isCreate)
                {
                    info.RetryCntThumbnail++;
                    try
                    {
                        // The seek point is the event's timestamp inside the chapter, clamped to
                        // the movie's duration, then moved back 500 per earlier attempt. Example:
                        // a stamp of 12000 in a 10000-long movie clamps to 10000; on the third
                        // attempt RetryCntThumbnail is 3, so the seek becomes 10000 - 1000 = 9000.
                        int seekTime = 0;
                        var evframe = GetEventFrame(info, chp);
                        if (evframe > 0)
                        {
                            seekTime = (int)PictureDataUtil.GetMovieTimeStamp(chp.GetPictureData(true), evframe);
                            try
                            {
                                // The movie is opened only to read its duration; if that fails,
                                // the unclamped seek time is used.
                                using (var filter = new PlayMovieFilter(chp, new Control()))
                                {
                                    seekTime = Math.Min(seekTime, filter.Duration);
                                }
                            }
                            catch
                            {
                            }
                        }
                        seekTime -= 500 * (info.RetryCntThumbnail - 1);//After thumbnail generation failure, seekTime is shifted 500 msec backward.
                        string path = ffmpeg.SaveThumbnail(chp.PathMp4, seekTime, SportsDriveRecorder.Const.CommonConst.DIR_PATH_THUMB);
                        // Checked again after the slow ffmpeg call. If another caller stored a
                        // path in the meantime, the new file is not recorded and no second event
                        // is raised.
                        if (info.PathThumbnail == null)
                        {
                            // A missing output file is only logged, and the attempt still counts
                            // toward the retry cap.
                            if (File.Exists(path))
                            {
                                info.PathThumbnail = path;
                                OnCreatedProtectThumbnail(info, new System.EventArgs());
                            }
                            else
                            {
                                //サムネイルの生成に失敗
                                new Loggers().Debug(new Exception("サムネイルの生成に失敗しました。(イベント)path=" + chp.PathMp4));
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception from the picture data, the seek or ffmpeg is logged twice
                        // (a message naming the movie, then the exception itself) and swallowed.
                        // The caller then receives the still-empty path.
                        Loggers logger = new Loggers();
                        logger.Debug(new Exception("サムネイルの生成に失敗しました。(イベント)path=" + chp.PathMp4));
                        logger.Debug(e);
                    }
                }
            }
            return info.PathThumbnail;
        }

        /// <summary>
        /// Same steps as GetPathProtectThumbnail, used for SURV entries, raising
        /// CreatedSurveillanceThumbnail instead.
        /// </summary>
        public string GetPathSurveillanceThumbnail(bool isCreate, MoveProtectInfo info)
        {
            // 対象画像ファイルの存在チェック
            ChapterData chp = GetEventChapterData(info);
            if (chp == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(info.PathThumbnail))
            {
                if (isCreate)
                {
                    info.RetryCntThumbnail++;
                    try
                    {
                        int seekTime = 0;
                        var evframe = GetEventFrame(info, chp);
                        if (evframe > 0)
                        {
                            seekTime = (int)PictureDataUtil.GetMovieTimeStamp(chp.GetPictureData(true), evframe);
                            try
                            {
                                using (var filter = new PlayMovieFilter(chp, new Control()))
                                {
                                    seekTime = Math.Min(seekTime, filter.Duration);
                                }
                            }
                            catch
                            {
                            }
                        }
                        seekTime -= 500 * (info.RetryCntThumbnail - 1);//After thumbnail generation failure, seekTime is shifted 500 msec backward.
                        string path = ffmpeg.SaveThumbnail(chp.PathMp4, seekTime, SportsDriveRecorder.Const.CommonConst.DIR_PATH_THUMB);
                        if (info.PathThumbnail == null)
                        {
                            if (File.Exists(path))
                            {
                                info.PathThumbnail = path;
                                OnCreatedSurveillanceThumbnail(info, new System.EventArgs());
                            }
                            else
                            {
                                //サムネイルの生成に失敗
                                new Loggers().Debug(new Exception("サムネイルの生成に失敗しました。(イベント)path=" + chp.PathMp4));
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Loggers logger = new Loggers();
                        logger.Debug(new Exception("サムネイルの生成に失敗しました。(イベント)path=" + chp.PathMp4));
                        logger.Debug(e);
                    }
                }
            }
            return info.PathThumbnail;
        }

        /// <summary>
        /// Same steps as GetPathProtectThumbnail, but the chapter comes from
        /// GetAdventureChapterData and the seek starts at the chapter's first frame rather than at
        /// an event frame.
        /// </summary>
        public string GetPathAdventureThumbnail(bool isCreate, AdvMoveProtectInfo info)
        {
            // 対象画像ファイルの存在チェック
            ChapterData chp = GetAdventureChapterData(info);
            if (chp == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(info.PathThumbnail))
            {
                if (isCreate)
                {
                    info.RetryCntThumbnail++;
                    try
                    {
                        int seekTime = 0;
                        // Frame 0 gives the timestamp at the chapter start, which is then clamped
                        // and shifted back per retry the same way.
                        seekTime = (int)PictureDataUtil.GetMovieTimeStamp(chp.GetPictureData(true), 0);
                        try
                        {
                            using (var filter = new PlayMovieFilter(chp, new Control()))
                            {
                                seekTime = Math.Min(seekTime, filter.Duration);
                            }
                        }
                        catch
                        {
                        }
                        seekTime -= 500 * (info.RetryCntThumbnail - 1);//After thumbnail generation failure, seekTime is shifted 500 msec backward.
                        string path = ffmpeg.SaveThumbnail(chp.PathMp4, seekTime, SportsDriveRecorder.Const.CommonConst.DIR_PATH_THUMB);
                        if (info.PathThumbnail == null)
                        {
                            if (File.Exists(path))
                            {
                                info.PathThumbnail = path;
                                OnCreatedAdventureThumbnail(info, new System.EventArgs());
                            }
                            else
                            {
                                //サムネイルの生成に失敗
                                new Loggers().Debug(new Exception("サムネイルの生成に失敗しました。(イベント)path=" + chp.PathMp4));
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Loggers logger = new Loggers();
                        logger.Debug(new Exception("サムネイルの生成に失敗しました。(イベント)path=" + chp.PathMp4));
                        logger.Debug(e);
                    }
                }
            }
            return info.PathThumbnail;
        }
        #endregion GetPathHilight
        /// <summary>
        /// イベント発生箇所のフレームを求める。ChapterDataから発生箇所までのフレーム数。
        /// </summary>
        /// <param name="info">MoveProtectInfo情報。</param>
        /// <param name="chp">イベント発生箇所のChapterData。</param>
        /// <returns>フレーム数。</returns>
        public int GetEventFrame(MoveProtectInfo info, ChapterData chp)
        {
            // Gives the event's offset into the chapter: the entry's TimeStamp minus the chapter's
            // TimeStamp, subtracted as uint and cast to int. Example: 15300 - 12000 gives 3300. A
            // null chapter gives 0.
            if (chp == null)
            {
                return 0;
            }
            uint timeStampEvent = info.TimeStamp;
            uint timeStampStart = chp.TimeStamp;
            return (int)(timeStampEvent - timeStampStart);
        }

        /// <summary>
        /// イベントの対象Move情報・時間情報を取得する<br />
        /// イベント箇所のサムネイルとファイル名(開始時刻と終了時刻)に利用する。<br />
        /// イベント箇所の前EVENT_TIME_SPAN_FRONT/後EVENT_TIME_SPAN_BACKの情報をChapter情報リストで返却する。<br />
        /// 連続したOBが存在しない場合、取れるもの分だけを返却する。
        /// </summary>
        /// <param name="info">Event情報。</param>
        /// <param name="chpList">out Chapter情報リスト。</param>
        /// <param name="eventSumTimeSpan">out Eventフレーム時間(ms)。</param>
        /// <param name="startSumTimeSpan">out ChapterData開始位置(ms)。</param>
        /// <param name="endSumTimeSpan">out ChapterData終了位置(ms)。</param>
        public void GetEventChapter(MoveProtectInfo info, out List<ChapterData> chpList,
            out int eventSumTimeSpan, out int startSumTimeSpan, out int endSumTimeSpan)
        {
            // Outputs are reset first, so an event without a chapter leaves chpList null and all
            // three times 0.
            chpList = null;
            eventSumTimeSpan = 0;
            startSumTimeSpan = 0;
            endSumTimeSpan = 0;

            ChapterData chp = GetEventChapterData(info);
            if (chp == null)
            {
                return;
            }
            //  イベント発生位置のフレーム時間
            int frame = GetEventFrame(info, chp);

            // それぞれの時刻に割り当てられるから、MoveClipを取得
            List<ChapterData> backList = new List<ChapterData>();
            List<ChapterData> frontList = new List<ChapterData>();
            ChapterData wkChp = chp;

            // Walks backwards. f_sum starts at the time before the event within its own chapter
            // and grows by each earlier chapter added. It stops once f_sum reaches
            // EVENT_TIME_SPAN_FRONT, at the first chapter, or where IsOibanContinuFront fails.
            // Inserting at index 0 keeps backList in playback order.
            ChapterData f_wkChp = chp.PrevChapterData;
            int f_sum = frame;
            while (f_wkChp != null)
            {
                if (f_sum >= Const.CommonConst.EVENT_TIME_SPAN_FRONT)
                {
                    break;
                }
                if (!f_wkChp.IsOibanContinuFront(wkChp.Oiban))
                {
                    break;
                }
                backList.Insert(0, f_wkChp);
                f_sum += f_wkChp.FrameTimeSpan;
                wkChp = f_wkChp;
                f_wkChp = f_wkChp.PrevChapterData;
            }

            // Walks forwards. b_sum starts at the time left in the event chapter after the event
            // and collects later chapters into frontList until EVENT_TIME_SPAN_BACK is covered or
            // continuity breaks. Example: frame 3000 in a 60000-long chapter starts b_sum at
            // 57000, so a back span up to 57000 adds no chapter.
            ChapterData b_wkChp = chp;
            ChapterData b_wkChp_work = chp.NextChapterData;
            int nowpos = frame;
            int b_sum = b_wkChp.FrameTimeSpan - nowpos;
            while (b_wkChp_work != null)
            {
                if (b_sum >= Const.CommonConst.EVENT_TIME_SPAN_BACK)
                {
                    break;
                }
                if (!b_wkChp_work.IsOibanContinuBack(b_wkChp.Oiban))
                {
                    break;
                }
                frontList.Add(b_wkChp_work);
                b_sum += b_wkChp_work.FrameTimeSpan;
                b_wkChp = b_wkChp_work;
                b_wkChp_work = b_wkChp_work.NextChapterData;
            }


            // The combined order is earlier chapters, then the event chapter, then later chapters.
            chpList = new List<ChapterData>();
            chpList.AddRange(backList);
            chpList.Add(chp);
            chpList.AddRange(frontList);

            // イベント位置（イベント発生したフレーム数）
            eventSumTimeSpan = GetEventFrame(info, chpList[0]);

            // イベント前の時刻は任意、イベント起点の時間-EVENT_TIME_SPAN_FRONT、ただし0は下回らない
            startSumTimeSpan = eventSumTimeSpan - Const.CommonConst.EVENT_TIME_SPAN_FRONT;
            // eventSumTimeSpan was measured from the first chapter of the combined list, so the
            // start is that offset minus EVENT_TIME_SPAN_FRONT, floored at 0 when too little
            // earlier footage exists.
            startSumTimeSpan = Math.Max(startSumTimeSpan, 0);
            // イベント発生位置のフレーム数 + EVENT_TIME_SPAN_BACK、
            // ただし合計フレーム時間を上回らない。
            endSumTimeSpan = eventSumTimeSpan + Const.CommonConst.EVENT_TIME_SPAN_BACK;
            // The end is capped at the total frame time of all chapters in the list, so the range
            // never runs past the last chapter gathered.
            endSumTimeSpan = Math.Min(endSumTimeSpan, PictureDataUtil.GetTotalFrameTimeSpan(chpList));
        }

        /// <summary>
        /// パーキングモニターの対象Move情報・時間情報を取得する<br />
        /// イベント箇所のサムネイルとファイル名(開始時刻と終了時刻)に利用する。<br />
        /// イベント箇所から後SURV_TIME_SPAN_BACKの情報をChapter情報リストで返却する。<br />
        /// 連続したOBが存在しない場合、取れるもの分だけを返却する。
        /// </summary>
        /// <param name="info">Event情報。</param>
        /// <param name="chpList">out Chapter情報リスト。</param>
        /// <param name="eventSumTimeSpan">out Eventフレーム時間(ms)。</param>
        /// <param name="startSumTimeSpan">out ChapterData開始位置(ms)。</param>
        /// <param name="endSumTimeSpan">out ChapterData終了位置(ms)。</param>

        public void GetSurveillanceChapter(MoveProtectInfo info, out List<ChapterData> chpList,
            out int eventSumTimeSpan, out int startSumTimeSpan, out int endSumTimeSpan)
        {
            // Same reset as GetEventChapter, so an entry without a chapter leaves chpList null and
            // the times 0.
            chpList = null;
            eventSumTimeSpan = 0;
            startSumTimeSpan = 0;
            endSumTimeSpan = 0;

            ChapterData chp = GetEventChapterData(info);
            if (chp == null)
            {
                return;
            }
            //  イベント発生位置のフレーム時間
            int frame = GetEventFrame(info, chp);

            // それぞれの時刻に割り当てられるから、MoveClipを取得
            List<ChapterData> backList = new List<ChapterData>();
            ChapterData wkChp = chp;
            // Only later chapters are gathered, until SURV_TIME_SPAN_BACK after the event is
            // covered or IsOibanContinuBack fails. The event chapter itself is always first in the
            // list.
            ChapterData wkChp_work = chp.NextChapterData;
            int nowpos = frame;
            int wk_sum = wkChp.FrameTimeSpan - nowpos;

            while (wkChp_work != null)
            {
                if (wk_sum >= Const.CommonConst.SURV_TIME_SPAN_BACK)
                {
                    break;
                }
                if (!wkChp_work.IsOibanContinuBack(wkChp.Oiban))
                {
                    break;
                }
                backList.Add(wkChp_work);
                wk_sum += wkChp_work.FrameTimeSpan;
                wkChp = wkChp_work;
                wkChp_work = wkChp_work.NextChapterData;
            }


            chpList = new List<ChapterData>();
            chpList.Add(chp);
            chpList.AddRange(backList);

            // イベント位置（イベント発生したフレーム数）
            eventSumTimeSpan = GetEventFrame(info, chpList[0]);

            // イベント起点から開始する。
            startSumTimeSpan = eventSumTimeSpan;
            // chpList[0] is the event chapter, so the start is the event's offset inside it and
            // the clip begins at the event.
            startSumTimeSpan = Math.Max(startSumTimeSpan, 0);
            // イベント発生位置のフレーム数 + SURV_TIME_SPAN_BACK、
            // ただし合計フレーム時間を上回らない。
            endSumTimeSpan = eventSumTimeSpan + Const.CommonConst.SURV_TIME_SPAN_BACK;
            endSumTimeSpan = Math.Min(endSumTimeSpan, PictureDataUtil.GetTotalFrameTimeSpan(chpList));
        }

        /// <summary>
        /// アドベンチャー記録の対象Move情報・時間情報を取得する<br />
        /// イベント箇所のサムネイルとファイル名(開始時刻と終了時刻)に利用する。<br />
        /// 前後に連続したアドベンチャー記録の情報をChapter情報リストで返却する。<br />
        /// </summary>
        /// <param name="info">Event情報。</param>
        /// <param name="chpList">out Chapter情報リスト。</param>
        /// <param name="eventSumTimeSpan">out Eventフレーム時間(ms)。</param>
        /// <param name="startSumTimeSpan">out ChapterData開始位置(ms)。</param>
        /// <param name="endSumTimeSpan">out ChapterData終了位置(ms)。</param>
        public void GetAdventureChapter(AdvMoveProtectInfo info, out List<ChapterData> chpList,
            out int eventSumTimeSpan, out int startSumTimeSpan, out int endSumTimeSpan)
        {
            // eventSumTimeSpan is set to -1 and never changed, because adventure clips carry no
            // event point; only chpList and the two range values are filled.
            chpList = null;
            eventSumTimeSpan = -1;
            startSumTimeSpan = 0;
            endSumTimeSpan = 0;

            ChapterData chp = GetAdventureChapterData(info);
            if (chp == null)
            {
                return;
            }

            // それぞれの時刻に割り当てられるから、MoveClipを取得
            List<ChapterData> backList = new List<ChapterData>();
            List<ChapterData> frontList = new List<ChapterData>();

            ChapterData wkChp_work = null;
            AdvMoveProtectInfo wkAdv = info;
            // Follows the chain of adventure entries in the same trip whose Oiban continues
            // backwards, prepending each one's chapter. An entry whose chapter cannot be found
            // adds nothing, but the chain still continues through it. The loop ends when
            // GetFrontAdventure finds no earlier entry.
            while (wkAdv != null)
            {
                wkAdv = GetFrontAdventure(wkAdv);
                if (wkAdv != null)
                {
                    wkChp_work = GetAdventureChapterData(wkAdv);
                    if (wkChp_work != null)
                    {
                        backList.Insert(0, wkChp_work);
                    }
                }
            }

            wkChp_work = null;
            wkAdv = info;
            // Same chain walk forwards through GetBackAdventure, appending chapters in playback
            // order.
            while (wkAdv != null)
            {
                wkAdv = GetBackAdventure(wkAdv);
                if (wkAdv != null)
                {
                    wkChp_work = GetAdventureChapterData(wkAdv);
                    if (wkChp_work != null)
                    {
                        frontList.Add(wkChp_work);
                    }
                }
            }


            chpList = new List<ChapterData>();
            chpList.AddRange(backList);
            chpList.Add(chp);
            chpList.AddRange(frontList);

            // The range covers the whole chain, from 0 to the total frame time of every gathered
            // chapter.
            startSumTimeSpan = 0;

            endSumTimeSpan = PictureDataUtil.GetTotalFrameTimeSpan(chpList);
        }
        /// <summary>
        /// Returns the first entry in advMoveProtectList (DateTime order) that has the same trip
        /// name and whose IsOibanContinuFront holds against nowInfo's Oiban, or null if there is
        /// none.
        /// </summary>
        private AdvMoveProtectInfo GetFrontAdventure(AdvMoveProtectInfo nowInfo)
        {
            AdvMoveProtectInfo front = null;
            foreach (var adv in advMoveProtectList)
            {
                if (FileUtil.GetTripName(adv.FileName) == FileUtil.GetTripName(nowInfo.FileName)
                    && adv.IsOibanContinuFront(nowInfo.Oiban))
                {
                    front = adv;
                    break;
                }
            }
            return front;
        }
        /// <summary>
        /// Counterpart of GetFrontAdventure using IsOibanContinuBack, so it finds the entry that
        /// follows nowInfo.
        /// </summary>
        private AdvMoveProtectInfo GetBackAdventure(AdvMoveProtectInfo nowInfo)
        {
            AdvMoveProtectInfo back = null;
            foreach (var adv in advMoveProtectList)
            {
                if (FileUtil.GetTripName(adv.FileName) == FileUtil.GetTripName(nowInfo.FileName)
                    && adv.IsOibanContinuBack(nowInfo.Oiban))
                {
                    back = adv;
                    break;
                }
            }
            return back;
        }

        #region Binaries
        /// <summary>
        /// Reads fixed-size records after a 64-byte header until a read comes up short, keeping
        /// only records whose IsInfoEnable is true. It returns false only when the file is missing.
        /// Example: a 64 + 3*80 = 304-byte file gives three 80-byte records.
        /// </summary>
        private bool ReadDataVrec(string path)
        {
            var size = 80;
            if (IsDALVADEX22_VREC)
            {
                size = 128;
            }
            if (!File.Exists(path))
            {
                return false;
            }
            bool ret = false;
            using (FileStream inStream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                byte[] headerBuff = new byte[64];
                inStream.Read(headerBuff, 0, headerBuff.Length);
                // Records start at byte 64 in both layouts; only the record size differs.
                inStream.Seek(64, SeekOrigin.Begin);
                byte[] buff = new byte[size];
                while (true)
                {
                    if (inStream.Read(buff, 0, buff.Length) < buff.Length)
                    {
                        break;
                    }
                    VrecMoveManagerInfo info = new VrecMoveManagerInfo(buff, IsDALVADEX22_VREC);
                    if (info.IsInfoEnable)
                    {
                        vrecList.Add(info);
                    }
                }
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// All three blocks are read from one stream. Each ReadDataPrctData call seeks to an
        /// absolute position, so the order of the calls does not matter.
        /// </summary>
        private bool ReadDataPrct(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }
            bool ret = false;
            using (FileStream inStream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                // 衝撃情報読込
                ReadDataPrctData(inStream, MoveProtectInfo.DetectStatus.G);
                // パーキングモニター情報読込
                ReadDataPrctData(inStream, MoveProtectInfo.DetectStatus.SURV);
                // 前方SW録画情報読込
                ReadDataPrctData(inStream, MoveProtectInfo.DetectStatus.SW);

                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Reads one block of 512-byte slots. The 512-byte header is followed by 20 shock slots. In
        /// the older layout 10 SURV slots and then 5 SW slots follow; IsDALVADEX22_PRCT places the
        /// 5 SW slots before the 10 SURV slots. Each enabled slot yields a front, rear and
        /// in-vehicle entry.
        /// </summary>
        private void ReadDataPrctData(FileStream inStream, MoveProtectInfo.DetectStatus detect)
        {

            int headerSize = 512;
            // サイズ
            int minoriSize = 512;
            // 衝撃情報のmax枚数
            int g_num_MAX = 20;
            // パーキングモニター情報のmax枚数
            int surv_num_MAX = 10;
            // 共有部分 App:5件
            int app_num_MAX = 5;

            byte[] headerBuff = new byte[headerSize];
            inStream.Seek(0, SeekOrigin.Begin);
            inStream.Read(headerBuff, 0, headerBuff.Length);

            int startPos = headerSize;
            int endPos = 0;

            // 衝撃情報
            switch (detect)
            {
                // The shock block spans bytes 512 to 512 + 512*20 = 10752.
                case MoveProtectInfo.DetectStatus.G:
                    startPos = headerSize;
                    endPos = startPos + minoriSize * g_num_MAX;
                    break;
                // パーキングモニター情報
                case MoveProtectInfo.DetectStatus.SURV:
                    // With the flag, SURV begins after the SW block, at 512 + 10240 + 2560 =
                    // 13312, and ends at 18432. Without it, SURV runs from 10752 to 15872.
                    if (IsDALVADEX22_PRCT)
                    {
                        startPos = headerSize + minoriSize * g_num_MAX + minoriSize * app_num_MAX;
                        endPos = startPos + minoriSize * surv_num_MAX;
                    }
                    else
                    {
                        startPos = headerSize + minoriSize * g_num_MAX;
                        endPos = startPos + minoriSize * surv_num_MAX;
                    }
                    break;
                // 前方SW録画情報
                case MoveProtectInfo.DetectStatus.SW:
                    // With the flag, SW runs from 10752 to 13312. Without it, SW runs from 15872
                    // to 18432, after the SURV block.
                    if (IsDALVADEX22_PRCT)
                    {
                        startPos = headerSize + minoriSize * g_num_MAX;
                        endPos = startPos + minoriSize * app_num_MAX;
                    }
                    else
                    {
                        startPos = headerSize + minoriSize * g_num_MAX + minoriSize * surv_num_MAX;
                        endPos = startPos + minoriSize * app_num_MAX;
                    }
                    break;
            }
            inStream.Seek(startPos, SeekOrigin.Begin);

            byte[] dataBuff = new byte[minoriSize];
            while (true)
            {
                // Position is checked after reading, so the slot ending exactly at endPos is still
                // parsed and only the next one stops the loop. A shorter file ends the loop early.
                // Example: the shock block parses 20 slots, the last ending at 10752.
                if (inStream.Read(dataBuff, 0, dataBuff.Length) < dataBuff.Length || inStream.Position > endPos)
                {
                    break;
                }

                MoveProtectInfo info = new MoveProtectInfo(dataBuff, detect, IsDALVADEX22_PRCT, "front");
                MoveProtectInfo infoRear = new MoveProtectInfo(dataBuff, detect, IsDALVADEX22_PRCT, "rear");
                MoveProtectInfo infoInvehicle = new MoveProtectInfo(dataBuff, detect, IsDALVADEX22_PRCT, "invehicle");
                // Only the front entry's IsInfoEnable decides; the rear and in-vehicle entries
                // from the same bytes are added with it or dropped with it.
                if (info.IsInfoEnable)
                {
                    if (detect == MoveProtectInfo.DetectStatus.SURV)
                    {
                        parkingRecListFront.Add(info);
                        parkingRecListRear.Add(infoRear);
                        parkingRecListInvehicle.Add(infoInvehicle);
                    }
                    else
                    {
                        moveProtectList.Add(info);
                        moveProtectListRear.Add(infoRear);
                        moveProtectListInvehicle.Add(infoInvehicle);
                    }
                }
            }
        }
        /// <summary>
        /// Only the block after the 50 shock slots is read: 50 slots from 512 + 512*50 = 26112.
        /// </summary>
        private bool ReadDataJINTAIData(string path)
        {

            int headerSize = 512;
            // サイズ
            int minoriSize = 512;
            int gNumMax = 50;
            int surNumMax = 50;
            if (!File.Exists(path))
            {
                return false;
            }
            bool ret = false;
            using (FileStream inStream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                byte[] headerBuff = new byte[headerSize];
                inStream.Seek(0, SeekOrigin.Begin);
                inStream.Read(headerBuff, 0, headerBuff.Length);

                int startPos = headerSize;
                int endPos = 0;

                // 衝撃情報の後から読み込む
                startPos = headerSize + minoriSize * gNumMax;
                // The block ends at 26112 + 512*50 = 51712. The same read-then-check loop below
                // parses slots up to and including the one ending there.
                endPos = startPos + minoriSize * surNumMax;

                inStream.Seek(startPos, SeekOrigin.Begin);

                byte[] dataBuff = new byte[minoriSize];
                while (true)
                {
                    if (inStream.Read(dataBuff, 0, dataBuff.Length) < dataBuff.Length || inStream.Position > endPos)
                    {
                        break;
                    }

                    // Every slot is parsed with the same layout flag; only slots whose
                    // IsInfoEnable is true are kept.
                    JinTaiMoveProtectInfo info = new JinTaiMoveProtectInfo(dataBuff, IsDALVADEX22_JINTAI);
                    if (info.IsInfoEnable)
                    {
                        jinTaiProtectList.Add(info);
                    }
                }
                ret = true;
            }
            return ret;
        }
        private bool ReadDataAdvPrct(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }
            using (FileStream inStream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                byte[] headerBuff = new byte[512];
                inStream.Seek(0, SeekOrigin.Begin);
                inStream.Read(headerBuff, 0, headerBuff.Length);

                // Records start after the 512-byte header. The limit 512 + 512*256 = 131584 allows
                // at most 256 slots. The method returns true whenever the file exists, even if no
                // slot is enabled.
                int startPos = 512;
                int endPos = 0;

                // ヘッダー + 最大256件
                endPos = 512 + 512 * 256;

                inStream.Seek(startPos, SeekOrigin.Begin);

                byte[] dataBuff = new byte[512];
                while (true)
                {
                    if (inStream.Read(dataBuff, 0, dataBuff.Length) < dataBuff.Length)
                    {
                        break;
                    }
                    // Checked after the read, so the 256th slot, which ends exactly at endPos, is
                    // still parsed.
                    if (inStream.Position > endPos)
                    {
                        break;
                    }

                    AdvMoveProtectInfo info = new AdvMoveProtectInfo(dataBuff);
                    if (info.IsInfoEnable)
                    {
                        advMoveProtectList.Add(info);
                    }
                }
            }
            return true;
        }
        #endregion Binaries
        #region threaded
        /// <summary>
        /// スレッド処理
        /// </summary>
        private void ThreadedPictureData()
        {
            // Each pass sleeps 200 ms and then makes at most one item. The loop exits for good
            // when isDispose is set or MakeNextPictureData finds nothing left, and a later
            // SetActiveType does not restart it.
            while (true)
            {
                if (isDispose)
                {
                    break;
                }
                // The sleep comes before the work, so even the first item waits 200 ms after
                // construction.
                Thread.Sleep(THREADED_SLEEP_MSEC);
                if (!MakeNextPictureData())
                {
                    break;
                }
            }
        }

        /// <summary>
        /// 未作成のPictureDataを1件作成する。
        /// </summary>
        /// <returns>作成したらtrueを返却する。</returns>
        private bool MakeNextPictureData()
        {
            // Priority for MovieRec: every chapter of the active front trips, then the first
            // chapter of each front trip. EventRec serves the chapters of front shock entries and
            // AdventureRec the chapters of adventure entries. ParkRec has no case here. Each call
            // returns true right after one item, so its caller sleeps before the next.
            switch (activeType)
            {
                // 動画記録一覧
                case ActiveType.MovieRec:

                    foreach (TripData tripData in tripList)
                    {
                        if (tripData.IsActive)
                        {
                            foreach (ChapterData chp in tripData.ChapterDataList)
                            {
                                if (MakePictureData(chp))
                                {
                                    return true;
                                }
                            }
                        }
                    }

                    foreach (TripData tripData in tripList)
                    {
                        if (tripData.ChapterDataList.Count > 0)
                        {
                            ChapterData chp = tripData.ChapterDataList.First();
                            if (MakePictureData(chp))
                            {
                                return true;
                            }
                        }
                    }

                    break;
                // 衝撃記録一覧
                case ActiveType.EventRec:

                    foreach (MoveProtectInfo info in moveProtectList)
                    {
                        // Resolving the chapter here also caches it in the entry's EventChapter
                        // for later calls.
                        ChapterData chp = GetEventChapterData(info);
                        if (MakePictureData(chp))
                        {
                            return true;
                        }
                    }
                    break;

                // アドベンチャー記録一覧
                case ActiveType.AdventureRec:

                    foreach (AdvMoveProtectInfo info in advMoveProtectList)
                    {
                        ChapterData chp = GetAdventureChapterData(info);
                        if (MakePictureData(chp))
                        {
                            return true;
                        }
                    }
                    break;

                default:
                    break;
            }

            // Reached when the type-specific pass found nothing: a final sweep over every chapter
            // of every front trip.
            foreach (TripData tripData in tripList)
            {
                foreach (ChapterData chp in tripData.ChapterDataList)
                {
                    if (MakePictureData(chp))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// スレッド処理
        /// </summary>
        private void ThreadedThumbnail()
        {
            // Same sleep-then-work loop as ThreadedPictureData, ending on isDispose or when
            // MakeNextThumbnail finds nothing left.
            while (true)
            {
                if (isDispose)
                {
                    break;
                }
                Thread.Sleep(THREADED_SLEEP_MSEC);
                if (!MakeNextThumbnail())
                {
                    break;
                }
            }
        }

        /// <summary>
        /// 未作成のサムネイルを1件作成する。
        /// </summary>
        /// <returns>作成したらtrueを返却する。</returns>
        private bool MakeNextThumbnail()
        {
            // MovieRec serves chapters as in MakeNextPictureData, AdventureRec serves adventure
            // entries, and ParkRec serves front parking entries. EventRec has no dedicated pass,
            // so shock entries wait for the general sweep.
            switch (activeType)
            {
                // 動画記録一覧
                case ActiveType.MovieRec:

                    foreach (TripData tripData in tripList)
                    {
                        if (tripData.IsActive)
                        {
                            foreach (ChapterData chp in tripData.ChapterDataList)
                            {
                                if (MakeThumbnail(chp))
                                {
                                    return true;
                                }
                            }
                        }
                    }

                    foreach (TripData tripData in tripList)
                    {
                        if (tripData.ChapterDataList.Count > 0)
                        {
                            ChapterData chp = tripData.ChapterDataList.First();
                            if (MakeThumbnail(chp))
                            {
                                return true;
                            }
                        }
                    }
                    break;

                // 衝撃記録一覧
                case ActiveType.EventRec:
                    break;

                // アドベンチャー記録一覧
                case ActiveType.AdventureRec:

                    foreach (AdvMoveProtectInfo info in advMoveProtectList)
                    {
                        if (MakeThumbnail(info))
                        {
                            return true;
                        }
                    }
                    break;
                // パーキング記録一覧
                case ActiveType.ParkRec:

                    foreach (MoveProtectInfo info in parkingRecListFront)
                    {
                        if (MakeThumbnail(info))
                        {
                            return true;
                        }
                    }
                    break;
                default:
                    break;
            }

            // General sweep order: front trip chapters, front shock entries, front parking
            // entries, then adventure entries.
            foreach (TripData tripData in tripList)
            {
                foreach (ChapterData chp in tripData.ChapterDataList)
                {
                    if (MakeThumbnail(chp))
                    {
                        return true;
                    }
                }
            }

            foreach (MoveProtectInfo info in moveProtectList)
            {
                if (MakeThumbnail(info))
                {
                    return true;
                }
            }

            foreach (MoveProtectInfo info in parkingRecListFront)
            {
                if (MakeThumbnail(info))
                {
                    return true;
                }
            }

            foreach (AdvMoveProtectInfo info in advMoveProtectList)
            {
                if (MakeThumbnail(info))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Chapter情報のPictureDataを作成する。
        /// </summary>
        /// <param name="chp">Chapter情報。</param>
        /// <returns>作成したらtrueを返却する。</returns>
        private bool MakePictureData(ChapterData chp)
        {
            // Counts as work only when the chapter exists, has fewer than five recorded attempts,
            // and GetPictureData(false) returns nothing; GetPictureData(true) then builds the
            // data. The cap relies on RetryCntPictureData, which this class only reads.
            bool ret = false;

            if (chp != null
                && chp.RetryCntPictureData < MAX_RETRY_CNT_PICTUREDATA)
            {
                if (chp.GetPictureData(false) == null)
                {
                    chp.GetPictureData(true);
                    ret = true;
                }
            }
            return ret;
        }

        private bool MakeThumbnail(ChapterData chp)
        {
            // Same pattern for chapter thumbnails: GetPathThumbnail(false) tests for an existing
            // path and GetPathThumbnail(true) creates one.
            bool ret = false;

            if (chp != null
                && chp.RetryCntThumbnail < MAX_RETRY_CNT_THUMBNAIL)
            {
                if (string.IsNullOrEmpty(chp.GetPathThumbnail(false)))
                {
                    chp.GetPathThumbnail(true);
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// イベント位置のサムネイルを作成する。
        /// </summary>
        /// <param name="info">イベント情報。</param>
        private bool MakeThumbnail(MoveProtectInfo info)
        {
            // Returns true whenever an attempt was made, even a failed one. Each creating call
            // adds to RetryCntThumbnail, so an entry is tried at most five times before the worker
            // moves past it. SURV entries go to the surveillance path and all others to the
            // protect path.
            bool ret = false;
            if (GetEventChapterData(info) != null
                && info != null
                && info.RetryCntThumbnail < MAX_RETRY_CNT_THUMBNAIL)
            {
                if (info.Detect != MoveProtectInfo.DetectStatus.SURV)
                {
                    if (string.IsNullOrEmpty(GetPathProtectThumbnail(false, info)))
                    {
                        GetPathProtectThumbnail(true, info);
                        ret = true;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(GetPathSurveillanceThumbnail(false, info)))
                    {
                        GetPathSurveillanceThumbnail(true, info);
                        ret = true;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// イベント位置のサムネイルを作成する。
        /// </summary>
        /// <param name="info">イベント情報。</param>
        private bool MakeThumbnail(AdvMoveProtectInfo info)
        {
            // Same rule for adventure entries. The chapter check also resolves and caches the
            // chapter before the non-creating path check.
            bool ret = false;
            if (GetAdventureChapterData(info) != null
                && info != null
                && info.RetryCntThumbnail < MAX_RETRY_CNT_THUMBNAIL
                && string.IsNullOrEmpty(GetPathAdventureThumbnail(false, info)))
            {
                GetPathAdventureThumbnail(true, info);
                ret = true;
            }
            return ret;
        }
        #endregion threaded

        #region SetEventChapterData
        // EventChapter未設定対象に対して適合するEventChapterをセットする
        private void SetEventChapterData(MoveProtectInfo info, List<TripData> tripList)
        {
            // The tripList parameter hides the field and holds the camera list chosen by
            // GetEventChapterData. The first trip with a matching name that contains the entry
            // supplies the chapter. With no match, EventChapter stays unset.
            ChapterData targetChp = null;
            foreach (TripData trip in tripList)
            {
                if (trip.EqualsTripName(info))
                {
                    ChapterData chp = trip.GetChapterData(info);
                    if (null != chp)
                    {
                        targetChp = chp;
                        break;
                    }
                }
            }
            if (null == targetChp)
            {
                return;
            }

            info.EventChapter = targetChp;
        }
        // EventChapter未設定対象に対して適合するEventChapterをセットする
        private void SetSurveillanceChapterData(MoveProtectInfo info, List<TripData> tripList)
        {
            // Same search as SetEventChapterData, used for SURV entries.
            ChapterData targetChp = null;
            foreach (TripData trip in tripList)
            {
                if (trip.EqualsTripName(info))
                {
                    ChapterData chp = trip.GetChapterData(info);
                    if (null != chp)
                    {
                        targetChp = chp;
                        break;
                    }
                }
            }
            if (null == targetChp)
            {
                return;
            }

            info.EventChapter = targetChp;
        }

        // EventChapter未設定対象に対して適合するEventChapterをセットする
        private void SetAdventureChapterData(AdvMoveProtectInfo info)
        {
            // Uses the field tripList, so adventure entries are matched only against the front
            // trips.
            ChapterData targetChp = null;
            foreach (TripData trip in tripList)
            {
                if (trip.EqualsTripName(info))
                {
                    ChapterData chp = trip.GetChapterData(info);
                    if (null != chp)
                    {
                        targetChp = chp;
                        break;
                    }
                }
            }
            if (null == targetChp)
            {
                return;
            }

            info.EventChapter = targetChp;
        }
        #endregion SetEventChapterData

    }
}
