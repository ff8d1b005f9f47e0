/*
 * Request pairing a single user id with a list of application ids. The user id is a plain tagged
 * member, while the application ids sit under ApplicationIds with one ApplicationId entry each,
 * and Convert decodes both.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.AssignUserApplicationsRequest)]
    class AssignUserApplicationRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.UserId)]
        public string UserId { get; set; }

        [MessageListMember(AdminTagId.ApplicationIds, AdminTagId.ApplicationId)]
        public IReadOnlyList<string> ApplicationIds { get; set; }

        public static new AssignUserApplicationRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AssignUserApplicationRequest>(message);
        }
    }
}
