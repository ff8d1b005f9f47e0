/*
 * Admin-side view of one course, holding its identity, text, price, state, schedule, apply state,
 * teacher name, creation time, poster and student count. AdminFindCourseSuccess embeds one as
 * Course, AdminGetCoursesSuccess carries a list of them, and Convert rebuilds one from a Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminCourseMessage)]
    class AdminCourseMessage:DictionaryMessage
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
        /// TeacherName is bound to the AccountName tag here, while AdminCourseMessage3 binds it to
        /// the TeacherName tag.
        /// </summary>
        [MessageMember(AdminTagId.AccountName)]
        public string TeacherName { get; set; }
        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// Poster is a string here, and the change request sends the same tag as CoverToken.
        /// </summary>
        [MessageMember(AdminTagId.Poster)]
        public string Poster { get; set; }
        [MessageMember(AdminTagId.StudentsCount)]
        public int StudentsCount { get; set; }
        public static AdminCourseMessage Convert(Message message)
        {
            return ConvertToMessage<AdminCourseMessage>(message);
        }
    }
}
