/*
 * Client request to remove a terminal from an account, naming both by id; Convert maps a received
 * Message onto the two tagged strings.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AssignTerminal
{
    [MessageClass(AssignTerminalTagId.DeleteUserTerminalRequest)]
    internal class DeleteUserTerminalRequest : ClientRequestMessage
    {
        [MessageMember(AssignTerminalTagId.AccountId)]
        public string AccountId { get; set; }

        /// <summary>
        /// The terminal is addressed by TerminalId here, not by name as it is in
        /// AssignUserTerminalByNameRequest.
        /// </summary>
        [MessageMember(AssignTerminalTagId.TerminalId)]
        public string TerminalId { get; set; }

        public static DeleteUserTerminalRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<DeleteUserTerminalRequest>(message);
        }
    }
}
