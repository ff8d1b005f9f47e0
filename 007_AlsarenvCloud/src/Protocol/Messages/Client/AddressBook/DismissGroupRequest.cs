/*
 * A client request naming only the group id to dismiss. ConvertToMessage rebuilds it from a
 * received message.
 */
using System;
using Alsaren.IUS.Common.Transfer;
namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
	[MessageClass(AddressBookTagId.DismissGroup)]
	public class DismissGroupRequest : ClientRequestMessage
	{
		[MessageMember(AddressBookTagId.GroupId)]
		public string GroupId { get; set; }

		public static DismissGroupRequest Convert(Message message)
		{
			return ConvertToMessage<DismissGroupRequest>(message);
		}
	}
}
