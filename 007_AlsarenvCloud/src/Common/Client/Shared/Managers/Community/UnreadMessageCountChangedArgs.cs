/*
 * Event data for a change in unread messages: one chat table's id and unread count, plus the
 * total; the constructor takes the count, the table id, then the total.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class UnreadMessageCountChangedArgs : EventArgs
    {
        public string ChatTableId { get; }

        public int UnreadCount { get; }

        public int TotalUnreadCount { get; }

        public UnreadMessageCountChangedArgs(int messageCount, string chatTableId,int totalUnreadCount)
        {
            UnreadCount = messageCount;
            ChatTableId = chatTableId;
            TotalUnreadCount = totalUnreadCount;
        }
    }
}
