/*
 * Declares a request that updates an administrator's record. The admin is identified by AdminId,
 * and the request carries name, contact details and the list of feature ids for that admin.
 * Convert types an incoming Message as this request.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ModifyAdmin)]
    internal class ModifyAdminRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        /// <summary>
        /// FirstName is private, so code outside this class cannot read or set it through this
        /// property.
        /// </summary>
        [MessageMember(AdminTagId.FirstName)]
        private string FirstName { get; set; }

        /// <summary>
        /// FullName is carried under the LastName tag.
        /// </summary>
        [MessageMember(AdminTagId.LastName)]
        public string FullName { get; set; }

        [MessageMember(AdminTagId.Phone)]
        public string Phone { get; set; }

        [MessageMember(AdminTagId.Email)]
        public string Email { get; set; }

        /// <summary>
        /// FeatureIds tags the list, and each id inside it uses the generic Id tag.
        /// </summary>
        [MessageListMember(AdminTagId.FeatureIds, AdminTagId.Id)]
        public IReadOnlyList<string> FeatureIds { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static ModifyAdminRequest Convert(Message message)
        {
            return ConvertToMessage<ModifyAdminRequest>(message);
        }
    }
}
