/*
 * Reply naming a user address and a read-only list of system message ids. Convert, declared new,
 * builds it from a raw Message via DictionaryMessage.ConvertToMessage.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GetSystemMessagesReply)]
    internal class GetSystemMessagesReply : DictionaryMessage
    {
        [MessageMember(AddressBookTagId.UserAddressId)]
        public string UserId 
        { 
            get;
            set; 
        }

        /// <summary>
        /// Only ids are kept here. SystemMessage pairs the same SystemMessageId tag with content
        /// and type.
        /// </summary>
        [MessageListMember(AddressBookTagId.MessageIds, AddressBookTagId.SystemMessageId)]
        public IReadOnlyList<string> MessageIds 
        { 
            get; 
            set; 
        }

        public static new GetSystemMessagesReply Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetSystemMessagesReply>(message);
        }
    }
}
