/*
 * Reply with an AdminCourseMessage2 as Course under the AdminCourseMessage2 tag and TercherId
 * under TeacherId; it has the same shape as AdminFindCourseSuccess but uses the extended course
 * view.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminFindCourseSuccess2)]
    class AdminFindCourseSuccess2 : DictionaryMessage
    {
        [MessageMember(AdminTagId.AdminCourseMessage2)]
        public AdminCourseMessage2 Course { get; set; }
        [MessageMember(AdminTagId.TeacherId)]
        public string TercherId { get; set; }
        public static AdminFindCourseSuccess2 Convert(Message message)
        {
            return ConvertToMessage<AdminFindCourseSuccess2>(message);
        }
    }
}
