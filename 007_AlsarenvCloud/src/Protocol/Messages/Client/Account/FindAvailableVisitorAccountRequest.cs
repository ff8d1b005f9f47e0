using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Its Id is AccountTagId.FindAvailableVisitorAccountRequest.
    /// </summary>
    [MessageClass(AccountTagId.FindAvailableVisitorAccountRequest)]
    internal class FindAvailableVisitorAccountRequest : ClientRequestMessage
    {
        /// <summary>
        /// Gets or sets account Id.
        /// </summary>
        [MessageMember(AccountTagId.AccountId)]
        public string AccountId { get; set; }
        /// <summary>
        /// Gets or sets session Id.
        /// </summary>
        [MessageMember(AccountTagId.SessionId)]
        public string SessionId { get; set; }
        /// <summary>
        /// Converts receiver to FindAvailableVisitorAccountRequest.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>return FindAvailableVisitorAccountRequest.</returns>
        public static FindAvailableVisitorAccountRequest Convert(Message message)
        {
            // Carries an AccountId and a SessionId, each read from its own tag. This request
            // derives from ClientRequestMessage, like the other requests.
            return DictionaryMessage.ConvertToMessage<FindAvailableVisitorAccountRequest>(message);
        }
    }
}
