/*
 * Request pairing a source user id with a target user id, each under its own AccountTagId tag.
 * Unlike the account requests, it derives directly from DictionaryMessage.
 */
using Alsaren.IUS.Common.Transfer;


namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    [MessageClass(AccountTagId.GetRemarkInfoRequest)]
    class GetRemarkInfoRequest : DictionaryMessage
    {
        [MessageMember(AccountTagId.SourceUserId)]
        public string SourceUserId { set; get; }

        [MessageMember(AccountTagId.TargetUserId)]
        public string TargetUserId { set; get; }

        public static GetRemarkInfoRequest Convert(Message message)
        {
            return ConvertToMessage<GetRemarkInfoRequest>(message);
        }
    }
}
