/*
 * Client-side training and course manager that turns each call into a request message sent over a
 * ClientLeaf connection, and turns pushed server notifications into .NET events. Initialize must
 * run first: it stores the account id used as teacher, student, consumer or user id in many
 * requests, and subscribes OnMessageArrived to the leaf; Dispose undoes both. Each request method
 * takes a pooled request from MessagePool, fills it, sends it with a timeout argument, and tries
 * to convert the reply into a success type or a ResultMessage code, which it maps onto a
 * CourseResult or similar value. Each request method catches exceptions, logs them and returns a
 * default. Course replies pass through ConvertCourseMessageToEntity, which turns UTC times into
 * local ones and rewrites the displayed state depending on whether the caller is a teacher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.OrderForm;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.Models;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Account;
using Alsaren.vCloud.Protocol.Messages.Client.Education.MicroClass;
using Alsaren.vCloud.Protocol.Messages.Client.OrderForm;
using Alsaren.vCloud.Protocol.Messages.Client.Training;
using Alsaren.vCloud.Protocol.Messages.Client.Training.Video;
using Alsaren.vCloud.Protocol.Messages.Live;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    /// <summary>
    /// Implements ITraining over a single ClientLeaf. Until Initialize runs, _clientLeaf is null,
    /// so each request method throws inside its own try block and returns its failure value instead
    /// of sending anything.
    /// </summary>
    public class Training : ITraining
    {
        /// <summary>
        /// Account id of the signed-in user, set by Initialize and cleared to an empty string by
        /// Dispose. It is sent as teacher, student, consumer or user id, and it is compared with
        /// ConsumerId so that only this user's payment notifications are raised.
        /// </summary>
        string _accountId = null;
        /// <summary>
        /// Connection that carries every request and whose MessageArrived event feeds
        /// OnMessageArrived. It is null before Initialize and after Dispose.
        /// </summary>
        ClientLeaf _clientLeaf = null;

        #region Event
        #region CourseStateChanged
        /// <summary>
        /// Raised by OnMessageArrived, with this instance as sender, for each
        /// CourseStateChangedNotification. It carries the course id and the server's new state, and
        /// the state is also written to the log.
        /// </summary>
        public event EventHandler<CourseStateChangedArgs> CourseStateChanged;
        #endregion
        #region AllSpeakingStateChanged
        /// <summary>
        /// Raised for each AllIsNoSpeakingNotification with the course id and whether everyone is
        /// muted. Unlike most notifications handled here, this one is not logged.
        /// </summary>
        public event EventHandler<AllSpeakingStateChangedArgs> AllSpeakingStateChanged;
        #endregion
        #region SignedUpStateChanged
        /// <summary>
        /// Raised for every SignedUpNotification, whichever student it concerns: the student id is
        /// passed to handlers and not compared with _accountId.
        /// </summary>
        public event EventHandler<SignUpStateChangedArgs> SignedUpStateChanged;
        #endregion
        #region CourseTerminalChanged
        public event EventHandler<CourseChannelChangedArgs> CourseTerminalChanged;
        #endregion
        #region TeacherHasLeft
        public event EventHandler<string> TeacherHasLeft;
        #endregion
        #region OrderFormPaySuccessed
        /// <summary>
        /// Raised through the virtual OnOrderFormPaySuccessed, and only for pay-success
        /// notifications whose ConsumerId equals _accountId.
        /// </summary>
        public event EventHandler<OrderFormPaySuccessedArgs> OrderFormPaySuccessed;
        #endregion
        #region CourseNoticeChanged
        public event EventHandler<CourseNoticeChangedArgs> CourseNoticeChanged;
        #endregion 
        #region TrainingMeetingShareViewNotificationArrived
        /// <summary>
        /// Raised with a null sender, not this instance, by
        /// HandleTrainingMeetingShareViewNotification. The meeting-changed and hang-up events below
        /// are raised the same way.
        /// </summary>
        public event EventHandler<TrainingMeetingShareViewNotification> TrainingMeetingShareViewNotificationArrived;
        #endregion

        #region TrainingMeetingChangedNotificationArrived
        public event EventHandler<TrainingMeetingChangedNotification> TrainingMeetingChangedNotificationArrived;
        #endregion

        #region MeetingHangupNotificationArrived
        public event EventHandler<MeetingHangupNotification> MeetingHangupNotificationArrived;
        #endregion

        #region TerminalStateChanged
        /// <summary>
        /// Carries the LiveStates value from a TerminalStateNotification directly as the event
        /// argument, with no args wrapper class.
        /// </summary>
        public event EventHandler<LiveStates> TerminalStateChanged;
        #endregion

        #endregion
        #region Initialize
        /// <summary>
        /// Must be called before any request: it stores the account id and subscribes to the leaf.
        /// Calling it again adds another subscription, so each notification event would then fire
        /// once per subscription, while Dispose removes only one.
        /// </summary>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _accountId = accountId;
            _clientLeaf = clientLeaf;
            // From here on, notifications can arrive at any time. Event handlers run synchronously
            // on whichever thread the leaf raises MessageArrived on.
            _clientLeaf.MessageArrived += OnMessageArrived;
        }
        #endregion

        #region OnMessageArrived
        /// <summary>
        /// Tries every known notification type against the same message, each in its own if rather
        /// than an else-if chain, and treats a null from Convert as "not this type". Nothing here
        /// catches exceptions, so an exception thrown by an event handler propagates back to the
        /// leaf's MessageArrived invocation.
        /// </summary>
        private void OnMessageArrived(object sender, Message e)
        {
            CourseStateChangedNotification changedNotification = CourseStateChangedNotification.Convert(e);
            if (changedNotification != null)
            {
                CourseStateChanged?.Invoke(this, new CourseStateChangedArgs(changedNotification.CourseId, changedNotification.State));

                Logger.WriteLineInfo($"Training:CourseStateChangedNotification:{changedNotification.State}");
            }

            // Copies the three fields out before raising the event, so handlers receive the course
            // id, the student id and the new signed-up flag as plain values.
            SignedUpNotification signedUpNotification = SignedUpNotification.Convert(e);
            if (signedUpNotification != null)
            {
                string courseId = signedUpNotification.CourseId;
                string studentId = signedUpNotification.StudentId;
                bool isSignedUp = signedUpNotification.IsSignedUp;
                SignedUpStateChanged?.Invoke(this, new SignUpStateChangedArgs(courseId, studentId,isSignedUp));

                Logger.WriteLineInfo("Training:SignedUpNotification");
            }

            OrderFormPaySuccessNotification orderFormPaySuccessNotification = OrderFormPaySuccessNotification.Convert(e);
            // Payment notifications are filtered by consumer. For example, with _accountId "A", a
            // notification for consumer "B" raises nothing and writes nothing to the log.
            if (orderFormPaySuccessNotification != null && orderFormPaySuccessNotification.ConsumerId == _accountId)
            {
                // Goes through the virtual raise method instead of invoking the event directly, so
                // a subclass override also sees these notifications.
                OnOrderFormPaySuccessed(new OrderFormPaySuccessedArgs(orderFormPaySuccessNotification.Id, orderFormPaySuccessNotification.Commodity, orderFormPaySuccessNotification.CommodityId, orderFormPaySuccessNotification.ConsumerId, orderFormPaySuccessNotification.PaymentState));

                Logger.WriteLineInfo("Training:OrderFormPaySuccessNotification");
            }

            // Forwards the course id and the new notice text. UpdateCourseNoticeAsync does not
            // raise this event itself, so the event reflects server pushes only.
            CourseNoticeChangedNotification courseNoticeChangedNoticication = CourseNoticeChangedNotification.Convert(e);
            if (courseNoticeChangedNoticication != null)
            {
                CourseNoticeChanged?.Invoke(this, new CourseNoticeChangedArgs(courseNoticeChangedNoticication.CourseId, courseNoticeChangedNoticication.CourseNotice));

                Logger.WriteLineInfo("Training:CourseNoticeChangedNotification");
            }

            AllIsNoSpeakingNotification allIsNoSpeakingNotification = AllIsNoSpeakingNotification.Convert(e);
            if (allIsNoSpeakingNotification != null)
            {
                string courseId = allIsNoSpeakingNotification.CourseId;
                bool isAllNoSpeaking = allIsNoSpeakingNotification.IsAllNoSpeaking;
                AllSpeakingStateChanged?.Invoke(this, new AllSpeakingStateChangedArgs(courseId, isAllNoSpeaking));
            }

            // The three meeting notifications are each handed to a private helper that logs the
            // notification and raises its event with a null sender.
            TrainingMeetingShareViewNotification trainingMeetingShareViewNotification = TrainingMeetingShareViewNotification.Convert(e);
            if (trainingMeetingShareViewNotification != null)
            {
                HandleTrainingMeetingShareViewNotification(trainingMeetingShareViewNotification);
            }

            TrainingMeetingChangedNotification trainingMeetingChangedNotification = TrainingMeetingChangedNotification.Convert(e);
            if (trainingMeetingChangedNotification != null)
            {
                HandleTrainingMeetingChangedNotification(trainingMeetingChangedNotification);
            }

            MeetingHangupNotification meetingHangupNotification = MeetingHangupNotification.Convert(e);
            if (meetingHangupNotification != null)
            {
                HandleMeetingHangupNotification(meetingHangupNotification);
            }

            // The terminal state is forwarded and then logged with its value, in that order, so
            // the log line appears only after the handlers return.
            TerminalStateNotification teminalStateNotification = TerminalStateNotification.Convert(e);
            if (teminalStateNotification != null)
            {
                TerminalStateChanged?.Invoke(this, teminalStateNotification.State);
                Logger.WriteLineInfo($"Training TerminalStateNotification handled with state {teminalStateNotification.State}");

            }
        }
        #endregion

        #region ApplyCourseAsync
        /// <summary>
        /// Submits a new course built from the local course and maps the reply. ApplyCourseSuccess
        /// gives Success with the server's course and conversation ids plus CredentialCode. A
        /// ResultMessage of DuplicatedName or NoSupportApplyCourseMeeting gives that result. Any
        /// other reply, a missing reply, or an exception other than InvalidOperationException gives
        /// Fail with empty ids.
        /// </summary>
        public async Task<ApplyCourseResult> ApplyCourseAsync(LocalCourse course)
        {
            TeacherMessage teacherMessage = null;
            CourseMessage3 courseMessage = null;
            try
            {
                teacherMessage = MessagePool.GetMessage<TeacherMessage>();
                // The teacher id is always the current account, whatever course.Teacher holds;
                // only the name comes from the course. A null course.Teacher throws here, and the
                // method ends in Fail.
                teacherMessage.TeacherId = _accountId;
                teacherMessage.TeacherName = course.Teacher.Name;
                courseMessage = MessagePool.GetMessage<CourseMessage3>();
                // Id and ConversationId go out empty and the state is forced to NotStart. The real
                // ids are read back from ApplyCourseSuccess.
                courseMessage.Id = string.Empty;
                courseMessage.Name = course.Name;
                courseMessage.Information = course.Information;
                courseMessage.Price = course.Price;
                courseMessage.State = CourseState.NotStart;
                // Times go out in UTC. For example, a local StarTime of 10:00 at UTC+8 is sent as
                // 02:00, and ConvertCourseMessageToEntity converts it back with ToLocalTime when
                // courses are read.
                courseMessage.StarTime = course.StarTime.ToUniversalTime();
                courseMessage.Duration = course.Duration;
                courseMessage.Deadline = course.Deadline.ToUniversalTime();
                courseMessage.ApplyState = course.ApplyState;
                courseMessage.LiveDataSourceType = course.LiveDataSourceType;
                courseMessage.TerminalId = course.TerminalId;
                courseMessage.TeacherMessage = teacherMessage;
                courseMessage.ConversationId = string.Empty;
                courseMessage.Poster = course.Poster;
                // ToList copies the ids into a new list, so later edits to course.StudentIds do
                // not reach the message. A null StudentIds is sent as null.
                courseMessage.StudentIds = course.StudentIds?.ToList();
                courseMessage.CreateTime = course.CreateTime;
                courseMessage.CourseAvailability = course.CourseAvailability;
                using (ApplyCourseRequest1 request = MessagePool.GetMessage<ApplyCourseRequest1>())
                {
                    request.Course = courseMessage;
                    // The same timeout argument, 10000, is used by nearly every request in this
                    // class. A null reply skips all the checks below and ends in Fail.
                    Message result = await _clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        ApplyCourseSuccess applyCourseSuccess = ApplyCourseSuccess.Convert(result);
                        if (applyCourseSuccess != null)
                        {
                            return new ApplyCourseResult(applyCourseSuccess.CourseId, applyCourseSuccess.ConversationId, CourseResult.Success)
                            {
                                CredentialCode=applyCourseSuccess.CredentialCode
                            };
                        }
                        else
                        {
                            // Only two error codes are recognised here; a ResultMessage with any
                            // other code also ends in Fail.
                            ResultMessage resultMessage = ResultMessage.Convert(result);
                            if (null != resultMessage)
                            {
                                if (resultMessage == CCR.DuplicatedName)
                                {
                                    return new ApplyCourseResult(string.Empty, string.Empty, CourseResult.DuplicatedName);
                                }
                                else if (resultMessage == CCR.NoSupportApplyCourseMeeting)
                                {
                                    return new ApplyCourseResult(string.Empty, string.Empty, CourseResult.NoSupportApplyCourseMeeting);
                                }
                            }
                        }
                    }
                }
            }
            catch (InvalidOperationException ioe)
            {
                // InvalidOperationException is the only exception type mapped to
                // NetworkDisconnection. Every other exception is logged and falls through to the
                // Fail result below.
                Logger.WriteLineError($"Apply Course error：{ioe}");
                return new ApplyCourseResult(string.Empty, string.Empty, CourseResult.NetworkDisconnection);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Apply Course error：{ex}");
            }
            return new ApplyCourseResult(string.Empty, string.Empty, CourseResult.Fail);
        }
        #endregion

        /// <summary>
        /// Builds the course message and maps results exactly as ApplyCourseAsync does, differing
        /// only in sending ApplyPassedCourseRequest1 and expecting ApplyPassedCourseSuccess. A
        /// change to the course fields has to be made in both methods.
        /// </summary>
        public async Task<ApplyCourseResult> ApplyPassedCourseAsync(LocalCourse course)
        {
            TeacherMessage teacherMessage = null;
            CourseMessage3 courseMessage = null;
            try
            {
                teacherMessage = MessagePool.GetMessage<TeacherMessage>();
                teacherMessage.TeacherId = _accountId;
                teacherMessage.TeacherName = course.Teacher.Name;
                courseMessage = MessagePool.GetMessage<CourseMessage3>();
                courseMessage.Id = string.Empty;
                courseMessage.Name = course.Name;
                courseMessage.Information = course.Information;
                courseMessage.Price = course.Price;
                courseMessage.State = CourseState.NotStart;
                courseMessage.StarTime = course.StarTime.ToUniversalTime();
                courseMessage.Duration = course.Duration;
                courseMessage.Deadline = course.Deadline.ToUniversalTime();
                courseMessage.ApplyState = course.ApplyState;
                courseMessage.LiveDataSourceType = course.LiveDataSourceType;
                courseMessage.TerminalId = course.TerminalId;
                courseMessage.TeacherMessage = teacherMessage;
                courseMessage.ConversationId = string.Empty;
                courseMessage.StudentIds = course.StudentIds?.ToList();
                courseMessage.Poster = course.Poster;
                courseMessage.CreateTime = course.CreateTime;
                courseMessage.CourseAvailability = course.CourseAvailability;
                using (ApplyPassedCourseRequest1 request = MessagePool.GetMessage<ApplyPassedCourseRequest1>())
                {
                    request.Course = courseMessage;
                    Message result = await _clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        ApplyPassedCourseSuccess applyPassedCourseSuccess = ApplyPassedCourseSuccess.Convert(result);
                        if (applyPassedCourseSuccess != null)
                        {
                            return new ApplyCourseResult(applyPassedCourseSuccess.CourseId, applyPassedCourseSuccess.ConversationId, CourseResult.Success)
                            {
                                CredentialCode=applyPassedCourseSuccess.CredentialCode
                            };
                        }
                        else
                        {
                            ResultMessage resultMessage = ResultMessage.Convert(result);
                            if (null != resultMessage)
                            {
                                if (resultMessage == CCR.DuplicatedName)
                                {
                                    return new ApplyCourseResult(string.Empty, string.Empty, CourseResult.DuplicatedName);
                                }
                                else if (resultMessage == CCR.NoSupportApplyCourseMeeting)
                                {
                                    return new ApplyCourseResult(string.Empty, string.Empty, CourseResult.NoSupportApplyCourseMeeting);
                                }
                            }
                        }
                    }
                }

            }
            catch (InvalidOperationException ioe)
            {
                Logger.WriteLineError($"Apply Course error：{ioe}");
                return new ApplyCourseResult(string.Empty, string.Empty, CourseResult.NetworkDisconnection);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Apply Course error：{ex}");
            }

            return new ApplyCourseResult(string.Empty, string.Empty, CourseResult.Fail);
        }

        #region UpdateCourseAsync
        /// <summary>
        /// Sends the full course, keeping its own Id and current State, and returns Success only
        /// when the reply is a ChangeCourseInfoSuccess with IsSuccessed true. On success it also
        /// writes the returned CredentialCode into the caller's course object.
        /// </summary>
        public async Task<CourseResult> UpdateCourseAsync(LocalCourse course)
        {
            TeacherMessage teacherMessage = null;
            CourseMessage courseMessage = null;
            try
            {
                teacherMessage = MessagePool.GetMessage<TeacherMessage>();
                teacherMessage.TeacherId = _accountId;
                teacherMessage.TeacherName = course.Teacher.Name;
                // Uses CourseMessage here, while both apply methods build a CourseMessage3.
                courseMessage = MessagePool.GetMessage<CourseMessage>();
                courseMessage.Id = course.Id;
                courseMessage.Name = course.Name;
                courseMessage.Information = course.Information;
                courseMessage.Price = course.Price;
                courseMessage.State = course.State;
                courseMessage.StarTime = course.StarTime.ToUniversalTime();
                courseMessage.Duration = course.Duration;
                courseMessage.Deadline = course.Deadline.ToUniversalTime();
                courseMessage.ApplyState = course.ApplyState;
                courseMessage.LiveDataSourceType = course.LiveDataSourceType;
                courseMessage.TerminalId = course.TerminalId;
                courseMessage.TeacherMessage = teacherMessage;
                courseMessage.ConversationId = string.Empty;
                courseMessage.Poster = course.Poster;
                courseMessage.StudentIds = course.StudentIds?.ToList();
                courseMessage.CreateTime = course.CreateTime;
                courseMessage.CourseAvailability = course.CourseAvailability;
                using (ChangeCourseInfoRequest request = MessagePool.GetMessage<ChangeCourseInfoRequest>())
                {
                    request.Course = courseMessage;
                    Message result = await _clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        ChangeCourseInfoSuccess changeCourseInfoSuccess = ChangeCourseInfoSuccess.Convert(result);
                        // A success message with IsSuccessed false is not counted as success. The
                        // code then tries to read a ResultMessage from the same reply, and if no
                        // known code is found the result is Fail.
                        if (changeCourseInfoSuccess != null && changeCourseInfoSuccess.IsSuccessed)
                        {
                            // This is the only request method in this class that changes the
                            // object passed to it.
                            course.CredentialCode = changeCourseInfoSuccess.CredentialCode;
                            return CourseResult.Success;
                        }
                        else
                        {
                            // DuplicatedName, CourseAlreadyStarted and
                            // CourseHasApprovedOrInApproval are mapped one to one; any other code
                            // gives Fail.
                            ResultMessage resultMessage = ResultMessage.Convert(result);
                            if (null != resultMessage)
                            {
                                if (resultMessage == CCR.DuplicatedName)
                                {
                                    return CourseResult.DuplicatedName;
                                }
                                else if (resultMessage == CCR.CourseAlreadyStarted)
                                {
                                    return CourseResult.CourseAlreadyStarted;
                                }
                                else if (resultMessage == CCR.CourseHasApprovedOrInApproval)
                                {
                                    return CourseResult.CourseHasApprovedOrInApproval;
                                }
                            }
                        }
                    }
                }
            }
            catch (InvalidOperationException ioe)
            {
                Logger.WriteLineError($"Update Course error：{ioe}");
                return CourseResult.NetworkDisconnection;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Update Course error：{ex}");
            }
            return CourseResult.Fail;
        }
        #endregion

        #region DeleteCourseAsync
        /// <summary>
        /// The reply is only read as a ResultMessage: OK gives Success, CourseAlreadyStarted gives
        /// its own result, and anything else gives Fail.
        /// </summary>
        public async Task<CourseResult> DeleteCourseAsync(string courseId)
        {
            try
            {
                using (DeleteAppliedCoursesRequest request = MessagePool.GetMessage<DeleteAppliedCoursesRequest>())
                {
                    request.CourseId = courseId;
                    Message result = await _clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        ResultMessage resultMessage = ResultMessage.Convert(result);
                        if (null != resultMessage)
                        {
                            if (resultMessage == CCR.CourseAlreadyStarted)
                            {
                                return CourseResult.CourseAlreadyStarted;
                            }
                            else if (resultMessage == CCR.OK)
                            {
                                return CourseResult.Success;
                            }
                        }
                    }
                }
            }
            catch (InvalidOperationException ioe)
            {
                Logger.WriteLineError($"Delete Course error：{ioe}");
                return CourseResult.NetworkDisconnection;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Delete Course error：{ex}");
            }
            return CourseResult.Fail;
        }
        #endregion

        #region GetAppliedCourses
        /// <summary>
        /// Synchronous: the caller waits on Send until the reply arrives or the timeout is reached.
        /// It returns courses sorted by start time, newest first, or an empty list on any failure,
        /// so an empty result does not tell "no courses" apart from an error.
        /// </summary>
        public IEnumerable<LocalCourse> GetAppliedCourses(int pageIndex, int pageSize, string keyWord, IEnumerable<CourseFilter> filters)
        {
            try
            {
                Logger.WriteLineInfo("Start Get Applied Courses");
                // The teacher view is chosen by whether the filters contain CourseFilter.Course.
                // With that filter, an approved NotStart course is shown as Passed; without it,
                // the course keeps NotStart. A null filters throws inside Contains, and the method
                // returns the empty list.
                bool isTeacher = filters.Contains(CourseFilter.Course);
                using (FindCoursesByFilterRequest3 request = MessagePool.GetMessage<FindCoursesByFilterRequest3>())
                {
                    request.MemberId = _accountId;
                    request.PageIndex = pageIndex;
                    request.PageSize = pageSize;
                    request.KeyWord = keyWord;
                    request.CourseFilters = filters.ToList();
                    Message result = _clientLeaf.Send(request, 10000);
                    Logger.WriteLineInfo("End Get Applied Courses");
                    GetCoursesSuccess3 courses = GetCoursesSuccess3.Convert(result);
                    if (null != courses)
                    {
                        List<LocalCourse> localCourses = new List<LocalCourse>();
                        // Sorting uses the start times as they arrive in UTC, before each course
                        // is converted to local time.
                        IOrderedEnumerable<CourseMessage3> orderdCourseMessages = courses.Courses.OrderByDescending(c => c.StarTime);
                        foreach (CourseMessage3 c in orderdCourseMessages)
                        {
                            // Each course goes through the same state translation, using the
                            // single isTeacher flag worked out from the filters.
                            localCourses.Add(ConvertCourseMessageToEntity(c, isTeacher));
                        }
                        Logger.WriteLineInfo("End Convert Courses");
                        return localCourses;
                    }

                }

            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get Applied Courses error：{ex}");
            }
            return new List<LocalCourse>();
        }
        #endregion

        #region GetCourseById
        /// <summary>
        /// Returns null, not an empty course, when the reply is missing, is of another type, or an
        /// exception occurs. isTeacher selects the state translation in the same way as in
        /// GetAppliedCourses.
        /// </summary>
        public async Task<LocalCourse> GetCourseById(string courseId, bool isTeacher)
        {
            try
            {
                using (FindCourseByIdRequest1 request = MessagePool.GetMessage<FindCourseByIdRequest1>())
                {
                    request.UserId = _accountId;
                    request.CourseId = courseId;
                    Message result = await _clientLeaf.SendAsync(request, 10000);
                    FindCourseByIdResult1 findCourseByIdResult1 = FindCourseByIdResult1.Convert(result);
                    if (null != findCourseByIdResult1)
                    {
                        return ConvertCourseMessageToEntity(findCourseByIdResult1.Course, isTeacher);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get Course By Id error：{ex}");
            }
            return null;
        }
        #endregion

        #region EnterClassAsync

        /// <summary>
        /// First checks the reply for four refusal codes, then for an EnterClassResult. On success
        /// it builds a local group chat entry for the course's conversation; any other reply gives
        /// Fail.
        /// </summary>
        public async Task<CourseInfo> EnterClassAsync(string courseId)
        {
            try
            {
                using (EnterClassRequest request = MessagePool.GetMessage<EnterClassRequest>())
                {
                    request.CourseId = courseId;
                    request.AccountId = _accountId;
                    Message result = await _clientLeaf.SendAsync(request, 10000);
                    // A ResultMessage whose code is not one of the four checked below does not
                    // return here. Execution goes on to try EnterClassResult on the same reply,
                    // and in that case the method normally ends in Fail.
                    ResultMessage resultMessage = ResultMessage.Convert(result);
                    if (null != resultMessage)
                    {
                        if (resultMessage == CCR.CourseApplyNotPassed)
                        {
                            return new CourseInfo(CourseResult.CourseApplyNotPassed);
                        }
                        else if (resultMessage == CCR.StartTimeNotArrived)
                        {
                            return new CourseInfo(CourseResult.StartTimeNotArrived);
                        }
                        else if (resultMessage == CCR.CourseHasEnded)
                        {
                            return new CourseInfo(CourseResult.CourseHasEnded);
                        }
                        else if (resultMessage == CCR.CourseOverdue)
                        {
                            return new CourseInfo(CourseResult.CourseHasOverdue);
                        }
                    }
                    EnterClassResult enterClassResult = EnterClassResult.Convert(result);
                    if (enterClassResult != null)
                    {

                        // The chat entry is built in memory from the reply and marked as a course
                        // group, with LastUpdateTime set to the local time of entry. Its Id is the
                        // conversation id, not the course id.
                        LocalChatTable localChatTable = new LocalChatTable()
                        {
                            Id = enterClassResult.ConversationId,
                            Name = enterClassResult.ConversationName,
                            IsGroup = true,
                            MasterId = enterClassResult.MasterId,
                            LastUpdateTime = DateTime.Now,
                            IsCourse = true,
                        };
                        return new CourseInfo(CourseResult.Success, localChatTable);
                    }
                }
            }
            catch (InvalidOperationException ioe)
            {
                Logger.WriteLineError($"Enter Course error：{ioe}");
                return new CourseInfo(CourseResult.NetworkDisconnection);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Enter Courses error：{ex}");
            }
            return new CourseInfo(CourseResult.Fail);

        }
        #endregion

        #region StartCourseAsync
        /// <summary>
        /// Asks the server to start the course, with the current account as teacher. A
        /// StartCourseResult reply means BeforeCourseNotEnd and carries the course id from that
        /// reply, which can differ from the requested one. An OK code means Success with the
        /// requested id. The channel argument of CourseStartedInfo is null on every path.
        /// </summary>
        public async Task<CourseStartedInfo> StartCourseAsync(string courseId, ChannelDescription courseLiveMode)
        {
            try
            {
                using (StartCourseRequest request = MessagePool.GetMessage<StartCourseRequest>())
                {
                    request.CourseId = courseId;
                    request.TeacherId = _accountId;
                    request.CourseLiveMode = courseLiveMode;
                    Message result = await _clientLeaf.SendAsync(request, 10000);

                    StartCourseResult startCourseResult = StartCourseResult.Convert(result);
                    if (startCourseResult != null)
                    {
                        return new CourseStartedInfo(CourseResult.BeforeCourseNotEnd, null, startCourseResult.CourseId);
                    }
                    else
                    {
                        ResultMessage resultMessage = ResultMessage.Convert(result);
                        // The reply is read as a ResultMessage only when it is not a
                        // StartCourseResult; any code other than OK leads to Fail.
                        if (null != resultMessage && resultMessage == CCR.OK)
                        {
                            return new CourseStartedInfo(CourseResult.Success, null, courseId);
                        }
                    }
                }
            }
            catch (InvalidOperationException ioe)
            {
                Logger.WriteLineError($"Start Course error：{ioe}");
                return new CourseStartedInfo(CourseResult.NetworkDisconnection, null, courseId);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Start Courses error：{ex}");
            }
            return new CourseStartedInfo(CourseResult.Fail, null, courseId);
        }
        #endregion

        #region FinishCourseAsync
        /// <summary>
        /// The reply is converted straight from the awaited send. CourseNotStart and OK are mapped
        /// to results, and any other code or a missing reply gives Fail.
        /// </summary>
        public async Task<CourseResult> FinishCourseAsync(string courseId)
        {
            try
            {
                using (FinishCourseRequest request = MessagePool.GetMessage<FinishCourseRequest>())
                {
                    request.CourseId = courseId;
                    ResultMessage resultMessage = ResultMessage.Convert(await _clientLeaf.SendAsync(request, 10000));
                    if (resultMessage != null)
                    {
                        if (resultMessage == CCR.CourseNotStart)
                        {
                            return CourseResult.CourseNotStart;
                        }
                        else if (resultMessage == CCR.OK)
                        {
                            return CourseResult.Success;
                        }
                    }
                }
            }
            catch (InvalidOperationException ioe)
            {
                Logger.WriteLineError($"Finish Course error：{ioe}");
                return CourseResult.NetworkDisconnection;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Finish Courses error：{ex}");
            }
            return CourseResult.Fail;
        }
        #endregion

        #region GetCourseMembersAsync
        /// <summary>
        /// Fetches one page of members, starting at startIndex, and maps each one, using the
        /// default avatar when SmallAvatar has no bytes. On any failure it returns an empty list
        /// with a total of 0.
        /// </summary>
        public async Task<OnlineMembersInfo> GetCourseMembersAsync(string courseId, int startIndex, int pageSize)
        {
            try
            {
                using (FindCourseMembersRequest request = MessagePool.GetMessage<FindCourseMembersRequest>())
                {
                    request.CourseId = courseId;
                    request.StartIndex = startIndex;
                    request.PageSize = pageSize;
                    FindCourseMembersResult findCourseMembersResult = FindCourseMembersResult.Convert(await _clientLeaf.SendAsync(request, 10000));
                    if (findCourseMembersResult != null)
                    {
                        // The list holds only this page's members, while the second argument is
                        // the server's TotalCount, passed through unchanged for paging.
                        return new OnlineMembersInfo(findCourseMembersResult.CourseMembers.Select(s => new CourseChatMember
                        {
                            UserId = s.UserId,
                            Name = s.Name,
                            CourseRole = s.CourseRole,
                            IsNoSpeaking = s.IsNoSpeaking,
                            SmallAvatar = s.SmallAvatar.Any() ? s.SmallAvatar : LoadImageHelper.LoadDefaultUserAvatar()
                        }).ToList(), findCourseMembersResult.TotalCount);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetCourseChannelsAsync error：{ex}");
            }
            return new OnlineMembersInfo(new List<CourseChatMember>(), 0);
        }
        #endregion

        #region GetCourseOnLineMemberCount
        /// <summary>
        /// Synchronous count query. It returns 0 on failure, which cannot be told apart from a
        /// course with no members online.
        /// </summary>
        public int GetCourseOnLineMemberCount(string courseId)
        {
            try
            {
                using (FindCourseOnLineMemberCountRequest request = MessagePool.GetMessage<FindCourseOnLineMemberCountRequest>())
                {
                    request.CourseId = courseId;
                    FindCourseOnLineMemberCountResult findCourseOnLineMemberCountResult = FindCourseOnLineMemberCountResult.Convert(_clientLeaf.Send(request, 10000));
                    if (null != findCourseOnLineMemberCountResult)
                    {
                        return findCourseOnLineMemberCountResult.Count;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetCourseOnLineMemberIds error：{ex}");
            }
            return 0;
        }
        #endregion

        #region GetUploadVideos
        /// <summary>
        /// Synchronously fetches a page of the current user's videos in one category, converting
        /// their times to local. It returns null when an exception is caught and an empty list when
        /// the reply cannot be converted, so callers must handle both.
        /// </summary>
        public IEnumerable<LocalVideo> GetUploadVideos(int pageIndex, int pageSize, string keyWord, string categoryId)
        {
            try
            {
                using (FindVideosByUserIdRequest2 request = MessagePool.GetMessage<FindVideosByUserIdRequest2>())
                {
                    request.UserId = _accountId;
                    request.CategoryId = categoryId;
                    // Paging and keyword travel in a nested filter message attached to the
                    // request, not as fields on the request itself.
                    FindVideoFilterMessage videoMessage = MessagePool.GetMessage<FindVideoFilterMessage>();
                    videoMessage.Keyword = keyWord;
                    videoMessage.PageIndex = pageIndex;
                    videoMessage.PageSize = pageSize;
                    request.VideoFilter = videoMessage;
                    FindVideosByUserIdResult2 videosResult = FindVideosByUserIdResult2.Convert(_clientLeaf.Send(request, 10000));
                    if (null != videosResult)
                    {
                        // ToList runs the projection immediately, so the returned list holds
                        // finished LocalVideo objects rather than a deferred query over the reply.
                        return videosResult.VideoInfos.Select(s => new LocalVideo()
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
                            CurrencyType=s.CurrencyType,
                            Price=s.Price,
                            IsPaid=s.IsPaid
                        }).ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetUploadVideos error：{ex}");
                return null;
            }
            return new List<LocalVideo>();
        }

        /// <summary>
        /// Works like GetUploadVideos but is narrowed by a second category id, and its reply is
        /// read as the same FindVideosByUserIdResult2 type. Unlike GetUploadVideos, an exception
        /// here returns an empty list, not null.
        /// </summary>
        public IEnumerable<LocalVideo> GetSecoundUploadVideos(int pageIndex, int pageSize, string keyWord, string categoryId, string secoundCategoryId)
        {
            try
            {
                using (FindVideosBySecoundCategoryIdRequest request = MessagePool.GetMessage<FindVideosBySecoundCategoryIdRequest>())
                {
                    request.UserId = _accountId;
                    request.CategoryId = categoryId;
                    request.SecoundCategoryId = secoundCategoryId;
                    FindVideoFilterMessage videoMessage = MessagePool.GetMessage<FindVideoFilterMessage>();
                    videoMessage.Keyword = keyWord;
                    videoMessage.PageIndex = pageIndex;
                    videoMessage.PageSize = pageSize;
                    request.VideoFilter = videoMessage;
                    FindVideosByUserIdResult2 videosResult = FindVideosByUserIdResult2.Convert(_clientLeaf.Send(request, 10000));
                    if (null != videosResult)
                    {
                        return videosResult.VideoInfos.Select(s => new LocalVideo()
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
                            CurrencyType=s.CurrencyType,
                            Price=s.Price,
                            IsPaid=s.IsPaid
                        }).ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetSecoundUploadVideos error：{ex}");
            }
            return new List<LocalVideo>();
        }
        #endregion

        #region GetValuableVideoCategories
        /// <summary>
        /// Category creation times are converted to local. It returns null on an exception and an
        /// empty list when the reply cannot be converted.
        /// </summary>
        public async Task<IEnumerable<VideoCategory>> GetValuableVideoCategories()
        {
            try
            {
                using (FindValuableVideoCategoriesRequest2 request = MessagePool.GetMessage<FindValuableVideoCategoriesRequest2>())
                {
                    request.UserId = _accountId;
                    FindVideoCategoriesResult findVideoCategoriesResult = FindVideoCategoriesResult.Convert(await _clientLeaf.SendAsync(request, 10000));
                    if (null != findVideoCategoriesResult)
                    {
                        return findVideoCategoriesResult.VideoCategories.Select(x => new VideoCategory()
                        {
                            Id = x.Id,
                            Name = x.Name,
                            CreateTime = x.CreateTime.ToLocalTime()
                        }).ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetValuableVideoCategories error：{ex}");
                return null;
            }
            return new List<VideoCategory>();
        }
        #endregion

        #region GetValuableSecoundCategories
        /// <summary>
        /// Same mapping as GetValuableVideoCategories, but filtered by a parent category. Here an
        /// exception also returns an empty list.
        /// </summary>
        public async Task<IEnumerable<VideoCategory>> GetValuableSecoundCategories(string categoryId)
        {
            try
            {
                using (FindValuableSecoundCategoriesRequest request = MessagePool.GetMessage<FindValuableSecoundCategoriesRequest>())
                {
                    request.UserId = _accountId;
                    request.CategoryId = categoryId;
                    FindVideoSecoundCategoriesResult findVideoCategoriesResult = FindVideoSecoundCategoriesResult.Convert(await _clientLeaf.SendAsync(request, 10000));
                    if (null != findVideoCategoriesResult)
                    {
                        return findVideoCategoriesResult.VideoSecoundCategories.Select(x => new VideoCategory()
                        {
                            Id = x.Id,
                            Name = x.Name,
                            CreateTime = x.CreateTime.ToLocalTime()
                        }).ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetValuableVideoCategories error：{ex}");
            }
            return new List<VideoCategory>();
        }
        #endregion

        #region ChangeTerminalAsync

        /// <summary>
        /// Returns true only when the reply is a ResultMessage equal to OK. A missing reply,
        /// another code and an exception all give false.
        /// </summary>
        public async Task<bool> ChangeTerminalAsync(string courseId, string terminalId)
        {
            try
            {
                using (ChangeTerminalRequest request = MessagePool.GetMessage<ChangeTerminalRequest>())
                {
                    request.CourseId = courseId;
                    request.TerminalId = terminalId;
                    Message result = await _clientLeaf.SendAsync(request, 10000);
                    ResultMessage resultMessage = ResultMessage.Convert(result);
                    if (resultMessage != null && resultMessage == CCR.OK)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"ChangeTerminalAsync error：{ex}");
            }
            return false;
        }
        #endregion

        #region LeaveClassAsync

        /// <summary>
        /// Returns false without sending anything when courseId is null or empty. Otherwise it
        /// sends the current account as TeacherId and returns true only on OK.
        /// </summary>
        public async Task<bool> LeaveClass(string courseId)
        {
            try
            {
                // For example, LeaveClass("") returns false at once and logs nothing, because no
                // exception is involved.
                if (courseId == null || courseId == string.Empty)
                {
                    return false;
                }
                using (LeaveClassRequest request = MessagePool.GetMessage<LeaveClassRequest>())
                {
                    request.CourseId = courseId;
                    request.TeacherId = _accountId;
                    Message result = await _clientLeaf.SendAsync(request, 10000);
                    ResultMessage resultMessage = ResultMessage.Convert(result);
                    if (resultMessage != null && resultMessage == CCR.OK)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"LeaveClass error：{ex}");
            }
            return false;
        }
        #endregion

        #region SubscribeCourseAsync
        /// <summary>
        /// Signs the current account up as a student. CourseAlreadyStarted,
        /// CourseSignedUpDeadlineHasBeenUp, DuplicatedName and OK are mapped one to one; any other
        /// code or a missing reply gives Fail.
        /// </summary>
        public async Task<CourseResult> SubscribeCourseAsync(string courseId)
        {
            try
            {
                using (SignUpCourseRequest request = MessagePool.GetMessage<SignUpCourseRequest>())
                {
                    request.CourseId = courseId;
                    request.StudentId = _accountId;
                    Message result = await _clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        ResultMessage resultMessage = ResultMessage.Convert(result);
                        if (null != resultMessage)
                        {
                            if (resultMessage == CCR.CourseAlreadyStarted)
                            {
                                return CourseResult.CourseAlreadyStarted;

                            }
                            else if (resultMessage == CCR.CourseSignedUpDeadlineHasBeenUp)
                            {
                                return CourseResult.CourseSignedUpDeadlineHasBeenUp;
                            }
                            else if (resultMessage == CCR.DuplicatedName)
                            {
                                return CourseResult.DuplicatedName;
                            }
                            else if (resultMessage == CCR.OK)
                            {
                                return CourseResult.Success;
                            }
                        }
                    }
                }
            }
            catch (InvalidOperationException ioe)
            {
                Logger.WriteLineError($"Sign up course error：{ioe}");
                return CourseResult.NetworkDisconnection;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Sign up course error：{ex}");
            }
            return CourseResult.Fail;
        }
        #endregion
        #region UnSubscribeCourseAsync
        /// <summary>
        /// Cancels the current account's sign-up. Only CourseAlreadyStarted and OK are mapped;
        /// everything else gives Fail.
        /// </summary>
        public async Task<CourseResult> UnSubscribeCourseAsync(string courseId)
        {
            try
            {
                using (CancelSignedUpCourseRequest request = MessagePool.GetMessage<CancelSignedUpCourseRequest>())
                {
                    request.CourseId = courseId;
                    request.StudentId = _accountId;
                    Message result = await _clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        ResultMessage resultMessage = ResultMessage.Convert(result);
                        if (null != resultMessage)
                        {
                            if (resultMessage == CCR.CourseAlreadyStarted)
                            {
                                return CourseResult.CourseAlreadyStarted;

                            }
                            else if (resultMessage == CCR.OK)
                            {
                                return CourseResult.Success;
                            }
                        }
                    }
                }
            }
            catch (InvalidOperationException ioe)
            {
                Logger.WriteLineError($"cancel Sign up course error：{ioe}");
                return CourseResult.NetworkDisconnection;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Cancel sign up course error：{ex}");
            }
            return CourseResult.Fail;
        }
        #endregion
        #region ConvertCourseMessageToEntity
        /// <summary>
        /// Builds the LocalCourse used by callers. State is a display state derived from the server
        /// state, while RealState keeps the server's value unchanged. Teachers see approval
        /// progress in place of NotStart; for students, only PreStarted is rewritten.
        /// </summary>
        private LocalCourse ConvertCourseMessageToEntity(CourseMessage3 courseMessage, bool isTeacher)
        {
            CourseState state = courseMessage.State;
            DateTime localTime = courseMessage.StarTime.ToLocalTime();//把UTC时间，转成本地时间。

            if (isTeacher)
            {
                // Teacher example: a server NotStart course with ApplyState InApproval becomes
                // CheckedIn, with Pass becomes Passed, and with NotPass becomes NotPassed; any
                // other ApplyState leaves it as NotStart.
                if (state == CourseState.NotStart)
                {
                    switch (courseMessage.ApplyState)
                    {
                        case ApplyState.Pass:
                            state = CourseState.Passed;
                            break;
                        case ApplyState.InApproval:
                            state = CourseState.CheckedIn;
                            break;
                        case ApplyState.NotPass:
                            state = CourseState.NotPassed;
                            break;
                    }
                }
                else if (state == CourseState.Deadline)
                {
                    // A Deadline course whose teacher is NotOnLine is shown to the teacher as
                    // Suspended; with the teacher in any other state it stays Deadline.
                    if (courseMessage.TeacherState == TeacherState.NotOnLine)
                    {
                        state = CourseState.Suspended;
                    }
                }
                else if (state == CourseState.PreStarted)
                {
                    // PreStarted is shown as OnGoing to teachers here and to students below, so
                    // PreStarted never appears in State, only in RealState.
                    state = CourseState.OnGoing;
                }
            }
            else
            {
                // For students, only PreStarted changes. Every other state, Deadline included, is
                // kept exactly as the server sent it.
                switch (state)
                {
                    case CourseState.PreStarted:
                    case CourseState.OnGoing:
                        if (state == CourseState.PreStarted)
                        {
                            state = CourseState.OnGoing;
                        }
                        break;
                    default:
                        if (courseMessage.State == CourseState.Deadline)
                        {
                            state = CourseState.Deadline;
                        }
                        break;
                }
            }

            // TeacherId and the nested TeacherInfo.Id both come from TeacherMessage.TeacherId. A
            // null TeacherMessage throws here, and both callers catch the exception and return
            // their failure value.
            LocalCourse entity = new LocalCourse()
            {
                Id = courseMessage.Id,
                Name = courseMessage.Name,
                Information = courseMessage.Information,
                Price = courseMessage.Price,
                State = state,
                RealState = courseMessage.State,
                StarTime = localTime, //发送过来的是UTC时间。
                Duration = courseMessage.Duration,
                Deadline = courseMessage.Deadline.ToLocalTime(),//发送过来的是UTC时间。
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
                CredentialCode = courseMessage.CredentialCode,
                MyCourseRole = courseMessage.MyCourseRole,
                CourseNotice = courseMessage.CourseNotice,
                AssistantIds = courseMessage.AssistantIds,
                GuestIds = courseMessage.GuestIds,
                ParticipantIds = courseMessage.MeetingMemberIds,
                Teacher = new TeacherInfo()
                {
                    Id = courseMessage.TeacherMessage.TeacherId,
                    Name = courseMessage.TeacherMessage.TeacherName,
                    NickName = courseMessage.TeacherMessage.NickName,
                    FullName = courseMessage.TeacherMessage.FullName,
                    SmallAvatar = courseMessage.TeacherMessage.SmallAvatar,
                    Introduction = courseMessage.TeacherMessage.Introduction,
                },
            };
            // Only the first channel becomes ScreenChannel, created with true as its last
            // argument. Any further channels are ignored, and an empty list leaves ScreenChannel
            // unassigned by this method.
            ChannelMessage channelMessage = courseMessage.ChannelDatas.FirstOrDefault();
            if (channelMessage != null)
            {
                entity.ScreenChannel = new ChannelInfo(channelMessage.Id, channelMessage.UpLoadUrl, channelMessage.DownLoadUrl, channelMessage.Description, true);
            }
            return entity;
        }
        #endregion

        /// <summary>
        /// Clears the account id, unsubscribes from the leaf if one is set, and drops the
        /// reference. Afterwards no more notifications reach this instance's events, and request
        /// methods end in their catch blocks. A second call skips the unsubscribe because
        /// _clientLeaf is then null.
        /// </summary>
        public void Dispose()
        {
            _accountId = string.Empty;
            if (_clientLeaf != null)
            {
                _clientLeaf.MessageArrived -= OnMessageArrived;
            }
            _clientLeaf = null;
        }

        /// <summary>
        /// Creates an order for one unit of the commodity for the current account, tagging it with
        /// the client OS from the platform manager. It copies the reply's payment URLs into
        /// PaymentUrl objects, and returns null when there is no reply, the reply is of the wrong
        /// type, or an exception occurs.
        /// </summary>
        public async Task<OrderFormInfo> CreateOrderForm(Commodity commodity, string commodityId, string name)
        {
            try
            {
                using (CreateOrderFormRequest2 request = MessagePool.GetMessage<CreateOrderFormRequest2>())
                {
                    request.Name = name;
                    request.Commodity = commodity;
                    request.CommodityId = commodityId;
                    request.ConsumerId = _accountId;
                    request.Quantity = 1;
                    request.CommodityUnit = CommodityUnit.Number;
                    // An OS outside the four cases throws; the catch below logs it, and the method
                    // returns null without sending anything.
                    switch (AppManager.Instance.GetManager<IPlatformManager>().OSType)
                    {
                        case OSType.Android:
                            request.ClientOSType = ClientOSType.Android;
                            break;
                        case OSType.PC:
                            request.ClientOSType = ClientOSType.WindowsPC;
                            break;
                        case OSType.IOS:
                            request.ClientOSType = ClientOSType.IOS;
                            break;
                        case OSType.Mac:
                            request.ClientOSType = ClientOSType.MacPC;
                            break;
                        default:
                            throw new Exception("CreateOrderForm fail:Unknown OSType");
                    }
                    // Uses 20000 as the timeout argument, twice the value passed by every other
                    // request in this class.
                    CreateOrderFormSuccess2 result = CreateOrderFormSuccess2.Convert(await _clientLeaf.SendAsync(request, 20000));
                    if (result!=null)
                    {
                        return new OrderFormInfo(result.Id, 
                            commodity, 
                            commodityId, 
                            result.CurrencyType, 
                            result.TotalAmount, 
                            result.PaymentUrls.Select(x=>new PaymentUrl(x.PaymentMethod,x.Url,x.IsCompactUrl)).ToList(),
                            result.Referer,
                            result.CallbackRegexStr
                            );
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Start Course In Advance error：{ex}");
            }
            return null;
        }

        /// <summary>
        /// Looks up the order for a commodity bought by the current account and returns its payment
        /// state. It uses OrderFormPaySuccessedArgs, the same type the OrderFormPaySuccessed event
        /// carries, and returns null when nothing usable comes back.
        /// </summary>
        public async Task<OrderFormPaySuccessedArgs> RefreshPayResult(Commodity commodity, string commodityId)
        {
            try
            {
                using (FindOrderFormRequest request = MessagePool.GetMessage<FindOrderFormRequest>())
                {
                    request.Commodity = commodity;
                    request.CommodityId = commodityId;
                    request.ConsumerId = _accountId;
                    FindOrderFormResult result = FindOrderFormResult.Convert(await _clientLeaf.SendAsync(request, 10000));
                    if (result != null)
                    {
                        return new OrderFormPaySuccessedArgs(result.Id, result.Commodity, result.CommodityId, result.ConsumerId, result.PaymentState);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Start Course In Advance error：{ex}");
            }
            return null;
        }

        /// <summary>
        /// Raise point for the payment event. OnMessageArrived calls it after the consumer filter,
        /// so an override sees only this account's payment notifications.
        /// </summary>
        protected virtual void OnOrderFormPaySuccessed(OrderFormPaySuccessedArgs e)
        {
            OrderFormPaySuccessed?.Invoke(this, e);
        }

        /// <summary>
        /// Requests the agreement URL of type "Course" in the current UI language. It returns null
        /// when there is no usable reply or an exception occurs.
        /// </summary>
        public async Task<string> GetCourseAgreementUrl()
        {
            try
            {
                using (GetAgreementUrlRequest request = MessagePool.GetMessage<GetAgreementUrlRequest>())
                {
                    request.AgreementType = "Course";
                    request.Language = TranslateHelper.CurrentLanguage;
                    GetAgreementUrlResult result = GetAgreementUrlResult.Convert(await _clientLeaf.SendAsync(request, 10000));
                    if (result != null)
                    {
                        return result.Url;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Start Course In Advance error：{ex}");
            }
            return null;
        }

        /// <summary>
        /// Records that the current user opened an item. The caller waits on Send, the reply is
        /// discarded, and failures are only logged, so the caller never learns whether the record
        /// was stored.
        /// </summary>
        public void CreateBrowseTrainingRecord(string id, TrainingType type)
        {
            try
            {
                using (BrowseTrainingRequest request = MessagePool.GetMessage<BrowseTrainingRequest>())
                {
                    request.UserId = _accountId;
                    request.ItemId = id;
                    request.TrainingType = type;
                    _clientLeaf.Send(request, 10000);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Start Course In Advance error：{ex}");
            }
        }

        /// <summary>
        /// Returns the server's AddResult as it is, or UnknowError when there is no reply, the
        /// reply is of another type, or an exception occurs.
        /// </summary>
        public async Task<AddCourseAssistantState> AddCourseAssistantAsync(string courseId, string userId)
        {
            try
            {
                using (AddCourseAssistantRequest request = MessagePool.GetMessage<AddCourseAssistantRequest>())
                {
                    request.CourseId = courseId;
                    request.UserId = userId;
                    Message result = await _clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        AddCourseAssistantResult addCourseAssistantResult = AddCourseAssistantResult.Convert(result);
                        if (addCourseAssistantResult != null)
                        {
                            return addCourseAssistantResult.AddResult;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"AddCourseAssistant error：{ex}");
            }
            return AddCourseAssistantState.UnknowError;
        }
        /// <summary>
        /// Returns true only when the reply, read as a ResultMessage, equals OK; everything else
        /// returns false.
        /// </summary>
        public async Task<bool> DeleteCourseAssistantAsync(string courseId, string userId)
        {
            try
            {
                using (DeleteCourseAssistantRequest request = MessagePool.GetMessage<DeleteCourseAssistantRequest>())
                {
                    request.CourseId = courseId;
                    request.UserId = userId;
                    Message result = await _clientLeaf.SendAsync(request, 10000);
                    if (result != null && ResultMessage.Convert(result) == CCR.OK)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"DeleteCourseAssistant error：{ex}");
            }
            return false;
        }
        /// <summary>
        /// Always returns a list, never null, and the list stays empty on failure. Users are added
        /// one at a time, so an exception in the middle of the loop returns the users already
        /// added.
        /// </summary>
        public async Task<List<AccountDetail>> FindCourseAssistantAsync(string courseId)
        {
            List<AccountDetail> users = new List<AccountDetail>();
            try
            {
                using (FindCourseAssistantRequest request = MessagePool.GetMessage<FindCourseAssistantRequest>())
                {
                    request.CourseId = courseId;
                    Message result = await _clientLeaf?.SendAsync(request, 10000);
                    if (result != null)
                    {
                        FindCourseAssistantResult findCourseAssistantResult = FindCourseAssistantResult.Convert(result);
                        if (findCourseAssistantResult != null)
                        {
                            foreach (UserInfoMessage userInfoMessage in findCourseAssistantResult.Users)
                            {
                                // A missing or zero-length avatar is replaced with the default
                                // image on the reply message itself, before its fields are copied
                                // into AccountDetail.
                                if (userInfoMessage.SmallAvatar == null || userInfoMessage.SmallAvatar.Length == 0)
                                {
                                    userInfoMessage.SmallAvatar = LoadImageHelper.LoadDefaultUserAvatar();
                                }
                                users.Add(new AccountDetail()
                                {
                                    Id = userInfoMessage.Id,
                                    Name = userInfoMessage.Name,
                                    NickName = userInfoMessage.NickName,
                                    FullName = userInfoMessage.FullName,
                                    SmallAvatar = userInfoMessage.SmallAvatar,
                                    Phone = userInfoMessage.Phone,
                                    Email = userInfoMessage.Email,
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"FindCourseAssistant error：{ex}");
            }
            return users;
        }
        /// <summary>
        /// Same pattern as AddCourseAssistantAsync, but for guests: it returns the server's
        /// AddResult, or UnknowError on any failure.
        /// </summary>
        public async Task<AddCourseGuestState> AddCourseGuestAsync(string courseId, string userId)
        {
            try
            {
                using (AddCourseGuestRequest request = MessagePool.GetMessage<AddCourseGuestRequest>())
                {
                    request.CourseId = courseId;
                    request.UserId = userId;
                    Message result = await _clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        AddCourseGuestResult addCourseGuestResult = AddCourseGuestResult.Convert(result);
                        if (addCourseGuestResult != null)
                        {
                            return addCourseGuestResult.AddResult;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"AddCourseGuest error：{ex}");
            }
            return AddCourseGuestState.UnknowError;
        }
        /// <summary>
        /// Returns true only when the reply, read as a ResultMessage, equals OK.
        /// </summary>
        public async Task<bool> DeleteCourseGuestAsync(string courseId, string userId)
        {
            try
            {
                using (DeleteCourseGuestRequest request = MessagePool.GetMessage<DeleteCourseGuestRequest>())
                {
                    request.CourseId = courseId;
                    request.UserId = userId;
                    Message result = await _clientLeaf.SendAsync(request, 10000);
                    if (result != null && ResultMessage.Convert(result) == CCR.OK)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"DeleteCourseGuest error：{ex}");
            }
            return false;
        }
        /// <summary>
        /// Mirrors FindCourseAssistantAsync for guests, including the default-avatar substitution
        /// and the partial list returned when an exception happens in the loop.
        /// </summary>
        public async Task<List<AccountDetail>> FindCourseGuestAsync(string courseId)
        {
            List<AccountDetail> users = new List<AccountDetail>();
            try
            {
                using (FindCourseGuestRequest request = MessagePool.GetMessage<FindCourseGuestRequest>())
                {
                    request.CourseId = courseId;
                    Message result = await _clientLeaf?.SendAsync(request, 10000);
                    if (result != null)
                    {
                        FindCourseGuestResult findCourseGuestResult = FindCourseGuestResult.Convert(result);
                        if (findCourseGuestResult != null)
                        {
                            foreach (UserInfoMessage userInfoMessage in findCourseGuestResult.Users)
                            {
                                if (userInfoMessage.SmallAvatar == null || userInfoMessage.SmallAvatar.Length == 0)
                                {
                                    userInfoMessage.SmallAvatar = LoadImageHelper.LoadDefaultUserAvatar();
                                }
                                users.Add(new AccountDetail()
                                {
                                    Id = userInfoMessage.Id,
                                    Name = userInfoMessage.Name,
                                    NickName = userInfoMessage.NickName,
                                    FullName = userInfoMessage.FullName,
                                    SmallAvatar = userInfoMessage.SmallAvatar,
                                    Phone = userInfoMessage.Phone,
                                    Email = userInfoMessage.Email,
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"FindCourseGuest error：{ex}");
            }
            return users;
        }
        /// <summary>
        /// Returns the course link, QR code bytes and poster bytes from the server, or null on
        /// failure.
        /// </summary>
        public async Task<CoursePromotion> GetCoursePromotionAsync(string courseId)
        {
            try
            {
                using (GetCoursePromotionRequest request = MessagePool.GetMessage<GetCoursePromotionRequest>())
                {
                    request.CourseId = courseId;
                    // Maps the UI language name to LanguageType. For example, "English" gives
                    // English, while a name outside the four cases, such as "French", gives
                    // UnSupport; the request is sent in every case.
                    switch (TranslateHelper.CurrentLanguage)
                    {
                        case "Chinese":
                            request.LanguageType = LanguageType.Chinese;
                            break;
                        case "English":
                            request.LanguageType = LanguageType.English;
                            break;
                        case "Portuguese":
                            request.LanguageType = LanguageType.Portuguese;
                            break;
                        case "Romanian":
                            request.LanguageType = LanguageType.Romanian;
                            break;
                        default:
                            request.LanguageType = LanguageType.UnSupport;
                            break;
                    }
                    Message result = await _clientLeaf?.SendAsync(request, 10000);
                    if (result != null)
                    {
                        GetCoursePromotionResult getCoursePromotionResult = GetCoursePromotionResult.Convert(result);
                        if (getCoursePromotionResult != null)
                        {
                            return new CoursePromotion(getCoursePromotionResult.CourseLink, getCoursePromotionResult.QrCodeBytes, getCoursePromotionResult.PosterBytes);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"FindCourseAssistant error：{ex}");
            }
            return null;
        }

        /// <summary>
        /// Changes the notice on the server and returns true only on OK. Listeners learn of the
        /// change only through the server's CourseNoticeChangedNotification.
        /// </summary>
        public async Task<bool> UpdateCourseNoticeAsync(string courseId, string notice)
        {
            try
            {
                using (ChangeCourseNoticeRequest request = MessagePool.GetMessage<ChangeCourseNoticeRequest>())
                {
                    request.CourseId = courseId;
                    request.CourseNotice = notice;
                    Message result = await _clientLeaf?.SendAsync(request, 10000);
                    if (result != null)
                    {
                        ResultMessage resultMessage = ResultMessage.Convert(result);
                        if (null != resultMessage && resultMessage == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"UpdateCourseNotice error：{ex}");
            }
            return false;
        }

        /// <summary>
        /// Applies one operation to a single member by wrapping its id in a one-item list. It
        /// returns the server's State, or Fail on any failure.
        /// </summary>
        public async Task<OperateCoursetMeetingState> OperateCoursetMeetingMembers(string courseId, string meetingMemberId, MessageOperateType operateType)
        {
            try
            {
                using (OperateCoursetMeetingMembersRequest request = MessagePool.GetMessage<OperateCoursetMeetingMembersRequest>())
                {
                    request.OperateType = operateType;
                    request.CourseId = courseId;
                    request.MeetingMemberIds = new List<string> { meetingMemberId };
                    Message result = await _clientLeaf?.SendAsync(request, 10000);
                    if (result != null)
                    {
                        OperateCoursetMeetingMembersResult operateCoursetMeetingMembersResult = OperateCoursetMeetingMembersResult.Convert(result);
                        if (operateCoursetMeetingMembersResult != null)
                        {
                            return operateCoursetMeetingMembersResult.State;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"OperateCoursetMeetingMembers error：{ex}");
            }
            return OperateCoursetMeetingState.Fail;
        }

        /// <summary>
        /// Mirrors FindCourseAssistantAsync for meeting participants: it returns a list that is
        /// never null and fills in default avatars.
        /// </summary>
        public async Task<List<AccountDetail>> FindCourseParticipantAsync(string courseId)
        {
            List<AccountDetail> users = new List<AccountDetail>();
            try
            {
                using (FindCourseMeetingMembersRequest request = MessagePool.GetMessage<FindCourseMeetingMembersRequest>())
                {
                    request.CourseId = courseId;
                    Message result = await _clientLeaf?.SendAsync(request, 10000);
                    if (result != null)
                    {
                        FindCourseMeetingMembersResult findCourseMeetingMemberResult = FindCourseMeetingMembersResult.Convert(result);
                        if (findCourseMeetingMemberResult != null)
                        {
                            foreach (UserInfoMessage userInfoMessage in findCourseMeetingMemberResult.Users)
                            {
                                if (userInfoMessage.SmallAvatar == null || userInfoMessage.SmallAvatar.Length == 0)
                                {
                                    userInfoMessage.SmallAvatar = LoadImageHelper.LoadDefaultUserAvatar();
                                }
                                users.Add(new AccountDetail()
                                {
                                    Id = userInfoMessage.Id,
                                    Name = userInfoMessage.Name,
                                    NickName = userInfoMessage.NickName,
                                    FullName = userInfoMessage.FullName,
                                    SmallAvatar = userInfoMessage.SmallAvatar,
                                    Phone = userInfoMessage.Phone,
                                    Email = userInfoMessage.Email,
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"FindCourseParticipantAsync error：{ex}");
            }
            return users;
        }

        /// <summary>
        /// Opens a meeting room whose room id is the course id, always with the Teacher role. When
        /// isOpenCamera is true it asks for Ideal, otherwise for AudioPublished. The reply is
        /// returned whatever its State, so callers must check State themselves; null means no
        /// usable reply.
        /// </summary>
        public async Task<TrainingMeetingLiveResult> CreateTrainingMeetingRoomAsync(string courseId, string accountId, string accountName, LoginSource loginSource, bool isOpenCamera)
        {
            try
            {
                using (CreateTrainingMeetingRoomRequest request = MessagePool.GetMessage<CreateTrainingMeetingRoomRequest>())
                {
                    request.RoomId = courseId;
                    request.InitiatorId = accountId;
                    request.InitiatorName = accountName;
                    request.Source = loginSource;
                    request.RoleType = TrainningRoleTypeInChatting.Teacher;
                    request.PushLiveState = isOpenCamera ?  LiveStates.Ideal : LiveStates.AudioPublished;
                    Message result = await _clientLeaf?.SendAsync(request, 10000);
                    if (result != null)
                    {
                        TrainingMeetingLiveResult createTrainingMeetingResult = TrainingMeetingLiveResult.Convert(result);
                        if (createTrainingMeetingResult != null)
                        {
                            return createTrainingMeetingResult;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"CreateTrainingMeetingRoomAsync error：{ex}");
            }
            return null;
        }

        /// <summary>
        /// Same request shape as CreateTrainingMeetingRoomAsync, but the room id and role come from
        /// the caller. The reply is passed through unchecked.
        /// </summary>
        public async Task<TrainingMeetingLiveResult> EnterTrainingMeetingRoomAsync(string roomId, string memberId, string memberName, LoginSource loginSource, TrainningRoleTypeInChatting trainningRoleTypeInChatting, bool isOpenCamera)
        {
            try
            {
                using (EnterTrainingMeetingRoomRequest request = MessagePool.GetMessage<EnterTrainingMeetingRoomRequest>())
                {
                    request.RoomId = roomId;
                    request.MemberId = memberId;
                    request.MemberName = memberName;
                    request.Source = loginSource;
                    request.RoleType = trainningRoleTypeInChatting;
                    request.PushLiveState = isOpenCamera ? LiveStates.Ideal : LiveStates.AudioPublished;
                    Message result = await _clientLeaf?.SendAsync(request, 10000);
                    if (result != null)
                    {
                        TrainingMeetingLiveResult trainingMeetingLiveResult = TrainingMeetingLiveResult.Convert(result);
                        if (trainingMeetingLiveResult != null)
                        {
                            return trainingMeetingLiveResult;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"EnterTrainingMeetingRoomAsync error：{ex}");
            }
            return null;
        }


        /// <summary>
        /// Returns true only when the reply is a TrainingMeetingLiveResult whose State is Sucess.
        /// forceClosed is passed to the server as given.
        /// </summary>
        public async Task<bool> ExitTrainingMeetingAsync(string roomId, string memberId, string memberName, LoginSource loginSource, TrainningRoleTypeInChatting trainningRoleTypeInChatting, bool forceClosed)
        {
            try
            {
                using (ExitTrainingMeetingRequest request = MessagePool.GetMessage<ExitTrainingMeetingRequest>())
                {
                    request.RoomId = roomId;
                    request.MemberId = memberId;
                    request.MemberName = memberName;
                    request.Source = loginSource;
                    request.RoleType = trainningRoleTypeInChatting;
                    request.ForceClosed = forceClosed;
                    Message result = await _clientLeaf?.SendAsync(request, 10000);
                    if (result != null)
                    {
                        TrainingMeetingLiveResult trainingMeetingLiveResult = TrainingMeetingLiveResult.Convert(result);
                        if (trainingMeetingLiveResult != null && trainingMeetingLiveResult.State == LiveStates.Sucess)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"EnterTrainingMeetingRoomAsync error：{ex}");
            }
            return false;
        }

        /// <summary>
        /// Sends the share state and share type for a member in a room, together with the terminal
        /// id. The server's reply is returned as it is, or null on failure.
        /// </summary>
        public async Task<TrainingMeetingShareViewResult> TrainingMeetingShareViewAsync(TrainingShareStates trainingShareStates, TrainingShareType trainingShareType, string roomId, string memberId, string memberName, TrainningRoleTypeInChatting trainningRoleTypeInChatting, LoginSource loginSource, string terminalId)
        {
            try
            {
                using (TrainingMeetingShareViewRequest request = MessagePool.GetMessage<TrainingMeetingShareViewRequest>())
                {
                    request.SetShareStates = trainingShareStates;
                    request.ShareType = trainingShareType;
                    request.RoomId = roomId;
                    request.MemberId = memberId;
                    request.MemberName = memberName;
                    request.RoleType = trainningRoleTypeInChatting;
                    request.LoginSource = loginSource;
                    request.TerminalId = terminalId;
                    Message result = await _clientLeaf?.SendAsync(request, 10000);
                    if (result != null)
                    {
                        TrainingMeetingShareViewResult trainingMeetingShareViewResult = TrainingMeetingShareViewResult.Convert(result);
                        if (trainingMeetingShareViewResult != null)
                        {
                            return trainingMeetingShareViewResult;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"EnterTrainingMeetingRoomAsync error：{ex}");
            }
            return null;
        }

        /// <summary>
        /// Sends the member's camera state and the terminal state in one request. For example,
        /// isOpenCamera false with isExistTerminal true gives member AudioPublished and terminal
        /// Ideal. It returns true only when the reply's State is Sucess.
        /// </summary>
        public async Task<bool> UpdateTrainingMeetingMemberDeviceStatesAsync(string roomId, string memberId, bool isOpenCamera, bool isExistTerminal, string terminalId)
        {
            try
            {
                using (UpdateTrainingMeetingMemberDeviceStatesRequest request = MessagePool.GetMessage<UpdateTrainingMeetingMemberDeviceStatesRequest>())
                {
                    //member
                    request.MemberId = memberId;
                    request.RoomId = roomId;
                    TrainingMemberStatesMessage trainingMemberStatesMessage = new TrainingMemberStatesMessage();
                    trainingMemberStatesMessage.MemberId = memberId;
                    trainingMemberStatesMessage.PushLiveState = isOpenCamera ? LiveStates.Ideal : LiveStates.AudioPublished;
                    request.TrainingMemberStateMessage = trainingMemberStatesMessage;
                    //terminal
                    TrainingTerminalStatesMessage trainingTerminalStatesMessage = new TrainingTerminalStatesMessage();
                    trainingTerminalStatesMessage.MemberId = memberId;
                    trainingTerminalStatesMessage.TerminalId = terminalId;
                    // A missing terminal is reported as NoVideo, not as an absent state message:
                    // the terminal message is always attached, whatever isExistTerminal is.
                    trainingTerminalStatesMessage.TerminalLiveState = isExistTerminal ? Alsaren.vCloud.Protocol.Infrastructures.LiveStates.Ideal : Alsaren.vCloud.Protocol.Infrastructures.LiveStates.NoVideo;
                    request.TrainingTerminalStatesMessage = trainingTerminalStatesMessage;
                    Message result = await _clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        TrainingMeetingLiveResult trainingMeetingLiveResult = TrainingMeetingLiveResult.Convert(result);
                        if (null!=trainingMeetingLiveResult && trainingMeetingLiveResult.State== LiveStates.Sucess)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Training UpdateTrainingMeetingMemberDeviceStatesAsync error：{ex}");
            }
            return false;
        }

        /// <summary>
        /// Logs the notification and forwards it unchanged to
        /// TrainingMeetingShareViewNotificationArrived, with a null sender.
        /// </summary>
        private void HandleTrainingMeetingShareViewNotification(TrainingMeetingShareViewNotification trainingMeetingShareViewNotification)
        {
            Logger.WriteLineInfo("Training TrainingMeetingShareViewNotification Arrived");
            TrainingMeetingShareViewNotificationArrived?.Invoke(null, trainingMeetingShareViewNotification);
        }

        /// <summary>
        /// Logs the notification and forwards it unchanged to
        /// TrainingMeetingChangedNotificationArrived, with a null sender.
        /// </summary>
        private void HandleTrainingMeetingChangedNotification(TrainingMeetingChangedNotification trainingMeetingChangedNotification)
        {
            Logger.WriteLineInfo("Training TrainingMeetingChangedNotification Arrived");
            TrainingMeetingChangedNotificationArrived?.Invoke(null, trainingMeetingChangedNotification);
        }

        /// <summary>
        /// Logs the notification and forwards it unchanged to MeetingHangupNotificationArrived,
        /// with a null sender.
        /// </summary>
        private void HandleMeetingHangupNotification(MeetingHangupNotification meetingHangupNotification)
        {
            Logger.WriteLineInfo("Training MeetingHangupNotification Arrived");

            MeetingHangupNotificationArrived?.Invoke(null, meetingHangupNotification);
        }

    }
}
