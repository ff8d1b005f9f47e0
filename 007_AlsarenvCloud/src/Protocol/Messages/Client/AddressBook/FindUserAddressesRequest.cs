/*
 * Carries a user-address search keyword. Unlike the group and full-name searches, it derives from
 * DictionaryMessage, not ClientRequestMessage. ConvertToMessage rebuilds it.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.FindUserAddresses)]
    class FindUserAddressesRequest : DictionaryMessage
    {
        [MessageMember(AddressBookTagId.AddressKeyword)]
        public string Keyword { get; set; }

        public static FindUserAddressesRequest Convert(Message message)
        {
            return ConvertToMessage<FindUserAddressesRequest>(message);
        }
    }
}
