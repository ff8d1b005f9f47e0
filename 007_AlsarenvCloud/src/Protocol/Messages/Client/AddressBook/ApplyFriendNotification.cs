/*
 * Carries the fields of a friend application: the application id, sender, target and message text,
 * each bound to an address-book member tag. Convert rebuilds it from a received message through
 * the generic ConvertToMessage helper.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
	[MessageClass(AddressBookTagId.ApplyFriendNotification)]
	class ApplyFriendNotification : DictionaryMessage
	{
		[MessageMember(AddressBookTagId.ApplyId)]
		public string ApplyId { get; set; }

		[MessageMember(AddressBookTagId.ApplySenderId)]
		public string SenderId { get; set; }

		[MessageMember(AddressBookTagId.ApplyTargetId)]
		public string TargetId { get; set; }

		[MessageMember(AddressBookTagId.ApplyMessage)]
		public string Message { get; set; }

		public static ApplyFriendNotification Convert(Message message)
		{
			return ConvertToMessage<ApplyFriendNotification>(message);
		}
	}
}
