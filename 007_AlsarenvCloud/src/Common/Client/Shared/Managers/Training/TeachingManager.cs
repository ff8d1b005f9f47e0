/*
 * Keeps the teacher's list of applied courses on the client in step with the server, local storage
 * and the start-reminder scheduler, and forwards classroom actions to
 * VCloudClientManager.Teaching. Server pushes arrive through events subscribed in the constructor
 * and detached in OnDisposeManagedResource. Paging calls ask the server for courses, and
 * OnAppliedCoursesLoaded merges what arrives into _appliedCourses. Apply, update, cancel and
 * delete calls first check the input or the server result, then change the list, storage and
 * reminders. StartCourseAsync records the running course id, which ChangeTerminalAsync and
 * RetryTerminal need, and FinishCourseAsync clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.vCloud.Common.Client.Shared.Common.Args;
using Alsaren.vCloud.Common.Client.Shared.Common.Controls;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Models.Trainings;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Storage;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Training
{
    /// <summary>
    /// 教授管理器
    /// </summary>
    public class TeachingManager : CourseManagerBase, ITeachingManager
    {
        #region Fields
        /// <summary>
        /// The live applied-course list. Its change callback re-raises each change as
        /// AppliedCourseCollectionChanged, and AppliedCourses hands out this same instance.
        /// </summary>
        private readonly NotificationList<LocalCourse> _appliedCourses;
        /// <summary>
        /// Schedules start reminders for the applied courses. It is given the full list after a
        /// refresh or a successful apply, and single courses are removed when they are cancelled or
        /// entered.
        /// </summary>
        private readonly CourseStartRemind _courseStartRemind;
        /// <summary>
        /// Set by RefreshAppliedCoursesAsync. The next OnAppliedCoursesLoaded then replaces the
        /// list instead of merging into it, and resets this flag.
        /// </summary>
        private bool _isRefresh;
        /// <summary>
        /// Next page to request in ShowMoreAppliedCourseAsync. It starts at 0, is raised to 1 on
        /// first use, and grows only when a full page comes back.
        /// </summary>
        private int _pageIndex;
        /// <summary>
        /// Page size shared by the show-more and refresh requests, so a refresh can re-fetch every
        /// page already shown in one call.
        /// </summary>
        private const int PageSize = 20;

        /// <summary>
        /// Id of the course started by StartCourseAsync. When it is null or empty, the terminal
        /// calls return false without reaching the server.
        /// </summary>
        private string _currentCourseId;
        /// <summary>
        /// Last terminal requested through ChangeTerminalAsync, resent by RetryTerminal.
        /// </summary>
        private string _currentTerminalId;

        #endregion

        #region Methods

        #region 构造函数

        /// <summary>
        /// 课程管理器
        /// </summary>
        public TeachingManager()
        {
            // The list is built before any handler is subscribed, because OnAppliedCoursesLoaded
            // and OnCourseStateChanged both read it.
            _appliedCourses = new NotificationList<LocalCourse>(OnAppliedCollectionChangedCallback, 4);
            // Nine server events are subscribed here, and OnDisposeManagedResource detaches the
            // same nine.
            VCloudClientManager.Teaching.AppliedCoursesLoaded += OnAppliedCoursesLoaded;
            VCloudClientManager.Teaching.CourseStateChanged += OnCourseStateChanged;
            VCloudClientManager.Teaching.SpeakingStateChanged += OnSpeakingStateChanged;
            VCloudClientManager.Teaching.AllSpeakingStateChanged += OnAllSpeakingStateChanged;
            VCloudClientManager.Teaching.AssistantChanged += OnAssistantChanged;
            VCloudClientManager.Teaching.CourseChannelDataChanged += OnCourseChannelDataChanged;
            VCloudClientManager.Teaching.CourseTerminalChanged += OnCourseTerminalChanged;
            VCloudClientManager.Teaching.TeacherHasLeft += OnTeacherHasLeft;
            VCloudClientManager.Teaching.SignedUpStateChanged += OnSignedUpStateChanged;

            // The reminder is created for the Teaching plugin type, and its CourseWillStarted
            // event is handled by OnCourseWillStarted.
            _courseStartRemind = new CourseStartRemind(PluginType.Teaching);
            _courseStartRemind.CourseWillStarted += OnCourseWillStarted;
        }

        #endregion

        #region 课程信息变更

        private void OnCourseStateChanged(object sender, CourseStateChangedArgs course)
        {
            // A state push for a course id not in the applied list is ignored, and nothing is
            // stored or raised for it.
            var targetCourse = _appliedCourses.FirstOrDefault(m => m.Id == course.CourseId);
            if (targetCourse != null)
            {
                // The list item is changed in place and then persisted, and a single State detail
                // is raised so views can update that one field.
                targetCourse.State = course.CourseState;
                StoreCourse(targetCourse);
                var list = new List<CourseDetailItem> { new CourseDetailItem(CourseDetailItemType.State, course.CourseState) };
                OnCourseDetailUpdated(course.CourseId, list);
            }
        }

        #endregion

        #region 处理老师课程变更

        private void OnAppliedCollectionChangedCallback(object sender, CollectionChangedArgs<LocalCourse> e)
        {
            // Re-raises the list's change with this manager as sender, copying the removed and
            // added items into new args.
            AppliedCourseCollectionChanged?.Invoke(this, new CollectionChangedArgs<LocalCourse>(e.RemovedItems, e.AddedItems));
        }

        #endregion

        #region CloudManager接口

        /// <summary>
        /// 展示界面之前的数据加载
        /// </summary>
        public void LoadDataBeforeShowMainPage()
        {
        }

        /// <summary>
        /// 已申请课程数据拉取的回调
        /// </summary>
        private void OnAppliedCoursesLoaded(object sender, IList<LocalCourse> courses)
        {
            // Courses whose poster image is not cached locally are gathered here and queued for
            // download only after the lock scope below has ended.
            var needsDown = new List<LocalCourse>();
            // All clearing, adding and merging for one loaded batch happens inside this
            // LockOnCollectionChanged scope, which ends with the using block.
            using (_appliedCourses.LockOnCollectionChanged())
            {
                // On a refresh, the stored copies of the current courses are deleted and the list
                // is emptied, so courses missing from the new result are dropped both in memory
                // and in storage.
                if (_isRefresh)
                {
                    LocalDataManager.DeleteMany(_appliedCourses);
                    _appliedCourses.Clear();
                }
                foreach (var course in courses)
                {
                    // Courses are matched by Id. A match is merged into, and anything else is
                    // appended as new.
                    var identificalItem = _appliedCourses.FirstOrDefault(m => m.Id == course.Id);
                    if (identificalItem != null)
                    {
                        // GetModifedItems yields the details that differ. Storage is written and a
                        // detail update is raised only when at least one differs, so an unchanged
                        // reload causes no writes.
                        var list = GetModifedItems(identificalItem, course).ToList();
                        if (list.Any())
                        {
                            ChangeCourseInfo(identificalItem, course);
                            // The incoming course is what gets stored, while the item already in
                            // the list is updated through ChangeCourseInfo.
                            StoreCourse(course);
                            OnCourseDetailUpdated(course.Id, list);
                        }
                        // The poster check runs even when nothing else changed, so a cached image
                        // that is missing is fetched again on every load.
                        if (!string.IsNullOrEmpty(course.Poster) && !CheckImageExist(course.Poster))
                        {
                            needsDown.Add(course);
                        }
                    }
                    else
                    {
                        _appliedCourses.Add(course);
                        StoreCourse(course);
                        if (!string.IsNullOrEmpty(course.Poster) && !CheckImageExist(course.Poster))
                        {
                            needsDown.Add(course);
                        }
                    }
                }

                // The reminder list is replaced only after a refresh. Show-more pages add courses
                // without rescheduling reminders.
                if (_isRefresh)
                {
                    _isRefresh = false;
                    _courseStartRemind.ChangeNeedRemindCourses(_appliedCourses);
                }
            }
            if (needsDown.Any())
            {
                foreach (var course in needsDown)
                {
                    // Each missing poster is queued with DownLoadCoursePoster as the handler for
                    // that course.
                    DownLoadCoursePosters.Add(DownLoadCoursePoster, course);
                }
            }
        }

        #endregion

        #region 提供给显示界面调用的接口

        /// <summary>
        /// 申请课程
        /// </summary>
        /// <param name="localCourse">课程信息</param>
        public async Task<CourseResult> ApplyCourseAsync(LocalCourse localCourse)
        {
            try
            {
                // Input is checked before any upload or server call. The first rule that fails
                // decides the returned CourseResult.
                var result = CheckCourseDatas(localCourse);
                if (result != CourseResult.Success)
                {
                    return result;
                }
                // A poster here is a local file path. It is uploaded to the storage server, and
                // the returned token replaces the path before the course is sent.
                if (!string.IsNullOrEmpty(localCourse.Poster))
                {
                    var url = VCloudClientManager.Teaching.GetStorageUrl();
                    if (string.IsNullOrWhiteSpace(url))
                    {
                        return CourseResult.GetServerUrlFail;
                    }
                    var pathName = localCourse.Poster;
                    // The upload goes over a TcpCreator built from the storage URL. An empty token
                    // is treated as a failed upload.
                    var imageToken = StorageHelper.UploadFile(new TcpCreator(url), pathName);

                    if (string.IsNullOrEmpty(imageToken))
                    {
                        return CourseResult.UpLoadPosterFail;
                    }

                    // The image bytes are also cached locally under an id taken from the token, so
                    // the poster can be shown without downloading it.
                    SaveCoursePoster(pathName, imageToken);

                    localCourse.Poster = imageToken;
                }

                // A null reply falls through to Fail. A non-success reply, or one without an Id,
                // returns the reply's own Result.
                var courseResult = await VCloudClientManager.Teaching.ApplyCourseAsync(localCourse);
                if (courseResult != null)
                {
                    if (!string.IsNullOrEmpty(courseResult.Id) && courseResult.Result == CourseResult.Success)
                    {
                        // The server-assigned Id and chat table id, and the local account as
                        // teacher, are set before the course is stored and listed.
                        localCourse.Id = courseResult.Id;
                        localCourse.ChatTableId = courseResult.ChatTableId;
                        localCourse.TeacherId = LocalDataManager.AccountId;
                        StoreCourse(localCourse);
                        _appliedCourses.Add(localCourse);
                        // The full applied list is passed, so the new course is scheduled and the
                        // other courses keep their start reminders.
                        _courseStartRemind.ChangeNeedRemindCourses(_appliedCourses);
                        return CourseResult.Success;
                    }
                    return courseResult.Result;
                }
            }
            catch (Exception e)
            {
                // Any exception is logged, and the method then returns Fail.
                Logger.WriteLineError($"Apply course async Failed: {e}");
            }
            return CourseResult.Fail;
        }

        /// <summary>
        /// 取消已申请的课程
        /// </summary>
        /// <param name="courseId">课程Id</param>
        public async Task<CourseResult> CancelAppliedCourseAsync(string courseId)
        {
            try
            {
                // The cancel is sent as a state change to HasCanceled. Local data changes only
                // when the server reports Success.
                var result = await VCloudClientManager.Teaching.UpdateCourseStateAsync(courseId, CourseState.HasCanceled);
                if (result == CourseResult.Success)
                {
                    // If the course is not in the applied list, the server result is still
                    // returned, but no local state, storage or reminder changes.
                    var course = _appliedCourses.FirstOrDefault(m => m.Id == courseId);
                    if (course != null)
                    {
                        course.State = CourseState.HasCanceled;
                        StoreCourse(course);
                        OnCourseDetailUpdated(courseId, new List<CourseDetailItem> { new CourseDetailItem(CourseDetailItemType.State, CourseState.HasCanceled) });
                        // The cancelled course is dropped from the reminder schedule, so no start
                        // reminder fires for it.
                        _courseStartRemind.RemoveCourse(courseId);
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"cancel applied course async Failed: {e}");
                return CourseResult.Fail;
            }
        }

        /// <summary>
        /// 更新课程
        /// </summary>
        /// <param name="localCourse">课程信息</param>
        public async Task<CourseResult> UpdateCourseAsync(LocalCourse localCourse)
        {
            try
            {
                // Updates follow the same rules as new courses, so the start time must still be in
                // the future when editing.
                var checkResult = CheckCourseDatas(localCourse);
                if (checkResult != CourseResult.Success)
                {
                    return checkResult;
                }
                // Only a course already in the applied list can be updated. Otherwise the method
                // returns Fail without contacting the server.
                var existingCourse = _appliedCourses.FirstOrDefault(m => m.Id == localCourse.Id);
                if (existingCourse != null)
                {
                    // The upload branch is entered whenever the updated course has a poster.
                    if (!string.IsNullOrEmpty(localCourse.Poster))
                    {
                        var url = VCloudClientManager.Teaching.GetStorageUrl();
                        if (string.IsNullOrWhiteSpace(url))
                        {
                            return CourseResult.GetServerUrlFail;
                        }
                        //我们的策略是图片名字与图片的token保持对应，只要在同一个服务器就不会有问题
                        //暂时用包含发送的token头来判断，若true 判断为同一服务器，发送的是token 并且不需要上传
                        //为false则判断为未上传过，发送的是path 并且需要上传，传回来有一个token
                        if (!localCourse.Poster.Contains(url))
                        {
                            var pathName = localCourse.Poster;
                            var imageToken = StorageHelper.UploadFile(new TcpCreator(url), pathName);
                            if (string.IsNullOrEmpty(imageToken))
                            {
                                return CourseResult.UpLoadPosterFail;
                            }
                            SaveCoursePoster(pathName, imageToken);
                            localCourse.Poster = imageToken;
                        }
                    }

                    // Storage and the listed item change only after the server accepts the update.
                    var result = await VCloudClientManager.Teaching.UpdateCourseAsync(localCourse);
                    if (result == CourseResult.Success)
                    {
                        StoreCourse(localCourse);
                        // existingCourse is the instance held in _appliedCourses, so it is passed
                        // to ChangeCourseInfo together with the new data.
                        ChangeCourseInfo(existingCourse, localCourse);
                        // The update event always lists Name, StarTime, Duration and Poster,
                        // whether or not each of them changed.
                        OnCourseDetailUpdated(localCourse.Id, new List<CourseDetailItem>
                        {
                            new CourseDetailItem(CourseDetailItemType.Name, localCourse.Name),
                            new CourseDetailItem(CourseDetailItemType.StarTime, localCourse.StarTime),
                            new CourseDetailItem(CourseDetailItemType.Duration, localCourse.Duration),
                            new CourseDetailItem(CourseDetailItemType.Poster, localCourse.Poster)
                        });
                    }
                    return result;
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Apply course async Failed: {e}");
            }

            return CourseResult.Fail;
        }

        /// <summary>
        /// 删除课程
        /// </summary>
        /// <param name="courseId">课程Id</param>
        public async Task<CourseResult> DeleteCourseAsync(string courseId)
        {
            try
            {
                // The server delete comes first. The stored copy and the list item are removed
                // only on Success.
                var result = await VCloudClientManager.Teaching.DeleteCourseAsync(courseId);
                if (result == CourseResult.Success)
                {
                    var course = _appliedCourses.FirstOrDefault(m => m.Id == courseId);
                    LocalDataManager.Delete(course);
                    _appliedCourses.Remove(course);
                }
                return result;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Apply course async Failed: {e}");
            }

            return CourseResult.Fail;
        }

        /// <summary>
        /// 刷新已申请的课程
        /// </summary>
        /// <param name="keyWord"></param>
        /// <param name="filters"></param>
        /// <returns></returns>
        public async Task<bool> RefreshAppliedCoursesAsync(string keyWord, IEnumerable<CourseFilter> filters)
        {
            _isRefresh = true;
            // For example, with _pageIndex 3, index is 2 and refreshSize is 2 × 20 + 20 = 60, so
            // every page shown so far is re-fetched from page 0 in one request. With _pageIndex 0
            // or 1, only 20 courses are fetched.
            var index = _pageIndex > 0 ? _pageIndex - 1 : 0;
            var refreshSize = index * PageSize + PageSize;
            // Only the returned count is used here. The list itself is replaced by
            // OnAppliedCoursesLoaded while _isRefresh is true.
            var result = await VCloudClientManager.Teaching.GetAppliedCoursesAsync(0, refreshSize, keyWord, filters);
            // A negative result is reported as failure, and zero or more as success.
            return result >= 0;
        }

        /// <summary>
        /// 展示更多已申请的课程
        /// </summary>
        /// <param name="keyWord"></param>
        /// <param name="filters"></param>
        public async Task<bool> ShowMoreAppliedCourseAsync(string keyWord, IEnumerable<CourseFilter> filters)
        {
            // Page 0 is never requested here, because the first show-more asks for page 1.
            _pageIndex = _pageIndex == 0 ? _pageIndex + 1 : _pageIndex;
            var result = await VCloudClientManager.Teaching.GetAppliedCoursesAsync(_pageIndex, PageSize, keyWord, filters);
            // The page index moves on only after a full page. A short page leaves it in place, so
            // the next call asks for the same page again and picks up courses added since.
            if (result >= PageSize)
            {
                _pageIndex++;
            }
            return result >= 0;
        }

        /// <summary>
        /// 开始课程
        /// </summary>
        /// <param name="courseId">课程Id</param>
        /// <param name="courseLiveMode">直播模式</param>
        public async Task<CourseStartedInfo> StartCourseAsync(string courseId, ChannelDescription courseLiveMode)
        {
            // A null info means the start failed. In that case no state is raised and
            // _currentCourseId is not set.
            var info = await VCloudClientManager.Teaching.StartCourseAsync(courseId, courseLiveMode);
            if (info != null)
            {
                OnCourseDetailUpdated(courseId, new List<CourseDetailItem>
                {
                    new CourseDetailItem(CourseDetailItemType.State, CourseState.Started)
                });
                // Recording the started course lets ChangeTerminalAsync and RetryTerminal target
                // it.
                _currentCourseId = courseId;
            }
            return info;
        }


        /// <summary>
        /// 结束课程
        /// </summary>
        /// <param name="courseId">课程Id</param>
        public async Task<CourseResult> FinishCourseAsync(string courseId)
        {
            var result = await VCloudClientManager.Teaching.FinishCourseAsync(courseId);
            if (result == CourseResult.Success)
            {
                OnCourseDetailUpdated(courseId, new List<CourseDetailItem> { new CourseDetailItem(CourseDetailItemType.State, CourseState.HasEnded) });
                // Clearing the id makes both terminal calls return false until another course
                // starts.
                _currentCourseId = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// 设置或取消助教
        /// </summary>
        /// <param name="courseId">课程Id</param>
        /// <param name="assistantId">助教Id</param>
        /// <param name="isAppoint">是否为设置助教</param>
        public async Task<bool> AppointOrCancelAssistantAsync(string courseId, string assistantId, bool isAppoint)
        {
            return await VCloudClientManager.Teaching.AppointOrCancelAssistantAsync(courseId, assistantId, isAppoint);
        }

        /// <summary>
        /// 改变设备
        /// </summary>
        /// <param name="terminalId">设备Id</param>
        public async Task<bool> ChangeTerminalAsync(string terminalId)
        {
            if (!string.IsNullOrEmpty(_currentCourseId))
            {
                // The terminal id is saved before the call, so RetryTerminal resends it even if
                // this call fails.
                _currentTerminalId = terminalId;
                return await VCloudClientManager.Teaching.ChangeTerminalAsync(_currentCourseId, terminalId);
            }
            return false;
        }

        /// <summary>
        /// 重试设备
        /// </summary>
        /// <returns></returns>
        public async Task<bool> RetryTerminal()
        {
            if (!string.IsNullOrEmpty(_currentCourseId))
            {
                return await VCloudClientManager.Teaching.ChangeTerminalAsync(_currentCourseId, _currentTerminalId);
            }
            return false;
        }

        /// <summary>
        /// 进入教室
        /// </summary>
        /// <param name="courseId">课程Id</param>
        /// <returns>课程信息</returns>
        public async Task<CourseInfo> EnterClassAsync(string courseId)
        {
            try
            {
                var enterClassInfo = await VCloudClientManager.Teaching.EnterClassAsync(courseId);
                // A non-success enter result is passed back with no chat table, course or
                // students.
                if (enterClassInfo.CourseResult != CourseResult.Success)
                {
                    return new CourseInfo(enterClassInfo.CourseResult, null, null, null);
                }
                var conversationId = enterClassInfo.ConversationId;
                // An empty conversation id, or a course not in the applied list, falls through to
                // the Fail result at the end.
                if (!string.IsNullOrEmpty(conversationId))
                {
                    // Entering the class removes its pending start reminder.
                    _courseStartRemind.RemoveCourse(courseId);
                    var chatTable = await MessageManager.CreateCourseChatAsync(conversationId);
                    var students = await GetSignedUpStudents(courseId);

                    var course = _appliedCourses.FirstOrDefault(c => c.Id == courseId);

                    if (course != null)
                    {
                        // The class conversation id is stored as the course's chat table id.
                        course.ChatTableId = conversationId;
                        StoreCourse(course);

                        var groupManager = AppManager.Instance.GetManager<IGroupManager>();
                        // Group members of the course chat supply each signed-up student's display
                        // name and avatar.
                        var groupDetail = await groupManager.GetGroupDetailAsync(chatTable.Id);
                        var tableMembers = groupDetail.Members;
                        // The students are materialised once, so the loop and the returned
                        // CourseInfo use the same list without enumerating again.
                        var studentList = students as IList<Student> ?? students.ToList();
                        foreach (var student in studentList)
                        {
                            var member = tableMembers.FirstOrDefault(t => t.MemberId == student.StudentId);
                            if (member != null)
                            {
                                student.Name = member.MemberName;
                                // An empty member avatar is replaced by the default user avatar.
                                // Students with no matching member keep their server values.
                                student.SmallAvatar = member.SmallAvatar.Any()
                                    ? member.SmallAvatar
                                    : LoadImageHelper.LoadDefaultUserAvatar();
                            }
                        }

                        var courseStartedInfo = new CourseInfo(CourseResult.Success, chatTable, course, studentList)
                        {
                            TeacherState = enterClassInfo.TeacherState
                        };

                        return courseStartedInfo;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception along the way is logged and turned into the Fail result below.
                Logger.WriteLineError($"Enter class error{e}");
            }
            return new CourseInfo(CourseResult.Fail, null, null, null);
        }

        /// <summary>
        /// 检查课程
        /// </summary>
        /// <param name="serverTime">服务器时间</param>
        public void CheckCourse(DateTime serverTime)
        {
            // Reminder timing is checked against the server time passed in, not the local clock.
            _courseStartRemind.OnCheckCourses(serverTime);
        }

        /// <summary>
        /// 切换设备
        /// </summary>
        /// <param name="pushConfiguration">推送配置</param>
        /// <param name="url"></param>
        public async Task SwitchLiveDeviceAsync(PushConfiguration pushConfiguration, string url)
        {
            await PlatformManager.PushHelper.StartPusherAsync(pushConfiguration, url);
        }
        /// <summary>
        /// 停止推流
        /// </summary>
        public async void StopPusher()
        {
            await PlatformManager.PushHelper.StopPusherAsync();
        }

        /// <summary>
        /// 离开教室
        /// </summary>
        /// <param name="courseId"></param>
        public async void LeaveClass(string courseId)
        {
            await VCloudClientManager.Teaching.LeaveClass(courseId);
        }

        /// <summary>
        /// 报名课程
        /// </summary>
        /// <param name="courseId">课程Id</param>
        public async Task<CourseResult> SubscribeCourseAsync(string courseId)
        {
            try
            {
                var result = await VCloudClientManager.Teaching.SubscribeCourseAsync(courseId);
                if (result == CourseResult.Success)
                {
                    // A successful subscribe removes the course from the applied list, but its
                    // stored copy is left in place.
                    RemoveCourse(courseId);
                }
                return result;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Sign up course async failed: {e}");
                return CourseResult.Fail;
            }
        }

        /// <summary>
        /// 取消报名课程
        /// </summary>
        /// <param name="courseId">课程Id</param>
        public async Task<CourseResult> UnSubscribeCourseAsync(string courseId)
        {
            try
            {
                var result = await VCloudClientManager.Teaching.UnSubscribeCourseAsync(courseId);
                if (result == CourseResult.Success)
                {
                    // A successful unsubscribe also removes the course from the applied list, and
                    // storage is not touched.
                    RemoveCourse(courseId);
                }
                return result;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Cancel sign up course async failed: {e}");
                return CourseResult.Fail;
            }
        }

        /// <summary>
        /// 获取课堂通道数据
        /// </summary>
        /// <param name="courseId">课程Id</param>
        public async Task<CourseChannelData> GetCourseChannelDataAsync(string courseId)
        {
            return await VCloudClientManager.Teaching.GetCourseChannelsAsync(courseId);
        }

        /// <summary>
        /// 获取课堂通道数据(学员)
        /// </summary>
        /// <param name="courseId">课程Id</param>
        public async Task<CourseChannelData> GetCourseChannelDataByStudentAsync(string courseId)
        {
            return await VCloudClientManager.Teaching.GetCourseChannelsByStudentAsync(courseId);
        }

        /// <summary>
        /// 设置学生禁言状态
        /// </summary>
        /// <param name="courseId">课程Id</param>
        /// <param name="studentIds">学生Id</param>
        /// <param name="state">状态</param>
        /// <param name="isAllNoSpeaking">是否全体禁言</param>
        public async Task<bool> SetStudentStateAsync(string courseId, IEnumerable<string> studentIds, StudentState state, bool isAllNoSpeaking)
        {
            return await VCloudClientManager.Teaching.SetStudentSpeakingStateAsync(courseId, studentIds, state, isAllNoSpeaking);
        }

        /// <summary>
        /// 获取报名学生列表(学员)
        /// </summary>
        /// <param name="courseId">课程Id</param>
        public async Task<IEnumerable<Student>> GetSignedUpStudents(string courseId)
        {
            return await VCloudClientManager.Teaching.GetSignedUpStudents(courseId);
        }

        #endregion

        /// <inheritdoc/>
        protected override void OnDisposeManagedResource()
        {
            // Detaches the same nine handlers the constructor attached, so the server client no
            // longer calls back into this manager.
            VCloudClientManager.Teaching.AppliedCoursesLoaded -= OnAppliedCoursesLoaded;
            VCloudClientManager.Teaching.CourseStateChanged -= OnCourseStateChanged;
            VCloudClientManager.Teaching.SpeakingStateChanged -= OnSpeakingStateChanged;
            VCloudClientManager.Teaching.AllSpeakingStateChanged -= OnAllSpeakingStateChanged;
            VCloudClientManager.Teaching.AssistantChanged -= OnAssistantChanged;
            VCloudClientManager.Teaching.CourseChannelDataChanged -= OnCourseChannelDataChanged;
            VCloudClientManager.Teaching.CourseTerminalChanged -= OnCourseTerminalChanged;
            VCloudClientManager.Teaching.TeacherHasLeft -= OnTeacherHasLeft;
            VCloudClientManager.Teaching.SignedUpStateChanged -= OnSignedUpStateChanged;
            // The reminder is detached before it is disposed.
            _courseStartRemind.CourseWillStarted -= OnCourseWillStarted;
            _courseStartRemind.Dispose();
        }
        #endregion
        #region ICacheManager
        /// <summary>
        /// 清楚缓存
        /// </summary>
        public void ClearCache()
        {
            // Only the in-memory list is cleared. Stored courses stay, unlike a refresh, which
            // deletes them.
            _appliedCourses.Clear();
        }
        #endregion

        #region Properties

        /// <summary>
        /// 已申请的课程
        /// </summary>
        public IList<LocalCourse> AppliedCourses
        {
            // Returns the live list itself, so callers see later changes and can change it
            // directly.
            get { return _appliedCourses; }
        }

        /// <summary>
        /// 已申请的课程集合改变
        /// </summary>
        public event EventHandler<CollectionChangedArgs<LocalCourse>> AppliedCourseCollectionChanged;

        #endregion
        #region StorageAccess
        private void LoadLocalCourses()
        {
            // Every stored course is loaded into the list in one locked batch, with its teacher
            // attached by TeacherId.
            var courses = LocalDataManager.GetAll<LocalCourse>();
            using (_appliedCourses.LockOnCollectionChanged())
            {
                foreach (var course in courses)
                {
                    var teacher = LocalDataManager.Get<TeacherInfo>(course.TeacherId);
                    course.Teacher = teacher;
                    // Start time and deadline are converted with ToLocalTime before the course is
                    // listed.
                    course.StarTime = course.StarTime.ToLocalTime();
                    course.Deadline = course.Deadline.ToLocalTime();
                    _appliedCourses.Add(course);
                }
            }
        }

        /// <summary>
        /// 将课程海报保存本地
        /// </summary>
        /// <param name="posterPath">海报路径</param>
        /// <param name="imageToken">海报Token</param>
        private void SaveCoursePoster(string posterPath, string imageToken)
        {
            // If the file is missing or empty, data stays empty and nothing is stored.
            var data = new byte[0];
            if (System.IO.File.Exists(posterPath))
            {
                data = System.IO.File.ReadAllBytes(posterPath);
            }
            if (!data.Any()) return;
            // The cached image id comes from the upload token, which ties the local copy to the
            // server image.
            var image = new CourseImageData { Id = GetImageIdFromToken(imageToken), ImageDatas = data };
            LocalDataManager.Store(image);
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 检查课程信息是否合法
        /// </summary>
        /// <param name="course">课程信息</param>
        private CourseResult CheckCourseDatas(LocalCourse course)
        {
            // Checks run in this order, and the first failure is returned: name, information
            // length, start time, deadline, duration.
            if (string.IsNullOrEmpty(course.Name))
            {
                return CourseResult.EmptyName;
            }
            // Information may be null or up to 200 characters. For example, 200 characters pass
            // and 201 return TooLongInformation.
            if (!string.IsNullOrEmpty(course.Information) && course.Information.Length > 200)
            {
                return CourseResult.TooLongInformation;
            }
            // A start time equal to the current time already counts as past.
            if (DateTime.Compare(DateTime.Now, course.StarTime) >= 0)
            {
                return CourseResult.DateTimeCannotBePastedTime;
            }
            // The deadline must not be later than the start time. For example, a 9:00 start with a
            // 9:00 deadline passes, but a 9:30 deadline returns the deadline error.
            if (DateTime.Compare(course.StarTime, course.Deadline) < 0)
            {
                return CourseResult.DeadlineShoudLessThanStartTime;
            }
            // Zero or negative durations are rejected.
            if (course.Duration <= 0)
            {
                return CourseResult.DurationShouldRatherThanZero;
            }
            return CourseResult.Success;
        }


        /// <summary>
        /// 移除课程
        /// </summary>
        /// <param name="courseId">课程Id</param>
        private void RemoveCourse(string courseId)
        {
            // Removes the first course with the given id from the applied list only. Storage and
            // reminders are left unchanged.
            var course = _appliedCourses.FirstOrDefault(c => c.Id == courseId);
            _appliedCourses.Remove(course);
        }
        #endregion
    }
}
