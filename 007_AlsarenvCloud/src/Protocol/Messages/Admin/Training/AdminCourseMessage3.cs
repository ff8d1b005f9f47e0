/*
 * Third course view, with the fields of AdminCourseMessage2 plus a list of authorized groups and a
 * currency type. It is nested in AdminFindCourseSuccess3 and listed in AdminGetCoursesSuccess3,
 * and Convert rebuilds it from a Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminCourseMessage3)]
    class AdminCourseMessage3 : DictionaryMessage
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
        /// Unlike the first two versions, TeacherName here uses the TeacherName tag instead of
        /// AccountName, so the versions read the teacher name from different tags.
        /// </summary>
        [MessageMember(AdminTagId.TeacherName)]
        public string TeacherName { get; set; }
        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }
        [MessageMember(AdminTagId.Poster)]
        public string Poster { get; set; }
        [MessageMember(AdminTagId.StudentsCount)]
        public int StudentsCount { get; set; }
        [MessageMember(AdminTagId.Availability)]
        public CourseAvailability Availability { get; set; }
        [MessageListMember(AdminTagId.UserInfoes, AdminTagId.UserInfo)]
        public IReadOnlyList<UserInfoMessage> AuthorizedUsers { get; set; }
        /// <summary>
        /// Authorized groups have their own tag pair, UserGroupInfoes and UserGroupInfo, with
        /// UserGroupInfoMessage elements, alongside the per-user list above.
        /// </summary>
        [MessageListMember(AdminTagId.UserGroupInfoes, AdminTagId.UserGroupInfo)]
        public IReadOnlyList<UserGroupInfoMessage> AuthorizedGroups { get; set; }
        /// <summary>
        /// CurrencyType sits beside Price, while the first two versions send Price with no currency
        /// field.
        /// </summary>
        [MessageMember(AdminTagId.CurrencyType)]
        public CurrencyType CurrencyType { get; set; }
        /// <summary>
        /// Only conversion through this type yields the group list and currency fields.
        /// </summary>
        public static AdminCourseMessage3 Convert(Message message)
        {
            return ConvertToMessage<AdminCourseMessage3>(message);
        }
    }
}
