/*
 * Drives one participant slot of a live meeting view, which shows the meeting member whose role
 * equals CurrentRoleType. Init reads the manager's ConsultationInfo to decide whether the slot
 * shows that member, an add-member button, a calling state or a failure text. Setting
 * CurrentChatTable to a non-null table attaches the handlers for meeting, heartbeat, camera and
 * interactive-board events, and replacing or clearing it detaches them first. Those handlers then
 * change the same visibility flags, ChatSubscriberId and Description as Init. The add-member flow
 * opens a ChooseFriendsViewModel and fills the slot when that page raises StartCall.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Protocol.Messages.Live;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class ChatTalkingMemberViewModel : IUS.Common.Client.ViewModels.ViewModel, IChatMemberViewModel
    {
        #region Protected
        /// <summary>
        /// Manager references are resolved once in the constructor from AppManager and kept for the
        /// life of the instance.
        /// </summary>
        protected readonly IPlatformManager PlatformManager;

        /// <summary>
        /// Holds the avatar bytes shown while the slot's member has paused the camera;
        /// UpdataMuteVideoStatus loads it lazily on first need.
        /// </summary>
        private byte[] _defaultImageSource;
        protected readonly IChatLiveManager ChatLiveManager;
        protected readonly IMeetingLiveManager MeetingLiveManager;
        protected readonly IvCloudClientManager _vCloudClientManager;
        protected IUIManager _uiManager;
        /// <summary>
        /// Replaced on each add-member request; OnAddMember unhooks and disposes the previous
        /// instance before creating a new one.
        /// </summary>
        public ChooseFriendsViewModel ChooseFriendsViewModel;
        #endregion

        private InteractiveBoardViewModel _myInteractiveBoard;
        /// <summary>
        /// Accessed through CurrentChatTable, whose setter runs the detach and attach steps around
        /// each change.
        /// </summary>
        protected LocalChatTable _currentChatTable;
        private bool _isLive;
        private LiveTalkingMode _liveTalkingMode;
        private bool _isPictureAdmin;
        /// <summary>
        /// Role whose member this slot shows; most event handlers also require it to differ from
        /// None, so a slot left at None ignores their notifications.
        /// </summary>
        protected MeetingRoleType CurrentRoleType = MeetingRoleType.None;
        private string _addMemberText;
        private string _memberStates;
        private bool _isCanAddMeetingMember;
        private bool _isAddMeetingMembersFail;
        private bool _isVisibleCalling;
        public bool IsPictureAdmin
        {
            get
            {
                return _isPictureAdmin;
            }
            set
            {
                if (_isPictureAdmin != value)
                {
                    _isPictureAdmin = value;
                    OnPropertyChanged(() => IsPictureAdmin);
                }
            }
        }
        public string AddMemberText
        {
            get
            {
                return _addMemberText;
            }
            set
            {
                if (_addMemberText != value)
                {
                    _addMemberText = value;
                    OnPropertyChanged(() => AddMemberText);
                }
            }
        }

        public string MemberStates
        {
            get
            {
                return _memberStates;
            }
            set
            {
                if (_memberStates != value)
                {
                    _memberStates = value;
                    OnPropertyChanged(() => MemberStates);
                }
            }
        }

        public bool IsCanAddMeetingMember
        {
            get
            {
                return _isCanAddMeetingMember;
            }
            set
            {
                if (_isCanAddMeetingMember != value)
                {
                    _isCanAddMeetingMember = value;
                    OnPropertyChanged(() => IsCanAddMeetingMember);
                }
            }
        }

        /// <summary>
        /// Backed by _isAddMeetingMembersFail; true while the slot shows the call-failure text held
        /// in MemberStates.
        /// </summary>
        public bool IsVisibleAddChatMembersFail
        {
            get
            {
                return _isAddMeetingMembersFail;
            }
            set
            {
                if (_isAddMeetingMembersFail != value)
                {
                    _isAddMeetingMembersFail = value;
                    OnPropertyChanged(() => IsVisibleAddChatMembersFail);
                }
            }
        }

        public bool IsVisibleCalling
        {
            get
            {
                return _isVisibleCalling;
            }
            set
            {
                if (_isVisibleCalling != value)
                {
                    _isVisibleCalling = value;
                    OnPropertyChanged(() => IsVisibleCalling);
                }
            }
        }

        /// <summary>
        /// Arrays compare by reference here, so assigning a new array with the same bytes still
        /// raises the change notification.
        /// </summary>
        public byte[] DefaultImageSource
        {
            get
            {
                return _defaultImageSource;
            }
            set
            {
                if (_defaultImageSource != value)
                {
                    _defaultImageSource = value;
                    OnPropertyChanged(() => DefaultImageSource);
                }
            }
        }

        public bool IsLive
        {
            get
            {
                return _isLive;
            }
            set
            {
                if (_isLive != value)
                {
                    _isLive = value;
                    OnPropertyChanged(() => IsLive);
                }
            }
        }
        public LiveTalkingMode LiveTalkingMode
        {
            get
            {
                return _liveTalkingMode;
            }
            set
            {
                if (_liveTalkingMode != value)
                {
                    _liveTalkingMode = value;
                    OnPropertyChanged(() => LiveTalkingMode);
                }
            }
        }
        /// <summary>
        /// Id of the member shown in the slot; board messages are matched and tagged with it, and
        /// it is empty or null while the slot has no member.
        /// </summary>
        public string ChatSubscriberId { get; protected set; }
        public InteractiveBoardViewModel MyInteractiveBoard
        {
            get { return _myInteractiveBoard; }
            set
            {
                if (_myInteractiveBoard != value)
                {
                    _myInteractiveBoard = value;
                    OnPropertyChanged(() => MyInteractiveBoard);
                }
            }
        }
        /// <summary>
        /// Boards received from other users, one per sender id, filled by
        /// OnInteractiveBoardInfoArrived.
        /// </summary>
        public ObservableCollection<InteractiveBoardViewModel> OtherInteractiveBoards { get; set; }
        public event EventHandler<VideoFrameData> PreviewImageReceived;

        public event EventHandler<bool> CameraPositionChanged;
        /// <summary>
        /// The changing hook sees the old table and the changed hook sees the new one, so handlers
        /// are moved in a single step without being attached twice.
        /// </summary>
        public LocalChatTable CurrentChatTable
        {
            get { return _currentChatTable; }
            set
            {

                // Assigning the same table again does nothing, so repeated sets cannot stack
                // duplicate subscriptions.
                if (_currentChatTable != value)
                {
                    OnCurrentChatTableChanging();
                    _currentChatTable = value;
                    OnCurrentChatTableChanged();
                }
            }
        }
        public ButtonCommand AddMemberCommand { get; }
        public ButtonCommand ContinueCallingCommand { get; }

        public bool IsAppointment { get; set; }

        public bool IsFenPing { get; set; }
        /// <summary>
        /// Starts with a local board owned by the signed-in account with empty JSON, and both
        /// commands hidden and bound to the same add-member action.
        /// </summary>
        public ChatTalkingMemberViewModel()
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            MeetingLiveManager = AppManager.Instance.GetManager<IMeetingLiveManager>();
            ChatLiveManager = AppManager.Instance.GetManager<IChatLiveManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            MyInteractiveBoard = new InteractiveBoardViewModel(_vCloudClientManager.Account.AccountId, string.Empty);
            OtherInteractiveBoards = new ObservableCollection<InteractiveBoardViewModel>();
            AddMemberCommand = new ButtonCommand(OnAddMember, "")
            {
                IsVisible = false
            };
            ContinueCallingCommand = new ButtonCommand(OnAddMember, "")
            {
                IsVisible = false
            };
        }

        /// <summary>
        /// Rebuilds the slot from ConsultationInfo: it resets visibility, id and description first,
        /// then fills them only when a member holds CurrentRoleType. For example, if the local user
        /// is the initiator and the slot member's state is Offline, the slot shows the translated
        /// "Offline" text with the add button and calling state off. The add and calling flags are
        /// not reset at the start, so a path that sets none of them keeps their earlier values.
        /// </summary>
        public virtual void Init(string listenerId)
        {
            IsVisible = false;
            ChatSubscriberId = null;
            Description = null;
            // Unlike the event handlers, this lookup has no None guard on the role.
            MeetingMemberInfo meetingMemberInfo = MeetingLiveManager.ConsultationInfo?.MeetingMemberInfos.FirstOrDefault(f => f.RoleType == CurrentRoleType);
            if (meetingMemberInfo != null)
            {
                ChatSubscriberId = meetingMemberInfo?.Id;
                Description = meetingMemberInfo?.Name;
                IsVisible = true;
                // The failure and calling states are only worked out for a third party; if the
                // slot holds the listener or the local account, the else branch clears all three
                // flags.
                if ((meetingMemberInfo.Id != listenerId) && (meetingMemberInfo.Id != _vCloudClientManager.Account.AccountId))
                {
                    // The local account's own member record; its role decides whether this client
                    // may see call progress for the slot.
                    MeetingMemberInfo member = MeetingLiveManager.ConsultationInfo?.MeetingMemberInfos.FirstOrDefault(f => f.Id == _vCloudClientManager.Account.AccountId);
                    // A state other than None means the invitation already ended in a known
                    // result, so the failure text replaces the calling indicator.
                    if (member != null && member.RoleType == MeetingRoleType.Initiator && meetingMemberInfo.State != LiveStates.None)
                    {
                        IsCanAddMeetingMember = false;
                        IsVisibleAddChatMembersFail = true;
                        IsVisibleCalling = false;
                        switch (meetingMemberInfo.State)
                        {
                            case LiveStates.Offline:
                                MemberStates = TranslateHelper.Translate("Offline");
                                break;
                            case LiveStates.VersionLow:
                                MemberStates = TranslateHelper.Translate("VersionLow");
                                break;
                            case LiveStates.RefuseToEnterMeeting:
                                MemberStates = TranslateHelper.Translate("RefuseToEnterMeeting");
                                break;
                            case LiveStates.OtherIsBusy:
                                MemberStates = TranslateHelper.Translate("OtherIsBusy");
                                break;
                            // States without a text entry blank the failure text while the failure
                            // flag stays set.
                            default:
                                MemberStates = "";
                                break;
                        }
                    }
                    else if (member != null && member.RoleType == MeetingRoleType.Initiator)
                    {
                        IsVisibleCalling = true;
                        Logger.WriteLineInfo($"ChatTalkingMemberViewModel Init CurrentRoleType:{CurrentRoleType}");
                    }
                }
                else
                {
                    IsCanAddMeetingMember = false;
                    IsVisibleAddChatMembersFail = false;
                    IsVisibleCalling = false;
                }
            }
            else
            {
                // With the slot empty, only an initiator of a non-instant call gets the add-member
                // button; everyone else has the slot hidden.
                MeetingMemberInfo member = MeetingLiveManager.ConsultationInfo?.MeetingMemberInfos.FirstOrDefault(f => f.Id == _vCloudClientManager.Account.AccountId);
                // ConsultationInfo is read without a null check here, which holds because member
                // can only be non-null when ConsultationInfo was found.
                if (member != null && member.RoleType == MeetingRoleType.Initiator && !(MeetingLiveManager.ConsultationInfo.IsInstantCall))
                {
                    IsCanAddMeetingMember = true;
                    IsVisibleAddChatMembersFail = false;
                    IsVisibleCalling = false;
                    IsVisible = true;
                }
                else
                {
                    IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Handles a rejection from either meeting side when the rejecting user is this slot's
        /// member. The initiator keeps the slot with every button hidden and the ringing stopped,
        /// while any other participant hides the slot.
        /// </summary>
        protected virtual void OnRejectMeetingNotificationArrived(object sender, RejectMeetingNotification e)
        {
            MeetingMemberInfo memberInfo = MeetingLiveManager.ConsultationInfo?.MeetingMemberInfos?.FirstOrDefault(f => f.RoleType == CurrentRoleType && CurrentRoleType != MeetingRoleType.None);
            if (memberInfo != null && memberInfo.Id == e.UserId)
            {
                // Flag changes run on the main dispatcher because the notification may arrive on
                // another thread.
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    //接收者掛斷，會議任務中斷
                    MeetingMemberInfo member = MeetingLiveManager.ConsultationInfo?.MeetingMemberInfos.FirstOrDefault(f => f.Id == _vCloudClientManager.Account.AccountId);
                    if (member != null && member.RoleType == MeetingRoleType.Initiator)
                    {
                        IsCanAddMeetingMember = false;
                        IsVisibleAddChatMembersFail = false;
                        IsVisibleCalling = false;
                        PlatformManager.MediaHelper.StopSound();
                        Logger.WriteLineInfo($"ChatTalkingMemberViewModel OnRejectMeetingNotificationArrived CurrentRoleType:{CurrentRoleType}");
                    }
                    else
                    {
                        IsVisible = false;
                    }
                });
            }
        }

        /// <summary>
        /// When the slot's member accepts, the slot takes that member's id and name and drops the
        /// add, failure and calling states. The inner check repeats the outer one, so it passes
        /// whenever this block is reached. This handler updates properties on the calling thread,
        /// without the dispatcher.
        /// </summary>
        protected virtual void OnAcceptMeetingNotificationArrived(object sender, AcceptMeetingNotification e)
        {
            MeetingMemberInfo meetingMemberInfo = MeetingLiveManager.ConsultationInfo?.MeetingMemberInfos?.FirstOrDefault(f => f.RoleType == CurrentRoleType && CurrentRoleType != MeetingRoleType.None);
            if (meetingMemberInfo != null && meetingMemberInfo.Id == e.SubscriberId)
            {
                ChatSubscriberId = meetingMemberInfo.Id;
                Description = meetingMemberInfo.Name;
                if (meetingMemberInfo.Id == e.SubscriberId)
                {
                    IsCanAddMeetingMember = false;
                    IsVisibleAddChatMembersFail = false;
                    IsVisibleCalling = false;
                    Logger.WriteLineInfo($"ChatTalkingMemberViewModel OnAcceptMeetingNotificationArrived CurrentRoleType:{CurrentRoleType}");
                }
            }
        }

        /// <summary>
        /// Each click builds a fresh picker for the current chat table in add-member mode with the
        /// meeting terminal info and this slot's role. The old picker is unhooked first so its
        /// StartCall can no longer reach this slot, and is disposed on the main dispatcher.
        /// </summary>
        protected virtual async void OnAddMember(object obj)
        {
            if (ChooseFriendsViewModel != null)
            {
                ChooseFriendsViewModel.StartCall -= OnStartCall;
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    ChooseFriendsViewModel.Dispose();
                    ChooseFriendsViewModel = null;
                });

            }

            Logger.WriteLineInfo("ChatTalkingMemberViewModel OnAddMember");
            // ConsultationInfo is dereferenced without a check, so this expects a consultation to
            // be active when the command runs.
            ChooseFriendsViewModel = new ChooseFriendsViewModel(_currentChatTable, LiveTalkingMode.AddMember, FeatureSource.Meeting, MeetingLiveManager.ConsultationInfo.TerminalInfo, "", true, CurrentRoleType);
            ChooseFriendsViewModel.StartCall += OnStartCall;
            // Being async void, any exception from showing the page is not returned to the command
            // caller.
            await _uiManager.ShowPageAsync<IChooseFriendsViewModel>(ChooseFriendsViewModel, false, false, typeof(IChatTableAppointmentViewModel));
        }
        /// <summary>
        /// Called by the picker once a user is chosen: the slot takes that user's id and name and
        /// shows the add-member state again with failure and calling hidden. A null selection
        /// changes nothing.
        /// </summary>
        protected virtual void OnStartCall(UserAddressViewModel userAddressViewModel)
        {
            if (userAddressViewModel != null)
            {
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    IsCanAddMeetingMember = true;
                    IsVisibleAddChatMembersFail = false;
                    IsVisibleCalling = false;
                    ChatSubscriberId = userAddressViewModel?.Id;
                    Description = userAddressViewModel?.Name;
                });
                Logger.WriteLineInfo("ChatTalkingMemberViewModel OnStartCall ");

            }
        }
        #region Interactive Board
        /// <summary>
        /// The string argument is the chat id the clear applies to; only a clear for this slot's
        /// chat wipes the local and remote boards.
        /// </summary>
        private void OnClearInteractiveBoardArrived(object sender, string e)
        {
            if (e == ChatSubscriberId)
            {
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    MyInteractiveBoard.UpdateLocalData(string.Empty);
                    OtherInteractiveBoards?.Clear();
                });
            }
        }

        /// <summary>
        /// Keeps one board per remote sender. An update from a known sender replaces that board's
        /// JSON, and the first message from a new sender adds a board, both on the main dispatcher.
        /// </summary>
        private void OnInteractiveBoardInfoArrived(object sender, InteractiveBoardInfo e)
        {
            if (e.ChatSubscriberId == ChatSubscriberId)
            {
                // This lookup runs off the dispatcher, so the collection is read before the add or
                // update is posted to the main thread.
                InteractiveBoardViewModel interactiveBoard = OtherInteractiveBoards.FirstOrDefault(x => x.UserId == e.SubscriberId);
                if (interactiveBoard != null)
                {
                    PlatformManager.MainDispatcher.Invoke(() =>
                    {
                        interactiveBoard.JsonData = e.JsonData;
                    });
                }
                else
                {
                    PlatformManager.MainDispatcher.Invoke(() =>
                    {
                        OtherInteractiveBoards.Add(new InteractiveBoardViewModel(e.SubscriberId, e.JsonData));
                    });
                }
            }
        }

        /// <summary>
        /// Sends every change of the local board's JSON to all members of the current table, tagged
        /// with this slot's chat id. Nothing is sent when no table is set or the table has no
        /// members.
        /// </summary>
        private void MyInteractiveBoard_JsonDataChanged(object sender, string e)
        {
            if (CurrentChatTable != null)
            {
                // Member ids are copied into a list before the message is built, so later table
                // changes do not alter a message already sent.
                List<LocalTableMember> localTableMembers = CurrentChatTable.TableMembers.ToList();
                if (localTableMembers != null && localTableMembers.Any())
                {
                    SendInteractiveBoardData sendInteractiveBoardData = new SendInteractiveBoardData()
                    {
                        UserIds = localTableMembers.Select(x => x.MemberId).ToList(),
                        ChatSubscriberId = ChatSubscriberId,
                        JsonData = e
                    };
                    ChatLiveManager.SendMyInteractiveBoardData(sendInteractiveBoardData);
                }
            }
        }
        /// <summary>
        /// Forwards frames to this view model's own listeners with this instance as sender; nothing
        /// subscribes it inside this class.
        /// </summary>
        protected void OnVideoFrameReceived(object sender, VideoFrameData e)
        {
            PreviewImageReceived?.Invoke(this, e);
        }

        #endregion
        /// <summary>
        /// Attaches every handler only for a non-null table and marks the slot live;
        /// OnCurrentChatTableChanging detaches the same set, so the two lists must be kept in step
        /// when a handler is added.
        /// </summary>
        protected virtual void OnCurrentChatTableChanged()
        {
            if (CurrentChatTable != null)
            {
                MyInteractiveBoard.JsonDataChanged += MyInteractiveBoard_JsonDataChanged;
                ChatLiveManager.InteractiveBoardInfoArrived += OnInteractiveBoardInfoArrived;
                ChatLiveManager.ClearInteractiveBoardArrived += OnClearInteractiveBoardArrived;
                MeetingLiveManager.MeetingInitiator.AcceptMeetingNotificationArrived += OnAcceptMeetingNotificationArrived;
                MeetingLiveManager.MeetingInitiator.RejectMeetingNotificationArrived += OnRejectMeetingNotificationArrived;
                MeetingLiveManager.MeetingRecipient.RejectMeetingNotificationArrived += OnRejectMeetingNotificationArrived;
                MeetingLiveManager.MeetingRecipient.MeetingMemberNotificationArrived += OnMeetingMemberNotificationArrived;
                MeetingLiveManager.MeetingInitiator.MeetingMemberNotificationArrived += OnMeetingMemberNotificationArrived;
                // The not-online notice is only taken from the initiator side, since only the
                // initiator places invitations.
                MeetingLiveManager.MeetingInitiator.MeetingMemberInfoNotOnlineArrived += OnMeetingMemberInfoNotOnlineArrived;
                MeetingLiveManager.MeetingInitiator.ChatMemberHeartbeatStatusNotificationArrived += OnChatMemberHeartbeatStatusNotificationArrived;
                MeetingLiveManager.MeetingRecipient.ChatMemberHeartbeatStatusNotificationArrived += OnChatMemberHeartbeatStatusNotificationArrived;
                MeetingLiveManager.MeetingRecipient.RemoteUserLeaveRoomArrived += OnRemoteUserLeaveRoomArrived;
                MeetingLiveManager.MeetingInitiator.RemoteUserLeaveRoomArrived += OnRemoteUserLeaveRoomArrived;
                MeetingLiveManager.MeetingInitiator.ChatPendingMemberTimeoutNotificationArrived += OnChatPendingMemberTimeoutNotificationArrived;
                MeetingLiveManager.MeetingRecipient.ChatPendingMemberTimeoutNotificationArrived += OnChatPendingMemberTimeoutNotificationArrived;
                Logger.WriteLineInfo("Start subscribe camera status");
                MeetingLiveManager.MeetingInitiator.MeetingMemberCameraStatusChanges += OnMeetingMemberCameraStatusChanges;
                MeetingLiveManager.MeetingRecipient.MeetingMemberCameraStatusChanges += OnMeetingMemberCameraStatusChanges;
                Logger.WriteLineInfo("End subscribe camera status");
                IsLive = true;
            }
        }

        private void OnMeetingMemberCameraStatusChanges(object sender, EventArgs e)
        {
            UpdataMuteVideoStatus();
        }

        /// <summary>
        /// Turns the slot member's state into a display mode: Closed gives Speech, CameraPaused
        /// gives Picture with the default avatar loaded if none is cached yet. Other states, or no
        /// member in the slot, leave the mode as it was.
        /// </summary>
        public void UpdataMuteVideoStatus()
        {
            // ConsultationInfo and its member list are read without null checks, so this expects a
            // consultation to be present.
            MeetingMemberInfo meetingMemberInfo = MeetingLiveManager.ConsultationInfo.MeetingMemberInfos.FirstOrDefault(c => c.RoleType == CurrentRoleType);
            if (meetingMemberInfo != null)
            {
                if (meetingMemberInfo.State == LiveStates.Closed)
                {
                    LiveTalkingMode = LiveTalkingMode.Speech;
                }
                else if (meetingMemberInfo.State == LiveStates.CameraPaused)
                {
                    // Loading only when the cache is null or empty means repeated camera pauses
                    // reuse the same avatar bytes.
                    if (DefaultImageSource == null || DefaultImageSource.Count() == 0)
                    {
                        DefaultImageSource = LoadImageHelper.LoadDefaultUserAvatar();
                    }
                    LiveTalkingMode = LiveTalkingMode.Picture;
                }
            }
        }
        /// <summary>
        /// The timeout lists all members who did not answer; only the one in this slot is handled.
        /// The local account's member is read inside the dispatcher call because the list can change
        /// before it runs. That role check is on the local account, not the slot's member.
        /// </summary>
        protected virtual void OnChatPendingMemberTimeoutNotificationArrived(object sender, ChatPendingMemberTimeoutNotification e)
        {
            MeetingMemberInfo meetingMember = MeetingLiveManager.ConsultationInfo.MeetingMemberInfos.FirstOrDefault(c => c.RoleType == CurrentRoleType && CurrentRoleType != MeetingRoleType.None);
            if (meetingMember == null)
            {
                return;
            }
            // Null when this slot's member is not among the timed-out users, so the notice is then
            // ignored.
            string userId = e.UserIds.FirstOrDefault(f => f == meetingMember.Id);
            if (userId != null)
            {
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    MeetingMemberInfo meetingMemberInfo = MeetingLiveManager.ConsultationInfo?.MeetingMemberInfos?.FirstOrDefault(f => f.Id == _vCloudClientManager.Account.AccountId);
                    if (meetingMemberInfo != null && meetingMemberInfo.RoleType == MeetingRoleType.Initiator)
                    {
                        IsCanAddMeetingMember = false;
                        IsVisibleAddChatMembersFail = true;
                        MemberStates = TranslateHelper.Translate("NoResponse");
                        IsVisibleCalling = false;
                        PlatformManager.MediaHelper.StopSound();
                    }
                    else
                    {
                        IsVisible = false;
                    }
                });
            }
        }

        /// <summary>
        /// Both leave paths look up this slot's member and pass it, with the reported user id, to
        /// LeaveMemberHandle.
        /// </summary>
        protected virtual void OnRemoteUserLeaveRoomArrived(string userId, int reason)
        {
            MeetingMemberInfo meetingMemberInfo = MeetingLiveManager.ConsultationInfo?.MeetingMemberInfos?.FirstOrDefault(f => f.RoleType == CurrentRoleType && CurrentRoleType != MeetingRoleType.None);
            LeaveMemberHandle(meetingMemberInfo, userId);
        }

        protected virtual void OnChatMemberHeartbeatStatusNotificationArrived(object sender, ChatMemberHeartbeatStatusNotification e)
        {
            MeetingMemberInfo meetingMemberInfo = MeetingLiveManager.ConsultationInfo?.MeetingMemberInfos?.FirstOrDefault(f => f.RoleType == CurrentRoleType && CurrentRoleType != MeetingRoleType.None);
            LeaveMemberHandle(meetingMemberInfo, e.HeartBeatMemberId);
        }

        /// <summary>
        /// Writes a log line only when the reported id is this slot's member; it changes no slot
        /// state.
        /// </summary>
        protected void LeaveMemberHandle(MeetingMemberInfo meetingMemberInfo, string leaveMemberId)
        {
            if (meetingMemberInfo != null && meetingMemberInfo.Id == leaveMemberId)
            {
                Logger.WriteLineInfo("ChatTalkingMemberViewModel LeaveMemberHandle meetingMemberInfoId:" + meetingMemberInfo.Id + ",leaveMemberId:" + leaveMemberId + ".");
            }
        }

        /// <summary>
        /// Shows why an invitation failed when the unreachable member holds this slot's role, and
        /// stops the ringing. For Offline, the slot text becomes the translated "Offline" and a
        /// hint shows the member's name followed by the same text.
        /// </summary>
        protected virtual void OnMeetingMemberInfoNotOnlineArrived(object sender, MeetingMemberInfo e)
        {
            if (e.RoleType == CurrentRoleType)
            {
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    IsCanAddMeetingMember = false;
                    IsVisibleAddChatMembersFail = true;
                    // States outside these four leave MemberStates with its previous text.
                    switch (e.State)
                    {
                        case LiveStates.Offline:
                            MemberStates = TranslateHelper.Translate("Offline");
                            break;
                        case LiveStates.VersionLow:
                            MemberStates = TranslateHelper.Translate("VersionLow");
                            break;
                        case LiveStates.RefuseToEnterMeeting:
                            MemberStates = TranslateHelper.Translate("RefuseToEnterMeeting");
                            break;
                        case LiveStates.OtherIsBusy:
                            MemberStates = TranslateHelper.Translate("OtherIsBusy");
                            break;
                    }

                    IsVisibleCalling = false;
                    SetCallFailUIStates(e);
                    PlatformManager.MediaHelper.StopSound();
                });
            }
        }

        /// <summary>
        /// Pops a hint of the member's name and a translated reason; OtherIsBusy uses the "IsBusy"
        /// key here, while the slot text uses "OtherIsBusy".
        /// </summary>
        protected void SetCallFailUIStates(MeetingMemberInfo e)
        {
            if (e.State == LiveStates.Offline)
            {
                _uiManager.ShowHintMessage(e.Name + " " + TranslateHelper.Translate("Offline"));
            }
            else if (e.State == LiveStates.VersionLow)
            {
                _uiManager.ShowHintMessage(e.Name + " " + TranslateHelper.Translate("VersionLow"));
            }
            else if (e.State == LiveStates.RefuseToEnterMeeting)
            {
                _uiManager.ShowHintMessage(e.Name + " " + TranslateHelper.Translate("RefuseToEnterMeeting"));
            }
            else if (e.State == LiveStates.OtherIsBusy)
            {
                _uiManager.ShowHintMessage(e.Name + " " + TranslateHelper.Translate("IsBusy"));
            }
        }
        /// <summary>
        /// Applies the server's member list change for this slot's role. Add fills the slot and
        /// shows it. Remove shows an exit hint; the initiator then gets an empty slot with the add
        /// button, while other users hide the slot. Other operation types are ignored, and
        /// properties are set on the calling thread.
        /// </summary>
        protected virtual void OnMeetingMemberNotificationArrived(object sender, MeetingMemberNotification e)
        {
            MeetingMemberInfoMessage meetingMemberInfo = e.Members.FirstOrDefault(f => f.RoleType == CurrentRoleType && CurrentRoleType != MeetingRoleType.None);
            if (meetingMemberInfo != null)
            {
                if (meetingMemberInfo.OperationType == ClientMessageOperationType.Add)
                {
                    ChatSubscriberId = meetingMemberInfo?.Id;
                    Description = meetingMemberInfo?.Name;
                    IsCanAddMeetingMember = false;
                    IsVisibleAddChatMembersFail = false;
                    IsVisibleCalling = false;
                    IsVisible = true;
                }
                else if (meetingMemberInfo.OperationType == ClientMessageOperationType.Remove)
                {
                    _uiManager.ShowHintMessage(meetingMemberInfo.Name + " " + TranslateHelper.Translate("ExitConsultation"));
                    MeetingMemberInfo member = MeetingLiveManager.ConsultationInfo?.MeetingMemberInfos.FirstOrDefault(f => f.Id == _vCloudClientManager.Account.AccountId);
                    if (member != null && member.RoleType == MeetingRoleType.Initiator)
                    {
                        IsCanAddMeetingMember = true;
                        IsVisibleAddChatMembersFail = false;
                        IsVisibleCalling = false;
                        // Empty strings rather than null mark the slot as free after a removal.
                        ChatSubscriberId = string.Empty;
                        Description = string.Empty;
                    }
                    else
                    {
                        IsVisible = false;
                    }
                }
            }
        }
        /// <summary>
        /// Runs before the table field changes, so the check sees the outgoing table; with none set
        /// there is nothing to detach and IsLive stays as it was.
        /// </summary>
        protected virtual void OnCurrentChatTableChanging()
        {
            if (CurrentChatTable != null)
            {
                MyInteractiveBoard.JsonDataChanged -= MyInteractiveBoard_JsonDataChanged;
                ChatLiveManager.InteractiveBoardInfoArrived -= OnInteractiveBoardInfoArrived;
                ChatLiveManager.ClearInteractiveBoardArrived -= OnClearInteractiveBoardArrived;
                MeetingLiveManager.MeetingInitiator.AcceptMeetingNotificationArrived -= OnAcceptMeetingNotificationArrived;
                MeetingLiveManager.MeetingInitiator.RejectMeetingNotificationArrived -= OnRejectMeetingNotificationArrived;
                MeetingLiveManager.MeetingRecipient.RejectMeetingNotificationArrived -= OnRejectMeetingNotificationArrived;
                MeetingLiveManager.MeetingRecipient.MeetingMemberNotificationArrived -= OnMeetingMemberNotificationArrived;
                MeetingLiveManager.MeetingInitiator.MeetingMemberNotificationArrived -= OnMeetingMemberNotificationArrived;
                MeetingLiveManager.MeetingInitiator.MeetingMemberInfoNotOnlineArrived -= OnMeetingMemberInfoNotOnlineArrived;
                MeetingLiveManager.MeetingRecipient.RemoteUserLeaveRoomArrived -= OnRemoteUserLeaveRoomArrived;
                MeetingLiveManager.MeetingInitiator.RemoteUserLeaveRoomArrived -= OnRemoteUserLeaveRoomArrived;
                MeetingLiveManager.MeetingInitiator.ChatMemberHeartbeatStatusNotificationArrived -= OnChatMemberHeartbeatStatusNotificationArrived;
                MeetingLiveManager.MeetingRecipient.ChatMemberHeartbeatStatusNotificationArrived -= OnChatMemberHeartbeatStatusNotificationArrived;
                MeetingLiveManager.MeetingInitiator.ChatPendingMemberTimeoutNotificationArrived -= OnChatPendingMemberTimeoutNotificationArrived;
                MeetingLiveManager.MeetingRecipient.ChatPendingMemberTimeoutNotificationArrived -= OnChatPendingMemberTimeoutNotificationArrived;

                MeetingLiveManager.MeetingInitiator.MeetingMemberCameraStatusChanges -= OnMeetingMemberCameraStatusChanges;
                MeetingLiveManager.MeetingRecipient.MeetingMemberCameraStatusChanges -= OnMeetingMemberCameraStatusChanges;
                IsLive = false;
            }
        }
        /// <summary>
        /// Setting the table to null runs the detach step, so the manager events no longer hold
        /// this instance after disposal.
        /// </summary>
        protected override void DoDispose()
        {
            CurrentChatTable = null;
            base.DoDispose();
        }
        /// <summary>
        /// Notifies table members only when there is board data to clear, either local JSON or any
        /// remote board. The local, remote and manager-held boards are then cleared in every case.
        /// With isNotifyOthers false, only the local clear happens.
        /// </summary>
        public void ClearInteractiveBoard(bool isNotifyOthers = true)
        {
            if (isNotifyOthers)
            {
                if (CurrentChatTable != null)
                {
                    List<LocalTableMember> localTableMembers = CurrentChatTable.TableMembers.ToList();
                    if (localTableMembers != null && localTableMembers.Any())
                    {
                        if (!string.IsNullOrEmpty(MyInteractiveBoard.JsonData) || (OtherInteractiveBoards != null && OtherInteractiveBoards.Any()))
                        {
                            ClearInteractiveBoardData clearInteractiveBoardData = new ClearInteractiveBoardData()
                            {
                                UserIds = localTableMembers.Select(x => x.MemberId).ToList(),
                                ChatSubscriberId = ChatSubscriberId
                            };
                            ChatLiveManager.ClearInteractiveBoardData(clearInteractiveBoardData);
                        }
                    }
                }
            }
            MyInteractiveBoard.UpdateLocalData(string.Empty);
            OtherInteractiveBoards?.Clear();
            // The manager's board collection is cleared too, so boards it keeps are dropped along
            // with this view model's.
            ChatLiveManager.InteractiveBoards?.Clear();
        }
    }
}
