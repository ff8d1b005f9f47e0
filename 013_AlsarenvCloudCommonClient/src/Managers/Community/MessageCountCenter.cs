using System;
using System.Collections.Generic;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    /// <summary>
    /// Counts the unread messages of each chat table and reports every change with the table's
    /// count and the total.
    /// </summary>
    public class MessageCountCenter
    {
        private readonly Dictionary<string, int> _unreadCounts = new Dictionary<string, int>();
        private readonly object _locker = new object();

        public static MessageCountCenter Instance { get; } = new MessageCountCenter();

        public event EventHandler<UnreadMessageCountChangedArgs> UnreadMessageCountChanged;

        public int TotalUnreadCount
        {
            get
            {
                lock (_locker)
                {
                    return _unreadCounts.Values.Sum();
                }
            }
        }

        public int GetUnreadCount(string chatTableId)
        {
            lock (_locker)
            {
                return _unreadCounts.TryGetValue(chatTableId, out var count) ? count : 0;
            }
        }

        public void Increase(string chatTableId, int count)
        {
            Change(chatTableId, count);
        }

        /// <summary>
        /// A table's count never goes below zero.
        /// </summary>
        public void Decrease(string chatTableId, int count)
        {
            Change(chatTableId, -count);
        }

        public void Remove(string chatTableId)
        {
            lock (_locker)
            {
                _unreadCounts.Remove(chatTableId);
            }

            Raise(chatTableId, 0);
        }

        public void Clear()
        {
            lock (_locker)
            {
                _unreadCounts.Clear();
            }

            Raise(string.Empty, 0);
        }

        private void Change(string chatTableId, int delta)
        {
            int count;
            lock (_locker)
            {
                _unreadCounts.TryGetValue(chatTableId, out count);
                count = Math.Max(0, count + delta);
                _unreadCounts[chatTableId] = count;
            }

            Raise(chatTableId, count);
        }

        private void Raise(string chatTableId, int count)
        {
            UnreadMessageCountChanged?.Invoke(this, new UnreadMessageCountChangedArgs(count, chatTableId, TotalUnreadCount));
        }
    }
}
