/*
 * Keeps the in-memory list of exam data for the selected exam record. It merges items from the
 * local store with items fetched from the remote Remedical service, and raises events when that
 * list, download progress or carotid info changes. Loaders read local items ordered by Index and
 * pass server items through GetNewExamDatas, which persists and returns only unseen ids. They then
 * queue preview thumbnails in batches of up to four and AI diagnosis lookups in batches of up to
 * ten, each on a background sequence executor. Download methods queue one job per exam data on a
 * separate executor, track running ids in a concurrent dictionary, and store each item's
 * DownloadState when its job ends. Patient names in download events are masked unless the current
 * account has High permission.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Carotid;
using Alsaren.vCloud.Common.Client.Shared.Managers.Local;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Protocol;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Remedical
{
    [SuppressMessage("ReSharper", "InheritdocConsiderUsage")]
    internal class ExamDataManager : ClientManager, IExamDataManager
    {
        private readonly IPlatformManager _platformManager;
        private readonly IAccountManager _accountManager;
        private readonly IAIDiagnosisManager _aiDiagnosisManager;
        private readonly IExamRecordManager _examRecordManager;
        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly ILocalDataManager _localDataManager;
        private readonly ICarotidManager _carotidManager;
        private readonly ISystemManager _systemManager;
        /// <summary>
        /// Read once in the constructor from the system manager; UpdateAIDiagResults queues AI work
        /// only when this parameter is non-null and true.
        /// </summary>
        private readonly BoolParameter _aiDiagnosis;
        /// <summary>
        /// Backing list for ExamDatas; its changes reach subscribers through
        /// CollectionChangedCallback. It is filled by GetSelectedExamDatasAsync and cleared by
        /// ClearCache or when no exam record is selected.
        /// </summary>
        private readonly NotificationList<ExamData> _examDatas;
        /// <summary>
        /// Receives preview thumbnail batches; GetSelectedExamDatasAsync and disposal cancel its
        /// pending work.
        /// </summary>
        private readonly ExamThumbnailImageLoader _examThumbnailImageLoader = new ExamThumbnailImageLoader();
        /// <summary>
        /// Runs one download job per exam data queued by DownLoad or DownLoadLeftImages;
        /// CancelDownloadLeftImages and disposal cancel it.
        /// </summary>
        private readonly SequenceExecutor<ExamData> _downloadSequenceExecutor = new SequenceExecutor<ExamData>("DownloadExamData");
        /// <summary>
        /// Runs LoadAIDiagnosis over batches built by UpdateAIDiagResults;
        /// GetSelectedExamDatasAsync cancels it before reloading.
        /// </summary>
        private readonly SequenceExecutor<List<ExamData>> _downloadAIDiagnosisSequenceExecutor = new SequenceExecutor<List<ExamData>>("DownloadAIDiagnosis");
        /// <summary>
        /// Ids of exam data whose download job is running, used as a set with key and value both
        /// the id. A job adds its id on start and removes it in finally, and the queuing loops skip
        /// ids found here.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> _downloadingList = new ConcurrentDictionary<string, string>();
        public event EventHandler<IUS.Common.Args.CollectionChangedArgs<ExamData>> ExamDataCollectionChanged;
        public event EventHandler<ExamDataDownloadArgs> ExamDataDownloadInfoChanged;
        public event EventHandler<IEnumerable<ExamData>> ExamDataCarotidInfoChanged;

        /// <summary>
        /// Exposes the live list, not a copy, so enumeration sees later additions and clears.
        /// </summary>
        public IEnumerable<ExamData> ExamDatas => _examDatas;

        /// <summary>
        /// Resolves every collaborator from AppManager at construction, so those managers must
        /// already be registered when this one is created.
        /// </summary>
        public ExamDataManager()
        {
            _examDatas = new NotificationList<ExamData>(CollectionChangedCallback, 4);
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            _carotidManager = AppManager.Instance.GetManager<ICarotidManager>();
            _aiDiagnosisManager = AppManager.Instance.GetManager<IAIDiagnosisManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _aiDiagnosis = _systemManager.GetParameter<BoolParameter>("AIDiagnosis");
        }

        /// <summary>
        /// Merges server items into a caller-owned list by Id and returns only the unseen ones,
        /// which the caller must append itself. New items are persisted at once. For known items
        /// only CarotidInfo is overwritten, in memory, and is not stored. Afterward the
        /// Carotid3DTokens of every server item carrying CarotidInfo, new or known, go to the
        /// carotid manager in one call. Example: local ids {a,b} and server ids {b,c} store and
        /// return c, refresh b's CarotidInfo, and leave a untouched.
        /// </summary>
        private IList<ExamData> GetNewExamDatas(IList<ExamData> localist, IEnumerable<ExamData> serverExamDatas)
        {
            // update local datas
            var newDatas = new List<ExamData>();
            foreach (var examData in serverExamDatas)
            {
                var findData = localist.FirstOrDefault(x => x.Id == examData.Id);
                if (findData == null)
                {
                    _localDataManager.Store(examData);
                    newDatas.Add(examData);
                }
                else
                {
                    findData.CarotidInfo = examData.CarotidInfo;
                }
            }
            if (serverExamDatas.Any())
            {
                var examDatasHasCarotidInfos = serverExamDatas.Where(m => m.CarotidInfo is not null).Select(m => m.CarotidInfo.Carotid3DTokens).ToList();
                if (examDatasHasCarotidInfos.Any())
                {
                    _carotidManager.StoreCarotidTokens(examDatasHasCarotidInfos);
                }
            }

            return newDatas;
        }

        /// <summary>
        /// True only when every loaded item's AIDiagnosisStatus ranks above NotStarted; for an
        /// empty list All returns true.
        /// </summary>
        public bool CheckAllExamDataAIFinished()
        {
            return _examDatas.All(a => a.AIDiagnosisStatus > AIDiagnosisStatus.NotStarted);
        }

        /// <summary>
        /// Routes the list's notifications through the protected virtual raiser, so an override of
        /// OnExamDataCollectionChanged also sees them.
        /// </summary>
        private void CollectionChangedCallback(object sender, IUS.Common.Args.CollectionChangedArgs<ExamData> collectionChangedArgs)
        {
            OnExamDataCollectionChanged(collectionChangedArgs);
        }

        /// <summary>
        /// Splits the items into thumbnail batches of at most four. One to four items go in as a
        /// single batch, and more are chunked in order: for example, 10 items give batches of 4, 4
        /// and 2. An empty input reaches the chunking branch, but its loop adds nothing, so no
        /// batch is queued.
        /// </summary>
        private void SetLoadPreviewImagesSequenceExecutor(IEnumerable<ExamData> examDatas)
        {
            var datas = examDatas.ToList();
            var datasCount = datas.Count;
            if (datasCount > 0 && datasCount <= 4)
            {
                _examThumbnailImageLoader.Add(datas);
            }
            else
            {
                var noPreviewImageAddGroup = new List<ExamData>();
                foreach (var examData in datas)
                {
                    // A full group is flushed before the next item is added. ToList hands the
                    // loader a copy because the group is cleared and reused.
                    if (noPreviewImageAddGroup.Count >= 4)
                    {
                        _examThumbnailImageLoader.Add(noPreviewImageAddGroup.ToList());
                        noPreviewImageAddGroup.Clear();
                    }
                    noPreviewImageAddGroup.Add(examData);
                }
                // Flushes the last partial group, which holds one to four items.
                if (noPreviewImageAddGroup.Any())
                {
                    _examThumbnailImageLoader.Add(noPreviewImageAddGroup.ToList());
                }
            }
        }

        /// <summary>
        /// Attaches server carotid info to local items, matched by the id inside Carotid3DTokens,
        /// but only where an item has none yet, so existing info is never replaced here. Each
        /// changed item is persisted. Subscribers then get all changed items in one event, and
        /// their tokens are passed to the carotid manager. Infos whose id matches no local item are
        /// ignored.
        /// </summary>
        private void UpdateCarotidInfo(IList<ExamData> localist, IEnumerable<CarotidInfo> carotidInfos)
        {
            var hasCarotidInfoDatas = new List<ExamData>();
            if (carotidInfos.Any())
            {
                foreach (var carotidInfo in carotidInfos)
                {
                    var findData = localist.FirstOrDefault(x => x.Id == carotidInfo.Carotid3DTokens.Id);
                    if (findData != null && findData.CarotidInfo == null)
                    {
                        findData.CarotidInfo = carotidInfo;
                        _localDataManager.Store(findData);
                        hasCarotidInfoDatas.Add(findData);
                    }
                }

                if (hasCarotidInfoDatas.Any())
                {
                    // The event is invoked only when a handler has subscribed.
                    ExamDataCarotidInfoChanged?.Invoke(this, hasCarotidInfoDatas);

                    // Every item here had CarotidInfo set just above, so the filter keeps all of
                    // them.
                    var hasCarotidInfos = hasCarotidInfoDatas.Where(m => m.CarotidInfo is not null).Select(m => m.CarotidInfo.Carotid3DTokens).ToList();
                    if (hasCarotidInfos.Any())
                    {
                        _carotidManager.StoreCarotidTokens(hasCarotidInfos);
                    }
                }
            }
        }

        /// <summary>
        /// Synchronous loader for an arbitrary record that does not fill _examDatas. If the
        /// in-memory list already holds any item of this record, it returns that whole live list
        /// instead of building one. Otherwise it reads local items ordered by Index and merges
        /// server items through GetNewExamDatas. It then queues preview loading for every item,
        /// followed by AI diagnosis lookups.
        /// </summary>
        public IEnumerable<ExamData> GetExamDatasByExamRecordId(string examRecordId)
        {
            if (ExamDatas.Any(e => e.ExamRecordId == examRecordId))
                return ExamDatas;

            var examDatas = new List<ExamData>();
            // get local datas
            var localexamDatas = _localDataManager.GetMany<ExamData>(x => x.ExamRecordId == examRecordId).OrderBy(x => x.Index).ToList();
            if (localexamDatas.Any())
            {
                examDatas.AddRange(localexamDatas);
            }
            // get service datas
            var serverDatas = _vCloudClientManager.Remedical.GetExamDatas(examRecordId);
            // update local datas
            var newDatas = GetNewExamDatas(examDatas, serverDatas);
            if (newDatas.Any())
            {
                examDatas.AddRange(newDatas);
            }

            // Queues thumbnails for all items, including those that already have preview bytes;
            // LoadPreviewImages writes bytes only where they are missing.
            SetLoadPreviewImagesSequenceExecutor(examDatas);

            UpdateAIDiagResults(examDatas);
            return examDatas;
        }

        /// <summary>
        /// Reloads _examDatas for the exam record selected in the record manager. Pending AI and
        /// thumbnail work is cancelled first. Unless isRefresh is set, the list is cleared and
        /// refilled from the local store on a worker thread. The server is then asked for newer
        /// items, which are merged, followed by carotid info, thumbnails for items lacking
        /// previews, and AI lookups. Any exception is logged and swallowed, so callers never see a
        /// failure.
        /// </summary>
        public async Task GetSelectedExamDatasAsync(bool isRefresh = false)
        {
            try
            {
                var selectedExamRecord = _examRecordManager.SelectedExamRecord;
                if (selectedExamRecord != null)
                {
                    // Read once here, so every later step uses this id even if the selection
                    // changes during the awaits.
                    var examRecordId = selectedExamRecord.Id;
                    await Task.Run(() =>
                    {
                        _downloadAIDiagnosisSequenceExecutor.Cancel();
                        _examThumbnailImageLoader.Cancel();

                        if (!isRefresh)
                        {
                            // The clear runs outside the LockOnCollectionChanged scope that wraps
                            // the refill below.
                            _examDatas.Clear();
                        }

                        if (!isRefresh)
                        {
                            using (_examDatas.LockOnCollectionChanged())
                            {
                                // get local datas
                                var localexamDatas = _localDataManager.GetMany<ExamData>(x => x.ExamRecordId == examRecordId).OrderBy(x => x.Index).ToList();
                                if (localexamDatas.Any())
                                {
                                    _examDatas.AddRange(localexamDatas);
                                }
                            }
                        }

                    });
                    // Takes the newest CreateTime among loaded items (the default value when the
                    // list is empty) and a max index of count plus one, so 12 loaded items give
                    // 13. Both go to the server call that returns exam data plus carotid infos.
                    var nearest = _examDatas.OrderByDescending(t => t.CreateTime).Select(t => t.CreateTime).FirstOrDefault();
                    var maxIndex = _examDatas.Count + 1;
                    var serviceDatas = await _vCloudClientManager.Remedical.GetExamDataIncludeCarotidInfosAsync(examRecordId, nearest, maxIndex);
                    var newDatas = GetNewExamDatas(_examDatas, serviceDatas.ExamDatas);
                    if (newDatas.Any())
                    {
                        _examDatas.AddRange(newDatas);
                    }

                    UpdateCarotidInfo(_examDatas, serviceDatas.CarotidInfos);
                    // Started only after carotid tokens were stored by GetNewExamDatas and
                    // UpdateCarotidInfo.
                    _carotidManager.StartGet3DTokensInfo();

                    // Only items without preview bytes are queued, so a refresh does not refetch
                    // thumbnails already held.
                    var noPreivewDatas = _examDatas.Where(x => x.PreviewImageBytes == null).ToList();
                    SetLoadPreviewImagesSequenceExecutor(noPreivewDatas);

                    UpdateAIDiagResults(_examDatas);
                }
                else
                {
                    // With no selection, the list is left empty rather than keeping the previous
                    // record's items.
                    _examDatas.Clear();
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get exam datas ex: {e}");
            }
        }

        /// <summary>
        /// Executor job for one batch. It fetches AI results for the batch ids, copies results and
        /// status onto items matched by ExamDataId, and persists each one. Results whose id is not
        /// in the batch are skipped. Errors are logged and the method still returns true, as every
        /// executor job in this manager does.
        /// </summary>
        private bool LoadAIDiagnosis(List<ExamData> examDatas)
        {
            try
            {
                var identities = examDatas.Select(d => d.Id).ToList();
                var examDataAIDiagnosisResults = _aiDiagnosisManager.GetAIDiagResults(identities);
                foreach (var examDataAIDiagnosisResult in examDataAIDiagnosisResults)
                {
                    var examData = examDatas.FirstOrDefault(d => d.Id == examDataAIDiagnosisResult.ExamDataId);
                    if (examData != null)
                    {
                        examData.AIDiagResults = examDataAIDiagnosisResult.AIDiagResults;
                        examData.AIDiagnosisStatus = examDataAIDiagnosisResult.AIDiagnosisStatus;
                        _localDataManager.Store(examData);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"LoadAIDiagnosis error: {ex}");
            }
            return true;
        }

        /// <summary>
        /// Queues AI lookups only when the account has AI diagnosis, the AIDiagnosis parameter is
        /// on and the platform is PC. Work covers only items with a higher Index than the last item
        /// in list order that already has results. Alsaren images are batched ten at a time. Any
        /// other item is queued alone at once, so it can run ahead of a partly filled batch.
        /// Example: 25 Alsaren items with no results yet give batches of 10, 10 and 5.
        /// </summary>
        private void UpdateAIDiagResults(IEnumerable<ExamData> examDatas)
        {
            if (_accountManager.HasAIDiagnosis && _aiDiagnosis is not null && _aiDiagnosis.Value && _platformManager.OSType == OSType.PC)
            {
                var dataList = examDatas.ToList();
                // This depends on list order: loaders put local items sorted by Index first and
                // append server items after them.
                var nearestExamDataHasAiDiagnosisResult = examDatas.LastOrDefault(d => d.AIDiagResults is not null);
                if (nearestExamDataHasAiDiagnosisResult is not null)
                {
                    dataList = examDatas.Where(d => d.Index > nearestExamDataHasAiDiagnosisResult.Index).ToList();
                }
                var minAddList = new List<ExamData>();
                foreach (var examData in dataList)
                {
                    if (examData.IsAlsarenImage)
                    {
                        minAddList.Add(examData);
                        if (minAddList.Count == 10)
                        {
                            _downloadAIDiagnosisSequenceExecutor.Add(LoadAIDiagnosis, minAddList.ToList());
                            minAddList.Clear();
                        }
                    }
                    else
                    {
                        _downloadAIDiagnosisSequenceExecutor.Add(LoadAIDiagnosis, new List<ExamData>() { examData } );
                    }
                }
                if (minAddList.Any())
                {
                    _downloadAIDiagnosisSequenceExecutor.Add(LoadAIDiagnosis, minAddList.ToList());
                    minAddList.Clear();
                }
            }
        }

        /// <summary>
        /// Async loader for any record. It reads the local store, then asks the server with no time
        /// filter and a max index of 1. It merges items and carotid info, queues thumbnails for all
        /// items and queues AI lookups. It builds and returns its own list rather than filling
        /// _examDatas.
        /// </summary>
        public async Task<IEnumerable<ExamData>> GetExamDatasByExamRecordIdAsync(string examRecordId)
        {
            var examDatas = new List<ExamData>();
            // get local datas
            var localexamDatas = _localDataManager.GetMany<ExamData>(x => x.ExamRecordId == examRecordId).OrderBy(x => x.Index).ToList();
            if (localexamDatas.Any())
            {
                examDatas.AddRange(localexamDatas);
            }
            var serviceDatas = await _vCloudClientManager.Remedical.GetExamDataIncludeCarotidInfosAsync(examRecordId, null, 1);

            // update local datas
            var newDatas = GetNewExamDatas(examDatas, serviceDatas.ExamDatas);
            if (newDatas.Any())
            {
                examDatas.AddRange(newDatas);
            }

            UpdateCarotidInfo(examDatas, serviceDatas.CarotidInfos);

            SetLoadPreviewImagesSequenceExecutor(examDatas);

            UpdateAIDiagResults(examDatas);

            return examDatas;
        }

        /// <summary>
        /// Queues a download job for each loaded item of the selected record that is not yet
        /// downloaded. An item is skipped if it is already Downloaded, has a DownloadedExamDataInfo
        /// row in the local store (it is then marked Downloaded), has a running job, or is already
        /// Downloading. It is set to Downloading before queuing, so repeated calls do not queue it
        /// twice. Nothing happens when no record is selected or the list is empty.
        /// </summary>
        public void DownLoad()
        {
            var examRecord = _examRecordManager.SelectedExamRecord;
            if (examRecord != null && _examDatas.Any())
            {
                // Masked once and reused for the final 100 and 0 progress events; per-file
                // progress events mask the name again in the sender-based handler.
                var patientName = GetPatientInfoByUserPermission(examRecord.PatientName);
                var examRecordId = examRecord.Id;
                var downloadedExamDatas = _localDataManager.GetMany<DownloadedExamDataInfo>(x => x.ExamRecordId == examRecordId).ToList();
                foreach (var examData in _examDatas)
                {
                    if (examData.DownloadState == DownloadState.Downloaded)
                        continue;

                    if (downloadedExamDatas.Any(x => x.ExamDataId == examData.Id))
                    {
                        examData.DownloadState = DownloadState.Downloaded;
                        continue;
                    }

                    if (_downloadingList.Any(x => x.Key == examData.Id))
                    {
                        continue;
                    }

                    if (examData.DownloadState == DownloadState.Downloading)
                    {
                        continue;
                    }
                    examData.DownloadState = DownloadState.Downloading;

                    #region Download

                    // Job body: for each file, it opens a display channel at that file's image
                    // quality into the record's cache folder and relays progress while
                    // DownloadImageDatas runs. The completion event carries the quality of the
                    // last file, or Low if the item has no files. On error the item becomes
                    // DownloadFailed with progress 0. The finally block always clears the
                    // running-id entry and stores the item with its new state.
                    _downloadSequenceExecutor.Add(data =>
                                                  {
                                                      _downloadingList[data.Id] = data.Id;
                                                      ImageQuality imageQuality = ImageQuality.Low;
                                                      try
                                                      {
                                                          Logger.WriteLineInfo($"{examData.Id} - {examData.DownloadState}");
                                                          var cacheFolder = ExamRecordStorage.GetDownloadExamDataFilesStorgeFolder(examRecordId, examData.Id);
                                                          foreach (var examDataFile in examData.Files)
                                                          {
                                                              imageQuality = examDataFile.ImageQuality;
                                                              using (var displayChannel = _vCloudClientManager.Remedical.CreateDisplayChannel(examData, imageQuality, cacheFolder))
                                                              {
                                                                  displayChannel.DownloadProgressChanged += OnExamDataDownloadInfoChanged;
                                                                  displayChannel.DownloadImageDatas();
                                                                  // If DownloadImageDatas throws, this removal is
                                                                  // skipped, but the using block still disposes the
                                                                  // channel.
                                                                  displayChannel.DownloadProgressChanged -= OnExamDataDownloadInfoChanged;
                                                              }
                                                          }
                                                          examData.DownloadState = DownloadState.Downloaded;
                                                          OnExamDataDownloadInfoChanged(new ExamDataDownloadArgs(examData, imageQuality, 100, patientName));
                                                      }
                                                      catch (Exception ex)
                                                      {
                                                          Logger.WriteLineError($"Downloading exam data with id {examData.Id} failed, ex:{ex}.");
                                                          examData.DownloadState = DownloadState.DownloadFailed;
                                                          OnExamDataDownloadInfoChanged(new ExamDataDownloadArgs(examData, imageQuality, 0, patientName));
                                                      }
                                                      finally
                                                      {
                                                          Logger.WriteLineInfo($"{examData.Id} - {examData.DownloadState}");
                                                          _downloadingList.TryRemove(data.Id, out _);
                                                          _localDataManager.Store(examData);
                                                      }
                                                      return true;
                                                  }, examData);

                    #endregion
                }
            }
        }

        /// <summary>
        /// Works like DownLoad but orders work from the current position. Items with Index above
        /// currentIndex come first, then those below, each in list order; the item at currentIndex
        /// is left out. Example: indices 0 to 5 with currentIndex 2 give 3, 4, 5, 0, 1. It resets
        /// _cancelDownloadFlag and stops queuing once CancelDownloadLeftImages sets it.
        /// </summary>
        public void DownLoadLeftImages(int currentIndex)
        {
            _cancelDownloadFlag = false;
            var examRecord = _examRecordManager.SelectedExamRecord;
            var sortedDatasByDownload = _examDatas.Where(e => e.Index > currentIndex).ToList();
            var noSortedDatas = _examDatas.Where(e => e.Index < currentIndex);
            sortedDatasByDownload.AddRange(noSortedDatas);
            if (examRecord != null && sortedDatasByDownload.Any())
            {
                var patientName = GetPatientInfoByUserPermission(examRecord.PatientName);
                var examRecordId = examRecord.Id;
                var downloadedExamDatas = _localDataManager.GetMany<DownloadedExamDataInfo>(x => x.ExamRecordId == examRecordId).ToList();
                foreach (var examData in sortedDatasByDownload)
                {
                    if (_cancelDownloadFlag)
                        return;
                    if (examData.DownloadState == DownloadState.Downloaded)
                        continue;

                    if (downloadedExamDatas.Any(x => x.ExamDataId == examData.Id))
                    {
                        examData.DownloadState = DownloadState.Downloaded;
                        continue;
                    }

                    if (_downloadingList.Any(x => x.Key == examData.Id))
                    {
                        continue;
                    }

                    if (examData.DownloadState == DownloadState.Downloading)
                    {
                        continue;
                    }
                    examData.DownloadState = DownloadState.Downloading;

                    #region Download

                    // Same job as in DownLoad, without the before and after state log lines.
                    _downloadSequenceExecutor.Add(data =>
                                                  {
                                                      _downloadingList[data.Id] = data.Id;
                                                      ImageQuality imageQuality = ImageQuality.Low;
                                                      try
                                                      {
                                                          var cacheFolder = ExamRecordStorage.GetDownloadExamDataFilesStorgeFolder(examRecordId, examData.Id);
                                                          foreach (var examDataFile in examData.Files)
                                                          {
                                                              imageQuality = examDataFile.ImageQuality;
                                                              using (var displayChannel = _vCloudClientManager.Remedical.CreateDisplayChannel(examData, imageQuality, cacheFolder))
                                                              {
                                                                  displayChannel.DownloadProgressChanged += OnExamDataDownloadInfoChanged;
                                                                  displayChannel.DownloadImageDatas();
                                                                  displayChannel.DownloadProgressChanged -= OnExamDataDownloadInfoChanged;
                                                              }
                                                          }
                                                          examData.DownloadState = DownloadState.Downloaded;
                                                          OnExamDataDownloadInfoChanged(new ExamDataDownloadArgs(examData, imageQuality, 100, patientName));
                                                      }
                                                      catch (Exception ex)
                                                      {
                                                          Logger.WriteLineError($"Downloading exam data with id {examData.Id} failed, ex:{ex}.");
                                                          examData.DownloadState = DownloadState.DownloadFailed;
                                                          OnExamDataDownloadInfoChanged(new ExamDataDownloadArgs(examData, imageQuality, 0, patientName));
                                                      }
                                                      finally
                                                      {
                                                          _downloadingList.TryRemove(data.Id, out _);
                                                          _localDataManager.Store(examData);
                                                      }
                                                      return true;
                                                  }, examData);

                    #endregion
                }
            }
        }

        /// <summary>
        /// Sets the flag that stops the queuing loop in DownLoadLeftImages. Only when the download
        /// executor reports workers does it cancel the executor and return Downloading items to
        /// Idle, so they can be queued again. With no workers, item states are left as they are.
        /// </summary>
        public void CancelDownloadLeftImages()
        {
            _cancelDownloadFlag = true;
            if (_downloadSequenceExecutor.WorkerCount > 0)
            {
                _downloadSequenceExecutor.Cancel();
                foreach (var examData in _examDatas)
                {
                    if (examData.DownloadState == DownloadState.Downloading)
                    {
                        examData.DownloadState = DownloadState.Idle;
                    }
                }
            }
        }

        /// <summary>
        /// Cancels downloads and sets every loaded item back to Idle whatever its state. It then
        /// deletes the account's ExamRecords folder on a worker thread if that folder exists.
        /// </summary>
        public async Task ClearDownLoadExamDatas()
        {
            CancelDownloadLeftImages();
            foreach (var examData in _examDatas)
            {
                examData.DownloadState = DownloadState.Idle;
            }
            var recordPath = Path.Combine(_platformManager.AccountIdFolder, "ExamRecords");
            if (Directory.Exists(recordPath))
            {
                await Task.Run(() => FileHelper.DeleteFolderAndFiles(recordPath));
            }
        }

        /// <summary>
        /// Accounts with High permission get the value unchanged. Otherwise a prefix is kept and
        /// the rest is replaced with asterisks, keeping the length. With the default -1, the prefix
        /// is a third of the length (at least 1). With any value of zero or more it is 3, or 1 for
        /// values shorter than three characters. Example: a 9-character value keeps 3 and gets 6
        /// stars, and a 2-character value keeps 1 and gets 1 star. Blank input returns the
        /// translated NoValue text.
        /// </summary>
        public string GetPatientInfoByUserPermission(string patientValue, int setonlydisplayInfoLength = -1)
        {
            if (string.IsNullOrWhiteSpace(patientValue))
                return "NoValue".Translate();
            // Resolved on each call instead of using the _accountManager field.
            var accountManager =
                AppManager.Instance.GetManager<IAccountManager>();
            var accountDetail = accountManager.CurrentAccountDetail;
            if (accountDetail != null
                && accountDetail.UserPermission == UserPermissions.High)
            {
                return patientValue;
            }

            var lenth = patientValue.Length;
            var starLength = setonlydisplayInfoLength < 0 ? (lenth / 3 == 0 ? 1 : lenth / 3) : (lenth / 3 == 0 ? 1 : 3);
            var star = new string('*', lenth - starLength);
            return patientValue.Substring(0, starLength) + star;
        }

        /// <summary>
        /// Relays a display channel's progress. The 0 to 1 fraction is scaled and floored, so 0.456
        /// becomes 45, and the patient name comes from the locally stored record and is masked.
        /// Events from senders that are not display channels are dropped. A record missing locally
        /// gives an empty name, which masks to the NoValue text.
        /// </summary>
        private void OnExamDataDownloadInfoChanged(object sender,
                                                   DownloadProgressEventArgs downloadProgressEventArgs)
        {
            if (sender is IDisplayChannel dispalyChannel)
            {
                var examData = dispalyChannel.ExamData;
                var imageQuality = dispalyChannel.ImageQuality;
                var progress = Math.Floor(downloadProgressEventArgs.Progress * 100);
                var record = _localDataManager.Get<ExamRecord>(examData.ExamRecordId);
                var patientName = record == null ? string.Empty : record.PatientName;
                OnExamDataDownloadInfoChanged(new ExamDataDownloadArgs(examData, imageQuality, progress, GetPatientInfoByUserPermission(patientName)));
            }
        }

        /// <summary>
        /// Copies each downloaded file recorded for the exam record into cacheFolder, naming the
        /// copy after the file name without its extension. A missing copy is created. An existing
        /// copy is replaced only when it is smaller: 10 KB cached against 12 KB downloaded is
        /// replaced, while an equal or larger copy is kept. Rows with an empty FilePath are
        /// skipped.
        /// </summary>
        public void SyncExamDataCache(string examRecordId, string cacheFolder)
        {
            //目前只处理新下载图片同步
            var downloadedExamDatas = _localDataManager.GetMany<DownloadedExamDataInfo>(x => x.ExamRecordId == examRecordId);
            if (downloadedExamDatas != null)
            {
                if (!Directory.Exists(cacheFolder))
                {
                    Directory.CreateDirectory(cacheFolder);
                }

                foreach (var data in downloadedExamDatas)
                {
                    var downFile = data.FilePath;

                    if (!string.IsNullOrEmpty(downFile))
                    {
                        var cacheFile = Path.Combine(cacheFolder, Path.GetFileNameWithoutExtension(downFile));
                        if (File.Exists(cacheFile))
                        {
                            var cacheFileInfo = new FileInfo(cacheFile);
                            var downFileInfo = new FileInfo(downFile);
                            if (cacheFileInfo.Length < downFileInfo.Length)
                            {
                                // Attributes are reset to Normal first because File.Delete fails
                                // on a read-only file.
                                File.SetAttributes(cacheFile, FileAttributes.Normal);
                                File.Delete(cacheFile);
                                File.Copy(downFile, cacheFile);
                            }
                        }
                        else
                        {
                            File.Copy(downFile, cacheFile);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Posts the comment to the server, then copies the server-assigned id, creator and times
        /// back onto the same object. The comment is appended to a loaded item's Comments only if
        /// that item is in _examDatas. A server error propagates before any local change.
        /// </summary>
        public async Task CreateCommentAsync(ExamDataComment dataComment)
        {
            var dataId = dataComment.ExamDataId;
            var score = dataComment.Score;
            var comment = dataComment.Content;
            var result = await _vCloudClientManager.Remedical.AddExamDataCommentAsync(dataId, score, comment);
            dataComment.CreatorId = result.CreatorId;
            dataComment.CreateTime = result.CreateTime;
            dataComment.ModifyTime = result.ModifyTime;
            dataComment.Id = result.Id;
            var data = _examDatas.FirstOrDefault(x => x.Id == dataComment.ExamDataId);
            if (data != null)
            {
                data.Comments.Add(dataComment);
            }
        }

        /// <summary>
        /// Only ModifyTime changes locally, taken from the time the server call returns.
        /// </summary>
        public async Task UpdateCommentAsync(ExamDataComment dataComment)
        {
            var id = dataComment.Id;
            var score = dataComment.Score;
            var comment = dataComment.Content;
            var result = await _vCloudClientManager.Remedical.UpdateExamDataCommentAsync(id, score, comment);
            dataComment.ModifyTime = result;
        }

        public void DeleteExamDatasByRecordId(string examRecordId)
        {
            _localDataManager.Delete<ExamData>(examRecordId);
        }

        protected virtual void OnExamDataCollectionChanged(IUS.Common.Args.CollectionChangedArgs<ExamData> e)
        {
            ExamDataCollectionChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Stops thumbnail and download work when the manager is disposed.
        /// </summary>
        protected override void OnDisposeManagedResource()
        {
            _examThumbnailImageLoader.Cancel();
            _downloadSequenceExecutor.Cancel();
        }

        /// <summary>
        /// Empties only the in-memory list; the local store keeps its rows.
        /// </summary>
        public void ClearCache()
        {
            _examDatas.Clear();
        }

        /// <summary>
        /// Set by CancelDownloadLeftImages and checked before each item in the queuing loop of
        /// DownLoadLeftImages.
        /// </summary>
        private bool _cancelDownloadFlag;

        protected virtual void OnExamDataDownloadInfoChanged(ExamDataDownloadArgs e)
        {
            ExamDataDownloadInfoChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Loads preview thumbnails batch by batch on its own executor. Its storage server
        /// connection is a ClientLeaf that is rebuilt whenever a batch belongs to a different exam
        /// record than the last one. The connection is dropped after a failed batch, so the next
        /// batch reconnects.
        /// </summary>
        private class ExamThumbnailImageLoader
        {
            #region Fileds

            private readonly SequenceExecutor<IList<ExamData>> _loadPreivewImages = new SequenceExecutor<IList<ExamData>>("LoadPreviewImages");
            private readonly IvCloudClientManager _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            private readonly ILocalDataManager _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            #endregion

            private string _examRecordId;
            /// <summary>
            /// Setting a different id rebuilds the connection; setting the same id keeps it.
            /// </summary>
            private string ExamRecordId
            {
                get => _examRecordId;
                set
                {
                    if (_examRecordId != value)
                    {
                        _examRecordId = value;
                        ChangeClientLeaf();
                    }
                }
            }

            private ClientLeaf _clientLeaf;

            /// <summary>
            /// Reads the storage server address as host and port separated by a colon, closes any
            /// previous connection, and opens a new single-mode leaf over TCP. An address without a
            /// colon and an integer port makes Split or Convert throw; that exception reaches the
            /// catch in LoadPreviewImages.
            /// </summary>
            private void ChangeClientLeaf()
            {
                var leaf = ((Remedical)_vCloudClientManager.Remedical).StorageServerUrl();
                _clientLeaf?.Close();
                var ipAndPort = leaf.Split(':');
                var ip = ipAndPort[0];
                var port = Convert.ToInt32(ipAndPort[1]);
                _clientLeaf = new ClientLeaf(new LeafIdContext(),
                    LeafMode.Single, new TcpCreator(ip, port));
                Logger.WriteLineInfo($"ExamDataManager - new ClientLeaf Online-{_clientLeaf.Online}, examrecordId:{ExamRecordId}");
            }

            public void Add(List<ExamData> list)
            {
                _loadPreivewImages.Add(LoadPreviewImages, list);
            }

            /// <summary>
            /// Fetches the preview files for one batch by their preview token file names over the
            /// current connection and pairs results with items by position. Bytes are applied only
            /// when the counts match and are non-zero, and only to items with no preview yet, each
            /// of which is then stored. On any error the record id is reset to empty and the
            /// connection closed, so the next batch sets a different id and reconnects.
            /// </summary>
            private bool LoadPreviewImages(IList<ExamData> examDatas)
            {
                try
                {
                    // The first item's record id selects the connection for the whole batch;
                    // assigning it may rebuild the connection before the fetch.
                    ExamRecordId =
                        examDatas.Select(x => x.ExamRecordId).FirstOrDefault();
                    var tokens =
                        examDatas.Select(x => x.PreviewFileToken.FileName).ToList();
                    var imageBytes = _vCloudClientManager.Remedical.GetFiles(_clientLeaf, tokens).ToList();
                    if (tokens.Count > 0 && tokens.Count == imageBytes.Count)
                    {
                        for (int i = 0; i < tokens.Count; i++)
                        {
                            Logger.WriteLineInfo("ExamDataManager - examdata:" + examDatas[i].Id + ", examrecordId:" + examDatas[i].ExamRecordId);
                            var previewImageBytes = examDatas[i].PreviewImageBytes;
                            if (previewImageBytes == null || previewImageBytes.Length == 0)
                            {
                                Logger.WriteLineInfo("ExamDataManager - store examdata:" + examDatas[i].Id + ", examrecordId:" + examDatas[i].ExamRecordId);
                                examDatas[i].PreviewImageBytes = imageBytes[i];
                                _localDataManager.Store(examDatas[i]);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"LoadPreviewImages {e}");
                    _examRecordId = string.Empty;
                    _clientLeaf?.Close();
                    _clientLeaf = null;
                }
                return true;
            }

            public void Cancel()
            {
                _loadPreivewImages.Cancel();
            }
        }
    }
}
