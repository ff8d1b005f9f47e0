using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Its Id is AccountTagId.GetAccountDetailInfo.
    /// </summary>
    [MessageClass(AccountTagId.GetAccountDetailInfo)]
    internal class GetAccountDetailInfoRequest : ClientRequestMessage
    {
        /// <summary>
        /// Gets or sets AccountId.
        /// </summary>
        [MessageMember(AccountTagId.AccountId)]
        public string AccountId { get; set; }
        /// <summary>
        /// Converts receiver to GetAccountDetailInfoRequest.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>return GetAccountDetailInfoRequest.</returns>
        public static GetAccountDetailInfoRequest Convert(Message message)
        {
            // Carries only AccountId. It differs from GetAccountDetailInfoRequest2,
            // GetAccountDetailInfoRequest4 and GetAccountDetailInfoRequest5 solely by the message
            // id on the class.
            return DictionaryMessage.ConvertToMessage<GetAccountDetailInfoRequest>(message);
        }
    }
}
