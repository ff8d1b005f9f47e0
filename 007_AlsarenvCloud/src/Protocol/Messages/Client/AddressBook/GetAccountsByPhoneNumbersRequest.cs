/*
 * A client request that sends ContactMessage entries, each under the Contact tag inside the
 * Contacts list. It also carries the current user's id under the UserAddressId tag. The result
 * message uses the same list tags. ConvertToMessage builds it.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GetAccountsByPhoneNumbersRequest)]
    class GetAccountsByPhoneNumbersRequest : ClientRequestMessage
    {
        [MessageListMember(AddressBookTagId.Contacts, AddressBookTagId.Contact)]
        public System.Collections.Generic.List<ContactMessage> Contacts { get; set; }

        [MessageMember(AddressBookTagId.UserAddressId)]
        public string CurrentUserId { get; set; }

        public static GetAccountsByPhoneNumbersRequest Convert(Message message)
        {
            return ConvertToMessage<GetAccountsByPhoneNumbersRequest>(message);
        }
    }
}
