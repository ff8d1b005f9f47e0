/*
 * Pairs a local chat table with its message list; the list is fixed at construction, while the
 * table can be set later.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    internal class ChatTableData
    {
        public ChatTableData(List<LocalMessage> messages)
        {
            this.Messages = messages;
        }

        public LocalChatTable ChatTable { get; set; }

        public List<LocalMessage> Messages { get; }
    }
}
