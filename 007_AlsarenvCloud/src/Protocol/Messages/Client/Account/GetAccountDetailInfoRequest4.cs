using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Its Id is AccountTagId.GetAccountDetailInfo4.
    /// </summary>
    [MessageClass(AccountTagId.GetAccountDetailInfo4)]
    internal class GetAccountDetailInfoRequest4 : ClientRequestMessage
    {
        /// <summary>
        /// Gets or sets account Id.
        /// </summary>
        [MessageMember(AccountTagId.AccountId)]
        public string AccountId { get; set; }
        /// <summary>
        /// Converts receiver to GetAccountDetailInfoRequest4.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>return GetAccountDetailInfoRequest4.</returns>
        public static GetAccountDetailInfoRequest4 Convert(Message message)
        {
            // Carries only AccountId under the GetAccountDetailInfo4 message id. Its body is the
            // same as the other detail requests; only the message id tells them apart.
            return DictionaryMessage.ConvertToMessage<GetAccountDetailInfoRequest4>(message);
        }
    }
}
