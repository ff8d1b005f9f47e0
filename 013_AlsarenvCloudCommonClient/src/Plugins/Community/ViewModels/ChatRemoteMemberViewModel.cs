/*
 * Binds a tile to the remote chat member of the current chat table. When a table is set, the first
 * member whose id differs from the current account becomes the subscriber: its id, name and small
 * avatar fill the tile, and remote video frames are routed into the shared frame handling. Before
 * the table changes, these values are cleared and the frame subscription is removed, so frames
 * never reach a tile bound to an old table.
 */
using System.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    /// <summary>
    /// This class acts as a base-class with shareable parts for image-view-model 
    /// and video-view-model of the chat-subscriber who sends remote frames.
    /// </summary>
    public class ChatRemoteMemberViewModel : ChatTalkingMemberViewModel
    {
        /// <summary>
        /// Passes the arrived remote frame on to the video frame handling.
        /// </summary>
        protected virtual void OnRemoteVideoFrameArrived(object sender, VideoFrameData e)
        {
            OnVideoFrameReceived(sender, e);
        }

        /// <summary>
        /// The guard matches the subscribe in OnCurrentChatTableChanged, which happens only when a
        /// table was set.
        /// </summary>
        protected override void OnCurrentChatTableChanging()
        {
            if (CurrentChatTable != null)
            {
                ChatSubscriberId = string.Empty;
                Description = string.Empty;
                ChatLiveManager.LiveVideoProvider.RemoteVideoFrameArrived -= OnRemoteVideoFrameArrived;
            }

            base.OnCurrentChatTableChanging();
        }

        protected override void OnCurrentChatTableChanged()
        {
            if (CurrentChatTable != null)
            {
                var accountMgr = AppManager.Instance.GetManager<IAccountManager>();
                var account = accountMgr.CurrentAccountDetail;
                var accountId = account?.Id;
                // With members [self, X, Y] this picks X. If there is no current account,
                // accountId is null, and the first member with a non-null id is taken.
                var subscriber = CurrentChatTable.TableMembers?.FirstOrDefault(m => m.MemberId != accountId);
                if (subscriber == null)
                {
                    Logger.WriteLineError("Can not get the chat subscriber for current client account");
                }

                // A missing subscriber only logs an error. The tile is left with null values but
                // still subscribes to remote frames.
                ChatSubscriberId = subscriber?.MemberId;
                Description = subscriber?.MemberName;
                DefaultImageSource = subscriber?.DisplaySmallAvatar;
                ChatLiveManager.LiveVideoProvider.RemoteVideoFrameArrived += OnRemoteVideoFrameArrived;
            }

            base.OnCurrentChatTableChanged();
        }
    }
}
