/*
 * Requests a page of user groups filtered by a keyword, sent as a ClientRequestMessage. Convert
 * rebuilds it from a raw Message through DictionaryMessage.ConvertToMessage.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    [MessageClass(AccountTagId.GetUserGroupsInfoRequest)]
    internal class GetUserGroupsInfoRequest : ClientRequestMessage
    {
        /// <summary>
        /// Ints default to 0, so an unset PageIndex or PageSize reads as 0.
        /// </summary>
        [MessageMember(AccountTagId.PageIndex)]
        public int PageIndex
        {
            get;
            set;
        }

        [MessageMember(AccountTagId.PageSize)]
        public int PageSize
        {
            get;
            set;
        }

        [MessageMember(AccountTagId.Keyword)]
        public string Keyword
        {
            get;
            set;
        }

        public static GetUserGroupsInfoRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetUserGroupsInfoRequest>(message);
        }
    }
}
