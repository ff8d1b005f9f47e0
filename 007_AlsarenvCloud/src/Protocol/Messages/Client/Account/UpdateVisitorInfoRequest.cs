/*
 * Request carrying an account id, account name, session id and dynamic id, each bound to its own
 * AccountTagId tag.
 */
using Alsaren.IUS.Common.Transfer;


namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    [MessageClass(AccountTagId.UpdateVisitorInfoRequest)]
    class UpdateVisitorInfoRequest : DictionaryMessage
    {
        [MessageMember(AccountTagId.AccountId)]
        public string AccountId { set; get; }
        
        /// <summary>
        /// AccountName is bound to the generic AccountTagId.Name tag.
        /// </summary>
        [MessageMember(AccountTagId.Name)]
        public string AccountName { set; get; }

        [MessageMember(AccountTagId.SessionId)]
        public string SessionId { set; get; }

        [MessageMember(AccountTagId.DynamicId)]
        public string DynamicId { set; get; }
        
        public static UpdateVisitorInfoRequest Convert(Message message)
        {
            return ConvertToMessage<UpdateVisitorInfoRequest>(message);
        }
    }
}
