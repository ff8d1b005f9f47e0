/*
 * Reply with an AdminCourseMessage3 as Course under the AdminCourseMessage3 tag and TercherId
 * under TeacherId; it has the same shape as the first two versions but uses the third course view.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminFindCourseSuccess3)]
    class AdminFindCourseSuccess3 : DictionaryMessage
    {
        [MessageMember(AdminTagId.AdminCourseMessage3)]
        public AdminCourseMessage3 Course { get; set; }
        [MessageMember(AdminTagId.TeacherId)]
        public string TercherId { get; set; }
        public static AdminFindCourseSuccess3 Convert(Message message)
        {
            return ConvertToMessage<AdminFindCourseSuccess3>(message);
        }
    }
}
