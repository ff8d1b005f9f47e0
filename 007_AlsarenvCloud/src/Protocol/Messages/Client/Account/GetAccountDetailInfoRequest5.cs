using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Its Id is AccountTagId.GetAccountDetailInfo5.
    /// </summary>
    [MessageClass(AccountTagId.GetAccountDetailInfo5)]
    internal class GetAccountDetailInfoRequest5 : ClientRequestMessage
    {
        /// <summary>
        /// Gets or sets account Id.
        /// </summary>
        [MessageMember(AccountTagId.AccountId)]
        public string AccountId { get; set; }
        /// <summary>
        /// Converts receiver to GetAccountDetailInfoRequest5.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>return GetAccountDetailInfoRequest5.</returns>
        public static GetAccountDetailInfoRequest5 Convert(Message message)
        {
            // Carries only AccountId under the GetAccountDetailInfo5 message id. Its body is the
            // same as the other detail requests; only the message id tells them apart.
            return DictionaryMessage.ConvertToMessage<GetAccountDetailInfoRequest5>(message);
        }
    }
}
