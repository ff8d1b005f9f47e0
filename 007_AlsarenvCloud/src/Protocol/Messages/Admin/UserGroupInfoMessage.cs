/*
 * User group record with id, name, description and creation time; Convert gets it from a received
 * Message through the inherited ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.UserGroupInfo)]
    class UserGroupInfoMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.Id)]
        public String Id { get; set; }

        [MessageMember(AdminTagId.Name)]
        public String Name { get; set; }

        /// <summary>
        /// Description uses the ApplyDescription tag, as NewUserGroupRequest does when it creates a
        /// group.
        /// </summary>
        [MessageMember(AdminTagId.ApplyDescription)]
        public String Description { get; set; }

        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        public static UserGroupInfoMessage Convert(Message message)
        {
            return ConvertToMessage<UserGroupInfoMessage>(message);
        }
    }
}
