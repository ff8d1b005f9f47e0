/*
 * Describes one contact: its contact id, a list of phone numbers, a nested UserAddressMessage and
 * whether it is a friend. Each phone number sits under the UserPhone element tag, and the user
 * address is a whole message under the UserAddress tag. Convert delegates to ConvertToMessage.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Client;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
	[MessageClass(AddressBookTagId.Contact)]
    class ContactMessage : DictionaryMessage
    {
		[MessageMember(AddressBookTagId.ContactId)]
		public string ContactId { get; set; }

		[MessageListMember(AddressBookTagId.UserPhones, AddressBookTagId.UserPhone)]
		public List<String> Phones { get; set; }

		[MessageMember(AddressBookTagId.UserAddress)]
		public UserAddressMessage UserAddress { get; set; }

		[MessageMember(AddressBookTagId.IsFriend)]
		public Boolean IsFriend { get; set; }


		public static ContactMessage Convert(Message message)
		{
			return ConvertToMessage<ContactMessage>(message);
		}
	}
}
