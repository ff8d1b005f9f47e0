/*
 * Client request carrying one dynamic id under the DynamicId tag. UpdateRemoveSessionTimeRequest
 * and UpdateVisitorInfoRequest use the same tag.
 */
using Alsaren.IUS.Common.Transfer;


namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    [MessageClass(AccountTagId.RemoveVisitorInfoRequest)]
    class RemoveVisitorInfoRequest : ClientRequestMessage
    {
        //动态ID
        [MessageMember(AccountTagId.DynamicId)]
        public string DynamicId { set; get; }

        public static RemoveVisitorInfoRequest Convert(Message message)
        {
            return ConvertToMessage<RemoveVisitorInfoRequest>(message);
        }
    }
}
