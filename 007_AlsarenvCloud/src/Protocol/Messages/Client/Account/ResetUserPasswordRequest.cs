using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Its Id is AccountTagId.ResetUserPasswordRequest.
    /// </summary>
    [MessageClass(AccountTagId.ResetUserPasswordRequest)]
    internal class ResetUserPasswordRequest : ClientRequestMessage
    {
        /// <summary>
        /// Gets or sets account Info.
        /// </summary>
        [MessageMember(AccountTagId.AccountInfo)]
        public string AccountInfo { get; set; }
        /// <summary>
        /// Gets or sets account password.
        /// </summary>
        [MessageMember(AccountTagId.Password)]
        public string Password { get; set; }
        /// <summary>
        /// Converts receiver to ResetUserPasswordRequest.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>return ResetUserPasswordRequest.</returns>
        public static ResetUserPasswordRequest Convret(Message message)
        {
            // The name of this method is Convret, not Convert, so any generic or reflective lookup
            // of a method called Convert will not find it on this type. The request carries only
            // the account info and the new password under the tags named in the attributes.
            return DictionaryMessage.ConvertToMessage<ResetUserPasswordRequest>(message);
        }
    }
}
