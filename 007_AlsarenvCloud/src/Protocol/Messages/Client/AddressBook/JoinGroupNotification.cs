/*
 * Notification carrying a whole GroupAddressMessage under the GroupAddress tag, the same tag
 * GetGroupAddressResult uses. Convert builds it via DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.JoinGroupNotification)]
    internal class JoinGroupNotification : DictionaryMessage
    {
        [MessageMember(AddressBookTagId.GroupAddress)]
        public GroupAddressMessage Group
        {
            get;
            set;
        }

        public static new JoinGroupNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<JoinGroupNotification>(message);
        }
    }
}
