/*
 * Result wrapping one nested AdminInfoMessage under the AdminInfo tag. Its class tag FindAdmin is
 * the same one FindAdminRequest uses, so the tag alone does not tell request from result.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindAdmin)]
    class FindAdminResult : DictionaryMessage
    {
        [MessageMember(AdminTagId.AdminInfo)]
        public AdminInfoMessage AdminInfoMessage { get; set; }

        public static new FindAdminResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAdminResult>(message);
        }
    }
}
