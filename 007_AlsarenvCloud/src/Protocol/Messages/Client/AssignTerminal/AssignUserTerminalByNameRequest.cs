/*
 * Client request to assign a terminal, found by its name, to an account. The terminal password is
 * sent together with the name, and Convert maps a received Message onto the three strings.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AssignTerminal
{
    [MessageClass(AssignTerminalTagId.AssignUserTerminalByNameRequest)]
    internal class AssignUserTerminalByNameRequest : ClientRequestMessage
    {
        [MessageMember(AssignTerminalTagId.AccountId)]
        public string AccountId { get; set; }

        [MessageMember(AssignTerminalTagId.TerminalName)]
        public string TerminalName { get; set; }

        /// <summary>
        /// TerminalPassword uses the same tag as the password in the add-terminal requests.
        /// </summary>
        [MessageMember(AssignTerminalTagId.TerminalPassword)]
        public string TerminalPassword { get; set; }

        public static AssignUserTerminalByNameRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AssignUserTerminalByNameRequest>(message);
        }
    }
}
