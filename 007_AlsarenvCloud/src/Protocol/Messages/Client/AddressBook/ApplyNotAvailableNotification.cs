/*
 * Carries only an application id under the ApplyNotAvailableNotification tag. ConvertToMessage
 * rebuilds it from a received message.
 */
using System;
using Alsaren.IUS.Common.Transfer;
namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
	[MessageClass(AddressBookTagId.ApplyNotAvailableNotification)]
    class ApplyNotAvailableNotification : DictionaryMessage
	{
		[MessageMember(AddressBookTagId.ApplyId)]
		public string ApplyId { get; set; }

		public static ApplyNotAvailableNotification Convert(Message message)
		{
			return ConvertToMessage<ApplyNotAvailableNotification>(message);
		}
	}
}
