/*
 * A client request with no fields, known by its tag alone. ConvertToMessage rebuilds it from a
 * received message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
	[MessageClass(AddressBookTagId.GetAllUserAddressRequest)]
	class GetAllUserAddressRequest : ClientRequestMessage
	{
		public static GetAllUserAddressRequest Convert(Message message)
		{
			return ConvertToMessage<GetAllUserAddressRequest>(message);
		}
	}
}
