/*
 * A client request carrying one search keyword under the AddressKeyword tag, the same tag the
 * user-address searches use. ConvertToMessage rebuilds it.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.FindGroupAddresses)]
    class FindGroupAddressesRequest : ClientRequestMessage
    {
        [MessageMember(AddressBookTagId.AddressKeyword)]
        public string Keyword { get; set; }

        public static FindGroupAddressesRequest Convert(Message message)
        {
            return ConvertToMessage<FindGroupAddressesRequest>(message);
        }
    }
}
