/*
 * Holds the training protocol's MessageTag set as static properties, each built from the
 * TrainingTagId member of the same name and a TransferType that fixes the kind of value the tag
 * carries. Every property stays null until InitializeTags runs, so code in the assembly must call
 * it before reading any tag. A private flag makes only the first completed call do the work; later
 * calls return without touching the properties. Request, Result and Notification tags, the Success
 * tags, CourseInfo and the Message tags use Dictionary. Plural tags such as Courses, StudentIds
 * and Channels use List. Single fields use String, Integer, Bool, Float, DateTime or Binary.
 */
namespace Alsaren.vCloud.Protocol
{
#pragma warning disable RECS0122
    using System;

    using Alsaren.IUS.Common.Transfer;

    /// <summary>
    /// Every member is static, so the tags form one table shared by all callers in the process. The
    /// class has no access modifier, so it is internal to its assembly.
    /// </summary>
    class TrainingTags
    {
        /// <summary>
        /// Becomes true only after every tag has been assigned, so a call that finds it true can
        /// rely on the full set already existing.
        /// </summary>
        private static bool _initialized = false;

        /// <summary>
        /// Unlike every tag below, Id, CourseId and StudentId have public setters, so other code
        /// may replace them. A replacement made before the first InitializeTags call is overwritten
        /// there. One made afterwards survives, because later calls skip the assignments.
        /// </summary>
        public static MessageTag Id { get; set; }
        public static MessageTag CourseId { get; set; }
        public static MessageTag StudentId { get; set; }

        /// <summary>
        /// These have private setters, and only InitializeTags assigns them, so each keeps the
        /// instance created by the first completed call.
        /// </summary>
        public static MessageTag CourseInfo { get; private set; }
        public static MessageTag Name { get; private set; }
        public static MessageTag Information { get; private set; }
        public static MessageTag Price { get; private set; }
        public static MessageTag State { get; private set; }
        public static MessageTag StarTime { get; private set; }
        public static MessageTag Duration { get; private set; }
        public static MessageTag Deadline { get; private set; }
        public static MessageTag ApplyState { get; private set; }
        public static MessageTag TeacherId { get; private set; }
        public static MessageTag TeacherName { get; private set; }
        public static MessageTag NickName { get; private set; }
        public static MessageTag FirstName { get; private set; }
        public static MessageTag LastName { get; private set; }
        public static MessageTag Introduction { get; private set; }
        public static MessageTag SmallAvatar { get; private set; }
        public static MessageTag StudentName { get; private set; }
        /// <summary>
        /// Courses, CourseIds and StudentIds are created with TransferType.List, so each carries a
        /// list value under a single tag.
        /// </summary>
        public static MessageTag Courses { get; private set; }
        public static MessageTag CourseIds { get; private set; }
        public static MessageTag StudentIds { get; private set; }
        public static MessageTag StudentState { get; private set; }
        public static MessageTag AssistantId { get; private set; }
        public static MessageTag UpLoadUrl { get; private set; }
        public static MessageTag DownLoadUrl { get; private set; }
        public static MessageTag OperatorId { get; private set; }
        public static MessageTag GroupId { get; private set; }
        public static MessageTag ConversationId { get; private set; }
        public static MessageTag ChannelMessage { get; private set; }
        public static MessageTag CourseMessage { get; private set; }
        public static MessageTag TeacherMessage { get; private set; }
        public static MessageTag CourseMessages { get; private set; }
        public static MessageTag ApplyCourseRequest { get; private set; }
        public static MessageTag SignUpCourseRequest { get; private set; }
        public static MessageTag CancelSignedUpCourseRequest { get; private set; }
        public static MessageTag GetCoursesSuccess { get; private set; }
        public static MessageTag ApplyCourseSuccess { get; private set; }

        /// <summary>
        /// Query and command tags. Each is created with TransferType.Dictionary, the same kind as
        /// the other request and notification tags.
        /// </summary>
        public static MessageTag FindSignedUpCoursesRequest { get; private set; }
        public static MessageTag FindAllCoursesRequest { get; private set; }
        public static MessageTag FindAppliedCoursesRequest { get; private set; }
        public static MessageTag FindNotStartedCoursesRequest { get; private set; }
        public static MessageTag ChangeCourseStateRequest { get; private set; }
        public static MessageTag ChangeCourseInfoRequest { get; private set; }
        public static MessageTag DeleteAppliedCoursesRequest { get; private set; }
        public static MessageTag ChangeCourseApplyStateRequest { get; private set; }
        public static MessageTag StartCourseRequest { get; private set; }
        public static MessageTag FinishCourseRequest { get; private set; }
        public static MessageTag SetStudentSpeakingStateRequest { get; private set; }
        public static MessageTag SetAssistantRequest { get; private set; }

