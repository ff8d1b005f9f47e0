/*
 * Asks for one user address by its UserAddressId tag, sent as a ClientRequestMessage. Convert,
 * declared new, rebuilds it from a raw Message via DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GetUserAddress)]
    internal class GetUserAddressRequest : ClientRequestMessage
    {
        [MessageMember(AddressBookTagId.UserAddressId)]
        public string AddressId { get; set; }

        public static new GetUserAddressRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetUserAddressRequest>(message);
        }
    }

}
