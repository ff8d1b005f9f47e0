/*
 * Request carrying only a dynamic id under the DynamicId tag. It shares that tag with
 * RemoveVisitorInfoRequest but derives from DictionaryMessage, not ClientRequestMessage.
 */
using Alsaren.IUS.Common.Transfer;


namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    [MessageClass(AccountTagId.UpdateRemoveSessionTimeRequest)]
    class UpdateRemoveSessionTimeRequest : DictionaryMessage
    {
        //动态ID
        [MessageMember(AccountTagId.DynamicId)]
        public string DynamicId { set; get; }

        public static UpdateRemoveSessionTimeRequest Convert(Message message)
        {
            return ConvertToMessage<UpdateRemoveSessionTimeRequest>(message);
        }
    }
}
