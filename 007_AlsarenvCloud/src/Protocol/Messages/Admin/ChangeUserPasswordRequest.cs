/*
 * Request carrying a user's Id and new Password under the ChangeUserPassword class tag. Convert
 * rebuilds it from a Message through DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ChangeUserPassword)]
    class ChangeUserPasswordRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageMember(AdminTagId.Password)]
        public string Password { get; set; }

        public static new ChangeUserPasswordRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ChangeUserPasswordRequest>(message);
        }
    }
}
