using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for response the terminal information of the organization to user.
    /// </summary>
    [MessageClass(AdminTagId.FindTerminalsByAdminResult)]
    class FindTerminalsByAdminResult : DictionaryMessage
    {
        /// <summary>
        /// Gets or sets the terminal messages.
        /// </summary>
        /// <value>The terminal messages.</value>
        [MessageListMember(AdminTagId.Terminals, AdminTagId.TerminalMessage)]
        public IReadOnlyList<TerminalMessage> TerminalMessages { get; set; }

        /// <summary>
        /// Gets or sets the total count.
        /// </summary>
        /// <value>The total count.</value>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// Hides the base Convert. TerminalMessages holds one page, and TotalCount is the full
        /// count the client pages over.
        /// </summary>
        public static new FindTerminalsByAdminResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindTerminalsByAdminResult>(message);
        }
    }
}
