/*
 * Holds user addresses from a search as a read-only list of UserAddressMessage. Each element sits
 * under the UserAddress tag inside the shared Addresses list tag. ConvertToMessage builds it.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.FindUserAddressesResult)]
    class FindUserAddressesResult : DictionaryMessage
    {
        [MessageListMember(AddressBookTagId.Addresses, AddressBookTagId.UserAddress)]
        public IReadOnlyList<UserAddressMessage> Addresses { get; set; }

        public static FindUserAddressesResult Convert(Message message)
        {
            return ConvertToMessage<FindUserAddressesResult>(message);
        }
    }
}
