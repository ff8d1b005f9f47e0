/*
 * Notification carrying only a GroupId. Its class tag is AddressBookTagId.GetUserAddress, the same
 * one GetUserAddressRequest uses. Convert builds it via DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GetUserAddress)]
    internal class GroupCreatedNotification : DictionaryMessage
    {
        [MessageMember(AddressBookTagId.GroupId)]
        public string GroupId
        {
            get;
            set;
        }

        public static new GroupCreatedNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GroupCreatedNotification>(message);
        }
    }
}
