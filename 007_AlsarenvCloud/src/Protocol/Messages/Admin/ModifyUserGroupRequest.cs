/*
 * Declares a request that renames or re-describes a user group identified by Id. Convert builds
 * the typed request from a generic Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ModifyUserGroupRequest)]
    internal class ModifyUserGroupRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// The description uses the shared ApplyDescription tag.
        /// </summary>
        [MessageMember(AdminTagId.ApplyDescription)]
        public string Description { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static ModifyUserGroupRequest Convert(Message message)
        {
            return ConvertToMessage<ModifyUserGroupRequest>(message);
        }
    }
}
