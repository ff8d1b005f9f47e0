/*
 * Pairs a chat table with its local messages; the message list is fixed at construction, while the
 * table can be set later.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Community
{
    class ChatTableData
    {
        public ChatTableData(List<LocalMessage> messages)
        {
            Messages = messages;
        }

        public LocalChatTable ChatTable { get; set; }

        public List<LocalMessage> Messages { get; }
    }
}
