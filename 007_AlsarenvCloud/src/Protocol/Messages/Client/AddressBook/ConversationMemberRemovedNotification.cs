/*
 * Names a group and an account id for a conversation member who was removed. ConvertToMessage
 * builds it.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
	[MessageClass(AddressBookTagId.ConversationMemberRemovedNotification)]
	class ConversationMemberRemovedNotification : DictionaryMessage
	{
		[MessageMember(AddressBookTagId.GroupId)]
		public String GroupId { get; set; }

		/// <summary>
		/// This tag comes from the account tag set (AccountTagId), not from the address-book tags.
		/// </summary>
		[MessageMember(AccountTagId.AccountId)]
		public String AccountId { get; set; }

		public static ConversationMemberRemovedNotification Convert(Message message)
		{
			return ConvertToMessage<ConversationMemberRemovedNotification>(message);
		}
	}
}
