/*
 * Reply holding one AdminCourseMessage as Course plus a separate TercherId under the TeacherId
 * tag; its class tag is AdminFindCourseResult rather than a Success name.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminFindCourseResult)]
    class AdminFindCourseSuccess : DictionaryMessage
    {
        [MessageMember(AdminTagId.AdminCourseMessage)]
        public AdminCourseMessage Course { get; set; }
        [MessageMember(AdminTagId.TeacherId)]
        public string TercherId { get; set; }
        public static AdminFindCourseSuccess Convert(Message message)
        {
            return ConvertToMessage<AdminFindCourseSuccess>(message);
        }
    }
}
