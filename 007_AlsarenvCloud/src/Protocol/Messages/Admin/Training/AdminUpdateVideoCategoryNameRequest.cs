/*
 * Request pairing a video category Id with a new Name; Convert rebuilds it from a received Message
 * through the inherited ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminUpdateVideoCategoryNameRequest)]
    class AdminUpdateVideoCategoryNameRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }
        public static AdminUpdateVideoCategoryNameRequest Convert(Message message)
        {
            return ConvertToMessage<AdminUpdateVideoCategoryNameRequest>(message);
        }
    }
}
