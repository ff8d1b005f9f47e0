/*
 * Returns a read-only list typed as the AddressBaseMessagee base. Each element sits under the
 * AddressBaseMessage tag inside the Addresses list tag. Convert delegates to ConvertToMessage.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
	[MessageClass(AddressBookTagId.GetAddressesResult)]
    public class GetAddressesResult : DictionaryMessage
    {
		[MessageListMember(AddressBookTagId.Addresses, AddressBookTagId.AddressBaseMessage)]
		public IReadOnlyList<AddressBaseMessagee> Addresses { get; set; }

		public static GetAddressesResult Convert(Message message)
		{
			return ConvertToMessage<GetAddressesResult>(message);
		}
	}
}
