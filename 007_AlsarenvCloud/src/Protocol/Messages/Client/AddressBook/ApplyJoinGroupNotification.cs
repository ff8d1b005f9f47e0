/*
 * Carries an application to join a group: the application id, sender id, group id and message
 * text. Where the friend application has a target id, this one has the group id. Convert delegates
 * to ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.ApplyJoinGroupNotification)]
    class ApplyJoinGroupNotification : DictionaryMessage
    {
        [MessageMember(AddressBookTagId.ApplyId)]
        public string ApplyId { get; set; }

        [MessageMember(AddressBookTagId.ApplySenderId)]
        public string SenderId { get; set; }

        [MessageMember(AddressBookTagId.GroupId)]
        public string GroupId { get; set; }

        [MessageMember(AddressBookTagId.ApplyMessage)]
        public string Message { get; set; }

        public static ApplyJoinGroupNotification Convert(Message message)
        {
            return ConvertToMessage<ApplyJoinGroupNotification>(message);
        }
    }
}
