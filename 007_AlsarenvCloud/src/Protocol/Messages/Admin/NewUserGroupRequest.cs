/*
 * Request to create a user group with a name, a description and the id of the creating admin;
 * Convert gets it from a received Message through ConvertToMessage.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.NewUserGroupRequest)]
    class NewUserGroupRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// Uses the ApplyDescription tag, which the organization, province and user group messages
        /// also use.
        /// </summary>
        [MessageMember(AdminTagId.ApplyDescription)]
        public string Description { get; set; }

        [MessageMember(AdminTagId.AdminId)]
        public string CreateAdminId { get; set; }

        public static NewUserGroupRequest Convert(Message message)
        {
            return ConvertToMessage<NewUserGroupRequest>(message);
        }
    }
}
