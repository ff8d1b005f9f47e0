/*
 * Reply wrapping one nested GroupAddressMessage under the GroupAddress tag. Convert, declared new,
 * turns a raw Message into this type via DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GetGroupAddressResult)]
    internal class GetGroupAddressResult : DictionaryMessage
    {
        [MessageMember(AddressBookTagId.GroupAddress)]
        public GroupAddressMessage GroupAddress
        {
            get;
            set;
        }
        public static new GetGroupAddressResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetGroupAddressResult>(message);
        }
    }

}
