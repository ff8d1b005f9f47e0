/*
 * Reply wrapping one nested UserAddressMessage under the UserAddress tag. Convert, declared new,
 * turns a raw Message into this type through DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GetUserAddressResult)]
    internal class GetUserAddressResult : DictionaryMessage
    {
        [MessageMember(AddressBookTagId.UserAddress)]
        public UserAddressMessage UserAddress
        {
            get;
            set;
        }
        public static new GetUserAddressResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetUserAddressResult>(message);
        }
    }
}
