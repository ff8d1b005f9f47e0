/*
 * Notification carrying a read-only list of ApplicationInfoMessage items. It uses the same list
 * and item tags that the account replies use for their assigned features.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    [MessageClass(AccountTagId.UserApplicationChangedNotification)]
    class UserApplicationChangedNotification : DictionaryMessage
    {
        [MessageListMember(AccountTagId.ApplicationInfoMessages, AccountTagId.ApplicationInfoMessage)]
        public IReadOnlyList<ApplicationInfoMessage> ApplicationMessages { set; get; }

        public static UserApplicationChangedNotification Convert(Message message)
        {
            return ConvertToMessage<UserApplicationChangedNotification>(message);
        }
    }
}
