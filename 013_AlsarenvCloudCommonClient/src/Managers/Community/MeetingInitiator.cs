/*
 * Drives the calling side of a live consultation on top of MeetingClient. StartMeetingCall asks
 * LiveMeeting for a call, builds ConsultationInfo under MeetingInfoLocker, reports each member who
 * could not be reached, and in single-login mode may accept on the caller's behalf.
 * InviteMeetingMember adds people to a running room and remembers the reachable ones in
 * InviteMembers, which the accept handler later matches. The Changing/Changed overrides detach and
 * attach the accept and reject handlers around a non-null ConsultationInfo. Most base
 * notifications are passed on only while CurrentRoleType is Initiator.
 */
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Protocol.Messages.Live;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class MeetingInitiator : MeetingClient
    {
        private readonly IClientConfigurationManager _clientConfigurationManager;

        /// <summary>
        /// Members from the latest InviteMeetingMember call whose state came back Idle. It is reset
        /// at the start of each invite and cleared when one of them accepts or when the call is
        /// cancelled.
        /// </summary>
        private IReadOnlyList<MeetingMemberInfo> InviteMembers;

        public MeetingInitiator(MeetingLiveVideoProvider videoProvider)
            : base(videoProvider)
        {
            // Resolved once from AppManager; StartMeetingCall reads IsSingleLogin and SingleMode
            // from it.
            _clientConfigurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
        }

        public event EventHandler<RejectMeetingNotification> RejectMeetingNotificationArrived;

        public event EventHandler<AcceptMeetingNotification> AcceptMeetingNotificationArrived;

        /// <summary>
        /// Raised once for each member whose returned state is non-zero, both when a call starts
        /// and when members are invited.
        /// </summary>
        public event EventHandler<MeetingMemberInfo> MeetingMemberInfoNotOnlineArrived;

        protected override void OnConsultationInfoChanged()
        {
            // Subscribing only for a non-null consultation pairs with the removal in
            // OnConsultationInfoChanging, so a replaced consultation does not leave its handlers
            // attached.
            if (ConsultationInfo != null)
            {
                VCloudClientManger.LiveMeeting.AcceptMeetingNotificationArrived += OnAcceptMeetingNotificationArrived;
                VCloudClientManger.LiveMeeting.RejectMeetingNotificationArrived += OnRejectMeetingNotificationArrived;
            }
            base.OnConsultationInfoChanged();
        }

        protected override void OnConsultationInfoChanging()
        {
            // Detaches the handlers of the outgoing consultation before it changes.
            if (ConsultationInfo != null)
            {
                VCloudClientManger.LiveMeeting.AcceptMeetingNotificationArrived -= OnAcceptMeetingNotificationArrived;
                VCloudClientManger.LiveMeeting.RejectMeetingNotificationArrived -= OnRejectMeetingNotificationArrived;
            }
            base.OnConsultationInfoChanging();
        }

        protected override void OnRemoteUserLeaveRoomArrived(string userId, int reason)
        {
            // Passed to the base only while this client acts as initiator. Reconnect, heartbeat,
            // pending-timeout, member and hangup notifications below use the same gate.
            if (VCloudClientManger.LiveMeeting.CurrentRoleType == MeetingRoleType.Initiator)
            {
                base.OnRemoteUserLeaveRoomArrived(userId, reason);
            }
        }

        protected override void OnTryToReconnect()
        {
            if (VCloudClientManger.LiveMeeting.CurrentRoleType == MeetingRoleType.Initiator)
            {
                base.OnTryToReconnect();
            }
        }

        protected override void OnChatMemberHeartbeatStatusNotificationArrived(object sender, ChatMemberHeartbeatStatusNotification e)
        {
            if (VCloudClientManger.LiveMeeting.CurrentRoleType == MeetingRoleType.Initiator)
            {
                base.OnChatMemberHeartbeatStatusNotificationArrived(sender, e);
            }
        }

        protected override void OnCloseMeeting(object sender, EventArgs e)
        {
            // The gate is inverted here: the base close logic runs only when the current role is
            // not Initiator.
            if (VCloudClientManger.LiveMeeting.CurrentRoleType != MeetingRoleType.Initiator)
            {
                base.OnCloseMeeting(sender, e);
            }
        }

        protected override void OnChatPendingMemberTimeoutNotificationArrived(object sender, ChatPendingMemberTimeoutNotification e)
        {
            if (VCloudClientManger.LiveMeeting.CurrentRoleType == MeetingRoleType.Initiator)
            {
                base.OnChatPendingMemberTimeoutNotificationArrived(sender, e);
            }
        }

        protected override void OnMeetingMemberNotificationArrived(object sender, MeetingMemberNotification e)
        {
            if (VCloudClientManger.LiveMeeting.CurrentRoleType == MeetingRoleType.Initiator)
            {
                base.OnMeetingMemberNotificationArrived(sender, e);
            }
        }

        protected override void OnMeetingHangupNotificationArrived(object sender, MeetingHangupNotification e)
        {
            if (VCloudClientManger.LiveMeeting.CurrentRoleType == MeetingRoleType.Initiator)
            {
                base.OnMeetingHangupNotificationArrived(sender, e);
            }
        }

        private async void OnAcceptMeetingNotificationArrived(object sender, AcceptMeetingNotification e)
        {
            // The handler is async void, so its exceptions are caught and logged here because no
            // caller can observe them.
            try
            {
                if (VCloudClientManger.LiveMeeting.CurrentRoleType != MeetingRoleType.Initiator)
                {
                    return;
                }
                // Notifications for other rooms are logged and ignored.
                if (e.RoomId != RoomId)
                {
                    Logger.WriteLineInfo($"MeetingClient OnAcceptMeetingNotificationArrived,CurrentRoleType:{VCloudClientManger.LiveMeeting.CurrentRoleType},RoomId:{RoomId},NotificationRoomId:{e.RoomId}");
                    return;
                }
                Logger.WriteLineInfo($"MeetingInitiator OnAcceptMeetingNotificationArrived,CurrentRoleType:{VCloudClientManger.LiveMeeting.CurrentRoleType}");
                // Stops the ringing started by PlaySound in StartMeetingCall or
                // InviteMeetingMember.
                PlatformManager.MediaHelper.StopSound();
                // Only the first acceptance starts video and switches the terminal to RTC.
                // IsMeeting is set true at the end of this handler, so later acceptances skip this
                // block.
                if (!VCloudClientManger.LiveMeeting.IsMeeting)
                {
                    await VideoProvider.StartConsultationVideo(ConsultationInfo);
                    VideoProvider.SwitchTerminalLiveToRTC(ConsultationInfo);
                    VideoProvider.StartLiveWatcher();
                }

                // Matches the accepting subscriber against the pending invite batch. The whole
                // batch is cleared after one match, so a second member of the same batch who
                // accepts is not added here.
                var member = InviteMembers?.FirstOrDefault(f => f.Id == e.SubscriberId);

                if (member != null)
                {
                    VideoProvider.AddMeetingMember(member);
                    InviteMembers = null;
                }

                AcceptMeetingNotificationArrived?.Invoke(this, e);
                VCloudClientManger.LiveMeeting.IsMeeting = true;
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"MeetingInitiator OnAcceptMeetingNotificationArrived,CurrentRoleType:{VCloudClientManger.LiveMeeting.CurrentRoleType},ex {ex}");
            }
        }

        private async void OnRejectMeetingNotificationArrived(object sender, RejectMeetingNotification e)
        {
            if (VCloudClientManger.LiveMeeting.CurrentRoleType != MeetingRoleType.Initiator)
            {
                return;
            }
            if (e.RoomId != RoomId)
            {
                Logger.WriteLineInfo($"MeetingClient OnRejectMeetingNotificationArrived,CurrentRoleType:{VCloudClientManger.LiveMeeting.CurrentRoleType},RoomId:{RoomId},NotificationRoomId:{e.RoomId}");
                return;
            }
            Logger.WriteLineInfo($"MeetingInitiator OnRejectMeetingNotificationArrived,CurrentRoleType:{VCloudClientManger.LiveMeeting.CurrentRoleType}");
            // The rejecter is looked up by UserId in the consultation's member list. A user who is
            // not in that list is ignored.
            var member = ConsultationInfo.MeetingMemberInfos.FirstOrDefault(f => f.Id == e.UserId);

            if (member != null)
            {
                await VideoProvider.RejectMeetingCall(e.UserId);

                RejectMeetingNotificationArrived?.Invoke(this, e);
                // Non-mediators are dropped from the member list. A mediator stays in the list and
                // is marked Decline_Rejected.
                if (member != null && member.RoleType != MeetingRoleType.Mediator)
                {
                    ConsultationInfo.MeetingMemberInfos.Remove(member);
                }
                else if (member.RoleType == MeetingRoleType.Mediator)
                {
                    member.State = LiveStates.Decline_Rejected;
                }
            }
        }

        public MeetingRequestResult StartMeetingCall(LocalChatTable chatTable, List<RecipientInfo> recipientInfos, TerminalInfo terminalInfo, string consultationId, LiveTalkingMode mode = LiveTalkingMode.ByAudioVideo, bool isInstantCall = false)
        {
            Logger.WriteLineInfo("MeetingInitiator--StartMeetingCall AccountName:" + Account.Name + ".");

            // The other members of the chat table. Only the first id is used, as SubscriberId when
            // the call is accepted automatically below.
            var tableMemberIds = chatTable.TableMembers.Where(f => f.MemberId != Account.Id).Select(a => a.MemberId).ToList();

            var chatTableId = chatTable.Id;

            // The terminal list always has one entry, and that entry is null when terminalInfo is
            // null.
            var result = VCloudClientManger.LiveMeeting.RequestConsultationCall(chatTableId, recipientInfos, new List<string>()
            {
                terminalInfo?.Id
            }, Account.Name, consultationId);

            // The role is set before the result is checked, so it becomes Initiator even when the
            // request returns null.
            VCloudClientManger.LiveMeeting.CurrentRoleType = MeetingRoleType.Initiator;
            if (result != null)
            {
                List<MeetingMemberInfo> meetingOfflineMembers;

                // ConsultationInfo is replaced under MeetingInfoLocker. Its member list is the
                // result's own list, not a copy.
                lock (MeetingInfoLocker)
                {
                    PlatformManager.MediaHelper.PlaySound();
                    ConsultationInfo = new ConsultationInfo(ChatRole.Initiator)
                    {
                        AppId = result.AppId,
                        ChatTable = chatTable,
                        RoomId = result.RoomId,
                        State = result.State,
                        LiveTalkingMode = mode,
                        IntegerRoomId = result.IntegerRoomId,
                        LiveProtocol = result.LiveProtocol,
                        MeetingMemberInfos = result.MeetingMemberInfos,
                        TerminalInfo = result.TerminalInfos?.FirstOrDefault(),
                        IsInstantCall = isInstantCall
                    };
                }

                // In single-login mode with SingleMode other than 1, the call is abandoned with
                // null if any returned terminal is already live over RTC in another room.
                if (_clientConfigurationManager.IsSingleLogin && _clientConfigurationManager.SingleMode != 1 && result.TerminalInfos != null)
                {
                    foreach (var item in result.TerminalInfos?.Where(f => f.State != 0)?.ToList())
                    {
                        if (item.State == LiveStates.InLive_RTC)
                        {
                            UIManager.ShowHintMessage(item.Name + " " + TranslateHelper.Translate("TerminalIsLivingInOtherRoom2"));
                            return null;
                        }
                    }
                }

                // A non-zero state marks a member who could not be reached. Each such member waits
                // 2 seconds on the calling thread before its hint, so three members block for
                // about 6 seconds.
                meetingOfflineMembers = result.MeetingMemberInfos?.Where(f => f.State != 0)?.ToList();
                if (meetingOfflineMembers.Count > 0)
                {
                    foreach (var member in meetingOfflineMembers)
                    {
                        System.Threading.Thread.Sleep(2000);
                        if (member.State == LiveStates.Busy_VersionTooLow)
                        {
                            SendMessageToLowVersionUser(member);
                        }
                        else if (member.State == LiveStates.Offline_Reject || member.State == LiveStates.Offline_SignOut)
                        {
                            UIManager.ShowHintMessage(member.Name + " " + TranslateHelper.Translate("Offline"));
                        }
                        else if (member.State == LiveStates.Busy_Rejected)
                        {
                            UIManager.ShowHintMessage(member.Name + " " + TranslateHelper.Translate("IsBusy"));
                        }

                        MeetingMemberInfoNotOnlineArrived?.Invoke(this, member);
                        // meetingOfflineMembers is a separate list made by ToList, so removing
                        // from ConsultationInfo's list does not disturb this loop. Mediators stay
                        // in the list even when they are unreachable.
                        if (member.RoleType != MeetingRoleType.Mediator)
                        {
                            ConsultationInfo?.MeetingMemberInfos?.Remove(member);
                        }

                        Logger.WriteLineInfo($"MeetingInitiator--StartMeetingCall {member.Name}{member.State}.");
                    }
                }
                // A charge-group failure is checked only after the unreachable members have been
                // reported and removed, and it makes the method return null.
                if (result.State == LiveStates.Busy_InstantCharge)
                {
                    UIManager.ShowHintMessage(TranslateHelper.Translate("InitiatorChargeGroupNotAvailable") ?? "");
                    return null;
                }
            }
            // In single-login mode with SingleMode other than 1, an Idle result with a room id and
            // at least one Idle member is accepted locally. RoomId is the chat table id, and the
            // subscriber is the first other table member.
            if (result != null && result.State == LiveStates.Idle && !string.IsNullOrEmpty(result.RoomId))
            {
                if (_clientConfigurationManager.IsSingleLogin && _clientConfigurationManager.SingleMode != 1)
                {
                    if (result.MeetingMemberInfos.Any(x => x.State == LiveStates.Idle))
                    {
                        VCloudClientManger.LiveMeeting.AcceptMeeting(new AcceptMeetingNotification()
                        {
                            RoomId = chatTableId,
                            PushLiveState = LiveStates.Idle,
                            SubscriberId = tableMemberIds.FirstOrDefault()
                        });
                    }
                }
            }

            // Null when the request failed or one of the checks above abandoned the call.
            return result;
        }

        public void CancelStartMeetingCall()
        {
            Logger.WriteLineInfo("MeetingInitiator--CancelStartMeetingCall AccountName:" + Account.Name + ".");

            // Of the pending invitees, only the first one is removed from the consultation's
            // member list.
            VCloudClientManger.LiveMeeting.CancelStartMeetingCall(RoomId);
            if (InviteMembers != null && InviteMembers.Count > 0)
            {
                ConsultationInfo?.MeetingMemberInfos?.Remove(InviteMembers.FirstOrDefault());
                InviteMembers = null;
            }
            // If nobody has accepted yet, the consultation is discarded. Once a meeting is
            // running, it is kept.
            if (!VCloudClientManger.LiveMeeting.IsMeeting)
            {
                VCloudClientManger.LiveMeeting.IsMeeting = false;
                ConsultationInfo = null;
            }
        }

        public MeetingRequestResult InviteMeetingMember(FeatureSource feature, List<RecipientInfo> recipientInfos)
        {
            // Cleared first so that an older invite batch cannot be matched by a later acceptance.
            InviteMembers = null;
            Logger.WriteLineInfo("MeetingInitiator--InviteMeetingMember AccountName:" + Account.Name + ".");
            var result = VCloudClientManger.LiveMeeting.InviteMeetingMember(RoomId, feature, recipientInfos);
            if (result.State == LiveStates.Idle)
            {
                PlatformManager.MediaHelper.PlaySound();
                InviteMembers = result.MeetingMemberInfos?.Where(f => f.State == LiveStates.Idle)?.ToList();

                // The new invitees are added only if the first one is not already listed. For
                // example, inviting A (already present) together with B adds neither of them.
                if (InviteMembers?.Count > 0 && ConsultationInfo?.MeetingMemberInfos?.FirstOrDefault(f => f.Id == InviteMembers.FirstOrDefault().Id) == null)
                {
                    ConsultationInfo?.MeetingMemberInfos?.AddRange(InviteMembers);
                }
            }

            // Every member with a non-zero state is only reported through the event. Unlike
            // StartMeetingCall, no hints are shown and nobody is removed.
            var meetingOfflineMembers = result.MeetingMemberInfos?.Where(f => f.State != 0)?.ToList();
            if (meetingOfflineMembers.Count > 0)
            {
                foreach (var member in meetingOfflineMembers)
                {
                    Logger.WriteLineInfo($"MeetingInitiator--InviteMeetingMember {member.Name}{member.State}.");
                    MeetingMemberInfoNotOnlineArrived?.Invoke(this, member);
                }
            }
            // Only the first member whose version is too low receives the upgrade message.
            var versionTooLowMember = result.MeetingMemberInfos?.FirstOrDefault(f => f.State == LiveStates.Busy_VersionTooLow);

            if (versionTooLowMember != null)
            {
                Logger.WriteLineInfo($"MeetingInitiator--InviteMeetingMember {versionTooLowMember.Name}{versionTooLowMember.State}.");
                SendMessageToLowVersionUser(versionTooLowMember);
            }
            return result;
        }

        private void SendMessageToLowVersionUser(MeetingMemberInfo member)
        {
            // A text message is sent only if the member is among the contacts. Reading Result
            // blocks until the chat table task completes. The hint is shown in either case.
            var address = _contactsManager.ContactsAddresses.FirstOrDefault(m => m.Id == member.Id);

            if (address != null)
            {
                var chatTable = GetLocalChatTable(address);

                _messageManager.SendMessage(new TextMessageParameter(IdHelper.Generate<string>(), chatTable.Result.Id, "正在邀请您会诊，由于您版本过低不能进行，请升级"));
            }
            UIManager.ShowHintMessage(member.Name + " " + TranslateHelper.Translate("VersionTooLow"));
        }

        public async Task<bool> RejectEmergencyConsultationAsync(string consultationId, string doctorId)
        {
            // Passes the consultation and doctor ids straight through to LiveMeeting and returns
            // its answer.
            return await VCloudClientManger.LiveMeeting.RejectEmergencyConsultationAsync(consultationId, doctorId);
        }
    }
}
