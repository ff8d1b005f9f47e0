using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Its Id is AccountTagId.UserPasswordChangedByAdmin.
    /// </summary>
    [MessageClass(AccountTagId.UserPasswordChangedByAdmin)]
    internal class ChangeUserPasswordNotification : DictionaryMessage
    {
        /// <summary>
        /// Gets or sets account Id.
        /// </summary>
        [MessageMember(AccountTagId.AccountId)]
        public string AccountId { get; set; }
        /// <summary>
        /// Converts receiver to ChangeUserPasswordNotification.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>return ChangeUserPasswordNotification.</returns>
        public static ChangeUserPasswordNotification Convert(Message message)
        {
            // The class is keyed by the UserPasswordChangedByAdmin message id despite the class
            // name, and it carries only the AccountId.
            return DictionaryMessage.ConvertToMessage<ChangeUserPasswordNotification>(message);
        }
    }
}
