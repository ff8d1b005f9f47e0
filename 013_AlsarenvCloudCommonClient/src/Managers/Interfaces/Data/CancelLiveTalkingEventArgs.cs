/*
 * Event data naming the chat table and the sender of a live-talking cancellation.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class CancelLiveTalkingEventArgs : EventArgs
    {
        public string ChatTableId { get; }

        public string SenderId { get; }

        public CancelLiveTalkingEventArgs(string chatTableId, string senderId)
        {
            ChatTableId = chatTableId;
            SenderId = senderId;
        }
    }
}
