/*
 * Gives address entries a common id and name, and turns a received message into the address type
 * its tag selects. Convert checks the message's tag id against seven address tags and hands off to
 * the matching type's own Convert. The result is returned as an AddressBaseMessagee.
 */
using System;
using Alsaren.IUS.Common.Transfer;
namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
	[MessageClass(AddressBookTagId.AddressBaseMessage)]
	public class AddressBaseMessagee : DictionaryMessage
	{
		[MessageMember(AddressBookTagId.AddressId)]
		public string Id { get; set; }

		[MessageMember(AddressBookTagId.AddressName)]
		public string Name { get; set; }

		public static AddressBaseMessagee Convert(Message message)
		{
			// A null message throws here, because Tag is read before any check. Each enum tag is
			// cast to int to compare it with Tag.Id.
			if (message.Tag.Id == (int)AddressBookTagId.UserAddress)
			{
				return UserAddressMessage.Convert(message);
			}
			else if (message.Tag.Id == (int)AddressBookTagId.UserAddressWithFullNameMessage)
			{
				return UserAddressWithFullNameMessage.Convert(message);
			}
			else if (message.Tag.Id == (int)AddressBookTagId.GroupAddress)
			{
				return GroupAddressMessage.Convert(message);
			}
			else if (message.Tag.Id == (int)AddressBookTagId.GroupCreator)
			{
				return GroupCreatorMessage.Convert(message);
			}
			else if (message.Tag.Id == (int)AddressBookTagId.GroupCreatorWithFullNameMessage)
			{
				return GroupCreatorWithFullNameMessage.Convert(message);
			}
			else if (message.Tag.Id == (int)AddressBookTagId.GroupMaster)
			{
				return GroupMasterMessage.Convert(message);
			}
			else if (message.Tag.Id == (int)AddressBookTagId.GroupMasterWithFullNameMessage)
			{
				return GroupMasterWithFullNameMessage.Convert(message);
			}

			// A tag outside the seven listed gives null, not a base instance, so callers must
			// check for null.
			return null;
		}
	}
}
