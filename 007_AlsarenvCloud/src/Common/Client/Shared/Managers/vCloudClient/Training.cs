/*
 * Acts as the client-side training service: it turns course, video, assistant, order and agreement
 * operations into request messages sent over a shared ClientLeaf, and turns server pushes into
 * .NET events. Initialize must run first, since it stores the account id put into most requests
 * and subscribes OnMessageArrived to the leaf; Dispose undoes both. Each request method takes a
 * pooled message, fills it, awaits or blocks on the reply, and maps the reply's typed success
 * message or ResultMessage code onto a CourseResult, bool, entity or null. Course replies pass
 * through ConvertCourseMessageToEntity, which rewrites the server state into what a teacher or a
 * student should see.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.OrderForm;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Models;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.OrderForm;
using Alsaren.vCloud.Protocol.Messages.Client.Training;
using Alsaren.vCloud.Protocol.Messages.Client.Training.Video;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    /// <summary>
    /// Implements ITraining for the single account id handed to Initialize, from that call until
    /// Dispose.
    /// </summary>
    public class Training : ITraining
    {
        /// <summary>
        /// Set by Initialize and cleared to an empty string by Dispose. It is sent as the teacher,
        /// student, member, user or consumer id depending on the request, and it is compared with
        /// ConsumerId to decide whether a payment notification belongs to this client.
        /// </summary>
        private string _accountId;

        /// <summary>
        /// Connection that every request goes through; it is null before Initialize and after
        /// Dispose. Only the two live-active change methods check it for null and Online before
        /// sending; the others reach their catch blocks on a null leaf and return their failure
        /// value.
        /// </summary>
        private ClientLeaf _clientLeaf;

        /// <summary>
        /// Raised for an explicit course state notification, and also with CourseState.Offline when
        /// a channel live-state notification reports the teacher offline.
        /// </summary>
        public event EventHandler<CourseStateChangedArgs> CourseStateChanged;

        public event EventHandler<SpeakingStateChangedArgs> SpeakingStateChanged;

        public event EventHandler<AllSpeakingStateChangedArgs> AllSpeakingStateChanged;

        public event EventHandler<AssistantChangedArgs> AssistantChanged;

        public event EventHandler<CourseChannelChangedArgs> CourseChannelDataChanged;

        /// <summary>
        /// Raised for every sign-up push with its course id, student id and signed-up flag.
        /// </summary>
        public event EventHandler<SignUpStateChangedArgs> SignedUpStateChanged;

        public event EventHandler<CourseChannelChangedArgs> CourseTerminalChanged;

        public event EventHandler<string> TeacherHasLeft;
        /// <summary>
        /// Raised from channel live-state pushes with camera, screen and terminal flags for one
        /// course id.
        /// </summary>
        public event EventHandler<CourseLiveActiveChangedArgs> CourseLiveActiveChanged;

        /// <summary>
        /// Raised only through the virtual OnCourseTerminalLiveActiveChanged, so a subclass can
        /// intercept terminal live-state changes before subscribers see them.
        /// </summary>
        public event EventHandler<CourseTerminalLiveActiveChangedArgs> CourseTerminalLiveActiveChanged;

        /// <summary>
        /// Must be called before any request method, because they all read _accountId and
        /// _clientLeaf. Calling it twice without Dispose subscribes the handler a second time, so
        /// each pushed notification would be replied to and raised twice.
        /// </summary>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _accountId = accountId;
            _clientLeaf = clientLeaf;
            _clientLeaf.MessageArrived += OnMessageArrived;
        }

        /// <summary>
        /// The storage server address is resolved by StorageUrlHelper from the leaf supplied to
        /// Initialize.
        /// </summary>
        public string GetStorageUrl()
        {
            return StorageUrlHelper.GetCourseStorageServerUrl(_clientLeaf);
        }

        /// <summary>
        /// Dispatch for server pushes. The message is tried against five notification converters in
        /// turn, and a block runs only when its Convert returns non-null. Each matched block
        /// replies CCR.OK to the sender before raising its event, so the acknowledgement does not
        /// wait on subscriber code. A message that matches none of the converters gets no reply
        /// from this handler.
        /// </summary>
        private void OnMessageArrived(object sender, MessageArrivedEventArgs e)
        {
            var notification = CourseStateChangedNotification.Convert(e.Message);
            if (notification != null)
            {
                e.Reply(CCR.OK);
                CourseStateChanged?.Invoke(this, new CourseStateChangedArgs(notification.CourseId, notification.State));
                Logger.WriteLineInfo($"Training:CourseStateChangedNotification:{notification.State}");
            }

            // Sign-up pushes are forwarded without comparing StudentId with the account, so
            // subscribers also receive sign-ups by other students and must filter by id
            // themselves.
            var signedUpNotification = SignedUpNotification.Convert(e.Message);
            if (signedUpNotification != null)
            {
                e.Reply(CCR.OK);
                var courseId = signedUpNotification.CourseId;
                var studentId = signedUpNotification.StudentId;
                var isSignedUp = signedUpNotification.IsSignedUp;
                SignedUpStateChanged?.Invoke(this, new SignUpStateChangedArgs(courseId, studentId, isSignedUp));
                Logger.WriteLineInfo("Training:SignedUpNotification");
            }

            // A live-state push carries per-channel flags plus the teacher's presence; the flags
            // go out together as one CourseLiveActiveChanged event.
            var courseLiveActiveChangedNotification = CourseChannelLiveStateChangedNotification.Convert(e.Message);
            if (courseLiveActiveChangedNotification != null)
            {
                e.Reply(CCR.OK);
                var courseId = courseLiveActiveChangedNotification.CourseId;
                var cameraActive = courseLiveActiveChangedNotification.ScreenActive;
                var screenActive = courseLiveActiveChangedNotification.CameraActive;
                var terminalActive = courseLiveActiveChangedNotification.TerminalActive;
                var isTeacherOffline = courseLiveActiveChangedNotification.IsTeacherOffline;
                CourseLiveActiveChanged?.Invoke(this,
                    new CourseLiveActiveChangedArgs(courseId, cameraActive, screenActive, terminalActive));
                // A teacher-offline flag produces a second, separate CourseStateChanged event with
                // CourseState.Offline, so listeners that only track course state also learn about
                // it. Subscribers to both events receive the live-state event first.
                if (isTeacherOffline)
                {
                    CourseStateChanged?.Invoke(this,
                        new CourseStateChangedArgs(courseId, CourseState.Offline));
                }

                Logger.WriteLineInfo("Training:CourseChannelLiveStateChangedNotification");
            }

            // Terminal pushes identify one source by data source type and terminal id and also
            // carry whether the change is a terminal switch.
            var courseTerminalLiveActiveChangedNotification =
                CourseTerminalLiveStateChangedNotification.Convert(e.Message);
            if (courseTerminalLiveActiveChangedNotification != null)
            {
                e.Reply(CCR.OK);
                var courseId = courseTerminalLiveActiveChangedNotification.CourseId;
                var dataSourceType = courseTerminalLiveActiveChangedNotification.LiveDataSourceType;
                var isActive = courseTerminalLiveActiveChangedNotification.IsActive;
                var terminalId = courseTerminalLiveActiveChangedNotification.TerminalId;
                var isSwitchTerminal = courseTerminalLiveActiveChangedNotification.IsSwitchTerminal;
                OnCourseTerminalLiveActiveChanged(new CourseTerminalLiveActiveChangedArgs(courseId, dataSourceType,
                    terminalId, isActive, isSwitchTerminal));
                Logger.WriteLineInfo("Training:CourseTerminalLiveStateChangedNotification");
            }

            // Payment pushes are acknowledged even when they belong to another consumer.
            // OrderFormPaySuccessed is raised only when ConsumerId equals this account's id, and a
            // mismatch is dropped without logging.
            var orderFormPaySuccessNotification = OrderFormPaySuccessNotification.Convert(e.Message);
            if (orderFormPaySuccessNotification != null)
            {
                e.Reply(CCR.OK);
                if (orderFormPaySuccessNotification.ConsumerId == _accountId)
                {
                    OnOrderFormPaySuccessed(new OrderFormPaySuccessedArgs(orderFormPaySuccessNotification.Id,
                orderFormPaySuccessNotification.Commodity, orderFormPaySuccessNotification.CommodityId, orderFormPaySuccessNotification.ConsumerId,
                orderFormPaySuccessNotification.PaymentState));
                    Logger.WriteLineInfo("Training:OrderFormPaySuccessNotification");
                }
            }
        }

        /// <summary>
        /// 申请课程
        /// </summary>
        /// <param name="course"></param>
        /// <returns></returns>
        public async Task<ApplyCourseResult> ApplyCourseAsync(LocalCourse course)
        {
            // Outcome mapping: a typed ApplyCourseSuccess yields Success with the server's course
            // and conversation ids; a DuplicatedName code yields DuplicatedName with empty ids; an
            // InvalidOperationException yields NetworkDisconnection; a null reply, any other code
            // or any other exception falls through to Fail.
            try
            {
                // course.Teacher must be non-null here. A null Teacher throws
                // NullReferenceException before anything is sent, and the general catch turns it
                // into Fail.
                var teacher = MessagePool.GetMessage<TeacherMessage>();
                teacher.TeacherId = _accountId;
                teacher.TeacherName = course.Teacher.Name;
                var courseMessage = MessagePool.GetMessage<CourseMessage>();
                // Id and ConversationId go out empty and State is forced to NotStarted whatever
                // the caller set; the real ids come back in ApplyCourseSuccess.
                courseMessage.Id = string.Empty;
                courseMessage.Name = course.Name;
                courseMessage.Information = course.Information;
                courseMessage.Price = course.Price;
                courseMessage.State = CourseState.NotStarted;
                // Start time and deadline travel as UTC and are turned back with ToLocalTime in
                // ConvertCourseMessageToEntity; for example a local 09:00 start on a UTC+8 machine
                // is sent as 01:00 UTC.
                courseMessage.StarTime = course.StarTime.ToUniversalTime();
                courseMessage.Duration = course.Duration;
                courseMessage.Deadline = course.Deadline.ToUniversalTime();
                courseMessage.ApplyState = course.ApplyState;
                courseMessage.LiveDataSourceType = course.LiveDataSourceType;
                courseMessage.TerminalId = course.TerminalId;
                courseMessage.TeacherMessage = teacher;
                courseMessage.ConversationId = string.Empty;
                courseMessage.Poster = course.Poster;
                // A null StudentIds stays null on the message rather than becoming an empty list;
                // a non-null sequence is copied into a new list here.
                courseMessage.StudentIds = course.StudentIds?.ToList();
                courseMessage.CreateTime = course.CreateTime;
                // The pooled request is disposed when the block exits, including on the early
                // returns inside it.
                using (var request = MessagePool.GetMessage<ApplyCourseRequest>())
                {
                    request.Course = courseMessage;
                    var result = await _clientLeaf.SendAsync(request);
                    if (result != null)
                    {
                        // The typed success conversion is tried before the result code is read, so
                        // a reply that converts to ApplyCourseSuccess returns Success without its
                        // code being checked.
                        var applyCourseSuccess = ApplyCourseSuccess.Convert(result);
                        if (applyCourseSuccess != null)
                        {
                            return new ApplyCourseResult(applyCourseSuccess.CourseId, applyCourseSuccess.ConversationId,
                                CourseResult.Success);
                        }

                        var resultMessage = ResultMessage.Convert(result);
                        // ResultMessage.None means the reply carried no result code. Only
                        // DuplicatedName is singled out; every other code ends in Fail.
                        if (resultMessage != ResultMessage.None)
                        {
                            if (resultMessage == CCR.DuplicatedName)
                            {
                                return new ApplyCourseResult(string.Empty, string.Empty, CourseResult.DuplicatedName);
                            }
                        }
                    }
                }
            }
            catch (InvalidOperationException exception)
            {
                Logger.WriteLineError($"Apply Course error：{exception}");
                return new ApplyCourseResult(string.Empty, string.Empty, CourseResult.NetworkDisconnection);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Apply Course error：{e}");
            }

            return new ApplyCourseResult(string.Empty, string.Empty, CourseResult.Fail);
        }

        /// <summary>
        /// 申请已审核通过的课程
        /// </summary>
        /// <param name="course"></param>
        /// <returns></returns>
        public async Task<ApplyCourseResult> ApplyPassedCourseAsync(LocalCourse course)
        {
            // Builds the same course message as ApplyCourseAsync but sends
            // ApplyPassedCourseRequest, and on success also returns the course's streaming
            // channels.
            try
            {
                var teacher = MessagePool.GetMessage<TeacherMessage>();
                teacher.TeacherId = _accountId;
                teacher.TeacherName = course.Teacher.Name;
                var courseMessage = MessagePool.GetMessage<CourseMessage>();
                courseMessage.Id = string.Empty;
                courseMessage.Name = course.Name;
                courseMessage.Information = course.Information;
                courseMessage.Price = course.Price;
                courseMessage.State = CourseState.NotStarted;
                courseMessage.StarTime = course.StarTime.ToUniversalTime();
                courseMessage.Duration = course.Duration;
                courseMessage.Deadline = course.Deadline.ToUniversalTime();
                courseMessage.ApplyState = course.ApplyState;
                courseMessage.LiveDataSourceType = course.LiveDataSourceType;
                courseMessage.TerminalId = course.TerminalId;
                courseMessage.TeacherMessage = teacher;
                courseMessage.ConversationId = string.Empty;
                courseMessage.Poster = course.Poster;
                courseMessage.StudentIds = course.StudentIds?.ToList();
                courseMessage.CreateTime = course.CreateTime;
                using (var request = MessagePool.GetMessage<ApplyPassedCourseRequest>())
                {
                    request.Course = courseMessage;
                    var result = await _clientLeaf.SendAsync(request);
                    if (result != null)
                    {
                        var applyCourseSuccess = ApplyPassedCourseSuccess.Convert(result);
                        if (applyCourseSuccess != null)
                        {
                            var courseResult = new ApplyCourseResult(applyCourseSuccess.CourseId, applyCourseSuccess.ConversationId, 
                                CourseResult.Success);
                            // Each channel is placed by its Description: the desk channel becomes
                            // ScreenChannel and is the only one created active, while camera and
                            // terminal channels start inactive. Other descriptions are ignored, a
                            // repeated description overwrites the earlier entry, and a channel
                            // missing from the reply leaves its property at its default.
                            foreach (var data in applyCourseSuccess.ChannelDatas)
                            {
                                switch (data.Description)
                                {
                                    case ChannelDescription.DeskChannel:
                                        courseResult.ScreenChannel = new ChannelInfo(data.Id, data.UpLoadUrl,
                                            data.DownLoadUrl, data.Description, true);
                                        break;
                                    case ChannelDescription.CameraChannel:
                                        courseResult.CameraChannel = new ChannelInfo(data.Id, data.UpLoadUrl,
                                            data.DownLoadUrl, data.Description, false);
                                        break;
                                    case ChannelDescription.TerminalChannel:
                                        courseResult.TerminalChannel = new ChannelInfo(data.Id, data.UpLoadUrl,
                                            data.DownLoadUrl, data.Description, false);
                                        break;
                                }
                            }

                            // Success is returned even when ChannelDatas is empty, in which case
                            // all three channel properties keep their defaults.
                            return courseResult;
                        }

                        var resultMessage = ResultMessage.Convert(result);
                        if (resultMessage != ResultMessage.None)
                        {
                            if (resultMessage == CCR.DuplicatedName)
                            {
                                return new ApplyCourseResult(string.Empty, string.Empty, CourseResult.DuplicatedName);
                            }
                        }
                    }
                }
            }
            catch (InvalidOperationException exception)
            {
                Logger.WriteLineError($"Apply Course error：{exception}");
                return new ApplyCourseResult(string.Empty, string.Empty, CourseResult.NetworkDisconnection);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Apply Course error：{e}");
            }

            return new ApplyCourseResult(string.Empty, string.Empty, CourseResult.Fail);
        }

        /// <summary>
        /// 更改课程
        /// </summary>
        /// <param name="course"></param>
        /// <returns></returns>
        public async Task<CourseResult> UpdateCourseAsync(LocalCourse course)
        {
            // Unlike the apply methods, the caller's Id and State are sent, so the course must
            // already exist on the server. Codes are checked in the order DuplicatedName,
            // CourseAlreadyStarted, CourseHasApprovedOrInApproval, OK; any other code or a null
            // reply gives Fail.
            try
            {
                var teacher = MessagePool.GetMessage<TeacherMessage>();
                teacher.TeacherId = _accountId;
                teacher.TeacherName = course.Teacher.Name;
                var courseMessage = MessagePool.GetMessage<CourseMessage>();
                courseMessage.Id = course.Id;
                courseMessage.Name = course.Name;
                courseMessage.Information = course.Information;
                courseMessage.Price = course.Price;
                // State is sent as stored on the LocalCourse; for a course built by
                // ConvertCourseMessageToEntity that is the viewer-mapped state, not RealState.
                courseMessage.State = course.State;
                courseMessage.StarTime = course.StarTime.ToUniversalTime();
                courseMessage.Duration = course.Duration;
                courseMessage.Deadline = course.Deadline.ToUniversalTime();
                courseMessage.ApplyState = course.ApplyState;
                courseMessage.LiveDataSourceType = course.LiveDataSourceType;
                courseMessage.TerminalId = course.TerminalId;
                courseMessage.TeacherMessage = teacher;
                courseMessage.ConversationId = string.Empty;
                courseMessage.Poster = course.Poster;
                courseMessage.StudentIds = course.StudentIds?.ToList();
                courseMessage.CreateTime = course.CreateTime;
                using (var request = MessagePool.GetMessage<ChangeCourseInfoRequest>())
                {
                    request.Course = courseMessage;
                    var result = await _clientLeaf.SendAsync(request);
                    if (result != null)
                    {
                        var resultMessage = ResultMessage.Convert(result);
                        if (resultMessage != ResultMessage.None)
                        {
                            if (resultMessage == CCR.DuplicatedName)
                            {
                                return CourseResult.DuplicatedName;
                            }

                            if (resultMessage == CCR.CourseAlreadyStarted)
                            {
                                return CourseResult.CourseAlreadyStarted;
                            }

                            if (resultMessage == CCR.CourseHasApprovedOrInApproval)
                            {
                                return CourseResult.CourseHasApprovedOrInApproval;
                            }

                            if (resultMessage == CCR.OK)
                            {
                                return CourseResult.Success;
                            }
                        }
                    }
                }
            }
            catch (InvalidOperationException exception)
            {
                Logger.WriteLineError($"Update Course error：{exception}");
                return CourseResult.NetworkDisconnection;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Update Course error：{e}");
            }

            return CourseResult.Fail;
        }

        /// <summary>
        /// 删除课程
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        public async Task<CourseResult> DeleteCourseAsync(string courseId)
        {
            // Only CourseAlreadyStarted and OK are recognised; for example a DuplicatedName code
            // would fall through to Fail. InvalidOperationException maps to NetworkDisconnection
            // as in the other course methods.
            try
            {
                using (var request = MessagePool.GetMessage<DeleteAppliedCoursesRequest>())
                {
                    request.CourseId = courseId;
                    var result = await _clientLeaf.SendAsync(request);
                    if (result != null)
                    {
                        var resultMessage = ResultMessage.Convert(result);
                        if (resultMessage != ResultMessage.None)
                        {
                            if (resultMessage == CCR.CourseAlreadyStarted)
                            {
                                return CourseResult.CourseAlreadyStarted;
                            }

                            if (resultMessage == CCR.OK)
                            {
                                return CourseResult.Success;
                            }
                        }
                    }
                }
            }
            catch (InvalidOperationException exception)
            {
                Logger.WriteLineError($"Delete Course error：{exception}");
                return CourseResult.NetworkDisconnection;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Delete Course error：{e}");
            }

            return CourseResult.Fail;
        }

        /// <summary>
        /// 获取课程列表
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="filters"></param>
        /// <returns></returns>
        public IEnumerable<LocalCourse> GetAppliedCourses(int pageIndex, int pageSize, string keyWord,
            IEnumerable<CourseFilter> filters)
        {
            // Synchronous: Send blocks the calling thread until the reply arrives. A reply that
            // does not convert, or any exception including one from a null filters argument,
            // yields an empty list, so this method never returns null.
            try
            {
                Logger.WriteLineInfo("Start Get Applied Courses");
                // The teacher view is chosen only by whether MyCreated is among the filters, and
                // that flag drives the state mapping and channel activity for every course on the
                // page. filters is enumerated twice, here and in ToList below.
                var isTeacher = filters.Contains(CourseFilter.MyCreated);
                using (var request = MessagePool.GetMessage<FindCoursesByFilterRequest2>())
                {
                    request.MemberId = _accountId;
                    request.PageIndex = pageIndex;
                    request.PageSize = pageSize;
                    request.KeyWord = keyWord;
                    request.CourseFilters = filters.ToList();
                    var result = _clientLeaf.Send(request);
                    Logger.WriteLineInfo("End Get Applied Courses");
                    var getCoursesSuccess = GetCoursesSuccess2.Convert(result);
                    if (getCoursesSuccess != null)
                    {
                        var coursesMessage = new List<LocalCourse>();
                        // Courses are ordered by start time, latest first, before conversion;
                        // OrderByDescending keeps the server order among equal start times.
                        foreach (var courseMessage in getCoursesSuccess.Courses.OrderByDescending(c => c.StarTime))
                        {
                            coursesMessage.Add(ConvertCourseMessageToEntity(courseMessage, isTeacher));
                        }

                        Logger.WriteLineInfo("End Convert Courses");
                        return coursesMessage;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get Applied Courses error：{e}");
            }

            return new List<LocalCourse>();
        }

        /// <summary>
        /// Converts with the student view (isTeacher false) on every call, so a course fetched here
        /// by its own teacher gets the time-gated student state rather than the Approved or Offline
        /// mapping. Returns null when the reply is not a FindCourseByIdResult or anything throws.
        /// </summary>
        public async Task<LocalCourse> GetCourseById(string courseId)
        {
            try
            {
                using (var request = MessagePool.GetMessage<FindCourseByIdRequest>())
                {
                    request.UserId = _accountId;
                    request.CourseId = courseId;
                    var result = await _clientLeaf.SendAsync(request);
                    var success = FindCourseByIdResult.Convert(result);
                    if (success != null)
                    {
                        return ConvertCourseMessageToEntity(success.Course, false);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get Course By Id error：{e}");
            }

            return null;
        }


        /// <summary>
        /// 进入课程
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        public async Task<CourseInfo> EnterClassAsync(string courseId)
        {
            // Refusal codes are checked before the success conversion: CourseApplyNotPassed,
            // StartTimeNotArrived, CourseHasEnded and CourseOverdue each return a CourseInfo with
            // no chat table. A reply that is neither one of those codes nor an EnterClassResult
            // falls through to Fail.
            try
            {
                using (var request = MessagePool.GetMessage<EnterClassRequest>())
                {
                    request.CourseId = courseId;
                    request.AccountId = _accountId;
                    var result = await _clientLeaf.SendAsync(request);
                    // ResultMessage.Convert runs on every reply; the refusal checks act only when
                    // a code is present, otherwise control moves on to the typed result.
                    var resultMessage = ResultMessage.Convert(result);
                    if (resultMessage != ResultMessage.None)
                    {
                        if (resultMessage == CCR.CourseApplyNotPassed)
                        {
                            return new CourseInfo(CourseResult.CourseApplyNotPassed);
                        }

                        if (resultMessage == CCR.StartTimeNotArrived)
                        {
                            return new CourseInfo(CourseResult.StartTimeNotArrived);
                        }

                        if (resultMessage == CCR.CourseHasEnded)
                        {
                            return new CourseInfo(CourseResult.CourseHasEnded);
                        }

                        if (resultMessage == CCR.CourseOverdue)
                        {
                            return new CourseInfo(CourseResult.CourseHasOverdue);
                        }
                    }

                    var enterClassResult = EnterClassResult.Convert(result);
                    if (enterClassResult != null)
                    {
                        // The class conversation is held locally as a group chat flagged IsCourse,
                        // using the server's conversation id, name and master; LastUpdateTime is
                        // the local clock at entry, not a server time.
                        var chatTable = new LocalChatTable
                        {
                            Id = enterClassResult.ConversationId,
                            Name = enterClassResult.ConversationName,
                            IsGroup = true,
                            MasterId = enterClassResult.MasterId,
                            LastUpdateTime = DateTime.Now,
                            IsCourse = true
                        };
                        return new CourseInfo(CourseResult.Success, chatTable);
                    }
                }
            }
            catch (InvalidOperationException exception)
            {
                Logger.WriteLineError($"Enter Course error：{exception}");
                return new CourseInfo(CourseResult.NetworkDisconnection);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Enter Courses error：{e}");
            }

            return new CourseInfo(CourseResult.Fail);
        }

        /// <summary>
        /// 开始课程
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="courseLiveMode"></param>
        /// <returns></returns>
        public async Task<CourseStartedInfo> StartCourseAsync(string courseId, ChannelDescription courseLiveMode)
        {
            // A typed StartCourseResult in the reply is reported as BeforeCourseNotEnd, with the
            // course id taken from that reply rather than from the courseId argument. A plain OK
            // code returns Success with the requested id. The second CourseStartedInfo argument is
            // null on every path here.
            try
            {
                using (var request = MessagePool.GetMessage<StartCourseRequest>())
                {
                    request.CourseId = courseId;
                    request.TeacherId = _accountId;
                    request.CourseLiveMode = courseLiveMode;
                    var result = await _clientLeaf.SendAsync(request);
                    var startCourseResult = StartCourseResult.Convert(result);
                    if (startCourseResult != null)
                    {
                        return new CourseStartedInfo(CourseResult.BeforeCourseNotEnd, null, startCourseResult.CourseId);
                    }

                    var resultMessage = ResultMessage.Convert(result);
                    if (resultMessage != ResultMessage.None)
                    {
                        if (resultMessage == CCR.OK)
                        {
                            return new CourseStartedInfo(CourseResult.Success, null, courseId);
                        }
                    }
                }
            }
            catch (InvalidOperationException exception)
            {
                Logger.WriteLineError($"Start Course error：{exception}");
                return new CourseStartedInfo(CourseResult.NetworkDisconnection, null, courseId);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Start Courses error：{e}");
            }

            return new CourseStartedInfo(CourseResult.Fail, null, courseId);
        }

        /// <summary>
        /// 结束课程
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        public async Task<CourseResult> FinishCourseAsync(string courseId)
        {
            // The request carries only the course id, with no account id. Only CourseNotStart and
            // OK are mapped; other codes or a missing code give Fail.
            try
            {
                using (var request = MessagePool.GetMessage<FinishCourseRequest>())
                {
                    request.CourseId = courseId;
                    var result = await _clientLeaf.SendAsync(request);
                    var resultMessage = ResultMessage.Convert(result);
                    if (resultMessage != ResultMessage.None)
                    {
                        if (resultMessage == CCR.CourseNotStart)
                        {
                            return CourseResult.CourseNotStart;
                        }

                        if (resultMessage == CCR.OK)
                        {
                            return CourseResult.Success;
                        }
                    }
                }
            }
            catch (InvalidOperationException exception)
            {
                Logger.WriteLineError($"Finish Course error：{exception}");
                return CourseResult.NetworkDisconnection;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Finish Courses error：{e}");
            }

            return CourseResult.Fail;
        }

        /// <summary>
        /// 设置助教
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="assistantId"></param>
        /// <param name="isAppoint"></param>
        /// <returns></returns>
        public async Task<bool> AppointOrCancelAssistantAsync(string courseId, string assistantId,bool isAppoint)
        {
            // isAppoint is forwarded unchanged, so one request type both appoints and cancels.
            // Unlike the course methods, every exception, InvalidOperationException included,
            // collapses to false, so callers cannot tell a network failure from a refusal.
            try
            {
                using (var request = MessagePool.GetMessage<AppointOrCancelAssistantRequest>())
                {
                    request.CourseId = courseId;
                    request.AssistantId = assistantId;
                    request.IsAppoint = isAppoint;
                    var result = await _clientLeaf.SendAsync(request);
                    var resultMessage = ResultMessage.Convert(result);
                    if (resultMessage != ResultMessage.None)
                    {
                        if (resultMessage == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Set Assistant error：{e}");
            }

            return false;
        }

        /// <summary>
        /// 获取课程成员列表
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="keyWord"></param>
        /// <returns></returns>
        public async Task<IEnumerable<Student>> GetCourseMembersByTeacherAsync(string courseId, int pageIndex, int pageSize, string keyWord)
        {
            // Returns an empty list both when the reply is not a FindCourseMembersByTeacherResult
            // and when anything throws.
            try
            {
                using (var request = MessagePool.GetMessage<FindCourseMembersByTeacherRequest>())
                {
                    request.CourseId = courseId;
                    request.PageIndex = pageIndex;
                    request.PageSize = pageSize;
                    request.KeyWord = keyWord;
                    var result = await _clientLeaf.SendAsync(request);
                    var findCourseMembersResult = FindCourseMembersByTeacherResult.Convert(result);
                    if (findCourseMembersResult != null)
                    {
                        // An empty SmallAvatar is replaced by the default user avatar; a non-empty
                        // one is passed through as received.
                        var students = findCourseMembersResult.Students.Select(s => new Student
                        {
                            StudentId = s.StudentId,
                            Name = s.Name,
                            IsAssistant = s.IsAssistant,
                            IsNoSpeaking = s.IsNoSpeaking,
                            SmallAvatar = s.SmallAvatar.Any() ? s.SmallAvatar : LoadImageHelper.LoadDefaultUserAvatar()
                        }).ToList();
                        return students;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetCourseChannelsAsync error：{e}");
            }

            return new List<Student>();
        }

        /// <summary>
        /// 获取上传视频
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="keyWord"></param>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public IEnumerable<LocalVideo> GetUploadVideos(int pageIndex, int pageSize, string keyWord,
            string categoryId)
        {
            // Synchronous, like GetAppliedCourses. The two failure paths differ: an exception
            // returns null, while a reply that does not convert returns an empty list, so callers
            // must handle both.
            try
            {
                using (var request = MessagePool.GetMessage<FindVideosByUserIdRequest2>())
                {
                    request.UserId = _accountId;
                    request.CategoryId = categoryId;
                    // Keyword and paging go into a nested pooled filter message rather than onto
                    // the request itself; the category id stays on the request.
                    var videoFilter = MessagePool.GetMessage<FindVideoFilterMessage>();
                    videoFilter.Keyword = keyWord;
                    videoFilter.PageIndex = pageIndex;
                    videoFilter.PageSize = pageSize;
                    request.VideoFilter = videoFilter;
                    var result = _clientLeaf.Send(request);
                    var success = FindVideosByUserIdResult2.Convert(result);
                    if (success != null)
                    {
                        // Creation and update times are converted to local time; every other field
                        // is copied as received.
                        var videos = success.VideoInfos.Select(s => new LocalVideo
                        {
                            Id = s.Id,
                            CreateTime = s.CreateTime.ToLocalTime(),
                            UpdateTime = s.UpdateTime.ToLocalTime(),
                            Title = s.Title,
                            PosterToken = s.PosterToken,
                            Duration = s.Duration,
                            Size = s.Size,
                            Description = s.Description,
                            Url = s.Url,
                            Importance = s.Importance,
                            CreatorId = s.CreatorId,
                            Permissions = s.Permissions,
                            CurrencyType = s.CurrencyType,
                            Price = s.Price,
                            IsPaid = s.IsPaid
                        }).ToList();
                        return videos;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"ChangeTerminalAsync error：{e}");
                return null;
            }

            return new List<LocalVideo>();
        }

        /// <summary>
        /// 获取所有有价值的视频的分类
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<VideoCategory>> GetValuableVideoCategories()
        {
            // Same split as GetUploadVideos: null on an exception, an empty list when the reply
            // does not convert. Creation times are converted to local time.
            try
            {
                using (var request = MessagePool.GetMessage<FindValuableVideoCategoriesRequest2>())
                {
                    request.UserId = _accountId;
                    var result = await _clientLeaf.SendAsync(request);
                    var findVideoCategoriesResult = FindVideoCategoriesResult.Convert(result);
                    if (findVideoCategoriesResult != null)
                    {
                        return findVideoCategoriesResult.VideoCategories.Select(x => new VideoCategory
                        {
                            Id = x.Id,
                            Name = x.Name,
                            CreateTime = x.CreateTime.ToLocalTime()
                        }).ToList();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetValuableVideoCategories error：{e}");
                return null;
            }

            return new List<VideoCategory>();
        }

        /// <summary>
        /// 改变课程视频状态 
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="liveMode"></param>
        /// <param name="isActive"></param>
        /// <returns></returns>
        public async Task<bool> ChangeCourseLiveActiveAsync(string courseId, LiveMode liveMode, bool isActive)
        {
            // Returns false without sending when Initialize has not run, Dispose has run, or the
            // leaf reports it is offline, so after Dispose this method returns false without
            // entering the catch.
            try
            {
                if (_clientLeaf != null && _clientLeaf.Online)
                {
                    Logger.WriteLineInfo($"ChangeCourseLiveActiveAsync courseId:{courseId},LiveMode:{liveMode},isActive:{isActive}");
                        using (var request = MessagePool.GetMessage<ChangeLiveActiveRequest>())
                        {
                            request.CourseId = courseId;
                        request.LiveMode = liveMode;
                            request.IsActive = isActive;
                            var result = await _clientLeaf.SendAsync(request);
                            var resultMessage = ResultMessage.Convert(result);
                            if (resultMessage != ResultMessage.None)
                            {
                                if (resultMessage == CCR.OK)
                                {
                                Logger.WriteLineInfo($"ChangeCourseLiveActiveAsync Result:true");
                                return true;
                            }
                            }

                        // A missing code or any code other than OK is logged with the raw reply
                        // before the method falls through to false.
                        Logger.WriteLineInfo($"ChangeCourseLiveActiveAsync Result:{result}");
                    }
                    }
                }
            catch (Exception e)
                {
                Logger.WriteLineError($"ChangeCourseLiveActive error：{e}");
                }

            return false;
            }

        /// <summary>
        /// Synchronous counterpart for one terminal source. It keeps the same null and Online
        /// guard, but the request carries the data source type, terminal id and switch flag, and
        /// Send blocks until the reply arrives. Returns true only on CCR.OK.
        /// </summary>
        public bool ChangeCourseTerminalLiveActive(string courseId, LiveDataSourceType dataSourceType, string terminalId,
            bool isActive, bool isSwitchTerminal)
        {
            try
            {
                if (_clientLeaf != null && _clientLeaf.Online)
                {
                    Logger.WriteLineInfo($"ChangeCourseTerminalLiveActive courseId:{courseId},LiveDataSourceType:{dataSourceType}, terminalID:{terminalId}, isActive:{isActive}");
                    using (var request = MessagePool.GetMessage<ChangeTerminalLiveActiveRequest>())
                    {
                        request.CourseId = courseId;
                        request.LiveDataSourceType = dataSourceType;
                        request.TerminalId = terminalId;
                        request.IsActive = isActive;
                        request.IsSwitchTerminal = isSwitchTerminal;
                        var result = _clientLeaf.Send(request);
                        var resultMessage = ResultMessage.Convert(result);
                        if (resultMessage != ResultMessage.None)
                        {
                            if (resultMessage == CCR.OK)
                            {
                                Logger.WriteLineInfo($"ChangeCourseTerminalLiveActive Result:true");
                                return true;
                            }
                        }

                        Logger.WriteLineInfo($"ChangeCourseTerminalLiveActive Result:{result}");
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"ChangeCourseLiveActive error：{e}");
            }

            return false;
        }

        /// <summary>
        /// No null or Online guard here: after Dispose the null leaf throws inside the try, and the
        /// catch turns that into false.
        /// </summary>
        public async Task<bool> ChangeTerminalAsync(string courseId, string terminalId)
        {
            try
            {
                using (var request = MessagePool.GetMessage<ChangeTerminalRequest>())
                {
                    request.CourseId = courseId;
                    request.TerminalId = terminalId;
                    var result = await _clientLeaf.SendAsync(request);
                    var resultMessage = ResultMessage.Convert(result);
                    if (resultMessage != ResultMessage.None)
                    {
                        if (resultMessage == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"ChangeTerminalAsync error：{e}");
            }

            return false;
        }

        /// <summary>
        /// A null or empty courseId returns false before any pooled message is taken. The account
        /// is sent as TeacherId, and only CCR.OK yields true.
        /// </summary>
        public async Task<bool> LeaveClass(string courseId)
        {
            try
            {
                if (string.IsNullOrEmpty(courseId))
                    return false;
                using (var request = MessagePool.GetMessage<LeaveClassRequest>())
                {
                    request.CourseId = courseId;
                    request.TeacherId = _accountId;
                    var result = await _clientLeaf.SendAsync(request);
                    var resultMessage = ResultMessage.Convert(result);
                    if (resultMessage != ResultMessage.None)
                    {
                        if (resultMessage == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"LeaveClass error：{e}");
            }

            return false;
        }

        /// <summary>
        /// 报名课程
        /// </summary>
        public async Task<CourseResult> SubscribeCourseAsync(string courseId)
        {
            // Signs the account up as a student. Codes are checked in the order
            // CourseAlreadyStarted, CourseSignedUpDeadlineHasBeenUp, DuplicatedName, OK. A null
            // reply or any other code gives Fail, and InvalidOperationException gives
            // NetworkDisconnection.
            try
            {
                using (var request = MessagePool.GetMessage<SignUpCourseRequest>())
                {
                    request.CourseId = courseId;
                    request.StudentId = _accountId;
                    var result = await _clientLeaf.SendAsync(request);
                    if (result != null)
                    {
                        var resultMessage = ResultMessage.Convert(result);
                        if (resultMessage != ResultMessage.None)
                        {
                            if (resultMessage == CCR.CourseAlreadyStarted)
                            {
                                return CourseResult.CourseAlreadyStarted;
                            }

                            if (resultMessage == CCR.CourseSignedUpDeadlineHasBeenUp)
                            {
                                return CourseResult.CourseSignedUpDeadlineHasBeenUp;
                            }

                            if (resultMessage == CCR.DuplicatedName)
                            {
                                return CourseResult.DuplicatedName;
                            }

                            if (resultMessage == CCR.OK)
                            {
                                return CourseResult.Success;
                            }
                        }
                    }
                }
            }
            catch (InvalidOperationException exception)
            {
                Logger.WriteLineError($"Sign up course error：{exception}");
                return CourseResult.NetworkDisconnection;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Sign up course error：{e}");
            }

            return CourseResult.Fail;
        }

        /// <summary>
        /// 取消报名课程
        /// </summary>
        public async Task<CourseResult> UnSubscribeCourseAsync(string courseId)
        {
            // Only CourseAlreadyStarted and OK are mapped; for example a deadline code, which
            // SubscribeCourseAsync recognises, would come back from here as Fail.
            try
            {
                using (var request = MessagePool.GetMessage<CancelSignedUpCourseRequest>())
                {
                    request.CourseId = courseId;
                    request.StudentId = _accountId;
                    var result = await _clientLeaf.SendAsync(request);
                    if (result != null)
                    {
                        var resultMessage = ResultMessage.Convert(result);
                        if (resultMessage != ResultMessage.None)
                        {
                            if (resultMessage == CCR.CourseAlreadyStarted)
                            {
                                return CourseResult.CourseAlreadyStarted;
                            }

                            if (resultMessage == CCR.OK)
                            {
                                return CourseResult.Success;
                            }
                        }
                    }
                }
            }
            catch (InvalidOperationException exception)
            {
                Logger.WriteLineError($"cancel Sign up course error：{exception}");
                return CourseResult.NetworkDisconnection;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Cancel sign up course error：{e}");
            }

            return CourseResult.Fail;
        }

        /// <summary>
        /// An empty id short-circuits to false as in LeaveClass, and the request carries only the
        /// course id. ConvertCourseMessageToEntity separately reads a StartInAdvance flag from
        /// course messages to show a started course to students before its start time.
        /// </summary>
        public async Task<bool> StartCourseInAdvance(string courseId)
        {
            try
            {
                if (string.IsNullOrEmpty(courseId))
                    return false;
                using (var request = MessagePool.GetMessage<StartCourseInAdvanceRequest>())
                {
                    request.CourseId = courseId;
                    var result = await _clientLeaf.SendAsync(request);
                    var resultMessage = ResultMessage.Convert(result);
                    if (resultMessage != ResultMessage.None)
                    {
                        if (resultMessage == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Start Course In Advance error：{e}");
            }

            return false;
        }

        /// <summary>
        /// Builds the display entity and rewrites State for the viewer, while RealState keeps the
        /// server value. Teacher view: NotStarted becomes Approved, NoApproval or RejectApproval
        /// from ApplyState, Started becomes Offline when the teacher is offline, and Overdue
        /// becomes HasEnded. Student view: Overdue becomes HasEnded, and Started is shown only once
        /// the local start time has passed or the course was started in advance.
        /// </summary>
        private LocalCourse ConvertCourseMessageToEntity(CourseMessage2 courseMessage, bool isTeacher)
        {
            var courseState = courseMessage.State;
            // Converted once and used both for the student start-time check and for the entity's
            // StarTime, so the comparison with DateTime.Now happens in local time.
            var starTime = courseMessage.StarTime.ToLocalTime();
            if (isTeacher)
            {
                if (courseState == CourseState.NotStarted)
                {
                    // Example for a teacher: server NotStarted with ApplyState Reject shows
                    // RejectApproval; an ApplyState outside the three cases leaves NotStarted.
                    switch (courseMessage.ApplyState)
                    {
                        case ApplyState.Passed:
                            courseState = CourseState.Approved;
                            break;
                        case ApplyState.NoApproval:
                            courseState = CourseState.NoApproval;
                            break;
                        case ApplyState.Reject:
                            courseState = CourseState.RejectApproval;
                            break;
                    }
                }
                else if (courseState == CourseState.Started)
                {
                    //如果课程为开课状态，且老师离线
                    if (courseMessage.TeacherState == TeacherState.OffLine)
                    {
                        // The teacher's presence is checked only for Started; this matches the
                        // Offline state that OnMessageArrived raises when a live-state push
                        // reports the teacher offline.
                        courseState = CourseState.Offline;
                    }
                }
                else if (courseState == CourseState.Overdue)
                {
                    courseState = CourseState.HasEnded;
                }
            }
            else
            {
                // Example for a student: server State Started, start 10:00 local, now 09:50,
                // StartInAdvance false gives NotStarted; at 10:00 or later, or with StartInAdvance
                // true, it gives Started. States other than Started, HasEnded and Overdue pass
                // through unchanged.
                if (courseState != CourseState.HasEnded && courseState != CourseState.Overdue)
                {
                    if (courseMessage.State == CourseState.Started)
                    {
                        if (courseMessage.StartInAdvance || starTime <= DateTime.Now)
                        {
                            courseState = CourseState.Started;
                        }
                        else
                        {
                            courseState = CourseState.NotStarted;
                        }
                    }
                }
                else if (courseState == CourseState.Overdue)
                {
                    courseState = CourseState.HasEnded;
                }
            }

            // Teacher fields are read from TeacherMessage, which must be non-null; a null one
            // throws here and the caller's catch discards the result, which is an empty list for
            // GetAppliedCourses and null for GetCourseById.
            var course = new LocalCourse
            {
                Id = courseMessage.Id,
                Name = courseMessage.Name,
                Information = courseMessage.Information,
                Price = courseMessage.Price,
                State = courseState,
                RealState = courseMessage.State,
                StarTime = starTime,
                Duration = courseMessage.Duration,
                Deadline = courseMessage.Deadline.ToLocalTime(),
                ApplyState = courseMessage.ApplyState,
                TeacherId = courseMessage.TeacherMessage.TeacherId,
                ChatTableId = courseMessage.ConversationId,
                Poster = courseMessage.Poster,
                TeacherState = courseMessage.TeacherState,
                HasStartInAdvance = courseMessage.StartInAdvance,
                LiveDataSourceType = courseMessage.LiveDataSourceType,
                TerminalId = courseMessage.TerminalId,
                CreateTime = courseMessage.CreateTime,
                CourseAvailability = courseMessage.CourseAvailability,
                CurrencyType = courseMessage.CurrencyType,
                IsPaid = courseMessage.IsPaid,
                Teacher = new TeacherInfo
                {
                    Id = courseMessage.TeacherMessage.TeacherId,
                    Name = courseMessage.TeacherMessage.TeacherName,
                    NickName = courseMessage.TeacherMessage.NickName,
                    FullName = courseMessage.TeacherMessage.FullName,
                    SmallAvatar = courseMessage.TeacherMessage.SmallAvatar,
                    Introduction = courseMessage.TeacherMessage.Introduction
                }
            };
            // Channel activity depends on the viewer: a teacher sees the server's IsActive flag,
            // while a student sees it only when the displayed state is Started, so in the example
            // above every channel reads inactive until 10:00. Unknown descriptions are skipped and
            // a repeated description overwrites the earlier entry.
            foreach (var data in courseMessage.ChannelDatas)
            {
                var isActive = false;
                if (isTeacher)
                {
                    isActive = data.IsActive;
                }
                else
                {
                    if (courseState == CourseState.Started)
                    {
                        isActive = data.IsActive;
                    }
                }

                switch (data.Description)
                {
                    case ChannelDescription.DeskChannel:
                        course.ScreenChannel = new ChannelInfo(data.Id, data.UpLoadUrl,
                            data.DownLoadUrl, data.Description, isActive);
                        break;
                    case ChannelDescription.CameraChannel:
                        course.CameraChannel = new ChannelInfo(data.Id, data.UpLoadUrl,
                            data.DownLoadUrl, data.Description, isActive);
                        break;
                    case ChannelDescription.TerminalChannel:
                        course.TerminalChannel = new ChannelInfo(data.Id, data.UpLoadUrl,
                            data.DownLoadUrl, data.Description, isActive);
                        break;
                }
            }

            return course;
        }

        /// <summary>
        /// Reverses Initialize; unsubscribing stops pushed notifications from reaching this
        /// instance. Afterwards, request methods without the null check throw inside their try
        /// blocks and return their failure value.
        /// </summary>
        public void Dispose()
        {
            _accountId = string.Empty;
            if (_clientLeaf != null)
                _clientLeaf.MessageArrived -= OnMessageArrived;
            _clientLeaf = null;
        }

        /// <summary>
        /// Virtual raiser so a subclass can extend or replace how terminal live-state changes reach
        /// subscribers.
        /// </summary>
        protected virtual void OnCourseTerminalLiveActiveChanged(CourseTerminalLiveActiveChangedArgs e)
        {
            CourseTerminalLiveActiveChanged?.Invoke(this, e);
        }

        /// <summary>
        /// 创建订单
        /// </summary>
        /// <param name="commodity"></param>
        /// <param name="commodityId"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public async Task<OrderFormInfo> CreateOrderForm(Commodity commodity, string commodityId, string name)
        {
            // Orders one unit of CommodityUnit.Lesson for the current account. The platform OS is
            // mapped one-to-one onto ClientOSType; any OS type outside Android, PC, IOS and Mac
            // throws before sending, and the catch turns that into a null result.
            try
            {
                using (var request = MessagePool.GetMessage<CreateOrderFormRequest2>())
                {
                    request.Name = name;
                    request.Commodity = commodity;
                    request.CommodityId = commodityId;
                    request.ConsumerId = _accountId;
                    request.Quantity = 1.0f;
                    request.CommodityUnit = CommodityUnit.Lesson;
                    var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                    switch (platformManager.OSType)
                    {
                        case OSType.Android:
                            request.ClientOSType = ClientOSType.Android;
                            break;
                        case OSType.PC:
                            request.ClientOSType = ClientOSType.PC;
                            break;
                        case OSType.IOS:
                            request.ClientOSType = ClientOSType.IOS;
                            break;
                        case OSType.Mac:
                            request.ClientOSType = ClientOSType.Mac;
                            break;
                        default:
                            throw new Exception("CreateOrderForm fail:Unknown OSType");
                    }
                    // This is the only request here that passes a second argument, 20000, to
                    // SendAsync.
                    var resultMessage = await _clientLeaf.SendAsync(request, 20000);
                    var result = CreateOrderFormSuccess2.Convert(resultMessage);
                    if (result != null)
                    {
                        // Each payment method becomes a PaymentUrl carrying its compact-URL flag;
                        // currency, total amount, Referer and CallbackRegexStr are passed through
                        // unchanged.
                        return new OrderFormInfo(result.Id, commodity, commodityId, result.CurrencyType,
                            result.TotalAmount, result.PaymentUrls.Select(x => new PaymentUrl(x.PaymentMethod, x.Url, x.IsCompactUrl)).ToList(),
                            result.Referer, result.CallbackRegexStr);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Start Course In Advance error：{e}");
            }

            return null;
        }

        /// <summary>
        /// 刷新支付结果
        /// </summary>
        /// <param name="commodity"></param>
        /// <param name="commodityId"></param>
        /// <returns></returns>
        public async Task<OrderFormPaySuccessedArgs> RefreshPayResult(Commodity commodity, string commodityId)
        {
            // Looks up the order for this commodity and account and returns the same args type
            // that OrderFormPaySuccessed carries, so a pushed notification and a looked-up result
            // can be handled by one piece of code. The args are returned whatever PaymentState the
            // order reports; null comes back when the reply does not convert or anything throws.
            try
            {
                using (var request = MessagePool.GetMessage<FindOrderFormRequest>())
                {
                    request.Commodity = commodity;
                    request.CommodityId = commodityId;
                    request.ConsumerId = _accountId;
                    var resultMessage = await _clientLeaf.SendAsync(request);
                    var result = FindOrderFormResult.Convert(resultMessage);
                    if (result != null)
                    {
                        return new OrderFormPaySuccessedArgs(result.Id, result.Commodity, result.CommodityId, result.ConsumerId,
                            result.PaymentState);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Start Course In Advance error：{e}");
            }

            return null;
        }

        /// <summary>
        /// Raised only from OnMessageArrived, and only for orders whose ConsumerId equals this
        /// account.
        /// </summary>
        public event EventHandler<OrderFormPaySuccessedArgs> OrderFormPaySuccessed;

        protected virtual void OnOrderFormPaySuccessed(OrderFormPaySuccessedArgs e)
        {
            OrderFormPaySuccessed?.Invoke(this, e);
        }

        /// <summary>
        /// 获取课程用户协议
        /// </summary>
        /// <returns></returns>
        public async Task<string> GetCourseAgreementUrl()
        {
            // Asks for the agreement of type "Course" in the current UI language; returns null
            // when the reply does not convert or anything throws.
            try
            {
                using (var request = MessagePool.GetMessage<GetAgreementUrlRequest>())
                {
                    request.AgreementType = "Course";
                    request.Language = TranslateHelper.CurrentLanguage;
                    var resultMessage = await _clientLeaf.SendAsync(request);
                    var result = GetAgreementUrlResult.Convert(resultMessage);
                    if (result != null)
                    {
                        return result.Url;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Start Course In Advance error：{e}");
            }

            return null;
        }

        /// <summary>
        /// Records that the account browsed an item. Send blocks until it returns, but its reply is
        /// discarded and failures are only logged, so the caller gets no signal either way.
        /// </summary>
        public void CreateBrowseTrainingRecord(string id, TrainingType type)
        {
            try
            {
                using (var request = MessagePool.GetMessage<BrowseTrainingRequest>())
                {
                    request.UserId = _accountId;
                    request.ItemId = id;
                    request.TrainingType = type;
                    _clientLeaf.Send(request);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Start Course In Advance error：{e}");
            }
        }
    }
}
