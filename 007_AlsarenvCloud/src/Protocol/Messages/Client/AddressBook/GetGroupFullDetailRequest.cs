/*
 * Asks for full group detail by GroupAddressId, sent as a ClientRequestMessage. Convert rebuilds
 * it from a raw Message via DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GetGroupFullDetailRequest)]
    internal class GetGroupFullDetailRequest : ClientRequestMessage
    {
        [MessageMember(AddressBookTagId.GroupAddressId)]
        public string AddressId
        {
            get;
            set;
        }

        public static GetGroupFullDetailRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetGroupFullDetailRequest>(message);
        }
    }
}
