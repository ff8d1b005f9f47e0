using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for response the terminal information of the organization to user.
    /// </summary>
    [MessageClass(AdminTagId.FindTerminalsByOrganizationIdResult)]
    class FindTerminalsByOrganizationIdResult : DictionaryMessage
    {
        /// <summary>
        /// The terminals information.
        /// </summary>
        [MessageListMember(AdminTagId.Terminals, AdminTagId.TerminalMessage)]
        public IReadOnlyList<TerminalMessage> TerminalMessages { get; set; }

        public static new FindTerminalsByOrganizationIdResult Convert(Message message)
        {
            // Returns the full list without a TotalCount, which matches the request being unpaged.
            return DictionaryMessage.ConvertToMessage<FindTerminalsByOrganizationIdResult>(message);
        }
    }
}
