/*
 * Result carrying a remark name and a remark id. The id property is named Id but is bound to the
 * RemarkId tag, the same tag UpdateRemarkInfoRequest uses.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    [MessageClass(AccountTagId.GetRemarkInfoResult)]
    class GetRemarkInfoResult : DictionaryMessage
    {
        [MessageMember(AccountTagId.RemarkName)]
        public string RemarkName { set; get; }

        [MessageMember(AccountTagId.RemarkId)]
        public string Id { set; get; }

        public static GetRemarkInfoResult Convert(Message message)
        {
            return ConvertToMessage<GetRemarkInfoResult>(message);
        }
    }
}