        /// <summary>
        /// Class-session tags: the start result, the enter and leave requests, and the enter,
        /// leave, speaking and state notifications.
        /// </summary>
        public static MessageTag StartCourseResult { get; private set; }
        public static MessageTag StudentEnterNotification { get; private set; }
        public static MessageTag StudentLeaveNotification { get; private set; }
        public static MessageTag EnterClassRequest { get; private set; }
        public static MessageTag LeaveClassRequest { get; private set; }
        public static MessageTag SpeakingStateChangeNotification { get; private set; }
        public static MessageTag CourseStateChangedNotification { get; private set; }
        public static MessageTag CourseStartedNotification { get; private set; }

        public static MessageTag Channels { get; private set; }
        public static MessageTag ChannelDescription { get; private set; }
        public static MessageTag Poster { get; private set; }
        public static MessageTag Url { get; private set; }

        #region 2015.8.22 新增
        /// <summary>
        /// The course-start notification has separate push and pull tags. IsAppoint is the Bool
        /// field created alongside AppointOrCancelAssistantRequest.
        /// </summary>
        public static MessageTag CourseStartPushNotification { get; private set; }
        public static MessageTag CourseStartPullNotification { get; private set; }
        public static MessageTag AppointOrCancelAssistantRequest { get; private set; }
        public static MessageTag IsAppoint { get; private set; }
        #endregion

        /// <summary>
        /// Storage-server and channel lookups each come as a Request/Result pair of Dictionary
        /// tags.
        /// </summary>
        public static MessageTag GetCourseStorageServerRequest { get; private set; }
        public static MessageTag GetCourseStorageServerResult { get; private set; }
        public static MessageTag StorageServerUrl { get; private set; }
        public static MessageTag FindCourseChannelsRequest { get; private set; }
        public static MessageTag FindCourseChannelsResult { get; private set; }

        #region 2015.8.23 新增
        /// <summary>
        /// IsTeacher, IsNoSpeaking and IsAssistant are Bool flags, Students is a List and
        /// TerminalId is a String.
        /// </summary>
        public static MessageTag IsTeacher { get; private set; }
        public static MessageTag StudentMessage { get; private set; }
        public static MessageTag IsNoSpeaking { get; private set; }
        public static MessageTag IsAssistant { get; private set; }
        public static MessageTag FindCourseMembersRequest { get; private set; }
        public static MessageTag FindCourseMembersResult { get; private set; }
        public static MessageTag Students { get; private set; }
        public static MessageTag TerminalId { get; private set; }
        public static MessageTag ChangeTerminalRequest { get; private set; }
        public static MessageTag CourseTerminalChangeNotification { get; private set; }
        #endregion

        public static MessageTag EnterClassResult { get; private set; }
        public static MessageTag AccountId { get; private set; }
        public static MessageTag AssistantChangedNotification { get; private set; }
        public static MessageTag AllIsNoSpeakingNotification { get; private set; }

        /// <summary>
        /// StudnetSpeakingStateMessage and StudnetSpeakingStateMessageList are the single and list
        /// forms of one value, as with CourseMessage and CourseMessages.
        /// </summary>
        public static MessageTag IsAllNoSpeaking { get; private set; }
        public static MessageTag StudnetSpeakingStateMessage { get; private set; }

        public static MessageTag StudnetSpeakingStateMessageList { get; private set; }

        public static MessageTag TeacherHasLeftNotification { get; private set; }

        /// <summary>
        /// Paging and search fields: PageIndex, PageSize and TeacherState are Integer, and KeyWord
        /// is a String.
        /// </summary>
        public static MessageTag PageIndex { get; private set; }
        public static MessageTag PageSize { get; private set; }
        public static MessageTag TeacherState { get; private set; }
        public static MessageTag FindCoursesByTeacherRequest { get; private set; }
        public static MessageTag KeyWord { get; private set; }

        /// <summary>
        /// 报名成功通知
        /// </summary>
        public static MessageTag SignedUpNotification { get; private set; }

        /// <summary>
        /// 是否已完成报名
        /// </summary>
        public static MessageTag IsSignedUp { get; private set; }

        /// <summary>
        /// 过滤集合
        /// </summary>
        public static MessageTag CourseFilters { get; private set; }

        /// <summary>
        /// 过滤类型
        /// </summary>
        public static MessageTag CourseFilter { get; private set; }

