/*
 * Holds a single OtherPartyName field under the ApplyFriendRejectNotification tag. Convert builds
 * it from a received message with the generic ConvertToMessage helper.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
	[MessageClass(AddressBookTagId.ApplyFriendRejectNotification)]
	class ApplyFriendRejectNotification : DictionaryMessage
	{
		[MessageMember(AddressBookTagId.OtherPartyName)]
		public string OtherPartyName { get; set; }

		public static ApplyFriendRejectNotification Convert(Message message)
		{
			return ConvertToMessage<ApplyFriendRejectNotification>(message);
		}
	}
}
