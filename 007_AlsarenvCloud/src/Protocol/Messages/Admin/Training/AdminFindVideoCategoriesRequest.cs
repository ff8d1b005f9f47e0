/*
 * Extends FindPagedCollectionRequest with an AdminId, for listing video categories; Convert
 * rebuilds it from a received Message through the inherited ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminFindVideoCategoriesRequest)]
    class AdminFindVideoCategoriesRequest : FindPagedCollectionRequest
    {
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }
        public static AdminFindVideoCategoriesRequest Convert(Message message)
        {
            return ConvertToMessage<AdminFindVideoCategoriesRequest>(message);
        }
    }
}
