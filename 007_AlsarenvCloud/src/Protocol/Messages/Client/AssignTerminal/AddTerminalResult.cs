/*
 * Result of adding a terminal, holding the terminal id and the organization id as strings; Convert
 * maps a received Message onto them.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AssignTerminal
{
    [MessageClass(AssignTerminalTagId.AddTerminalResult)]
    internal class AddTerminalResult : DictionaryMessage
    {
        /// <summary>
        /// The property is spelled TermianlId in code but is bound to the TerminalId tag.
        /// </summary>
        [MessageMember(AssignTerminalTagId.TerminalId)]
        public string TermianlId { get; set; }

        [MessageMember(AssignTerminalTagId.OrganizationId)]
        public string OrganizationId { get; set; }

        public static AddTerminalResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddTerminalResult>(message);
        }
    }
}
