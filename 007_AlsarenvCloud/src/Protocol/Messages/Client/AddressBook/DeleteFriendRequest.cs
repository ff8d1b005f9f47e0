/*
 * A client request naming the friend id to delete. Its FriendId tag matches the notification, and
 * Convert delegates to ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.DeleteFriend)]
    public class DeleteFriendRequest : ClientRequestMessage
    {
        [MessageMember(AddressBookTagId.FriendId)]
        public string FriendId { get; set; }

        public static DeleteFriendRequest Convert(Message message)
        {
            return ConvertToMessage<DeleteFriendRequest>(message);
        }
    }
}
