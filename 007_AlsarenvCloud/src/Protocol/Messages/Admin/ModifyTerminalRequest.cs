/*
 * Declares a request that updates a terminal, sent as one nested TerminalMessage. Convert types an
 * incoming Message as this request.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ModifyTerminal)]
    internal class ModifyTerminalRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.TerminalMessage)]
        public TerminalMessage Terminal { get; set; }

        public static ModifyTerminalRequest Convert(Message message)
        {
            return ConvertToMessage<ModifyTerminalRequest>(message);
        }
    }
}
