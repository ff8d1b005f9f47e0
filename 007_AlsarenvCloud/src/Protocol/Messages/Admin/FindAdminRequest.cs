/*
 * Request for one admin, sent under the FindAdmin class tag, with the admin id carried under the
 * Id tag rather than AdminId.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindAdmin)]
    class FindAdminRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string AdminId { get; set; }

        public static new FindAdminRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAdminRequest>(message);
        }
    }
}
