/*
 * Keeps the state of one consultation (video meeting) session and reacts to notifications from the
 * live-meeting manager, the video provider and the client manager's network relogin events. The
 * constructor wires every handler and Dispose unwires them. Most handlers first drop notifications
 * whose RoomId differs from the current consultation, then update
 * ConsultationInfo.MeetingMemberInfos, re-raise a public event for subclasses or UI, and may end
 * the session through CloseMeeting. CloseMeeting runs under its own lock, clears IsMeeting, hangs
 * up the video, raises HangupNotificationArrived, nulls ConsultationInfo and resets the role.
 * Setting ConsultationInfo also resets the reconnect counter and re-arms the network grace wait
 * through IsWaiting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Messages;
using Alsaren.vCloud.Protocol.Messages.Live;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Managers;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    // 会诊直播的情形，与聊天直播的情形大不相同，故需要有一个完全独立的类实现和这边的事件交互
    public abstract class MeetingClient : IDisposable
    {
        #region fields

        /// <summary>
        /// Manager references are resolved once from the AppManager singleton in the constructor
        /// and are never reassigned.
        /// </summary>
        protected readonly IvCloudClientManager VCloudClientManger;
        protected readonly IUIManager UIManager;
        protected readonly IPlatformManager PlatformManager;
        protected readonly Alsaren.vCloud.Common.Client.Managers.Interfaces.IMessageManager _messageManager;
        protected readonly Alsaren.vCloud.Common.Client.Managers.Interfaces.IContactsManager _contactsManager;
        /// <summary>
        /// Supplied by the subclass; its events are subscribed in the constructor and detached in
        /// Dispose.
        /// </summary>
        protected readonly MeetingLiveVideoProvider VideoProvider;

        private ConsultationInfo _consultationInfo;

        /// <summary>
        /// Number of reconnect warnings shown by OnTryToReconnect; set back to 0 whenever
        /// ConsultationInfo changes to a different instance.
        /// </summary>
        protected int count;
        #endregion

        #region Properties

        private AccountDetail _account;

        protected AccountDetail Account
        {
            get
            {
                // Re-read on every get, so after a relogin it reflects whatever account the
                // account manager holds now; _account only remembers the last value read.
                _account = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail;
                return _account;
            }
        }

        /// <summary>
        /// Handlers compare each notification's RoomId against this to ignore other rooms.
        /// </summary>
        protected string RoomId { get { return ConsultationInfo != null ? ConsultationInfo.RoomId : ""; } }

        protected ConsultationInfo ConsultationInfo
        {
            get { return _consultationInfo; }
            set
            {
                // Acts only when the reference changes, so assigning the same instance again
                // neither fires the hooks nor resets count. Order matters: the changing hook still
                // sees the old value, the changed hook sees the new one, then count is cleared.
                if (_consultationInfo != value)
                {
                    OnConsultationInfoChanging();
                    _consultationInfo = value;
                    OnConsultationInfoChanged();
                    count = 0;
                }
            }
        }

        /// <summary>
        /// Runs before the old value is replaced, so ConsultationInfo here is still the outgoing
        /// consultation; it logs only when one existed.
        /// </summary>
        protected virtual void OnConsultationInfoChanging()
        {
            if (ConsultationInfo != null)
            {
                Logger.WriteLineInfo(@"MeetingClient OnCurrentChatTableChanging");
            }
        }

        protected virtual void OnConsultationInfoChanged()
        {
            // Only a new non-null consultation re-arms IsWaiting, so the next network drop starts
            // a fresh 10 s grace period in OnAccountRelogining; assigning null leaves IsWaiting as
            // it was.
            if (ConsultationInfo != null)
            {
                IsWaiting = true;
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// 远端的人离开会议的事件
        /// </summary>
        public event Action<String, Int32> RemoteUserLeaveRoomArrived;
        /// <summary>
        /// 挂断的事件
        /// </summary>
        public event EventHandler<HangupNotification> HangupNotificationArrived;
        /// <summary>
        /// 心跳状态通知事件
        /// </summary>
        public event EventHandler<ChatMemberHeartbeatStatusNotification> ChatMemberHeartbeatStatusNotificationArrived;
        /// <summary>
        /// 会议等人超时事件
        /// </summary>
        public event EventHandler<ChatPendingMemberTimeoutNotification> ChatPendingMemberTimeoutNotificationArrived;
        /// <summary>
        /// 会议成员变更事件
        /// </summary>
        public event EventHandler<MeetingMemberNotification> MeetingMemberNotificationArrived;
        /// <summary>
        /// 会诊视频开关状态事件
        /// </summary>
        public event EventHandler MeetingMemberCameraStatusChanges;
      
        #endregion

        #region constructors

        protected object MeetingInfoLocker = new object();
        /// <summary>
        /// True means a network drop may start the grace wait; false while a wait is running so
        /// further drops don't start another.
        /// </summary>
        protected bool IsWaiting = true;

        protected MeetingClient(MeetingLiveVideoProvider videoProvider)
        {
            // Assigned first because the subscriptions below attach to the provider's events.
            this.VideoProvider = videoProvider;

            VCloudClientManger = AppManager.Instance.GetManager<IvCloudClientManager>();
            UIManager = AppManager.Instance.GetManager<IUIManager>();
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            _contactsManager = AppManager.Instance.GetManager<IContactsManager>();

            //其他人离开Room的事件（前端UI由继承类实现）
            VideoProvider.RemoteUserLeaveRoomArrived += OnRemoteUserLeaveRoomArrived;
            // Each subscription here has a matching removal in Dispose; a new one added here needs
            // its removal there too.
            VideoProvider.TryToReconnect += OnTryToReconnect;
            VideoProvider.CloseMeeting += OnCloseMeeting;
            VCloudClientManger.LiveMeeting.MeetingMemberNotificationArrived += OnMeetingMemberNotificationArrived;
            VCloudClientManger.LiveMeeting.MeetingHangupNotificationArrived += OnMeetingHangupNotificationArrived;
            VCloudClientManger.LiveMeeting.ChatPendingMemberTimeoutNotificationArrived += OnChatPendingMemberTimeoutNotificationArrived;
            VCloudClientManger.AccountRelogining += OnAccountRelogining;
            VCloudClientManger.AccountRelogin += OnAccountRelogin;

            VCloudClientManger.LiveMeeting.MuteVideoUserChangeNotificationArrived += OnMuteVideoUserChangeNotificationArrived;
        }

        #endregion

        #region Event Handlers

        #region VCloudClientManger.LiveMeeting

        /// <summary>禁用/启用视频
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMuteVideoUserChangeNotificationArrived(object sender, MuteVideoUserChangeNotification e)
        {
            //修改对应会诊成员的LiveCameStatus
            if (e.RoomId == RoomId)
            {
                // Every member's state is overwritten, not just the changed ones. Example:
                // MuteVideoUsers {"a"}, members a and b, gives a VideoMuted|AudioUnMuted and b
                // VideoUnMuted.
                foreach (var item in this.ConsultationInfo.MeetingMemberInfos)
                {
                    if (e.MuteVideoUsers.Contains(item.Id))//禁用视频
                    {
                        item.State = LiveStates.VideoMuted | LiveStates.AudioUnMuted;
                    }
                    else//启用视频
                    {
                        item.State = LiveStates.VideoUnMuted;
                    }
                }
                Logger.WriteLineInfo("Meeting memeber camera status is invoking");
                // Raised once after the whole list is updated and carries no data, so listeners
                // must read the member states themselves.
                MeetingMemberCameraStatusChanges?.Invoke(this, EventArgs.Empty);
                Logger.WriteLineInfo("Meeting memeber camera status is invoked");
            }
        }

        protected virtual void OnMeetingHangupNotificationArrived(object sender, MeetingHangupNotification e)
        {
            if (e.RoomId != RoomId)
            {
                Logger.WriteLineInfo(string.Format("MeetingClient OnMeetingHangupNotificationArrived,CurrentRoleType:{0},RoomId:{1},NotificationRoomId:{2}", VCloudClientManger.LiveMeeting.CurrentRoleType, RoomId, e.RoomId));
                return;
            }

            // Name of the member who hung up; null when that user is not in the list, in which
            // case the hint shows only the translated reason.
            string wrongUser = this.ConsultationInfo.MeetingMemberInfos.FirstOrDefault(f => f.Id == e.UserId)?.Name;
            if (e.HangupReason == LiveStates.AbnormalExit)
            {
                UIManager.ShowHintMessage(wrongUser + " " + "AbnormalExit".Translate());
            }
            else if (e.HangupReason == LiveStates.SessionReplacing)
            {
                UIManager.ShowHintMessage(wrongUser + " " + "SessionReplaced".Translate());
            }

            // While still in a meeting GeneralExit is enough. Otherwise RemoteUserExitFromRtmp is
            // used because CloseMeeting returns early for GeneralExit when IsMeeting is false, and
            // this reason lets the cleanup still run.
            var reason = VCloudClientManger.LiveMeeting.IsMeeting ? CloseMeetingReason.GeneralExit : CloseMeetingReason.RemoteUserExitFromRtmp;
            CloseMeeting(reason);
        }

        //网络恢复，由VCloudClientManager触发事件
        private void OnAccountRelogin(object sender, EventArgs e)
        {
        }

        //网络断开，由VCloudClientManager触发事件
        private async void OnAccountRelogining(object sender, EventArgs e)
        {
            // Not in a meeting but with a consultation pending (for example still waiting for the
            // other side), the session is dropped at once. In a meeting, or with no consultation,
            // the grace wait starts only if IsWaiting is set. Otherwise nothing happens.
            if (!VCloudClientManger.LiveMeeting.IsMeeting && ConsultationInfo != null)
            {
                Logger.WriteLineInfo("Network down,but not in meeting");
                UIManager.ShowHintMessage("NetWarn");
                // Raised before ConsultationInfo is cleared, so listeners calling
                // GetCurrentMeetingInfo during the event still get the old consultation.
                HangupNotificationArrived?.Invoke(this, new HangupNotification());
                ConsultationInfo = null;
            }
            else if (IsWaiting)
            {
                // Cleared before waiting so drops reported during the 10 s window don't start a
                // second wait.
                IsWaiting = false;
                Logger.WriteLineInfo("Network down, need to wait for 10s.");
                UIManager.ShowHintMessage("NetWarn");
                await Task.Run(() =>
                {
                    // Blocks a pool thread for 10000 ms, then checks the connection once. Still
                    // down means the meeting is closed. Back up means IsWaiting is re-armed for
                    // the next drop.
                    Thread.Sleep(10000);

                    if (!VCloudClientManger.IsConnected)
                    {
                        CloseMeeting(CloseMeetingReason.GeneralExit);
                    }
                    else
                    {
                        IsWaiting = true;
                    }
                });
            }
        }

        #endregion

        #region ConsultationInfo.ItemChanged

        /// <summary>
        /// 获得当前正在进行的会诊的信息
        /// </summary>
        /// <returns></returns>
        public ConsultationInfo GetCurrentMeetingInfo()
        {
            // Read under MeetingInfoLocker so callers on other threads see a consistent reference.
            lock (MeetingInfoLocker)
            {
                return ConsultationInfo;
            }
        }
        #endregion

        #region VideoProvider

        /// <summary>
        /// async void, so the whole body is wrapped in try/catch; an exception escaping here could
        /// not be observed by the caller.
        /// </summary>
        protected virtual async void OnRemoteUserLeaveRoomArrived(String userId, Int32 reason)
        {
            try
            {
                Logger.WriteLineInfo(string.Format("MeetingClient OnRemoteUserLeaveRoomArrived LeaveUserId:{0},reason:{1},CurrentRoleType:{2}", userId, reason, VCloudClientManger.LiveMeeting.CurrentRoleType));
                // The public event fires for every leaving user, before the member lookup, even if
                // the user is not in the list.
                RemoteUserLeaveRoomArrived?.Invoke(userId, reason);

                var removeUsers = ConsultationInfo?.MeetingMemberInfos?.FirstOrDefault(f => f.Id == userId);
                if (removeUsers != null)
                {
                    // An anchor or assistant leaving ends the whole meeting with
                    // RemoteUserExitFromTrtc, which also makes CloseMeeting destroy the room. Any
                    // other role is rejected at the video provider and then removed from the
                    // member list.
                    switch (removeUsers.RoleType)
                    {
                        case MeetingRoleType.MeetingAnchor:
                        case MeetingRoleType.MeetingAssistant:
                            await Task.Run(() => { CloseMeeting(CloseMeetingReason.RemoteUserExitFromTrtc); });
                            break;
                        default:
                            await VideoProvider.RejectMeetingCall(userId);
                            ConsultationInfo.MeetingMemberInfos.Remove(removeUsers);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("MeetingClient OnRemoteUserLeaveRoomArrived,CurrentRoleType:{0} LeaveUserId:{1},reason:{2},error:{3}", VCloudClientManger.LiveMeeting.CurrentRoleType, userId, reason, ex));
            }
        }

        protected virtual void OnTryToReconnect()
        {
            try
            {
                Logger.WriteLineInfo(string.Format("MeetingClient OnTryToReconnect count:{0},CurrentRoleType:{1}", count, VCloudClientManger.LiveMeeting.CurrentRoleType));
                // The first two calls (count 0 and 1) increment count and show a warning; from the
                // third call on the "down" hint is shown. Example: 0 → warning, count 1; 1 →
                // warning, count 2; 2 → down, count stays 2.
                if (count > 1)
                {
                    var removeUsers = ConsultationInfo?.MeetingMemberInfos?.FirstOrDefault(f => f.Id == Account.Id);
                    UIManager.ShowHintMessage("ChatLiveHeartbeatDown");
                }
                else
                {
                    count++;
                    UIManager.ShowHintMessage("ChatLiveHeartbeatWarning");
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("MeetingClient OnTryToReconnect,CurrentRoleType:{0} count:{1},error:{2}", VCloudClientManger.LiveMeeting.CurrentRoleType, count, ex));
            }
        }

        /// <summary>
        /// Same room filter and public re-raise as the other handlers, then the member named by the
        /// heartbeat is handled like a user leaving the room.
        /// </summary>
        protected virtual async void OnChatMemberHeartbeatStatusNotificationArrived(object sender, ChatMemberHeartbeatStatusNotification e)
        {
            try
            {
                if (e.RoomId != RoomId)
                {
                    Logger.WriteLineInfo(string.Format("MeetingClient OnChatMemberHeartbeatStatusNotificationArrived,CurrentRoleType:{0},RoomId:{1},NotificationRoomId:{2}", VCloudClientManger.LiveMeeting.CurrentRoleType, RoomId, e.RoomId));
                    return;
                }

                Logger.WriteLineInfo(string.Format("MeetingClient OnChatMemberHeartbeatStatusNotificationArrived HeartBeatMemberId:{0},CurrentRoleType:{1}", e.HeartBeatMemberId, VCloudClientManger.LiveMeeting.CurrentRoleType));
                ChatMemberHeartbeatStatusNotificationArrived?.Invoke(this, e);

                var removeUsers = ConsultationInfo?.MeetingMemberInfos?.FirstOrDefault(f => f.Id == e.HeartBeatMemberId);
                if (removeUsers != null)
                {
                    // Losing the anchor, an assistant or the current account itself ends the
                    // meeting. CloseMeeting uses the default GeneralExit, so this is a no-op if
                    // IsMeeting is already false.
                    if (removeUsers.RoleType == MeetingRoleType.MeetingAnchor || removeUsers.RoleType == MeetingRoleType.MeetingAssistant || e.HeartBeatMemberId == Account.Id)
                    {
                        CloseMeeting();
                    }
                    else
                    {
                        // Other members are rejected at the video provider first, then dropped
                        // from the local list.
                        await VideoProvider.RejectMeetingCall(e.HeartBeatMemberId);
                        ConsultationInfo.MeetingMemberInfos.Remove(removeUsers);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("MeetingClient OnChatMemberHeartbeatStatusNotificationArrived,CurrentRoleType:{0},error:{1}", VCloudClientManger.LiveMeeting.CurrentRoleType, ex));
            }
        }

        protected virtual void OnCloseMeeting(object sender, EventArgs e)
        {
            Logger.WriteLineInfo(string.Format("MeetingClient OnCloseMeeting heartbeat RTMP to break off,CurrentRoleType:{0}", VCloudClientManger.LiveMeeting.CurrentRoleType));
            // Uses GeneralExit, so it only acts while IsMeeting is still true.
            CloseMeeting();
        }

        #endregion

        #region LiveMeeting.ChatPendingMemberTimeoutNotificationArrived

        protected virtual void OnChatPendingMemberTimeoutNotificationArrived(object sender, ChatPendingMemberTimeoutNotification e)
        {
            if (e.RoomId != RoomId)
            {
                Logger.WriteLineInfo(string.Format("MeetingClient OnChatPendingMemberTimeoutNotificationArrived,CurrentRoleType:{0},RoomId:{1},NotificationRoomId:{2}", VCloudClientManger.LiveMeeting.CurrentRoleType, RoomId, e.RoomId));
                return;
            }

            Logger.WriteLineInfo(string.Format("MeetingClient OnChatPendingMemberTimeoutNotificationArrived,CurrentRoleType:{0}", VCloudClientManger.LiveMeeting.CurrentRoleType));
            try
            {
                ChatPendingMemberTimeoutNotificationArrived?.Invoke(sender, e);
                // Each timed-out user is checked in turn. If it is the current account, the
                // meeting closes and ConsultationInfo becomes null, so the ?. lookups for the
                // remaining ids find nobody and the loop ends harmlessly.
                foreach (var userId in e.UserIds)
                {
                    var removeUsers = ConsultationInfo?.MeetingMemberInfos?.FirstOrDefault(f => f.Id == userId);
                    if (removeUsers != null)
                    {
                        if (removeUsers.Id == Account.Id)
                        {
                            CloseMeeting(CloseMeetingReason.GeneralExit);
                        }
                        else
                        {
                            ConsultationInfo.MeetingMemberInfos.Remove(removeUsers);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("MeetingClient OnChatPendingMemberTimeoutNotificationArrived,CurrentRoleType:{0},error:{1}", VCloudClientManger.LiveMeeting.CurrentRoleType, ex));
            }
        }
        #endregion

        #region LiveMeeting.MeetingMemberNotificationArrived

        /// <summary>
        /// 处理会议成员变更事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnMeetingMemberNotificationArrived(object sender, MeetingMemberNotification e)
        {
            try
            {
                if (e.RoomId != RoomId)
                {
                    Logger.WriteLineInfo(string.Format("MeetingClient OnMeetingMemberNotificationArrived,CurrentRoleType:{0},RoomId:{1},NotificationRoomId:{2}", VCloudClientManger.LiveMeeting.CurrentRoleType, RoomId, e.RoomId));
                    return;
                }
                Logger.WriteLineInfo(string.Format("MeetingClient OnMeetingMemberNotificationArrived,CurrentRoleType:{0}", VCloudClientManger.LiveMeeting.CurrentRoleType));

                // Two paths: during a meeting the video provider is told and the public event
                // fires; before the meeting starts only the local member list is kept up to date.
                if (VCloudClientManger.LiveMeeting.IsMeeting)
                {
                    // A deleted member carrying the MeetingRejected role ends the session here
                    // directly, not through CloseMeeting. This path does not take the close lock
                    // and does not reset CurrentRoleType.
                    if (e.Members.FirstOrDefault(f => f.RoleType == MeetingRoleType.MeetingRejected && f.OperationType==ClientMessageOperationType.Delete) != null)
                    {
                        VCloudClientManger.LiveMeeting.IsMeeting = false;
                        VideoProvider.HangupAsync();
                        HangupNotificationArrived?.Invoke(this, new HangupNotification());
                        ConsultationInfo = null;
                    }
                    else
                    {
                        // The video provider is updated before the local list, and the public
                        // event fires last so listeners see the updated members.
                        VideoProvider.MeetingMemberChange(e);
                        foreach (MeetingMemberInfoMessage member in e.Members)
                        {
                            // Create adds a copy of the message fields. Every other operation type
                            // is treated as removal by Id. This path does not check for
                            // duplicates.
                            if (member.OperationType == ClientMessageOperationType.Create)
                            {
                                MeetingMemberInfo createMemeber = new MeetingMemberInfo()
                                {
                                    OperationType = member.OperationType,
                                    RoleType = member.RoleType,
                                    RoomId = member.RoomId,
                                    LoginSource = member.LoginSource,
                                    State = member.State,
                                    Id = member.Id,
                                    Name = member.Name,
                                    DisplayName = member.DisplayName,
                                    Avatar = member.Avatar,
                                    UserSign = member.UserSign,
                                    PushUrl = member.PushUrl,
                                    PullRtmpUrl = member.PullRtmpUrl,
                                    PullFlvUrl = member.PullFlvUrl,
                                    PullHlsUrl = member.PullHlsUrl,
                                };
                                ConsultationInfo.MeetingMemberInfos.Add(createMemeber);
                            }
                            else
                            {
                                var removeMemeber = ConsultationInfo?.MeetingMemberInfos.FirstOrDefault(f => f.Id == member.Id);
                                ConsultationInfo?.MeetingMemberInfos.Remove(removeMemeber);
                            }

                        }
                        MeetingMemberNotificationArrived?.Invoke(this, e);
                    }
                }
                else
                {
                    // 这个Notification在对方没有接受通话就已经收到，
                    // 由于没有调用MeetingMemberChange，后来的Notification将永远丢失
                    // 添加逻辑处理相关数据
                    Logger.WriteLineInfo(string.Format("Manage the memeber list while waiting for recipient acceptting the invitation"));
                    // Without this, member changes arriving before the invitation is accepted
                    // would be lost, since MeetingMemberChange is not called on this path.
                    foreach (MeetingMemberInfoMessage member in e.Members)
                    {
                        if (member.OperationType == ClientMessageOperationType.Create)
                        {
                            MeetingMemberInfo meetingMemberInfo = new MeetingMemberInfo()
                            {
                                OperationType = member.OperationType,
                                RoleType = member.RoleType,
                                RoomId = member.RoomId,
                                LoginSource = member.LoginSource,
                                State = member.State,
                                Id = member.Id,
                                Name = member.Name,
                                DisplayName = member.DisplayName,
                                Avatar = member.Avatar,
                                UserSign = member.UserSign,
                                PushUrl = member.PushUrl,
                                PullRtmpUrl = member.PullRtmpUrl,
                                PullFlvUrl = member.PullFlvUrl,
                                PullHlsUrl = member.PullHlsUrl,
                            };
                            // Duplicate Ids are skipped with a warning, so a repeated Create
                            // notification does not add the member twice.
                            if (!ConsultationInfo.MeetingMemberInfos.Any(x => x.Id == meetingMemberInfo.Id))
                            {
                                ConsultationInfo.MeetingMemberInfos.Add(meetingMemberInfo);
                            }
                            else
                            {
                                Logger.WriteLineWarn("Adding an existed member to member list");
                            }
                        }
                        else
                        {
                            var removeMemeber = ConsultationInfo?.MeetingMemberInfos.FirstOrDefault(f => f.Id == member.Id);
                            ConsultationInfo?.MeetingMemberInfos.Remove(removeMemeber);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("MeetingClient OnMeetingMemberNotificationArrived,CurrentRoleType:{0},error:{1}", VCloudClientManger.LiveMeeting.CurrentRoleType, ex));
            }
        }
        #endregion

        #endregion

        #region Helper

        //接受者主动关闭，（心跳超时挂断未处理）

        /// <summary>
        /// <param name="CloseMeetingReason">什么时候触发的</param>
        /// 进程离开会议
        /// </summary>
        public void CloseMeeting(CloseMeetingReason CloseMeetingReason = CloseMeetingReason.GeneralExit)
        {
            // Serializes closes, which can arrive at the same time from pool threads (the 10 s
            // wait, the Task.Run in OnRemoteUserLeaveRoomArrived) and from notification handlers.
            lock (_closeMeetingLock)
            {
                try
                {
                    // The GeneralExit check makes repeated normal closes no-ops once IsMeeting is
                    // false. Other reasons go on even when IsMeeting is already false.
                    if ((VCloudClientManger?.LiveMeeting == null) || (CloseMeetingReason == CloseMeetingReason.GeneralExit && VCloudClientManger.LiveMeeting.IsMeeting == false)) return;
                    Logger.WriteLineInfo(string.Format("MeetingClient is closing"));
                    // Cleared first so any later GeneralExit close returns early at the check
                    // above.
                    VCloudClientManger.LiveMeeting.IsMeeting = false;

                    if (CloseMeetingReason == CloseMeetingReason.RemoteUserExitFromTrtc)
                    {
                        // RoomId is captured before ConsultationInfo is nulled below, because the
                        // task may run after that.
                        var roomId = ConsultationInfo?.RoomId;
                        Task.Run(() =>
                        {
                            // Started without awaiting, and only when the anchor or an assistant
                            // left the video room.
                            VCloudClientManger.LiveMeeting.DestroyMeetingRoom(roomId, Account.Id);
                        });
                    }
                    VideoProvider.HangupAsync();
                    // Raised before ConsultationInfo is cleared, as in the network-drop path.
                    HangupNotificationArrived?.Invoke(this, new HangupNotification());
                    // Setting null fires the changing hook and resets count but leaves IsWaiting
                    // unchanged.
                    ConsultationInfo = null;
                    VCloudClientManger.LiveMeeting.CurrentRoleType = MeetingRoleType.MeetingUner;
                    Logger.WriteLineInfo(string.Format("MeetingClient is closed"));
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError(String.Format("Error happened while do close meeting{0}", ex));
                }
            }
        }

        /// <summary>
        /// 创建一个和对方或对话方的聊天,会诊接受方和发起方通过此方法返回一个Table，然后得到和自己的直播，会议
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        protected async Task<LocalChatTable> GetLocalChatTable(LocalUserAddress contact)
        {
            // An existing chat table for the contact is reused; a one-to-one chat is created only
            // when none exists.
            LocalChatTable chatTable = _contactsManager.GetChatTablebyfriendId(contact.Id);
            if (chatTable == null)
            {
                var createChatTableOutcome = await _messageManager.CreateOneToOneChatAsync(contact);

                // Only Success yields a table. The other listed statuses show a hint and return
                // null, as do any statuses not listed, so callers must handle null.
                switch (createChatTableOutcome.CreateChatTableStatus)
                {
                    case CreateChatTableStatus.Success:
                        chatTable = createChatTableOutcome.ChatTable;
                        break;
                    case CreateChatTableStatus.HasInvalidUsers:
                        UIManager.ShowHintMessage("HasInvalidUsers");
                        break;
                    case CreateChatTableStatus.NotFriends:
                        UIManager.ShowHintMessage("NotExistingInFriendsListOfOther");
                        break;
                    case CreateChatTableStatus.Fail:
                        UIManager.ShowHintMessage("CreateChatTableFailed");
                        break;
                }
            }
            return chatTable;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Used only by CloseMeeting; separate from MeetingInfoLocker.
        /// </summary>
        private object _closeMeetingLock = new object();

        /// <summary>
        /// Detaches the handlers added in the constructor, so the long-lived managers no longer
        /// hold this instance. An override that does not call this base method leaves them
        /// attached.
        /// </summary>
        public virtual void Dispose()
        {
            VideoProvider.RemoteUserLeaveRoomArrived -= OnRemoteUserLeaveRoomArrived;
            VideoProvider.TryToReconnect -= OnTryToReconnect;
            VideoProvider.CloseMeeting -= OnCloseMeeting;
            VCloudClientManger.LiveMeeting.MeetingMemberNotificationArrived -= OnMeetingMemberNotificationArrived;
            VCloudClientManger.LiveMeeting.ChatPendingMemberTimeoutNotificationArrived -= OnChatPendingMemberTimeoutNotificationArrived;
            VCloudClientManger.AccountRelogining -= OnAccountRelogining;
            VCloudClientManger.AccountRelogin -= OnAccountRelogin;
            VCloudClientManger.LiveMeeting.MeetingHangupNotificationArrived -= OnMeetingHangupNotificationArrived;
            VCloudClientManger.LiveMeeting.MuteVideoUserChangeNotificationArrived -= OnMuteVideoUserChangeNotificationArrived;
        }

        #endregion
    }
}
