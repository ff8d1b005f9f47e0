/*
 * Handles the receiving side of live meetings. It listens to LiveMeeting notifications from
 * VCloudClientManger, turns a start notification into a ConsultationInfo, and re-raises start,
 * cancel and reject events to its own subscribers. Most inherited meeting callbacks reach the base
 * class only when the current role type is not MeetingRoleType.Diagnosis. Accepting sets
 * IsMeeting, and after that cancel notifications are ignored. Emergency consultation calls walk an
 * expert list ordered by Sort, starting at Sort 0 and moving to Sort+1 on each rejection, with
 * InstantCallInfo holding that state between calls; handlers are subscribed in the constructor and
 * removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Protocol.Infrastructures;
using Logger = Alsaren.IUS.Common.Log.Logger;
using Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis;
using Alsaren.vCloud.Protocol.Messages.Live;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class MeetingRecipient : MeetingClient
    {
        private readonly ISystemManager _systemManager;

        /// <summary>
        /// Non-null while an emergency call chain is active.
        /// CreateAndStartEmergencyConsultationAsync sets it. Cancelling, running out of experts, or
        /// an arriving start notification clears it.
        /// </summary>
        private InstantCallInfo InstantCallInfo { get; set; }

        public event EventHandler<RejectMeetingNotification> RejectMeetingNotificationArrived;
        public event EventHandler<CancelStartMeetingNotification> CancelStartMeetingNotificationArrived;
        public event EventHandler<ConsultationInfo> StartMeetingNotificationArrived;
        public event EventHandler<ConsultationInfo> RecipientAcceptedMeetingArrived;
        /// <summary>
        /// Raised only when the rejecting expert has no successor with Sort one higher.
        /// </summary>
        public event EventHandler NoExpertsRespondedToTheCallEventHandler; //专家均无响应

        protected override void OnConsultationInfoChanged()
        {
            //当设置ConsultationInfo为null时，viewModel中ConsultationInfo的值也会变为null,对于viewModel采用binding的方式设置属性是没问题的，但对于手动设置属性的部分存在问题。
            var cosInfo = ConsultationInfo;
            base.OnConsultationInfoChanged();
        }

        /// <summary>
        /// Both change hooks leave the actual change handling to the base implementation.
        /// </summary>
        protected override void OnConsultationInfoChanging()
        {
            var cosInfo = ConsultationInfo;
            base.OnConsultationInfoChanging();
        }

        /// <summary>
        /// Subscribes four LiveMeeting handlers. Dispose removes exactly these four, so any handler
        /// added here must also be removed there.
        /// </summary>
        public MeetingRecipient(MeetingLiveVideoProvider videoProvider) : base(videoProvider)
        {
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            VCloudClientManger.LiveMeeting.CancelStartMeetingNotificationArrived += OnCancelStartMeetingNotificationArrived;

            VCloudClientManger.LiveMeeting.StartMeetingNotificationArrived += OnStartMeetingNotificationArrived;
            VCloudClientManger.LiveMeeting.RejectMeetingNotificationArrived += OnRejectMeetingNotificationArrived;

            VCloudClientManger.LiveMeeting.RejectEmergencyConsultationNotificationArrived += OnRejectEmergencyConsultationNotificationArrived;
        }

        /// <summary>
        /// Role gate shared by the overrides below: when the local role is
        /// MeetingRoleType.Diagnosis, the notification is dropped and the base handling never runs.
        /// </summary>
        protected override void OnRemoteUserLeaveRoomArrived(string userId, int reason)
        {
            if (VCloudClientManger.LiveMeeting.CurrentRoleType != MeetingRoleType.Diagnosis)
            {
                base.OnRemoteUserLeaveRoomArrived(userId, reason);
            }
        }
        protected override void OnTryToReconnect()
        {
            if (VCloudClientManger.LiveMeeting.CurrentRoleType != MeetingRoleType.Diagnosis)
            {
                base.OnTryToReconnect();
            }
        }
        protected override void OnChatMemberHeartbeatStatusNotificationArrived(object sender, ChatMemberHeartbeatStatusNotification e)
        {
            if (VCloudClientManger.LiveMeeting.CurrentRoleType != MeetingRoleType.Diagnosis)
            {
                base.OnChatMemberHeartbeatStatusNotificationArrived(sender, e);
            }
        }
        protected override void OnCloseMeeting(object sender, EventArgs e)
        {
            if (VCloudClientManger.LiveMeeting.CurrentRoleType != MeetingRoleType.Diagnosis)
            {
                base.OnCloseMeeting(sender, e);
            }
        }

        /// <summary>
        /// This is an async void handler, so the raiser cannot observe its exceptions; the try
        /// block below is what catches failures from the await.
        /// </summary>
        private async void OnRejectMeetingNotificationArrived(object sender, RejectMeetingNotification e)
        {
            if (VCloudClientManger.LiveMeeting.CurrentRoleType != MeetingRoleType.Diagnosis)
            {
                try
                {
                    Logger.WriteLineInfo($"MeetingRecipient OnRejectMeetingNotificationArrived,CurrentRoleType:{VCloudClientManger.LiveMeeting.CurrentRoleType}");
                    // The null-conditional chain means a missing ConsultationInfo, missing member
                    // list or unknown user id all yield null, and the handler then does nothing
                    // beyond logging.
                    var rejectedMemberInfo = ConsultationInfo?.MeetingMemberInfos?.FirstOrDefault(f => f.Id == e.UserId);
                    if (rejectedMemberInfo != null)
                    {
                        // The video rejection is awaited before subscribers are notified and
                        // before the member list is changed.
                        await VideoProvider.RejectMeetingCall(e.UserId);
                    }

                    if (rejectedMemberInfo != null)
                    {
                        RejectMeetingNotificationArrived?.Invoke(this, e);
                        // AllFlow members stay in the list, marked NotAccepted. Members of any
                        // other role are removed outright.
                        if (rejectedMemberInfo.RoleType != MeetingRoleType.AllFlow)
                        {
                            ConsultationInfo.MeetingMemberInfos.Remove(rejectedMemberInfo);
                        }
                        else
                        {
                            rejectedMemberInfo.State = LiveStates.NotAccepted;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The log records whether ConsultationInfo was null at the time of the
                    // failure.
                    Logger.WriteLineError($"MeetingRecipient OnRejectMeetingNotificationArrived ex:{ex},ConsultationInfo :{ConsultationInfo == null}");
                }


            }
        }

        protected override void OnChatPendingMemberTimeoutNotificationArrived(object sender, ChatPendingMemberTimeoutNotification e)
        {
            if (VCloudClientManger.LiveMeeting.CurrentRoleType != MeetingRoleType.Diagnosis)
            {
                base.OnChatPendingMemberTimeoutNotificationArrived(sender, e);
            }
        }

        protected override void OnMeetingMemberNotificationArrived(object sender, MeetingMemberNotification e)
        {
            if (VCloudClientManger.LiveMeeting.CurrentRoleType != MeetingRoleType.Diagnosis)
            {
                base.OnMeetingMemberNotificationArrived(sender, e);
            }
        }

        protected override void OnMeetingHangupNotificationArrived(object sender, MeetingHangupNotification e)
        {
            if (VCloudClientManger.LiveMeeting.CurrentRoleType != MeetingRoleType.Diagnosis)
            {
                base.OnMeetingHangupNotificationArrived(sender, e);
            }
        }
        
        private void OnCancelStartMeetingNotificationArrived(object sender, CancelStartMeetingNotification e)
        {
            // Once AcceptMeeting has set IsMeeting, a late cancel notification cannot clear the
            // consultation of a meeting already joined.
            if (VCloudClientManger.LiveMeeting.IsMeeting)
                return;
            if (VCloudClientManger.LiveMeeting.CurrentRoleType != MeetingRoleType.Diagnosis)
            {
                // ConsultationInfo is cleared before subscribers are told, so their handlers see
                // no pending consultation.
                ConsultationInfo = null;
                CancelStartMeetingNotificationArrived?.Invoke(this, e);
            }
        }
        
        private void OnStartMeetingNotificationArrived(object sender, StartMeetingNotification e)
        {
            // Clients logged in from TerminalOnline ignore start notifications entirely, without
            // playing the sound.
            if (PlatformManager.LoginSource == Alsaren.vCloud.Protocol.Infrastructures.LoginSource.TerminalOnline)
                return;
            var _clientConfigurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            PlatformManager.MediaHelper.PlaySound();
            var mode = e.Mode;
            var roomId = e.RoomId;
            var liveProtocol = e.LiveProtocol;
            // The local role comes from the member whose Id equals Account.Id. That role then
            // drives every Diagnosis gate in this class.
            VCloudClientManger.LiveMeeting.CurrentRoleType = e.Members.FirstOrDefault(f => f.Id == Account.Id).RoleType;
            LocalChatTable localChatTable = null;
            // The chat table is loaded for the contact matching the Diagnosis-role member. If no
            // contact address matches, ChatTable stays null.
            var chatUserAddress = _contactsManager.ContactsAddresses.FirstOrDefault(m => m.Id == e.Members.FirstOrDefault(f => f.RoleType == MeetingRoleType.Diagnosis).Id);
            if (chatUserAddress != null)
            {
                // .Result blocks this handler until the chat table lookup completes.
                localChatTable = GetLocalChatTable(chatUserAddress).Result;
            }
            // Every member is copied here; filtering by state happens only when ConsultationInfo
            // is built.
            var members = new List<MeetingMemberInfo>();
            foreach (var m in e.Members)
            {
                var memberInfo = new MeetingMemberInfo
                {
                    OperationType = m.OperationType,
                    RoleType = m.RoleType,
                    RoomId = m.RoomId,
                    LoginSource = m.LoginSource,
                    State = m.PushLiveState,
                    Id = m.Id,
                    Name = m.Name,
                    DisplayName = m.DisplayName,
                    Avatar = m.Avatar,
                    UserSign = m.UserSign,
                    PushUrl = m.PushUrl,
                    PullRtmpUrl = m.PullRtmpUrl,
                    PullFlvUrl = m.PullFlvUrl,
                    PullHlsUrl = m.PullHlsUrl
                };
                members.Add(memberInfo);
            }
            // This default instance is kept when a multi-channel terminal has no channel to use as
            // the terminal stream.
            var terminalInfo = new TerminalInfo();
            // Only the first live terminal in the notification is used.
            var info = e.LiveTerminals.FirstOrDefault();
            if (info.IsMultiChannels)
            {
                // Prefers the channel named "Main", else the first channel. For channels [Main,
                // Cam], Main is the terminal stream and Cam the camera.
                var terminalMessage = info.Channels.Select(f=>f.Name).Contains("Main")? info.Channels.FirstOrDefault(f => f.Name == "Main"):info.Channels.FirstOrDefault();
                // The camera is chosen by position, always the second channel, regardless of its
                // name. With a single channel it is null, so CameraLiveEnabled is false, the sizes
                // are 0 and CameraUrl is null.
                var cameraMessage = info.Channels.Count>1?info.Channels[1]:null;
                if (terminalMessage != null)
                {
                    terminalInfo = new TerminalInfo
                    {
                        IsMultiChannels = info.IsMultiChannels,
                        OperationType = info.OperationType,
                        TerminalLiveEnabled = terminalMessage.Enable,
                        CameraLiveEnabled = cameraMessage?.Enable == true,
                        IsMergeChannel = info.IsMergeChannel,
                        TerminalWidth = terminalMessage.Width,
                        TerminalHeight = terminalMessage.Height,
                        TerminalUrl = terminalMessage.RtmpUrl,
                        CameraWidth = cameraMessage?.Width ?? 0,
                        CameraHeight = cameraMessage?.Height ?? 0,
                        CameraUrl = cameraMessage?.RtmpUrl,
                        TerminalLiveProtocol = info.LiveProtocol,
                        IntegerRoomId = info.IntegerRoomId,
                        TerminalIntegerRoomId = info.TerminalIntegerRoomId,
                        State = info.State,
                        Id = string.IsNullOrEmpty(terminalMessage.UserId)?info.Id: terminalMessage.UserId,
                        CameraId = cameraMessage?.UserId
                    };
                }
            }
            else
            {
                // For a single-channel terminal, fields are copied as they come; IsMultiChannels
                // is left at its default.
                terminalInfo = new TerminalInfo
                {
                    OperationType = info.OperationType,
                    TerminalLiveEnabled = info.TerminalLiveEnabled,
                    CameraLiveEnabled = info.CameraLiveEnabled,
                    IsMergeChannel = info.IsMergeChannel,
                    TerminalWidth = info.TerminalWidth,
                    TerminalHeight = info.TerminalHeight,
                    TerminalUrl = info.TerminalUrl,
                    CameraWidth = info.CameraWidth,
                    CameraHeight = info.CameraHeight,
                    CameraUrl = info.CameraUrl,
                    TerminalLiveProtocol = info.LiveProtocol,
                    IntegerRoomId = info.IntegerRoomId,
                    TerminalIntegerRoomId = info.TerminalIntegerRoomId,
                    State = info.State,
                    Id = info.Id,
                };
            }
            // Replacing ConsultationInfo under MeetingInfoLocker serializes it with other code
            // that locks the same object.
            lock (MeetingInfoLocker)
            {
                ConsultationInfo = new ConsultationInfo(ChatRole.Initiator)
                {
                    AppId = e.AppId,
                    ChatTable = localChatTable,
                    RoomId = e.RoomId,
                    LiveTalkingMode = mode,
                    IntegerRoomId = e.IntegerRoomId,
                    LiveProtocol = e.LiveProtocol,
                    MeetingMemberInfos = members.Where(f => f.State == LiveStates.Chatting|| f.State == LiveStates.JustLiving).ToList(),
                    TerminalInfo = terminalInfo
                };
            }
            // A start notification that arrives during an emergency chain marks the consultation
            // as an instant call and ends the chain. Later rejection notifications then fail the
            // InstantCallInfo check and no longer advance to the next expert.
            if (InstantCallInfo != null)
            {
                ConsultationInfo.IsInstantCall = true;
                InstantCallInfo = null;
            }
            StartMeetingNotificationArrived?.Invoke(this, ConsultationInfo);
            Logger.WriteLineInfo($"MeetingRecipient OnStartMeetingNotificationArrived ,CurrentRoleType:{VCloudClientManger.LiveMeeting.CurrentRoleType}");
        }

        /// <summary>
        /// Expects ConsultationInfo to hold a Diagnosis-role member, which is passed as the
        /// initiator. It asks LiveMeeting to accept with state JustLiving and returns whatever
        /// state comes back, so the caller can react when joining did not succeed.
        /// </summary>
        public LiveStates AcceptMeeting(FeatureSource featureSource)
        {
            Logger.WriteLineInfo($"MeetingRecipient AcceptMeeting roomId:{RoomId} ,CurrentRoleType:{VCloudClientManger.LiveMeeting.CurrentRoleType}");
            PlatformManager.DeviceManager.RefreshVideoDevices();
            var param = _systemManager.GetParameter<StringParameter>("SystemCamera");
            var state = LiveStates.JustLiving;
            var initiator = ConsultationInfo.MeetingMemberInfos.FirstOrDefault(f => f.RoleType == MeetingRoleType.Diagnosis);
            var contactor = VCloudClientManger.LiveMeeting.AcceptMeeting(RoomId, featureSource,state, initiator.Id);
            // The event, IsMeeting and the video start happen only when the returned state is
            // JustLiving.
            if (contactor.State == LiveStates.JustLiving)
            {
                RecipientAcceptedMeetingArrived?.Invoke(this, ConsultationInfo);
                VCloudClientManger.LiveMeeting.IsMeeting = true;
                // AcceptAsync is not awaited, so StartLiveWatcher starts right after the accept
                // begins, not after it finishes.
                VideoProvider.AcceptAsync(ConsultationInfo);
                VideoProvider.StartLiveWatcher();
            }
            return contactor.State;
        }

        /// <summary>
        /// Sends the rejection for the current RoomId, then drops the pending consultation.
        /// </summary>
        public void RejectMeeting(string initiatorId)
        {
            VCloudClientManger.LiveMeeting.RejectMeeting(RoomId, initiatorId);
            ConsultationInfo = null;
        }

        public async Task<bool> CreateAndStartEmergencyConsultationAsync(InstantCallInfo instantCallInfo)
        {
            // The chain must start at the expert with Sort 0. Without one, the method returns
            // false and InstantCallInfo is left unchanged.
            var firstSortExpert = instantCallInfo.SortExperts.FirstOrDefault(f => f.Sort == 0);
            if (firstSortExpert == null)
            {
                return false;
            }

            // InstantCallInfo is set before the await, so the chain already counts as active while
            // the call is being created.
            InstantCallInfo = instantCallInfo;
            var result = await VCloudClientManger.LiveMeeting.CreateAndStartEmergencyConsultationAsync(instantCallInfo.EquCode, instantCallInfo.ApplyDoctor, firstSortExpert.UserName);
            // CurrentSort and ConsultationId are written from the result even when IsSuccess is
            // false; only the return value reports the failure.
            instantCallInfo.CurrentSort = 0;
            instantCallInfo.ConsultationId = result.Id;
            return result.IsSuccess;
        }

        /// <summary>
        /// Cancels the call to the expert whose Sort equals CurrentSort, which is the one being
        /// rung now. It returns false when no chain is active.
        /// </summary>
        public async Task<bool> CancelEmergencyConsulttationAsync()
        {
            if (InstantCallInfo != null)
            {
                var result = await VCloudClientManger.LiveMeeting.CancelEmergencyConsulttationAsync(InstantCallInfo.ConsultationId, InstantCallInfo.SortExperts.FirstOrDefault(f => f.Sort == InstantCallInfo.CurrentSort).UserId);
                InstantCallInfo = null;
                return result;
            }
            return false;
        }

        /// <summary>
        /// Advances the emergency chain on a rejection. Example with experts at Sort 0, 1 and 2:
        /// when expert 0 rejects, Sort 1 is called and CurrentSort becomes 1 with a new
        /// ConsultationId. When expert 2 later rejects, there is no Sort 3, so the hint is shown,
        /// the event is raised and the chain is cleared.
        /// </summary>
        private async void OnRejectEmergencyConsultationNotificationArrived(object sender, RejectEmergencyConsultationNotification e)
        {
            Logger.WriteLineInfo("MeetingRecipient OnRejectEmergencyConsultationNotificationArrived,reason:" + e.Reason);
            // The ConsultationId must match, so a rejection belonging to an earlier call in the
            // chain cannot advance it a second time.
            if (InstantCallInfo != null && InstantCallInfo.SortExperts != null && InstantCallInfo.ConsultationId == e.ConsultationId)
            {
                var prevSortExpert = InstantCallInfo.SortExperts.FirstOrDefault(f => f.UserId == e.ExpertId);
                if (prevSortExpert != null)
                {
                    var nextSortExpert = InstantCallInfo.SortExperts.FirstOrDefault(f => f.Sort == prevSortExpert.Sort + 1);
                    if (nextSortExpert != null)
                    {
                        // The reference is captured before the await, so the results are written
                        // to the same object even if InstantCallInfo changes in the meantime.
                        var callInfo = InstantCallInfo;
                        var result = await VCloudClientManger.LiveMeeting.CreateAndStartEmergencyConsultationAsync(callInfo.EquCode, callInfo.ApplyDoctor, nextSortExpert.UserName);
                        callInfo.CurrentSort = nextSortExpert.Sort;
                        callInfo.ConsultationId = result.Id;
                    }
                    else
                    {
                        UIManager.ShowHintMessage("NoExpertResponse"); //专家均无响应
                        NoExpertsRespondedToTheCallEventHandler?.Invoke(this, EventArgs.Empty);
                        InstantCallInfo = null;
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes the four LiveMeeting handlers before base disposal, so no notification
        /// reaches a disposed instance through them.
        /// </summary>
        public override void Dispose()
        {
            VCloudClientManger.LiveMeeting.CancelStartMeetingNotificationArrived -= OnCancelStartMeetingNotificationArrived;
            VCloudClientManger.LiveMeeting.StartMeetingNotificationArrived -= OnStartMeetingNotificationArrived;
            VCloudClientManger.LiveMeeting.RejectMeetingNotificationArrived -= OnRejectMeetingNotificationArrived;
            VCloudClientManger.LiveMeeting.RejectEmergencyConsultationNotificationArrived -= OnRejectEmergencyConsultationNotificationArrived;
            base.Dispose();
        }
    }
}
