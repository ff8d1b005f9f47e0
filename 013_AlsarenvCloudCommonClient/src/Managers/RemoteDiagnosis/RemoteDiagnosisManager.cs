/*
 * Keeps the client's view of remote consultations and relays every consultation operation to the
 * server-side remote diagnosis service, updating cached records only after the server reports
 * success. RefreshAppointmentsAsync and LoadMoreAppointmentsAsync fill the cached record list,
 * then queue background work that downloads server images and videos missing from the local store
 * and uploads local ones the server does not list yet. Selecting a record starts loading its
 * follow-up visits and evaluations and rebuilds the visible image and video lists from the local
 * store. Pushed images from the server arrive through a subscription made in the constructor and
 * removed on dispose, and most state changes are announced through events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network;
using Alsaren.IUS.Common.Setting;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels;
using Alsaren.vCloud.Common.Storage;
using Alsaren.vCloud.Common.Storage.Download;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis;

namespace Alsaren.vCloud.Common.Client.Managers.RemoteDiagnosis
{
    /// <summary>
    /// Besides the remote diagnosis contract, the class serves the main-page preload hook, which is
    /// empty here, and the cache hook, which empties the record, image and video lists.
    /// </summary>
    public class RemoteDiagnosisManager : ClientManager, IRemoteDiagnosisManager, ILoadDataBeforeShowMainPageManager, ICacheManager
    {
        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly ILocalDataManager _localDataManager;
        private readonly IPlatformManager _platformManager;
        private readonly IAccountManager _accountManager;
        /// <summary>
        /// Cached records for the current filter; every change to it is forwarded as
        /// ConsultationRecordsChanged through the callback given in the constructor.
        /// </summary>
        private NotificationList<ConsultationRecord> _consultationRecords;
        /// <summary>
        /// Images shown for the selected record; rebuilt from the local store whenever the
        /// selection changes and extended by captured, added or pushed images.
        /// </summary>
        private NotificationList<ConsultationRecordImage> _consultationImages;
        private NotificationList<ConsultationRecordVideo> _consultationVideos;
        /// <summary>
        /// Records whose download work is still queued; each record is added before its work is
        /// queued and removed in that work's finally block, so the list empties once every queued
        /// download has ended.
        /// </summary>
        private NotificationList<ConsultationRecord> _downloadingCousultationRecord;
        /// <summary>
        /// Backing field of SelectedConsultationRecord; assign through the property so the
        /// dependent loads and events run.
        /// </summary>
        private ConsultationRecord _selectedConsultationRecord;
        private TerminalScreenState _terminalScreenState;
        /// <summary>
        /// Supplied from outside by SetCheckScreenNumberFunction; until then GetScreenCount answers
        /// 0.
        /// </summary>
        private Func<int> _checkScreenNumber;
        /// <summary>
        /// Backing field of IfSubmitReportQC.
        /// </summary>
        private bool _ifSubmitReportQC;
        private bool _ifHaveBeenFollowedUp;
        private List<FollowUpVisitClientMessage> _followUpVisitRecords;
        private bool _evaluationSubmit;
        private List<ConsultationEvaluateClientMessage> _consultationEvaluations;
        private bool _ifHasEvaluationAlready;

        public event EventHandler<CollectionChangedArgs<ConsultationRecord>> ConsultationRecordsChanged;

        public event EventHandler SelectedConsultationRecordChanged;

        public event EventHandler<ConsultationRecord> ConsultationRecordUpdated;

        public event EventHandler<CollectionChangedArgs<ConsultationRecordImage>> ConsultationRecordImagesCollectionChanged;

        public event EventHandler<string> StartConsultation;

        public event EventHandler<CollectionChangedArgs<ConsultationRecordVideo>> ConsultationRecordVideosCollectionChanged;

        public event EventHandler ConsultationFinished;

        /// <summary>
        /// Raised on the main dispatcher by EndRecordingAtTheEndOfConsultation with the record
        /// folder path, the patient name and the recording start time, in that order.
        /// </summary>
        public event Action<string, string, string> EndRecordingAtTheEndOfConsultationEventHandler;

        /// <summary>
        /// Field initializers run before this body, so PageSize starts at 20 and is raised to 30
        /// only for an iPad login.
        /// </summary>
        public RemoteDiagnosisManager()
        {
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            // Each list is built with a callback, which is how list changes reach the public
            // collection-changed events below.
            _consultationRecords = new NotificationList<ConsultationRecord>(OnConsultationRecordChanged);
            _consultationImages = new NotificationList<ConsultationRecordImage>(ConsultationImageCollectionChangedCallback);
            _consultationVideos = new NotificationList<ConsultationRecordVideo>(ConsultationVideoCollectionChangedCallback);
            _downloadingCousultationRecord = new NotificationList<ConsultationRecord>(ConsultationDownloadingCollectionChangedCallback);
            // These two subscriptions are undone in OnDisposeManagedResource; adding another one
            // here needs a matching removal there.
            _vCloudClientManager.RemoteDiagnosis.PushImageReceived += OnPushImageReceived;
            _vCloudClientManager.RemoteDiagnosis.StartConsultation += OnStartConsultation;
            if (_platformManager.LoginSource == LoginSource.Ipad)
            {
                PageSize = 30;
            }
        }

        public event EventHandler DownFinished;

        /// <summary>
        /// Runs on every change to the downloading list, but raises DownFinished only when the
        /// change leaves the list empty, for example when the last queued download removes its
        /// record in its finally block.
        /// </summary>
        private void ConsultationDownloadingCollectionChangedCallback(object sender, CollectionChangedArgs<ConsultationRecord> e)
        {
            if (_downloadingCousultationRecord.Count <= 0)
            {
                DownFinished?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// These properties hand out the live lists as IEnumerable, so callers see later changes
        /// and must not assume a snapshot.
        /// </summary>
        public IEnumerable<ConsultationRecordImage> ConsultationRecordImages => _consultationImages;
        public IEnumerable<ConsultationRecordVideo> ConsultationRecordVideos => _consultationVideos;

        public IEnumerable<ConsultationRecord> DownloadingCousultationRecord => _downloadingCousultationRecord;

        public IEnumerable<ConsultationRecord> ConsultationRecords => _consultationRecords;

        protected override void OnDisposeManagedResource()
        {
            _vCloudClientManager.RemoteDiagnosis.PushImageReceived -= OnPushImageReceived;
            _vCloudClientManager.RemoteDiagnosis.StartConsultation -= OnStartConsultation;
        }

        /// <summary>
        /// Returns 0 when no counting function has been set; otherwise it calls the supplied
        /// function on every request, with no caching.
        /// </summary>
        public int GetScreenCount()
        {
            if (_checkScreenNumber == null)
            {
                return 0;
            }
            return _checkScreenNumber();
        }

        public void SetCheckScreenNumberFunction(Func<int> checkScreenNumber)
        {
            _checkScreenNumber = checkScreenNumber;
        }

        private void ConsultationImageCollectionChangedCallback(object sender, CollectionChangedArgs<ConsultationRecordImage> e)
        {
            ConsultationRecordImagesCollectionChanged?.Invoke(this, e);
        }

        private void OnConsultationRecordChanged(object sender, CollectionChangedArgs<ConsultationRecord> e)
        {
            ConsultationRecordsChanged?.Invoke(this, e);
        }

        private void ConsultationVideoCollectionChangedCallback(object sender, CollectionChangedArgs<ConsultationRecordVideo> e)
        {
            ConsultationRecordVideosCollectionChanged?.Invoke(this, e);
        }

        /// <summary>
        /// On a non-empty id from the server the record takes that id and the UnAppointMented state
        /// and is inserted at index 0, so it shows first; an empty id or an exception leaves the
        /// cache untouched and returns false.
        /// </summary>
        public async Task<bool> CreateAppointmentAsync(ConsultationRecord record)
        {
            try
            {
                var consultationId = await _vCloudClientManager.RemoteDiagnosis.CreateAppointmentAsync(record);
                if (!string.IsNullOrEmpty(consultationId))
                {
                    record.Id = consultationId;
                    record.State = ConsultationState.UnAppointMented;
                    _consultationRecords.Insert(0, record);
                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Create Appointment async Failed: {e}");
            }
            return false;
        }

        /// <summary>
        /// Failure is logged and turned into an empty list, so callers cannot tell a failed request
        /// from a server with no hospitals.
        /// </summary>
        public async Task<IEnumerable<OrganizationInfo>> GetHospitalsAsync()
        {
            try
            {
                return await _vCloudClientManager.RemoteDiagnosis.GetHospitalsAsync();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get Hospitals async Failed: {e}");
            }
            return new List<OrganizationInfo>();
        }

        public void LoadDataBeforeShowMainPage()
        {
        }

        /// <summary>
        /// Leaves the downloading list, the queued work and the selection as they are; only the
        /// three visible lists are emptied.
        /// </summary>
        public void ClearCache()
        {
            _consultationImages.Clear();
            _consultationRecords.Clear();
            _consultationVideos.Clear();
        }

        /// <summary>
        /// A BackgroundAdmin account fetches every record in one request (page size int.MaxValue)
        /// and has pending downloads cancelled before the request; any other role fetches only the
        /// first PageSize records. Filter, follow-up status and evaluate grade come from the
        /// matching properties.
        /// </summary>
        public async Task RefreshAppointmentsAsync()
        {
            List<ConsultationRecord> results = null;
            if (_accountManager.CurrentAccountDetail.ConsultationRoleType == ConsultationRoleType.BackgroundAdmin)
            {
                _downloadExecutor.Cancel();
                _downloadingCousultationRecord.Clear();
                results = await FindAppointmentsAsync(0, int.MaxValue, AppointmentFilter, FollowUpVisitStatus, EvaluateGrade);
            }
            else
            {
                results = await FindAppointmentsAsync(0, PageSize, AppointmentFilter, FollowUpVisitStatus, EvaluateGrade);
            }
            using (_consultationRecords.LockOnCollectionChanged())
            {
                // Pending downloads for the old list are cancelled before the list is replaced,
                // and the downloading list is cleared so entries from cancelled work do not stay.
                _downloadExecutor.Cancel();
                _downloadingCousultationRecord.Clear();
                _consultationRecords.Clear();
                // results is never null, because FindAppointmentsAsync returns an empty list on
                // failure; a failed fetch therefore leaves the cache empty rather than keeping old
                // records.
                _consultationRecords.AddRange(results);
                // Downloads are queued for the new records first; CheckLocalRemainData then queues
                // uploads on a background task, so both run after this method returns.
                DownloadConsulationDatas(results);
                CheckLocalRemainData(results);
            }
        }

        /// <summary>
        /// Appends without cancelling downloads already queued, so work for the new records lines
        /// up behind work for the earlier pages. startIndex is handed to FindAppointmentsAsync as
        /// its pageIndex argument unchanged.
        /// </summary>
        public async Task LoadMoreAppointmentsAsync(int startIndex)
        {
            var results = await FindAppointmentsAsync(startIndex, PageSize, AppointmentFilter, FollowUpVisitStatus, EvaluateGrade);
            using (_consultationRecords.LockOnCollectionChanged())
            {
                _consultationRecords.AddRange(results);
                DownloadConsulationDatas(results);
                CheckLocalRemainData(results);
            }
        }

        /// <summary>
        /// The same filter instance is returned by AppointmentFilter and passed to every fetch.
        /// </summary>
        private IClientConsultationRecordFilter appointmentFilter = new AppointmentFilter();
        /// <summary>
        /// Default page size for non-admin refreshes and for LoadMoreAppointmentsAsync; the
        /// constructor changes it to 30 for iPad logins.
        /// </summary>
        private int PageSize = 20;
        /// <summary>
        /// Records are passed through the iPad state override before being copied into the result,
        /// so callers and the cache only ever see overridden states; any exception is logged and
        /// the list, still empty at that point, is returned.
        /// </summary>
        private async Task<List<ConsultationRecord>> FindAppointmentsAsync(int pageIndex, int pageSize, IClientConsultationRecordFilter appointmentFilter, FollowUpVisitStatus followUpStatus, EvaluateGrade evaluateGrade)
        {
            var list = new List<ConsultationRecord>();
            try
            {
                var records = await _vCloudClientManager.RemoteDiagnosis.FindAppointments(pageIndex, pageSize, appointmentFilter, followUpStatus, evaluateGrade);
                UpdateConsultationRecordState(records);
                list.AddRange(records);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Create Appointment async Failed: {e}");
            }
            return list;
        }

        /// <summary>
        /// Failure is logged and answered with an empty list.
        /// </summary>
        public async Task<List<DoctorInfo>> FindDoctorsAsync()
        {
            try
            {
                return await _vCloudClientManager.RemoteDiagnosis.FindDoctors();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Create Appointment async Failed: {e}");
            }
            return new List<DoctorInfo>();
        }

        /// <summary>
        /// Unlike the other lookups this one returns null on failure, so callers must check for
        /// null before enumerating.
        /// </summary>
        public async Task<List<ConsultationRecord>> FindExportedConsultationsAsync(string doctorId, DateTime startTime, DateTime endTime)
        {
            try
            {
                return await _vCloudClientManager.RemoteDiagnosis.FindExportedConsultations(doctorId, startTime, endTime);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Create Appointment async Failed: {e}");
            }
            return null;
        }

        /// <summary>
        /// Looks in the cached list first and only then asks the server, blocking the calling
        /// thread until the answer arrives; a record found this way is returned but not added to
        /// the cache.
        /// </summary>
        public ConsultationRecord GetConsultationRecord(string id)
        {
            var record = _consultationRecords.FirstOrDefault(c => c.Id == id);
            if (record == null)
            {
                record = _vCloudClientManager.RemoteDiagnosis.FindConsultation(id).GetAwaiter().GetResult();
            }
            return record;
        }

        /// <summary>
        /// Failure is logged and answered with an empty list, the same as
        /// FindAllExpertsWithShiftsAsync below.
        /// </summary>
        public async Task<IEnumerable<UserProfile>> GetExpertsAsync(string hospitalId)
        {
            try
            {
                return await _vCloudClientManager.RemoteDiagnosis.GetExpertsAsync(hospitalId);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get Experts async Failed: {e}");
            }
            return new List<UserProfile>();
        }

        public async Task<IEnumerable<UserProfile>> FindAllExpertsWithShiftsAsync(string hospitalId)
        {
            try
            {
                return await _vCloudClientManager.RemoteDiagnosis.FindAllExpertsWithShiftsAsync(hospitalId);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get Experts async Failed: {e}");
            }
            return new List<UserProfile>();
        }

        /// <summary>
        /// The cached record changes only after the server accepts the new state, and the change is
        /// announced through ConsultationRecordUpdated; moving to WaitingForQC also removes the
        /// record's report upload info on iPad.
        /// </summary>
        public async Task<bool> UpdateConsultationStateAsync(string recordId, ConsultationState consultationState)
        {
            try
            {
                var result = await _vCloudClientManager.RemoteDiagnosis.UpdateRecordStateAysnc(recordId, consultationState);
                if (result)
                {
                    UpdateConsultationRecordState(recordId, consultationState, true);
                }

                return result;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Update consultation state Failed: {e}");
            }

            return false;
        }

        /// <summary>
        /// Works on CurrentConsultationRecordId, not on SelectedConsultationRecord; with no current
        /// id it returns false without contacting the server.
        /// </summary>
        public async Task<bool> UpdateSelectedConsultationRecordStateAsync(ConsultationState consultationState)
        {
            try
            {
                if (string.IsNullOrEmpty(CurrentConsultationRecordId))
                {
                    return false;
                }
                var result = await _vCloudClientManager.RemoteDiagnosis.UpdateRecordStateAysnc(CurrentConsultationRecordId, consultationState);
                if (result)
                {
                    UpdateConsultationRecordState(CurrentConsultationRecordId, consultationState, true);
                }

                return result;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Update consultation state Failed: {e}");
            }

            return false;
        }

        /// <summary>
        /// Blocking variant of UpdateConsultationStateAsync; besides updating the cached record it
        /// raises OnEvaluationsChangedHandler with the record id as sender.
        /// </summary>
        public bool UpdateConsultationState(string recordId, ConsultationState consultationState)
        {
            try
            {
                var result = _vCloudClientManager.RemoteDiagnosis.UpdateRecordState(recordId, consultationState);
                if (result)
                {
                    UpdateConsultationRecordState(recordId, consultationState);
                    OnEvaluationsChangedHandler?.Invoke(recordId, EventArgs.Empty);
                }

                return result;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Update consultation state Failed: {e}");
            }
            return false;
        }

        /// <summary>
        /// After server success the cached record, if present, gets the new time, the
        /// WaitingForConsultation state and an expert built from only the id and name passed in;
        /// true is returned even when the record is not cached.
        /// </summary>
        public async Task<bool> ArrangeConsultationAsync(string id, DateTime arrangeDt, string expertId, string expertName)
        {
            try
            {
                var rst = await _vCloudClientManager.RemoteDiagnosis.ArrangeConsultationAsync(id, arrangeDt, expertId);
                if (rst)
                {
                    var record = _consultationRecords.FirstOrDefault(a => a.Id == id);
                    if (record != null)
                    {
                        record.AppointmentTime = arrangeDt;
                        record.State = ConsultationState.WaitingForConsultation;
                        record.ExpertInfo = new DoctorInfo { Id = expertId, FullName = expertName };
                        RaiseConsultationRecordUpdated(record);
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Arrange Consultation async Failed: {e}");
            }
            return false;
        }

        /// <summary>
        /// After server success the cached record, if present, is marked Withdrawn and announced;
        /// true is returned even when the record is not cached.
        /// </summary>
        public async Task<bool> WithDrawConsultationAsync(string id)
        {
            try
            {
                var rst = await _vCloudClientManager.RemoteDiagnosis.WithDrawConsultationRecordAsync(id);
                if (rst)
                {
                    var record = _consultationRecords.FirstOrDefault(a => a.Id == id);
                    if (record != null)
                    {
                        record.State = ConsultationState.Withdrawn;
                        RaiseConsultationRecordUpdated(record);
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Arrange Consultation async Failed: {e}");
            }
            return false;
        }

        /// <summary>
        /// The image bytes come from the file
        /// &lt;AccountIdFolder&gt;/ConsultationRecords/&lt;CurrentConsultationRecordId&gt;/Images/&lt;id&gt;.jpg,
        /// not from the data argument; when that file does not exist nothing happens.
        /// </summary>
        public void AddConsultationRecordImage(string id, byte[] data)
        {
            var filePath = Path.Combine(_platformManager.AccountIdFolder, "ConsultationRecords", CurrentConsultationRecordId, "Images", id + ".jpg");
            if (File.Exists(filePath)) //jpg
            {
                var imageBytes = File.ReadAllBytes(filePath);
                var image = new ConsultationRecordImage(id, imageBytes, CurrentConsultationRecordId, _accountManager.CurrentAccountDetail.DisplayName)
                {
                    FileExtension = ".jpg"
                };
                // Only an image of the record that is both current and selected is shown and
                // queued for upload; the report editor copy below is sent in either case.
                if (CurrentConsultationRecordId == SelectedConsultationRecord?.Id)
                {
                    _consultationImages.Add(image);
                    Upload(new RemoteDiagnosisUploadImageFile(CurrentConsultationRecordId, id, _baseFolder));
                }
                var account = _accountManager.CurrentAccountDetail;
                if (!string.IsNullOrEmpty(account?.ReportEditorId))
                {
                    // Sent on a pool thread without waiting, so this method returns before the
                    // send finishes and its outcome is not reported back.
                    Task.Run(() =>
                    {
                        _vCloudClientManager.RemoteDiagnosis.SendConsultationImage(CurrentConsultationRecordId, imageBytes, id, "jpg",
                                    account.ReportEditorId, account.DisplayName);
                    });
                }
                else
                {
                    Logger.WriteLineInfo("No report editor when send consultation image");
                }
            }
        }

        /// <summary>
        /// Unlike AddConsultationRecordImage this adds the image to the visible list without
        /// checking the selection, stores it locally before queuing the upload, and sends the
        /// editor copy only when the account has a report editor id.
        /// </summary>
        public void AddCaptureConsultationImage(ConsultationRecordImage image)
        {
            _consultationImages.Add(image);
            _localDataManager.Store(image);
            Upload(new RemoteDiagnosisUploadImageFile(image.ConsultationRecordId, image.Id, _baseFolder));
            var account = _accountManager.CurrentAccountDetail;
            if (!string.IsNullOrEmpty(account?.ReportEditorId))
            {
                Task.Run(() =>
                {
                    _vCloudClientManager.RemoteDiagnosis.SendConsultationImage(image.ConsultationRecordId, image.ImageBytes, image.Id, "jpg",
                                account.ReportEditorId, account.DisplayName);
                });
            }
        }

        /// <summary>
        /// Returns the server's answer, or an empty string without contacting the server when the
        /// account has no report editor id; the image goes to the selected record, or to a null id
        /// when nothing is selected.
        /// </summary>
        public async Task<string> SendImageAsync(string id, byte[] data, string imageUploader)
        {
            var account = _accountManager.CurrentAccountDetail;
            if (!string.IsNullOrEmpty(account?.ReportEditorId))
            {
                return await _vCloudClientManager.RemoteDiagnosis.SendConsultationImageAsync(SelectedConsultationRecord?.Id, data, id, "jpg",
                                account.ReportEditorId, imageUploader);
            }
            else
            {
                Logger.WriteLineError($"{nameof(RemoteDiagnosisManager)}" +
                    " didn't do send image since no report editor id");
            }
            return string.Empty;
        }

        /// <summary>
        /// TerminalLiveScreenStateChanged is raised only when the value actually changes.
        /// </summary>
        public TerminalScreenState TerminalScreenState
        {
            get => _terminalScreenState;
            set
            {
                if (_terminalScreenState != value)
                {
                    _terminalScreenState = value;
                    TerminalLiveScreenStateChanged?.Invoke(this, _terminalScreenState);
                }
            }
        }
        public event EventHandler<TerminalScreenState> TerminalLiveScreenStateChanged;

        /// <summary>
        /// Only a video of the record that is both current and selected is added and queued;
        /// otherwise the call does nothing. The upload step reads the video from files under
        /// _baseFolder, not from data.
        /// </summary>
        public void AddConsultationRecordVideo(string id, byte[] data)
        {
            if (CurrentConsultationRecordId == SelectedConsultationRecord?.Id)
            {
                var video = new ConsultationRecordVideo(id, data, CurrentConsultationRecordId, _accountManager.CurrentAccountDetail.DisplayName);

                _consultationVideos.Add(video);

                Upload(new RemoteDiagnosisUploadVideoFile(CurrentConsultationRecordId, id, _baseFolder));
            }
        }


        /// <summary>
        /// 用这个事件通知会诊按钮当前会诊状态
        /// </summary>
        public event EventHandler<ConsulationDataUploadEventArgs> ConsulationDataUploadStateChanged;

        /// <summary>
        /// Both lookups query the local store by record id and do not touch the visible lists.
        /// </summary>
        public IEnumerable<ConsultationRecordImage> GetConsultationImages(string recordId)
        {
            return _localDataManager.GetMany<ConsultationRecordImage>(i => i.ConsultationRecordId == recordId);
        }

        public IEnumerable<ConsultationRecordVideo> GetConsultationVideos(string recordId)
        {
            return _localDataManager.GetMany<ConsultationRecordVideo>(i => i.ConsultationRecordId == recordId);
        }

        /// <summary>
        /// A record in WaitingForQC is refused before the server is asked; an id missing from the
        /// cache makes the State access throw, which the catch turns into false, again without a
        /// server call.
        /// </summary>
        public async Task<bool> DeleteConsultationAsync(string id)
        {
            try
            {
                var record = _consultationRecords.FirstOrDefault(a => a.Id == id);
                if (record.State == ConsultationState.WaitingForQC)
                {
                    return false;//质控状态的数据无法删除
                }
                if (await _vCloudClientManager.RemoteDiagnosis.DeleteConsultationRecordAsync(id))
                {
                    // The record leaves the cache only after the server confirms the delete.
                    _consultationRecords.Remove(record);
                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Delete Consultation async Failed: {e}");
            }

            return false;
        }


        /// <summary>
        /// No exception handling here, so server errors reach the caller.
        /// </summary>
        public async Task<bool> UpdateConsultationFile(string consultationId, List<ConsultationFileMaterial> consultationImagingMaterials, List<ConsultationFileMaterial> consultationPDFDatas)
        {
            return await _vCloudClientManager.RemoteDiagnosis.UpdateConsultationFile(consultationId, consultationImagingMaterials, consultationPDFDatas);
        }
        public async Task<IEnumerable<ConsultationFileMaterial>> GetPreFileItems(string consultationId)
        {
            var items = await _vCloudClientManager.RemoteDiagnosis.GetPreFileItems(consultationId);
            if (items != null)
            {
                // Select is lazy, so each image item (FileType 0) is downloaded while the result
                // is enumerated, again on every enumeration; any other FileType is marked as a PDF
                // and carries no image data.
                return items.Select(f => new ConsultationFileMaterial() { Name = f.FileName, Url = f.OriginalFileUrl, ImageData = (f.FileType == 0) ? DownloadHelper.GetFile(f.OriginalFileUrl, fileCacchePath: "", null, null).GetBytes() : null, IsPdf = (f.FileType == 0) ? false : true });
            }
            else
            {
                return new List<ConsultationFileMaterial>();
            }
        }
        /// <summary>
        /// Returns the server result, or false when an exception is thrown. The
        /// cached record is overwritten field by field so that existing references to it see the
        /// update.
        /// </summary>
        public async Task<bool> UpdateAppointmentAsync(string id, ConsultationRecord record)
        {
            try
            {
                var result = await _vCloudClientManager.RemoteDiagnosis.UpdateAppointmentAsync(id, record);
                if (result)
                {
                    // When the record is not cached, the server result is still returned without
                    // any local update; the record's Id is never copied over.
                    var consultationRecord = _consultationRecords.FirstOrDefault(a => a.Id == id);
                    if (consultationRecord != null)
                    {
                        consultationRecord.PatientName = record.PatientName;
                        consultationRecord.PatientGenderType = record.PatientGenderType;
                        consultationRecord.PatientAge = record.PatientAge;
                        consultationRecord.PatientBirthday = record.PatientBirthday;
                        consultationRecord.PatientID = record.PatientID;
                        consultationRecord.PatientContactInfo = record.PatientContactInfo;
                        consultationRecord.PatientPastHistory = record.PatientPastHistory;
                        consultationRecord.PatientDiagnosis = record.PatientDiagnosis;
                        consultationRecord.ExpertInfo = record.ExpertInfo;
                        consultationRecord.TerminalInfo = record.TerminalInfo;
                        consultationRecord.CentralHospital = record.CentralHospital;
                        consultationRecord.AppointmentTime = record.AppointmentTime;
                        consultationRecord.CheckPoint = record.CheckPoint;
                        consultationRecord.State = record.State;
                        consultationRecord.ScanDoctor = record.ScanDoctor;
                        RaiseConsultationRecordUpdated(consultationRecord);
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Delete Consultation async Failed: {e}");
            }

            return false;
        }

        /// <summary>
        /// Runs only on a reference change; follow-up visits and evaluations start loading without
        /// being awaited and arrive later through their own events, while the changed event and the
        /// image and video rebuild run immediately. A null selection still starts both loads with a
        /// null id.
        /// </summary>
        public ConsultationRecord SelectedConsultationRecord
        {
            get => _selectedConsultationRecord;
            set
            {
                if (_selectedConsultationRecord != value)
                {
                    _selectedConsultationRecord = value;
                    GetFollowUpVisitRecords();
                    GetEvaluations();
                    OnSelectedConsultationRecordChanged();
                    UpdateSelectedConsultationImagesAndVideos();
                }
            }
        }

        /// <summary>
        /// An id not found in the cached list leaves the selection unchanged.
        /// </summary>
        public void SetSelectedConsultationRecord(string consultationRecordId)
        {
            var rec = _consultationRecords.FirstOrDefault(a => a.Id == consultationRecordId);
            if (rec != null)
            {
                SelectedConsultationRecord = rec;
            }
        }

        public void RaiseConsultationFinished()
        {
            ConsultationFinished?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Set from outside and independent of the selection; the image and video add methods act
        /// only when it equals the selected record's id, and
        /// UpdateSelectedConsultationRecordStateAsync uses it as its target.
        /// </summary>
        public string CurrentConsultationRecordId { get; set; }

        public IClientConsultationRecordFilter AppointmentFilter => appointmentFilter;

        public IntPtr CurrentConferenceWindowHandle { get; set; }

        private void RaiseConsultationRecordUpdated(ConsultationRecord consultationRecord)
        {
            ConsultationRecordUpdated?.Invoke(this, consultationRecord);
        }

        /// <summary>
        /// Only iPad logins keep report upload info, so other platforms do nothing here.
        /// </summary>
        private void DeleteReportUploadInfo(string consultationRecordId)
        {
            var manager = AppManager.Instance.GetManager<IConsultationReportManager>();
            if (_platformManager.LoginSource == LoginSource.Ipad)
            {
                manager.ReportUploader.DeleteUploadInfo(consultationRecordId);
            }
        }

        /// <summary>
        /// On iPad, a record whose report upload info still exists is shown as Finished whatever
        /// state the server sent; other platforms keep server states unchanged.
        /// </summary>
        private void UpdateConsultationRecordState(IEnumerable<ConsultationRecord> consultationRecords)
        {
            var manager = AppManager.Instance.GetManager<IConsultationReportManager>();
            if (_platformManager.LoginSource == LoginSource.Ipad)
            {
                foreach (var record in consultationRecords)
                {
                    var uploadInfo = manager.ReportUploader.GetUploadInfo(record.Id);
                    if (uploadInfo != null)
                    {
                        record.State = ConsultationState.Finished;//已完成但未上传报告
                    }
                }
            }
        }

        /// <summary>
        /// For WaitingForQC the upload info is removed first, since the check above would otherwise
        /// keep presenting the record as Finished on later fetches.
        /// </summary>
        private void UpdateConsultationRecordState(string recordId, ConsultationState consultationState, bool isRaiseConsultationRecordUpdated = true)
        {
            if (consultationState == ConsultationState.WaitingForQC)
            {
                DeleteReportUploadInfo(recordId);
            }
            var record = _consultationRecords.FirstOrDefault(r => r.Id == recordId);
            if (record != null)
            {
                record.State = consultationState;
                if (isRaiseConsultationRecordUpdated)
                {
                    RaiseConsultationRecordUpdated(record);
                }
            }
        }

        private void OnStartConsultation(object sender, string e)
        {
            StartConsultation?.Invoke(this, e);
        }

        public bool IsConsultating { get; set; }

        /// <summary>
        /// Each pushed image is processed by _createImageSequenceExecutor; data is the same image
        /// object passed as the work item.
        /// </summary>
        private void OnPushImageReceived(object sender, ConsultationRecordImage image)
        {
            _createImageSequenceExecutor.Add(data =>
            {
                var imageDirectory = Path.Combine(_platformManager.AccountIdFolder, "ConsultationRecords", data.ConsultationRecordId, "Images");
                var filePath = Path.Combine(imageDirectory, data.Id + ".jpg");
                try
                {
                    // An image whose jpg already exists under the record's Images folder is taken
                    // as handled and skipped, so a repeated push stores nothing twice.
                    if (File.Exists(filePath))
                    {
                        Logger.WriteLineWarn(imageDirectory + " already exist");
                        return false;
                    }
                    // The image is shown only when its record is selected, but it is stored
                    // locally and mapped with an empty token in every case, so it shows up when
                    // that record is selected later.
                    if (SelectedConsultationRecord?.Id == data.ConsultationRecordId)
                    {
                        _consultationImages.Add(image);
                    }
                    Logger.WriteLineInfo(imageDirectory + " stored");
                    _localDataManager.Store(image);
                    StoreLocalMapping(image.ConsultationRecordId, data.Id, "", ConsulationDataType.Image, image.UserName);
                    return true;
                }
                catch (Exception e)
                {
                    Logger.WriteLineError("Create Consultation Image Fail:" + e);
                }

                return false;
            }, image);
        }

        private void OnSelectedConsultationRecordChanged()
        {
            SelectedConsultationRecordChanged?.Invoke(this, EventArgs.Empty);
        }

        public string ExportFilePath { get; set; }

        public bool IsExpert { get; set; }
        public event EventHandler OnSubmitReportQCHandler;
        /// <summary>
        /// OnSubmitReportQCHandler fires on every assignment, even when the value is unchanged,
        /// with the bool value itself as sender.
        /// </summary>
        public bool IfSubmitReportQC
        {
            get
            {
                return _ifSubmitReportQC;
            }
            set
            {
                if (_ifSubmitReportQC != value)
                {
                    _ifSubmitReportQC = value;
                }
                OnSubmitReportQCHandler?.Invoke(value, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Both lists are emptied first, so a null selection leaves them empty; otherwise they are
        /// refilled from the local store for the selected id.
        /// </summary>
        private void UpdateSelectedConsultationImagesAndVideos()
        {
            _consultationImages.Clear();
            _consultationVideos.Clear();
            if (_selectedConsultationRecord != null)
            {
                var selectedId = SelectedConsultationRecord.Id;
                var images = _localDataManager.GetMany<ConsultationRecordImage>(i => i.ConsultationRecordId == selectedId);
                foreach (var item in images)
                {
                    // The uploader name comes first from the graphic info whose token id equals
                    // the item id; when none matches, the local mapping whose LocalDataId equals
                    // the item id is used. GraphicInfos must not be null here, and the mapping
                    // query is repeated for each item.
                    var username = SelectedConsultationRecord.GraphicInfos.FirstOrDefault(f => new FileTokenInfo(f.GraphicToken)?.TokenId == item.Id)?.UserName;
                    username = username == null ? _localDataManager.GetMany<ConsulationDataMapping>(c => c.Id == selectedId).ToList().FirstOrDefault(c => c.LocalDataId == item.Id)?.UserName : username;
                    item.UserName = username;
                }
                _consultationImages.AddRange(images);

                var videos = _localDataManager.GetMany<ConsultationRecordVideo>(i => i.ConsultationRecordId == selectedId);
                foreach (var item in videos)
                {
                    var username = SelectedConsultationRecord.GraphicInfos.FirstOrDefault(f => new FileTokenInfo(f.GraphicToken)?.TokenId == item.Id)?.UserName;
                    username = username == null ? _localDataManager.GetMany<ConsulationDataMapping>(c => c.Id == selectedId).ToList().FirstOrDefault(c => c.LocalDataId == item.Id)?.UserName : username;
                    item.UserName = username;
                }
                _consultationVideos.AddRange(videos);
            }
        }

        /// <summary>
        /// Processes pushed images, set up in OnPushImageReceived.
        /// </summary>
        private readonly SequenceExecutor<ConsultationRecordImage> _createImageSequenceExecutor = new SequenceExecutor<ConsultationRecordImage>("CreateConsultationRecordImage");

        #region Report/ReportQCManager
        public DoctorVersionInfo CheckDoctorVersion(string doctorId)
        {
            return _vCloudClientManager.RemoteDiagnosis.CheckDoctorVersion(doctorId);
        }

        /// <summary>
        /// On success the quality type is written to the selected record, so a selection must exist
        /// at that point.
        /// </summary>
        public async Task<bool> UpdateReportQualtityState(string examId, ConsultationState consultationStatus, QualityType qualityType)
        {
            var result = await _vCloudClientManager.RemoteDiagnosis.UpdateReportQualtityState(examId, consultationStatus, qualityType);
            if (result)
            {
                SelectedConsultationRecord.QualityType = qualityType;
            }
            return result;
        }
        #endregion

        #region Upload&Backup&DownLoad
        /// <summary>
        /// Drops pending download work and the downloading list, then queues every cached record
        /// again; a caller watching DownFinished will see it again once the new work ends.
        /// </summary>
        public void AgainDownloadConsulationDatas()
        {
            _downloadExecutor.Cancel();
            _downloadingCousultationRecord.Clear();
            DownloadConsulationDatas(_consultationRecords.ToList());
        }

        /// <summary>
        /// Gates Upload, DownloadConsulationDatas and CheckLocalRemainData together; when false
        /// none of them queues anything.
        /// </summary>
        private bool _needAutoUpload = true;

        private readonly SequenceExecutor<RemoteDiagnosisUploadFile> _uploadExecutor =
            new SequenceExecutor<RemoteDiagnosisUploadFile>("UploadSavedFiles");

        /// <summary>
        /// ConsulationDataUploadStateChanged is raised with true before the file is queued and with
        /// false from the finally block, so each queued file produces one start and one end
        /// notification, even when its files are missing or the upload throws.
        /// </summary>
        private void Upload(RemoteDiagnosisUploadFile file)
        {
            if (!_needAutoUpload)
            {
                return;
            }
            ConsulationDataUploadStateChanged?.Invoke(this, new ConsulationDataUploadEventArgs(file.ConsultationId, file.DataId, true));
            _uploadExecutor.Add(f =>
            {
                try
                {
                    if (f is RemoteDiagnosisUploadImageFile imageFile)
                    {
                        // A missing source file is logged and the item counted as done; it is not
                        // queued again.
                        if (!File.Exists(imageFile.ImageFilePath))
                        {
                            Logger.WriteLineWarn("Image File not exist!");
                            return true;
                        }
                        var imageContent = File.ReadAllBytes(imageFile.ImageFilePath);

                        string imageToken = _vCloudClientManager.MessageCenter.UploadFile(imageContent);
                        var result = _vCloudClientManager.RemoteDiagnosis.UploadConsultationImages(imageFile.ConsultationId, imageToken, _accountManager.CurrentAccountDetail.DisplayName);
                        Logger.WriteLineInfo($"RemoteDiagnosisManager Upload success:{result},imageFile.ConsultationId:{imageFile.ConsultationId},imageToken:{imageToken}");
                        // The mapping is stored only after the server accepts the image, so
                        // CheckLocalRemainData will not queue the same image again once it appears
                        // in the mappings.
                        if (result)
                        {
                            StoreLocalMapping(imageFile.ConsultationId, imageFile.DataId, imageToken, ConsulationDataType.Image, _accountManager.CurrentAccountDetail.DisplayName);
                        }
                    }
                    else if (f is RemoteDiagnosisUploadVideoFile videoFile)
                    {
                        if (!File.Exists(videoFile.VideoFilePath))
                        {
                            Logger.WriteLineWarn("Video File not exist!");
                            return true;
                        }
                        // The preview file must exist for the upload to go ahead, yet only the
                        // video itself is uploaded and the preview token is sent empty.
                        if (!File.Exists(videoFile.PreviewFilePath))
                        {
                            Logger.WriteLineWarn("Preview File not exist!");
                            return true;
                        }
                        var videoContent = File.ReadAllBytes(videoFile.VideoFilePath);

                        string videoToken = _vCloudClientManager.MessageCenter.UploadFile(videoContent);

                        if (_vCloudClientManager.RemoteDiagnosis.UploadConsulationVideos(videoFile.ConsultationId, new VideoTokenInfo
                        {
                            VideoToken = videoToken,
                            PreviewToken = string.Empty
                        }, _accountManager.CurrentAccountDetail.DisplayName))
                        {
                            Logger.WriteLineInfo($"RemoteDiagnosisManager Upload videFile.ConsultationId:{videoFile.ConsultationId},imageToken:{videoToken}");
                            StoreLocalMapping(videoFile.ConsultationId, videoFile.DataId, videoToken, ConsulationDataType.Video, _accountManager.CurrentAccountDetail.DisplayName);
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"Upload remote diagnosis files fail:{e}");
                }
                finally
                {
                    ConsulationDataUploadStateChanged?.Invoke(this, new ConsulationDataUploadEventArgs(f.ConsultationId, f.DataId, false));
                }
                return true;
            }, file);
        }

        /// <summary>
        /// Mappings link a local image or video id to the id parsed from its server token, and are
        /// keyed by the record id so every mapping of a record can be fetched with c.Id ==
        /// recordId.
        /// </summary>
        private void StoreLocalMapping(string recordId, string localDataId, string imageToken, ConsulationDataType type, string imageUploader = "")
        {
            var mapping = new ConsulationDataMapping();
            mapping.Id = IdHelper.Generate<string>();
            mapping.Id = recordId;
            mapping.LocalDataId = localDataId;
            var remoteFileToken = new FileTokenInfo(imageToken);
            mapping.RemoteDataId = remoteFileToken.TokenId;
            mapping.DataType = type;
            mapping.UserName = imageUploader;
            _localDataManager.Store(mapping);
        }

        /// <summary>
        /// Processes the per-record download work queued in DownloadConsulationDatas;
        /// AgainDownloadConsulationDatas and RefreshAppointmentsAsync cancel it.
        /// </summary>
        private readonly SequenceExecutor<ConsultationRecord> _downloadExecutor = new SequenceExecutor<ConsultationRecord>("DownloadServerFiles");

        /// <summary>
        /// BlindReview accounts never download. Each record enters the downloading list before its
        /// work is queued, which keeps DownFinished from firing until that work has ended.
        /// </summary>
        private void DownloadConsulationDatas(List<ConsultationRecord> records)
        {
            if (!_needAutoUpload)
            {
                return;
            }
            if (_accountManager.CurrentAccountDetail.ConsultationRoleType == ConsultationRoleType.BlindReview)
            {
                return;
            }

            foreach (var record in records)
            {
                _downloadingCousultationRecord.Add(record);
                _downloadExecutor.Add(r =>
                {
                    try
                    {
                        var consulationId = r.Id;
                        var mappings = _localDataManager.GetMany<ConsulationDataMapping>(c => c.Id == consulationId).ToList();
                        var consulationImages = _localDataManager.GetMany<ConsultationRecordImage>(i => i.ConsultationRecordId == consulationId).ToList();
                        var tokenIds = r.GraphicInfos;
                        if (tokenIds.Any())
                        {
                            foreach (var token in tokenIds)
                            {
                                // A graphic token counts as present locally when a local image has
                                // its token id as its own id, or a mapping has it as RemoteDataId.
                                // Example: token id A with local image A syncs A's uploader; a
                                // mapping A→B syncs image B; neither leads to a download.
                                var data = consulationImages?.FirstOrDefault(f => f.Id == new FileTokenInfo(token.GraphicToken)?.TokenId);
                                var mappingFile = mappings?.FirstOrDefault(f => f.RemoteDataId == new FileTokenInfo(token.GraphicToken)?.TokenId);
                                if (data == null && mappingFile == null)
                                {
                                    // GraphicType 1 is stored as a .fvid video, any other type as
                                    // a .jpg image, both with the token id as their id; an empty
                                    // download stores nothing.
                                    var file = DownLoadFile(token.GraphicToken);
                                    if (file.Any())
                                    {
                                        var fileteken = new FileTokenInfo(token.GraphicToken);
                                        var id = fileteken.TokenId;
                                        if (token.GraphicType == 1)
                                        {
                                            var video = new ConsultationRecordVideo(id, file, consulationId, token.UserName)
                                            {
                                                FileExtension = ".fvid"
                                            };
                                            _localDataManager.Store(video);
                                        }
                                        else
                                        {
                                            var image = new ConsultationRecordImage(id, file, consulationId, token.UserName)
                                            {
                                                FileExtension = ".jpg"
                                            };
                                            _localDataManager.Store(image);
                                        }
                                    }
                                }
                                else
                                {
                                    if (data == null)
                                    {
                                        data = consulationImages?.FirstOrDefault(f => f.Id == mappingFile.LocalDataId);
                                        if (data == null)
                                        {
                                            continue;//数据过滤可能有问题
                                        }
                                    }
                                    // Only the in-memory copy gets the token's uploader name;
                                    // nothing is stored again here.
                                    if (token.UserName != data.UserName)
                                    {
                                        data.UserName = token.UserName;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"Download remote diagnosis files fail:{r.Id},{e}");
                    }
                    finally
                    {
                        // Runs after success, failure or a skipped entry, so the record always
                        // leaves the downloading list and the last removal triggers DownFinished.
                        _downloadingCousultationRecord.Remove(r);
                    }

                    return true;
                }, record);
            }
        }

        /// <summary>
        /// Download cache folder under the application base directory, created when missing. A
        /// ByteBuffer is read directly; a FileBuffer is read whole and its file deleted; any other
        /// result gives an empty array.
        /// </summary>
        private byte[] DownLoadFile(string token)
        {
            var appDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DownloadFileCacheFolder");
            if (!Directory.Exists(appDir))
            {
                Directory.CreateDirectory(appDir);
            }
            var data = new byte[0];
            var buffer = DownloadHelper.GetFile(token, fileCacchePath: appDir);
            if (buffer is ByteBuffer bytebuffer)
            {
                data = bytebuffer.GetBytes();
            }
            else if (buffer is FileBuffer filebuffer)
            {
                data = filebuffer.ReadBytes(0, filebuffer.Size);
                filebuffer.DeleteFile();
                Logger.WriteLineWarn(" Get file size large than 4M(DownLoadPreviewImage) tokenId " + token + " ,it shoud be fileBuffer");
            }
            return data;
        }

        /// <summary>
        /// BlindReview accounts are skipped. The scan runs on a pool thread, so callers return
        /// before any upload is queued.
        /// </summary>
        private void CheckLocalRemainData(List<ConsultationRecord> list)
        {
            //屏蔽上传功能
            if (!_needAutoUpload)
            {
                return;
            }
            if (_accountManager.CurrentAccountDetail.ConsultationRoleType == ConsultationRoleType.BlindReview)
            {
                return;
            }
            Task.Run(() =>
            {
                foreach (var record in list)
                {
                    string consulationId = record.Id;
                    var mappings = _localDataManager.GetMany<ConsulationDataMapping>(c => c.Id == consulationId).ToList().ConvertAll(c => c.LocalDataId);
                    var consulationImages = _localDataManager.GetMany<ConsultationRecordImage>(i => i.ConsultationRecordId == consulationId).ToList().ConvertAll(i => i.Id);
                    var remoteImageTokeIds = record.ImageTokens.Select(c => new FileTokenInfo(c)?.TokenId);
                    // A local image is queued for upload when its id is neither among the ids
                    // parsed from the record's ImageTokens nor a LocalDataId of any mapping.
                    // Example: local A, B, C; server A; mapping B; only C is uploaded. The list
                    // keeps the name needDownloadImageTokens but holds upload candidates.
                    var needDownloadImageTokens = consulationImages.Where(c => !remoteImageTokeIds.Contains(c) && !mappings.Contains(c)).ToList();
                    foreach (var item in needDownloadImageTokens)
                    {
                        Upload(new RemoteDiagnosisUploadImageFile(consulationId, item, _baseFolder));
                    }

                    var remoteVideoTokens = record.VideoTokens.Select(c => new FileTokenInfo(c.VideoToken)?.TokenId);
                    // Videos follow the same rule, compared against ids parsed from VideoTokens
                    // and the same mapping ids.
                    var needDownloadVideoTokens = _localDataManager.GetMany<ConsultationRecordVideo>(i => i.ConsultationRecordId == consulationId).ToList().ConvertAll(i => i.Id).Where(c => !remoteVideoTokens.Contains(c) && !mappings.Contains(c)).ToList();
                    foreach (var item in needDownloadVideoTokens)
                    {
                        Upload(new RemoteDiagnosisUploadVideoFile(consulationId, item, _baseFolder));
                    }
                }
            });
        }

        /// <summary>
        /// Lists the .fvid files in the record's Videos folder as names without the extension, for
        /// example "a.fvid" becomes "a"; a missing folder gives an empty list.
        /// </summary>
        private List<string> GetVideoFiles(string consultationId)
        {
            var folder = Path.Combine(_baseFolder, consultationId, "Videos");
            if (!Directory.Exists(folder))
            {
                return new List<string>();
            }
            var dir = new DirectoryInfo(folder);
            var files = dir.GetFiles();
            return files.Where(f => f.Extension == ".fvid").Select(f => f.Name.Replace(f.Extension, "")).ToList();
        }

        /// <summary>
        /// Computed on each access, so it follows the current account folder.
        /// </summary>
        private string _baseFolder => Path.Combine(_platformManager.AccountIdFolder, "ConsultationRecords");

        /// <summary>
        /// True while upload work is waiting or running in _uploadExecutor.
        /// </summary>
        public bool IsUploadingConsulationData()
        {
            return _uploadExecutor.WorkerCount > 0 || _uploadExecutor.GetExecutingStatus();
        }

        #endregion

        /// <summary>
        /// Returns a materialized list from the local store, unlike GetConsultationImages which
        /// returns the query result.
        /// </summary>
        public List<ConsultationRecordImage> GetSpecifiedImageFile(string id)
        {
            return _localDataManager.GetMany<ConsultationRecordImage>(i => i.ConsultationRecordId == id).ToList();
        }

        public List<ConsultationRecordVideo> GetSpecifiedVideoFile(string id)
        {
            return _localDataManager.GetMany<ConsultationRecordVideo>(i => i.ConsultationRecordId == id).ToList();
        }

        public event Action<bool> IsRecording;
        /// <summary>
        /// These only relay the flags to subscribers; no state is kept here.
        /// </summary>
        public void SetIsRecording(bool isRecording)
        {
            IsRecording?.Invoke(isRecording);
        }
        public event Action<bool> IsPauseRecord;
        public void SetIsPause(bool isPause)
        {
            IsPauseRecord?.Invoke(isPause);
        }

        #region Follow-Up&Evaluate
        /// <summary>
        /// The follow-up and evaluation methods pass straight to the server service without
        /// exception handling, so errors reach the caller, unlike the record methods above.
        /// </summary>
        public async Task<bool> SetNeedFollowUpVisit(string consultationRecordId, bool isNeed)
        {
            return await _vCloudClientManager.RemoteDiagnosis.SetNeedFollowUpVisit(consultationRecordId, isNeed);
        }

        public async Task<bool> SetFollowUpVisitStatus(string consultationRecordId, FollowUpVisitStatus followUpVisitStatus)
        {
            return await _vCloudClientManager.RemoteDiagnosis.SetFollowUpVisitStatus(consultationRecordId, followUpVisitStatus);
        }

        public async Task<bool> AddFollowUpVisitInfo(string consultationRecordId, string patientName, string patientPhone, string generalCase, string clinicalSituation, string doctor, DateTime occurredTime)
        {
            return await _vCloudClientManager.RemoteDiagnosis.AddFollowUpVisitInfo(consultationRecordId, patientName, patientPhone, generalCase, clinicalSituation, doctor, occurredTime);
        }

        public async Task<bool> DeleteFollowUpVisitInfo(List<string> ids)
        {
            return await _vCloudClientManager.RemoteDiagnosis.DeleteFollowUpVisitInfo(ids);
        }

        public async Task<List<FollowUpVisitClientMessage>> GetFollowUpVisitInfo(string consultationRecordId)
        {
            return await _vCloudClientManager.RemoteDiagnosis.GetFollowUpVisitInfo(consultationRecordId);
        }

        public async Task<bool> UpdateFollowUpVisitInfo(string id, string generalCase, string clinicalSituation)
        {
            return await _vCloudClientManager.RemoteDiagnosis.UpdateFollowUpVisitInfo(id, generalCase, clinicalSituation);
        }

        public async Task<string> GetConsulationInfoByRoomIdRequest(string roomId)
        {
            return await _vCloudClientManager.RemoteDiagnosis.GetConsulationInfoByRoomIdRequest(roomId);
        }

        public async Task<bool> AddConsultationEvaluate(string consultationRecordId, EvaluateGrade evaluateGrade, string feedback)
        {
            return await _vCloudClientManager.RemoteDiagnosis.AddConsultationEvaluate(consultationRecordId, evaluateGrade, feedback);
        }

        public async Task<bool> DeleteConsultationEvaluate(List<string> ids)
        {
            return await _vCloudClientManager.RemoteDiagnosis.DeleteConsultationEvaluate(ids);
        }

        public async Task<bool> UpdateConsultationEvaluate(string id, EvaluateGrade evaluateGrade, string feedback)
        {
            return await _vCloudClientManager.RemoteDiagnosis.UpdateConsultationEvaluate(id, evaluateGrade, feedback);
        }

        public async Task<List<ConsultationEvaluateClientMessage>> GetConsultationEvaluate(string id)
        {
            return await _vCloudClientManager.RemoteDiagnosis.GetConsultationEvaluate(id);
        }

        public async Task<List<ConsultationEvaluateClientMessage>> GetConsultationEvaluateByIds(List<string> ids)
        {
            return await _vCloudClientManager.RemoteDiagnosis.GetConsultationEvaluateByIds(ids);
        }

        /// <summary>
        /// OnFollowUpRecordsChangedHandler fires only on a reference change, with the new list as
        /// sender.
        /// </summary>
        public List<FollowUpVisitClientMessage> FollowUpVisitRecords
        {
            get
            {
                return _followUpVisitRecords;
            }
            set
            {
                if (_followUpVisitRecords != value)
                {
                    _followUpVisitRecords = value;
                    OnFollowUpRecordsChangedHandler?.Invoke(value, System.EventArgs.Empty);
                }
            }
        }
        public event EventHandler OnFollowUpRecordsChangedHandler;
        public event Action<bool, string> OnFollowUpStatusChangedHandler;
        public event Action<bool, string> OnEvaluationSubmited;
        public void ChangeFollowUpStatus(bool value, string consultationRecordId)
        {
            OnFollowUpStatusChangedHandler?.Invoke(value, consultationRecordId);
        }
        public void ChangeEvaluationType(bool value, string consultationRecordId)
        {
            OnEvaluationSubmited?.Invoke(value, consultationRecordId);
        }
        /// <summary>
        /// Called without awaiting from the selection setter; with no selection it asks for a null
        /// id, and the result replaces FollowUpVisitRecords.
        /// </summary>
        public async void GetFollowUpVisitRecords()
        {
            var records = await GetFollowUpVisitInfo(SelectedConsultationRecord?.Id);
            FollowUpVisitRecords = records;
        }

        /// <summary>
        /// OnEvaluationsChangedHandler fires only on a reference change, with the selected record's
        /// id as sender instead of this manager.
        /// </summary>
        public List<ConsultationEvaluateClientMessage> ConsultationEvaluations
        {
            get
            {
                return _consultationEvaluations;
            }
            set
            {
                if (_consultationEvaluations != value)
                {
                    _consultationEvaluations = value;
                    OnEvaluationsChangedHandler?.Invoke(SelectedConsultationRecord?.Id, EventArgs.Empty);
                }
            }
        }

        public event EventHandler OnEvaluationsChangedHandler;

        /// <summary>
        /// Returns true when the server gave a list, including an empty one, and false when it gave
        /// null.
        /// </summary>
        public async Task<bool> GetEvaluations()
        {
            var records = await GetConsultationEvaluate(SelectedConsultationRecord?.Id);
            ConsultationEvaluations = records;
            if (ConsultationEvaluations != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// These two values, with AppointmentFilter, are passed to every appointment fetch made by
        /// the refresh and load-more methods.
        /// </summary>
        public EvaluateGrade EvaluateGrade { get; set; }
        public FollowUpVisitStatus FollowUpVisitStatus { get; set; }
        #endregion
        /// <summary>
        /// The event is raised through the main dispatcher so that subscribers run on the main
        /// thread.
        /// </summary>
        public void EndRecordingAtTheEndOfConsultation(string recordFolderCachePath, string patientName, string startRecordTime)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                EndRecordingAtTheEndOfConsultationEventHandler?.Invoke(recordFolderCachePath, patientName, startRecordTime);
            });

        }

    }
}
