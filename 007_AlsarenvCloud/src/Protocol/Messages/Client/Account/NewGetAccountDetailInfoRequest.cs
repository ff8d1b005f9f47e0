/*
 * Asks for the detail of one account named by AccountId, sent as a ClientRequestMessage. Convert
 * rebuilds it from a raw Message via DictionaryMessage.ConvertToMessage.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    [MessageClass(AccountTagId.NewGetAccountDetailInfoRequest)]
    internal class NewGetAccountDetailInfoRequest : ClientRequestMessage
    {
        [MessageMember(AccountTagId.AccountId)]
        public string AccountId
        {
            get;
            set;
        }

        public static NewGetAccountDetailInfoRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewGetAccountDetailInfoRequest>(message);
        }
    }
}
