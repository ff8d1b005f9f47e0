/*
 * Reply carrying a read-only list of SystemMessage entries, each with an id, content and a type.
 * Convert builds the typed form from a raw Message via DictionaryMessage.ConvertToMessage.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GetSystemMessagesResult)]
    internal class GetSystemMessagesResult : DictionaryMessage
    {
        [MessageListMember(AddressBookTagId.SystemMessages, AddressBookTagId.SystemMessage)]
        public IReadOnlyList<SystemMessage> SystemMessages
        {
            get;
            set;
        }
        public static new GetSystemMessagesResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetSystemMessagesResult>(message);
        }
    }
}
