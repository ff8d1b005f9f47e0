/*
 * Has no fields, so its tag alone is the request. It derives from DictionaryMessage, and
 * ConvertToMessage builds it.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
	[MessageClass(AddressBookTagId.GetAddresses)]
    class GetAddressesRequest : DictionaryMessage
	{
		public static GetAddressesRequest Convert(Message message)
		{
			return ConvertToMessage<GetAddressesRequest>(message);
		}
	}
}
