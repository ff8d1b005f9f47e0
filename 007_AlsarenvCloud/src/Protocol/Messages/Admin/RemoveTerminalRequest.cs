/*
 * Request to remove terminals. It lists ids under TerminalIds, with each item tagged TerminalId;
 * Convert gets it from a received Message through the inherited ConvertToMessage.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.RemoveTerminalRequest)]
    class RemoveTerminalRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.TerminalIds, AdminTagId.TerminalId)]
        public IReadOnlyList<string> Ids { get; set; }

        public static RemoveTerminalRequest Convert(Message message)
        {
            return ConvertToMessage<RemoveTerminalRequest>(message);
        }
    }
}
