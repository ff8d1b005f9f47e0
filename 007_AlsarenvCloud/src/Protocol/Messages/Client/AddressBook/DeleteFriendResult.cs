/*
 * Carries the result of deleting a friend as a single ChatTableId, not the friend id.
 * ConvertToMessage rebuilds it from a received message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.DeleteFriendResult)]
    public class DeleteFriendResult : DictionaryMessage
    {
        [MessageMember(AddressBookTagId.ChatTableId)]
        public string ChatTableId { get; set; }

        public static DeleteFriendResult Convert(Message message)
        {
            return ConvertToMessage<DeleteFriendResult>(message);
        }
    }
}
