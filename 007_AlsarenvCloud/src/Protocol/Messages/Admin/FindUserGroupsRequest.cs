/*
 * Declares a paged query for user groups. It adds an admin id to the paging members of
 * FindPagedCollectionRequest, and Convert types an incoming Message as this request.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindUserGroupsRequest)]
    internal class FindUserGroupsRequest : FindPagedCollectionRequest
    {
        /// <summary>
        /// Unlike several sibling requests, this one carries the admin id under the AdminId tag
        /// rather than the generic Id tag.
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static FindUserGroupsRequest Convert(Message message)
        {
            return ConvertToMessage<FindUserGroupsRequest>(message);
        }
    }
}
