/*
 * Returns group addresses from a search as a read-only list. Each element is read under the
 * GroupAddress tag inside the Addresses list tag. Convert uses ConvertToMessage.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.FindGroupAddressesResult)]
    class FindGroupAddressesResult : DictionaryMessage
    {
        [MessageListMember(AddressBookTagId.Addresses, AddressBookTagId.GroupAddress)]
        public IReadOnlyList<GroupAddressMessage> Addresses { get; set; }

        public static FindGroupAddressesResult Convert(Message message)
        {
            return ConvertToMessage<FindGroupAddressesResult>(message);
        }
    }
}
