/*
 * Defines the admin-side messages of a tagged dictionary protocol: resend requests, storage server
 * and patient data, admin and user login and logoff, user record searches, and course training
 * requests and replies. Each class declares its own tag through MessageClass. Each property is
 * bound to a field tag through MessageMember, or through MessageListMember, which takes one tag
 * for the whole list and one tag for each item. Every Convert hides the base method with new and
 * passes the generic Message to DictionaryMessage.ConvertToMessage for its own type. Static
 * methods are not virtual, so the class named at the call site decides which Convert runs.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    /// <summary>
    /// Request that lists entries to be pushed again, by id; apart from what ClientRequestMessage
    /// adds, the id list is its only field.
    /// </summary>
    [MessageClass(AdminTagId.ResendDataRequest)]
    class ResendDataRequest : ClientRequestMessage
    {
        /// <summary>
        /// The list is written as one DataPushHistoyIds container with one DataPushHistoyId entry
        /// per string, so two ids give one container holding two items.
        /// </summary>
        [MessageListMember(AdminTagId.DataPushHistoyIds, AdminTagId.DataPushHistoyId)]
        public IReadOnlyList<string> Ids { get; set; }

        /// <summary>
        /// Because of new, callers must name ResendDataRequest for this typed result; naming the
        /// base class reaches the base Convert instead.
        /// </summary>
        public static new ResendDataRequest Convert(Message message)
        {
            // The type argument must match this class so that the returned object carries the
            // members declared here.
            return DictionaryMessage.ConvertToMessage<ResendDataRequest>(message);
        }
    }

    /// <summary>
    /// Same shape as ResendDataRequest but under the ResendReports tag, with the ids taken from
    /// PosterHistoyIds entries.
    /// </summary>
    [MessageClass(AdminTagId.ResendReports)]
    class ResendReportsRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.PosterHistoyIds, AdminTagId.PosterHistoyId)]
        public IReadOnlyList<string> Ids { get; set; }

        public static new ResendReportsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ResendReportsRequest>(message);
        }
    }

    /// <summary>
    /// Plain data message, not a request, that describes one storage server and where it is
    /// located.
    /// </summary>
    [MessageClass(AdminTagId.StorageServer)]
    class StorageServerInfoMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.StorageServerAddress)]
        public string Address { get; set; }

        /// <summary>
        /// Port is a plain int, so unlike the string members here it has no null state; 0 is an
        /// ordinary value.
        /// </summary>
        [MessageMember(AdminTagId.StorageServerPort)]
        public int Port { get; set; }

        /// <summary>
        /// Description travels under the ApplyDescription tag, not a tag of its own name;
        /// UserRecordMessage uses the same tag for its Description.
        /// </summary>
        [MessageMember(AdminTagId.ApplyDescription)]
        public string Description { get; set; }

        /// <summary>
        /// Province and City are message objects themselves, each nested under a single member tag
        /// rather than flattened into separate fields.
        /// </summary>
        [MessageMember(AdminTagId.ProvinceMessage)]
        public ProvinceMessage Province { get; set; }

        [MessageMember(AdminTagId.CityMessage)]
        public CityMessage City { get; set; }

        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        //
        // 摘要:
        //     主键
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }
        public static new StorageServerInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<StorageServerInfoMessage>(message);
        }
    }

    /// <summary>
    /// The class tag is PatientInfo, though the class name speaks of a terminal record; any lookup
    /// by tag must use PatientInfo.
    /// </summary>
    [MessageClass(AdminTagId.PatientInfo)]
    class TerminalRecordPatientMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.IdentityCardId)]
        public string IdentityCardId { get; set; }

        /// <summary>
        /// The name is split into FirstName and LastName under separate tags, and nothing here
        /// joins them.
        /// </summary>
        [MessageMember(AdminTagId.FirstName)]
        public string FirstName { get; set; }

        [MessageMember(AdminTagId.LastName)]
        public string LastName { get; set; }

        public static new TerminalRecordPatientMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TerminalRecordPatientMessage>(message);
        }
    }
}

namespace Alsaren.vCloud.Protocol.Messages.Admin.Login
{
    /// <summary>
    /// Uses the same LoginTagId.Login class tag as UserLoginRequest further down; only the Type set
    /// in the constructor tells the two apart.
    /// </summary>
    [MessageClass(LoginTagId.Login)]
    class AdminLoginRequest : Messages.Login.LoginRequest
    {
        public AdminLoginRequest()
        {
            // Set in the constructor, so every new instance starts as an admin login; assigning
            // Type later still overrides it.
            Type = LoginType.Admin;
        }
    }

    /// <summary>
    /// Unlike the login request, the reply has its own AdminLoginResult tag and a typed Convert.
    /// </summary>
    [MessageClass(LoginTagId.AdminLoginResult)]
    class AdminLoginResult : Messages.Login.LoginResult
    {
        public static new AdminLoginResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AdminLoginResult>(message);
        }
    }

    /// <summary>
    /// Logoff mirrors login: it shares the LoginTagId.Logoff tag with UserLogoffRequest, and Type
    /// fixes the admin role.
    /// </summary>
    [MessageClass(LoginTagId.Logoff)]
    class AdminLogoffRequest : Messages.Login.LogoffRequest
    {
        public AdminLogoffRequest()
        {
            Type = LoginType.Admin;
        }
    }

    [MessageClass(LoginTagId.AdminLogoffResult)]
    class AdminLogoffResult : Messages.Login.LogoffResult
    {
        public static new AdminLogoffResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AdminLogoffResult>(message);
        }
    }
}

namespace Alsaren.vCloud.Protocol.Messages.Admin.ClientUser
{
    /// <summary>
    /// Paged search over user records; paging, user, patient, organization, terminal and date range
    /// all travel in one request.
    /// </summary>
    [MessageClass(AdminTagId.FindUserRecords)]
    class FindUserRecordsRequest : ClientRequestMessage
    {
        /// <summary>
        /// Paging is an index plus a size, both plain ints; together with TotalCount in the reply
        /// they give the page count, for example 45 records at size 20 make 3 pages.
        /// </summary>
        [MessageMember(AdminTagId.PageIndex)]
        public int PageIndex { get; set; }

        [MessageMember(AdminTagId.PageSize)]
        public int PageSize { get; set; }

        /// <summary>
        /// 有可能为空
        /// </summary>
        [MessageMember(AdminTagId.PatientId)]
        public string PatientId { get; set; }

        /// <summary>
        /// Unlike the members around it, UserId has no note saying it may be empty.
        /// </summary>
        [MessageMember(AdminTagId.UserId)]
        public string UserId { get; set; }

        /// <summary>
        /// 有可能为空
        /// </summary>
        [MessageListMember(AdminTagId.OrganizationIds, AdminTagId.OrganizationId)]
        public IReadOnlyList<string> OrganizationIds { get; set; }

        /// <summary>
        /// 有可能为空
        /// </summary>
        [MessageListMember(AdminTagId.TerminalIds, AdminTagId.TerminalId)]
        public IReadOnlyList<string> TerminalIds { get; set; }

        /// <summary>
        /// StartTime and EndTime travel under the StartDate and EndDate tags, so the property names
        /// and tag names differ.
        /// </summary>
        [MessageMember(AdminTagId.StartDate)]
        public DateTime StartTime { get; set; }

        [MessageMember(AdminTagId.EndDate)]
        public DateTime EndTime { get; set; }

        public static new FindUserRecordsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindUserRecordsRequest>(message);
        }
    }

    /// <summary>
    /// Pairs a TotalCount with a list of UserRecordMessage items, which fits the paged form of
    /// FindUserRecordsRequest.
    /// </summary>
    [MessageClass(AdminTagId.FindUserRecordsResult)]
    class FindUserRecordsResult : DictionaryMessage
    {
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// Each list item is tagged UserRecord, the same tag that UserRecordMessage declares for
        /// its own class.
        /// </summary>
        [MessageListMember(AdminTagId.UserRecords, AdminTagId.UserRecord)]
        public IReadOnlyList<UserRecordMessage> UserRecordMessages { get; set; }

        public static new FindUserRecordsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindUserRecordsResult>(message);
        }
    }

    /// <summary>
    /// One search hit: record id, patient id and name, description and creation time.
    /// </summary>
    [MessageClass(AdminTagId.UserRecord)]
    class UserRecordMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }

        [MessageMember(AdminTagId.PatientId)]
        public string PatientId { get; set; }

        /// <summary>
        /// PatientName is mapped to the PatientLastName tag, so only that tag's value is stored
        /// here.
        /// </summary>
        [MessageMember(AdminTagId.PatientLastName)]
        public string PatientName { get; set; }

        [MessageMember(AdminTagId.ApplyDescription)]
        public string Description { get; set; }

        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        public static new UserRecordMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UserRecordMessage>(message);
        }
    }

    /// <summary>
    /// Same class tag as AdminLoginRequest; the constructor sets Type to User instead of Admin.
    /// </summary>
    [MessageClass(LoginTagId.Login)]
    class UserLoginRequest : Messages.Login.LoginRequest
    {
        public UserLoginRequest()
        {
            Type = LoginType.User;
        }
    }

    /// <summary>
    /// Counterpart of AdminLogoffRequest under the same Logoff tag, with Type set to User.
    /// </summary>
    [MessageClass(LoginTagId.Logoff)]
    class UserLogoffRequest : Messages.Login.LogoffRequest
    {
        public UserLogoffRequest()
        {
            Type = LoginType.User;
        }
    }
}

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    /// <summary>
    /// One point of the area chart in the course statistics: a date and the count that belongs to
    /// it.
    /// </summary>
    [MessageClass(AdminTagId.AdminCourseChartItemMessage)]
    class AdminCourseChartItemMessage : DictionaryMessage
    {
        //面积图的横坐标，日期
        [MessageMember(AdminTagId.DateTime)]
        public DateTime DateTime { get; set; }

        /// <summary>
        /// The same TotalCount tag appears in the record and student replies; here it belongs to a
        /// single chart point.
        /// </summary>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        public static new AdminCourseChartItemMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AdminCourseChartItemMessage>(message);
        }
    }

    /// <summary>
    /// 课程统计信息中学生信息
    /// </summary>
    [MessageClass(AdminTagId.AdminCourseStudentMessage)]
    class AdminCourseStudentMessage : UserInfoMessage
    {
        /// <summary>
        /// Adds online minutes to the user fields inherited from UserInfoMessage; as an int it has
        /// no null state.
        /// </summary>
        [MessageMember(AdminTagId.OnlineMinutes)]
        public int OnlineMinutes { get; set; }

        public static new AdminCourseStudentMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AdminCourseStudentMessage>(message);
        }
    }

    /// <summary>
    /// Asks for all students of a course and declares no paging fields, unlike
    /// AdminFindCourseStudentsRequest below.
    /// </summary>
    [MessageClass(AdminTagId.AdminFindCourseAllStudentsRequest)]
    class AdminFindCourseAllStudentsRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.CourseId)]
        public string CourseId { get; set; }

        public static new AdminFindCourseAllStudentsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AdminFindCourseAllStudentsRequest>(message);
        }
    }

    /// <summary>
    /// Paged variant: the paging fields come from FindPagedCollectionRequest, and only the course
    /// id is added here.
    /// </summary>
    [MessageClass(AdminTagId.AdminFindCourseStudentsRequest)]
    class AdminFindCourseStudentsRequest : FindPagedCollectionRequest
    {
        [MessageMember(AdminTagId.CourseId)]
        public string CourseId { get; set; }

        public static new AdminFindCourseStudentsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AdminFindCourseStudentsRequest>(message);
        }
    }

    /// <summary>
    /// Carries only the id of the course whose statistics are wanted.
    /// </summary>
    [MessageClass(AdminTagId.AdminFindCourseStatisticsRequest)]
    class AdminFindCourseStatisticsRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.CourseId)]
        public string CourseId { get; set; }

        public static new AdminFindCourseStatisticsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AdminFindCourseStatisticsRequest>(message);
        }
    }


    /// <summary>
    /// Course summary with three int counts (sign-ups, real, peak online) and a series of chart
    /// points.
    /// </summary>
    [MessageClass(AdminTagId.AdminFindCourseStatisticsSuccess)]
    class AdminFindCourseStatisticsSuccess : DictionaryMessage
    {
        [MessageMember(AdminTagId.SignUpCount)]
        public int SignUpCount { get; set; }

        [MessageMember(AdminTagId.RealCount)]
        public int RealCount { get; set; }

        [MessageMember(AdminTagId.MaxOnlineCount)]
        public int MaxOnlineCount { get; set; }

        /// <summary>
        /// Each point is tagged AdminCourseChartItemMessage inside the AdminCourseChartItemMessages
        /// container, which matches that class's own tag.
        /// </summary>
        [MessageListMember(AdminTagId.AdminCourseChartItemMessages, AdminTagId.AdminCourseChartItemMessage)]
        public IReadOnlyList<AdminCourseChartItemMessage> ChartItems { get; set; }

        public static new AdminFindCourseStatisticsSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AdminFindCourseStatisticsSuccess>(message);
        }
    }

    /// <summary>
    /// A list of students with a TotalCount, in the same list-plus-count shape as
    /// FindUserRecordsResult.
    /// </summary>
    [MessageClass(AdminTagId.AdminFindCourseStudentsSuccess)]
    class AdminFindCourseStudentsSuccess : DictionaryMessage
    {
        [MessageListMember(AdminTagId.Students, AdminTagId.AdminCourseStudentMessage)]
        public IReadOnlyList<AdminCourseStudentMessage> Students { get; set; }

        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        public static new AdminFindCourseStudentsSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AdminFindCourseStudentsSuccess>(message);
        }
    }

    /// <summary>
    /// 管理员申请新的课程
    /// </summary>
    [MessageClass(AdminTagId.AdminApplyCourseRequest3)]
    class AdminApplyCourseRequest3 : ClientRequestMessage
    {
        //申请课程的管理员
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        /// <summary>
        /// Third form of the course application: it carries every field of AdminApplyCourseRequest2
        /// plus CurrencyType.
        /// </summary>
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        [MessageMember(AdminTagId.Information)]
        public string Information { get; set; }

        /// <summary>
        /// Price is a float, so a value such as 19.99 is stored as the nearest binary fraction and
        /// may not come back as an exact decimal.
        /// </summary>
        [MessageMember(AdminTagId.Price)]
        public float Price { get; set; }

        [MessageMember(AdminTagId.StarTime)]
        public DateTime StarTime { get; set; }

        [MessageMember(AdminTagId.Duration)]
        public int Duration { get; set; }

        [MessageMember(AdminTagId.Deadline)]
        public DateTime Deadline { get; set; }

        /// <summary>
        /// In this form TeacherId travels under the UserId tag, which is also the item tag of the
        /// AuthorizedUserIds list; the first form, AdminApplyCourseRequest, uses the TeacherId tag
        /// instead.
        /// </summary>
        [MessageMember(AdminTagId.UserId)]
        public string TeacherId { get; set; }

        [MessageMember(AdminTagId.Poster)]
        public string CoverToken { get; set; }

        [MessageMember(AdminTagId.TeacherName)]
        public string TeacherName { get; set; }

        /// <summary>
        /// Availability comes with two lists of authorized ids, one for users and one for groups,
        /// each written as a container tag with one item tag per id.
        /// </summary>
        [MessageMember(AdminTagId.Availability)]
        public CourseAvailability Availability { get; set; }

        [MessageListMember(AdminTagId.UserIds, AdminTagId.UserId)]
        public IReadOnlyList<string> AuthorizedUserIds { get; set; }

        [MessageListMember(AdminTagId.UserGroupIds, AdminTagId.UserGroupId)]
        public IReadOnlyList<string> AuthorizedGroupIds { get; set; }

        /// <summary>
        /// CurrencyType comes from the OrderForms namespace and goes with Price; the second form
        /// has no such field.
        /// </summary>
        [MessageMember(AdminTagId.CurrencyType)]
        public Infrastructures.OrderForms.CurrencyType CurrencyType { get; set; }

        public static new AdminApplyCourseRequest3 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AdminApplyCourseRequest3>(message);
        }
    }

    /// <summary>
    /// 管理员申请新的课程
    /// </summary>
    [MessageClass(AdminTagId.AdminApplyCourseRequest2)]
    class AdminApplyCourseRequest2 : ClientRequestMessage
    {
        //申请课程的管理员
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        /// <summary>
        /// Second form of the application: the fields of the third form minus CurrencyType.
        /// </summary>
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        [MessageMember(AdminTagId.Information)]
        public string Information { get; set; }

        [MessageMember(AdminTagId.Price)]
        public float Price { get; set; }

        [MessageMember(AdminTagId.StarTime)]
        public DateTime StarTime { get; set; }

        [MessageMember(AdminTagId.Duration)]
        public int Duration { get; set; }

        [MessageMember(AdminTagId.Deadline)]
        public DateTime Deadline { get; set; }

        /// <summary>
        /// As in the third form, the teacher id goes under UserId rather than TeacherId.
        /// </summary>
        [MessageMember(AdminTagId.UserId)]
        public string TeacherId { get; set; }

        [MessageMember(AdminTagId.Poster)]
        public string CoverToken { get; set; }

        [MessageMember(AdminTagId.TeacherName)]
        public string TeacherName { get; set; }

        [MessageMember(AdminTagId.Availability)]
        public CourseAvailability Availability { get; set; }

        [MessageListMember(AdminTagId.UserIds, AdminTagId.UserId)]
        public IReadOnlyList<string> AuthorizedUserIds { get; set; }

        [MessageListMember(AdminTagId.UserGroupIds, AdminTagId.UserGroupId)]
        public IReadOnlyList<string> AuthorizedGroupIds { get; set; }

        /// <summary>
        /// Each of the three forms has its own class tag and Convert, so a message is converted
        /// only by the class whose tag it carries.
        /// </summary>
        public static new AdminApplyCourseRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AdminApplyCourseRequest2>(message);
        }
	}

    /// <summary>
    /// First form: no Availability, no authorized lists and no CurrencyType, and the teacher id has
    /// a tag of its own.
    /// </summary>
    [MessageClass(AdminTagId.AdminApplyCourseRequest)]
    class AdminApplyCourseRequest : ClientRequestMessage
    {
        //申请课程的管理员
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        [MessageMember(AdminTagId.Information)]
        public string Information { get; set; }

        [MessageMember(AdminTagId.Price)]
        public float Price { get; set; }

        [MessageMember(AdminTagId.StarTime)]
        public DateTime StarTime { get; set; }

        [MessageMember(AdminTagId.Duration)]
        public int Duration { get; set; }

        [MessageMember(AdminTagId.Deadline)]
        public DateTime Deadline { get; set; }

        /// <summary>
        /// Here the teacher id is under the TeacherId tag, while in the other two forms it sits
        /// under UserId, so both sides must use the same form.
        /// </summary>
        [MessageMember(AdminTagId.TeacherId)]
        public string TeacherId { get; set; }

        [MessageMember(AdminTagId.Poster)]
        public string CoverToken { get; set; }

        [MessageMember(AdminTagId.TeacherName)]
        public string TeacherName { get; set; }

        public static new AdminApplyCourseRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AdminApplyCourseRequest>(message);
        }
    }

    /// <summary>
    /// Reply that carries only the id of the newly created course.
    /// </summary>
    [MessageClass(AdminTagId.AdminApplyCourseSuccess)]
    class AdminApplyCourseSuccess : DictionaryMessage
    {
        [MessageMember(AdminTagId.CourseId)]
        public string CourseId { get; set; }

        public static new AdminApplyCourseSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AdminApplyCourseSuccess>(message);
        }
    }
    
    /// <summary>
    /// 管理员 完成课程，取消课程
    /// </summary>
    [MessageClass(AdminTagId.AdminChangeApplyStateRequest)]
    class AdminChangeApplyStateRequest:ClientRequestMessage
    {
        /// <summary>
        /// CourseId selects the course whose state ApplyState sets.
        /// </summary>
        [MessageMember(AdminTagId.CourseId)]
        public string CourseId { get; set; }
        /// <summary>
        /// 改变后的状态
        /// </summary>
        [MessageMember(AdminTagId.ApplyState)]
        public ApplyState ApplyState { get; set; }

        public static new AdminChangeApplyStateRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AdminChangeApplyStateRequest>(message);
        }
    }

    /// <summary>
    /// 修改课程信息
    /// </summary>
    [MessageClass(AdminTagId.AdminChangeCourseInfoRequest3)]
    class AdminChangeCourseInfoRequest3:ClientRequestMessage
    {
        /// <summary>
        /// Unlike the apply requests, the change requests begin with an Id that names the course
        /// being edited.
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        [MessageMember(AdminTagId.Information)]
        public string Information { get; set; }

        [MessageMember(AdminTagId.Price)]
        public float Price { get; set; }

        [MessageMember(AdminTagId.StarTime)]
        public DateTime StarTime { get; set; }

        [MessageMember(AdminTagId.Duration)]
        public int Duration { get; set; }

        [MessageMember(AdminTagId.Deadline)]
        public DateTime Deadline { get; set; }

        [MessageMember(AdminTagId.UserId)]
        public string TeacherId { get; set; }

        [MessageMember(AdminTagId.Poster)]
        public string CoverToken { get; set; }

        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        [MessageMember(AdminTagId.TeacherName)]
        public string TeacherName { get; set; }

        [MessageMember(AdminTagId.Availability)]
        public CourseAvailability Availability { get; set; }

        [MessageListMember(AdminTagId.UserIds, AdminTagId.UserId)]
        public IReadOnlyList<string> AuthorizedUserIds { get; set; }

        [MessageListMember(AdminTagId.UserGroupIds, AdminTagId.UserGroupId)]
        public IReadOnlyList<string> AuthorizedGroupIds { get; set; }

        /// <summary>
        /// As in AdminApplyCourseRequest3, CurrencyType is sent along with Price.
        /// </summary>
        [MessageMember(AdminTagId.CurrencyType)]
        public Infrastructures.OrderForms.CurrencyType CurrencyType { get; set; }

        public static new AdminChangeCourseInfoRequest3 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AdminChangeCourseInfoRequest3>(message);
        }
    }

    /// <summary>
    /// Second change form: it keeps AuthorizedUserIds but has no AuthorizedGroupIds and no
    /// CurrencyType.
    /// </summary>
    [MessageClass(AdminTagId.AdminChangeCourseInfoRequest2)]
    class AdminChangeCourseInfoRequest2 : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        [MessageMember(AdminTagId.Information)]
        public string Information { get; set; }

        [MessageMember(AdminTagId.Price)]
        public float Price { get; set; }

        [MessageMember(AdminTagId.StarTime)]
        public DateTime StarTime { get; set; }

        [MessageMember(AdminTagId.Duration)]
        public int Duration { get; set; }

        [MessageMember(AdminTagId.Deadline)]
        public DateTime Deadline { get; set; }

        [MessageMember(AdminTagId.UserId)]
        public string TeacherId { get; set; }

        [MessageMember(AdminTagId.Poster)]
        public string CoverToken { get; set; }

        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        [MessageMember(AdminTagId.TeacherName)]
        public string TeacherName { get; set; }

        [MessageMember(AdminTagId.Availability)]
        public CourseAvailability Availability { get; set; }

        /// <summary>
        /// Through this form only user ids can be authorized; group ids need
        /// AdminChangeCourseInfoRequest3.
        /// </summary>
        [MessageListMember(AdminTagId.UserIds, AdminTagId.UserId)]
        public IReadOnlyList<string> AuthorizedUserIds { get; set; }

        public static new AdminChangeCourseInfoRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AdminChangeCourseInfoRequest2>(message);
        }
    }
}
