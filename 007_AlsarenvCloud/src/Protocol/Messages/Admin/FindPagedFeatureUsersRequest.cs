/*
 * Declares a paged query message that asks for the users tied to one feature. It adds an admin id
 * and a FeatureSource to the paging members inherited from FindPagedCollectionRequest. Convert
 * turns an incoming Message into this type.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindPagedFeatureUsersRequest)]
    internal class FindPagedFeatureUsersRequest : FindPagedCollectionRequest
    {
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        /// <summary>
        /// The property is named Feature but travels under the FeatureSource tag.
        /// </summary>
        [MessageMember(AdminTagId.FeatureSource)]
        public FeatureSource Feature { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static FindPagedFeatureUsersRequest Convert(Message message)
        {
            return ConvertToMessage<FindPagedFeatureUsersRequest>(message);
        }
    }
}
