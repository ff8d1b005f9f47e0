/*
 * Request carrying a list of video category Ids under the Ids and Id tags; Convert rebuilds it
 * from a received Message through the inherited ConvertToMessage.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminDeleteVideoCategoryRequest)]
    class AdminDeleteVideoCategoryRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.Ids, AdminTagId.Id)]
        public IReadOnlyList<string> Ids { get; set; }
        public static AdminDeleteVideoCategoryRequest Convert(Message message)
        {
            return ConvertToMessage<AdminDeleteVideoCategoryRequest>(message);
        }
    }
}
