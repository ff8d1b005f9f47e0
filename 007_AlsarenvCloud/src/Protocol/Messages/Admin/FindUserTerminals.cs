/*
 * Pairs a request that names one user with a result that lists that user's terminals as
 * TerminalMessage items. Request and result have distinct class tags, and each has its own Convert
 * from a generic Message.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// Unlike most request classes in this namespace, this one derives from DictionaryMessage
    /// rather than ClientRequestMessage.
    /// </summary>
    [MessageClass(AdminTagId.FindUserTerminals)]
    internal class FindUserTerminalsRequest : DictionaryMessage
    {
        [MessageMember(AdminTagId.UserId)]
        public string UserId { get; set; }

        public static FindUserTerminalsRequest Convert(Message message)
        {
            return ConvertToMessage<FindUserTerminalsRequest>(message);
        }
    }

    [MessageClass(AdminTagId.FindUserTerminalsResult)]
    internal class FindUserTerminalsResult : DictionaryMessage
    {
        /// <summary>
        /// Terminals tags the list, and TerminalMessage tags each item inside it.
        /// </summary>
        [MessageListMember(AdminTagId.Terminals, AdminTagId.TerminalMessage)]
        public IReadOnlyList<TerminalMessage> TerminalMessages { get; set; }

        public static FindUserTerminalsResult Convert(Message message)
        {
            return ConvertToMessage<FindUserTerminalsResult>(message);
        }
    }
}
