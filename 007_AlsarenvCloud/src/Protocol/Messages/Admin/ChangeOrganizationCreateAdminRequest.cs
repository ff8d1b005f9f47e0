/*
 * Request naming an organization by Id and the admin to record as its creator, rebuilt from a
 * Message by Convert.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ChangeOrganizationCreateAdmin)]
    class ChangeOrganizationCreateAdminRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// NewAdmin is carried under the AccountName tag.
        /// </summary>
        [MessageMember(AdminTagId.AccountName)]
        public string NewAdmin { get; set; }

        public static new ChangeOrganizationCreateAdminRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ChangeOrganizationCreateAdminRequest>(message);
        }
    }
}
