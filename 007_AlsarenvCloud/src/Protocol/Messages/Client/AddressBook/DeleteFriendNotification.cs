/*
 * Carries the FriendId of a removed friend under the DeleteFriendNotification tag. It uses the
 * same FriendId member tag as DeleteFriendRequest, and ConvertToMessage rebuilds it.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.DeleteFriendNotification)]
    class DeleteFriendNotification : DictionaryMessage
    {
        [MessageMember(AddressBookTagId.FriendId)]
        public string FriendId { get; set; }

        public static DeleteFriendNotification Convert(Message message)
        {
            return ConvertToMessage<DeleteFriendNotification>(message);
        }
    }
}
