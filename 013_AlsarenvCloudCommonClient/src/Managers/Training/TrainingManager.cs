/*
 * Keeps the client's list of applied training courses in step with the server and exposes course,
 * live-session, payment, assistant, guest and meeting operations, most of which forward to the
 * vCloud client manager's Training service. The constructor subscribes to server events for course
 * state, sign-up, payment, notices and speaking state. Each event is either translated into a
 * change on the applied list or re-raised as this manager's own event, and the subscriptions are
 * removed on dispose. RefreshAppliedCourses and ShowMoreAppliedCourseAsync fill the list page by
 * page through UpdateCacheCourses, which reports field changes via CourseDetailUpdated and queues
 * poster downloads. Posters are cached in the local data store under the id taken from their file
 * token, and StudentLive stays null until LoadDataBeforeShowMainPage has run.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    #region NameSpaces

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Alsaren.IUS.Common;
    using Alsaren.IUS.Common.Args;
    using Alsaren.IUS.Common.Client;
    using Alsaren.IUS.Common.IO;
    using Alsaren.IUS.Common.Log;
    using Alsaren.IUS.Common.Utilities.Executors;
    using Alsaren.vCloud.Common.Client.Common.Interfaces;
    using Alsaren.vCloud.Common.Client.Common.Utilities;
    using Alsaren.vCloud.Common.Client.Managers.Interfaces;
    using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
    using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.OrderForm;
    using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
    using Alsaren.vCloud.Common.Storage;
    using Alsaren.vCloud.Common.Storage.Download;
    using Alsaren.vCloud.Protocol.Infrastructures;
    using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;
    using Alsaren.vCloud.Protocol.Messages.Client.Training;

    #endregion

    /// <summary>
    /// Implements the training manager contract together with the hooks for loading data before the
    /// main page and for clearing cached data. Remote work goes through the vCloud client manager's
    /// Training and MessageCenter services, and local persistence goes through the local data
    /// manager.
    /// </summary>
    public class TrainingManager : ClientManager, ITrainingManager, ILoadDataBeforeShowMainPageManager, ICacheManager
    {
        #region Property and constructor

        /// <summary>
        /// Raised from OnAppliedCollectionChangedCallback, which re-wraps the list's change report
        /// so that this manager, not the list, is the sender.
        /// </summary>
        public event EventHandler<CollectionChangedArgs<LocalCourse>> AppliedCourseCollectionChanged;

        /// <summary>
        /// Backing list for AppliedCourses. It is built with OnAppliedCollectionChangedCallback, so
        /// its change reports surface as AppliedCourseCollectionChanged. It is keyed informally by
        /// course Id: the lookups below take the first match on Id.
        /// </summary>
        private readonly NotificationList<LocalCourse> _appliedCourses;
        public IList<LocalCourse> AppliedCourses => _appliedCourses;
        /// <summary>
        /// Number of courses requested per page. It also decides whether ShowMoreAppliedCourseAsync
        /// moves on to the next page. It is 20 by default and is reduced to 10 in the constructor
        /// when the login source is mobile.
        /// </summary>
        public int PageSize { get; private set; } = 20;

        private readonly IAccountManager _accountManager;
        /// <summary>
        /// Serializes GetCoursePoster and CheckImageExist. An existence check therefore waits for
        /// any lookup or download of a poster that is in progress.
        /// </summary>
        private readonly object _getPosterLocker = new object();
        /// <summary>
        /// Guards reads and writes of CourseImageData in the local store. It is taken on its own by
        /// GetLocalPoster and nested inside _getPosterLocker when GetCoursePoster stores a
        /// download, so the two locks are only ever acquired in that order.
        /// </summary>
        private readonly object _posterCacheLocker = new object();
        /// <summary>
        /// Queue fed by UpdateCacheCourses with DownLoadCoursePoster for each course whose poster
        /// is not cached yet. CancelDownloadPosterAsync cancels it.
        /// </summary>
        private readonly SequenceExecutor<LocalCourse> _downLoadCoursePosters =
            new SequenceExecutor<LocalCourse>("DownLoadCoursePosters");

        /// <summary>
        /// Page number that the next ShowMoreAppliedCourseAsync call requests.
        /// RefreshAppliedCourses resets it to 0 after loading page 0 itself.
        /// </summary>
        private int _pageIndex;
        private readonly ILocalDataManager _localDataManager;
        private readonly IPlatformManager _platformManager;
        private readonly IvCloudClientManager _vCloudClientManager;

        public TeacherLive TeacherLive { get; private set; }

        /// <summary>
        /// Assigned only in LoadDataBeforeShowMainPage, so code running before that, such as the
        /// relogin handler or dispose, must tolerate null here.
        /// </summary>
        public StudentLive StudentLive { get; private set; }

        public GuestLive GuestLive { get; private set; }

        public TrainingChatRoom TrainingChatRoom { get; private set; }

        public HistoryVideo HistoryVideo { get; private set; }


        /// <summary>
        /// Resolves its collaborators from AppManager, so the local data, vCloud client, platform
        /// and account managers must already be available when this manager is created. TeacherLive
        /// needs both the Training service and this manager.
        /// </summary>
        public TrainingManager()
        {
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            TeacherLive = new TeacherLive(_vCloudClientManager.Training, this);
            TrainingChatRoom = new TrainingChatRoom();
            HistoryVideo = new HistoryVideo();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _appliedCourses = new NotificationList<LocalCourse>(OnAppliedCollectionChangedCallback, 4);
            // Each handler attached here is detached in OnDisposeManagedResource. A new
            // subscription must be added in both places.
            _vCloudClientManager.Training.CourseStateChanged += OnCourseStateChanged;
            _vCloudClientManager.Training.SignedUpStateChanged += OnSignedUpStateChanged;
            _vCloudClientManager.Training.OrderFormPaySuccessed += OnOrderFormPaySuccessed;
            _vCloudClientManager.Training.CourseNoticeChanged += OnCourseNoticeChanged;
            _vCloudClientManager.Training.AllSpeakingStateChanged += OnAllSpeakingStateChanegd;
            _vCloudClientManager.AccountRelogin += OnAccountReloginAsync;

            // On mobile logins the page size drops from 20 to 10, which halves each
            // GetAppliedCourses request made by the paging methods.
            if (_platformManager.LoginSource == LoginSource.Mobile)
            {
                PageSize = 10;
            }
        }

        #endregion

        #region Course

        #region Event

        public event EventHandler<CourseDetailUpdateArgs> CourseDetailUpdated;

        public event EventHandler<SignUpStateChangedArgs> SignedUpStateChanged;
        public event EventHandler<OrderFormPaySuccessedArgs> OrderFormPaySuccessed;
        public event EventHandler<CourseNoticeChangedArgs> CourseNoticeChanged;
        public event EventHandler<AllSpeakingStateChangedArgs> AllSpeakingStateChanged;
        /// <summary>
        /// Passes the Training service's speaking-state notification straight through with this
        /// manager as sender.
        /// </summary>
        private void OnAllSpeakingStateChanegd(object sender, AllSpeakingStateChangedArgs e)
        {
                AllSpeakingStateChanged?.Invoke(this, e);
        }

        /// <summary>
        /// After a relogin, re-reads the course that is currently live from the server and replays
        /// any state or notice change that was missed while disconnected. The method is async void,
        /// so every failure is caught and logged here instead of escaping to the event source.
        /// </summary>
        private async void OnAccountReloginAsync(object sender, EventArgs e)
        {
            try
            {
                // A student's current course takes precedence. The teacher's course is used only
                // when the student side has none or StudentLive has not been created yet.
                var currentCourse = StudentLive?.CurrentCourse ?? TeacherLive?.CurrentCourse;
                if (currentCourse != null)
                {
                    var course = await GetCourseById(currentCourse.Id, false);
                    if (course != null)
                    {
                        if (currentCourse.State != course.State ||
                            currentCourse.TeacherState != course.TeacherState)
                        {
                            // The server can still report a course as Started while its teacher is
                            // not Started. For example, State=Started with TeacherState=Deserted
                            // is recorded locally as Deserted rather than Started, so listeners
                            // see the teacher as gone.
                            if (course.State == CourseState.Started && course.TeacherState != TeacherState.Started)
                            {
                                UpdateCourseState(currentCourse.Id, CourseState.Deserted);
                            }
                            else
                            {
                                UpdateCourseState(currentCourse.Id, course.State);
                            }
                        }

                        // The notice is compared separately from the state, so a relogin can raise
                        // both a state update and a notice change for the same course.
                        if (currentCourse.CourseNotice != course.CourseNotice)
                        {
                            OnCourseNoticeChanged(sender,
                                new CourseNoticeChangedArgs(course.Id, course.CourseNotice));
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Logger.WriteLineError($"TrainingManager OnAccountReloginAsync Error:{err}");
            }
        }

        /// <summary>
        /// Server-pushed state changes go through UpdateCourseState. They affect only courses that
        /// are already in the applied list.
        /// </summary>
        private void OnCourseStateChanged(object sender, CourseStateChangedArgs course)
        {
            Logger.WriteLineInfo($"TrainingManager OnCourseStateChanged courseId:{course.CourseId},courseState:{course.CourseState}");
            UpdateCourseState(course.CourseId, course.CourseState);
        }

        private void OnAppliedCollectionChangedCallback(object sender, CollectionChangedArgs<LocalCourse> e)
        {
            AppliedCourseCollectionChanged?.Invoke(this, new CollectionChangedArgs<LocalCourse>(e.RemovedItems,e.AddedItems));
        }

        #endregion

        #region LoadData task

        /// <summary>
        /// Runs before the main page is shown and creates StudentLive. Until this call, StudentLive
        /// is null and any code that reads it must check for that.
        /// </summary>
        public void LoadDataBeforeShowMainPage()
        {
            Logger.WriteLineInfo("Begin TrainingManager OnLogin");
            StudentLive = new StudentLive(_vCloudClientManager.Training);
            Logger.WriteLineInfo("End TrainingManager OnLogin");
        }
        #endregion

        /// <summary>
        /// Validates the course, uploads a local poster file, then creates the course on the
        /// server. On success it fills in the server-assigned ids and teacher details and adds the
        /// course to the applied list. Validation and upload failures return their own result
        /// codes; a null server reply or any exception yields Fail.
        /// </summary>
        public async Task<CourseResult> ApplyCourseAsync(LocalCourse localCourse)
        {
            try
            {
                var checkResult = CheckCourseDatas(localCourse);
                if (checkResult != CourseResult.Success)
                {
                    return checkResult;
                }

                // 上传海报成功
                if (!string.IsNullOrEmpty(localCourse.Poster))
                {
                    // localCourse.Poster holds a local file path at this point. A successful
                    // upload returns a token, and an empty token aborts before anything is created
                    // on the server.
                    var imageToken = _vCloudClientManager.MessageCenter.UploadFile(localCourse.Poster);
                    if (string.IsNullOrEmpty(imageToken))
                    {
                        return CourseResult.UpLoadPosterFail;
                    }
                    // The file's bytes are cached under the token's id before the path is
                    // replaced, so the list will not need to download a poster that was just
                    // uploaded.
                    SaveCoursePoster(localCourse.Poster, imageToken);
                    localCourse.Poster = imageToken;
                }
                AccountDetail detail = _accountManager.CurrentAccountDetail;
                //对于老师开课进行特别处理：往新创建的课程中设定为已开课状态
                if (detail.TrainingRoleType == TrainingRoleType.Teacher)
                {
                    localCourse.State = detail.TrainingRoleType == TrainingRoleType.Teacher? CourseState.Course : CourseState.Apply;
                    localCourse.ApplyState = detail.TrainingRoleType == TrainingRoleType.Teacher ? ApplyState.Applied : ApplyState.None;
                    // Teachers create the course as already opened: State is Course and ApplyState
                    // is Applied. The request goes through ApplyPassedCourseAsync, whose reply
                    // also carries the screen channel.
                    var courseResult = await _vCloudClientManager.Training.ApplyPassedCourseAsync(localCourse);
                    if (courseResult != null)
                    {
                        if (!string.IsNullOrEmpty(courseResult.Id) && courseResult.Result == CourseResult.Success)
                        {
                            localCourse.Id = courseResult.Id;
                            localCourse.ChatTableId = courseResult.ChatTableId;
                            localCourse.TeacherId = _localDataManager.AccountId;
                            // A missing avatar is replaced by an empty array, so listeners never
                            // receive a null avatar for a newly created course.
                            localCourse.Teacher.SmallAvatar = _accountManager.CurrentAccountDetail.SmallAvatar ?? new byte[0];
                            localCourse.Teacher.Id = _localDataManager.AccountId;
                            if (string.IsNullOrEmpty(localCourse.Teacher.Name))
                            {
                                localCourse.Teacher.Name = _accountManager.CurrentAccountDetail.DisplayName;
                            }
                            localCourse.ScreenChannel = courseResult.ScreenChannel;
                            localCourse.CredentialCode = courseResult.CredentialCode;
                            _appliedCourses.Add(localCourse);
                            return CourseResult.Success;
                        }
                        return courseResult.Result;
                    }
                }
                else
                {
                    // Other roles submit an application. The course is stored locally with State
                    // Apply and, unlike the teacher path, without a screen channel.
                    var courseResult = await _vCloudClientManager.Training.ApplyCourseAsync(localCourse);
                    if (courseResult != null)
                    {
                        if (!string.IsNullOrEmpty(courseResult.Id) && courseResult.Result == CourseResult.Success)
                        {
                            localCourse.State = CourseState.Apply;
                            localCourse.Id = courseResult.Id;
                            localCourse.ChatTableId = courseResult.ChatTableId;
                            localCourse.TeacherId = _localDataManager.AccountId;
                            localCourse.Teacher.SmallAvatar = _accountManager.CurrentAccountDetail.SmallAvatar ?? new byte[0];
                            localCourse.Teacher.Id = _localDataManager.AccountId;
                            if (string.IsNullOrEmpty(localCourse.Teacher.Name))
                            {
                                localCourse.Teacher.Name = _accountManager.CurrentAccountDetail.DisplayName;
                            }
                            localCourse.CredentialCode = courseResult.CredentialCode;
                            _appliedCourses.Add(localCourse);
                            return CourseResult.Success;
                        }
                        return courseResult.Result;
                    }
                }
            } catch (Exception e)
            {
                Logger.WriteLineError($"Apply course async Failed: {e}");
            }
            // Reached when the server reply was null or an exception was caught. Failed calls add
            // nothing to the applied list.
            return CourseResult.Fail;
        }

        /// <summary>
        /// Validates the course and updates it only when a course with the same Id is already in
        /// the applied list; otherwise it returns Fail. On success it reports the edited fields
        /// through CourseDetailUpdated.
        /// </summary>
        public async Task<CourseResult> UpdateCourseAsync(LocalCourse localCourse)
        {
            try
            {
                var checkResult = CheckCourseDatas(localCourse);
                if (checkResult != CourseResult.Success)
                {
                    return checkResult;
                }

                var existingCourse = _appliedCourses.FirstOrDefault(m => m.Id == localCourse.Id);
                if (existingCourse != null)
                {
                    // The poster is uploaded again only when the entry already in the list has a
                    // Poster that names an existing local file. Otherwise localCourse.Poster is
                    // sent to the server unchanged.
                    if (!string.IsNullOrEmpty(existingCourse.Poster) && File.Exists(existingCourse.Poster))
                    {
                        var imageToken = _vCloudClientManager.MessageCenter.UploadFile(localCourse.Poster);
                        if (string.IsNullOrEmpty(imageToken))
                        {
                            return CourseResult.UpLoadPosterFail;
                        }
                        SaveCoursePoster(localCourse.Poster, imageToken);
                        localCourse.Poster = imageToken;
                    }

                    var result = await _vCloudClientManager.Training.UpdateCourseAsync(localCourse);
                    if (result == CourseResult.Success)
                    {
                        // The entry in the applied list is not modified here. Listeners learn the
                        // six edited values, including the possibly new poster token, only from
                        // this CourseDetailUpdated call.
                        OnCourseDetailUpdated(localCourse.Id, new List<CourseDetailItem>()
                        {
                            new CourseDetailItem(CourseDetailItemType.Name, localCourse.Name),
                            new CourseDetailItem(CourseDetailItemType.StarTime, localCourse.StarTime),
                            new CourseDetailItem(CourseDetailItemType.Duration, localCourse.Duration),
                            new CourseDetailItem(CourseDetailItemType.Poster, localCourse.Poster),
                            new CourseDetailItem(CourseDetailItemType.CourseAvailability, localCourse.CourseAvailability),
                            new CourseDetailItem(CourseDetailItemType.CredentialCode, localCourse.CredentialCode),
                        });
                    }
                    return result;
                }
            } catch (Exception e)
            {
                Logger.WriteLineError($"Apply course async Failed: {e}");
            }
            return CourseResult.Fail;
        }

        /// <summary>
        /// Deletes on the server first. The local store entry and the list entry are removed only
        /// after the server reports Success.
        /// </summary>
        public async Task<CourseResult> DeleteCourseAsync(string courseId)
        {
            try
            {
                var courseResult = await _vCloudClientManager.Training.DeleteCourseAsync(courseId);
                if (courseResult == CourseResult.Success)
                {
                    var existingCourse = _appliedCourses.FirstOrDefault(m => m.Id == courseId);
                    _localDataManager.Delete(existingCourse);
                    _appliedCourses.Remove(existingCourse);
                }

                return courseResult;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Apply course async Failed: {e}");
            }
            return CourseResult.Fail;
        }

        /// <summary>
        /// Starts the list over: it clears the list, resets paging and synchronously fetches page 0
        /// with the given keyword and filters. UpdateCacheCourses runs in refresh mode, which also
        /// deletes the previously stored courses from the local store.
        /// </summary>
        public bool RefreshAppliedCourses(string keyWord, IEnumerable<CourseFilter> filters)
        {
            Logger.WriteLineInfo("Start Refresh Applied course");
            _appliedCourses.Clear();
            _pageIndex = 0;
            var courses = _vCloudClientManager.Training
               .GetAppliedCourses(0, PageSize, keyWord, filters)
               .ToList();
            UpdateCacheCourses(courses, true);
            Logger.WriteLineInfo("End UpdateCacheCourses");
            return courses.Count >= 0;
        }

        public async Task<LocalCourse> GetCourseById(string courseId, bool isTeacher)
        {
            return await _vCloudClientManager.Training.GetCourseById(courseId, isTeacher);
        }

        public async Task<bool> ShowMoreAppliedCourseAsync(string keyWord, IEnumerable<CourseFilter> filters)
        {
            // Page 0 is always loaded by RefreshAppliedCourses, so a paging index of 0 is bumped
            // to 1 before the request.
            _pageIndex = _pageIndex == 0  ? ++_pageIndex:_pageIndex;
            // The blocking fetch is moved onto the thread pool and materialized there, so the
            // caller's thread only awaits it.
            var courses = (await Task.Run(() => _vCloudClientManager.Training
                .GetAppliedCourses(_pageIndex, PageSize, keyWord, filters)
                .ToList()))
                .AsEnumerable();
            UpdateCacheCourses(courses.ToList());
            
            var count = courses.Count();
            // The index advances only after a full page. With PageSize 20, a reply of 20 courses
            // moves to page 2, while a reply of 12 stays on page 1. The next call then re-requests
            // page 1, and UpdateCacheCourses merges the repeats by Id instead of adding them
            // again.
            if (count >= PageSize)
            {
                _pageIndex++;
            }
            return count >= 0;
        }

        /// <summary>
        /// Merges fetched courses into the applied list by Id. A course not yet in the list is
        /// added. For a course already there, the old instance stays, and the differing fields are
        /// reported through CourseDetailUpdated. Poster downloads are queued only after the using
        /// scope ends.
        /// </summary>
        private void UpdateCacheCourses(IEnumerable<LocalCourse> courses, bool isRefresh = false)
        {
            List<LocalCourse> addCourses = new List<LocalCourse>();
            using (_appliedCourses.LockOnCollectionChanged())
            {
                if (isRefresh)
                {
                    // In refresh mode, the previously listed courses are removed from the local
                    // store as well as from the list before the new page is merged.
                    _localDataManager.DeleteMany(_appliedCourses);
                    _appliedCourses.Clear();
                }

                foreach (var course in courses)
                {
                    var existingCourse = _appliedCourses.FirstOrDefault(m => m.Id == course.Id);
                    if (existingCourse != null)
                    {
                        // The fetched object is not stored, so listeners must apply these reported
                        // changes to keep the displayed course current.
                        var detailItems = GetModifedItems(existingCourse, course).ToList();
                        if (detailItems.Any())
                        {
                            OnCourseDetailUpdated(course.Id, detailItems);
                        }

                        // A course is queued for poster download when it has a poster token with
                        // no non-empty image cached under that token's id. Its detail is refreshed
                        // once the image arrives.
                        if (!string.IsNullOrEmpty(course.Poster) && !CheckImageExist(course.Poster))
                        {
                            addCourses.Add(course);
                        }
                    }
                    else
                    {
                        _appliedCourses.Add(course);
                        if (!string.IsNullOrEmpty(course.Poster) && !CheckImageExist(course.Poster))
                        {
                            addCourses.Add(course);
                        }
                    }
                }
            }
            // Downloads are queued outside the using scope over the list, so each poster fetch
            // runs through _downLoadCoursePosters and not while that scope is open.
            if (addCourses.Any())
            {
                foreach (var localCourse in addCourses)
                {
                    _downLoadCoursePosters.Add(DownLoadCoursePoster, localCourse);
                }
            }
        }

        /// <summary>
        /// Single point where CourseDetailUpdated is raised. The item count is logged, which
        /// enumerates detailItems once before the event is raised.
        /// </summary>
        protected void OnCourseDetailUpdated(string courseId, IEnumerable<CourseDetailItem> detailItems)
        {
            Logger.WriteLineInfo($"TrainingManager UpdateCourseState courseId:{courseId},detailItemsCount:{detailItems.Count()}");
            CourseDetailUpdated?.Invoke(this, new CourseDetailUpdateArgs(courseId, detailItems));
        }

        /// <summary>
        /// On Success the course is taken out of the applied list. Exceptions are logged and mapped
        /// to Fail.
        /// </summary>
        public async Task<CourseResult> SubscribeCourseAsync(string courseId)
        {
            try
            {
                CourseResult result = await _vCloudClientManager.Training.SubscribeCourseAsync(courseId);
                if (result == CourseResult.Success)
                {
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
        /// Mirrors SubscribeCourseAsync: on Success the course is removed from the applied list,
        /// and exceptions map to Fail.
        /// </summary>
        public async Task<CourseResult> UnSubscribeCourseAsync(string courseId)
        {
            try
            {
                CourseResult result = await _vCloudClientManager.Training.UnSubscribeCourseAsync(courseId);
                if (result == CourseResult.Success)
                {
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

        public async Task<OnlineMembersInfo> GetCourseMembersAsync(string courseId, int startIndex, int pageSize)
        {
            return await _vCloudClientManager.Training.GetCourseMembersAsync(courseId,startIndex,pageSize);
        }

        public int GetCourseOnLineMemberCount(string courseId)
        {
           return _vCloudClientManager.Training.GetCourseOnLineMemberCount(courseId);
        }

        public void ReStartLive(IList<DeviceChangedType> deviceChangedTypes)
        {
            TeacherLive.ReStartLive(deviceChangedTypes);
        }

        /// <summary>
        /// Changes one member's speaking state at a table. An empty table id or a null member id
        /// returns false without calling the server.
        /// </summary>
        public async Task<bool> SetStudentStateAsync(string tableId, SpeakingState state, string memberId)
        {
            if (string.IsNullOrEmpty(tableId) || memberId == null)
            {
                return false;
            }

            return await _vCloudClientManager.MessageCenter.ChangeTableMemberSpeakingState(tableId, state, false, memberId);
        }

        /// <summary>
        /// Changes the speaking state for the table's members except those listed. A null list
        /// returns false, while an empty list is passed on to MessageCenter.
        /// </summary>
        public async Task<bool> SetStudentStateAsync(string tableId, SpeakingState state, List<string> exceptMemberIds)
        {
            if (string.IsNullOrEmpty(tableId) || exceptMemberIds == null)
            {
                return false;
            }
            return await _vCloudClientManager.MessageCenter.ChangeTableMemberSpeakingState(tableId, state, exceptMemberIds);
        }

        /// <summary>
        /// Leaves the teacher's current class. On success it marks that course Deserted, so
        /// listeners receive TeacherState Deserted and State Deserted. The course id can be null
        /// when no course is live, and it is passed to LeaveClass as it is.
        /// </summary>
        public async Task<bool> TeacherLeaveCourseAsync()
        {
            try {
                Logger.WriteLineInfo($"TrainingManager TeacherLeaveCourse courseId:Enter!");
                var courseId = TeacherLive?.CurrentCourse?.Id;
                var result = await _vCloudClientManager.Training.LeaveClass(courseId);
                if (result)
                {
                    UpdateCourseState(courseId, CourseState.Deserted);
                }
                Logger.WriteLineInfo($"TrainingManager TeacherLeaveCourse courseId:{courseId}");
                return result;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"TeacherLeaveCourse Error:{e}");
            }
            return false;
        }

        /// <summary>
        /// Teardown order: leave the live class, detach every event handler attached in the
        /// constructor, clear the current courses on the thread pool, then cancel queued poster
        /// downloads.
        /// </summary>
        protected override async void OnDisposeManagedResource()
        {
            await TeacherLeaveCourseAsync();
            _vCloudClientManager.Training.CourseStateChanged -= OnCourseStateChanged;
            _vCloudClientManager.Training.SignedUpStateChanged -= OnSignedUpStateChanged;
            _vCloudClientManager.Training.OrderFormPaySuccessed -= OnOrderFormPaySuccessed;
            _vCloudClientManager.Training.CourseNoticeChanged -= OnCourseNoticeChanged;
            _vCloudClientManager.Training.AllSpeakingStateChanged -= OnAllSpeakingStateChanegd;
            _vCloudClientManager.AccountRelogin -= OnAccountReloginAsync;
            await Task.Run(() =>
            {
                TeacherLive.CurrentCourse = null;
                if (StudentLive != null)
                {
                    StudentLive.CurrentCourse = null;
                }
            });
            await CancelDownloadPosterAsync();
        }

        /// <summary>
        /// Empties only the in-memory applied list and leaves the local store entries in place.
        /// </summary>
        public void ClearCache()
        {
            // 释放资源
            _appliedCourses.Clear();
        }

        #region private

        /// <summary>
        /// Caches a just-uploaded poster under the id taken from its token. A missing or
        /// zero-length file stores nothing.
        /// </summary>
        private void SaveCoursePoster(string posterPath, string imageToken)
        {
            byte[] datas = new byte[0];
            if (File.Exists(posterPath))
            {
                datas = File.ReadAllBytes(posterPath);
            }

            if (!datas.Any())
            {
                return;
            }

            CourseImageData imageData = new CourseImageData()
            {
                Id = GetImageIdFromToken(imageToken),
                ImageDatas = datas
            };
            _localDataManager.Store(imageData);
        }

        /// <summary>
        /// Validates a course in a fixed order and returns the first failure. For example, an empty
        /// name with a past start time returns EmptyCourseName. Information of 300 characters
        /// passes, and 301 characters returns TooLongInformation.
        /// </summary>
        private CourseResult CheckCourseDatas(LocalCourse course)
        {
            if (string.IsNullOrEmpty(course.Name))
            {
                return CourseResult.EmptyCourseName;
            }

            if (!string.IsNullOrEmpty(course.Information) && course.Information.Length > 300)
            {
                return CourseResult.TooLongInformation;
            }

            // Year 1 is the year of default(DateTime), so an unset start time is rejected before
            // the past-time check.
            if (course.StarTime.Year==1)
            {
                return CourseResult.DateTimeCannotBeEmpty;
            }
            // A start time equal to the current local time already counts as past. Only a strictly
            // later time passes.
            if (DateTime.Compare(DateTime.Now,course.StarTime)>=0)
            {
                return CourseResult.DateTimeCannotBePastedTime;
            }

            // Duration must be strictly positive, so 0 is rejected.
            if (course.Duration <= 0)
            {
                return CourseResult.DurationShouldRatherThanZero;
            }
            return CourseResult.Success;
        }

        /// <summary>
        /// Removes the first applied course with the given Id, using the same lookup as the other
        /// methods.
        /// </summary>
        private void RemoveCourse(string courseId)
        {
            var existingCourse = _appliedCourses.FirstOrDefault(m => m.Id == courseId);
            _appliedCourses.Remove(existingCourse);
        }

        /// <summary>
        /// Re-raises the Training service's sign-up change with this manager as sender.
        /// </summary>
        protected void OnSignedUpStateChanged(object sender, SignUpStateChangedArgs e)
        {
            SignedUpStateChanged?.Invoke(this, e);
        }

        /// <summary>
        /// 获取课程主要信息的改变的字段
        /// </summary>
        /// <param name="oldCourse"></param>
        /// <param name="course"></param>
        /// <returns></returns>
        protected IEnumerable<CourseDetailItem> GetModifedItems(LocalCourse oldCourse, LocalCourse course)
        {
            // Compares the two courses property by property through reflection over every public
            // property of LocalCourse. Only properties whose name matches a CourseDetailItemType
            // member can produce an item.
            List<CourseDetailItem> detailItems = new List<CourseDetailItem>();
            foreach (var propertyInfo in typeof(LocalCourse).GetProperties())
            {
                try
                {
                    var newValue = propertyInfo.GetValue(course);
                    var oldValue = propertyInfo.GetValue(oldCourse);
                    bool hasModifyed;
                    // Two nulls count as unchanged. Exactly one null counts as changed, and the
                    // new value, possibly null, is reported.
                    if (oldValue == null && newValue == null)
                    {
                        hasModifyed = false;
                    }
                    else if (oldValue == null || newValue == null)
                    {
                        hasModifyed = true;
                    }
                    else if (propertyInfo.PropertyType == typeof(DateTime))
                    {
                        // DateTime values are compared with DateTime.Compare instead of boxed
                        // Equals.
                        hasModifyed = DateTime.Compare((DateTime) oldValue, (DateTime) newValue) != 0;
                    }
                    else
                    {
                        // Other values use the old value's Equals. For reference types without
                        // value equality, a fresh but identical instance therefore counts as
                        // changed.
                        hasModifyed = !oldValue.Equals(newValue);
                    }

                    // Enum.TryParse here is case-sensitive. For example, a changed Name property
                    // becomes CourseDetailItemType.Name, while a changed property whose name has
                    // no matching member is dropped.
                    if (hasModifyed && Enum.TryParse(propertyInfo.Name, out CourseDetailItemType result))
                    {
                        // Poster changes are left out because DownLoadCoursePoster reports the
                        // poster once its image is in the local store.
                        if (result == CourseDetailItemType.Poster)
                        {
                            continue;
                        }
                        detailItems.Add(new CourseDetailItem(result, newValue));
                    }
                }
                catch (Exception e)
                {
                    // A failure on one property is logged and the loop moves on, so one unreadable
                    // property does not suppress the others.
                    Logger.WriteLineError($"Get changed course detail failed :{e}");
                }
            }
            return detailItems;
        }

        protected string GetImageIdFromToken(string urlToken)
        {
            // Extracts the id under which poster images are stored from a file token.
            return TokenConvertHelper.GetFileTokenValue(urlToken);
        }

        /// <summary>
        /// Looks up a poster in the local store only, without downloading. It falls back to the
        /// default course poster, or returns null when needDefault is false, if the token id is
        /// empty, nothing is stored or the lookup throws.
        /// </summary>
        public byte[] GetLocalPoster(string imageToken, bool needDefault=true)
        {
           string tokenId = TokenConvertHelper.GetFileTokenValue(imageToken);
            lock (_posterCacheLocker)
            {
                if (!string.IsNullOrEmpty(tokenId))
                {
                    try
                    {
                        var img = _localDataManager.Get<CourseImageData>(tokenId);
                        if (img != null && img.ImageDatas != null)
                        {
                            return img.ImageDatas;
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"No Course Poster:{e}");
                    }
                }
            } 
            // 如果还没获取到本地头像啊，则返回本地默认头像
            return needDefault ? LoadImageHelper.LoadDefaultCoursePoster() : null;
        }

        /// <summary>
        /// Runs the possibly downloading GetCoursePoster on the thread pool. A null result becomes
        /// an empty array, so callers always get a non-null array.
        /// </summary>
        public async Task<byte[]> GetCoursePosterAsync(string imageToken)
        {
            var course = await Task.Run(() => GetCoursePoster(imageToken, true));
            return course ?? new byte[0];
        }

        /// <summary>
        /// 如果云端存在头像，则从云端拉取课程海报。
        ///  1、首先查看本地是否存在海报。
        ///  2、如果本地海报不存在，则需要更细海报
        /// </summary>
        /// <param name="imageToken"></param>
        /// <param name="needDefault"></param>
        /// <returns></returns>
        public byte[] GetCoursePoster(string imageToken, bool needDefault = true)
        {
            // The whole lookup and download runs under one lock. Concurrent requests, including
            // the queued downloads and CheckImageExist, therefore do not fetch or store the same
            // poster in parallel.
            lock (_getPosterLocker)
            {
                FileTokenInfo  fileTokenInfo = new FileTokenInfo(imageToken);
                string tokenId = fileTokenInfo.TokenId;
                Logger.WriteLineInfo("GetCoursePoster tokenId " + imageToken);
                // An empty token id skips both the cache and the download and goes straight to the
                // default poster or null.
                if (!string.IsNullOrEmpty(tokenId))
                {
                    try
                    {
                        // A cached image is returned without any download.
                        var img = _localDataManager.Get<CourseImageData>(tokenId);
                        if (img != null && img.ImageDatas != null)
                        {
                            return img.ImageDatas;
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"No Course Poster:{e}");
                    }

                    try
                    {
                        byte[] datas = new byte[0];
                        // Downloads into the platform's download cache folder. The helper's result
                        // is either an in-memory ByteBuffer or a FileBuffer.
                        var fileBuffer = DownloadHelper.GetFile(imageToken, _platformManager.DownloadFileCacheFolder, null, null, 10000);
                        if (fileBuffer is ByteBuffer)
                        {
                            datas = ((ByteBuffer)fileBuffer).GetBytes();
                        }
                        else if (fileBuffer is FileBuffer)
                        {
                            // For a FileBuffer, the file content is read in full and its file is
                            // deleted once the bytes are in memory.
                            datas = ((FileBuffer)fileBuffer).ReadBytes(0, ((FileBuffer)fileBuffer).Size);
                            ((FileBuffer)fileBuffer).DeleteFile();
                            Logger.WriteLineWarn(" Get file size large than 4M(GetCoursePoster) tokenId " + imageToken + " ,it shoud be fileBuffer");
                        }
                       
                        // Only a non-empty download is stored. An empty download is still returned
                        // as an empty array rather than the default poster, so callers see no
                        // image.
                        if (datas.Any())
                        {
                            var data = new CourseImageData
                            {
                                Id = tokenId,
                                ImageDatas = datas
                            };
                            // Stores under _posterCacheLocker while already holding
                            // _getPosterLocker. GetLocalPoster takes only the inner lock, so it
                            // never waits on this one in reverse order.
                            lock (_posterCacheLocker)
                            {
                                _localDataManager.Store(data);
                            }
                        }
                        return datas;
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"Get Course Poster Error:{e}");
                    }
                }
            }

            // Reached for an empty token id or after the download threw.
            return needDefault ? LoadImageHelper.LoadDefaultCoursePoster() : null;
        }

        /// <summary>
        /// Work item run for each course queued in UpdateCacheCourses. It fetches the poster
        /// without a default and raises a Poster detail update only when real bytes came back. It
        /// returns true even when nothing was downloaded, and false only for a missing token or an
        /// exception.
        /// </summary>
        protected bool DownLoadCoursePoster(LocalCourse course)
        {
            try
            {
                string imageToken = course.Poster;
                if (string.IsNullOrEmpty(imageToken))
                {
                    return false;
                }
                byte[] datas = GetCoursePoster(imageToken, false);
                if (datas != null && datas.Any())
                {
                    OnCourseDetailUpdated(course.Id,
                        new[] { new CourseDetailItem(CourseDetailItemType.Poster, course.Poster) });
                }
                return true;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"DownLoadCoursePoster Error: {e}");
                return false;
            }
        }

        /// <summary>
        /// Reports whether a non-empty image is stored for the token's id. An empty id, a missing
        /// entry or a lookup exception all yield false, which makes UpdateCacheCourses queue a
        /// download.
        /// </summary>
        protected bool CheckImageExist(string imageToken)
        {
            string tokenId = TokenConvertHelper.GetFileTokenValue(imageToken);
            if (!string.IsNullOrEmpty(tokenId))
            {
                // Takes the same lock as GetCoursePoster, so the check waits for any lookup or
                // download of a poster already in progress.
                lock (_getPosterLocker)
                {
                    try
                    {
                        var img = _localDataManager.Get<CourseImageData>(tokenId);
                        if (img != null && img.ImageDatas != null)
                        {
                            return img.ImageDatas.Any();
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"No Course Poster:{e}");
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Cancels the poster queue on the thread pool so the caller is not blocked by the cancel
        /// call.
        /// </summary>
        public async Task CancelDownloadPosterAsync()
        {
            await Task.Run(() =>
           {
               _downLoadCoursePosters.Cancel();
           });
        }
        #endregion

        /// <summary>
        /// Updates the state of an applied course and tells listeners which fields changed. Courses
        /// not in the applied list are only logged. For example, Started sends TeacherState=Started
        /// followed by State=Started, while Deserted sends TeacherState=Deserted followed by
        /// State=Deserted.
        /// </summary>
        public void UpdateCourseState(string courseId, CourseState state)
        {
            Logger.WriteLineInfo($"TrainingManager UpdateCourseState courseId:{courseId},courseState:{state}");
            var existingCourse = _appliedCourses.FirstOrDefault(m => m.Id == courseId);
            if (existingCourse != null)
            {
                List<CourseDetailItem> items = new List<CourseDetailItem>();
                // Only Started adds a teacher-state item ahead of the State item. Every other
                // state except Deserted sends State alone.
                if (state == CourseState.Started)
                {
                    items.Add(new CourseDetailItem(CourseDetailItemType.TeacherState, TeacherState.Started));
                }

                // For Deserted the teacher is marked as gone too, so the UI can show the course as
                // abandoned.
                if (state == CourseState.Deserted)
                {
                    existingCourse.State = state;
                    items.Add(new CourseDetailItem(CourseDetailItemType.TeacherState, TeacherState.Deserted));
                    items.Add(new CourseDetailItem(CourseDetailItemType.State, state));
                }
                else
                {
                    existingCourse.State = state;
                    items.Add(new CourseDetailItem(CourseDetailItemType.State, state));
                }

                OnCourseDetailUpdated(courseId, items);
            }
            else
            {
                Logger.WriteLineInfo("TrainingManager UpdateCourseState existingCourse is Null");
            }
        }

        #endregion

        #region checky

        /// <summary>
        /// Passes order creation straight to the Training service.
        /// </summary>
        public async Task<OrderFormInfo> CreateOrderForm(Commodity commodity,string commodityId, string name)
        {
            return await _vCloudClientManager.Training.CreateOrderForm(commodity, commodityId, name);
        }
        /// <summary>
        /// A paid NormalApply order removes the matching course from the applied list, but only
        /// while that course is still marked unpaid. The event is re-raised in every case,
        /// including other commodities.
        /// </summary>
        private void OnOrderFormPaySuccessed(object sender, OrderFormPaySuccessedArgs e)
        {
            if (e.Commodity == Commodity.NormalApply)
            {
                var course = _appliedCourses.FirstOrDefault(c => c.Id == e.CommodityId);
                if (course != null && !course.IsPaid)
                {
                    _appliedCourses.Remove(course);
                }
            }
            OrderFormPaySuccessed?.Invoke(this,e);
        }

        private void OnCourseNoticeChanged(object sender, CourseNoticeChangedArgs e)
        {
            CourseNoticeChanged?.Invoke(this,e);
        }

        /// <summary>
        /// Asks the server for the current payment state and raises the pay-success event when it
        /// is Paid. A null reply raises nothing and is returned as null.
        /// </summary>
        public async Task<OrderFormPaySuccessedArgs> RefreshPayResult(Commodity commodity, string commodityId)
        {
            var result = await _vCloudClientManager.Training.RefreshPayResult(commodity, commodityId);
            // Only a paid order raises the pay-success event.
            if (result?.PaymentState == PaymentState.Paid)
            {
                OrderFormPaySuccessed?.Invoke(this,result);
            }
            return result;
        }

        public async Task<string> GetCourseAgreementUrl()
        {
            return await _vCloudClientManager.Training.GetCourseAgreementUrl();
        }
        #endregion

        #region vVideo

        /// <summary>
        /// Records a browse of a training item on the server, without awaiting or checking a
        /// result.
        /// </summary>
        public void CreateBrowseTrainingRecord(string id, TrainingType type)
        {
            _vCloudClientManager.Training.CreateBrowseTrainingRecord(id, type);
        }

        #endregion

        #region course assistant

        /// <summary>
        /// 添加课程的助教
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public async Task<AddCourseAssistantState> AddCourseAssistantAsync(string courseId, string userId)
        {
            // Thin pass-through to the Training service. The added assistant is not cached here.
            return await _vCloudClientManager.Training.AddCourseAssistantAsync(courseId, userId);
        }

        /// <summary>
        /// 删除指定课程的助教信息
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public async Task<bool> DeleteCourseAssistantAsync(string courseId, string userId)
        {
            return await _vCloudClientManager.Training.DeleteCourseAssistantAsync(courseId, userId);
        }

        /// <summary>
        /// 根据课程获取课程助教信息
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        public async Task<List<AccountDetail>> FindCourseAssistantAsync(string courseId)
        {
            return await _vCloudClientManager.Training.FindCourseAssistantAsync(courseId);
        }

        #endregion

        #region course guest

        /// <summary>
        /// 添加课程的嘉宾
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public async Task<AddCourseGuestState> AddCourseGuestAsync(string courseId, string userId)
        {
            return await _vCloudClientManager.Training.AddCourseGuestAsync(courseId, userId);
        }

        /// <summary>
        /// 删除指定课程的嘉宾信息
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public async Task<bool> DeleteCourseGuestAsync(string courseId, string userId)
        {
            return await _vCloudClientManager.Training.DeleteCourseGuestAsync(courseId, userId);
        }

        /// <summary>
        /// 根据课程获取课程嘉宾信息
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        public async Task<List<AccountDetail>> FindCourseGuestAsync(string courseId)
        {
            return await _vCloudClientManager.Training.FindCourseGuestAsync(courseId);
        }

        #endregion

        #region InviteCenter

        public async Task<Interfaces.Data.Training.CoursePromotion> GetCoursePromotionAsync(string courseId)
        {
            return await _vCloudClientManager.Training.GetCoursePromotionAsync(courseId);

        }
        #endregion

        #region CourseNotice

        public async Task<bool> UpdateCourseNoticeAsync(string courseId, string notice)
        {
            return await _vCloudClientManager.Training.UpdateCourseNoticeAsync(courseId, notice);

        }

        #endregion

        #region 课程会议相关接口

        /// <summary>
        /// 操作会议中的参会人员（添加和删除）
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="meetingMemberId"></param>
        /// <param name="operateType"></param>
        /// <returns></returns>
        public async Task<bool> OperateCoursetMeetingMembers(string courseId,string meetingMemberId,  MessageOperateType operateType)
        {
            // Adds or removes a meeting member. Only Successful returns true; every other outcome
            // shows a hint and returns false.
            var result = await _vCloudClientManager.Training.OperateCoursetMeetingMembers(courseId, meetingMemberId,
                operateType);
            if (result == OperateCoursetMeetingState.Successful)
            {
                return true;
            }

            //添加失败的弹窗提示处理
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            // The hint is shown through the main dispatcher because this method can resume after
            // the await on a thread other than the UI thread.
            _platformManager.MainDispatcher.Invoke((() => 
            {
                switch (result)
                {               
                    case OperateCoursetMeetingState.CantAddTeacher:
                        uiManager.ShowHintMessage("CantAddTeacher");
                        break;
                    case OperateCoursetMeetingState.CourseAlreadyStarted:
                        uiManager.ShowHintMessage("CourseAlreadyStarted");
                        break;
                    case OperateCoursetMeetingState.UserNameDuplicated:
                        uiManager.ShowHintMessage("UserNameDuplicated");
                        break;
                    // The hint key here differs from the enum member name, so renaming either side
                    // needs care.
                    case OperateCoursetMeetingState.ParticipantsCannotBeAdd:
                        uiManager.ShowHintMessage("ParticipantsCannotBeAdded");
                        break;
                    case OperateCoursetMeetingState.CantAddAssistant:
                        uiManager.ShowHintMessage("CantAddAssistant");
                        break;                    
                    case OperateCoursetMeetingState.CourseHasEnded:
                        uiManager.ShowHintMessage("CourseHasEnded");
                        break;
                    // Any state without its own case, including states added to the enum later,
                    // shows the generic OperationFailed hint.
                    default:
                        uiManager.ShowHintMessage("OperationFailed");
                        break;
                }
            }));
            return false;
        }


        /// <summary>
        /// Passes the participant lookup straight to the Training service.
        /// </summary>
        public async Task<List<AccountDetail>> FindCourseParticipantAsync(string courseId)
        {
            return await _vCloudClientManager.Training.FindCourseParticipantAsync(courseId);
        }
        #endregion

    }
}
