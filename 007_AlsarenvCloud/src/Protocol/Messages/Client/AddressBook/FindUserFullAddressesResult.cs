/*
 * Lists UserAddressWithFullNameMessage entries, each under the element tag of that name inside the
 * Addresses list tag. It differs from FindUserAddressesResult only in element type and tag.
 * ConvertToMessage builds it.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.FindUserFullAddressesResult)]
    class FindUserFullAddressesResult : DictionaryMessage
    {
        [MessageListMember(AddressBookTagId.Addresses, AddressBookTagId.UserAddressWithFullNameMessage)]
        public IReadOnlyList<UserAddressWithFullNameMessage> Addresses { get; set; }

        public static FindUserFullAddressesResult Convert(Message message)
        {
            return ConvertToMessage<FindUserFullAddressesResult>(message);
        }
    }
}
