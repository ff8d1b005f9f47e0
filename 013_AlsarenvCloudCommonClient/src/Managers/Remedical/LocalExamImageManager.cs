/*
 * Keeps in-memory lists of an exam's local images and of remote-consultation images and videos in
 * step with a local data store, and uploads consultation files one at a time. When the selected
 * exam record changes, both lists are cleared and refilled from the store for the new record.
 * Every add or remove on either list is passed on through its CollectionChanged event.
 * UpLoadLocalRemedical builds patient info, first creating the exam record remotely when a pending
 * patient entry exists and IsRefresh is false, then queues one upload job per item. Each job
 * uploads the file bytes and registers the remote path with the consultation; on success it drops
 * the item from the submit cache, the store and the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Remedical.Measure;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Utilities;
namespace Alsaren.vCloud.Common.Client.Managers.Remedical
{

    /// <summary>
    /// Its dependencies are fetched from AppManager.Instance in the constructor, so those managers
    /// must already be registered when this one is created.
    /// </summary>
    internal class LocalExamImageManager : ClientManager, ILocalExamImageManager
    {
        private readonly IExamRecordManager _examRecordManager;
        /// <summary>
        /// Holds the exam images of the currently selected record only; OnSelectedExamRecordChanged
        /// replaces its contents on every selection change.
        /// </summary>
        private NotificationList<LocalExamImage> _localExamImages;
        private readonly ILocalDataManager _localDataManager;
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// Recomputed on each read, so it follows whatever account folder the platform manager
        /// reports at that moment. It is handed to each upload file as its base folder.
        /// </summary>
        private string _baseFolder => Path.Combine(_platformManager.AccountIdFolder, "RealTimeRecords");
        private readonly IvCloudClientManager _vCloudClientManager;
        /// <summary>
        /// Consultation images and videos for the selected record; adds and removes here raise
        /// LocalRemedicalImagesCollectionChanged.
        /// </summary>
        private NotificationList<LocalRemedicalRecordImage> _localRemedicalImages;
        /// <summary>
        /// Once set to true (after a successful remote CreateExamRecord), UpLoadLocalRemedical
        /// stops using the pending patient entry and builds patient info from the ExamRecord
        /// instead.
        /// </summary>
        public bool IsRefresh { get; set; }

        public event EventHandler<CollectionChangedArgs<LocalExamImage>> LocalExamImageCollectionChanged;
        public event EventHandler<CollectionChangedArgs<LocalRemedicalRecordImage>> LocalRemedicalImagesCollectionChanged;

        /// <summary>
        /// Raised with true when a file is queued for upload and with false when its job finishes,
        /// whether the job succeeded, skipped a missing file or threw.
        /// </summary>
        public event EventHandler<ConsulationDataUploadEventArgs> LocalRemedicalUploadStateChanged;


        public INotificationList<LocalExamImage> LocalExamImages => _localExamImages;

        /// <summary>
        /// Holds the list last passed to UpLoadLocalRemedical, not a copy, so successful uploads
        /// also remove items from the caller's list.
        /// </summary>
        public List<LocalRemedicalRecordImage> localSumbitRemedicalRecordImagesChache { set; get; }
        /// <summary>
        /// 非上传的图片
        /// </summary>
        public IEnumerable<LocalRemedicalRecordImage> LocalRemedicalImages => _localRemedicalImages;
        /// <summary>
        /// 串行线程
        /// </summary>
        private readonly SequenceExecutor<LocalRemedicalUploadFile> _uploadExecutor = new SequenceExecutor<LocalRemedicalUploadFile>("UploadSavedFiles");
        public LocalExamImageManager()
        {
            // The callbacks are passed in here so that changes to either list are forwarded as
            // this manager's events.
            _localExamImages = new NotificationList<LocalExamImage>(LoalImageCollectionChangedCallback);
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _localRemedicalImages = new NotificationList<LocalRemedicalRecordImage>(LocalRemedicalImageCollectionChangedCallback);
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            // Unsubscribed in OnDisposeManagedResource; without that, a disposed manager would
            // still reload its lists on selection changes.
            _examRecordManager.SelectedExamRecordChanged += OnSelectedExamRecordChanged;
        }

        /// <summary>
        /// 添加保存远程会诊的图片
        /// </summary>
        /// <param name="id"></param>
        /// <param name="data"></param>
        public void AddLocalRemedicalImage(string id, byte[] data)
        {
            // The path is AccountIdFolder/RealTimeRecords/<exam id>/Images/<id>.jpg; for example,
            // id "abc" with record "r1" gives .../RealTimeRecords/r1/Images/abc.jpg.
            // SelectedExamRecord must be non-null here.
            var filePath = Path.Combine(Path.Combine(_platformManager.AccountIdFolder, "RealTimeRecords", _examRecordManager.SelectedExamRecord.Id, "Images"), id + ".jpg");
            // When no file exists at the path, nothing is added and no event is raised.
            if (File.Exists(filePath))
            {
                // The stored bytes come from the file on disk, not from the data argument.
                var bytes = File.ReadAllBytes(filePath);
                var localRemedicalRecordImage = new LocalRemedicalRecordImage(id, bytes, _examRecordManager.SelectedExamRecord.Id)
                {
                    IsVideo = false
                };
                localRemedicalRecordImage.FileExtension = ".jpg";
                _localRemedicalImages.Add(localRemedicalRecordImage);
            }
        }
        /// <summary>
        /// 添加保存远程会诊的视频
        /// </summary>
        /// <param name="id"></param>
        /// <param name="data"></param>
        public void AddLocalRemedicalVideo(string id, byte[] data)
        {

            // Unlike the image path, no file check is made and no file extension is set; the
            // passed bytes are kept as they are.
            var localRecordImage = new LocalRemedicalRecordImage(id, data, _examRecordManager.SelectedExamRecord.Id) { IsVideo = true };
            _localRemedicalImages.Add(localRecordImage);
        }

        /// <summary>
        /// 会诊的图片增删处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="collectionChangedArgs"></param>
        private void LocalRemedicalImageCollectionChangedCallback(object sender, CollectionChangedArgs<LocalRemedicalRecordImage> collectionChangedArgs)
        {
            // Forwards the list's own args unchanged, so subscribers see the same change details
            // the NotificationList produced.
            LocalRemedicalImagesCollectionChanged?.Invoke(this, collectionChangedArgs);
        }

        public void Store(LocalExamImage localExamImage)
        {
            // The item is persisted before it is added to the list, so a handler reacting to the
            // change event can already find it in the store.
            _localDataManager.Store(localExamImage);
            _localExamImages.Add(localExamImage);
        }

        private void LoalImageCollectionChangedCallback(object sender,
            CollectionChangedArgs<LocalExamImage> collectionChangedArgs)
        {
            OnLocalExamImageCollectionChanged(collectionChangedArgs);
        }
        /// <summary>
        /// 计数
        /// </summary>
        /// <param name="examRecordId"></param>
        /// <param name="loadAIDiagnosisImage"></param>
        /// <returns></returns>
        public IEnumerable<LocalExamImage> GetLocalExamImageByExamRecordId(string examRecordId, bool loadAIDiagnosisImage = false)
        {
            // Results are concatenated in a fixed order: obstetric graph images, worksheet images,
            // then AI and carotid images when requested, then plain LocalExamImage rows.
            var localExamImages = new List<LocalExamImage>();
            //计数图片
            var obgraphImages = _localDataManager.GetMany<ObGraphImage>(x => x.ExamRecordId == examRecordId).ToList();
            if (obgraphImages.Any())
            {
                localExamImages.AddRange(obgraphImages);
            }
            //超声报告
            var worksheetImages = _localDataManager.GetMany<WorkSheetImage>(x => x.ExamRecordId == examRecordId).ToList();
            if (worksheetImages.Any())
            {
                localExamImages.AddRange(worksheetImages);
            }

            // OnSelectedExamRecordChanged relies on the default false, so AI diagnosis and carotid
            // measurement images are not loaded into the selected-record list.
            if (loadAIDiagnosisImage)
            {
                //AI检测图片
                var aiDiagnosisImages = _localDataManager.GetMany<AIDiagnosisImage>(x => x.ExamRecordId == examRecordId).ToList();
                if (aiDiagnosisImages.Any())
                {
                    localExamImages.AddRange(aiDiagnosisImages);
                }
                //颈动脉测量图片
                var carotidAIMeasureImages = _localDataManager.GetMany<CarotidAIMeasureImage>(x => x.ExamRecordId == examRecordId).ToList();
                if (carotidAIMeasureImages.Any())
                {
                    localExamImages.AddRange(carotidAIMeasureImages);
                }
            }

            // Queried last, so captured images follow the typed images in the returned list.
            var localCaptureImages =
                _localDataManager.GetMany<LocalExamImage>(x => x.ExamRecordId == examRecordId).ToList();
            if (localCaptureImages.Any())
            {
                localExamImages.AddRange(localCaptureImages);
            }

            // Returns an empty list, never null, when the store holds nothing for the id.
            return localExamImages;
        }

        public IEnumerable<LocalRemedicalRecordImage> GetLocalRemedicalImageByExamRecordId(string examRecordId, bool loadAIDiagnosisImage = false)
        {
            var localRemedicalImages = new List<LocalRemedicalRecordImage>();

            // The filter matches the record's ConsultationRecordId against the exam id.
            // The loadAIDiagnosisImage parameter is ignored.
            var localCaptureImages = _localDataManager.GetMany<LocalRemedicalRecordImage>(x => x.ConsultationRecordId == examRecordId).ToList();
            if (localCaptureImages.Any())
            {
                localRemedicalImages.AddRange(localCaptureImages);
            }

            return localRemedicalImages;
        }

        private void OnSelectedExamRecordChanged(object sender, EventArgs eventArgs)
        {

            var examRecord = _examRecordManager.SelectedExamRecord;
            // Both lists are cleared before the null check, so selecting no record leaves them
            // empty.
            _localExamImages.Clear();
            _localRemedicalImages.Clear();
            if (examRecord != null)
            {
                // The lock is taken on the exam-image list only; the consultation list is refilled
                // inside the same block but through its own callback.
                using (_localExamImages.LockOnCollectionChanged())
                {
                    // Each reload queries the store for the new record id, so anything added to
                    // the lists but not stored is dropped on a selection change.
                    _localExamImages.AddRange(GetLocalExamImageByExamRecordId(examRecord.Id));
                    _localRemedicalImages.AddRange(GetLocalRemedicalImageByExamRecordId(examRecord.Id));
                }
            }
        }

        /// <summary>
        /// Protected virtual so a subclass can hook exam-image list changes; the list callback
        /// routes every change through here.
        /// </summary>
        protected virtual void OnLocalExamImageCollectionChanged(CollectionChangedArgs<LocalExamImage> e)
        {
            LocalExamImageCollectionChanged?.Invoke(this, e);
        }


        protected override void OnDisposeManagedResource()
        {
            // Detaches the handler added in the constructor.
            _examRecordManager.SelectedExamRecordChanged -= OnSelectedExamRecordChanged;
        }
        /// <summary>
        /// Empties only the in-memory exam-image list; the store and the consultation list stay
        /// untouched.
        /// </summary>
        public void ClearCache()
        {
            _localExamImages.Clear();
        }

        public async Task ClearAllAsync()
        {
            // Runs on the thread pool, so the list's change event may be raised off the caller's
            // thread.
            await Task.Run(() =>
            {
                _localExamImages.Clear();
                // Deletes every stored LocalExamImage of every record, not just the selected one;
                // consultation items are not touched.
                _localDataManager.DeleteAll<LocalExamImage>();
            });
        }

        /// <summary>
        /// A null argument does nothing. Items are matched to the in-memory list by Id, so a stored
        /// object and its list entry need not be the same instance.
        /// </summary>
        public void DeleteLocalRemedical(List<LocalRemedicalRecordImage> localExamImages)
        {
            if (localExamImages != null)
            {
                // The ids are collected before the store delete so that the in-memory match does
                // not depend on the deleted objects.
                var removeIdList = localExamImages.Select(c => c.Id).ToList();
                _localDataManager.DeleteMany(localExamImages);
                // ToList takes a snapshot so that Remove does not modify the collection being
                // enumerated; each removal raises its own change event.
                foreach (var localRecord in _localRemedicalImages.Where(c => removeIdList.Contains(c.Id)).ToList())
                {
                    _localRemedicalImages.Remove(localRecord);
                }

            }
        }

        /// <summary>
        /// 图片视频上传逻辑开始入口
        /// </summary>
        /// <param name="localRemedicalRecordImages"></param>
        /// <param name="examRecord"></param>
        public async void UpLoadLocalRemedical(List<LocalRemedicalRecordImage> localRemedicalRecordImages, ExamRecord examRecord)
        {
            // The method is async void, so callers cannot await it; every exception, including one
            // from a null examRecord, ends in the catch below and is only logged.
            try
            {
                // A record with an empty id is ignored before the cache is replaced or anything is
                // uploaded.
                if (string.IsNullOrEmpty(examRecord.Id)) return;
                //缓存保存
                localSumbitRemedicalRecordImagesChache = localRemedicalRecordImages; //保存
                var _createNewExamManager = AppManager.Instance.GetManager<ICreateNewExamManager>();
                // Looks for a pending patient entry whose Id equals the exam record id.
                var PatientInfoStruct = 
                    _createNewExamManager.PatientInfoStructs.FirstOrDefault(a => a.Id == examRecord.Id);
                PatientInfo patientInfo;
                //创建患者信息
                if (PatientInfoStruct != null && !IsRefresh)
                {
                    patientInfo = new PatientInfo()
                    {
                        Id = PatientInfoStruct.Id,
                        PatientId = PatientInfoStruct.PatientId,
                        FirstName = PatientInfoStruct.PatientName,
                        Birthday = PatientInfoStruct.PatientBirthday,
                        IsMale = PatientInfoStruct.PatientGender == TranslateHelper.Translate("Male"),
                        Mobile = PatientInfoStruct.PatientPhone,
                        ExamDoctor = PatientInfoStruct.ExamPhysician,
                        Age = PatientInfoStruct.PatientAge
                    };

                    //创建病历信息上传,创建检查记录
                    if (await _vCloudClientManager.Remedical.CreateExamRecord(patientInfo, PatientInfoStruct.MedicalHistory, PatientInfoStruct.IsAutomaticForwarding))
                    {
                        _createNewExamManager.DeletePatientInfoData(PatientInfoStruct.Id, false);
                        IsRefresh = true;
                    }
                    else
                    {
                        Logger.WriteLineInfo("LocalExamImageManager CreateExamRecord fail!!!");
                        return;
                    }
                }
                else
                    patientInfo = new PatientInfo()
                    {
                        Id = examRecord.Id,
                        PatientId = examRecord.PatientId,
                        FirstName = examRecord.PatientFirstName,
                    };

                // Items are queued in list order, and the sequence executor works them one at a
                // time.
                foreach (var imageRecord in localRemedicalRecordImages)
                {
                    if (imageRecord.IsVideo) //是视频数据 继续上传
                        this.Upload(new LocalRemedicalUploadVideoFile(imageRecord.ConsultationRecordId, imageRecord.Id, patientInfo, _baseFolder)
                        { localRemedicalRecord = imageRecord });
                    else
                        this.Upload(new LocalRemedicalUploadImageFile(imageRecord.ConsultationRecordId, imageRecord.Id, patientInfo, _baseFolder)
                        { localRemedicalRecord = imageRecord });
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("{0}{1}", "LocalExamImageManager.UpLoadLocalRemedical", e));
            }
        }
        /// <summary>
        /// 上传队列
        /// </summary>
        /// <param name="file"></param>
        private void Upload(LocalRemedicalUploadFile file)
        {
            //开始上传
            LocalRemedicalUploadStateChanged?.Invoke(this, new ConsulationDataUploadEventArgs(file.ConsultationId, file.DataId, true));
            // The start event has already fired at this point, before the job runs, so a
            // subscriber sees the item as uploading while it waits in the queue.
            _uploadExecutor.Add(f =>
            {
                try
                {
                    //图片上传
                    if (f is LocalRemedicalUploadImageFile imageFile)
                    {
                        // A missing file ends the job with true: the item stays in the cache,
                        // store and list, and the finally block still raises the end event.
                        if (!File.Exists(imageFile.ImageFilePath))
                        {
                            Logger.WriteLineWarn("Image File not exist!");
                            return true;
                        }
                        var fileToUpload = File.ReadAllBytes(imageFile.ImageFilePath);
                        // The bytes go up first; the returned remote path is then registered with
                        // the consultation as an image.
                        var remoteFilePath = _vCloudClientManager.MessageCenter.UploadFile(fileToUpload);
                        if (_vCloudClientManager.Remedical.UploadConsulationImages(imageFile.ConsultationId, imageFile.PatientInfo, VidType.Image, remoteFilePath))
                        {
                            IList<LocalRemedicalRecordImage> toDelLocalRemedicalRecordImages = new List<LocalRemedicalRecordImage>();
                            // When no cache entry has this DataId, FirstOrDefault gives null and
                            // List.Remove(null) returns false, so nothing changes. A later
                            // UpLoadLocalRemedical call may already have replaced the cache with a
                            // different list.
                            localSumbitRemedicalRecordImagesChache.Remove(localSumbitRemedicalRecordImagesChache.FirstOrDefault(a => a.Id == imageFile.DataId));

                            toDelLocalRemedicalRecordImages.Add(imageFile.localRemedicalRecord);
                            // Removes the item from both the store and the in-memory list, raising
                            // the consultation list's change event.
                            this.DeleteLocalRemedical(toDelLocalRemedicalRecordImages.ToList());
                            Logger.WriteLineInfo("Image Upload Sucessfull,Id:" + imageFile.DataId + ",patientName:" + imageFile.PatientInfo.PatientName);
                        }
                    }
                    else if (f is LocalRemedicalUploadVideoFile videFile)  //视频上传
                    {
                        if (!File.Exists(videFile.VideoFilePath))
                        {
                            Logger.WriteLineWarn("Video File not exist!");
                            return true;
                        }
                        // Both the video and its preview file must exist, although only the video
                        // bytes are read and uploaded.
                        if (!File.Exists(videFile.PreviewFilePath))
                        {
                            Logger.WriteLineWarn("Preview File not exist!");
                            return true;
                        }

                        var fileToUpload = File.ReadAllBytes(videFile.VideoFilePath);
                        var remoteFilePath = _vCloudClientManager.MessageCenter.UploadFile(fileToUpload);
                        // When registration returns false, nothing is removed, so the item stays
                        // in the cache, the store and the list.
                        if (_vCloudClientManager.Remedical.UploadConsulationImages(videFile.ConsultationId, videFile.PatientInfo, VidType.Video, remoteFilePath))
                        {
                            Logger.WriteLineInfo("Video Upload Sucessfull,Id:" + videFile.DataId + ",patientName:" + videFile.PatientInfo.PatientName);
                            IList<LocalRemedicalRecordImage> toDelLocalRemedicalRecordImages = new List<LocalRemedicalRecordImage>();
                            localSumbitRemedicalRecordImagesChache.Remove(localSumbitRemedicalRecordImagesChache.FirstOrDefault(a => a.Id == videFile.DataId));
                            toDelLocalRemedicalRecordImages.Add(videFile.localRemedicalRecord);
                            this.DeleteLocalRemedical(toDelLocalRemedicalRecordImages.ToList());
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors from reading, uploading or deleting are logged and swallowed, so one
                    // failed file does not stop the jobs queued after it.
                    Logger.WriteLineError($"Upload remote diagnosis files fail:{e}");
                }
                finally
                {
                    //结束上传
                    LocalRemedicalUploadStateChanged?.Invoke(this, new ConsulationDataUploadEventArgs(f.ConsultationId, f.DataId, false));
                }
                // Every path through the job returns true, whether the upload succeeded, a file
                // was missing or an exception was caught.
                return true;
            }, file);
        }

        /// <summary>
        /// Works like DeleteLocalRemedical: a null list does nothing, the store delete comes first,
        /// then list entries with matching Ids are removed.
        /// </summary>
        public void Delete(List<LocalExamImage> localExamImages)
        {
            if (localExamImages != null)
            {
                var removeIdList = localExamImages.Select(c => c.Id).ToList();
                _localDataManager.DeleteMany(localExamImages);
                // The ToList snapshot keeps Remove from changing the sequence that the loop is
                // reading.
                foreach (var localExamImage in _localExamImages.Where(c => removeIdList.Contains(c.Id)).ToList())
                {
                    _localExamImages.Remove(localExamImage);
                }
            }
        }
    }

    /// <summary>
    /// Holds the data every upload job needs; the image and video subclasses add the file paths
    /// that Upload checks and reads.
    /// </summary>
    internal abstract class LocalRemedicalUploadFile
    {
        public string ConsultationId { get; }
        public string DataId { get; }

        public PatientInfo PatientInfo { get; }

        public LocalRemedicalUploadFile(string id, string dataId, PatientInfo patientInfo)
        {
            // The first constructor argument becomes ConsultationId; UpLoadLocalRemedical passes
            // the item's ConsultationRecordId here.
            ConsultationId = id;
            DataId = dataId;
            // Upload uses this to register the file with the consultation and to log the patient
            // name after success.
            PatientInfo = patientInfo;
        }
    }
}
