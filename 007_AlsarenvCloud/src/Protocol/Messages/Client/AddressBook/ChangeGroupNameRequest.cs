/*
 * Carries a group id and a group name. Unlike most requests here it derives from
 * DictionaryMessage, not ClientRequestMessage. ConvertToMessage rebuilds it.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.ChangeGroupName)]
    class ChangeGroupNameRequest:DictionaryMessage
    {
        [MessageMember(AddressBookTagId.GroupId)]
        public string GroupId{ get; set; }

        [MessageMember(AddressBookTagId.GroupName)]
        public string GroupName { get; set; }

        public static ChangeGroupNameRequest Convert(Message message)
        {
            return ConvertToMessage<ChangeGroupNameRequest>(message);
        }
    }
}
