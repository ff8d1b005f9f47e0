/*
 * Names one group address by id for a detail lookup. This class derives from DictionaryMessage
 * rather than ClientRequestMessage, and its Convert wraps DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GetGroupAddressDetail)]
    public class GetGroupAddressDetailRequest : DictionaryMessage
    {
        [MessageMember(AddressBookTagId.GroupAddressId)]
        public string AddressId 
        { 
            get; 
            set; 
        }
        public static GetGroupAddressDetailRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetGroupAddressDetailRequest>(message);
        }
    }

}
