/*
 * Declares the reply to a paged user-information query. It holds a list of UserInfoMessage items
 * and a separately tagged total count, and Convert builds it from a received Message.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindUserInfoesResult)]
    internal class FindUserInfoesResult : DictionaryMessage
    {
        /// <summary>
        /// UserInfo
        /// </summary>
        [MessageListMember(AdminTagId.UserInfoes, AdminTagId.UserInfo)]
        public IReadOnlyList<UserInfoMessage> UserInfoes { get; set; }

        /// <summary>
        /// TotalCount is its own tagged integer and is not derived from the number of items in
        /// UserInfoes.
        /// </summary>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static FindUserInfoesResult Convert(Message message)
        {
            return ConvertToMessage<FindUserInfoesResult>(message);
        }
    }
}
