/*
 * Public notification pairing a GroupId with a GroupName under the GroupNameChangedNotification
 * tag. The GroupName tag is the same one the group detail replies use for Name. Convert wraps
 * DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GroupNameChangedNotification)]
    public class GroupNameChangedNotification : DictionaryMessage
    {
        [MessageMember(AddressBookTagId.GroupId)]
        public string GroupId
        {
            get;
            set;
        }

        [MessageMember(AddressBookTagId.GroupName)]
        public string GroupName
        {
            get;
            set;
        }

        public static new GroupNameChangedNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GroupNameChangedNotification>(message);
        }
    }
}
