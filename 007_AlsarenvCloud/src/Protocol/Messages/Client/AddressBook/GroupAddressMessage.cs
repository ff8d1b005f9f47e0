/*
 * Group address that adds no members to AddressBaseMessagee. It contributes only its GroupAddress
 * class tag and a Convert built on DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GroupAddress)]
    internal class GroupAddressMessage : AddressBaseMessagee
    {
        public static new GroupAddressMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GroupAddressMessage>(message);
        }
    }
}
