/*
 * Request naming an admin and one feature to grant to all users, rebuilt from a Message by
 * Convert.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.AssignFeatureToAllUsersRequest)]
    class AssignFeatureToAllUsersRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        /// <summary>
        /// FeatureId travels under the ApplicationId tag.
        /// </summary>
        [MessageMember(AdminTagId.ApplicationId)]
        public string FeatureId { get; set; }

        public static new AssignFeatureToAllUsersRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AssignFeatureToAllUsersRequest>(message);
        }
    }
}
