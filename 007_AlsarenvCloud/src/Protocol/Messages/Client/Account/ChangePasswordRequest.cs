using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Its Id is AccountTagId.ChangePasswordRequest.
    /// </summary>
    [MessageClass(AccountTagId.ChangePasswordRequest)]
    internal class ChangePasswordRequest : ClientRequestMessage
    {
        /// <summary>
        /// Gets or sets account Id.
        /// </summary>
        [MessageMember(AccountTagId.AccountId)]
        public string AccountId { get; set; }
        /// <summary>
        /// Gets or sets origin password.
        /// </summary>
        [MessageMember(AccountTagId.OriginalPassword)]
        public string OriginalPassword { get; set; }
        /// <summary>
        /// Gets or sets new password.
        /// </summary>
        [MessageMember(AccountTagId.Password)]
        public string Password { get; set; }
        /// <summary>
        /// Converts receiver to ChangePasswordRequest.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>return ChangePasswordRequest.</returns>
        public static ChangePasswordRequest Convert(Message message)
        {
            // Carries the original password under OriginalPassword and the new one under Password.
            // Swapping the two tags would send the passwords in each other's fields.
            return DictionaryMessage.ConvertToMessage<ChangePasswordRequest>(message);
        }
    }
}
