using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Its Id is AccountTagId.GetAccountDetailInfo2.
    /// </summary>
    [MessageClass(AccountTagId.GetAccountDetailInfo2)]
    internal class GetAccountDetailInfoRequest2 : ClientRequestMessage
    {
        /// <summary>
        /// Gets or sets account Id.
        /// </summary>
        [MessageMember(AccountTagId.AccountId)]
        public string AccountId { get; set; }
        /// <summary>
        /// Converts receiver to GetAccountDetailInfoRequest2.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>return GetAccountDetailInfoRequest2.</returns>
        public static GetAccountDetailInfoRequest2 Convert(Message message)
        {
            // Carries only AccountId under the GetAccountDetailInfo2 message id. Its body is the
            // same as the other detail requests; only the message id tells them apart.
            return DictionaryMessage.ConvertToMessage<GetAccountDetailInfoRequest2>(message);
        }
    }
}
