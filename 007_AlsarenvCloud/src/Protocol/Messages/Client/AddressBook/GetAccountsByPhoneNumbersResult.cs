/*
 * Returns ContactMessage entries under the same Contacts and Contact tags as the request. The list
 * is a mutable List, not a read-only one. ConvertToMessage rebuilds it.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GetAccountsByPhoneNumbersResult)]
    class GetAccountsByPhoneNumbersResult : DictionaryMessage
    {
        [MessageListMember(AddressBookTagId.Contacts, AddressBookTagId.Contact)]
        public List<ContactMessage> Contacts { get; set; }

        public static GetAccountsByPhoneNumbersResult Convert(Message message)
        {
            return ConvertToMessage<GetAccountsByPhoneNumbersResult>(message);
        }
    }
}
