/*
 * Asks for one user's address detail by AddressId, sent as a ClientRequestMessage. Convert
 * rebuilds it from a raw Message through DictionaryMessage.ConvertToMessage.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GetUserAddressDetail)]
    internal class GetUserAddressDetailRequest : ClientRequestMessage
    {
        [MessageMember(AddressBookTagId.AddressId)]
        public string AddressId
        {
            get;
            set;
        }
        public static GetUserAddressDetailRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetUserAddressDetailRequest>(message);
        }
    }
}
