using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Its Id is AccountTagId.ApplicationInfoMessage.
    /// </summary>
    [MessageClass(AccountTagId.ApplicationInfoMessage)]
    internal class ApplicationInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// Gets or sets application  Id.
        /// </summary>
        [MessageMember(AccountTagId.ApplicationId)]
        public string ApplicationId { get; set; }
        /// <summary>
        /// Gets or sets application  Name.
        /// </summary>
        [MessageMember(AccountTagId.ApplicationName)]
        public string ApplicationName { get; set; }
        /// <summary>
        /// Converts receiver to ApplicationInfoMessage.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>return ApplicationInfoMessage.</returns>
        public static ApplicationInfoMessage Convert(Message message)
        {
            // Reads ApplicationId and ApplicationName from their tags. This type is also the item
            // type for the feature lists and for user search results, so changing its tags affects
            // all of those messages at once.
            return DictionaryMessage.ConvertToMessage<ApplicationInfoMessage>(message);
        }
    }
}
