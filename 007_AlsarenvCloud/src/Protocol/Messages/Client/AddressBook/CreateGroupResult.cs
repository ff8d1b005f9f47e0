/*
 * Returns the id of a created group as a dictionary message. ConvertToMessage rebuilds it from a
 * received message.
 */
using System;
using Alsaren.IUS.Common.Transfer;
namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
	[MessageClass(AddressBookTagId.CreateGroupResult)]
    public class CreateGroupResult : DictionaryMessage
    {
		[MessageMember(AddressBookTagId.GroupId)]
		public string GroupId { get; set; }

		public static CreateGroupResult Convert(Message message)
		{
			return ConvertToMessage<CreateGroupResult>(message);
		}
	}
}
