/*
 * Uploads reports to the cloud service through a named sequence executor and keeps an in-memory
 * list of UploadInfo records that mirrors local storage. Upload persists a record marked failed
 * and queues it. AddReportToServer then merges newly generated exam images and uploads each
 * screenshot whose name has no stored token. It then adds or updates the report, depending on
 * whether the current account already created one. Outcomes are raised through UploadStateChanged
 * and UploadCollectionChanged and written back into the list. Every access to the list locks on
 * the list itself.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Report
{
    using Newtonsoft.Json.Serialization;
    using Alsaren.IUS.Common.Log;
    using Alsaren.IUS.Common.Utilities.Executors;
    using Alsaren.vCloud.Common.Client.Shared.Common.Args;
    using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
    using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    public class ReportUploader:IDisposable
    {
        private readonly ILocalDataManager _localDataManager;
        private readonly IvCloudClientManager _cloudClientManager;
        private readonly ISystemManager _systemManager;
        /// <summary>
        /// StoreReport replaces the first entry with the same RecordId, while InitializeReports
        /// loads whatever local storage returns.
        /// </summary>
        private readonly IList<UploadInfo> Entities;
        /// <summary>
        /// Upload enqueues each item here paired with AddReportToServer. Close shuts the queue
        /// down.
        /// </summary>
        private readonly SequenceExecutor<UploadInfo> _sequenceExecutor = new SequenceExecutor<UploadInfo>("ReportUploadQueue");
        private readonly ReportEditor _reportEditor;

        public event EventHandler<UploadStateChangedEventArgs> UploadStateChanged;
        public event EventHandler<CollectionChangedArgs<UploadInfo>> UploadCollectionChanged;

        public ReportUploader(ReportEditor reportEditor)
        {
            _reportEditor = reportEditor;
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _cloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            Entities = new List<UploadInfo>();
        }

        public void InitializeReports()
        {
            try
            {
                // Loading runs on a background task, so the method returns before Entities is
                // filled, and the catch below only covers starting the task.
                Task.Factory.StartNew(() =>
                {
                    lock (Entities)
                    {
                        // Clearing first makes the list match local storage instead of
                        // accumulating earlier entries.
                        Entities.Clear();
                        List<UploadInfo> uploadInfoes = _localDataManager.GetAll<UploadInfo>().ToList();
                        foreach (UploadInfo uploadInfo in uploadInfoes)
                        {
                            Entities.Add(uploadInfo);
                        }
                    }
                    //解决Android平台治疗系统登陆后，再退出登陆，再使用另一个账号登陆结果上传图片信息混淆问题
                    ImageMappingManager.SetUserId(_localDataManager.AccountId);
                });
            }
            catch (Exception exception)
            {
                Logger.WriteLineError($"Load failed and successful reports failed: {exception}");
            }
        }

        public void Upload(List<string> selectedExamDataIds, ReportInfo reportInfo)
        {
            // A new record starts as ReportUploadFailed and is persisted before queuing, so it
            // shows as failed in storage until AddReportToServer succeeds.
            reportInfo.ReportType = ReportType.RemoteReport;
            UploadInfo uploadInfo = new UploadInfo
            {
                ReportInfo = reportInfo,
                TerminalDataIds = selectedExamDataIds,
                UploadState = UploadState.ReportUploadFailed
            };
            _localDataManager.Store(uploadInfo);
            _sequenceExecutor.Add(AddReportToServer, uploadInfo);
        }

        public UploadInfo GetUploadInfoByRecordId(string recordId)
        {
            lock (Entities)
            {
                // Returns null when no entry has this RecordId.
                return Entities.FirstOrDefault(e => e.ReportInfo.RecordId == recordId);
            }
        }

        /// <summary>
        /// Returns true on every path. Success or failure is reported only through UploadState and
        /// the events.
        /// </summary>
        private bool AddReportToServer(UploadInfo uploadInfo)
        {
            string terminalRecordId = uploadInfo.ReportInfo.RecordId;
            try
            {
                //上传报告前先回调上传状态改变
                OnUploadStateChanged(uploadInfo, UploadState.ReportUploading);

                //如果有新选定的pacs数据，则根据生成的本地图片进行替换旧图
                if (uploadInfo.TerminalDataIds.Any())
                {
                    // Exam data for the record is fetched so LocalImageCreator can build the
                    // images for the selected terminal data ids.
                    IEnumerable<ExamData> examDatas = _cloudClientManager.Remedical.GetExamDatas(terminalRecordId);
                    IList<ImageInfo> serverImages = LocalImageCreator.Instance.GetRemoteImages(uploadInfo, examDatas);
                    // Selected ids that yield no images count as a failure. The early return still
                    // runs the finally block, so the failed record is stored in Entities.
                    if (!serverImages.Any())
                    {
                        OnUploadStateChanged(uploadInfo, UploadState.ReportUploadFailed);
                        return true;
                    }
                    foreach (ImageInfo image in serverImages)
                    {
                        // Images are replaced by name. For example, existing "a","b" plus new "b"
                        // gives "a" followed by the new "b" at the end.
                        ImageInfo existedImage = uploadInfo.ReportInfo.Images.FirstOrDefault(i => i.Name == image.Name);
                        if (existedImage != null)
                        {
                            uploadInfo.ReportInfo.Images.Remove(existedImage);
                        }
                        uploadInfo.ReportInfo.Images.Add(image);
                    }
                }

                //上传图片前，先上传截图
                if (uploadInfo.ReportInfo.Images != null)
                {
                    // Image names are rewritten to server tokens here, before the report itself is
                    // sent.
                    StoreReportImages(uploadInfo.ReportInfo);
                }

                IEnumerable<ReportInfo> remoteReports = _cloudClientManager.Report.GetReports(terminalRecordId);
                // If any remote report for this record was created by the current account it is
                // updated, otherwise a new one is added. A null or empty token means the call
                // failed.
                var localToken = remoteReports.Any(q => q.CreateUserId == _localDataManager.AccountId) ? _cloudClientManager.Report.UpdateReport(terminalRecordId, uploadInfo.ReportInfo) : _cloudClientManager.Report.AddReport(terminalRecordId, uploadInfo.ReportInfo);

                if (!string.IsNullOrEmpty(localToken))
                {
                    // On success the item is raised as added to the collection, then stored again
                    // under its RecordId so local storage holds the success state.
                    OnUploadCollectionChanged(new List<UploadInfo> { uploadInfo }, null);
                    OnUploadStateChanged(uploadInfo, UploadState.ReportUploadSuccess);
                    uploadInfo.UploadState = UploadState.ReportUploadSuccess;
                    _localDataManager.Delete<UploadInfo>(uploadInfo.ReportInfo.RecordId);
                    _localDataManager.Store(uploadInfo);
                    //清空报告编辑缓存
                    _reportEditor.CleanReportCache(uploadInfo.ReportInfo.RecordId);
                    // Saves the image mapping, including tokens added by StoreReportImages during
                    // this upload.
                    ImageMappingManager.Save();
                }
                else
                {
                    OnUploadStateChanged(uploadInfo, UploadState.ReportUploadFailed);
                    uploadInfo.UploadState = UploadState.ReportUploadFailed;
                }
            }
            catch (Exception exception)
            {
                Logger.WriteLineError($"Add Report To Executor failed: {exception}");
                OnUploadStateChanged(uploadInfo, UploadState.ReportUploadFailed);
            }
            finally
            {
                // Runs on every path, including the early return and exceptions, so Entities
                // always ends with this item's latest state.
                StoreReport(uploadInfo);

                if (uploadInfo.UploadState == UploadState.ReportUploadSuccess)
                {
                    // AutoFinishRecord defaults to false. Only a successful upload is finished,
                    // and Finish is async void, so this does not wait for it.
                    bool autoFinish = _systemManager.GetValue<bool>("AutoFinishRecord", false);
                    if (autoFinish)
                    {
                        Finish(new List<UploadInfo> { uploadInfo });
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Each image name is looked up in the shared mapping. A known name reuses its token
        /// without uploading. An unknown name with buffer bytes is uploaded and recorded. An image
        /// with no buffer keeps its name.
        /// </summary>
        private void StoreReportImages(ReportInfo reportInfo)
        {
            FileMapping fileMapping = ImageMappingManager.ImageMapping;
            //读取图片的映射关系，如果两份文档中有名称一样的图片，并没有真正地上传图片；而是把上一份报告中图片的地址给现在的报告
            foreach (ImageInfo reportInfoImage in reportInfo.Images.ToList())
            {
                ImageTokenMapping mapping = fileMapping.ImageTokenMapping.FirstOrDefault(m => m.ImageName == reportInfoImage.Name);
                if (mapping == null)
                {
                    byte[] imgData = reportInfoImage.ImageBuffer?.GetBytes();
                    if (imgData == null)
                    {
                        continue;
                    }
                    string remoteFilePath = _cloudClientManager.Report.StoreFile(reportInfoImage.ImageBuffer.GetBytes());
                    string[] split = remoteFilePath.Split('/');
                    // For example, "dir/abc" gives the token "abc", while "abc" or "a/b/c" keeps
                    // the whole returned string.
                    string token = split.Length == 2 ? split[1] : remoteFilePath;
                    // The mapping is keyed by the original name, so a later report with the same
                    // image name reuses this token. It is written to disk only by
                    // ImageMappingManager.Save.
                    fileMapping.ImageTokenMapping.Add(new ImageTokenMapping(reportInfoImage.Name, token));
                    reportInfoImage.Name = token;
                }
                else
                {
                    reportInfoImage.Name = mapping.Token;
                }
            }
        }

        private void StoreReport(UploadInfo uploadInfo)
        {
            lock (Entities)
            {
                // The replaced or new entry always ends up at the end of the list.
                UploadInfo existedEntity = Entities.FirstOrDefault(e => e.ReportInfo.RecordId == uploadInfo.ReportInfo.RecordId);
                if (existedEntity != null)
                {
                    Entities.Remove(existedEntity);
                }
                Entities.Add(uploadInfo);
            }
        }

        /// <summary>
        /// Items are matched to Entities by RecordId, and items not present are skipped. The passed
        /// instance is deleted from storage and the removal is raised before Entities is updated.
        /// Each item has its own try, so one failure does not stop the rest.
        /// </summary>
        public void Delete(IEnumerable<UploadInfo> uploadInfoes)
        {
            foreach (UploadInfo uploadInfo in uploadInfoes)
            {
                try
                {
                    UploadInfo uploadInfoInDb;
                    lock (Entities)
                    {
                        uploadInfoInDb = Entities.FirstOrDefault(q => q.ReportInfo.RecordId == uploadInfo.ReportInfo.RecordId);
                    }
                    if (uploadInfoInDb == null)
                        continue;
                    _localDataManager.Delete(uploadInfo);
                    OnUploadCollectionChanged(null, new List<UploadInfo> { uploadInfo });
                    lock (Entities)
                    {
                        Entities.Remove(uploadInfoInDb);
                    }
                }
                catch (Exception exception)
                {
                    Logger.WriteLineError($"Delete report for upload with terminal record id {uploadInfo.ReportInfo.RecordId} failed: {exception}");
                }
            }
        }

        /// <summary>
        /// Finishes records one after another. Each failure is logged and the loop continues. Being
        /// async void, exceptions never reach the caller.
        /// </summary>
        private async void Finish(IEnumerable<UploadInfo> uploadInfoes)
        {
            var examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            foreach (UploadInfo uploadInfo in uploadInfoes.ToList())
            {
                try
                {
                    await examRecordManager.FinishRecordAsync(uploadInfo.ReportInfo.RecordId);
                }
                catch (Exception exception)
                {
                    Logger.WriteLineError($"Finished {uploadInfo.ReportInfo.RecordId} record failed: {exception}");
                }
            }
        }

        public void Retry(IEnumerable<UploadInfo> uploadInfoes)
        {
            // RetryOne is async void, so Retry returns without waiting and each retry proceeds on
            // its own.
            foreach (UploadInfo uploadInfo in uploadInfoes)
            {
                RetryOne(uploadInfo);
            }
        }

        private async void RetryOne(UploadInfo uploadInfo)
        {
            // The item is first raised as removed. A later successful upload raises it as added
            // again.
            OnUploadCollectionChanged(null, new List<UploadInfo> { uploadInfo });

            //检查是否已归档
            bool isFinished = false;
            try
            {
                isFinished = await _cloudClientManager.Remedical.CheckRecordFinishedOrNotAsync(uploadInfo.ReportInfo.RecordId);
                // A record that is already finished is marked failed and not uploaded again.
                if (isFinished)
                {
                    OnUploadStateChanged(uploadInfo, UploadState.ReportUploadFailed);
                    return;
                }
            }
            catch (Exception exception)
            {
                // If the check throws, isFinished stays false, so the finally block still queues
                // the upload.
                Logger.WriteLineError($"Retry upload report with terminal record id {uploadInfo.ReportInfo.RecordId} failed: {exception}");
            }
            finally
            {
                if (!isFinished)
                {
                    // Upload creates and persists a new UploadInfo. StoreReport later replaces the
                    // old list entry that has the same RecordId.
                    Upload(uploadInfo.TerminalDataIds, uploadInfo.ReportInfo);
                }
            }
        }

        private void OnUploadStateChanged(UploadInfo uploadInfo, UploadState uploadState)
        {
            // The state is set before raising the event, so handlers read the new value.
            uploadInfo.UploadState = uploadState;
            UploadStateChanged?.Invoke(this, new UploadStateChangedEventArgs(uploadInfo));
        }

        private void OnUploadCollectionChanged(IEnumerable<UploadInfo> addItems, IEnumerable<UploadInfo> removeItems)
        {
            // CollectionChangedArgs takes removed items first and added second, the reverse of
            // this method's parameters.
            UploadCollectionChanged?.Invoke(this, new CollectionChangedArgs<UploadInfo>(removeItems, addItems));
        }

        public void Close()
        {
            _sequenceExecutor.Close();
        }

        public void Dispose()
        {
            
        }
    }
}
