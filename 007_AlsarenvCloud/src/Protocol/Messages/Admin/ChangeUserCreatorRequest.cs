/*
 * Request naming a user by Id and the admin to record as its creator, sent with the
 * ChangeUserCreateAdmin class tag. NewAdmin travels under the AccountName tag.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ChangeUserCreateAdmin)]
    class ChangeUserCreatorRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageMember(AdminTagId.AccountName)]
        public string NewAdmin { get; set; }

        public static new ChangeUserCreatorRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ChangeUserCreatorRequest>(message);
        }
    }
}
