/*
 * One video category in list replies, given by Id, Name and CreateTime;
 * AdminFindVideoCategoriesSuccess carries a list of these under the AdminVideoCategoryMessage tag.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminVideoCategoryMessage)]
    class AdminVideoCategoryMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }
        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }
        public static AdminVideoCategoryMessage Convert(Message message)
        {
            return ConvertToMessage<AdminVideoCategoryMessage>(message);
        }
    }
}
