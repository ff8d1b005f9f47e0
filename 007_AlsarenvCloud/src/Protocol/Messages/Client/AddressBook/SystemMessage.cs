/*
 * One system message entry with an id, text content and a SystemMessageType. It is the item type
 * of the list in GetSystemMessagesResult. Convert builds it from a raw Message via
 * DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.SystemMessage)]
    internal class SystemMessage : DictionaryMessage
    {
        /// <summary>
        /// Shares the SystemMessageId tag with the id list in GetSystemMessagesReply.
        /// </summary>
        [MessageMember(AddressBookTagId.SystemMessageId)]
        public string Id
        {
            get;
            set;
        }

        [MessageMember(AddressBookTagId.SystemMessageContent)]
        public string MessageContent
        {
            get;
            set;
        }

        [MessageMember(AddressBookTagId.SystemMessageType)]
        public SystemMessageType Type
        {
            get;
            set;
        }

        public static new SystemMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SystemMessage>(message);
        }
    }
}
