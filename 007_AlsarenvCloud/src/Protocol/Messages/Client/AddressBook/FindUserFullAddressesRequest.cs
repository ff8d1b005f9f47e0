/*
 * Carries a keyword under the FindUserFullAddressesRequest tag, using the same AddressKeyword tag
 * as the other searches. Convert delegates to ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.FindUserFullAddressesRequest)]
    class FindUserFullAddressesRequest : ClientRequestMessage
    {
        [MessageMember(AddressBookTagId.AddressKeyword)]
        public string Keyword { get; set; }

        public static FindUserFullAddressesRequest Convert(Message message)
        {
            return ConvertToMessage<FindUserFullAddressesRequest>(message);
        }
    }
}
