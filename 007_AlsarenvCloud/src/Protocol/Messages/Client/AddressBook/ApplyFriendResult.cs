/*
 * Reports the outcome of an application as a client request: the application id, an
 * ApplyResultStatus and the ApplyType. ConvertToMessage restores it from a received message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
	[MessageClass(AddressBookTagId.ApplyAddressResult)]
    class ApplyFriendResult : ClientRequestMessage
    {
		[MessageMember(AddressBookTagId.ApplyId)]
		public string ApplyId { get; set; }

		[MessageMember(AddressBookTagId.ApplyResultStatus)]
		public ApplyResultStatus Status { get; set; }

		[MessageMember(AddressBookTagId.ApplyType)]
		public ApplyType ApplyType { get; set; }

		public static ApplyFriendResult Convert(Message message)
		{
			return ConvertToMessage<ApplyFriendResult>(message);
		}
	}
}
