/*
 * Represents the signed-in user in a chat, taking the id and display name from the current
 * account. Local camera frames are passed to the shared video-frame handling only while a chat
 * table is set. The subscription is removed in the changing hook and added again in the changed
 * hook. Both hooks use the same non-null table check, so the two calls stay paired.
 */
using System.ComponentModel;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class ChatLocalMemberViewModel : ChatTalkingMemberViewModel
    {

        public ChatLocalMemberViewModel()
        {
            var accountDetail = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail;
            ChatSubscriberId = accountDetail.Id;
            Description = accountDetail.DisplayName;
        }

        protected virtual void OnLocalVideoFrameArrived(object sender, VideoFrameData e)
        {
            OnVideoFrameReceived(sender, e);
        }

        /// <summary>
        /// Runs before the table is replaced, so a non-null table here means a subscription was
        /// made earlier and must be removed.
        /// </summary>
        protected override void OnCurrentChatTableChanging()
        {
            if (CurrentChatTable!=null)
            {
                ChatLiveManager.LiveVideoProvider.LocalVideoFrameArrived -= OnLocalVideoFrameArrived;
            }
            base.OnCurrentChatTableChanging();
        }

        protected override void OnCurrentChatTableChanged()
        {
            if (CurrentChatTable!=null)
            {
                var accountDetail = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail;
                if (accountDetail!=null)
                {
                    // Uses the account's small avatar as the fallback image for the local tile.
                    var defaultImageSource = accountDetail.SmallAvatar;
                    DefaultImageSource = defaultImageSource;	
                }
                ChatLiveManager.LiveVideoProvider.LocalVideoFrameArrived += OnLocalVideoFrameArrived;
            }
            base.OnCurrentChatTableChanged();
        }
    }
}
