/*
 * Notification under the GroupMemberChangeNotification tag that carries only a GroupId. Convert,
 * declared new, rebuilds it from a raw Message via DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GroupMemberChangeNotification)]
    internal class GroupMemberChangeNotification : DictionaryMessage
    {
        [MessageMember(AddressBookTagId.GroupId)]
        public string GroupId
        {
            get;
            set;
        }

        public static new GroupMemberChangeNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GroupMemberChangeNotification>(message);
        }
    }
}
