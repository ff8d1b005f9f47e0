/*
 * Defines a request that derives from ClientRequestMessage, not a plain dictionary message. It
 * carries an application's id, its ApplyType, sender, target and message text, each bound to an
 * address-book member tag. Convert rebuilds it from an incoming message with ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.ApplyAddress)]
    class ApplyFriendRequest : ClientRequestMessage
    {
        [MessageMember(AddressBookTagId.ApplyId)]
        public string Id { get; set; }

        [MessageMember(AddressBookTagId.ApplyType)]
        public ApplyType Type { get; set; }

        [MessageMember(AddressBookTagId.ApplySenderId)]
        public string SenderId { get; set; }

        [MessageMember(AddressBookTagId.ApplyTargetId)]
        public string TargetId { get; set; }

        [MessageMember(AddressBookTagId.ApplyMessage)]
        public string Message { get; set; }

        public static ApplyFriendRequest Convert(Message message)
        {
            return ConvertToMessage<ApplyFriendRequest>(message);
        }
    }
}
