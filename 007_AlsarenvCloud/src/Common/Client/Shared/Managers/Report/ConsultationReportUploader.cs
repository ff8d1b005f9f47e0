/*
 * Queues consultation reports for upload to the cloud service and keeps failed uploads so they can
 * be retried. Upload stamps the report with a type, a new id and an update time, wraps it in an
 * upload info keyed by consultation record id, and hands it to a named sequence executor that runs
 * AddReportToServer. AddReportToServer first stores any images missing from the shared
 * ImageMappingManager token map and rewrites their values to the stored filenames, then submits
 * the report. On success it clears the upload info, local reports and optionally the cache, and
 * saves the mapping; on failure it keeps the info in memory and in local storage. The in-memory
 * list is guarded by one lock, and ImageMappingManager holds per-user static state whose file path
 * is set by SetUserId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Report
{
    public class ConsultationReportUploader
    {
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IConsultationReportManager _reportManager;
        private readonly IvCloudClientManager _cloudClientManager;
        private readonly ILocalDataManager _localDataManager;

        /// <summary>
        /// Upload infos kept for retry, each keyed by Id, which is the consultation record id;
        /// filled from local storage and from failed uploads.
        /// </summary>
        private readonly IList<ConsultationReportUploadInfo> _entities;

        /// <summary>
        /// Guards _entities; C# locks are reentrant on the same thread, so GetUploadInfo can be
        /// called while this lock is already held.
        /// </summary>
        private readonly object _entitiesLock = new object();

        /// <summary>
        /// Read by AddReportToServer when a queued job actually runs, so the value set by the most
        /// recent Upload or Retry call is the one that applies.
        /// </summary>
        private bool _cleanReportCache;

        /// <summary>
        /// Receives each upload info together with AddReportToServer as the work to run on it.
        /// </summary>
        private readonly SequenceExecutor<ConsultationReportUploadInfo> _sequenceExecutor = new SequenceExecutor<ConsultationReportUploadInfo>("ReportUploadQueue");

        #region Constructors

        /// <summary>
        /// Construct a UploaderConsultationReport
        /// </summary>
        /// <param name="consultationReportManager"></param>
        /// <param name="localDataManager"></param>
        /// <param name="cloudClientManager"></param>
        public ConsultationReportUploader(IConsultationReportManager consultationReportManager, ILocalDataManager localDataManager, IvCloudClientManager cloudClientManager)
        {
            // Taken from the AppManager singleton rather than from the constructor arguments.
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _reportManager = consultationReportManager;
            _localDataManager = localDataManager;
            _cloudClientManager = cloudClientManager;
            _entities = new List<ConsultationReportUploadInfo>();
        }
        #endregion

        /// <summary>
        /// get exist upload info
        /// </summary>
        /// <param name="consultationRecordId"></param>
        /// <returns></returns>
        public ConsultationReportUploadInfo GetUploadInfo(string consultationRecordId)
        {
            lock (_entitiesLock)
            {
                // Returns the first entry with a matching id, or null when none matches.
                return _entities.FirstOrDefault((e => e.Id == consultationRecordId));
            }
        }

        /// <summary>
        /// 删除咨询报告上传结果维护
        /// </summary>
        /// <param name="id"></param>
        public void DeleteUploadInfo(string id)
        {
            lock (_entitiesLock)
            {
                // Re-entering the lock inside GetUploadInfo works because the same thread already
                // holds it.
                ConsultationReportUploadInfo uploadInfo = GetUploadInfo(id);
                if (uploadInfo != null)
                {
                    _entities.Remove(uploadInfo);
                }
            }
            // The local copy is deleted even when no in-memory entry was found.
            _localDataManager.Delete<ConsultationReportUploadInfo>(id);
        }

        /// <summary>
        /// Initialize the collect group
        /// </summary>
        public void InitializeUploadInfos()
        {
            try
            {
                // Loading runs on a background task, so this method returns before the list is
                // filled. The catch below only sees errors raised while starting the task.
                Task.Factory.StartNew(() =>
                {
                    lock (_entitiesLock)
                    {
                        // Clearing and refilling happen under one lock, so readers wait rather
                        // than see a half-loaded list.
                        _entities.Clear();
                        //Load entities from local
                        var entities = _localDataManager.GetAll<ConsultationReportUploadInfo>();
                        foreach (var entity in entities)
                            _entities.Add(entity);
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Load consultation report upload infos error: {ex}");
            }
        }

        /// <summary>
        /// 上传报告至 Server
        /// </summary>
        /// <param name="reportInfo">上传报告的报告内容。上传过程中将会自动填充一些值</param>
        public void Upload(ConsultationReportInfo reportInfo, bool cleanReportCache = true)
        {
            // Set before queuing; a later call can change it before this job runs.
            _cleanReportCache = cleanReportCache;
            _reportManager.RemoveUnusedElementValues(reportInfo);
            //fill info
            ConsultationReportUploadInfo uploadInfo = CreateUploadInfo(reportInfo);
            // The report is only queued here; the outcome shows up later in the upload info's
            // UploadState and the record's state.
            _sequenceExecutor.Add(AddReportToServer, uploadInfo);
        }

        public void Retry(string consultationRecordId)
        {
            // Retry only works for ids with a kept upload info, that is, a recorded failure or one
            // loaded by InitializeUploadInfos.
            ConsultationReportUploadInfo uploadInfo = GetUploadInfo(consultationRecordId);
            if (uploadInfo == null)
                return;

            try
            {
                // If no record is returned, setting State throws, the catch logs the error and
                // nothing is queued.
                ConsultationRecord record = _remoteDiagnosisManager.GetConsultationRecord(consultationRecordId);
                // Retries always clean the report cache after success.
                _cleanReportCache = true;
                record.State = ConsultationState.ReportUploading;

                _sequenceExecutor.Add(AddReportToServer, uploadInfo);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Retry upload consultation report with id {consultationRecordId} failed: {ex}");
            }
        }

        /// <summary>
        /// Always returns true; success or failure is reported through UploadState, the record
        /// state and the kept upload info.
        /// </summary>
        private bool AddReportToServer(ConsultationReportUploadInfo uploadInfo)
        {
            string consultationRecordId = uploadInfo.Id;
            ConsultationRecord record = _remoteDiagnosisManager.GetConsultationRecord(consultationRecordId);
            Logger.WriteLineInfo("AddConsultationReportToServer begin: ConsultationRecordId:" + consultationRecordId);
            try
            {
                record.State = ConsultationState.ReportUploading;

                //get all images(filevalues
                IEnumerable<FileImageValue> fileImageValues = uploadInfo.ReportInfo.GetAllFileImageValues();
                // Images are stored first so their values hold server filenames before the report
                // is submitted.
                StoreReportImages(fileImageValues);
                Logger.WriteLineInfo($"AddConsultationReportToServer  StoreReportImages end: consultRecordId:{consultationRecordId} , imagecount：{fileImageValues.Count()}");
                // A null or empty report id counts as failure.
                string reportId = _cloudClientManager.Report.NewAddReport(consultationRecordId, uploadInfo.ReportInfo);
                if (!string.IsNullOrEmpty(reportId))
                {
                    // Removes any earlier failed entry, both in memory and locally, before the
                    // state is marked uploaded.
                    DeleteUploadInfo(consultationRecordId);
                    _remoteDiagnosisManager.UpdateConsultationState(consultationRecordId, ConsultationState.ReportUploaded);
                    // The server id replaces the locally generated id set in CreateUploadInfo.
                    uploadInfo.ReportInfo.Id = reportId;
                    _reportManager.UpdateRemoteReportInfo(uploadInfo.ReportInfo);
                    uploadInfo.UploadState = UploadState.ReportUploadSuccess;
                    if (!string.IsNullOrEmpty(consultationRecordId))
                    {
                        _reportManager.DeleteLocalReports(consultationRecordId);
                        if (_cleanReportCache)
                        {
                            _reportManager.CleanReportCache(consultationRecordId);
                        }
                        // Saves mappings that StoreReportImages added, so later uploads reuse
                        // those filenames instead of storing the images again.
                        ImageMappingManager.Save();
                    }
                }
                else
                {
                    uploadInfo.UploadState = UploadState.ReportUploadFailed;
                }
            }
            catch (Exception ex)
            {
                uploadInfo.UploadState = UploadState.ReportUploadFailed;
                Logger.WriteLineError($"Add Report To Executor failed: {ex}");
            }
            finally
            {
                lock (_entitiesLock)
                {
                    // storedInfo is any earlier failed entry for the same record.
                    ConsultationReportUploadInfo storedInfo = GetUploadInfo(record.Id);
                    if (uploadInfo.UploadState == UploadState.ReportUploadFailed)
                    {
                        record.State = ConsultationState.ReportUploadFailed;
                        // On failure exactly one entry per id is left: a new one is added, or the
                        // old one is replaced both locally and in the list.
                        if (storedInfo == null)
                        {
                            _entities.Add(uploadInfo);
                        }
                        else
                        {
                            _localDataManager.Delete<ConsultationReportUploadInfo>(storedInfo.Id);
                            _entities.Remove(storedInfo);
                            _entities.Add(uploadInfo);
                        }
                        // Persisted so InitializeUploadInfos can reload it and Retry can find it
                        // later.
                        _localDataManager.Store(uploadInfo);
                    }
                }
                Logger.WriteLineInfo("AddConsultationReportToServer end: consultationRecordId:" + consultationRecordId + " ");
            }
            return true;
        }

        /// <summary>
        /// 保存报告图片。客户端使用网络图片 token 进行图片存储
        /// </summary>
        /// <param name="fileImageValueList"></param>
        private void StoreReportImages(IEnumerable<FileImageValue> fileImageValueList)
        {
            // A reference to the shared static mapping; entries added here become visible to
            // GetImageName and are written by ImageMappingManager.Save.
            FileMapping imageToken = ImageMappingManager.ImageMapping;
            foreach (FileImageValue fileImageValue in fileImageValueList)
            {
                // A value that already matches a mapping's Token is not stored again.
                var mapping =
                    imageToken.ImageTokenMapping.FirstOrDefault(m => m.Token == fileImageValue.Value);
                //not uploaded yet: create a new mapping
                if (mapping == null)
                {
                    // Images with no buffer or no bytes are skipped and keep their value.
                    byte[] bytes = fileImageValue.ImageBuffer?.GetBytes();
                    if (bytes == null)
                        continue;
                    string key = _cloudClientManager.Report.StoreFile(bytes);
                    //WebApi：image/filename  Full Contoler：just filename
                    string[] tokens = key.Split('/');
                    // For example, the key "image/abc.jpg" gives "abc.jpg" and "abc.jpg" stays as
                    // it is; a key with two slashes splits into three parts and is kept whole.
                    string filename = tokens.Length == 2 ? tokens[1] : key;
                    // The new mapping is built from the value the image had before it was stored.
                    imageToken.ImageTokenMapping.Add(new ImageTokenMapping(fileImageValue.Value, filename));
                    // The report will now reference the stored filename.
                    fileImageValue.Value = filename;
                }
                else//In file:exist replace
                {
                    fileImageValue.Value = mapping.Token;
                }
            }
        }

        /// <summary>
        /// 创建报告上传 Entity
        /// </summary>
        /// <param name="reportInfo"></param>
        /// <returns></returns>
        private ConsultationReportUploadInfo CreateUploadInfo(ConsultationReportInfo reportInfo)
        {
            // ReportType is set to "RemoteReport" whether or not the element already exists.
            if (reportInfo.ElementValues.ContainsKey(ElementTag.ReportType))
            {
                reportInfo.ElementValues[ElementTag.ReportType].SetValue("RemoteReport");
            }
            else
            {
                reportInfo.ElementValues.Add(ElementTag.ReportType, new TextElementValue("RemoteReport"));
            }
            // A fresh id on every call; on success it is replaced by the server id.
            reportInfo.Id = IdHelper.Generate<string>();
            if (reportInfo.ElementValues.ContainsKey(ElementTag.UpdateTime))
            {
                // Local time, not UTC.
                reportInfo.ElementValues[ElementTag.UpdateTime].SetValue(DateTime.Now);
            }
            else
            {
                reportInfo.ElementValues.Add(ElementTag.UpdateTime, new DateTimeElementValue(DateTime.Now));
            }

            // The report must already carry a RecordId element; its value becomes the Id used for
            // lookup, retry and local storage.
            string consultationRecordId = reportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();
            ConsultationReportUploadInfo uploadInfo = new ConsultationReportUploadInfo()
            {
                Id = consultationRecordId,
                ReportInfo = reportInfo,
                UploadState = UploadState.ReportWaitForUpload
            };
            return uploadInfo;
        }
    }


    /// <summary>
    /// Global mapping file management
    /// </summary>
    public static class ImageMappingManager
    {
        /// <summary>
        /// Mapping file If no user, nothing can be done
        /// </summary>
        private static string _mappingFile;
        /// <summary>
        /// Starts empty, so the first SetUserId call with a different id sets the path and loads
        /// the mapping.
        /// </summary>
        private static string _userId = string.Empty;

        /// <summary>
        /// 全局网络图片 Token 与文件的对应关系
        /// </summary>
        public static FileMapping ImageMapping = new FileMapping();

        //userId:mapping management corresponds to user
        public static void SetUserId(string userId)
        {
            // The mapping is only reloaded when the user changes, so calling again with the same
            // id keeps in-memory additions.
            if (!_userId.Equals(userId))
            {
                _userId = userId;
                IPlatformManager platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                //Mapping file saved in a user  path
                string folder = Path.Combine(platformManager.AccountIdFolder, "ExamRecords");
                // For example, the path ends in ExamRecords/ImageMapping.json under the account
                // folder.
                _mappingFile = Path.Combine(folder, "ImageMapping.json");
                Load();
            }

        }
        /// <summary>
        /// 保存 Image 对应的 Token 信息
        /// </summary>
        public static void Save()
        {
            try
            {
                // Failures, including a path that has not been set yet, are logged and not thrown.
                FileHelper.SaveToJsonFile(ImageMapping, _mappingFile);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"SaveImageMapping exception:{ex}");
            }
        }

        private static void Load()
        {
            try
            {
                // When the file does not exist, ImageMapping is left as it was.
                if (File.Exists(_mappingFile))
                {
                    // Replaces the static instance, so references taken earlier still point to the
                    // old object.
                    ImageMapping = JsonHelper.GetModelFromJsonFile<FileMapping>(_mappingFile);

                    //null：Null exception will occur when clearing。NullReferenceException:
                    if (ImageMapping.ImageTokenMapping == null)
                    {
                        // A file with no list deserializes to null; replacing it keeps later
                        // iteration in GetImageName and additions in StoreReportImages working.
                        ImageMapping.ImageTokenMapping = new List<ImageTokenMapping>();
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"LoadImageMapping exception:{ex}");
            }
        }



        /// <summary>
        /// 根据 Token 获取图片文件名。如果不存在则返回空字符串
        /// </summary>
        /// <param name="fileToken"></param>
        /// <returns></returns>
        public static string GetImageName(string fileToken)
        {
            // A linear search that returns the first match, or an empty string when no token
            // matches.
            foreach (ImageTokenMapping mapping in ImageMapping.ImageTokenMapping)
            {
                if (mapping.Token == fileToken)
                {
                    return mapping.ImageName;
                }
            }
            return string.Empty;
        }
    }
}
