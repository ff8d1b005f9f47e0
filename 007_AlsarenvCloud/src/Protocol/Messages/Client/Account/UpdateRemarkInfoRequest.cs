/*
 * Request carrying a remark id and a remark name under the same two tags as GetRemarkInfoResult,
 * with the id property again named Id.
 */
using Alsaren.IUS.Common.Transfer;


namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    [MessageClass(AccountTagId.UpdateRemarkInfoRequest)]
    class UpdateRemarkInfoRequest : DictionaryMessage
    {
        [MessageMember(AccountTagId.RemarkId)]
        public string Id { set; get; }

        [MessageMember(AccountTagId.RemarkName)]
        public string RemarkName { set; get; }

        public static UpdateRemarkInfoRequest Convert(Message message)
        {
            return ConvertToMessage<UpdateRemarkInfoRequest>(message);
        }
    }
}
