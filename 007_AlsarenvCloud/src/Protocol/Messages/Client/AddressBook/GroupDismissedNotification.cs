/*
 * Public notification naming the dismissed group by GroupId. Convert, declared new, rebuilds it
 * from a raw Message through DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GroupDismissedNotification)]
    public class GroupDismissedNotification : DictionaryMessage
    {
        [MessageMember(AddressBookTagId.GroupId)]
        public string GroupId
        {
            get;
            set;
        }

        public static new GroupDismissedNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GroupDismissedNotification>(message);
        }
    }
}
