/*
 * Declares a paged query for user information. It adds an admin id and an active-user flag to the
 * paging members of FindPagedCollectionRequest, and Convert types an incoming Message as this
 * request.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindUserInfoes)]
    internal class FindUserInfoesRequest : FindPagedCollectionRequest
    {
        /// <summary>
        /// The admin id is carried under the generic Id tag, not under AdminId.
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string AdminId { get; set; }

        /// <summary>
        /// A bool member defaults to false when the sender does not set it.
        /// </summary>
        [MessageMember(AdminTagId.IsFindActiveUser)]
        public bool IsFindActiveUser { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static FindUserInfoesRequest Convert(Message message)
        {
            return ConvertToMessage<FindUserInfoesRequest>(message);
        }
    }
}
