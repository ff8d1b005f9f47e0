/*
 * Extended course view that keeps every field of AdminCourseMessage under the same tags and adds
 * Availability and a list of authorized users. It has its own class tag, AdminCourseMessage2, is
 * nested in AdminFindCourseSuccess2 and is listed in AdminGetCoursesSuccess2.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminCourseMessage2)]
    class AdminCourseMessage2 : DictionaryMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }
        [MessageMember(AdminTagId.Information)]
        public string Information { get; set; }
        [MessageMember(AdminTagId.Price)]
        public float Price { get; set; }
        [MessageMember(AdminTagId.State)]
        public CourseState State { get; set; }
        [MessageMember(AdminTagId.StarTime)]
        public DateTime StarTime { get; set; }
        [MessageMember(AdminTagId.Duration)]
        public int Duration { get; set; }
        [MessageMember(AdminTagId.Deadline)]
        public DateTime Deadline { get; set; }
        [MessageMember(AdminTagId.ApplyState)]
        public ApplyState ApplyState { get; set; }
        /// <summary>
        /// This version still reads the name from the AccountName tag, as AdminCourseMessage does
        /// and AdminCourseMessage3 does not.
        /// </summary>
        [MessageMember(AdminTagId.AccountName)]
        public string TeacherName { get; set; }
        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }
        [MessageMember(AdminTagId.Poster)]
        public string Poster { get; set; }
        [MessageMember(AdminTagId.StudentsCount)]
        public int StudentsCount { get; set; }
        [MessageMember(AdminTagId.Availability)]
        public CourseAvailability Availability { get; set; }
        /// <summary>
        /// Each authorized user is a UserInfoMessage element, declared with the UserInfoes and
        /// UserInfo tags; AdminCourseMessage3 reuses the same pair.
        /// </summary>
        [MessageListMember(AdminTagId.UserInfoes, AdminTagId.UserInfo)]
        public IReadOnlyList<UserInfoMessage> AuthorizedUsers { get; set; }
        /// <summary>
        /// Convert targets this type, so a Message has to go through AdminCourseMessage2.Convert
        /// for Availability and AuthorizedUsers to be read.
        /// </summary>
        public static AdminCourseMessage2 Convert(Message message)
        {
            return ConvertToMessage<AdminCourseMessage2>(message);
        }
    }
}
