/*
 * Result of a terminal lookup by name, holding a single nested TerminalMessage rather than a list;
 * Convert maps a received Message onto it.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AssignTerminal
{
    [MessageClass(AssignTerminalTagId.FindTerminalByNameResult)]
    internal class FindTerminalByNameResult : DictionaryMessage
    {
        /// <summary>
        /// Named Termianl as it stands; it is bound to the TerminalMessage tag, which is also the
        /// MessageClass tag of TerminalMessage.
        /// </summary>
        [MessageMember(AssignTerminalTagId.TerminalMessage)]
        public TerminalMessage Termianl { get; set; }

        public static FindTerminalByNameResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindTerminalByNameResult>(message);
        }
    }
}
