/*
 * Models the consultation initiator as a chat-talking member, filling its subscriber id and
 * description from the initiator entry of the current consultation. Frames from the provider's
 * expert video event are forwarded to the base frame handler while a chat table is set. The
 * handler is detached just before the table changes and attached again just after.
 */
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.ConsultationViewModel
{
    public class InitiatorMemberViewModel : ChatTalkingMemberViewModel
    {
        protected virtual void OnInitiatorVideoFrameArrived(object sender, VideoFrameData e)
        {
            OnVideoFrameReceived(sender, e);
        }
        public InitiatorMemberViewModel() {
            // Set before Init, which selects the member whose role matches this value.
            CurrentRoleType = MeetingRoleType.ConsultationInitiator;
            Init(string.Empty);
        }
        public override void Init(string listenerId) {
            LiveTalkingMode = LiveTalkingMode.Fetcher;
            var checkConsultation = MeetingLiveManager.ConsultationInfo;
            
            // The listener id is not used. With no consultation or no initiator entry, the id and
            // description end up null.
            var memberinfo = checkConsultation?.MeetingMemberInfos.FirstOrDefault(f => f.RoleType == CurrentRoleType);
            ChatSubscriberId = memberinfo?.Id;
            Description = memberinfo?.Name;
            UpdataMuteVideoStatus();
        }

        protected override void OnCurrentChatTableChanging()
        {
            if (CurrentChatTable != null)
            {
                MeetingLiveManager.MeetingLiveVideoProvider.ExpertVideoFrameArrived -= OnInitiatorVideoFrameArrived;
            }
            base.OnCurrentChatTableChanging();
        }

        protected override void OnCurrentChatTableChanged()
        {
            if (CurrentChatTable != null)
            {
                MeetingLiveManager.MeetingLiveVideoProvider.ExpertVideoFrameArrived += OnInitiatorVideoFrameArrived;
            }
            base.OnCurrentChatTableChanged();
        }
    }
}
