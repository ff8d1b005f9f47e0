using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    ///  Its Id is AccountTagId.GetUsersInfoRequest.
    /// </summary>
    [MessageClass(AccountTagId.GetUsersInfoRequest)]
    internal class GetUsersInfoRequest : ClientRequestMessage
    {
        /// <summary>
        /// Gets or sets search string about users.
        /// </summary>
        [MessageMember(AccountTagId.SearchString)]
        public string SearchStr { get; set; }
        /// <summary>
        /// Converts receiver to GetUsersInfoRequest.
        /// </summary>
        /// <param name="message"></param>
        /// <returns> return GetUsersInfoRequest.</returns>
        public static GetUsersInfoRequest Convert(Message message)
        {
            // Maps the single SearchString tag onto SearchStr. The property name differs from the
            // tag name; only the attribute decides which field is read, so keep the two in step
            // when editing.
            return DictionaryMessage.ConvertToMessage<GetUsersInfoRequest>(message);
        }
    }
}
