using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Its Id is AccountTagId.GetUsersInfoResult.
    /// </summary>
    [MessageClass(AccountTagId.GetUsersInfoResult)]
    internal class GetUsersInfoResult : DictionaryMessage
    {
        /// <summary>
        /// Gets or sets list of users infomation. such as account id,name.
        /// </summary>
        [MessageListMember(AccountTagId.SearchUsersMessage, AccountTagId.ApplicationInfoMessage)]
        public IEnumerable<ApplicationInfoMessage> Users { get; set; }
        /// <summary>
        /// Converts receiver to GetUsersInfoResult.
        /// </summary>
        /// <param name="message"></param>
        /// <returns> return GetUsersInfoResult.</returns>
        public static GetUsersInfoResult Convert(Message message)
        {
            // Users is read as a list whose outer tag is SearchUsersMessage and whose items are
            // ApplicationInfoMessage entries. The user search result therefore reuses the
            // application info item type, and each user arrives as an ApplicationId and
            // ApplicationName pair.
            return DictionaryMessage.ConvertToMessage<GetUsersInfoResult>(message);
        }
    }
}
