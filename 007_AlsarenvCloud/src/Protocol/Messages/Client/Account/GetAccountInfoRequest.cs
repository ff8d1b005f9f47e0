/*
 * Client request carrying one account id under the RdAccountId tag. Unlike most messages here it
 * derives from ClientRequestMessage, and its class tag is AccountTagId.FindUser.
 */
using Alsaren.IUS.Common.Transfer;


namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    [MessageClass(AccountTagId.FindUser)]
    class GetAccountInfoRequest : ClientRequestMessage
    {
        [MessageMember(RemedicalTagId.RdAccountId)]
        public string AccountId { set; get; }

        public static GetAccountInfoRequest Convert(Message message)
        {
            return ConvertToMessage<GetAccountInfoRequest>(message);
        }
    }
}
