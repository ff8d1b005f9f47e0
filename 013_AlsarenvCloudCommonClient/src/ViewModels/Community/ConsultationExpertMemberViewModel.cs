/*
 * Represents the expert member slot of a live talk and forwards expert video frames from the
 * meeting's video provider to the shared ChatTalkingMemberViewModel handler. The handler is
 * detached before the current chat table changes and attached after a non-null table is set, so
 * frames follow the active table.
 */
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;

namespace Alsaren.vCloud.Common.Client.ViewModels.Community
{
    public class ConsultationExpertMemberViewModel : ChatTalkingMemberViewModel
    {
        /// <summary>
        /// Virtual so subclasses can inspect or filter expert frames before the shared handling.
        /// </summary>
        protected virtual void OnConsultationExpertVideoFrameArrived(object sender, VideoFrameData e)
        {
            OnVideoFrameReceived(sender, e);
        }

        public ConsultationExpertMemberViewModel(string listenerId)
        {
            // Expert role is assigned before Init runs.
            CurrentRoleType = MeetingRoleType.Expert;
            Init(listenerId);
            AddMemberText = TranslateHelper.Translate("AddDoctor");
        }

        /// <summary>
        /// Runs while the outgoing table is still current, so the old subscription is removed
        /// first.
        /// </summary>
        protected override void OnCurrentChatTableChanging()
        {
            if (CurrentChatTable != null)
            {
                MeetingLiveManager.MeetingLiveVideoProvider.ConsultationExpertVideoFrameArrived -= OnConsultationExpertVideoFrameArrived;
            }

            base.OnCurrentChatTableChanging();
        }

        /// <summary>
        /// With a null table nothing is attached, and the slot receives no frames.
        /// </summary>
        protected override void OnCurrentChatTableChanged()
        {
            if (CurrentChatTable != null)
            {
                MeetingLiveManager.MeetingLiveVideoProvider.ConsultationExpertVideoFrameArrived += OnConsultationExpertVideoFrameArrived;
            }

            base.OnCurrentChatTableChanged();
        }
    }
}
