using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for response terminals to user.
    /// </summary>
    [MessageClass(AdminTagId.FindAllTerminalsResult)]
    class FindAllTerminalsResult : DictionaryMessage
    {
        /// <summary>
        /// Gets or sets the terminals information.
        /// </summary>
        /// <value>The terminals.</value>
        [MessageListMember(AdminTagId.Terminals, AdminTagId.TerminalMessage)]
        public IReadOnlyList<TerminalMessage> TerminalMessages { get; set; }

        /// <summary>
        /// Hides the base Convert. TerminalMessages uses the Terminals list tag, with
        /// TerminalMessage as the item tag. FindTerminalsByAdminResult and
        /// FindTerminalsByOrganizationIdResult use the same pair.
        /// </summary>
        public static new FindAllTerminalsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAllTerminalsResult>(message);
        }
    }
}
