/*
 * Client request that holds only a terminal name to look up; Convert maps a received Message onto
 * that single tagged string.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AssignTerminal
{
    [MessageClass(AssignTerminalTagId.FindTerminalByNameRequest)]
    internal class FindTerminalByNameRequest : ClientRequestMessage
    {
        [MessageMember(AssignTerminalTagId.TerminalName)]
        public string TerminalName { get; set; }

        public static FindTerminalByNameRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindTerminalByNameRequest>(message);
        }
    }
}
