/*
 * Presents one consultation record as bindable patient, hospital, time and state fields, plus
 * seven buttons whose visibility depends on the signed-in account's role and on the record's
 * state. The constructor resolves its managers from AppManager, subscribes to three live-chat
 * events and builds every command hidden, then calls Update; Update's State assignment recomputes
 * the state texts and the command visibility. Starting a consultation runs a chain of checks, then
 * finds or creates a one-to-one chat table with the record's doctor and keeps it in
 * _localChatTable. A later join notification for that room marks the record Started and opens the
 * chat page. DoDispose detaches the chat events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.ViewModels
{
    public class AppointmentExamRecodViewModel : ViewModel
    {
        /// <summary>
        /// Shared by every instance, so a start attempt in any row throttles the others. The
        /// 1900-01-01 value means no attempt has reached the chat-table step yet.
        /// OnStartConsultation sets it to the current time just before it looks up or creates the
        /// chat table.
        /// </summary>
        static DateTime _prveEndTime = new DateTime(1900, 1, 1);


        private readonly Alsaren.vCloud.Common.Client.Shared.Common.Interfaces.IPlatformManager _platformManager;

        /// <summary>
        /// 账户信息
        /// </summary>
        private readonly AccountDetail _accountDetail;
        private readonly ILocalDataManager _localDataManager;
        private readonly IRtcChatLiveManager _rtcChatLiveManager;
        private readonly IConsultationReportManager _consultationReportManager;

        /// <summary>
        /// 联系人管理
        /// </summary>
        private readonly IContactsManager _contactsManager;

        /// <summary>
        /// 用户界面管理
        /// </summary>
        private readonly IUIManager _uiManager;

        /// <summary>
        /// 消息管理
        /// </summary>
        private readonly IMessageManager _messageManager;

        /// <summary>
        /// 远程会诊管理
        /// </summary>
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;

        /// <summary>
        /// vCloud客户端功能管理
        /// </summary>
        private readonly IvCloudClientManager _vCloudClientManager;

        /// <summary>
        /// The chat table opened by the last successful start from this row. It links incoming join
        /// and busy notifications to this record. It is cleared when no local video remains and on
        /// dispose, so later notifications for that room are ignored.
        /// </summary>
        private LocalChatTable _localChatTable;

        /// <summary>
        /// 会诊记录的Id
        /// </summary>
        public string ConsultationRecordId
        {
            get;
            private set;
        }

        /// <summary>
        /// Each record property below raises a change notification only when the new value differs,
        /// so calling Update again with unchanged data raises no notification for it.
        /// </summary>
        private string _patientId;
        /// <summary>
        /// 病人的Id
        /// </summary>
        public string PatientID
        {
            get
            {
                return _patientId;
            }
            private set
            {
                if (_patientId != value)
                {
                    _patientId = value;
                    OnPropertyChanged(() => PatientID);
                }
            }
        }

        private string _patientName;
        /// <summary>
        /// 病人姓名
        /// </summary>
        public string PatientName
        {
            private set
            {
                if (_patientName != value)
                {
                    _patientName = value;
                    OnPropertyChanged(() => PatientName);
                }
            }
            get
            {
                return _patientName;
            }
        }

        private GenderType _patientGenderType;
        /// <summary>
        /// 病人性别
        /// </summary>
        public GenderType PatientGenderType
        {
            private set
            {
                if (_patientGenderType != value)
                {
                    _patientGenderType = value;
                    OnPropertyChanged(() => PatientGenderType);
                }
            }
            get
            {
                return _patientGenderType;
            }
        }

        private string _patientAge;
        /// <summary>
        /// 病人的年龄
        /// </summary>
        public string PatientAge
        {
            private set
            {
                if (_patientAge != value)
                {
                    _patientAge = value;
                    OnPropertyChanged(() => PatientAge);
                }
            }
            get
            {
                return _patientAge;
            }
        }

        private string _expertName;
        /// <summary>
        /// 专家名称
        /// </summary>
        public string ExpertName
        {
            private set
            {
                if (_expertName != value)
                {
                    _expertName = value;
                    OnPropertyChanged(() => ExpertName);
                }
            }
            get
            {
                return _expertName;
            }
        }

        private string _primaryDoctorName;

        /// <summary>
        /// 基层医生名称
        /// </summary>
        public string PrimaryDoctorName
        {
            private set
            {
                if (_primaryDoctorName != value)
                {
                    _primaryDoctorName = value;
                    OnPropertyChanged(() => PrimaryDoctorName);
                }
            }
            get
            {
                return _primaryDoctorName;
            }
        }

        private string _centralHospitalName;
        /// <summary>
        /// 中心医院名称
        /// </summary>
        public string CentralHospitalName
        {
            private set
            {
                if (_centralHospitalName != value)
                {
                    _centralHospitalName = value;
                    OnPropertyChanged(() => CentralHospitalName);
                }
            }
            get
            {
                return _centralHospitalName;
            }
        }

        private string _primaryHospitalName;
        /// <summary>
        /// 基层医院名称
        /// </summary>
        public string PrimaryHospitalName
        {
            private set
            {
                if (_primaryHospitalName != value)
                {
                    _primaryHospitalName = value;
                    OnPropertyChanged(() => PrimaryHospitalName);
                }

            }
            get
            {
                return _primaryHospitalName;
            }
        }

        private DateTime _createTime;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            private set
            {
                if (_createTime != value)
                {
                    _createTime = value;
                    OnPropertyChanged(() => CreateTime);
                }

            }
            get
            {
                return _createTime;
            }
        }

        private DateTime _appointmentTime;
        /// <summary>
        /// 会诊日期
        /// </summary>
        public DateTime AppointmentTime
        {
            private set
            {
                if (_appointmentTime != value)
                {
                    _appointmentTime = value;
                    OnPropertyChanged(() => AppointmentTime);
                }

            }
            get
            {
                return _appointmentTime;
            }
        }

        private ConsultationState _state;
        /// <summary>
        /// 状态
        /// </summary>
        public ConsultationState State
        {
            // The descriptions are recomputed only when the state actually changes, but
            // InitializeCommands runs on every assignment. Command visibility is therefore
            // re-evaluated even when the same state is set again.
            set
            {
                if (_state != value)
                {
                    _state = value;
                    OnPropertyChanged(() => State);
                    // Reads ConsultationRecord, so the record must be assigned before State is
                    // set; Update and the constructor keep that order.
                    StateDescription = GetStateDescription(_state.ToString(), ConsultationRecord.QueuingNumber);
                    StateDescriptionForLiving = GetStateDescriptionForLive(_state);
                }

                // InitializeCommands also reads AppointmentTime and
                // ConsultationRecord.CentralHospital, so those must already hold the values for
                // the current record.
                InitializeCommands();
            }
            get
            {
                return _state;
            }
        }

        string _stateDescription;
        /// <summary>
        /// 状态描述
        /// </summary>
        public string StateDescription
        {
            set
            {
                if (_stateDescription != value)
                {
                    _stateDescription = value;
                    OnPropertyChanged(() => StateDescription);
                }
            }
            get
            {
                return _stateDescription;
            }
        }

        string _stateDescriptionForLiving;
        /// <summary>
        /// 远程会诊时段医生端的状态描述
        /// </summary>
        public string StateDescriptionForLiving
        {
            set
            {
                if (_stateDescriptionForLiving != value)
                {
                    _stateDescriptionForLiving = value;
                    OnPropertyChanged(() => StateDescriptionForLiving);
                }
            }
            get
            {
                return _stateDescriptionForLiving;
            }
        }

        /// <summary>
        /// 用户角色 
        /// </summary>
        public Role UserRole
        {
            // Assigned only inside InitializeCommands, according to the account's consultation
            // role. It keeps its default value for any role that the switch there does not handle.
            get;
            private set;
        }

        /// <summary>
        /// 会诊记录
        /// </summary>
        public ConsultationRecord ConsultationRecord
        {
            get;
            private set;
        }

        /// <summary>
        /// 开始会诊的命令
        /// </summary>
        public ButtonCommand StartConsultationCommand
        {
            get;
        }

        /// <summary>
        /// 安排会诊的命令
        /// </summary>
        public ButtonCommand ArrangeCommand
        {
            get;
        }

        /// <summary>
        /// 撤回会诊的命令
        /// </summary>
        public ButtonCommand WithDrawCommand
        {
            get;
        }

        /// <summary>
        /// 删除Appointment的命令
        /// </summary>
        public ButtonCommand DeleteCommand
        {
            get;
        }

        /// <summary>
        /// 编辑Appointment的命令
        /// </summary>
        public ButtonCommand EditCommand
        {
            get;
        }

        /// <summary>
        /// 报告
        /// </summary>
        public ButtonCommand ReportCommand
        {
            get;
        }

        /// <summary>
        /// 上传
        /// </summary>
        public ButtonCommand RetryUploadReportCommand
        {
            get;
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="consultationRecord">会诊记录</param>
        public AppointmentExamRecodViewModel(ConsultationRecord consultationRecord)
        {
            // Every manager is fetched once from the AppManager singleton and kept for the life of
            // this view model.
            _platformManager = AppManager.Instance.GetManager<Alsaren.vCloud.Common.Client.Shared.Common.Interfaces.IPlatformManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();

            _rtcChatLiveManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
            // These three subscriptions are removed in DoDispose; until then the chat manager
            // keeps a reference to this instance.
            _rtcChatLiveManager.JoinChatNotifyArrived += OnJoinChatNotifyArrived;
            _rtcChatLiveManager.ChatVideoCollectionChanged += OnChatVideoCollectionChanged;
            _rtcChatLiveManager.OtherIsBusy += OnOtherIsBusy;
            IAccountManager accountManager = AppManager.Instance.GetManager<IAccountManager>();
            // A snapshot of the current account taken at construction. InitializeCommands reads
            // its role and hospital from this copy each time State is set.
            _accountDetail = accountManager.CurrentAccountDetail;
            _consultationReportManager = AppManager.Instance.GetManager<IConsultationReportManager>();

            ConsultationRecord = consultationRecord;
            _contactsManager = AppManager.Instance.GetManager<IContactsManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();

            // Every command must exist before Update runs, because the State assignment inside
            // Update calls InitializeCommands, which writes IsVisible on these objects. Each one
            // starts hidden, and InitializeCommands reveals only the ones that apply.
            StartConsultationCommand = new ButtonCommand(OnStartConsultation, "StartConsultation")
            {
                IsVisible = false
            };
            ArrangeCommand = new ButtonCommand(OnArrangeConsultation, "ArrangeConsultation")
            {
                IsVisible = false
            };
            ReportCommand = new ButtonCommand(OnExecuteReport, "Report")
            {
                IsVisible = false
            };
            WithDrawCommand = new ButtonCommand(OnWithDrawConsultation, "WithDraw")
            {
                IsVisible = false
            };
            DeleteCommand = new ButtonCommand(OnDeleteAppointment, "Delete")
            {
                IsVisible = false
            };
            EditCommand = new ButtonCommand(OnEditAppointment, "Edit")
            {
                IsVisible = false
            };
            RetryUploadReportCommand = new ButtonCommand(OnRetryUploadReport, "Retry")
            {
                IsVisible = false
            };
            // Fills the bindable fields from the record and, through the State setter, decides
            // which buttons are shown.
            Update(consultationRecord);
        }

        /// <summary>
        /// 用会诊记录更新
        /// </summary>
        /// <param name="consultationRecord"></param>
        public void Update(ConsultationRecord consultationRecord)
        {
            // The record and AppointmentTime are assigned before State because the State setter's
            // side effects read both.
            ConsultationRecord = consultationRecord;
            ConsultationRecordId = consultationRecord.Id;
            PatientID = consultationRecord.PatientID;
            PatientName = consultationRecord.PatientName;
            PatientGenderType = consultationRecord.PatientGenderType;
            PatientAge = consultationRecord.PatientAge;
            ExpertName = consultationRecord.ExpertInfo?.DisplayName;
            CentralHospitalName = consultationRecord.CentralHospital?.DisplayName;
            CreateTime = consultationRecord.CreateTime;
            AppointmentTime = consultationRecord.AppointmentTime;

            PrimaryDoctorName = consultationRecord.DoctorInfo?.DisplayName;//基层医生
            PrimaryHospitalName = consultationRecord.PrimaryHosptial?.DisplayName;

            // Triggers the State setter: when the state differs, the descriptions are recomputed,
            // and in every case command visibility is re-evaluated.
            State = consultationRecord.State;
            // Recomputed here because the State setter skips this when the state is unchanged,
            // while the queuing number may still have changed. For example, a Handled record whose
            // number moves from 3 to 2 still gets a new text.
            StateDescription = GetStateDescription(State.ToString(), ConsultationRecord.QueuingNumber);
        }

        protected override void DoDispose()
        {
            // The chat table reference is dropped before unsubscribing, so busy or join
            // notifications that are still in flight find no table and do nothing.
            base.DoDispose();
            _localChatTable = null;
            _rtcChatLiveManager.OtherIsBusy -= OnOtherIsBusy;
            _rtcChatLiveManager.JoinChatNotifyArrived -= OnJoinChatNotifyArrived;
            _rtcChatLiveManager.ChatVideoCollectionChanged -= OnChatVideoCollectionChanged;
        }

        void OnOtherIsBusy(object sender, string e)
        {
            // Reacts only when the busy notice is for the room this row opened; notices for other
            // rooms are ignored.
            if (_localChatTable != null && _localChatTable.Id == e)
            {
                _uiManager.ShowHintMessage("TalkIsBusy");
            }
        }
        void OnChatVideoCollectionChanged(object sender, Alsaren.IUS.Common.Args.CollectionChangedArgs<Managers.Community.ChatVideo> e)
        {
            // Once no local video remains, the call from this row is treated as over, so a late
            // join notice cannot reopen the chat page.
            if (!_rtcChatLiveManager.ChatVideos.Any(v => v is Managers.Community.LocalVideo))
            {
                _localChatTable = null;
            }
        }

        private void ShowChatTablePageAsync()
        {
            // The page view model is built from the current _localChatTable and the record's
            // terminal id before the work is dispatched, so it uses the values present when the
            // join notice arrived.
            ChatTableAppointmentPageViewModel pageViewModel = new ChatTableAppointmentPageViewModel(_localChatTable, ConsultationRecord.Id, ConsultationRecord.TerminalInfo?.Id, true, true);
            // The state update and page navigation run on the main dispatcher; any exception is
            // caught and logged there rather than passed to the event raiser.
            _platformManager.MainDispatcher.Invoke(async () =>
            {
                try
                {
                    // The record is moved to Started on the server first. If that call throws, the
                    // chat page is not shown and only a log line is written.
                    await _remoteDiagnosisManager.UpdateConsultationStateAsync(ConsultationRecord.Id, ConsultationState.Started);
                    await _uiManager.ShowPageAsync<IChatTableAppointmentViewModel>(pageViewModel);
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Show ChatTableAppointmentPage error: {ex}");
                }
            });
        }

        void OnJoinChatNotifyArrived(object sender, ChatSubscriberInfo e)
        {
            // Ignores the notice unless a chat table was opened from this row and the notice's
            // room id matches it.
            if (_localChatTable == null || _localChatTable.Id != e.RoomId)
            {
                return;
            }
            ShowChatTablePageAsync();
        }

        void OnRetryUploadReport(object obj)
        {
            // Asks the report uploader to retry the upload for this record's id; the button is
            // shown only when State is ReportUploadFailed.
            _consultationReportManager.ReportUploader.Retry(ConsultationRecord.Id);
        }


        void InitializeCommands()
        {
            // Recomputed on every call, unlike the role-specific flags below, which are only set
            // in the branches that name them.
            RetryUploadReportCommand.IsVisible = State == ConsultationState.ReportUploadFailed;
            switch (_accountDetail.ConsultationRoleType)
            {
                case ConsultationRoleType.Doctor:
                    // A doctor whose hospital id equals the record's central hospital id acts as
                    // the expert for this record; any other doctor is treated as the requesting
                    // doctor.
                    if (_accountDetail.HospitalInfo.Id == ConsultationRecord.CentralHospital.Id)//中心医院
                    {
                        UserRole = Role.Expert;
                        if (State != ConsultationState.Handled && State != ConsultationState.Expired)
                        {
                            ReportCommand.IsVisible = true;
                        }
                        // Example: an appointment dated today in state Handled shows Start; the
                        // same appointment dated yesterday, or one in state Expired or
                        // ReportUploaded, does not. Only the date part is compared, so the time of
                        // day plays no role.
                        StartConsultationCommand.IsVisible = AppointmentTime.Date == DateTime.Now.Date && State != ConsultationState.Expired && State != ConsultationState.ReportUploaded;

                    }
                    else//基层医生或者医生
                    {
                        UserRole = Role.Doctor;
                        // Unhandled allows only withdrawal, Withdrawn allows edit and delete, and
                        // Expired allows none. States not listed here leave these three flags as
                        // they already are.
                        if (State == ConsultationState.Unhandled)
                        {
                            WithDrawCommand.IsVisible = true;
                            DeleteCommand.IsVisible = false;
                            EditCommand.IsVisible = false;
                        }
                        else if (State == ConsultationState.Withdrawn)
                        {
                            WithDrawCommand.IsVisible = false;
                            DeleteCommand.IsVisible = true;
                            EditCommand.IsVisible = true;
                        }
                        else if (State == ConsultationState.Expired)
                        {
                            WithDrawCommand.IsVisible = false;
                            DeleteCommand.IsVisible = false;
                            EditCommand.IsVisible = false;
                        }
                    }
                    break;
                case ConsultationRoleType.HospitalAdmin:
                    UserRole = Role.Admin;
                    // Admins can arrange an unhandled record, or rearrange a handled one whose
                    // appointment date is today or later. For example, a Handled record dated
                    // tomorrow shows Arrange, and one dated yesterday does not.
                    if (State == ConsultationState.Unhandled || (State == ConsultationState.Handled && AppointmentTime.Date >= DateTime.Today))
                    {
                        //管理员未安排时，可以对安排诊疗时间
                        ArrangeCommand.IsVisible = true;
                    }
                    break;
                case ConsultationRoleType.ReportEditor:
                    UserRole = Role.ReportEditor;
                    // Same rule as for the expert: report editing is offered in every state except
                    // Handled and Expired.
                    if (State != ConsultationState.Handled && State != ConsultationState.Expired)
                    {
                        ReportCommand.IsVisible = true;
                    }
                    break;
            }
        }

        string GetStateDescription(string state, string queuingNumber)
        {
            // States are compared by their enum names as strings. Handled gets the queue text only
            // when a queuing number exists. For example, state "Handled" with number "3" yields
            // the translated Handled text, a comma, then the translated CurrentQueuingNumber
            // pattern formatted with "3". A Handled record without a number falls through to the
            // plain translated state name.
            if (state == ConsultationState.Handled.ToString() && !string.IsNullOrEmpty(queuingNumber))
            {
                //已安排会诊的
                return TranslateHelper.Translate(ConsultationState.Handled.ToString()) + "," + string.Format(TranslateHelper.Translate("CurrentQueuingNumber"), queuingNumber);
            }
            else if (state == ConsultationState.Started.ToString())
            {
                //会诊中
                return TranslateHelper.Translate("Consultationing");
            }
            else if (state == ConsultationState.ReportUploading.ToString())
            {
                //会诊报告上传中
                return TranslateHelper.Translate("ConsultationReportUploading");
            }
            else if (state == ConsultationState.ReportUploadFailed.ToString())
            {
                //会诊报告上传失败
                return TranslateHelper.Translate("ConsultationReportUploadFailed");
            }
            else if (state == ConsultationState.Withdrawn.ToString())
            {
                // Withdrawn is shown with its own translation key instead of the enum name; every
                // state not matched above is translated by its own name.
                return TranslateHelper.Translate("Withdrawned");
            }
            else return TranslateHelper.Translate(state.ToString());
        }

        string GetStateDescriptionForLive(ConsultationState state)
        {
            // Relies on the numeric order of ConsultationState: Started gives its own text, states
            // strictly between ReportUploading and Expired count as ended, and states strictly
            // between Unhandled and Started count as waiting. Unhandled, Expired, ReportUploading
            // and any other state outside these ranges give an empty string.
            if (state == ConsultationState.Started)
            {
                //会诊中
                return TranslateHelper.Translate("Starting");
            }
            else if (state > ConsultationState.ReportUploading && state < ConsultationState.Expired)
            {
                //已结束会诊
                return TranslateHelper.Translate("Ended");
            }
            else if (state < ConsultationState.Started && state > ConsultationState.Unhandled)
            {
                return TranslateHelper.Translate("Waiting");
            }
            else return string.Empty;
        }

        async void OnExecuteReport(object obj)
        {
            try
            {
                // The last argument tells the editor page whether the viewer is a report editor
                // rather than the expert. Any failure to open the page is logged, not shown to the
                // user.
                ConsultationReportEditorPageViewModel reportEditorPageViewModel = new ConsultationReportEditorPageViewModel(ConsultationRecord, null, UserRole == Role.ReportEditor);
                await _uiManager.ShowPageAsync<IConsultationReportEditorPageViewModel>(reportEditorPageViewModel, true);
            }
            catch(Exception e)
            {
                Logger.WriteLineError($"AppointmentExamRecodViewModel-OnExecuteReport:{e}");
            }
        }

        async void OnStartConsultation(object obj)
        {
            try
            {
                // Ignores a click that comes less than 2 seconds after the last start attempt. For
                // example, a start at 10:00:00.0 and a click at 10:00:01.5 gives 1.5 s, so the
                // click returns at once; a click at 10:00:02.1 proceeds.
                if (_prveEndTime > new DateTime(1900, 1, 1))
                {
                    if ((DateTime.Now - _prveEndTime).TotalSeconds < 2)
                        return;
                }

                // Each failed check below shows a hint and returns before the throttle time is
                // updated, so the user can retry immediately.
                if (!_vCloudClientManager.IsConnected)
                {
                    _uiManager.ShowHintMessage("NetworkDisconnection");
                    return;
                }
                //获取接收方联系人
                LocalUserAddress contact = _contactsManager.ContactsAddresses.FirstOrDefault(m => m.Id == ConsultationRecord.DoctorInfo.Id);
                if (contact == null)
                {
                    _uiManager.ShowHintMessage("NotExistingInFriendsListOfOther");
                    return;
                }
                // The contact is first found among the known addresses by the record doctor's id,
                // then replaced with the fuller user detail when that lookup returns one.
                LocalUserAddress contactInfo = _contactsManager.GetUserDetail(contact.Id)?.LocalUserAddress;
                if (contactInfo != null)
                {
                    contact = contactInfo;
                }
                List<Managers.Community.ChatVideo> chatVideos = _rtcChatLiveManager.ChatVideos.Where(v => v is Managers.Community.LocalVideo || v is Managers.Community.RemoteVideo).ToList();
                // More than one local or remote video means a call is already active, so a second
                // consultation is refused.
                if (chatVideos.Count > 1)
                {
                    Managers.Community.ChatVideo chatVideo = chatVideos.FirstOrDefault();
                    if (chatVideo != null)
                    {
                        _uiManager.ShowHintMessage("ConsultationInProcess");
                        return;
                    }
                }
                // A null result means the doctor's status could not be checked, which is reported
                // as the service being busy. Otherwise the doctor must be online and must run a
                // version that is accepted.
                DoctorVersionInfo doctorVersion = _remoteDiagnosisManager.CheckDoctorVersion(ConsultationRecord.DoctorInfo.Id);
                if (doctorVersion != null)
                {
                    if (!doctorVersion.IsOnline)
                    {
                        _uiManager.ShowHintMessage("RecipientOffline");
                        return;
                    }
                    else if (!doctorVersion.IsValidVersion)
                    {
                        _uiManager.ShowHintMessage("RecipientVersionTooLow");
                        return;
                    }
                }
                else
                {
                    _uiManager.ShowHintMessage("ServiceIsBusy");
                    return;
                }

                // The throttle starts here, after all checks pass, and applies even if getting the
                // chat table then fails.
                _prveEndTime = DateTime.Now;
                LocalChatTable localChatTable = await GetLocalChatTable(contact);
                if (localChatTable != null)
                {
                    // A table without loaded members gets them from local storage, so the target
                    // doctor's entry can be found below.
                    if (!localChatTable.TableMembers.Any())
                    {
                        localChatTable.TableMembers = _localDataManager.GetMany<LocalTableMember>(m => m.TableId == localChatTable.Id);
                    }
                    // Storing the table here lets OnJoinChatNotifyArrived recognise the room when
                    // the doctor joins, and lets OnOtherIsBusy match busy notices.
                    _localChatTable = localChatTable;
                    LocalTableMember targetMember = localChatTable.TableMembers.FirstOrDefault(f => f.MemberId == ConsultationRecord.DoctorInfo.Id);
                    // The video request and initiator page are used only on the public network
                    // type; on other network types no request is sent from here. The initiator
                    // page is shown through the callback passed to RequestChat.
                    if (_vCloudClientManager.NetworkType == Protocol.Infrastructures.ServerNetWork.Public)
                    {
                        string terminalId = string.Empty;
                        if (ConsultationRecord != null && ConsultationRecord.TerminalInfo != null)
                        {
                            terminalId = ConsultationRecord.TerminalInfo.Id;
                        }
                        RemoteDiagnosisChatInitiatorViewModel viewModel = new RemoteDiagnosisChatInitiatorViewModel(_localChatTable.Id, targetMember?.MemberId, targetMember?.MemberName, targetMember?.DisplaySmallAvatar, Protocol.Messages.Client.LiveTalking.LiveTalkingMode.Video, terminalId);
                        await viewModel.RequestChat(async () =>
                        {
                            await _uiManager.ShowPageAsync<IChatInitiatorPageViewModel>(viewModel);
                        });
                    }
                    // Set once a chat table is obtained, whatever the network type. It is not set
                    // when no table could be found or created.
                    _remoteDiagnosisManager.IsConsultating = true;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"OnStartConsultation error: {ex}");
            }
        }

        async Task<LocalChatTable> GetLocalChatTable( LocalUserAddress contact)
        {
            // An existing chat table with this contact is reused; a new one-to-one chat is created
            // only when none is found.
            LocalChatTable localChatTable = _contactsManager.GetChatTablebyfriendId(contact.Id);
            if (localChatTable == null)
            {
                //创建chatTable的会话
                CreateChatTableOutcome result = await _messageManager.CreateOneToOneChatAsync(contact);
                // Only Success yields a table. Each failure status shows its own hint and leaves
                // the result null, which makes OnStartConsultation stop without storing a table.
                switch (result.CreateChatTableStatus)
                {
                    case CreateChatTableStatus.Success:
                        localChatTable = result.ChatTable;
                        break;
                    case CreateChatTableStatus.HasInvalidUsers:
                        _uiManager.ShowHintMessage("HasInvalidUsers");
                        break;
                    case CreateChatTableStatus.NotFriends:
                        _uiManager.ShowHintMessage("NotExistingInFriendsListOfOther");
                        break;
                    case CreateChatTableStatus.Fail:
                        _uiManager.ShowHintMessage("CreateChatTableFailed");
                        break;
                }
            }
            return localChatTable;
        }

        async void OnArrangeConsultation(object obj)
        {
            // Opens the arrange page for this record; the arrangement itself is handled by that
            // page.
            ArrangeConsultationPageViewModel arrangeConsultationPageViewModel = new ArrangeConsultationPageViewModel(ConsultationRecord);
            await _uiManager.ShowPageAsync<IArrangeConsultationPageViewModel>(arrangeConsultationPageViewModel);
        }

        async void OnWithDrawConsultation(object obj)
        {
            try
            {
                // Nothing is sent unless the user answers Yes in the confirmation box.
                var result = _uiManager.ShowMessageBox("Warning", "WithDrawConsultationHitMessage", MessageBoxButtonEnum.YesNo);
                if (result == Alsaren.IUS.Common.Client.Enums.MessageBoxResult.Yes)
                {
                    // The server call reports success as a boolean, which becomes a Success or
                    // Fail hint. This method does not change State itself; a new state only
                    // appears here through a later Update call.
                    bool success = await _remoteDiagnosisManager.WithDrawConsultationAsync(ConsultationRecord.Id);
                    if (success)
                    {
                        _uiManager.ShowHintMessage("Success");
                    }
                    else
                    {
                        _uiManager.ShowHintMessage("Fail");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"WithDrawConsultation width id {ConsultationRecord.Id} error: {ex}");
            }
        }

        async void OnEditAppointment(object obj)
        {
            // Opens the appointment page preloaded with this record for editing; the page becomes
            // visible to the requesting doctor once the record is withdrawn.
            AddAppointmentPageViewModel addAppointmentPageViewModel = new AddAppointmentPageViewModel(ConsultationRecord);
            await _uiManager.ShowPageAsync<IAddAppointmentPageViewModel>(addAppointmentPageViewModel);
        }

        async void OnDeleteAppointment(object obj)
        {
            try
            {
                var result = _uiManager.ShowMessageBox("Warning", "DeleteConsultationHitMessage", MessageBoxButtonEnum.YesNo);
                if (result == Alsaren.IUS.Common.Client.Enums.MessageBoxResult.Yes)
                {
                    // Same confirm-then-call pattern as withdrawal. The row is not removed here,
                    // and its state changes only through a later Update call.
                    bool success = await _remoteDiagnosisManager.DeleteConsultationAsync(ConsultationRecord.Id);
                    if (success)
                    {
                        _uiManager.ShowHintMessage("Success");
                    }
                    else
                    {
                        _uiManager.ShowHintMessage("Fail");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Delete consultation record error: {ex}");
            }
        }
    }
}
