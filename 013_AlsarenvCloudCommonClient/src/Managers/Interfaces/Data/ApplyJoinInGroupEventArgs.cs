/*
 * Group-join request data: the friend-request fields plus GroupId, which the constructor takes
 * first before passing the rest, including null-avatar handling, to the base.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class ApplyJoinInGroupEventArgs : ApplyBeFriendEventArgs
    {
        public string GroupId { get; }

        public ApplyJoinInGroupEventArgs(string groupId, string appllyId, string senderId, string senderName,
            byte[] senderSmallAvatar, string applyMessage)
            : base(appllyId, senderId, senderName, senderSmallAvatar, applyMessage)
        {
            GroupId = groupId;
        }
    }
}
