/*
 * Represents the record-role ("AddAdministrator") member slot of a live talk and forwards the
 * administrator's video frames to the shared handling in ChatTalkingMemberViewModel. The
 * subscription follows the current chat table: it is removed before the table changes and added
 * after a non-null table is set.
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
    public class AdminMemberViewModel : ChatTalkingMemberViewModel
    {
        /// <summary>
        /// Virtual so a subclass can intercept administrator frames before the shared handler.
        /// </summary>
        protected virtual void OnAdminVideoFrameArrived(object sender, VideoFrameData e)
        {
            OnVideoFrameReceived(sender, e);
        }

        public AdminMemberViewModel(string listenerId)
        {
            // The role is set before Init, in case Init reads it.
            CurrentRoleType = MeetingRoleType.Record;
            Init(listenerId);
            AddMemberText = TranslateHelper.Translate("AddAdministrator");
        }

        /// <summary>
        /// Detaches from the provider while the old table is still current, so frames stop before
        /// the table is replaced.
        /// </summary>
        protected override void OnCurrentChatTableChanging()
        {
            if (CurrentChatTable != null)
            {
                MeetingLiveManager.MeetingLiveVideoProvider.AdministratorVideoFrameArrived -= OnAdminVideoFrameArrived;
            }

            base.OnCurrentChatTableChanging();
        }

        /// <summary>
        /// Subscribes only when a table is present, which keeps one subscription per non-null
        /// table.
        /// </summary>
        protected override void OnCurrentChatTableChanged()
        {
            if (CurrentChatTable != null)
            {
                MeetingLiveManager.MeetingLiveVideoProvider.AdministratorVideoFrameArrived += OnAdminVideoFrameArrived;
            }

            base.OnCurrentChatTableChanged();
        }
    }
}
