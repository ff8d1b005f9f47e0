/*
 * Queues report uploads to the cloud and tracks the state of each one in an in-memory list that is
 * also kept in local storage. The public Upload overloads stamp the report or reports through
 * CreateUploadInfo, mark them as waiting and hand them to a named SequenceExecutor, which runs
 * AddReportToServer for each item. That method uploads the embedded images first, with
 * StoreReportImages swapping each image value for a server token. It then posts the report, stores
 * the result and may finish the exam record. Every state change goes through OnUploadStateChanged,
 * which updates the cached entry under _entitiesLock and then raises UploadStateChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Report;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using CollectionChangedArgs = Alsaren.IUS.Common.Args.CollectionChangedArgs<Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report.UploadInfo>;


namespace Alsaren.vCloud.Common.Client.Managers.Report
{
    public class NewReportUploader
    {
        private readonly INewReportManager _reportManager;
        private readonly ILocalDataManager _localDataManager;
        private readonly IvCloudClientManager _cloudClientManager;
        private readonly ISystemManager _systemManager;

        public event EventHandler<UploadStateChangedEventArgs> UploadStateChanged;
        public event EventHandler<CollectionChangedArgs> UploadCollectionChanged;

        /// <summary>
        /// Every upload path adds to this one executor and passes AddReportToServer as the work for
        /// its item.
        /// </summary>
        private readonly SequenceExecutor<UploadInfo> _sequenceExecutor =
            new SequenceExecutor<UploadInfo>("ReportUploadQueue");

        /// <summary>
        /// Cache of upload records, guarded by _entitiesLock on every access. It holds at most one
        /// entry per exam record id only when entries are added through AddOrUpdateCacheUploadInfo.
        /// </summary>
        private readonly IList<UploadInfo> Entities;
        private readonly object _entitiesLock = new object();

        /// <summary>
        /// Only the report manager is injected. The other three managers come from the AppManager
        /// singleton, so it must be set up before this constructor runs.
        /// </summary>
        public NewReportUploader(INewReportManager reportManager)
        {
            _reportManager = reportManager;
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _cloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            Entities = new List<UploadInfo>();
        }

        /// <summary>
        /// Returns right away, because loading runs on a background task. That task replaces the
        /// cache with every stored UploadInfo and then passes the account id to
        /// ImageMappingManager. Until the task ends, GetUploadInfoByRecordId can find nothing.
        /// </summary>
        public void InitializeReports()
        {
            try
            {
                Task.Factory.StartNew(() =>
                {
                    // The store is read before the lock is taken, so the lock is held only while
                    // the list contents are swapped.
                    var data = _localDataManager.GetAll<UploadInfo>().ToList();
                    lock (_entitiesLock)
                    {
                        Entities.Clear();
                        foreach (var d in data)
                        {
                            Entities.Add(d);
                        }
                    }
                    ImageMappingManager.SetUserId(_localDataManager.AccountId);
                }
                );
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Load failed and successful reports failed: {ex}");
            }
        }

        /// <summary>
        /// Each item goes through RetryOne, which is async void. This loop does not wait for the
        /// server checks, so the retried items can reach the queue in a different order.
        /// </summary>
        public void Retry(IEnumerable<UploadInfo> uploadInfoes)
        {
            foreach (var uploadInfo in uploadInfoes)
            {
                RetryOne(uploadInfo);
            }
        }

        /// <summary>
        /// Returns the first cached entry whose exam record id matches, or null when none matches
        /// or the background load has not yet finished.
        /// </summary>
        public UploadInfo GetUploadInfoByRecordId(string recordId)
        {
            lock (_entitiesLock)
            {
                return Entities.FirstOrDefault(e => e.GetExamRecordId() == recordId);
            }
        }

        /// <summary>
        /// Uploads with the report's own custom tags as the code list (the report editor's call).
        /// </summary>
        public Task Upload(ReportData reportData, bool cleanReportCache)
        {
            // A null custom tag list becomes an empty one, because CreateUploadInfo calls ToList
            // on the tag list.
            return Upload(reportData, reportData?.NewReportInfo?.CustomTagList ?? new List<string>(), cleanReportCache);
        }

        /// <summary>
        /// Single-report path: it strips unused element values, stamps the report, raises the
        /// waiting state (which also caches the entry) and queues the item. Nothing is awaited, so
        /// the returned task is already complete once the item is queued, not when the upload ends.
        /// </summary>
        public async Task Upload(ReportData reportData, IList<string> codeList, bool cleanReportCache = true)
        {
            _reportManager.RemoveUnusedElementValues(reportData.NewReportInfo);
            var uploadInfo = CreateUploadInfo(reportData.NewReportInfo, codeList);
            uploadInfo.ReportData = reportData;
            OnUploadStateChanged(uploadInfo, UploadState.ReportWaitInUploadSequence);
            _sequenceExecutor.Add(x => AddReportToServer(x, cleanReportCache), uploadInfo);
        }

        /// <summary>
        /// Multi-report path: all reports share one UploadInfo with IsFromAIEdit set, so they are
        /// uploaded, marked and finished together.
        /// </summary>
        public void Upload(List<ReportData> reportDatas, IList<string> codeList, bool cleanReportCache = true)
        {
            foreach (var reportData in reportDatas)
            {
                _reportManager.RemoveUnusedElementValues(reportData.NewReportInfo);
            }
            var uploadInfo = CreateUploadInfo(reportDatas.Select(x => x.NewReportInfo).ToList(), codeList);
            uploadInfo.ReportDatas = reportDatas;
            OnUploadStateChanged(uploadInfo, UploadState.ReportWaitInUploadSequence);
            _sequenceExecutor.Add(x => AddReportToServer(x, cleanReportCache), uploadInfo);
        }

        /// <summary>
        /// Retry path: the existing record is saved to local storage before it is queued, and the
        /// report cache is always cleaned after a successful upload.
        /// </summary>
        private void Upload(UploadInfo uploadInfo)
        {
            _localDataManager.Store(uploadInfo);
            OnUploadStateChanged(uploadInfo, UploadState.ReportWaitInUploadSequence);
            _sequenceExecutor.Add(x => AddReportToServer(x, true), uploadInfo);
        }

        /// <summary>
        /// Changes the given report in place. It sets the report type to "RemoteReport", gives the
        /// report a fresh id, sets its update time to now and copies the tag list, adding the two
        /// elements when they are missing. Each call to a public Upload therefore sends the report
        /// under a new id.
        /// </summary>
        private static UploadInfo CreateUploadInfo(ReportInfo reportInfo, IList<string> tagList)
        {
            if (reportInfo.ElementValues.ContainsKey(ElementTag.ReportType))
            {
                reportInfo.ElementValues[ElementTag.ReportType].SetValue("RemoteReport");
            }
            else
            {
                reportInfo.ElementValues.Add(ElementTag.ReportType, new TextElementValue("RemoteReport"));
            }
            reportInfo.Id = IdHelper.Generate<string>();
            if (reportInfo.ElementValues.ContainsKey(ElementTag.UpdateTime))
            {
                reportInfo.ElementValues[ElementTag.UpdateTime].SetValue(DateTime.Now);
            }
            else
            {
                reportInfo.ElementValues.Add(ElementTag.UpdateTime, new DateTimeElementValue(DateTime.Now));
            }
            var uploadInfo = new UploadInfo
            {
                NewReportInfo = reportInfo,
                UploadState = UploadState.ReportWaitForUpload
            };
            // ToList copies the tags, so later changes to the caller's list do not reach the
            // report.
            reportInfo.CustomTagList = tagList.ToList();
            return uploadInfo;
        }

        /// <summary>
        /// Applies the same stamping to each report, so each one gets its own id, its own update
        /// time and a separate copy of the tag list.
        /// </summary>
        private static UploadInfo CreateUploadInfo(List<ReportInfo> reportInfos, IList<string> tagList)
        {
            foreach (var reportInfo in reportInfos)
            {
                if (reportInfo.ElementValues.ContainsKey(ElementTag.ReportType))
                {
                    reportInfo.ElementValues[ElementTag.ReportType].SetValue("RemoteReport");
                }
                else
                {
                    reportInfo.ElementValues.Add(ElementTag.ReportType, new TextElementValue("RemoteReport"));
                }
                reportInfo.Id = IdHelper.Generate<string>();
                if (reportInfo.ElementValues.ContainsKey(ElementTag.UpdateTime))
                {
                    reportInfo.ElementValues[ElementTag.UpdateTime].SetValue(DateTime.Now);
                }
                else
                {
                    reportInfo.ElementValues.Add(ElementTag.UpdateTime, new DateTimeElementValue(DateTime.Now));
                }
                reportInfo.CustomTagList = tagList.ToList();
            }
            return new UploadInfo
            {
                UploadState = UploadState.ReportWaitForUpload,
                NewReportInfos = reportInfos,
                IsFromAIEdit = true
            };
        }

        /// <summary>
        /// Runs on the executor for one queued item. The order matters: images are stored first,
        /// and the report call is made only when no image value is left empty, because the report
        /// refers to images by the tokens StoreReportImages writes into it. Returns true in every
        /// case, so the outcome is carried by UploadState and the events.
        /// </summary>
        private bool AddReportToServer(UploadInfo uploadInfo, bool cleanReportCache)
        {
            var terminalRecordId = uploadInfo.GetExamRecordId();
            Logger.WriteLineInfo("AddReportToServer begin: terminalRecordId:" + terminalRecordId + " ");
            var isUploadSuccess = false;
            try
            {
                OnUploadStateChanged(uploadInfo, UploadState.ReportUploading);

                //找对应的影像数据，如果没有的话，获取。
                var reportData = uploadInfo.IsFromAIEdit ? uploadInfo.ReportDatas.FirstOrDefault() : uploadInfo.ReportData;
                if (reportData == null)
                {
                    var examdatas = _cloudClientManager.Remedical.GetExamDatas(terminalRecordId).ToList();
                }

                isUploadSuccess = SaveReportImage(uploadInfo);
                Logger.WriteLineInfo("AddReportToServer  StoreReportImages end: terminalRecordId:" + terminalRecordId + " ");
                var isReportAdded = false;
                if (isUploadSuccess)
                {
                    // AddReports returns one bool for the whole batch. The single-report path
                    // counts any non-empty string returned by NewAddReport as success.
                    if (uploadInfo.IsFromAIEdit)
                    {
                        isReportAdded = _cloudClientManager.Report.AddReports(terminalRecordId, uploadInfo.NewReportInfos);
                    }
                    else
                    {
                        isReportAdded = !string.IsNullOrEmpty(_cloudClientManager.Report.NewAddReport(terminalRecordId, uploadInfo.NewReportInfo));
                    }
                }

                isUploadSuccess = isReportAdded;
                if (isReportAdded)
                {
                    // Without an exam record id, the delete, the cache cleaning and the
                    // image-mapping save are skipped, but the finally block still stores the info.
                    var examRecordId = uploadInfo.GetExamRecordId();
                    if (!string.IsNullOrEmpty(examRecordId))
                    {
                        // Deleting before storing makes the current record replace any stored
                        // record for this exam id.
                        _localDataManager.Delete<UploadInfo>(examRecordId);
                        _localDataManager.Store(uploadInfo);
                        if (cleanReportCache)
                        {
                            _reportManager.CleanReportCache(terminalRecordId);
                        }
                        // Saves the image-to-token mappings that StoreReportImages added during
                        // this upload.
                        ImageMappingManager.Save();
                    }
                }
                else
                {
                    OnUploadStateChanged(uploadInfo, UploadState.ReportUploadFailed);
                    uploadInfo.UploadState = UploadState.ReportUploadFailed;
                }
            }
            catch (Exception ex)
            {
                // Any exception, from the image uploads or from the report call, ends in
                // ReportUploadFailed, and the finally block then logs the failure.
                Logger.WriteLineError($"Add Report To Executor failed: {ex}");
                isUploadSuccess = false;
                OnUploadStateChanged(uploadInfo, UploadState.ReportUploadFailed);
            }
            finally
            {
                // This branch follows the report result, so success is raised only when both the
                // images and the report call succeeded.
                if (isUploadSuccess)
                {
                    StoreUploadInfo(uploadInfo);

                    OnUploadStateChanged(uploadInfo, UploadState.ReportUploadSuccess);
                    uploadInfo.UploadState = UploadState.ReportUploadSuccess;

                    // Whether the exam record is finished is read from the AutoFinishRecord system
                    // setting, which defaults to false.
                    if (uploadInfo.UploadState == UploadState.ReportUploadSuccess && 
                        _systemManager.GetValue("AutoFinishRecord", false))
                    {
                        Finish(new List<UploadInfo>{ uploadInfo }, uploadInfo.IsFromAIEdit);
                    }
                    Logger.WriteLineInfo("AddReportToServer end: terminalRecordId:" + terminalRecordId + " ");

                }
                else
                {
                    Logger.WriteLineInfo("AddImageToServer end:faile terminalRecordId:" + terminalRecordId + ",uploadInfo.Name:" + uploadInfo.PatientFullName);
                }
            }

            return true;
        }

        /// <summary>
        /// Passes each report of an AI-edit item, or the single report otherwise, to the report
        /// manager's remote-info update.
        /// </summary>
        private void UpdateReportInfo(UploadInfo uploadInfo)
        {
            if (uploadInfo.IsFromAIEdit)
            {
                foreach (var reportInfo in uploadInfo.NewReportInfos)
                {
                    _reportManager.UpdateRemoteReportInfo(reportInfo);
                }
            }
            else
            {
                _reportManager.UpdateRemoteReportInfo(uploadInfo.NewReportInfo);
            }
        }

        /// <summary>
        /// Stores images one report at a time and returns false when any image value is still empty
        /// afterwards. In the AI-edit path the loop stops at the first such report, so the images
        /// of later reports are not stored.
        /// </summary>
        private bool SaveReportImage(UploadInfo uploadInfo)
        {
            var isUploadSuccess = true;
            if (uploadInfo.IsFromAIEdit)
            {
                foreach (var reportInfo in uploadInfo.NewReportInfos)
                {
                    var fileImageValueList = reportInfo.GetAllFileImageValues().ToList();
                    StoreReportImages(fileImageValueList);
                    if (fileImageValueList.Where(f => string.IsNullOrEmpty(f.Value)).Any())
                    {
                        isUploadSuccess = false;
                        break;
                    }
                }
            }
            else
            {
                var fileImageValueList = uploadInfo.NewReportInfo.GetAllFileImageValues().ToList();
                StoreReportImages(fileImageValueList);
                if (fileImageValueList.Where(f => string.IsNullOrEmpty(f.Value)).Any())
                {
                    isUploadSuccess = false;
                }
            }

            return isUploadSuccess;
        }

        /// <summary>
        /// Replaces each image value with a server token. A mapping is reused when its image name
        /// or its token equals the value and its token is not empty. Otherwise the image bytes are
        /// uploaded, with one retry if the token comes back empty, and the new name-to-token
        /// mapping is recorded. A value with no bytes, or whose two upload attempts both fail, is
        /// left as it was.
        /// </summary>
        private void StoreReportImages(IEnumerable<FileImageValue> fileImageValueList)
        {
            // must get by imageName, report element value may do not store token, example: charts.
            var imageMapping = ImageMappingManager.ImageMapping;
            foreach (var fileImageValue in fileImageValueList)
            {
                // Digital signatures are never uploaded or replaced.
                if (fileImageValue.ExamDataId == "DigitalSignature")
                {
                    continue;
                }
                // Matching on the token as well means a value already replaced in an earlier
                // upload is recognised and not uploaded again.
                var mappingImage = imageMapping.ImageTokenMapping.FirstOrDefault(m => (m.ImageName == fileImageValue.Value || m.Token == fileImageValue.Value) && !string.IsNullOrEmpty(m.Token));
                if (mappingImage == null)
                {
                    var imageData = fileImageValue.ImageBuffer?.GetBytes();
                    if (imageData != null)
                    {
                        var fileToken = _cloudClientManager.Report.StoreFile(imageData);
                        if (string.IsNullOrEmpty(fileToken))
                        {
                            //retry once
                            fileToken = _cloudClientManager.Report.StoreFile(imageData);
                            if (string.IsNullOrEmpty(fileToken))
                            {
                                Logger.WriteLineInfo("NewReportUploader StoreReportImages fileToken is empty");
                            }
                        }
                        Logger.WriteLineInfo("NewReportUploader StoreReportImages fileToken:" + fileToken);
                        if (!string.IsNullOrEmpty(fileToken))
                        {
                            // The mapping key is the value before replacement, so a later image
                            // with the same name reuses this token.
                            imageMapping.ImageTokenMapping.Add(new ImageTokenMapping(fileImageValue.Value, fileToken));
                            fileImageValue.Value = fileToken;
                        }
                    }
                }
                else
                {
                    fileImageValue.Value = mappingImage.Token;
                }
            }
        }

        private void StoreUploadInfo(UploadInfo uploadInfo)
        {
            _localDataManager.Store(uploadInfo);
        }

        /// <summary>
        /// Replaces the cached entry that has the same exam record id, or adds one if none exists.
        /// In both cases the new entry goes to the end of the list.
        /// </summary>
        private void AddOrUpdateCacheUploadInfo(UploadInfo uploadInfo)
        {
            lock (_entitiesLock)
            {
                var cachenInfo = Entities.FirstOrDefault(e => e.GetExamRecordId() == uploadInfo.GetExamRecordId());
                if (cachenInfo != null)
                {
                    Entities.Remove(cachenInfo);
                }
                Entities.Add(uploadInfo);
            }
        }

        /// <summary>
        /// Finishes each record on its own: a failure is logged and the remaining records still
        /// run. The same isFromAIEdit flag applies to every item.
        /// </summary>
        private void Finish(IEnumerable<UploadInfo> uploadInfoes, bool isFromAIEdit)
        {
            var examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            foreach (var uploadInfo in uploadInfoes.ToList())
            {
                var terminalRecordId = uploadInfo.GetExamRecordId();
                try
                {
                    examRecordManager.FinishRecord(terminalRecordId, isFromAIEdit);
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Finished {terminalRecordId} record failed: {ex}");
                }
            }
        }

        /// <summary>
        /// Returns the element's text, or an empty string when the element is missing or is not
        /// text. A missing key yields a default entry whose Value is null, which fails the type
        /// test.
        /// </summary>
        private string GetTextElementValue(ElementTag tag, ReportInfo newReportInfo)
        {
            var entry = newReportInfo.ElementValues.FirstOrDefault(v => Equals(v.Key, tag));
            if (entry.Value is TextElementValue textElementValue)
            {
                return textElementValue.Value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Announces the item as removed from the collection, then asks the server whether its exam
        /// record is already finished and requeues the item only if it is not. A finished record is
        /// marked ReportUploadFailed and is not retried. If the check throws, isFinished stays
        /// false and the item is requeued anyway.
        /// </summary>
        private async void RetryOne(UploadInfo uploadInfo)
        {
            OnUploadCollectionChanged(null, new List<UploadInfo> { uploadInfo });
            var isFinished = false;
            var examRecordId = uploadInfo.GetExamRecordId();
            try
            {
                isFinished = await _cloudClientManager.Remedical.CheckRecordFinishedOrNotAsync(examRecordId);
                if (isFinished)
                {
                    OnUploadStateChanged(uploadInfo, UploadState.ReportUploadFailed);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Retry upload report with terminal record id {examRecordId} failed: {ex}");
            }
            finally
            {
                if (!isFinished)
                {
                    Upload(uploadInfo);
                }
            }
        }

        /// <summary>
        /// The cache is updated before the event is raised, so handlers that look the item up by
        /// exam record id already see the new state.
        /// </summary>
        private void OnUploadStateChanged(UploadInfo uploadInfo, UploadState uploadState)
        {
            uploadInfo.UploadState = uploadState;
            AddOrUpdateCacheUploadInfo(uploadInfo);
            UploadStateChanged?.Invoke(this, new UploadStateChangedEventArgs(uploadInfo));
        }

        private void OnUploadCollectionChanged(IEnumerable<UploadInfo> addItems,
            IEnumerable<UploadInfo> removeItems)
        {
            UploadCollectionChanged?.Invoke(this, new CollectionChangedArgs(removeItems, addItems));
        }
    }
}
