/*
 * Queues reports for upload to the cloud report service and tracks each upload's state in an
 * in-memory list that is also written to local storage. Upload prepares the report info and adds
 * it to a named SequenceExecutor queue. The queue's worker, AddReportToServer, uploads report
 * images, then the report, and records success or failure. Every state change goes through
 * OnUploadStateChanged, which updates the cached entry under a lock and then raises
 * UploadStateChanged. Retry first asks the server whether the exam record is already finished
 * before requeuing, and InitializeReports reloads stored records into the cache on a background
 * task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Report
{
    public class NewReportUploader
    {
        private readonly INewReportManager _reportManager;
        private readonly ILocalDataManager _localDataManager;
        private readonly IvCloudClientManager _cloudClientManager;
        private readonly ISystemManager _systemManager;
        /// <summary>
        /// In-memory cache of upload records, read and written only under _entitiesLock.
        /// AddOrUpdateCacheUploadInfo keeps one entry per exam record id, but InitializeReports
        /// copies the stored list as it is.
        /// </summary>
        private readonly IList<UploadInfo> Entities;
        private readonly object _entitiesLock = new object();
        /// <summary>
        /// Runs AddReportToServer for each queued UploadInfo; the worker returns a bool to the
        /// executor.
        /// </summary>
        private readonly SequenceExecutor<UploadInfo> _sequenceExecutor = new SequenceExecutor<UploadInfo>("ReportUploadQueue");
        /// <summary>
        /// Raised after every state change, once the cache is updated, on whichever thread made the
        /// change: the caller, the executor or a retry continuation.
        /// </summary>
        public event EventHandler<UploadStateChangedEventArgs> UploadStateChanged;

        /// <summary>
        /// Raised only by RetryOne, which passes the retried record as a removed item.
        /// </summary>
        public event EventHandler<CollectionChangedArgs<UploadInfo>> UploadCollectionChanged;

        public NewReportUploader(INewReportManager reportManager)
        {
            _reportManager = reportManager;
            // These managers are resolved from AppManager once, at construction, so they must
            // already be registered by then.
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _cloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            Entities = new List<UploadInfo>();
        }

        public void InitializeReports()
        {
            try
            {
                // Runs in the background and returns at once, so GetUploadInfoByRecordId can
                // return null for stored records until the load completes.
                Task.Factory.StartNew(() =>
                {
                    var allreports = _localDataManager.GetAll<UploadInfo>().ToList();
                    lock (_entitiesLock)
                    {
                        // Clearing and refilling under one lock means readers never see a
                        // half-loaded list.
                        Entities.Clear();
                        foreach (var report in allreports)
                        {
                            Entities.Add(report);
                        }
                    }

                    ImageMappingManager.SetUserId(_localDataManager.AccountId);
                });
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Load failed and successful reports failed: {e}");
            }
        }

        /// <summary>
        /// RetryOne is async void, so this returns before any server check or requeue has finished.
        /// </summary>
        public void Retry(IEnumerable<UploadInfo> uploadInfoes)
        {
            foreach (var uploadInfo in uploadInfoes)
            {
                RetryOne(uploadInfo);
            }
        }

        public UploadInfo GetUploadInfoByRecordId(string recordId)
        {
            lock (_entitiesLock)
            {
                // Returns null when no cached record has this exam record id.
                return Entities.FirstOrDefault(e => e.GetExamRecordId() == recordId);
            }
        }

        /// <summary>
        /// Changes reportData.NewReportInfo in place and gives it a new Id on every call. Nothing
        /// is stored locally until the worker finishes, unlike the retry path.
        /// </summary>
        public void Upload(ReportData reportData, bool cleanReportCache = true)
        {
            _reportManager.RemoveUnusedElementValues(reportData.NewReportInfo);

            var uploadInfo = CreateUploadInfo(reportData.NewReportInfo);
            uploadInfo.ReportData = reportData;
            OnUploadStateChanged(uploadInfo, UploadState.ReportWaitInUploadSequence);
            _sequenceExecutor.Add(x => AddReportToServer(x, cleanReportCache), uploadInfo);
        }

        /// <summary>
        /// Retry path: stores the record before queuing it and always cleans the report cache after
        /// success.
        /// </summary>
        private void Upload(UploadInfo uploadInfo)
        {
            _localDataManager.Store(uploadInfo);
            OnUploadStateChanged(uploadInfo, UploadState.ReportWaitInUploadSequence);
            _sequenceExecutor.Add(x => AddReportToServer(x, true), uploadInfo); //retry need clear cache
        }

        private static UploadInfo CreateUploadInfo(ReportInfo reportInfo)
        {
            // The report type is forced to "RemoteReport" whether or not the tag already exists.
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
            // ReportWaitForUpload is overwritten at once by the caller with
            // ReportWaitInUploadSequence.
            var uploadInfo = new UploadInfo()
            {
                NewReportInfo = reportInfo,
                UploadState = UploadState.ReportWaitForUpload
            };

            return uploadInfo;
        }

        private bool AddReportToServer(UploadInfo uploadInfo, bool cleanReportCache)
        {
            var terminalRecordId = uploadInfo.GetExamRecordId();
            Logger.WriteLineInfo($"AddReportToServer begin: terminalRecordId:{terminalRecordId} ");
            try
            {
                OnUploadStateChanged(uploadInfo, UploadState.ReportUploading);
                var examDatas = uploadInfo.ReportData == null
                    ? _cloudClientManager.Remedical.GetExamDatas(terminalRecordId).ToList()
                    : uploadInfo.ReportData.ExamDatas;

                var fileImageValueList = uploadInfo.NewReportInfo.GetAllFileImageValues().ToList();

                // Only images with no ExamDataId are uploaded as report images; images tied to
                // exam data keep their values.
                var reportFileImageValueList = fileImageValueList.Where(a => string.IsNullOrEmpty(a.ExamDataId));

                StoreReportImages(reportFileImageValueList);

                // The count logged covers all file images, not only those just uploaded.
                Logger.WriteLineInfo($"AddReportToServer  StoreReportImages end: terminalRecordId:{terminalRecordId} , imagecount：{fileImageValueList.Count}");
                //AddReport
                string returnValue = _cloudClientManager.Report.NewAddReport(terminalRecordId, uploadInfo.NewReportInfo);
                // Any non-empty return value counts as success; null or empty counts as failure.
                if (!string.IsNullOrEmpty(returnValue))
                {
                    //Success
                    _reportManager.UpdateRemoteReportInfo(uploadInfo.NewReportInfo);
                    OnUploadStateChanged(uploadInfo, UploadState.ReportUploadSuccess);
                    uploadInfo.UploadState = UploadState.ReportUploadSuccess;
                    var examRecordId = uploadInfo.GetExamRecordId();
                    if (!string.IsNullOrEmpty(examRecordId))
                    {
                        // Deleting and then storing replaces the stored record for this exam
                        // record id. Cache cleaning and saving the image mapping also happen only
                        // when the id is non-empty.
                        _localDataManager.Delete<UploadInfo>(examRecordId);
                        _localDataManager.Store(uploadInfo);
                        if (cleanReportCache)
                        {
                            _reportManager.CleanReportCache(terminalRecordId);
                        }
                        ImageMappingManager.Save();
                    }
                }
                else
                {
                    //failed
                    OnUploadStateChanged(uploadInfo, UploadState.ReportUploadFailed);
                    uploadInfo.UploadState = UploadState.ReportUploadFailed;
                }
            }
            catch (Exception e)
            {
                // An exception marks the record as failed; the finally block still stores it.
                Logger.WriteLineError($@"Add Report To Executor failed: {e}");
                OnUploadStateChanged(uploadInfo, UploadState.ReportUploadFailed);
            }
            finally
            {
                //store it
                StoreUploadInfo(uploadInfo);
                if (uploadInfo.UploadState == UploadState.ReportUploadSuccess)
                {
                    // Auto-finish is off unless the "AutoFinishRecord" setting is true.
                    var isAutoFinsihRecord = _systemManager.GetValue<bool>("AutoFinishRecord", false);
                    if (isAutoFinsihRecord)
                    {
                        Finish(new List<UploadInfo> { uploadInfo });
                    }
                }
                Logger.WriteLineInfo($"AddReportToServer end: terminalRecordId:{terminalRecordId} ");
            }
            // Returns true whether the upload succeeded or failed.
            return true;
        }

        private void StoreReportImages(IEnumerable<FileImageValue> fileImageValueList)
        {
            var fileMapping = ImageMappingManager.ImageMapping;
            foreach (var fileImageValue in fileImageValueList)
            {
                // Matching on either the image name or the token means a value already replaced by
                // a token is found again and is not uploaded twice.
                var mapping = fileMapping.ImageTokenMapping.FirstOrDefault(m => m.ImageName == fileImageValue.Value
                    || m.Token == fileImageValue.Value);

                if (mapping == null)
                {
                    var imageBytes = fileImageValue.ImageBuffer?.GetBytes();
                    // Images with no buffer are skipped and keep their original value.
                    if (imageBytes == null) continue;
                    var tokenString = _cloudClientManager.Report.StoreFile(imageBytes);
                    var splittedString = tokenString.Split('/');
                    // A returned token that splits into exactly two parts keeps the second: "a/b"
                    // gives "b", while "a/b/c" is kept whole.
                    var token = splittedString.Length == 2 ? splittedString[1] : tokenString;
                    // The new mapping is only added in memory; it is persisted when
                    // ImageMappingManager.Save runs on the success path.
                    fileMapping.ImageTokenMapping.Add(new ImageTokenMapping(fileImageValue.Value, token));
                    fileImageValue.Value = token;
                }
                else
                {
                    fileImageValue.Value = mapping.Token;
                }
            }
        }

        private void StoreUploadInfo(UploadInfo uploadInfo)
        {
            _localDataManager.Store(uploadInfo);
        }

        private void AddOrUpdateCacheUploadInfo(UploadInfo uploadInfo)
        {
            lock (_entitiesLock)
            {
                var existingInfo = Entities.FirstOrDefault(e => e.GetExamRecordId() == uploadInfo.GetExamRecordId());
                if (existingInfo != null)
                {
                    // The old entry is removed and the new object is appended, so the cache holds
                    // the latest instance for each exam record id.
                    Entities.Remove(existingInfo);
                }
                Entities.Add(uploadInfo);
            }
        }

        private void Finish(IEnumerable<UploadInfo> uploadInfoes)
        {
            var examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            // Each record is finished on its own: a failure is logged and does not stop the
            // remaining records.
            foreach (var uploadInfo in uploadInfoes.ToList())
            {
                var examRecordId = uploadInfo.GetExamRecordId();
                try
                {
                    examRecordManager.FinishRecord(examRecordId);
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"Finished {examRecordId} record failed: {e}");
                }
            }
        }

        private string GetTextElementValue(ElementTag tag, ReportInfo newReportInfo)
        {
            var patientIdElementValue = newReportInfo.ElementValues.FirstOrDefault(v => Equals(v.Key, tag)).Value as TextElementValue;
            return patientIdElementValue != null ? patientIdElementValue.Value : string.Empty;
        }

        private async void RetryOne(UploadInfo uploadInfo)
        {
            // The retried record is reported as removed from the collection before its server
            // check.
            OnUploadCollectionChanged(null, new List<UploadInfo> { uploadInfo });
            bool isFinished = false;
            var examRecordId = uploadInfo.GetExamRecordId();
            try
            {
                //v3 调用接口检查record是否经检完成
                isFinished = await _cloudClientManager.Remedical.CheckRecordFinishedOrNotAsync(examRecordId);
                // A record the server already reports as finished is marked failed and is not
                // requeued.
                if (isFinished)
                {
                    OnUploadStateChanged(uploadInfo, UploadState.ReportUploadFailed);
                    return;
                }
            }
            catch (Exception e)
            {
                // If the check throws, isFinished stays false, so the finally block still requeues
                // the record.
                Logger.WriteLineError($"Retry upload report with terminal record id {examRecordId} failed: {e}");
            }
            finally
            {
                // This also runs after the early return above, which is why it tests isFinished.
                if (!isFinished)
                {
                    Upload(uploadInfo);
                }
            }
        }

        private void OnUploadStateChanged(UploadInfo uploadInfo, UploadState uploadState)
        {
            // The state is set on the object before the cache update, so handlers and cache
            // readers see the new state.
            uploadInfo.UploadState = uploadState;
            AddOrUpdateCacheUploadInfo(uploadInfo);
            UploadStateChanged?.Invoke(this, new UploadStateChangedEventArgs(uploadInfo));
        }

        private void OnUploadCollectionChanged(IEnumerable<UploadInfo> addItems, IEnumerable<UploadInfo> removeItems)
        {
            // The args constructor takes the removed items first and the added items second.
            UploadCollectionChanged?.Invoke(this, new CollectionChangedArgs<UploadInfo>(removeItems, addItems));
        }
    }
}
