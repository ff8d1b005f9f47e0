using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Its Id is AccountTagId.ChangeAccountPassword.
    /// </summary>
    [MessageClass(AccountTagId.ChangeAccountPassword)]
    internal class ChangeAccountPasswordRequest : ClientRequestMessage
    {
        /// <summary>
        /// Gets or sets account Id.
        /// </summary>
        [MessageMember(AccountTagId.AccountId)]
        public string AccountId { get; set; }
        /// <summary>
        /// Gets or sets account password.
        /// </summary>
        [MessageMember(AccountTagId.Password)]
        public string Password { get; set; }
        /// <summary>
        /// Gets or sets account login Type, such as AccountLogin, TelephoneLogin.....
        /// </summary>
        [MessageMember(AccountTagId.AccountType)]
        public LoginType AccountType { get; set; }
        /// <summary>
        /// Converts receiver to ChangeAccountPasswordRequest.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>return ChangeAccountPasswordRequest.</returns>
        public static ChangeAccountPasswordRequest Convert(Message message)
        {
            // AccountType is a LoginType bound to the AccountType tag, so it tells the receiver
            // how the account signs in rather than what kind of user it is; UserType on the detail
            // messages is the separate field for that. This request carries no original password,
            // unlike ChangePasswordRequest.
            return DictionaryMessage.ConvertToMessage<ChangeAccountPasswordRequest>(message);
        }
    }
}
