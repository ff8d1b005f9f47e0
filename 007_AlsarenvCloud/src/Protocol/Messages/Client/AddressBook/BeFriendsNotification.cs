/*
 * Carries the other party's id under the BeFriendsNotification tag. Its one field, OtherPartyId,
 * is filled from a received message by ConvertToMessage.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.BeFriendsNotification)]
    class BeFriendsNotification : DictionaryMessage
    {
        [MessageMember(AddressBookTagId.OtherPartyId)]
        public string OtherPartyId { get; set; }

        public static BeFriendsNotification Convert(Message message)
        {
            return ConvertToMessage<BeFriendsNotification>(message);
        }
    }
}
