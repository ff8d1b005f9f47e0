/*
 * Stores one chat message: its table, sender, content, transfer id, update time, status, and read
 * and played flags.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class LocalMessage : LocalDbModelBase
    {
        private bool _hasRead;

        public string TransferId { get; set; }

        public string TableId { get; set; }

        public string SenderId { get; set; }

        public string Content { get; set; }

        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// The explicit backing field behaves like an auto-property; the setter stores the value
        /// with no side effect.
        /// </summary>
        public bool HasRead
        {
            get => _hasRead;
            set
            {
                _hasRead = value;
            }
        }

        public bool HasPlayed { get; set; }

        public MessageStatus Status { get; set; }
    }
}
