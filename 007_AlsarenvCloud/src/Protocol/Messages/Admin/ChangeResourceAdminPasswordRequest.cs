/*
 * Request carrying a resource admin's Id and new Password under the ChangeAdminPassword class tag,
 * rebuilt from a Message by Convert through DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ChangeAdminPassword)]
    class ChangeResourceAdminPasswordRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageMember(AdminTagId.Password)]
        public string Password { get; set; }

        public static new ChangeResourceAdminPasswordRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ChangeResourceAdminPasswordRequest>(message);
        }
    }
}
