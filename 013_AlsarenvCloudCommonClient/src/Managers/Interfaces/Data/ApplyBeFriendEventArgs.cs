/*
 * Immutable event data for an incoming friend request: request id, sender, avatar bytes and
 * message.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class ApplyBeFriendEventArgs : EventArgs
    {
        public string AppllyId { get; }

        public string SenderId { get; }

        public string SenderName { get; }

        public byte[] SenderSmallAvatar { get; }

        public string ApplyMessage { get; }
        public ApplyBeFriendEventArgs(string appllyId,string senderId, string senderName, byte[] senderSmallAvatar, string applyMessage)
        {
            SenderId = senderId;
            SenderName = senderName;
            ApplyMessage = applyMessage;
            AppllyId = appllyId;
            // A null avatar becomes an empty array, so consumers can read Length without a null
            // check.
            SenderSmallAvatar = senderSmallAvatar??new byte[0];
        }
    }
}
