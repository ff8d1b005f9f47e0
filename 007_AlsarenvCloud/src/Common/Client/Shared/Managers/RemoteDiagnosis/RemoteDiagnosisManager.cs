/*
 * Keeps the client-side state for remote consultations: an observable list of consultation records
 * fetched page by page from the remote-diagnosis service, the record the user has selected, and
 * the images and videos that belong to that selection. Server calls go through the RemoteDiagnosis
 * member of the vCloud client manager. After a confirmed change the matching local record is
 * changed in place and ConsultationRecordUpdated is raised, while inserts, adds, clears and
 * removals reach listeners through list callbacks that forward to ConsultationRecordsChanged.
 * Changing the selection clears the media lists and refills them from the local data store. Images
 * that are pushed by the server, captured or read from the account folder are listed only when
 * their record is the selected one, and may be stored locally or sent to the report editor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Reports;
using Alsaren.vCloud.Protocol.Infrastructures;
using File = System.IO.File;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.RemoteDiagnosis
{
    /// <summary>
    /// Of the three interfaces, ILoadDataBeforeShowMainPageManager and ICacheManager are met by
    /// methods with empty bodies, so the real work is the consultation handling below.
    /// </summary>
    public class RemoteDiagnosisManager : IUS.Common.Client.ClientManager, Interfaces.IRemoteDiagnosisManager,
        Interfaces.ILoadDataBeforeShowMainPageManager, Interfaces.ICacheManager
    {
        /// <summary>
        /// Every server call below goes through its RemoteDiagnosis member, which also raises the
        /// PushImageReceived event subscribed in the constructor.
        /// </summary>
        private readonly Interfaces.IvCloudClientManager _vCloudClientManager;
        /// <summary>
        /// Local store for images and videos; it is queried by record id when the selection changes
        /// and written to for captured and pushed images.
        /// </summary>
        private readonly ILocalDataManager _localDataManager;
        /// <summary>
        /// Gives the login source, which sets the page size and decides whether report upload info
        /// is consulted, and the account folder under which image files are looked up.
        /// </summary>
        private readonly Common.Interfaces.IPlatformManager _platformManager;
        private readonly Interfaces.IAccountManager _accountManager;
        /// <summary>
        /// Backing list for ConsultationRecords; its callback re-raises every change as
        /// ConsultationRecordsChanged.
        /// </summary>
        private IUS.Common.NotificationList<ConsultationRecord> _consultationRecords;
        /// <summary>
        /// Holds only the media of the selected record, or of the record in progress when it
        /// matches the selection; it is rebuilt whenever the selection changes.
        /// </summary>
        private IUS.Common.NotificationList<ConsultationRecordImage> _consultationImages;
        private IUS.Common.NotificationList<ConsultationRecordVideo> _consultationVideos;
        private ConsultationRecord _selectedConsultationRecord;
        private TerminalScreenState _terminalScreenState;
        /// <summary>
        /// Stays null until SetCheckScreenNumberFunction is called, and GetScreenCount reports 0 in
        /// that case.
        /// </summary>
        private Func<int> _checkScreenNumber;
        /// <summary>
        /// Receives one work item per pushed image; an item returns true only when it created and
        /// stored a new image.
        /// </summary>
        private readonly SequenceExecutor<ConsultationRecordImage> _createImageSequenceExecutor = new SequenceExecutor<ConsultationRecordImage>("CreateConsultationRecordImage");
        /// <summary>
        /// 20 by default. The constructor raises it to 30 for PersonalComputer logins, which
        /// readonly allows because the assignment is in the constructor.
        /// </summary>
        private readonly int PageSize = 20;

        public event EventHandler<CollectionChangedArgs<ConsultationRecord>> ConsultationRecordsChanged;
        public event EventHandler SelectedConsultationRecordChanged;
        public event EventHandler<ConsultationRecord> ConsultationRecordUpdated;
        public event EventHandler<CollectionChangedArgs<ConsultationRecordImage>>
            ConsultationRecordImagesCollectionChanged;
        public event EventHandler<CollectionChangedArgs<ConsultationRecordVideo>>
            ConsultationRecordVideosCollectionChanged;
        public event EventHandler ConsultationFinished;
        public IUS.Common.INotificationList<ConsultationRecordImage> ConsultationRecordImages => _consultationImages;
        public IUS.Common.INotificationList<ConsultationRecordVideo> ConsultationRecordVideos => _consultationVideos;

        /// <summary>
        /// Assigning the same instance again does nothing. On a change,
        /// SelectedConsultationRecordChanged fires before the media lists are reloaded, so a
        /// handler that reads ConsultationRecordImages at that moment still sees the previous
        /// record's media. The reload that follows raises the image and video collection events.
        /// </summary>
        public ConsultationRecord SelectedConsultationRecord
        {
            get => _selectedConsultationRecord;
            set
            {
                if (_selectedConsultationRecord != value)
                {
                    _selectedConsultationRecord = value;
                    OnSelectedConsultationRecordChanged();
                    UpdateSelectedConsultationImagesAndVideos();
                }
            }
        }

        public string CurrentConsultationRecordId { get; set; }

        /// <summary>
        /// Returns the same filter instance every time; RefreshAppointments and
        /// LoadMoreAppointments send it to the server as it is.
        /// </summary>
        public IClientConsultationRecordFilter AppointmentFilter { get => appointmentFilter; }

        public event EventHandler<TerminalScreenState> TerminalLiveScreenStateChanged;

        /// <summary>
        /// The event fires only on a real change and carries the new value.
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

        /// <summary>
        /// ToList builds a new list on each read, so later inserts or removals do not touch a list
        /// a caller already holds. The record objects are shared, though, and the update methods
        /// change them in place.
        /// </summary>
        public IReadOnlyList<ConsultationRecord> ConsultationRecords => _consultationRecords.ToList();

        public bool IsConsultating { get; set; }

        public bool IsExpert { get; set; }

        private IClientConsultationRecordFilter appointmentFilter = new AppointmentFilter();
        private bool _isNeedUpdateRemoteDiagnosisPage = true;

        /// <summary>
        /// Collaborators are resolved from AppManager.Instance, so those managers must be
        /// registered before this one is created. The three lists exist before the push
        /// subscription is made, so a pushed image always finds them built.
        /// </summary>
        public RemoteDiagnosisManager()
        {
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<Interfaces.IvCloudClientManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _platformManager = AppManager.Instance.GetManager<Common.Interfaces.IPlatformManager>();
            _consultationRecords =
                new IUS.Common.NotificationList<ConsultationRecord>(OnConsultationRecordChanged,
                    IUS.Common.ImmutableEventExecutorLevel.Default);
            _consultationImages =
                new IUS.Common.NotificationList<ConsultationRecordImage>(ConsultationImageCollectionChangedCallback,
                    IUS.Common.ImmutableEventExecutorLevel.Default);
            _consultationVideos =
                new IUS.Common.NotificationList<ConsultationRecordVideo>(ConsultationVideoCollectionChangedCallback,
                    IUS.Common.ImmutableEventExecutorLevel.Default);
            // Paired with the unsubscribe in OnDisposeManagedResource.
            _vCloudClientManager.RemoteDiagnosis.PushImageReceived += OnPushImageReceived;
            if (_platformManager.LoginSource == LoginSource.PersonalComputer)
            {
                PageSize = 30;
            }
        }

        /// <summary>
        /// Removing the handler stops the service's event from keeping a reference to this manager
        /// and from calling into it after disposal.
        /// </summary>
        protected override void OnDisposeManagedResource()
        {
            _vCloudClientManager.RemoteDiagnosis.PushImageReceived -= OnPushImageReceived;
        }

        public int GetScreenCount()
        {
            if (_checkScreenNumber == null)
            {
                return 0;
            }
            else
            {
                return _checkScreenNumber();
            }
        }
        public void SetCheckScreenNumberFunction(Func<int> checkScreenNumber)
        {
            _checkScreenNumber = checkScreenNumber;
        }

        /// <summary>
        /// The three callbacks are handed to the NotificationLists in the constructor. They
        /// re-raise each change with this manager, not the list, as sender.
        /// </summary>
        private void ConsultationImageCollectionChangedCallback(object sender, CollectionChangedArgs<ConsultationRecordImage> e)
        {
            ConsultationRecordImagesCollectionChanged?.Invoke(this, e);
        }

        private void OnConsultationRecordChanged(object sender, CollectionChangedArgs<ConsultationRecord> e)
        {
            ConsultationRecordsChanged?.Invoke(this, e);
        }

        private void ConsultationVideoCollectionChangedCallback(object sender,
            CollectionChangedArgs<ConsultationRecordVideo> e)
        {
            ConsultationRecordVideosCollectionChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Only a non-empty id from the server counts as success. The record then takes that id and
        /// the Unhandled state and is inserted at index 0, so it is listed first and
        /// ConsultationRecordsChanged fires. A null or empty id, or an exception, gives false and
        /// leaves the list untouched.
        /// </summary>
        public async Task<bool> CreateAppointmentAsync(ConsultationRecord record)
        {
            try
            {
                string id = await _vCloudClientManager.RemoteDiagnosis.CreateAppointmentAsync(record);

                if (!string.IsNullOrEmpty(id))
                {
                    record.Id = id;
                    record.State = Alsaren.vCloud.Protocol.Infrastructures.ConsultationState.Unhandled;
                    _consultationRecords.Insert(0, record);
                    return true;
                }
            }
            catch (Exception e)
            {
                IUS.Common.Log.Logger.WriteLineError($"Create Appointment async Failed: {e}");
            }

            return false;
        }

        /// <summary>
        /// On any exception the error is logged and an empty list is returned, so callers never get
        /// null here.
        /// </summary>
        public async Task<IEnumerable<OrganizationInfo>> GetHospitalsAsync()
        {
            try
            {
                return await _vCloudClientManager.RemoteDiagnosis.GetHospitalsAsync();
            }
            catch (Exception e)
            {
                IUS.Common.Log.Logger.WriteLineError($"Get Hospitals async Failed: {e}");
            }

            return new List<OrganizationInfo>();
        }

        /// <summary>
        /// Both interface methods have empty bodies, so calling them has no effect.
        /// </summary>
        public void LoadDataBeforeShowMainPage()
        {

        }

        public void ClearCache()
        {


        }

        /// <summary>
        /// The first page is fetched before the list is touched, so the old records stay listed
        /// while the request runs. The clear and refill then happen inside the scope from
        /// LockOnCollectionChanged, which the using block releases. A failed fetch yields an empty
        /// list, so the refresh then leaves the list empty.
        /// </summary>
        public async Task RefreshAppointments()
        {
            List<ConsultationRecord> list = await FindAppointments(0, PageSize, AppointmentFilter);
            using (_consultationRecords.LockOnCollectionChanged())
            {
                _consultationRecords.Clear();
                _consultationRecords.AddRange(list);
            }
        }

        /// <summary>
        /// Appends without clearing; startIndex goes to the server as the first argument of
        /// FindAppointments. No duplicate check is made here, so asking for the same start index
        /// twice adds the same records twice.
        /// </summary>
        public async Task LoadMoreAppointments(int startIndex)
        {
            List<ConsultationRecord> list = await FindAppointments(startIndex, PageSize, AppointmentFilter);
            using (_consultationRecords.LockOnCollectionChanged())
            {
                _consultationRecords.AddRange(list);
            }
        }

        /// <summary>
        /// Sends the class-level PageSize with the filter, then lets UpdateConsultationRecordState
        /// adjust states before copying into the result. Any exception, including one from that
        /// adjustment, is logged and leaves the result empty, so callers cannot tell a failed
        /// request from an empty page.
        /// </summary>
        private async Task<List<ConsultationRecord>> FindAppointments(int pageIndex, int pageSize,
            IClientConsultationRecordFilter appointmentFilter)
        {
            List<ConsultationRecord> result = new List<ConsultationRecord>();
            try
            {
                List<ConsultationRecord> appointments =
                    await _vCloudClientManager.RemoteDiagnosis.FindAppointments(pageIndex, PageSize, appointmentFilter);

                UpdateConsultationRecordState(appointments);
                result.AddRange(appointments);
            }
            catch (Exception e)
            {
                IUS.Common.Log.Logger.WriteLineError($"Create Appointment async Failed: {e}");
            }

            return result;
        }

        /// <summary>
        /// Failure is logged and turned into an empty list.
        /// </summary>
        public async Task<List<DoctorInfo>> FindDoctors()
        {
            try
            {
                return await _vCloudClientManager.RemoteDiagnosis.FindDoctors();
            }
            catch (Exception e)
            {
                IUS.Common.Log.Logger.WriteLineError($"Create Appointment async Failed: {e}");
            }

            return new List<DoctorInfo>();
        }

        /// <summary>
        /// Unlike the other lookups, failure returns null rather than an empty list, so callers
        /// must check for null.
        /// </summary>
        public async Task<List<ConsultationRecord>> FindExportedConsultations(string doctorId, DateTime startTime, DateTime endTime)
        {
            try
            {
                return await _vCloudClientManager.RemoteDiagnosis.FindExportedConsultations(doctorId, startTime, endTime);
            }
            catch (Exception e)
            {
                IUS.Common.Log.Logger.WriteLineError($"Create Appointment async Failed: {e}");
            }

            return null;
        }

        /// <summary>
        /// Searches only the records already loaded. It returns null when the id is not among them
        /// and the first match if several share it.
        /// </summary>
        public ConsultationRecord GetConsultationRecord(string id)
        {
            return _consultationRecords.FirstOrDefault(c => c.Id == id);
        }

        /// <summary>
        /// Failure is logged and turned into an empty list.
        /// </summary>
        public async Task<IEnumerable<UserProfile>> GetExpertsAsync(string hospitalId)
        {
            try
            {
                return await _vCloudClientManager.RemoteDiagnosis.GetExpertsAsync(hospitalId);
            }
            catch (Exception e)
            {
                IUS.Common.Log.Logger.WriteLineError($"Get Experts async Failed: {e}");
            }

            return new List<UserProfile>();
        }

        /// <summary>
        /// The local record changes only after the server confirms. An unconfirmed change or an
        /// exception returns false and keeps the local state. A move to Started also clears the
        /// record's report upload info.
        /// </summary>
        public async Task<bool> UpdateConsultationStateAsync(string recordId, ConsultationState consultationState)
        {
            try
            {
                bool success =
                    await _vCloudClientManager.RemoteDiagnosis.UpdateRecordStateAysnc(recordId, consultationState);

                if (success)
                {
                    UpdateConsultationRecordState(recordId, consultationState);

                    return success;
                }
            }
            catch (Exception e)
            {
                IUS.Common.Log.Logger.WriteLineError($"Update consultation state Failed: {e}");
            }

            return false;
        }

        /// <summary>
        /// Acts on CurrentConsultationRecordId, not on SelectedConsultationRecord. It returns false
        /// at once, with no server call, when that id is null or empty.
        /// </summary>
        public async Task<bool> UpdateSelectedConsultationRecordStateAsync(ConsultationState consultationState)
        {
            try
            {
                if (string.IsNullOrEmpty(CurrentConsultationRecordId)) return false;

                bool success =
                    await _vCloudClientManager.RemoteDiagnosis.UpdateRecordStateAysnc(CurrentConsultationRecordId,
                        consultationState);

                if (success)
                {
                    UpdateConsultationRecordState(CurrentConsultationRecordId, consultationState);

                    return success;
                }
            }
            catch (Exception e)
            {
                IUS.Common.Log.Logger.WriteLineError($"Update consultation state Failed: {e}");
            }

            return false;
        }

        /// <summary>
        /// Synchronous variant that blocks the caller for the whole server call; local handling
        /// matches the async version.
        /// </summary>
        public bool UpdateConsultationState(string recordId, ConsultationState consultationState)
        {
            try
            {
                bool success =
                    _vCloudClientManager.RemoteDiagnosis.UpdateRecordState(recordId, consultationState);

                if (success)
                {
                    UpdateConsultationRecordState(recordId, consultationState);

                    return success;
                }
            }
            catch (Exception e)
            {
                IUS.Common.Log.Logger.WriteLineError($"Update consultation state Failed: {e}");
            }

            return false;
        }

        /// <summary>
        /// After success, the local record takes the new time, the Handled state and a new
        /// DoctorInfo holding only the expert's id and name. True is returned even when the record
        /// is not loaded, because the server has already accepted the change.
        /// </summary>
        public async Task<bool> ArrangeConsultationAsync(string id, DateTime arrangeDt, string expertId,
            string expertName)
        {
            try
            {
                bool success = await _vCloudClientManager.RemoteDiagnosis.ArrangeConsultationAsync(id, arrangeDt, expertId);

                if (success)
                {
                    ConsultationRecord record = _consultationRecords.FirstOrDefault(a => a.Id == id);
                    if (record != null)
                    {
                        record.AppointmentTime = arrangeDt;
                        record.State = Alsaren.vCloud.Protocol.Infrastructures.ConsultationState.Handled;
                        record.ExpertInfo = new DoctorInfo { Id = expertId, FullName = expertName };

                        RaiseConsultationRecordUpdated(record);
                    }

                    return true;
                }
            }
            catch (Exception e)
            {
                IUS.Common.Log.Logger.WriteLineError($"Arrange Consultation async Failed: {e}");
            }

            return false;
        }

        /// <summary>
        /// Works like arrange. After success the loaded record becomes Withdrawn, and true is
        /// returned whether or not it was loaded.
        /// </summary>
        public async Task<bool> WithDrawConsultationAsync(string id)
        {
            try
            {
                bool success =
                    await _vCloudClientManager.RemoteDiagnosis.WithDrawConsultationRecordAsync(id);

                if (success)
                {
                    ConsultationRecord record = _consultationRecords.FirstOrDefault(a => a.Id == id);
                    if (record != null)
                    {
                        record.State = Alsaren.vCloud.Protocol.Infrastructures.ConsultationState.Withdrawn;

                        RaiseConsultationRecordUpdated(record);
                    }

                    return true;
                }
            }
            catch (Exception e)
            {
                IUS.Common.Log.Logger.WriteLineError($"Arrange Consultation async Failed: {e}");
            }

            return false;
        }

        /// <summary>
        /// Image bytes are read from
        /// AccountIdFolder/ConsultationRecords/&lt;CurrentConsultationRecordId&gt;/Images/&lt;id&gt;.bmp,
        /// the same layout OnPushImageReceived checks. When no such file exists the call does
        /// nothing.
        /// </summary>
        public void AddConsultationRecordImage(string id, byte[] data)
        {
            string consultationRecordIdFolder = Path.Combine(_platformManager.AccountIdFolder, "ConsultationRecords",
                CurrentConsultationRecordId, "Images");
            string path = Path.Combine(consultationRecordIdFolder, (id + ".bmp"));
            if (File.Exists(path))
            {
                byte[] imageBytes = File.ReadAllBytes(path);
                ConsultationRecordImage image = new ConsultationRecordImage(id, imageBytes, CurrentConsultationRecordId)
                {
                    FileExtension = ".bmp"
                };
                // The image is listed only when the consultation in progress is also the selected
                // one. It is still sent when the two differ.
                if (CurrentConsultationRecordId == SelectedConsultationRecord?.Id)
                {
                    _consultationImages.Add(image);
                }

                // Sending needs the account's ReportEditorId; without one the image stays local.
                // The upload runs on the thread pool and is not awaited, so this method returns
                // before it ends and its outcome is not observed here.
                AccountDetail account = _accountManager.CurrentAccountDetail;
                if (!string.IsNullOrEmpty(account?.ReportEditorId))
                {
                    Task.Run(() =>
                    {
                        _vCloudClientManager.RemoteDiagnosis.SendConsultationImage(CurrentConsultationRecordId,
                            imageBytes, id, "bmp", account.ReportEditorId);
                    });
                }
            }
        }

        /// <summary>
        /// Unlike AddConsultationRecordImage, this lists the image whatever the selection is. It
        /// also stores the image locally, so it is loaded again whenever its record is selected.
        /// The upload uses the record id carried by the image itself.
        /// </summary>
        public void AddCaptureConsultationImage(ConsultationRecordImage image)
        {
            _consultationImages.Add(image);
            _localDataManager.Store(image);
            AccountDetail account = _accountManager.CurrentAccountDetail;
            if (!string.IsNullOrEmpty(account?.ReportEditorId))
            {
                Task.Run(() =>
                {
                    _vCloudClientManager.RemoteDiagnosis.SendConsultationImage(image.ConsultationRecordId,
                        image.ImageBytes, image.Id, "bmp", account.ReportEditorId);
                });
            }
        }

        /// <summary>
        /// Awaits the upload and returns the service's string. When the account has no
        /// ReportEditorId it returns string.Empty without a call. The record id sent is the
        /// selected record's, or null when nothing is selected.
        /// </summary>
        public async Task<string> SendImageAsync(string id, byte[] data)
        {
            AccountDetail account = _accountManager.CurrentAccountDetail;
            if (!string.IsNullOrEmpty(account?.ReportEditorId))
            {
                return await _vCloudClientManager.RemoteDiagnosis.SendConsultationImageAsync(
                    SelectedConsultationRecord?.Id,
                    data, id, "bmp", account.ReportEditorId);
            }

            return string.Empty;
        }

        /// <summary>
        /// The video is listed only when the record in progress is the selected one. Otherwise the
        /// call has no effect, since nothing is stored.
        /// </summary>
        public void AddConsultationRecordVideo(string id, byte[] data)
        {
            if (CurrentConsultationRecordId == SelectedConsultationRecord?.Id)
            {
                ConsultationRecordVideo video = new ConsultationRecordVideo(id, data, CurrentConsultationRecordId);
                _consultationVideos.Add(video);
            }
        }

        /// <summary>
        /// Reads straight from the local store rather than from the media lists, so it works for
        /// any record, selected or not.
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
        /// The local copy is removed only after the server confirms the delete.
        /// </summary>
        public async Task<bool> DeleteConsultationAsync(string id)
        {
            try
            {
                bool success =
                    await _vCloudClientManager.RemoteDiagnosis.DeleteConsultationRecordAsync(id);

                if (success)
                {
                    ConsultationRecord record = _consultationRecords.FirstOrDefault(a => a.Id == id);
                    _consultationRecords.Remove(record);
                }

                // The server's result is returned, so callers can tell an unsuccessful delete from
                // a successful one; exceptions also give false.
                return success;
            }
            catch (Exception e)
            {
                IUS.Common.Log.Logger.WriteLineError($"Delete Consultation async Failed: {e}");
            }

            return false;
        }

        /// <summary>
        /// Copies the patient, expert, terminal, hospital, time, check point and state fields onto
        /// the instance already in the list instead of replacing it, so references held elsewhere
        /// see the new values. Id is not copied, and ConsultationRecordUpdated fires rather than a
        /// collection change.
        /// </summary>
        public async Task<bool> UpdateAppointmentAsync(string id, ConsultationRecord record)
        {
            try
            {
                bool success =
                    await _vCloudClientManager.RemoteDiagnosis.UpdateAppointmentAsync(id, record);

                if (success)
                {
                    ConsultationRecord data = _consultationRecords.FirstOrDefault(a => a.Id == id);
                    if (data != null)
                    {
                        data.PatientName = record.PatientName;
                        data.PatientGenderType = record.PatientGenderType;
                        data.PatientAge = record.PatientAge;
                        data.PatientBirthday = record.PatientBirthday;
                        data.PatientID = record.PatientID;
                        data.PatientContactInfo = record.PatientContactInfo;
                        data.PatientPastHistory = record.PatientPastHistory;
                        data.PatientDiagnosis = record.PatientDiagnosis;
                        data.ExpertInfo = record.ExpertInfo;
                        data.TerminalInfo = record.TerminalInfo;
                        data.CentralHospital = record.CentralHospital;
                        data.AppointmentTime = record.AppointmentTime;
                        data.CheckPoint = record.CheckPoint;
                        data.State = record.State;

                        RaiseConsultationRecordUpdated(data);
                    }
                }

                // As with delete, the server's result is returned.
                return success;
            }
            catch (Exception e)
            {
                IUS.Common.Log.Logger.WriteLineError($"Delete Consultation async Failed: {e}");
            }

            return false;
        }

        /// <summary>
        /// Selects by id among the loaded records only. An unknown id leaves the current selection
        /// as it is rather than clearing it.
        /// </summary>
        public void SetSelectedConsultationRecord(string consultationRecordId)
        {
            ConsultationRecord record = _consultationRecords.FirstOrDefault(a => a.Id == consultationRecordId);
            if (record != null)
            {
                _isNeedUpdateRemoteDiagnosisPage = false;
                SelectedConsultationRecord = record;
                _isNeedUpdateRemoteDiagnosisPage = true;
            }
        }

        /// <summary>
        /// Lets other code announce to ConsultationFinished subscribers that a consultation has
        /// ended; this class never raises the event by itself.
        /// </summary>
        public void RaiseConsultationFinished()
        {
            ConsultationFinished?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseConsultationRecordUpdated(ConsultationRecord consultationRecord)
        {
            ConsultationRecordUpdated?.Invoke(this, consultationRecord);
        }

        /// <summary>
        /// The report manager is resolved on every call but used only for PersonalComputer logins;
        /// for other login sources upload info is left alone.
        /// </summary>
        private void DeleteReportUploadInfo(string consultationRecordId)
        {
            IConsultationReportManager reportManager = AppManager.Instance.GetManager<IConsultationReportManager>();
            if (_platformManager.LoginSource == LoginSource.PersonalComputer)
            {
                reportManager.ReportUploader.DeleteUploadInfo(consultationRecordId);
            }
        }

        /// <summary>
        /// For PersonalComputer logins, any fetched record that still has upload info with the
        /// report uploader is shown as ReportUploadFailed, whatever state the server sent. Other
        /// login sources keep the server states. Moving a record to Started deletes that info,
        /// which ends the override on the next fetch.
        /// </summary>
        private void UpdateConsultationRecordState(IEnumerable<ConsultationRecord> consultationRecords)
        {
            IConsultationReportManager reportManager = AppManager.Instance.GetManager<IConsultationReportManager>();
            if (_platformManager.LoginSource == LoginSource.PersonalComputer)
            {
                foreach (ConsultationRecord consultationRecord in consultationRecords)
                {
                    if (reportManager.ReportUploader.GetUploadInfo(consultationRecord.Id) != null)
                    {
                        consultationRecord.State = ConsultationState.ReportUploadFailed;
                    }
                }
            }
        }

        /// <summary>
        /// Each pushed image becomes a work item for the executor. The item returns false and skips
        /// the image when its .bmp file already exists under the account folder for its record.
        /// Otherwise it builds a new image from the pushed id, bytes and record id, keeps the
        /// pushed file extension, lists it if its record is selected and stores it locally.
        /// Exceptions are logged and also give false.
        /// </summary>
        private void OnPushImageReceived(object sender, ConsultationRecordImage image)
        {
            _createImageSequenceExecutor.Add(data =>
            {
                string consultationRecordIdFolder = Path.Combine(_platformManager.AccountIdFolder, "ConsultationRecords", data.ConsultationRecordId, "Images");
                string path = Path.Combine(consultationRecordIdFolder, (data.Id + ".bmp"));
                try
                {
                    if (File.Exists(path))
                    {
                        return false;
                    }
                    ConsultationRecordImage newImage = new ConsultationRecordImage(data.Id, data.ImageBytes, data.ConsultationRecordId);

                    newImage.FileExtension = image.FileExtension;
                    if (SelectedConsultationRecord?.Id == data.ConsultationRecordId)
                    {
                        _consultationImages.Add(newImage);
                    }

                    _localDataManager.Store(newImage);
                    return true;
                }
                catch (Exception e)
                {
                    IUS.Common.Log.Logger.WriteLineError("Create Consultation Image Fail:" + e);
                }

                return false;
            }, image);
        }

        private void OnSelectedConsultationRecordChanged()
        {
            SelectedConsultationRecordChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Both lists are cleared first, so a null selection leaves them empty. For a record, media
        /// come from the local store matched by record id, so images captured or pushed earlier for
        /// it come back once they were stored.
        /// </summary>
        private void UpdateSelectedConsultationImagesAndVideos()
        {
            _consultationImages.Clear();
            _consultationVideos.Clear();
            if (_selectedConsultationRecord != null)
            {
                string selectedId = SelectedConsultationRecord.Id;
                IEnumerable<ConsultationRecordImage> images =
                    _localDataManager.GetMany<ConsultationRecordImage>(i =>
                        i.ConsultationRecordId == selectedId);
                IEnumerable<ConsultationRecordVideo> videos =
                    _localDataManager.GetMany<ConsultationRecordVideo>(i =>
                        i.ConsultationRecordId == selectedId);
                _consultationImages.AddRange(images);
                _consultationVideos.AddRange(videos);
            }
        }

        /// <summary>
        /// Moving to Started first deletes the record's report upload info, even when the record is
        /// not loaded. A loaded record then takes the new state. Every caller in this class leaves
        /// isRaiseConsultationRecordUpdated at its default of true.
        /// </summary>
        private void UpdateConsultationRecordState(string recordId, ConsultationState consultationState, bool isRaiseConsultationRecordUpdated = true)
        {
            if (consultationState == ConsultationState.Started)
            {
                DeleteReportUploadInfo(recordId);
            }
            ConsultationRecord consultationRecord = _consultationRecords.FirstOrDefault(r => r.Id == recordId);
            if (consultationRecord != null)
            {
                consultationRecord.State = consultationState;

                if (isRaiseConsultationRecordUpdated)
                {
                    RaiseConsultationRecordUpdated(consultationRecord);
                }
            }
        }

        /// <summary>
        /// Direct pass-through with no exception handling, so, unlike most methods here, failures
        /// reach the caller.
        /// </summary>
        public DoctorVersionInfo CheckDoctorVersion(string doctorId)
        {
            return _vCloudClientManager.RemoteDiagnosis.CheckDoctorVersion(doctorId);
        }
    }
}
