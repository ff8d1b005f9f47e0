/*
 * Requests a page of users matched by a keyword, sent as a ClientRequestMessage. Convert rebuilds
 * it from a raw Message via DictionaryMessage.ConvertToMessage.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    [MessageClass(AccountTagId.GetUsersInfoRequest2)]
    internal class GetUsersInfoRequest2 : ClientRequestMessage
    {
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

        /// <summary>
        /// As a string it is null unless set. Its tag is the same Keyword tag that
        /// GetUserGroupsInfoRequest uses.
        /// </summary>
        [MessageMember(AccountTagId.Keyword)]
        public string Keyword
        {
            get;
            set;
        }

        public static GetUsersInfoRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetUsersInfoRequest2>(message);
        }
    }
}
