/*
 * Request carrying only the Name for a new video category; Convert rebuilds it from a received
 * Message through the inherited ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminCreateVideoCategoryRequest)]
    class AdminCreateVideoCategoryRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }
        public static AdminCreateVideoCategoryRequest Convert(Message message)
        {
            return ConvertToMessage<AdminCreateVideoCategoryRequest>(message);
        }
    }
}
