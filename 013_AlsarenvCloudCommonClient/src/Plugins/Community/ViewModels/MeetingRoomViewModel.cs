/*
 * Runs a remote consultation meeting room: a fixed set of member tiles (ultrasound terminal,
 * initiator, recipient, consultation expert, admin) lives in ChatMemberCollection, and
 * SelectedLvie picks which one fills the left screen. The constructor subscribes to events from
 * the meeting live manager and from its initiator and recipient helpers, and DoDispose removes the
 * same handlers. Accept notifications lead to OnChatConnected, which shows tiles, starts the talk
 * timer and sets _meetingLiveManager.IsMeeting. Hangup notifications, closing and switching tables
 * lead to CloseMeeting, which tears the room down and clears that flag. The IsMeeting flag is
 * shared with the manager and decides whether the timer restarts, whether teardown runs and
 * whether closing the terminal hides the whole room. UI state is changed through MainDispatcher,
 * and server exits run inside Task.Run.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.RemoteDiagnosis;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.ConsultationViewModel;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Report.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Protocol.Messages.Live;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.Common.Client.ViewModels.Community;


namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    /// <summary>
    /// Meeting-room variant of AbstractRoomViewModel; the base supplies the commands, timer, mute
    /// fields and the other managers used here.
    /// </summary>
    public class MeetingRoomViewModel : AbstractRoomViewModel
    {
        /// <summary>
        /// 中心控制会议的业务、邀请专家等
        /// </summary>
        private readonly IMeetingLiveManager _meetingLiveManager;

        /// <summary>
        /// 邀请在线专家进行会诊
        /// </summary>
        private readonly MeetingInitiator _meetingInitiator;

        /// <summary>
        /// 被邀请会议管理者
        /// </summary>
        private readonly MeetingRecipient _meetingRecipient;

        /// <summary>
        /// vCloud客户端的管理器
        /// </summary>
        private readonly IvCloudClientManager _vCloudClientManager;
        /// <summary>
        /// Supplies IsSingleLogin and SingleMode, which decide whether speaker and microphone start
        /// or end muted when a meeting connects or closes.
        /// </summary>
        private readonly IClientConfigurationManager _clientConfigurationManager;
        protected readonly ISystemManager SystemManager;

        /// <summary>
        /// Disposed and reset to null when the meeting closes.
        /// </summary>
        private WhiteboardViewModel whiteboardViewModel;
        /// <summary>
        /// Replaced by a new instance each time the consultation file is opened, and disposed when
        /// the meeting closes.
        /// </summary>
        private PatientDataManagementViewModel patientDataManagementViewModel;

        //加载终端视频结束，关闭key盘
        public override event EventHandler<bool> LoadEndChanged;

        /// <summary>
        /// Raised with true when an appointment room connects or its terminal opens, and with false
        /// when live talking is closed; it is always raised from Task.Run, so handlers run off the
        /// UI thread.
        /// </summary>
        public override event EventHandler<bool> IsChatRoomActive;
        /// <summary>
        /// Member shown in the left (large) view; null means no member is enlarged. The setter
        /// ignores some values, restores the old member to the list, and recomputes ShowLeftScreen.
        /// </summary>
        public IChatMemberViewModel SelectedLvie
        {
            get
            {
                return _selectedLive;
            }
            set
            {
                // In speech mode only the terminal or null may be selected; selecting any other
                // member is ignored.
                if (_liveTalkingMode == LiveTalkingMode.Speech && value != null && !(value is MeetingTerminalViewModel))
                {
                    return;
                }
                if (_selectedLive != value)
                {
                    // Members still in an invite state (can be added, add failed, or calling) are
                    // not connected yet, so selecting them is ignored.
                    if (value is ConsultationExpertMemberViewModel memberViewModel && (memberViewModel.IsCanAddMeetingMember || memberViewModel.IsVisibleAddChatMembersFail || memberViewModel.IsVisibleCalling))
                    {
                        return;
                    }
                    else if (value is AdminMemberViewModel adminMemberViewModel && (adminMemberViewModel.IsCanAddMeetingMember || adminMemberViewModel.IsVisibleAddChatMembersFail || adminMemberViewModel.IsVisibleCalling))
                    {
                        return;
                    }
                    else if (value is RecipientMemberViewModel recipientMemberViewModel && (recipientMemberViewModel.IsCanAddMeetingMember || recipientMemberViewModel.IsVisibleAddChatMembersFail || recipientMemberViewModel.IsVisibleCalling))
                    {
                        return;
                    }
                    // Runs before _selectedLive is replaced, so it makes the previously selected
                    // member visible in the list again.
                    SetSelectedLiveVisibleStatus(true);

                    // Moving from the terminal to another member or to null tells the terminal
                    // with false that its small player position no longer applies.
                    if (_selectedLive is MeetingTerminalViewModel viewModel)
                    {
                        if (value == null || !(value is MeetingTerminalViewModel))
                        {
                            viewModel.OnSmallPlayerPositionChanged(false);
                        }
                    }

                    _selectedLive = value;
                    // Visibility of the new selection: in appointment mode it stays in the list;
                    // otherwise it is hidden there because it is drawn in the left view.
                    if (IsAppointment && value != null)
                    {
                        SetSelectedLiveVisibleStatus(true);
                    }
                    else
                    {
                        SetSelectedLiveVisibleStatus(false);
                    }
                    Logger.WriteLineInfo("SelectedLive_ current value type is " + value?.GetType());
                    OnPropertyChanged(() => SelectedLvie);
                    // The terminal fills the left screen only while the consultation's terminal
                    // state is Live; selecting it in any other state leaves ShowLeftScreen false.
                    if (_selectedLive is MeetingTerminalViewModel)
                    {
                        ShowLeftScreen = _selectedLive != null && _meetingLiveManager.ConsultationInfo.TerminalInfo?.State == LiveStates.Live;
                    }
                    else
                    {
                        // Non-terminal members are hidden from the list here even in appointment
                        // mode, overriding the step above.
                        if (_selectedLive != null)
                        {
                            _selectedLive.IsVisible = false;
                        }
                        // In speech mode the left screen stays closed for any member; otherwise it
                        // opens whenever something is selected.
                        if (_liveTalkingMode != LiveTalkingMode.Speech)
                            ShowLeftScreen = _selectedLive != null;
                        else
                            ShowLeftScreen = false;
                    }
                }
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public MeetingRoomViewModel(bool isAppointment, ViewModel parentViewModel, string linstenerId) : base(isAppointment, parentViewModel)
        {
            // Resolves managers first, because every later step reads the consultation info from
            // _meetingLiveManager.
            Logger.WriteLineDebug("ChatRoomViewModel    begin");
            _clientConfigurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _meetingLiveManager = AppManager.Instance.GetManager<IMeetingLiveManager>();
            _meetingInitiator = _meetingLiveManager.MeetingInitiator;
            _meetingRecipient = _meetingLiveManager.MeetingRecipient;
            SystemManager = AppManager.Instance.GetManager<ISystemManager>();

            // The terminal tile starts hidden with IsFenPing false; it is shown when a terminal
            // open succeeds or the appointment left view selects it.
            _terminalViewModel = new MeetingTerminalViewModel(_meetingLiveManager.ConsultationInfo)
            {
                IsVisible = false
            };
            _terminalViewModel.IsAppointment = IsAppointment;
            _terminalViewModel.IsFenPing = false;
            var currentAccountDetail = _accountManager.CurrentAccountDetail;
            var selectedConsultationRecord = _remoteDiagnosisManager.SelectedConsultationRecord;
            // The report command is shown only to expert accounts from the selected record's
            // central hospital or holding a "SuperUser" feature, and only when the meeting is not
            // an instant call; otherwise it keeps the value set by the base class.
            if (currentAccountDetail.ConsultationRoleType == ConsultationRoleType.Expert)
            {
                if (currentAccountDetail.HospitalInfo.Id == selectedConsultationRecord?.CentralHospital.Id || currentAccountDetail.Features.FirstOrDefault(x => x.Name == "SuperUser") != null)
                {
                    ReportCommand.IsVisible = !_meetingLiveManager.ConsultationInfo.IsInstantCall;
                }
            }

            // The order of tiles is fixed: 0 terminal, 1 initiator, 2 recipient, 3 consultation
            // expert, 4 admin. OnMute reads index 1, so this order must be kept.
            ChatMemberCollection.Add(_terminalViewModel);
            ChatMemberCollection.Add(new ViewModels.ConsultationViewModel.InitiatorMemberViewModel());
            ChatMemberCollection.Add(new ViewModels.ConsultationViewModel.RecipientMemberViewModel(linstenerId));
            var consultationExpert = new ConsultationExpertMemberViewModel(linstenerId);
            ChatMemberCollection.Add(consultationExpert);
            var admin = new AdminMemberViewModel(linstenerId);
            ChatMemberCollection.Add(admin);

            // The current user's meeting member is found by matching the client account id. Expert
            // and SuperExpert roles get the exit wording on the hang-up button.
            var currentMemberInfo = _meetingLiveManager.ConsultationInfo?.MeetingMemberInfos.FirstOrDefault(f => f.Id == _vCloudClientManager.Account.AccountId);
            if (currentMemberInfo.RoleType == MeetingRoleType.SuperExpert || currentMemberInfo.RoleType == MeetingRoleType.Expert)
            {
                HangUpCommand.Description = "ExitConsultation".Translate();
            }
            // The Administrator member is taken as the initiator, and its account details supply
            // the hospital compared below.
            var initiator = _meetingLiveManager.ConsultationInfo?.MeetingMemberInfos.FirstOrDefault(f => f.RoleType == MeetingRoleType.Administrator);
            var initiatorDetail = _vCloudClientManager.Account.GetCurrentAccountDetails(initiator.Id);
            // Recording is never allowed in instant calls. Otherwise it is allowed for the
            // Administrator, or for an expert account in the same hospital as the Administrator
            // whose meeting role is Expert or SuperExpert. For example, an Expert from another
            // hospital gets false, and the same Expert from the Administrator's hospital gets
            // true.
            IsCanRecord = !_meetingLiveManager.ConsultationInfo.IsInstantCall && (currentMemberInfo.RoleType == MeetingRoleType.Administrator
                || (_accountManager.CurrentAccountDetail.ConsultationRoleType == ConsultationRoleType.Expert &&
                initiatorDetail.HospitalInfo.Id == _accountManager.CurrentAccountDetail.HospitalInfo.Id &&
                (currentMemberInfo.RoleType == MeetingRoleType.Expert || currentMemberInfo.RoleType == MeetingRoleType.SuperExpert)));

            // Each handler added here is removed in DoDispose. Hangups from both the initiator and
            // the recipient helpers go to the same handler.
            _meetingLiveManager.RequestOpenTerminalSucceed += OnRequestOpenTerminalSucceed;
            _meetingLiveManager.TerminalClosed += OnTerminalClosed;
            _meetingInitiator.AcceptMeetingNotificationArrived += OnAcceptMeetingNotificationArrived;
            _meetingInitiator.RejectMeetingNotificationArrived += OnRejectMeetingNotificationArrived;
            _meetingInitiator.HangupNotificationArrived += OnHangupNotificationArrived;
            _meetingRecipient.HangupNotificationArrived += OnHangupNotificationArrived;
            _meetingRecipient.RecipientAcceptedMeetingArrived += OnRecipientAcceptedMeeting;
            _meetingInitiator.MeetingMemberCameraStatusChanges += OnMeetingMemberCameraStatusChanges;
            _meetingRecipient.MeetingMemberCameraStatusChanges += OnMeetingMemberCameraStatusChanges;
            // When a current meeting already exists on the recipient side, or the room is an
            // appointment, the room connects at once; otherwise it waits for an accept event.
            if (_meetingRecipient.GetCurrentMeetingInfo() != null || IsAppointment)
            {
                OnChatConnected(_meetingLiveManager.ConsultationInfo);
            }

            // Appointment rooms follow the terminal's camera position and open the terminal in the
            // left view immediately.
            if (IsAppointment)
            {
                _terminalViewModel.CameraPositionChanged += OnCameraPositionChanged;
                ShowAppointmentLeftView();
            }
            Logger.WriteLineDebug("RTCChatRoomViewModel  end");
        }

        /// <summary>
        /// Tracks the user's own camera state. The member is matched by CurrentAccountDetail.Id;
        /// only CameraOfConsultationClosed turns the camera off, any other state turns it on, and
        /// no match leaves IsCameraOpen unchanged.
        /// </summary>
        private void OnMeetingMemberCameraStatusChanges(object sender, EventArgs e)
        {
            var member = _meetingLiveManager.ConsultationInfo.MeetingMemberInfos.FirstOrDefault(f => f.Id == _accountManager.CurrentAccountDetail.Id);
            if (member != null)
            {
                if (member.State == LiveStates.CameraOfConsultationClosed)
                {
                    IsCameraOpen = false;
                }
                else
                {
                    IsCameraOpen = true;
                }
            }
        }

        /// <summary>
        /// Single screen shows the single-video command, clears IsFenPing and raises LoadEndChanged
        /// with a null sender. Any other screen state hides the command and sets IsFenPing.
        /// </summary>
        protected override void OnTerminalLiveScreenStateChanged(object sender, TerminalScreenState e)
        {
            if (e == TerminalScreenState.Single)
            {
                ShowSingleUltrasonicVideoCommand.IsVisible = true;
                _terminalViewModel.IsFenPing = false;
                LoadEndChanged?.Invoke(null, true);
            }
            else
            {
                ShowSingleUltrasonicVideoCommand.IsVisible = false;
                _terminalViewModel.IsFenPing = true;
            }
        }

        /// <summary>
        /// Only works when the parent is an appointment page. A missing ConsultationId is resolved
        /// from the room id, then the pre-consultation files are split into non-PDF and PDF lists
        /// for the patient data page.
        /// </summary>
        protected override async void OpenTheConsultationFile(object obj)
        {
            if (ParentViewModel is ChatTableAppointmentPageViewModel chatTableAppointmentPageViewModel)
            {

                string consultationId = chatTableAppointmentPageViewModel.ConsultationId;

                if (string.IsNullOrEmpty(consultationId))
                {
                    consultationId = await _remoteDiagnosisManager.GetConsulationInfoByRoomIdRequest(chatTableAppointmentPageViewModel.RoomId);
                }
                var preFileItems = await _remoteDiagnosisManager.GetPreFileItems(consultationId);
                patientDataManagementViewModel = new PatientDataManagementViewModel(preFileItems.Where(f => !f.IsPdf).ToList(), preFileItems.Where(f => f.IsPdf).ToList());
                await _uiManager.ShowPageAsync<IPatientDataManagementViewModel>(patientDataManagementViewModel, false, false, typeof(IChatTableAppointmentViewModel));
            }
        }

        /// <summary>
        /// An existing report is passed to the editor only when exactly one is known; zero, several
        /// or a null list open the editor with null. Failures are only logged.
        /// </summary>
        protected override async void OnExecuteReport(object obj)
        {
            try
            {
                var reportInfos = AppManager.Instance.GetManager<IConsultationReportManager>().ConsultationReportInfos;
                var reportInfo = reportInfos?.Count == 1 ? reportInfos.FirstOrDefault() : null;
                var consultationReportEditorPageViewModel = new ConsultationReportEditorPageViewModel(_remoteDiagnosisManager.SelectedConsultationRecord, reportInfo, true);
                await _uiManager.ShowPageAsync<IConsultationReportEditorPageViewModel>(consultationReportEditorPageViewModel, true);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"AppointmentExamRecodViewModel-OnExecuteReport:{ex}");
            }
        }

        /// <summary>
        /// Signals that terminal video has finished loading, with this view model as sender.
        /// </summary>
        public override void OnLoadEndChanged()
        {
            LoadEndChanged?.Invoke(this, true);
        }

        /// <summary>
        /// Runs on a worker thread. With no living terminal it only runs the local terminal-closed
        /// handling; otherwise it exits the meeting on the server and clears IsMeeting.
        /// </summary>
        protected override void OnCloseTerminal(object obj)
        {
            Task.Run(() =>
            {
                var terminalInfo = _meetingLiveManager.MeetingLiveVideoProvider.GetCurrentLivingTerminalInfo();
                if (terminalInfo == null)
                {
                    OnTerminalClosed();
                }
                else
                {

                    var currentMemberInfo = _meetingLiveManager.ConsultationInfo?.MeetingMemberInfos.FirstOrDefault(f => f.Id == _vCloudClientManager.Account.AccountId);
                    // Experts and SuperExperts exit with their name and the living terminal id;
                    // any other role exits with defaults.
                    if (currentMemberInfo != null && (currentMemberInfo.RoleType == MeetingRoleType.SuperExpert || currentMemberInfo.RoleType == MeetingRoleType.Expert))
                    {
                        _meetingLiveManager.ExitMeeting(true, currentMemberInfo.Name, terminalInfo?.Id);
                    }
                    else
                    {
                        _meetingLiveManager.ExitMeeting();
                    }
                    _meetingLiveManager.IsMeeting = false;
                }
            });
        }

        private void OnRejectMeetingNotificationArrived(object sender, RejectMeetingNotification e)
        {

        }



        /// <summary>
        /// Any hangup from the other side, whether reported by the initiator or the recipient
        /// helper, goes through OnMeetingDisconnected to CloseMeeting.
        /// </summary>
        private void OnHangupNotificationArrived(object sender, HangupNotification e)
        {
            OnMeetingDisconnected(sender, DisconnectedType.HangupByOther);
        }

        /// <summary>
        /// Re-targets a reused room for a new appointment state: recomputes button wording and
        /// rights, re-initialises every member tile with linstenerId, and stores the new
        /// appointment flag and parent.
        /// </summary>
        public override void ChangeAppointmentStatus(bool isAppointment, ViewModel parentViewModel, string linstenerId = null)
        {
            var currentMemberInfo = _meetingLiveManager.ConsultationInfo?.MeetingMemberInfos.FirstOrDefault(f => f.Id == _vCloudClientManager.Account.AccountId);
            // True when the member exists and has role SuperExpert or Expert; any other role,
            // including no match, gets the end wording.
            if (currentMemberInfo != null && currentMemberInfo.RoleType == MeetingRoleType.SuperExpert || currentMemberInfo != null && currentMemberInfo.RoleType == MeetingRoleType.Expert)
            {
                HangUpCommand.Description = "ExitConsultation".Translate();
            }
            else
            {
                HangUpCommand.Description = "EndConsultation".Translate();
            }
            var initiator = _meetingLiveManager.ConsultationInfo?.MeetingMemberInfos.FirstOrDefault(f => f.RoleType == MeetingRoleType.Administrator);
            var initiatorDetail = _vCloudClientManager.Account.GetCurrentAccountDetails(initiator.Id);
            // Same rights rule as in the constructor, with the instant-call case applied
            // afterwards.
            IsCanRecord = currentMemberInfo.RoleType == MeetingRoleType.Administrator || (_accountManager.CurrentAccountDetail.ConsultationRoleType == ConsultationRoleType.Expert && initiatorDetail.HospitalInfo.Id == _accountManager.CurrentAccountDetail.HospitalInfo.Id && (currentMemberInfo.RoleType == MeetingRoleType.Expert || currentMemberInfo.RoleType == MeetingRoleType.SuperExpert));

            // Instant calls never record and never show the report command, whatever was computed
            // above.
            if (_meetingLiveManager.ConsultationInfo.IsInstantCall)
            {
                IsCanRecord = false;
                ReportCommand.IsVisible = false;
            }
            foreach (var item in ChatMemberCollection)
            {
                item.Init(linstenerId);
            }
            IsAppointment = isAppointment;
            _terminalViewModel.IsAppointment = isAppointment;
            ParentViewModel = parentViewModel;
            // Runs after IsAppointment is updated, because ShowAppointmentLeftView and the
            // SelectedLvie setter read that flag.
            if (IsAppointment)
            {
                ShowAppointmentLeftView();
            }
        }

        /// <summary>
        /// Clears the room's visuals without leaving the meeting: IsMeeting and the timer are not
        /// touched here.
        /// </summary>
        public override void CleanupChatRoomUI()
        {
            Logger.WriteLineInfo("ChatRoomViewModel:Cleanup Chat RoomUI");
            ClearInteractiveBoard();
            _platformManager.MainDispatcher.Invoke(() =>
            {
                foreach (var item in ChatMemberCollection)
                {
                    // Detaching the chat table from each talking member stops it from referring to
                    // the old table.
                    if (item is ChatTalkingMemberViewModel localMemberViewModel)
                    {
                        localMemberViewModel.CurrentChatTable = null;
                        localMemberViewModel.IsVisible = false;
                    }
                }
                // Clearing SelectedLvie through the setter restores the old selection's visibility
                // before the left screen and terminal are hidden.
                SelectedLvie = null;
                ShowLeftScreen = false;
                _terminalViewModel.IsVisible = false;
                ClearChatTerminalInfo();
            });
        }

        /// <summary>
        /// Closes terminal video display.
        /// </summary>
        protected override void OnTerminalClosed()
        {
            // All changes run on the UI thread because the manager's TerminalClosed event may
            // arrive on another thread.
            _platformManager.MainDispatcher.Invoke(() =>
            {
                ClearChatTerminalInfo();
                // Only clears the selection when the terminal is the one enlarged; another
                // enlarged member stays.
                if (SelectedLvie is MeetingTerminalViewModel)
                {
                    SelectedLvie = null;
                    ShowLeftScreen = false;
                }
                _terminalViewModel.IsVisible = false;
                // When only a terminal was being viewed outside a meeting, the whole room is
                // hidden; during a meeting it stays open.
                if (!_meetingLiveManager.IsMeeting)
                {
                    IsVisible = false;
                }
            });
        }

        /// <summary>
        /// Applies to the currently selected member only; does nothing when nothing is selected.
        /// </summary>
        public override void SetSelectedLiveVisibleStatus(bool isVisible)
        {
            if (_selectedLive != null)
            {
                _selectedLive.IsVisible = isVisible;
            }
        }

        /// <summary>
        /// Handles a successful terminal open or refresh on the UI thread, making the terminal the
        /// enlarged member and updating its small tile.
        /// </summary>
        private void OnRequestOpenTerminalSucceed(object sender, OpenTerminalSuccessParameter e)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                // The first open selects the terminal. If it is already selected and the reported
                // state is not Live, the event is ignored.
                if (SelectedLvie != _terminalViewModel)
                {
                    SelectedLvie = _terminalViewModel;
                }
                else
                {
                    if (e.TerminalInfo != null && e.TerminalInfo.State != LiveStates.Live)
                    {
                        return;
                    }
                }
                // The close-terminal button is offered only when the terminal is viewed outside a
                // meeting.
                if (!_meetingLiveManager.IsMeeting)
                {
                    CloseTerminalCommand.IsVisible = true;
                }
                IsVisible = true;
                if (IsAppointment)
                {
                    Task.Run(() =>
                    {
                        IsChatRoomActive?.Invoke(this, true);
                    });
                }
                // The description is copied only when present, and load end is signalled at that
                // point.
                if (_terminalViewModel is MeetingTerminalViewModel meetingTerminalViewModel)
                {
                    var desc = e.TerminalInfo.Description;
                    if (desc != null)
                    {
                        meetingTerminalViewModel.Description = desc;
                        OnLoadEndChanged();
                    }
                }

                ShowLeftScreen = true;
                // These three steps together leave the small terminal tile visible only when the
                // camera is not in the big player and camera live is enabled. For example, a first
                // open with camera live disabled shows it here and hides it again two steps below.
                if (!e.IsFromRefresh || (!IsCameraInBigTerminalPlayer && e.TerminalInfo.CameraLiveEnabled))
                {
                    _terminalViewModel.IsVisible = true;
                }
                if (IsCameraInBigTerminalPlayer)
                {
                    _terminalViewModel.IsVisible = false;
                }
                if (!IsCameraInBigTerminalPlayer && !e.TerminalInfo.CameraLiveEnabled && _terminalViewModel.IsVisible == true)
                {
                    _terminalViewModel.IsVisible = false;
                }
            });
        }

        /// <summary>
        /// Uses the consultation info carried by the event.
        /// </summary>
        private void OnRecipientAcceptedMeeting(object sender, ConsultationInfo e)
        {
            OnChatConnected(e);
        }

        /// <summary>
        /// The notification's own data is not read; the manager's current consultation info is used
        /// instead.
        /// </summary>
        private void OnAcceptMeetingNotificationArrived(object sender, AcceptMeetingNotification e)
        {
            OnChatConnected(_meetingLiveManager.ConsultationInfo);
        }

        /// <summary>
        /// Reset the layout to default
        /// </summary>
        /// <param name="obj"></param>
        protected override void SetNormalScreen(object obj)
        {
            // Puts the terminal camera back to its default position before the selection is
            // cleared.
            if (SelectedLvie is MeetingTerminalViewModel terminalView)
            {
                terminalView.OnCameraPositionChanged(true);
            }
            // Clearing through the setter returns the enlarged member to the list and closes the
            // left screen; listeners are told with false that the load state ended.
            SelectedLvie = null;
            LoadEndChanged?.Invoke(this, false);
        }

        /// <summary>
        /// Handling disconnected status.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMeetingDisconnected(object sender, DisconnectedType e)
        {
            CloseMeeting();
        }

        /// <summary>
        /// Opens the terminal in the left view for appointment rooms; does nothing without
        /// consultation info.
        /// </summary>
        protected override void ShowAppointmentLeftView()
        {
            if (_meetingLiveManager.ConsultationInfo == null)
            {
                return;
            }
            _platformManager.MainDispatcher.Invoke(() =>
            {
                // A terminal already live in this room, already live in this client, or live in
                // another room is refused: TerminalInfo is cleared and a hint is shown, so the
                // terminal is not selected.
                if (_meetingLiveManager.ConsultationInfo.TerminalInfo.State == LiveStates.AlreadyLivedInCurrent)
                {
                    _meetingLiveManager.ConsultationInfo.TerminalInfo = null;
                    _uiManager.ShowHintMessage(LiveStates.AlreadyLivedInCurrent.ToString());
                    return;
                }
                else if (_meetingLiveManager.ConsultationInfo.TerminalInfo.State == LiveStates.AlreadyLivedInCurrentClient)
                {
                    _meetingLiveManager.ConsultationInfo.TerminalInfo = null;
                    _uiManager.ShowHintMessage(LiveStates.AlreadyLivedInCurrentClient.ToString());
                    return;
                }
                else if (_meetingLiveManager.ConsultationInfo.TerminalInfo.State == LiveStates.Living)
                {
                    _meetingLiveManager.ConsultationInfo.TerminalInfo = null;
                    _uiManager.ShowHintMessage("TerminalIsLivingInOtherMeetingRoom");
                    return;
                }
                // Selecting through the setter applies the speech-mode and visibility rules.
                SelectedLvie = _terminalViewModel;
                ShowLeftScreen = true;
                var screenCount = _remoteDiagnosisManager.GetScreenCount();
                Logger.WriteLineInfo($"SelectedLive_ShowAppointmentLeftView_terminalViewModel.ScreenCount:{screenCount},_remoteDiagnosisManager.IsExpert:{_remoteDiagnosisManager.IsExpert}");
                // Split screen is used only when there is more than one screen, the user is an
                // expert and the call is not instant; the single-video command is then run while
                // its button stays hidden.
                if (screenCount > 1 && _remoteDiagnosisManager.IsExpert && !_meetingLiveManager.ConsultationInfo.IsInstantCall)
                {
                    ShowSingleUltrasonicVideoCommand.IsVisible = false;
                    _terminalViewModel.IsFenPing = true;
                    ShowSingleUltrasonicVideoCommand.Execute(null);
                }
                else
                {
                    ShowSingleUltrasonicVideoCommand.IsVisible = false;
                    _terminalViewModel.IsFenPing = false;
                }
            });
        }

        /// <summary>
        /// Handling chat connection.
        /// </summary>
        /// <param name="e"></param>
        private void OnChatConnected(ConsultationInfo e)
        {
            Logger.WriteLineInfo("ChatRoomViewModel: " + e.ChatRole.ToString() + " is joinning the room");
            // On PC the device mute states are read into the backing fields, so property change is
            // raised by hand; single-login mode other than 1 forces both muted.
            if (_platformManager.OSType == OSType.PC)
            {
                _isSpeakerMute = _platformManager.DeviceManager.GetSpeakMuteState();
                _isMicMute = _platformManager.DeviceManager.GetMicMuteState();
                if (_clientConfigurationManager.IsSingleLogin && _clientConfigurationManager.SingleMode != 1 /* pre-consultation + remote consultation */)
                {
                    _isSpeakerMute = true;
                    _isMicMute = true;
                }
                OnPropertyChanged(() => IsSpeakerMute);
                OnPropertyChanged(() => IsMicMute);
            }
            else
            {
                IsMute = false;
            }
            // The recipient tile stands for the local user; it is shown only when the local user
            // is the Administrator.
            var localMemberViewModel = ChatMemberCollection.FirstOrDefault(x => x is ViewModels.ConsultationViewModel.RecipientMemberViewModel);
            _platformManager.MainDispatcher.Invoke(() =>
            {
                CloseTerminalCommand.IsVisible = false;
                LiveTalkingMode = e.LiveTalkingMode;
            });
            var initiator = _meetingLiveManager.ConsultationInfo?.MeetingMemberInfos.FirstOrDefault(f => f.Id == _vCloudClientManager.Account.AccountId);
            if (localMemberViewModel != null)
            {
                localMemberViewModel.CurrentChatTable = e.ChatTable;
                if (initiator != null && initiator.RoleType == MeetingRoleType.Administrator)
                {
                    var chatLocalMemberViewModel = localMemberViewModel as RecipientMemberViewModel;
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        chatLocalMemberViewModel.IsVisible = true;
                    });
                }
            }
            // The initiator tile is always attached and shown.
            var chatRemoteMemberViewModel = ChatMemberCollection.FirstOrDefault(x => x is ViewModels.ConsultationViewModel.InitiatorMemberViewModel);
            if (chatRemoteMemberViewModel != null)
            {
                chatRemoteMemberViewModel.CurrentChatTable = e.ChatTable;
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    chatRemoteMemberViewModel.IsVisible = true;
                });
            }
            var consultationExpert = ChatMemberCollection.FirstOrDefault(x => x is ConsultationExpertMemberViewModel);
            if (consultationExpert != null)
            {
                consultationExpert.CurrentChatTable = e.ChatTable;
                var consultationExpertMemberViewModel = consultationExpert as ConsultationExpertMemberViewModel;
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    // The expert and admin tiles are shown only to the Administrator and never in
                    // instant calls; the role is re-read from the event's member list on the UI
                    // thread.
                    initiator = e.MeetingMemberInfos.FirstOrDefault(f => f.Id == _vCloudClientManager.Account.AccountId && f.RoleType == MeetingRoleType.Administrator);
                    if (_meetingLiveManager.ConsultationInfo.IsInstantCall)
                        return;
                    if (initiator != null)
                    {
                        consultationExpertMemberViewModel.IsVisible = true;
                    }
                });
            }
            var admin = ChatMemberCollection.FirstOrDefault(x => x is AdminMemberViewModel);
            if (admin != null)
            {
                admin.CurrentChatTable = e.ChatTable;
                var adminMemberViewModel = admin as AdminMemberViewModel;
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    initiator = e.MeetingMemberInfos.FirstOrDefault(f => f.Id == _vCloudClientManager.Account.AccountId && f.RoleType == MeetingRoleType.Administrator);
                    if (_meetingLiveManager.ConsultationInfo.IsInstantCall)
                        return;
                    if (initiator != null)
                    {
                        adminMemberViewModel.IsVisible = true;
                    }
                });
            }
            if (IsAppointment)
            {
                Task.Run(() =>
                {
                    IsChatRoomActive?.Invoke(this, true);
                });
            }
            // The timer is reset and started only when not already in a meeting, so a second
            // accept for the same meeting keeps the elapsed time. IsMeeting must be set after this
            // check.
            _platformManager.MainDispatcher.Invoke(() =>
            {
                IsVisible = true;
                if (!_meetingLiveManager.IsMeeting)
                {
                    _talkTime = TimeSpan.Zero;
                    OnPropertyChanged(() => TalkTimeString);
                    _timer.Start();
                }
            });
            IsVisibleTalkingTool = true;
            _meetingLiveManager.IsMeeting = true;
            // Each member refreshes its mute and video state after the chat table and visibility
            // above are in place.
            _platformManager.MainDispatcher.Invoke(() =>
            {
                foreach (var item in ChatMemberCollection)
                {
                    item.UpdataMuteVideoStatus();
                }
            });
        }

        /// <summary>
        /// Asks the terminal to reload its live stream with true; this becomes a no-op if the
        /// terminal tile is not a MeetingTerminalViewModel.
        /// </summary>
        protected override void OnRefresh(object obj)
        {
            (_terminalViewModel as MeetingTerminalViewModel)?.RefreshTerminalLive(true);
        }

        /// <summary>
        /// Tears the meeting down on the client side. The IsMeeting check makes repeated hangups
        /// run the teardown once.
        /// </summary>
        private async void CloseMeeting()
        {
            if (!_meetingLiveManager.IsMeeting)
            {
                return;
            }
            Logger.WriteLineInfo("ChatRoomViewModel:On Close");
            try
            {
                // After a device exchange, teardown is skipped while more than one member is still
                // visible, so the room stays open for the remaining members.
                if (_meetingLiveManager.GetCurrentLiveStatus() == LiveStates.ExchangeDeviceOver)
                {
                    if (ChatMemberCollection.Where(c => c.IsVisible).Count() > 1)
                    {
                        Logger.WriteLineInfo("ChatRoomViewModel: don't do hang up since chat already disconnected");
                        return;
                    }
                }
                ClearInteractiveBoard();
                //关闭会议时恢复设备静音和关闭摄像状态
                if (_clientConfigurationManager.IsSingleLogin && _clientConfigurationManager.SingleMode != 1 /* pre-consultation + remote consultation */)
                {
                    IsSpeakerMute = true;
                    IsMicMute = true;
                }
                else
                {
                    IsSpeakerMute = false;
                    IsMicMute = false;
                }
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    SelectedLvie = null;
                    _timer.Stop();
                });
                _talkTime = TimeSpan.Zero;
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    // Each tile loses its chat table, any friend chooser it holds is disposed, and
                    // every tile is hidden.
                    foreach (var item in ChatMemberCollection)
                    {
                        if (item is ChatTalkingMemberViewModel localMemberViewModel)
                        {
                            localMemberViewModel.CurrentChatTable = null;
                            if (localMemberViewModel.ChooseFriendsViewModel != null)
                            {
                                localMemberViewModel.ChooseFriendsViewModel.Dispose();
                            }
                        }
                        item.IsVisible = false;
                    }
                    if (whiteboardViewModel != null)
                    {
                        whiteboardViewModel.Dispose();
                        whiteboardViewModel = null;
                    }
                    if (patientDataManagementViewModel != null)
                    {
                        patientDataManagementViewModel.Dispose();
                        patientDataManagementViewModel = null;
                    }
                    IsVisible = false;
                    IsVisibleTalkingTool = false;
                    ClearChatTerminalInfo();
                });
                _uiManager.ShowHintMessage("ConsultationEnd");
                // IsMeeting is cleared before the parent page is closed, so handlers running
                // during the close see no active meeting.
                _meetingLiveManager.IsMeeting = false;

                await (ParentViewModel as ChatTableAppointmentPageViewModel)?.CloseAsync(true);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Hangup live talking view error {ex}");
            }
            finally
            {
                // OnIsVisible runs after the try block whether it completes, returns at the
                // device-exchange check, or fails.
                OnIsVisible();
            }
        }

        /// <summary>
        /// Passing null skips the confirmation dialog in OnClose.
        /// </summary>
        public override void SwitchTable()
        {
            OnClose(null);
        }

        /// <summary>
        /// A non-null argument asks the user to confirm switching tables first; the result defaults
        /// to Yes and is read on the UI thread.
        /// </summary>
        protected override async void OnClose(object obj)
        {
            Logger.WriteLineInfo("ChatRoomViewModel:On Close");
            try
            {
                if (obj != null)
                {
                    MessageBoxResult msgresult = MessageBoxResult.Yes;
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        msgresult = _uiManager.ShowMessageBox("Warning", "ChangeChatTableConfirmMsg", MessageBoxButtonEnum.YesNo);
                    });
                    if (msgresult != MessageBoxResult.Yes)
                        return;
                }
                // Exits on the server before the local teardown; experts send their name and the
                // terminal id, or an empty string when there is no terminal.
                await Task.Run(() =>
                {
                    var currentMemberInfo = _meetingLiveManager.ConsultationInfo?.MeetingMemberInfos.FirstOrDefault(f => f.Id == _vCloudClientManager.Account.AccountId);
                    if (currentMemberInfo != null && (currentMemberInfo.RoleType == MeetingRoleType.SuperExpert || currentMemberInfo.RoleType == MeetingRoleType.Expert))
                    {
                        var terminalId = _meetingLiveManager.ConsultationInfo?.TerminalInfo?.Id ?? "";
                        _meetingLiveManager.ExitMeeting(true, currentMemberInfo.Name, terminalId);
                    }
                    else
                    {
                        _meetingLiveManager.ExitMeeting();
                    }
                });
                CloseMeeting();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Hangup live talking view error {ex}");
            }
        }

        /// <summary>
        /// Toggles the mute flag and applies it to the subscriber of the tile at index 1, the
        /// initiator tile added in the constructor.
        /// </summary>
        protected override void OnMute(object obj)
        {
            var recipientMemberViewModeln = ChatMemberCollection[1] as ChatRemoteMemberViewModel;
            IsMute = !IsMute;
            _meetingLiveManager.MeetingLiveVideoProvider.Mute(recipientMemberViewModeln.ChatSubscriberId, IsMute);
        }

        /// <summary>
        /// Reports the new camera state to the manager first, then mutes outgoing video when the
        /// camera is closed.
        /// </summary>
        protected override void OnCameraStatusSwitch(bool isOpen)
        {
            _meetingLiveManager?.SwitchUserCameraStatus(isOpen);
            _meetingLiveManager.MeetingLiveVideoProvider.MuteVideo(!isOpen);
        }

        /// <summary>
        /// The terminal tile is always created as a MeetingTerminalViewModel in the constructor, so
        /// this cast succeeds.
        /// </summary>
        private void ClearChatTerminalInfo()
        {
            (_terminalViewModel as MeetingTerminalViewModel).ClearTerminalInfo();
        }
        /// <summary>
        /// Always reports the user's camera as closed.
        /// </summary>
        protected override void OnSwitchCamera(object obj)
        {
            _meetingLiveManager.SwitchUserCameraStatus(false);
        }

        /// <summary>
        /// Leaves live talking from the room's close action. Confirmation is asked only during a
        /// meeting, with wording chosen by speech or video mode; outside a meeting it closes
        /// without asking.
        /// </summary>
        public override async Task CloseLiveTalking()
        {
            try
            {
                bool isCloseChatLiveTalkingView = true;
                if (_meetingLiveManager.IsMeeting)
                {
                    var msgresult = MessageBoxResult.OK;
                    var title = _liveTalkingMode == LiveTalkingMode.Speech ? "CloseSpeechChatConfirm2" : "CloseVideoChatConfirm2";
                    msgresult = await _uiManager.ShowMessageBoxAsync("Warning", title, MessageBoxButtonEnum.YesNo);
                    isCloseChatLiveTalkingView = msgresult == MessageBoxResult.Yes;
                }
                if (isCloseChatLiveTalkingView)
                {
                    // Local state is reset before the server exit so the view hides at once.
                    SelectedLvie = null;
                    _timer.Stop();
                    _talkTime = TimeSpan.Zero;
                    IsVisible = false;
                    await Task.Run(() =>
                    {
                        // The inactive event is raised from a separate task so the exit call does
                        // not wait for its handlers.
                        if (IsAppointment)
                        {
                            Task.Run(() =>
                            {
                                IsChatRoomActive?.Invoke(this, false);
                            });
                        }
                        var currentMemberInfo = _meetingLiveManager.ConsultationInfo?.MeetingMemberInfos.FirstOrDefault(f => f.Id == _vCloudClientManager.Account.AccountId);
                        if (currentMemberInfo != null && (currentMemberInfo.RoleType == MeetingRoleType.SuperExpert || currentMemberInfo.RoleType == MeetingRoleType.Expert))
                        {
                            // Experts exit with true but without name or terminal id, unlike
                            // OnClose.
                            _meetingLiveManager.ExitMeeting(true);
                        }
                        else
                        {
                            _meetingLiveManager.ExitMeeting();
                        }

                    });
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Close chat live talking view error {ex}");
            }
        }

        /// <summary>
        /// Removes every handler added in the constructor; base cleanup runs inside the same try,
        /// so its failure is only logged.
        /// </summary>
        protected override void DoDispose()
        {
            try
            {
                _meetingLiveManager.RequestOpenTerminalSucceed -= OnRequestOpenTerminalSucceed;
                _meetingLiveManager.TerminalClosed -= OnTerminalClosed;
                _meetingInitiator.AcceptMeetingNotificationArrived -= OnAcceptMeetingNotificationArrived;
                _meetingInitiator.RejectMeetingNotificationArrived -= OnRejectMeetingNotificationArrived;
                _meetingInitiator.HangupNotificationArrived -= OnHangupNotificationArrived;
                _meetingRecipient.HangupNotificationArrived -= OnHangupNotificationArrived;
                _meetingRecipient.RecipientAcceptedMeetingArrived -= OnRecipientAcceptedMeeting;
                _meetingInitiator.MeetingMemberCameraStatusChanges -= OnMeetingMemberCameraStatusChanges;
                _meetingRecipient.MeetingMemberCameraStatusChanges -= OnMeetingMemberCameraStatusChanges;
                base.DoDispose();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Close RTC Chat Room View Model error {ex}");
            }
        }

    }
}
