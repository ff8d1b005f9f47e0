/*
 * Asks for the system messages of the user named by TargetUserId, sent as a ClientRequestMessage.
 * Convert rebuilds it from a raw Message via DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GetSystemMessages)]
    internal class GetSystemMessagesRequest : ClientRequestMessage
    {
        [MessageMember(AddressBookTagId.TargetUserId)]
        public string TargetUserId 
        { 
            get;
            set; 
        }

        public static new GetSystemMessagesRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetSystemMessagesRequest>(message);
        }
    }
}
