/*
 * Declares a paged query for visitor information. Its members match the paged user-information
 * query: an admin id, an active-user flag and the inherited paging members.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindVisitorInfosRequest)]
    internal class FindVisitorInfosRequest : FindPagedCollectionRequest
    {
        /// <summary>
        /// The admin id travels under the generic Id tag.
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string AdminId { get; set; }

        [MessageMember(AdminTagId.IsFindActiveUser)]
        public bool IsFindActiveUser { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static FindVisitorInfosRequest Convert(Message message)
        {
            return ConvertToMessage<FindVisitorInfosRequest>(message);
        }
    }
}
