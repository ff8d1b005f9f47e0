/*
 * Asks for one group address by its GroupAddressId tag, sent as a ClientRequestMessage. Convert
 * rebuilds it from a raw Message by calling DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GetGroupAddress)]
    internal class GetGroupAddressRequest : ClientRequestMessage
    {
        [MessageMember(AddressBookTagId.GroupAddressId)]
        public string AddressId 
        { 
            get; 
            set; 
        }
        public static GetGroupAddressRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetGroupAddressRequest>(message);
        }
    }

}
