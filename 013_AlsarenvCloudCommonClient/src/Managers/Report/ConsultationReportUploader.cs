/*
 * Queues consultation reports for upload to the cloud and keeps the uploads that failed so they
 * can be retried. Upload stamps the report, wraps it in an upload info keyed by consultation
 * record id, and hands it to a named executor that runs AddReportToServer for it. That method
 * first uploads report images, swapping local image values for storage tokens, then posts the
 * report. On success it clears the local copies and saves the image mapping; on failure it stores
 * the upload info locally. InitializeUploadInfos reloads those stored entries into the in-memory
 * list that Retry reads.
 */
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Report
{
    public class ConsultationReportUploader
    {
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IConsultationReportManager _reportManager;
        private readonly IvCloudClientManager _cloudClientManager;
        private readonly ILocalDataManager _localDataManager;

        /// <summary>
        /// Items added by Upload and Retry are executed through AddReportToServer by this executor.
        /// </summary>
        private readonly SequenceExecutor<ConsultationReportUploadInfo> _sequenceExecutor =
            new SequenceExecutor<ConsultationReportUploadInfo>("ReportUploadQueue");

        /// <summary>
        /// In-memory list of upload infos for failed uploads, mirrored in local storage. Every read
        /// and write goes under _entitiesLock, because the background load in InitializeUploadInfos
        /// fills it from another thread.
        /// </summary>
        private readonly IList<ConsultationReportUploadInfo> _entities;
        private readonly object _entitiesLock = new object();
        /// <summary>
        /// AddReportToServer reads this when an item runs, not when the item is queued, so it holds
        /// whatever the latest Upload or Retry call set.
        /// </summary>
        private bool _cleanReportCache;

        public ConsultationReportUploader(IConsultationReportManager consultationReportManager,  
            ILocalDataManager localDataManager, IvCloudClientManager cloudClientManager)
        {
            // The remote diagnosis manager comes from the application-wide manager registry, not
            // from the constructor arguments.
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _reportManager = consultationReportManager;
            _localDataManager = localDataManager;
            _cloudClientManager = cloudClientManager;

            _entities = new List<ConsultationReportUploadInfo>();
        }

        public ConsultationReportUploadInfo GetUploadInfo(string consultationRecordId)
        {
            lock (_entitiesLock)
            {
                // Returns null when no entry has that consultation record id.
                return _entities.FirstOrDefault(e => e.Id == consultationRecordId);
            }
        }

        public void DeleteUploadInfo(string id)
        {
            lock (_entitiesLock)
            {
                // GetUploadInfo takes the same lock again; C# locks are re-entrant on the same
                // thread, so this does not deadlock.
                var uploadInfo = GetUploadInfo(id);
                if (uploadInfo != null)
                    _entities.Remove(uploadInfo);
            }
            // The stored copy is deleted even when no in-memory entry was found, which covers
            // entries not yet loaded by InitializeUploadInfos.
            _localDataManager.Delete<ConsultationReportUploadInfo>(id);
        }

        public void InitializeUploadInfos()
        {
            try
            {
                // Loading runs on a background task, so the method returns before the list is
                // filled and GetUploadInfo may find nothing until it completes; the catch only
                // sees errors raised while starting the task.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    lock (_entitiesLock)
                    {
                        // Clearing first makes repeated calls replace the list instead of
                        // appending duplicates.
                        _entities.Clear();
                        foreach (var s in _localDataManager.GetAll<ConsultationReportUploadInfo>())
                        {
                            _entities.Add(s);
                        }
                    }
                });
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("Load consultation report upload infos error: {0}", e));
            }
        }

        public void Upload(ConsultationReportInfo reportInfo, bool cleanReportCache = true)
        {
            _cleanReportCache = cleanReportCache;
            // Unused element values are removed before the upload info is built, so they are
            // neither sent to the server nor stored locally on failure.
            _reportManager.RemoveUnusedElementValues(reportInfo);
            var uploadInfo = CreateUploadInfo(reportInfo);
            _sequenceExecutor.Add(AddReportToServer, uploadInfo);
        }

        public void Retry(string consultationRecordId)
        {
            var uploadInfo = GetUploadInfo(consultationRecordId);
            if (uploadInfo == null)
                return;

            try
            {
                var consultationRecord = _remoteDiagnosisManager.GetConsultationRecord(consultationRecordId);
                _cleanReportCache = true;
                // The record shows the reporting state as soon as the retry is queued;
                // AddReportToServer sets it again when it runs.
                consultationRecord.State = ConsultationState.Reportting;
                // The existing upload info is queued again as it is, not rebuilt, so the report
                // keeps the generated id and update time from the first attempt.
                _sequenceExecutor.Add(AddReportToServer, uploadInfo);
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("Retry upload consultation report with id {0} failed: {1}",
                    consultationRecordId, e));
            }
        }

        /// <summary>
        /// Uploads one queued report and records the outcome. It returns true whether the upload
        /// succeeded or failed; the result is kept in UploadState and, on failure, in the stored
        /// upload info.
        /// </summary>
        private bool AddReportToServer(ConsultationReportUploadInfo uploadInfo)
        {
            var consultRecordId = uploadInfo.Id;
            var consultationRecord = _remoteDiagnosisManager.GetConsultationRecord(consultRecordId);
            Logger.WriteLineInfo("AddConsultationReportToServer begin: ConsultationRecordId:" + consultRecordId);
            try
            {
                consultationRecord.State = ConsultationState.Reportting;

                var fileImageValueList = uploadInfo.ReportInfo.GetAllFileImageValues();

                // Images go first because the report sent next must carry storage tokens in place
                // of local image values.
                StoreReportImages(fileImageValueList);
                Logger.WriteLineInfo(
                    $"AddConsultationReportToServer  StoreReportImages end: consultRecordId:{consultRecordId} , imagecount：{fileImageValueList.Count()}");

                // A null or empty report id counts as a failed upload.
                var reportId = _cloudClientManager.Report.NewAddReport(consultRecordId, uploadInfo.ReportInfo,
                    consultationRecord.ExpertInfo.Id);
                if (!string.IsNullOrEmpty(reportId))
                {
                    // On success the upload info is removed from memory and local storage, so
                    // Retry can no longer find it.
                    DeleteUploadInfo(consultRecordId);
                    _remoteDiagnosisManager.UpdateConsultationState(consultRecordId, ConsultationState.ReportUploaded);
                    // The server's id replaces the locally generated one before the remote report
                    // info is updated.
                    uploadInfo.ReportInfo.Id = reportId;
                    _reportManager.UpdateRemoteReportInfo(uploadInfo.ReportInfo, consultationRecord);
                    uploadInfo.UploadState = UploadState.ReportUploadSuccess;

                    if (!string.IsNullOrEmpty(consultRecordId))
                    {
                        _reportManager.DeleteLocalReports(consultRecordId);
                        if (_cleanReportCache)
                        {
                            _reportManager.CleanReportCache(consultRecordId);
                        }
                        // Persists the tokens that StoreReportImages added; after a failed upload
                        // those mapping changes stay only in memory until a later save.
                        ImageMappingManager.Save();
                    }
                }
                else
                {
                    uploadInfo.UploadState = UploadState.ReportUploadFailed;
                }
            }   
            catch (Exception e)
            {
                uploadInfo.UploadState = UploadState.ReportUploadFailed;
                Logger.WriteLineError(string.Format("Add Report To Executor failed: {0}", e));
            }
            finally
            {
                // On failure the entry is added, or replaces an older entry for the same record,
                // and the stored copy is rewritten, keeping one entry per record. Success needs
                // nothing here because DeleteUploadInfo already ran.
                lock (_entitiesLock)
                {
                    var oldInfo = GetUploadInfo(consultationRecord.Id);
                    if (uploadInfo.UploadState == UploadState.ReportUploadFailed)
                    {
                        consultationRecord.State = ConsultationState.ReportUploadFailed;
                        if (oldInfo == null)
                            _entities.Add(uploadInfo);
                        else
                        {
                            _localDataManager.Delete<ConsultationReportUploadInfo>(oldInfo.Id);
                            _entities.Remove(oldInfo);
                            _entities.Add(uploadInfo);
                        }

                        _localDataManager.Store(uploadInfo);
                    }
                }

                Logger.WriteLineInfo("AddConsultationReportToServer end: consultationRecordId:" + consultRecordId + " ");
            }

            return true;
        }

        private void StoreReportImages(IEnumerable<FileImageValue> fileImageValueList)
        {
            var imageMapping = ImageMappingManager.ImageMapping;
            foreach (var fileImageValue in fileImageValueList)
            {
                // Digital signature images are skipped and keep their current value.
                if(fileImageValue.ExamDataId == "DigitalSignature") continue;
                // The current value is compared against stored tokens, so a value that is already
                // a known token is not uploaded again.
                var imageToken = imageMapping.ImageTokenMapping.FirstOrDefault(m => m.Token == fileImageValue.Value);
                //映射不存在，图片没有上传过
                if (imageToken == null)
                {
                    // An image without a buffer or bytes is left unchanged and is not uploaded.
                    var bytes = fileImageValue.ImageBuffer?.GetBytes();
                    if (bytes != null)
                    {
                        var newToken = _cloudClientManager.Report.StoreFile(bytes);
                        // A pair of the old value and the new token is added to the shared
                        // mapping, which is written to disk only after a successful report upload.
                        imageMapping.ImageTokenMapping.Add(new ImageTokenMapping(fileImageValue.Value, newToken));
                        fileImageValue.Value = newToken;
                        Logger.WriteLineInfo("Store report images to StorageService,file token:" + newToken);
                    }
                }
                else
                {
                    fileImageValue.Value = imageToken.Token;
                }
            }
        }

        /// <summary>
        /// Prepares a report for upload. ReportType is forced to RemoteReport, the report gets a
        /// newly generated id and the current local time as its update time, and the upload info is
        /// keyed by the report's RecordId element, which must be present.
        /// </summary>
        private ConsultationReportUploadInfo CreateUploadInfo(ConsultationReportInfo reportInfo)
        {
            if (reportInfo.ElementValues.ContainsKey(ElementTag.ReportType))
                reportInfo.ElementValues[ElementTag.ReportType].SetValue("RemoteReport");
            else
                reportInfo.ElementValues.Add(ElementTag.ReportType, new TextElementValue("RemoteReport"));

            reportInfo.Id = IdHelper.Generate<string>();
            if (reportInfo.ElementValues.ContainsKey(ElementTag.UpdateTime))
                reportInfo.ElementValues[ElementTag.UpdateTime].SetValue(DateTime.Now);
            else
                reportInfo.ElementValues.Add(ElementTag.UpdateTime, new DateTimeElementValue(DateTime.Now));

            var id = reportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();
            var uploadInfo = new ConsultationReportUploadInfo {
                Id = id,
                ReportInfo = reportInfo,
                UploadState = UploadState.ReportWaitForUpload
            };
            return uploadInfo;
        }
    }
}
