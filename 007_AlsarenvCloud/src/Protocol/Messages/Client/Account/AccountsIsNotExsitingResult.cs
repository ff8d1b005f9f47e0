/*
 * Carries the account ids reported under AccountsIsNotExisting. Convert builds this typed form
 * from a raw Message by calling DictionaryMessage.ConvertToMessage and adds no checks of its own.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    [MessageClass(AccountTagId.AccountsIsNotExisting)]
    internal class AccountsIsNotExsitingResult : DictionaryMessage
    {
        [MessageListMember(AccountTagId.AccountIds, AccountTagId.AccountId)]
        public IEnumerable<string> AccountIds
        {
            get;
            set;
        }

        public static AccountsIsNotExsitingResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AccountsIsNotExsitingResult>(message);
        }
    }
}
