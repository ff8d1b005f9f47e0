/*
 * Member view model for the recipient side of a shared-terminal meeting. The constructor sets the
 * role to Recipient and runs Init, which switches to image talking before the base initialisation
 * and then updates the mute state. While a chat table is set, frames from the meeting provider's
 * primary video are passed into OnVideoFrameReceived. Adding members opens the initiator page with
 * the current terminal.
 */
using System;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Live;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Enums;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.ConsultationViewModel
{
    /// <summary>
    /// 共享终端，接收方成员界面
    /// </summary>
    public class RecipientMemberViewModel : ChatTalkingMemberViewModel
    {
        protected virtual void OnRecipientVideoFrameArrived(object sender, VideoFrameData e)
        {
            OnVideoFrameReceived(sender, e);
        }

        /// <summary>
        /// The role is assigned before Init, so it is already set while Init and the base
        /// initialisation run.
        /// </summary>
        public RecipientMemberViewModel(string listenerId)
        {
            CurrentRoleType = MeetingRoleType.Recipient;
            Init(listenerId);
        }

        public override void Init(string listenerId)
        {
            //1、对接收方角色来说，解码器的初始化，在他加入会议的时候，就应该初始化

            LiveTalkingMode = LiveTalkingMode.ImageTalking;

            base.Init(listenerId);

            UpdataMuteVideoStatus();
        }

        /// <summary>
        /// The initiator page receives the current chat table, image talking mode and the
        /// consultation's terminal, so members added from here are invited with the same terminal.
        /// </summary>
        protected override async void OnAddMember(object obj)
        {
            Logger.WriteLineInfo("RecipientMemberViewModel OnAddMemberCommend button");
            MeetingInitiatorPageViewModel addMemberVM = new MeetingInitiatorPageViewModel(_currentChatTable, LiveTalkingMode.ImageTalking,
                FeatureSource.ChatPage, null, "", MeetingLiveManager.ConsultationInfo.TerminalInfo);

            await _uiManager.ShowPageAsync<IMeetingInitiatorPageViewModel>(addMemberVM);
        }

        /// <summary>
        /// The frame handler is removed while the old table is still current, so a null table
        /// leaves nothing to detach.
        /// </summary>
        protected override void OnCurrentChatTableChanging()
        {
            if (CurrentChatTable != null)
            {
                MeetingLiveManager.MeetingLiveVideoProvider.PrimaryVideoFrameArrived -= OnRecipientVideoFrameArrived;
            }
            base.OnCurrentChatTableChanging();
        }

        /// <summary>
        /// The handler is attached only once a non-null table is set, which pairs each attach with
        /// the detach in OnCurrentChatTableChanging.
        /// </summary>
        protected override void OnCurrentChatTableChanged()
        {
            if (CurrentChatTable != null)
            {
                MeetingLiveManager.MeetingLiveVideoProvider.PrimaryVideoFrameArrived += OnRecipientVideoFrameArrived;
            }
            base.OnCurrentChatTableChanged();
        }
    }
}