        /// <summary>
        /// Creates every tag in one pass. The flag is checked first and set last, so a call after a
        /// completed run does nothing. Adding a tag needs a property above, a TrainingTagId member
        /// of the same name and an assignment in this block.
        /// </summary>
        internal static void InitializeTags()
        {
            // When _initialized is already true the whole block is skipped, including the three
            // tags that have public setters.
            if (!_initialized)
            {
                // Identifier tags are String-typed, so ids travel as text and not as numbers.
                Id = new TrainingTag(TrainingTagId.Id, TransferType.String);
                CourseId = new TrainingTag(TrainingTagId.CourseId, TransferType.String);
                StudentId = new TrainingTag(TrainingTagId.StudentId, TransferType.String);

                // CourseInfo is created as a Dictionary, while the tags from Name through
                // StudentState take list or scalar types.
                CourseInfo = new TrainingTag(TrainingTagId.CourseInfo, TransferType.Dictionary);
                Name = new TrainingTag(TrainingTagId.Name, TransferType.String);
                Information = new TrainingTag(TrainingTagId.Information, TransferType.String);
                // Price is the only Float tag in the set. State and ApplyState are Integer, so
                // these states are sent as numbers.
                Price = new TrainingTag(TrainingTagId.Price, TransferType.Float);
                State = new TrainingTag(TrainingTagId.State, TransferType.Integer);
                // StarTime and Deadline are DateTime, but Duration is an Integer, so the tag
                // itself does not fix the duration's unit.
                StarTime = new TrainingTag(TrainingTagId.StarTime, TransferType.DateTime);
                Duration = new TrainingTag(TrainingTagId.Duration, TransferType.Integer);
                Deadline = new TrainingTag(TrainingTagId.Deadline, TransferType.DateTime);
                ApplyState = new TrainingTag(TrainingTagId.ApplyState, TransferType.Integer);
                TeacherId = new TrainingTag(TrainingTagId.TeacherId, TransferType.String);
                TeacherName = new TrainingTag(TrainingTagId.TeacherName, TransferType.String);
                NickName = new TrainingTag(TrainingTagId.NickName, TransferType.String);
                FirstName = new TrainingTag(TrainingTagId.FirstName, TransferType.String);
                LastName = new TrainingTag(TrainingTagId.LastName, TransferType.String);
                Introduction = new TrainingTag(TrainingTagId.Introduction, TransferType.String);
                // SmallAvatar is Binary, so the avatar value is bytes, not a String such as
                // UpLoadUrl or DownLoadUrl.
                SmallAvatar = new TrainingTag(TrainingTagId.SmallAvatar, TransferType.Binary);
                StudentName = new TrainingTag(TrainingTagId.StudentName, TransferType.String);
                Courses = new TrainingTag(TrainingTagId.Courses, TransferType.List);
                CourseIds = new TrainingTag(TrainingTagId.CourseIds, TransferType.List);
                StudentIds = new TrainingTag(TrainingTagId.StudentIds, TransferType.List);
                StudentState = new TrainingTag(TrainingTagId.StudentState, TransferType.Integer);
                AssistantId = new TrainingTag(TrainingTagId.AssistantId, TransferType.String);
                UpLoadUrl = new TrainingTag(TrainingTagId.UpLoadUrl, TransferType.String);
                DownLoadUrl = new TrainingTag(TrainingTagId.DownLoadUrl, TransferType.String);
                OperatorId = new TrainingTag(TrainingTagId.OperatorId, TransferType.String);
                GroupId = new TrainingTag(TrainingTagId.GroupId, TransferType.String);
                ConversationId = new TrainingTag(TrainingTagId.ConversationId, TransferType.String);
                // The single Message tags are Dictionary-typed, and CourseMessages, created right
                // after them, is the List form.
                ChannelMessage = new TrainingTag(TrainingTagId.ChannelMessage, TransferType.Dictionary);
                CourseMessage = new TrainingTag(TrainingTagId.CourseMessage, TransferType.Dictionary);
                TeacherMessage = new TrainingTag(TrainingTagId.TeacherMessage, TransferType.Dictionary);
                CourseMessages = new TrainingTag(TrainingTagId.CourseMessages, TransferType.List);
                // Every tag from here through SetAssistantRequest is Dictionary-typed.
                ApplyCourseRequest = new TrainingTag(TrainingTagId.ApplyCourseRequest, TransferType.Dictionary);
                SignUpCourseRequest = new TrainingTag(TrainingTagId.SignUpCourseRequest, TransferType.Dictionary);
                CancelSignedUpCourseRequest = new TrainingTag(TrainingTagId.CancelSignedUpCourseRequest, TransferType.Dictionary);
                GetCoursesSuccess = new TrainingTag(TrainingTagId.GetCoursesSuccess, TransferType.Dictionary);
                ApplyCourseSuccess = new TrainingTag(TrainingTagId.ApplyCourseSuccess, TransferType.Dictionary);

                FindSignedUpCoursesRequest = new TrainingTag(TrainingTagId.FindSignedUpCoursesRequest, TransferType.Dictionary);
                FindAllCoursesRequest = new TrainingTag(TrainingTagId.FindAllCoursesRequest, TransferType.Dictionary);
                FindAppliedCoursesRequest = new TrainingTag(TrainingTagId.FindAppliedCoursesRequest, TransferType.Dictionary);
                FindNotStartedCoursesRequest = new TrainingTag(TrainingTagId.FindNotStartedCoursesRequest, TransferType.Dictionary);
                ChangeCourseStateRequest = new TrainingTag(TrainingTagId.ChangeCourseStateRequest, TransferType.Dictionary);
                ChangeCourseInfoRequest = new TrainingTag(TrainingTagId.ChangeCourseInfoRequest, TransferType.Dictionary);
                DeleteAppliedCoursesRequest = new TrainingTag(TrainingTagId.DeleteAppliedCoursesRequest, TransferType.Dictionary);
                ChangeCourseApplyStateRequest = new TrainingTag(TrainingTagId.ChangeCourseApplyStateRequest, TransferType.Dictionary);
                StartCourseRequest = new TrainingTag(TrainingTagId.StartCourseRequest, TransferType.Dictionary);
                FinishCourseRequest = new TrainingTag(TrainingTagId.FinishCourseRequest, TransferType.Dictionary);
                SetStudentSpeakingStateRequest = new TrainingTag(TrainingTagId.SetStudentSpeakingStateRequest, TransferType.Dictionary);
                SetAssistantRequest = new TrainingTag(TrainingTagId.SetAssistantRequest, TransferType.Dictionary);

                // All eight session tags in this group are Dictionary-typed.
                StartCourseResult = new TrainingTag(TrainingTagId.StartCourseResult, TransferType.Dictionary);
                StudentEnterNotification = new TrainingTag(TrainingTagId.StudentEnterNotification, TransferType.Dictionary);
                StudentLeaveNotification = new TrainingTag(TrainingTagId.StudentLeaveNotification, TransferType.Dictionary);
                EnterClassRequest = new TrainingTag(TrainingTagId.EnterClassRequest, TransferType.Dictionary);
                LeaveClassRequest = new TrainingTag(TrainingTagId.LeaveClassRequest, TransferType.Dictionary);
                SpeakingStateChangeNotification = new TrainingTag(TrainingTagId.SpeakingStateChangeNotification, TransferType.Dictionary);
                CourseStateChangedNotification = new TrainingTag(TrainingTagId.CourseStateChangedNotification, TransferType.Dictionary);
                CourseStartedNotification = new TrainingTag(TrainingTagId.CourseStartedNotification, TransferType.Dictionary);

                // Channels is a List. ChannelDescription is created as an Integer, even though the
                // Poster and Url tags beside it are String, so its value is a number and not text.
                Channels = new TrainingTag(TrainingTagId.Channels, TransferType.List);
                ChannelDescription = new TrainingTag(TrainingTagId.ChannelDescription, TransferType.Integer);
                Poster = new TrainingTag(TrainingTagId.Poster, TransferType.String);
                Url = new TrainingTag(TrainingTagId.Url, TransferType.String);

                #region 2015.8.22 新增
                CourseStartPushNotification = new TrainingTag(TrainingTagId.CourseStartPushNotification, TransferType.Dictionary);
                CourseStartPullNotification = new TrainingTag(TrainingTagId.CourseStartPullNotification, TransferType.Dictionary);
                AppointOrCancelAssistantRequest = new TrainingTag(TrainingTagId.AppointOrCancelAssistantRequest, TransferType.Dictionary);
                // IsAppoint is the first Bool tag this method creates. IsTeacher, IsNoSpeaking,
                // IsAssistant, IsAllNoSpeaking and IsSignedUp later use the same type.
                IsAppoint = new TrainingTag(TrainingTagId.IsAppoint, TransferType.Bool);
                #endregion

                GetCourseStorageServerRequest = new TrainingTag(TrainingTagId.GetCourseStorageServerRequest, TransferType.Dictionary);
                GetCourseStorageServerResult = new TrainingTag(TrainingTagId.GetCourseStorageServerResult, TransferType.Dictionary);
                // StorageServerUrl is a String field, while the request and result tags around it
                // are Dictionary-typed.
                StorageServerUrl = new TrainingTag(TrainingTagId.StorageServerUrl, TransferType.String);
                FindCourseChannelsRequest = new TrainingTag(TrainingTagId.FindCourseChannelsRequest, TransferType.Dictionary);
                FindCourseChannelsResult = new TrainingTag(TrainingTagId.FindCourseChannelsResult, TransferType.Dictionary);

                #region 2015.8.23 新增
                // These assignments run in a different order from the declarations, for example
                // IsNoSpeaking before StudentMessage. The order has no effect, because no
                // assignment reads another tag.
                IsTeacher = new TrainingTag(TrainingTagId.IsTeacher, TransferType.Bool);
                IsNoSpeaking = new TrainingTag(TrainingTagId.IsNoSpeaking, TransferType.Bool);
                IsAssistant = new TrainingTag(TrainingTagId.IsAssistant, TransferType.Bool);
                StudentMessage = new TrainingTag(TrainingTagId.StudentMessage, TransferType.Dictionary);
                FindCourseMembersRequest = new TrainingTag(TrainingTagId.FindCourseMembersRequest, TransferType.Dictionary);
                FindCourseMembersResult = new TrainingTag(TrainingTagId.FindCourseMembersResult, TransferType.Dictionary);
                // Students is List-typed, like StudentIds, so a member list travels under a single
                // tag.
                Students = new TrainingTag(TrainingTagId.Students, TransferType.List);
                TerminalId = new TrainingTag(TrainingTagId.TerminalId, TransferType.String);
                ChangeTerminalRequest = new TrainingTag(TrainingTagId.ChangeTerminalRequest, TransferType.Dictionary);
                CourseTerminalChangeNotification = new TrainingTag(TrainingTagId.CourseTerminalChangeNotification, TransferType.Dictionary);
                #endregion

                EnterClassResult = new TrainingTag(TrainingTagId.EnterClassResult, TransferType.Dictionary);
                AccountId = new TrainingTag(TrainingTagId.AccountId, TransferType.String);
                AssistantChangedNotification = new TrainingTag(TrainingTagId.AssistantChangedNotification, TransferType.Dictionary);
                AllIsNoSpeakingNotification = new TrainingTag(TrainingTagId.AllIsNoSpeakingNotification, TransferType.Dictionary);

                IsAllNoSpeaking = new TrainingTag(TrainingTagId.IsAllNoSpeaking, TransferType.Bool);
                // The singular tag is a Dictionary and the list tag is a List, matching the
                // pattern of CourseMessage and CourseMessages.
                StudnetSpeakingStateMessage = new TrainingTag(TrainingTagId.StudnetSpeakingStateMessage, TransferType.Dictionary);
                StudnetSpeakingStateMessageList = new TrainingTag(TrainingTagId.StudnetSpeakingStateMessageList, TransferType.List);

                TeacherHasLeftNotification = new TrainingTag(TrainingTagId.TeacherHasLeftNotification, TransferType.Dictionary);
                // PageIndex and PageSize are both Integer, so paging values are numbers and not
                // strings.
                PageIndex = new TrainingTag(TrainingTagId.PageIndex, TransferType.Integer);
                PageSize = new TrainingTag(TrainingTagId.PageSize, TransferType.Integer);
                TeacherState = new TrainingTag(TrainingTagId.TeacherState, TransferType.Integer);
                FindCoursesByTeacherRequest = new TrainingTag(TrainingTagId.FindCoursesByTeacherRequest, TransferType.Dictionary);
                KeyWord = new TrainingTag(TrainingTagId.KeyWord, TransferType.String);
                SignedUpNotification = new TrainingTag(TrainingTagId.SignedUpNotification, TransferType.Dictionary);
                IsSignedUp = new TrainingTag(TrainingTagId.IsSignedUp, TransferType.Bool);


                // CourseFilters is the List and CourseFilter an Integer, so each filter value is a
                // number.
                CourseFilters = new TrainingTag(TrainingTagId.CourseFilters, TransferType.List);
                CourseFilter = new TrainingTag(TrainingTagId.CourseFilter, TransferType.Integer);

                // This runs only after all assignments. If any TrainingTag constructor throws, the
                // flag stays false, and a later call rebuilds the whole set.
                _initialized = true;
            }
        }
    }
}
