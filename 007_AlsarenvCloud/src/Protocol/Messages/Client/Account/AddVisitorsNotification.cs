using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Its Id is AccountTagId.AddVisitorsNotification.
    /// </summary>
    [MessageClass(AccountTagId.AddVisitorsNotification)]
    internal class AddVisitorsNotification : DictionaryMessage
    {
        /// <summary>
        /// Gets or sets list of account id.
        /// </summary>
        [MessageListMember(AccountTagId.UserIds, AccountTagId.UserId)]
        public IReadOnlyList<string> VisitorIds { get; set; }
        /// <summary>
        /// Converts receiver to AddVisitorsNotification.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>return AddVisitorsNotification.</returns>
        public static AddVisitorsNotification Convert(Message message)
        {
            // VisitorIds is read from the UserIds list, and each item is read as a UserId string.
            // The property is typed IReadOnlyList rather than IEnumerable, unlike most list
            // members here.
            return DictionaryMessage.ConvertToMessage<AddVisitorsNotification>(message);
        }
    }
}
