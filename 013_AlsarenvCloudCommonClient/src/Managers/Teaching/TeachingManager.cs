/*
 * Keeps the client-side teaching state in NotificationList collections: exam papers, classes,
 * answer sheets, distribution records, student terminal images, student and user lists, and
 * mutual-evaluation assignments. Each list's change callback re-raises one of this manager's
 * public events. Most fetch methods turn a start index into a page number, request that page from
 * _vCloudClientManager.Teaching, clear the list when the start index is 0, and merge the page by
 * Id so a changed entry replaces the old one at the same position. Write operations call the
 * server first and patch the matching cached item only when the server reports success. Preview
 * and full-size images are fetched on two executors that check the local data store first,
 * download through DownloadHelper otherwise, and store the bytes for later use. The three
 * collaborating managers are looked up once in the constructor, so they must be registered with
 * AppManager before this manager is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels;
using Alsaren.vCloud.Common.Storage;
using Alsaren.vCloud.Common.Storage.Download;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;

namespace Alsaren.vCloud.Common.Client.Managers.Teaching
{
    /// <summary>
    /// Serves both teacher and student screens. The public IEnumerable properties expose the
    /// private lists directly, so subscribers should react to the *Changed events rather than poll
    /// the collections.
    /// </summary>
    public class TeachingManager : ClientManager, ITeachingManager
    {
        #region 字段      
        /// <summary>
        /// Resolved from AppManager in the constructor. Its Teaching member makes every server call
        /// in this class, and results from it feed straight into the cached lists.
        /// </summary>
        private readonly IvCloudClientManager _vCloudClientManager;
        /// <summary>
        /// Supplies the account Id stamped on newly created papers. It also caches downloaded image
        /// bytes, keyed by file token.
        /// </summary>
        private readonly ILocalDataManager _localDataManager;
        /// <summary>
        /// Supplies DownloadFileCacheFolder, the folder DownloadHelper.GetFile writes into before
        /// bytes are read back.
        /// </summary>
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// Each NotificationList here is built in the constructor with a callback that re-raises
        /// the matching public event with this manager as sender. Every add, remove, insert and
        /// clear therefore reaches subscribers.
        /// </summary>
        private readonly NotificationList<ExamPaper> _examPapers;
        private readonly NotificationList<ClassInfo> _classes;
        private readonly NotificationList<AnswerSheet> _answerSheetsByTeacher;
        private readonly NotificationList<DistributionRecord> _distributionRecords;
        private readonly NotificationList<TeachingTerminalImageData> _studentTerminalImageDatas;
        private readonly NotificationList<TeachingStudentInfo> _studentInfos;
        private readonly NotificationList<TeachingUserInfoMessage> _teachingUserInfos;
        private readonly NotificationList<EvaluationAssignment> _studentMutualEvaluationDatas;
      
        private int _pageIndex;
        /// <summary>
        /// Backing value for IsShowClass. Assign through the property so ShowClassChanged fires.
        /// </summary>
        private bool _isShowClass;
        /// <summary>
        /// Backing value for ifFinishedWatching. Assign through the property so
        /// ifFinishedWatchingEvent fires.
        /// </summary>
        private bool _ifFinishedWatching;
        private bool _ifShowFinishedLogo;
        #endregion

        #region 属性      
        /// <summary>
        /// Fixed page length used to turn start indexes into page numbers by rounding up. For
        /// example, startIndex 45 gives 45/20 = 2 with remainder 5, so page 3; startIndex 40 gives
        /// exactly page 2.
        /// </summary>
        public int PageSize => 20;
        /// <summary>
        /// 试卷集（教师拥有的试卷(备考+作业)）
        /// </summary>
        public IEnumerable<ExamPaper> ExamPapers => _examPapers;

        /// <summary>
        /// 试卷集合改变事件
        /// </summary>
        public event EventHandler<CollectionChangedArgs<ExamPaper>> ExamPaperCollectionChanged;

        /// <summary>
        /// 试卷更新事件
        /// </summary>
        public event EventHandler<ExamPaper> ExamPaperUpdated;
        #endregion

        #region 班级属性
        /// <summary>
        /// 班级列表
        /// </summary>
        public IEnumerable<ClassInfo> Classes => _classes;

        /// <summary>
        /// 班级集合改变事件
        /// </summary>
        public event EventHandler<CollectionChangedArgs<ClassInfo>> ClassInfoCollectionChanged;

        /// <summary>
        /// 班级更新事件
        /// </summary>
        public event EventHandler<ClassInfo> ClassInfoUpdated;

        #endregion
        #region 学情相关属性
        /// <summary>
        /// Replaced as a whole by GetUserClassDetails whenever that call receives non-null details.
        /// It stays null until then.
        /// </summary>
        public List<TeachingUserInfo> SelectedClassAssistants { get; set; }
        /// <summary>
        ///  班级学情分析集合
        /// </summary>
        public IEnumerable<AnswerSheet> AnswerSheetsByTeacher => _answerSheetsByTeacher;
        /// <summary>
        /// 班级学情分析集合改变事件
        /// </summary>
        public event EventHandler<CollectionChangedArgs<AnswerSheet>> AnswerSheetCollectionChanged;

        /// <summary>
        /// 教学分发集合
        /// </summary>
        public IEnumerable<DistributionRecord> DistributionRecords => _distributionRecords;

        /// <summary>
        /// 教学分发发生改变事件
        /// </summary>
        public event EventHandler<CollectionChangedArgs<DistributionRecord>> DistributionRecordCollectionChanged;

        /// <summary>
        /// 教学分发数据发生变化
        /// </summary>
        public event EventHandler<DistributionRecord> DistributionRecordUpdated;

        #endregion
        #region 学生端的属性
        /// <summary>
        /// Class options for the selector. GetSelectedClass rebuilds it, putting an "All" entry
        /// with a null Id at index 0 ahead of the returned classes.
        /// </summary>
        public List<ClassOptionViewModel> ClassesOfGuiPei { get; set; }
        public ClassOptionViewModel SelectedClass { get; set; }
        /// <summary>
        /// Class filter that GetDistributionRecords reads at call time. Set it before asking for
        /// the first page of distribution records.
        /// </summary>
        public List<string> SelectedClassIds { get; set; }
        public bool IsShowClassCombox { get; set; }
        public IEnumerable<TeachingTerminalImageData> StudentTerminalImageDatas => _studentTerminalImageDatas;

        /// <summary>
        /// 学生答案图片集改变事件
        /// </summary>
        public event EventHandler<CollectionChangedArgs<TeachingTerminalImageData>> StudentTerminalImageDatasChanged;

        /// <summary>
        /// 班级学生信息
        /// </summary>
        public IEnumerable<TeachingStudentInfo> StudentInfos => _studentInfos;

        /// <summary>
        /// 班级学生信息集合改变事件
        /// </summary>
        public event EventHandler<CollectionChangedArgs<TeachingStudentInfo>> StudentInfosCollectionChanged;

        public IEnumerable<TeachingUserInfoMessage> TeachingUserInfos => _teachingUserInfos;
        public event EventHandler<CollectionChangedArgs<TeachingUserInfoMessage>> TeachingUserInfosCollectionChanged;


        public IEnumerable<EvaluationAssignment> StudentMutualEvaluationDatas => _studentMutualEvaluationDatas;
        public event EventHandler<CollectionChangedArgs<EvaluationAssignment>> StudentMutualEvaluationDatasChanged;

        /// <summary>
        /// 显示班级切换属性改变事件
        /// </summary>
        public event EventHandler<bool> ShowClassChanged;

        /// <summary>
        /// 是否显示班级切换
        /// </summary>
        public bool IsShowClass
        {
            get { return _isShowClass; }
            set
            {
                // The setter raises ShowClassChanged on every assignment, even when the value
                // hasn't changed, so handlers must tolerate repeated notifications.
                _isShowClass = value;
                ShowClassChanged?.Invoke(this, _isShowClass);
            }
        }
        #endregion

        /// <summary>
        /// 视频是否看完
        /// </summary>
        public bool ifFinishedWatching
        {
            get { return _ifFinishedWatching; }
            set
            {
                // Raised on every assignment, not only when the value changes.
                _ifFinishedWatching = value;
                ifFinishedWatchingEvent?.Invoke(this, value);
            }
        }

        /// <summary>
        /// 视频是否看完事件
        /// </summary>
        public event EventHandler<bool> ifFinishedWatchingEvent;

        /// <summary>
        /// 是否显示视频看完标识
        /// </summary>
        public bool ifShowFinishedLogo
        {
            get { return _ifShowFinishedLogo; }
            set
            {
                // Like ifFinishedWatching, this raises its event on every assignment, including
                // repeats of the same value.
                _ifShowFinishedLogo = value;
                ifShowFinishedLogoEvent?.Invoke(this, value);
            }
        }

        /// <summary>
        /// 是否显示视频看完标识事件
        /// </summary>
        public event EventHandler<bool> ifShowFinishedLogoEvent;

        /// <summary>
        /// Queue for preview-image downloads. GetTerminalImageDatas and
        /// GetMutualEvaluationAssignments add each newly cached record with DownLoadPreviewImage as
        /// its handler. That handler writes PreviewImage onto the record object itself, so the UI
        /// sees the image appear on an item already in the list.
        /// </summary>
        private readonly SequenceExecutor<TeachingTerminalImageData> _downloadPreviewImageExecutor =
            new SequenceExecutor<TeachingTerminalImageData>("DownLoadTeachingPreviewImage");

        /// <summary>
        /// Queue for full-size image downloads fed by GetDownLoadImageData. Its handler reports the
        /// outcome through the DownloadAddress of the queued info object, not through a return
        /// value the caller can await.
        /// </summary>
        private readonly SequenceExecutor<TeachingImageDownLoadInfo> _downloadImageExecutor =
            new SequenceExecutor<TeachingImageDownLoadInfo>("DownLoadTeachingImage");
        public TeachingManager()
        {
            // Passing each callback here is what links the private collections to the public
            // *Changed events. A list created without its callback would change without notifying
            // anyone.
            _examPapers = new NotificationList<ExamPaper>(CollectionChangedCallback);
            _classes = new NotificationList<ClassInfo>(ClassCollectionChangedCallback);
            _answerSheetsByTeacher = new NotificationList<AnswerSheet>(AnswerSheetsByTeacherIdCollectionChangedCallback);
            _distributionRecords = new NotificationList<DistributionRecord>(DistributionRecordCollectionChangedCallback);
            _studentTerminalImageDatas = new NotificationList<TeachingTerminalImageData>(StudentTerminalImageDatasCollectionChangedCallback);
            _studentInfos = new NotificationList<TeachingStudentInfo>(StudentInfosCollectionChangedCallback);
            _teachingUserInfos = new NotificationList<TeachingUserInfoMessage>(TeachingUserInfosCollectionChangedCallback);
            _studentMutualEvaluationDatas = new NotificationList<EvaluationAssignment>(StudentMutualEvaluationDatasChangedCallback);

            // The lookups run once and the instances are kept in readonly fields. A manager
            // registered in AppManager later is never seen by this object.
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // Starts the student-side selector state empty and hidden, so these properties are
            // non-null before GetSelectedClass first runs.
            ClassesOfGuiPei = new List<ClassOptionViewModel>();
            SelectedClassIds=new List<string>();
            IsShowClassCombox = false;
        }

        public void LoadDataBeforeShowMainPage()
        {
        }
        #region 缓存

        /// <summary>
        /// Clears exam papers, classes, answer sheets and terminal images. Distribution records,
        /// student infos, teaching user infos and mutual-evaluation data keep their contents.
        /// </summary>
        public void ClearCache()
        {
            _examPapers?.Clear();
            _classes?.Clear();
            _answerSheetsByTeacher?.Clear();
            _studentTerminalImageDatas?.Clear();
        }
        #endregion

        #region 班级管理
        /// <summary>
        /// 获取班级列表
        /// </summary>
        /// <param name="startIndex">开始索引</param>
        /// <param name="pageSize">一次性获取班级数量</param>
        /// <param name="keyWord">关键词</param>
        /// <returns>获取班级结果</returns>
        public async Task GetClasses(int startIndex, int pageSize = 0, string keyWord = null)
        {
            // With pageSize 0 the page stays 0 and the division below is skipped, avoiding a
            // divide by zero. With pageSize 10 and startIndex 25, 25 % 10 = 5, so the page is
            // 25/10 + 1 = 3.
            var pageIndex = 0;
            if (pageSize > 0)
            {
                pageIndex = startIndex % pageSize == 0 ? startIndex / pageSize : startIndex / pageSize + 1;
            }
            var data = await _vCloudClientManager.Teaching.GetClasses(pageIndex, pageSize, keyWord);
            // Unlike the other list fetches, this does not clear for startIndex 0, so classes
            // absent from the response remain cached. Records are merged by Id into whatever is
            // already there.
            foreach (var record in data)
            {
                // Merge rule shared across this class: an unknown Id is appended, an Equal copy is
                // left alone, and a differing copy is swapped in at the old position so the list
                // order is kept.
                var local = _classes.FirstOrDefault(a => a.Id == record.Id);
                if (local == null)
                {
                    _classes.Add(record);
                }
                else if (!local.Equals(record))
                {
                    var index = _classes.IndexOf(local);
                    if (index >= 0)
                    {
                        _classes.Remove(local);
                        _classes.Insert(index, record);
                    }
                    else
                    {
                        // Fallback for when IndexOf can't locate the item just found: the new
                        // record is appended instead.
                        _classes.Add(record);
                    }
                    // Only replacements raise ClassInfoUpdated. New classes are reported solely
                    // through ClassInfoCollectionChanged.
                    ClassInfoUpdated?.Invoke(this, record);
                }
            }
        }

        #endregion
        #region 学情管理

        /// <summary>
        /// 获取试卷
        /// </summary>
        /// <param name="isExercises">true-备考(编辑备考试卷) false-作业(编辑作业试卷)</param>
        /// <param name="startIndex">开始索引</param>
        /// <param name="keyWord">关键词</param>
        /// <returns>获取试卷列表结果</returns>
        public async Task GetExamPapers(bool isExercises, int startIndex, string keyWord = null)
        {
            // Start index rounded up to a page: 0 gives page 0, 20 gives page 1, and 21 gives page
            // 2.
            var pageIndex = startIndex % PageSize == 0 ? startIndex / PageSize : startIndex / PageSize + 1;
            var data = await _vCloudClientManager.Teaching.GetExamPapers(isExercises, pageIndex, PageSize, keyWord);
            // The clear and the merge of this page run inside the scope returned by
            // LockOnCollectionChanged. That scope is disposed when the using block ends, including
            // when an exception leaves it.
            using (_examPapers.LockOnCollectionChanged())
            {
                // A start index of 0 means a fresh first page. Papers from an earlier query or
                // from the other isExercises mode are dropped before merging.
                if (startIndex == 0)
                {
                    _examPapers.Clear();
                }
                foreach (var record in data)
                {
                    var local = _examPapers.FirstOrDefault(a => a.Id == record.Id);
                    if (local == null)
                    {
                        _examPapers.Add(record);
                    }
                    else if (!local.Equals(record))
                    {
                        var index = _examPapers.IndexOf(local);
                        if (index >= 0)
                        {
                            _examPapers.Remove(local);
                            _examPapers.Insert(index, record);
                        }
                        else
                        {
                            _examPapers.Add(record);
                        }
                        // Raised for replaced papers only, after the swap, so handlers find the
                        // new record already in the list.
                        ExamPaperUpdated?.Invoke(this, record);
                    }
                }
            }
        }

        /// <summary>
        /// 创建试卷
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="isExercises">备考/作业</param>
        /// <param name="examSubjects">题目集合</param>
        /// <returns>试卷Id</returns>
        public async Task<String> CreateExamPaper(string name, bool isExercises, List<ExamSubject> examSubjects)
        {
            try
            {
                // The server creates the paper. Only a non-empty Id counts as success; otherwise
                // nothing is cached and that Id is returned as is.
                var id = await _vCloudClientManager.Teaching.CreateExamPaper(name, isExercises, examSubjects);
                if (!string.IsNullOrEmpty(id))
                {
                    // The cached copy is built locally, not fetched. The creator is the local
                    // account and CreateTime is the client clock, so it can differ from the server
                    // copy; a later GetExamPapers replaces it if the two aren't Equal.
                    var data = new ExamPaper
                    {
                        Id = id,
                        CreatorId = _localDataManager.AccountId,
                        Name = name,
                        IsExercises = isExercises,
                        ExamSubjects = examSubjects,
                        CreateTime = DateTime.Now
                    };
                    // Inserted at the front so the new paper is listed first.
                    _examPapers.Insert(0, data);
                }
                return id;
            }
            catch (Exception e)
            {
                // Failures are logged and become string.Empty, so callers test for an empty Id
                // instead of catching exceptions.
                Logger.WriteLineError($"Create ExamPaper async Failed: {e}");
            }
            return string.Empty;
        }

        /// <summary>
        /// 删除试卷
        /// </summary>
        /// <param name="id">试卷Id</param>
        /// <returns>操作结果 true-成功 false-失败</returns>
        public async Task<bool> DeleteExamPaper(string id)
        {
            try
            {
                // The cached paper is removed only after the server confirms the deletion. A false
                // result leaves the list untouched.
                var result = await _vCloudClientManager.Teaching.DeleteExamPaper(id);
                if (result)
                {
                    var examPaper = _examPapers.FirstOrDefault(m => m.Id == id);
                    _examPapers.Remove(examPaper);
                }
                return result;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Delete ExamPaper async Failed: {e}");
            }
            return false;
        }

        /// <summary>
        /// 更新试卷
        /// </summary>
        /// <param name="id">试卷Id</param>
        /// <param name="name">名称</param>
        /// <param name="examSubjects">题目集合</param>
        /// <param name="isExercises">备考/作业</param>
        /// <returns>操作结果 true-成功 false-失败</returns>
        public async Task<bool> UpdateExamPaper(string id, string name, List<ExamSubject> examSubjects, bool isExercises)
        {
            try
            {
                var result = await _vCloudClientManager.Teaching.UpdateExamPaper(id, name, examSubjects, isExercises);
                if (result)
                {
                    // The cached paper is edited in place rather than replaced, so no
                    // collection-changed event fires and ExamPaperUpdated is the only signal.
                    // CreatorId and CreateTime keep their old values.
                    var examPaper = _examPapers.FirstOrDefault(m => m.Id == id);
                    if (examPaper != null)
                    {
                        examPaper.Name = name;
                        examPaper.IsExercises = isExercises;
                        examPaper.ExamSubjects = examSubjects;
                        ExamPaperUpdated?.Invoke(this, examPaper);
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Update ExamPaper async Failed: {e}");
            }
            return false;
        }

        /// <summary>
        /// 发卷
        /// </summary>
        /// <param name="examId">试卷Id</param>
        /// <param name="classId">班级Id</param>
        /// <param name="courseId">教学课程Id</param>
        /// <param name="startTime">开始时间</param>
        /// <param name="endTime">截止时间</param>
        /// <param name="isExercises">备考/作业</param>
        /// <param name="isMutualEvaluation">是否自动发布互评</param>
        /// <returns>操作结果</returns>
        public async Task<string> HandOutExam(string examId, string classId, string courseId, DateTime startTime,
            DateTime endTime, bool isExercises, bool isMutualEvaluation)
        {
            // Pass-through with no cache update and no exception handling, so server errors
            // propagate to the caller.
            return await _vCloudClientManager.Teaching.HandOutExam(examId, classId, courseId, startTime, endTime,
                isExercises, isMutualEvaluation);
        }

        /// <summary>
        /// Forwarders like this one re-raise a list's change with this manager as sender, so
        /// subscribers never need a reference to the private lists.
        /// </summary>
        private void CollectionChangedCallback(object sender, CollectionChangedArgs<ExamPaper> collectionChangedArgs)
        {
            ExamPaperCollectionChanged?.Invoke(this, collectionChangedArgs);
        }

        private void ClassCollectionChangedCallback(object sender, CollectionChangedArgs<ClassInfo> collectionChangedArgs)
        {
            ClassInfoCollectionChanged?.Invoke(this, collectionChangedArgs);
        }

        /// <summary>
        /// 获取作答单（包含图片）
        /// </summary>
        /// <param name="id">作答单Id</param>
        /// <returns>作答单</returns>
        public async Task<AnswerSheet> GetAnswerSheetById(string id)
        {
            // Direct server lookup. The result is not merged into AnswerSheetsByTeacher.
            return await _vCloudClientManager.Teaching.GetAnswerSheetById(id);
        }

        public async Task<AnswerSheet> GetAnswerSheetByDistributionId(string distributionId)
        {
            // Same as GetAnswerSheetById but keyed by distribution Id. Nothing is cached.
            return await _vCloudClientManager.Teaching.GetAnswerSheetByDistributionId(distributionId);
        }
        /// <summary>
        /// 教师端获取班级学情分析最新的作答单
        /// </summary>
        /// <param name="pageIndex">索引</param>
        /// <param name="classId">班级Id</param>
        /// <param name="isDistributed">是否来自教学分发的试卷</param>
        /// <param name="keyWord">关键词</param>
        public async Task GetLatestAnswerSheets(int pageIndex, string classId, bool isDistributed, string keyWord = null)
        {
            // Uses pageIndex as a page number directly, without the start-index rounding of the
            // other methods, and replaces the whole list with that one page.
            var data = await _vCloudClientManager.Teaching.GetAnswerSheetsByAccountId(isDistributed, classId, pageIndex, PageSize,keyWord);
            // Clearing before adding means the list shows exactly the latest page. An empty
            // response leaves it empty.
            _answerSheetsByTeacher.Clear();
            if (data.Count > 0)
            {
                _answerSheetsByTeacher.AddRange(data);
            }
        }

        /// <summary>
        /// 获取作答单
        /// </summary>
        /// <param name="startIndex">开始索引</param>
        /// <param name="classId">班级Id</param>
        /// <param name="isDistributed">是否来自教学分发的试卷</param>
        /// <param name="isAssistant">助教身份</param>
        /// <param name="keyWord">作答单作业标题关键词</param>
        /// <returns>获取作答单结果</returns>
        public async Task GetAnswerSheetsByAccountId(int startIndex, string classId, bool isDistributed, bool isAssistant, string keyWord = null)
        {
            // Same rounding as elsewhere: startIndex 40 gives page 2 and 41 gives page 3.
            var pageIndex = startIndex % PageSize == 0 ? startIndex / PageSize : startIndex / PageSize + 1;
            var data = await _vCloudClientManager.Teaching.GetAnswerSheetsByAccountId(isDistributed, classId, pageIndex, PageSize,keyWord);
            // The first page resets the list, so a new class or keyword does not mix with earlier
            // results.
            if (startIndex == 0)
            {
                _answerSheetsByTeacher.Clear();
            }
            foreach (var record in data)
            {
                // Unlike the other merges, an existing sheet is always replaced without an Equals
                // check, and no per-item update event is raised.
                var local = _answerSheetsByTeacher.FirstOrDefault(a => a.Id == record.Id);
                if (local == null)
                {
                    _answerSheetsByTeacher.Add(record);
                }
                else
                {
                    var index = _answerSheetsByTeacher.IndexOf(local);
                    if (index >= 0)
                    {
                        _answerSheetsByTeacher.Remove(local);
                        _answerSheetsByTeacher.Insert(index, record);
                    }
                    else
                    {
                        _answerSheetsByTeacher.Add(record);
                    }
                }
            }
        }

        private void AnswerSheetsByTeacherIdCollectionChangedCallback(object sender, CollectionChangedArgs<AnswerSheet> collectionChangedArgs)
        {
            AnswerSheetCollectionChanged?.Invoke(this, collectionChangedArgs);
        }
        #endregion

        #region 学生端

        private void StudentTerminalImageDatasCollectionChangedCallback(object sender, CollectionChangedArgs<TeachingTerminalImageData> collectionChangedArgs)
        {
            StudentTerminalImageDatasChanged?.Invoke(this, collectionChangedArgs);
        }

        private void StudentInfosCollectionChangedCallback(object sender, CollectionChangedArgs<TeachingStudentInfo> collectionChangedArgs)
        {
            StudentInfosCollectionChanged?.Invoke(this, collectionChangedArgs);
        }

        private void TeachingUserInfosCollectionChangedCallback(object sender, CollectionChangedArgs<TeachingUserInfoMessage> collectionChangedArgs)
        {
            TeachingUserInfosCollectionChanged?.Invoke(this, collectionChangedArgs);
        }

        private void StudentMutualEvaluationDatasChangedCallback(object sender, CollectionChangedArgs<EvaluationAssignment> collectionChangedArgs)
        {
            StudentMutualEvaluationDatasChanged?.Invoke(this, collectionChangedArgs);
        }

        /// <summary>
        /// 学生端提交作答单
        /// </summary>
        /// <param name="answerSheetId">作答单Id</param>
        /// <param name="imageId">图片Id</param>
        /// <param name="imageToken">图片tokenId</param>
        /// <param name="answers">作答单</param>
        /// <param name="isSubmitted">是否已批改</param>
        /// <returns>操作结果 空-成功 其他-失败信息</returns>

        public async Task<string> HandAnswer(string answerSheetId, string imageId, string imageToken, List<SubjectAnswer> answers, bool isSubmitted)
        {
            // An empty result means success. Any other text is an error message returned
            // unchanged.
            var result = await _vCloudClientManager.Teaching.HandAnswer(answerSheetId, imageId, imageToken, answers, isSubmitted);
            if (string.IsNullOrEmpty(result))
            {
                // On success, the first page of non-submitted images is reloaded. Because
                // startIndex 0 clears the image list first, the caller must fetch any further
                // pages again.
                await GetTerminalImageDatas(false, 0);
            }
            return result;
        }

        /// <summary>
        /// 获取已批改/未批改终端的图片文件 请求学生终端照片拍摄列表
        /// </summary>
        /// <param name="isSubmitted">true-已批改 false-未批阅</param>
        /// <param name="startIndex">开始索引</param>
        /// <param name="keyWord">关键词</param>
        /// <returns>操作结果 true-有数据 false-无数据</returns>
        public async Task<bool> GetTerminalImageDatas(bool isSubmitted, int startIndex, string keyWord = null)
        {
            // Page rounding as in the other fetches: startIndex 20 gives page 1 and 25 gives page
            // 2.
            var pageIndex = startIndex % PageSize == 0 ? startIndex / PageSize : startIndex / PageSize + 1;
            var data = await _vCloudClientManager.Teaching.GetTerminalImageDatas(isSubmitted, pageIndex, PageSize, keyWord);
            // The first page clears the list, so a new query replaces the previous one rather than
            // extending it.
            if (startIndex == 0)
            {
                _studentTerminalImageDatas?.Clear();
            }
            foreach (var record in data)
            {
                // Existing Ids are skipped, so a changed server record doesn't replace the cached
                // one. Only new records are added and queued for a preview.
                var local = _studentTerminalImageDatas.FirstOrDefault(x => x.Id == record.Id);
                if (local == null)
                {
                    _studentTerminalImageDatas.Add(record);
                    // The preview download is queued, not awaited, so this method returns before
                    // PreviewImage is filled.
                    _downloadPreviewImageExecutor.Add(DownLoadPreviewImage, record);
                }
            }
            // Counts the whole cached list, so a later empty page still returns true when earlier
            // pages had data.
            return _studentTerminalImageDatas?.Count > 0;
        }
        /// <summary>
        /// Executor handler for one record. It returns true on every path, including after an
        /// error, and fills imageData.PreviewImage from the local store or from a fresh download.
        /// </summary>
        private bool DownLoadPreviewImage(TeachingTerminalImageData imageData)
        {
            try
            {
                var preUrl = imageData.PreviewFileToken;
                // No token means no preview. The record keeps whatever PreviewImage it already
                // had.
                if (string.IsNullOrEmpty(preUrl))
                {
                    return true;
                }
                byte[] resultByteDatas = new byte[0];

                // Cache lookup keyed by the full preview token string. A hit copies the stored
                // bytes and skips the download.
                var LocalData = _localDataManager.Get<TeachingImagePreviewData>(preUrl);
                if (LocalData != null)
                {
                    imageData.PreviewImage = LocalData.ImageDatas;
                }
                else
                {
                    var downLoadFolder = _platformManager.DownloadFileCacheFolder;
                    // Downloads into the platform cache folder. The result can be an in-memory
                    // ByteBuffer or a FileBuffer on disk, and each is handled below.
                    var file = DownloadHelper.GetFile(imageData.PreviewFileToken, downLoadFolder, null, null, 10000);
                    if (file is ByteBuffer)
                    {
                        resultByteDatas = (file as ByteBuffer)?.GetBytes();
                    } 
                    else if (file is FileBuffer fileB)
                    {
                        // A FileBuffer is read fully into memory and its file is then deleted, so
                        // this download leaves nothing in the cache folder.
                        resultByteDatas = fileB?.ReadBytes(0, fileB.Size);
                        fileB?.DeleteFile();
                        Logger.WriteLineWarn($" Get file size large than 4M(DownLoadPreviewImage) tokenId {imageData.PreviewFileToken} ,it shoud be fileBuffer");
                    }
                    // Empty bytes, for example when GetFile returned neither buffer type, leave
                    // both the record and the store unchanged.
                    if (resultByteDatas.Any())
                    {
                        FileTokenInfo token = new FileTokenInfo(preUrl);

                        var tokenId = token.TokenId;
                        // Stored under the TokenId that FileTokenInfo parses from the token, then
                        // assigned to the record so the UI can show it.
                        _localDataManager.Store(new TeachingImagePreviewData() { Id = tokenId, ImageDatas = resultByteDatas });
                        imageData.PreviewImage = resultByteDatas;
                    }
                }

            }
            catch (Exception e)
            {
                Logger.WriteLineError($"LoadPreviewImages error: {e}");
            }
            return true;
        }
        /// <summary>
        /// Queues the request and returns at once. Callers learn the outcome from
        /// downLoadInfo.DownloadAddress once the executor has run DownLoadImage.
        /// </summary>
        public async Task GetDownLoadImageData(TeachingImageDownLoadInfo downLoadInfo)
        {
            _downloadImageExecutor.Add(DownLoadImage, downLoadInfo);
        }
        /// <summary>
        /// Resolves a full image to a stored file path. On a cache hit it uses the stored record's
        /// Path; otherwise it downloads, stores a new TeachingImageData and uses that record's
        /// Path. Every failure ends with DownloadAddress set to string.Empty, and true is returned
        /// on all paths.
        /// </summary>
        private bool DownLoadImage(TeachingImageDownLoadInfo downLoadInfo)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(downLoadInfo.ImageTokenString))
                {
                    // GetFileTokenValue turns the token string into the key for the local store.
                    // An empty key falls through to the failure path.
                    var url = downLoadInfo.ImageTokenString.GetFileTokenValue();
                    if (!string.IsNullOrEmpty(url))
                    {
                        var LocalData = _localDataManager.Get<TeachingImageData>(url);
                        if (LocalData != null)
                        {
                            downLoadInfo.DownloadAddress = LocalData.Path;
                            return true;
                        }
                        byte[] resultByteDatas = new byte[0];
                        // Downloads the same way as the preview handler: into the platform cache
                        // folder, with either buffer type possible.
                        var file = DownloadHelper.GetFile(downLoadInfo.ImageTokenString, _platformManager.DownloadFileCacheFolder, null, null, 10000);
                        if (file is ByteBuffer)
                        {
                            resultByteDatas = (file as ByteBuffer)?.GetBytes();
                        }
                        else if (file is FileBuffer fileB)
                        {
                            // The on-disk file is read into memory and removed, so only the stored
                            // record keeps the data.
                            resultByteDatas = fileB?.ReadBytes(0, fileB.Size);
                            fileB?.DeleteFile();
                            Logger.WriteLineWarn($" Get file size large than 4M(DownLoadPreviewImage) tokenId {url} ,it shoud be fileBuffer");
                        }
                        if (resultByteDatas.Any())
                        {
                            // The store is checked again before saving, so a record stored under
                            // the same key since the first check is reused instead of being stored
                            // twice.
                            LocalData = _localDataManager.Get<TeachingImageData>(url);
                            if (LocalData == null)
                            {
                                LocalData = new TeachingImageData() { Id = url, ImageDatas = resultByteDatas };
                                _localDataManager.Store(LocalData);
                            }
                            downLoadInfo.DownloadAddress = LocalData.Path;
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"LoadPreviewImages error: {e}");
            }
            // Reached for blank tokens, empty keys, empty downloads and exceptions alike, so a
            // blank DownloadAddress is the only failure signal.
            downLoadInfo.DownloadAddress = string.Empty;
            return true;
        }

        /// <summary>
        /// 学生端老师提交作答单
        /// </summary>
        /// <param name="answerSheetId">作答单Id</param>
        /// <param name="comment">评语</param>
        /// <param name="evaluationItems">评价项</param>
        /// <param name="isTeacher">是否教师</param>
        /// <returns>操作结果 空-成功 其他-失败信息</returns>
        public async Task<string> CommitTeachingAssessment(string answerSheetId, string comment,
            List<EvaluationItem> evaluationItems, bool isTeacher)
        {
            try
            {
                // The server returns the updated answer sheet. A null result is reported as "Fail"
                // and success as string.Empty.
                var data = await _vCloudClientManager.Teaching.CommitTeachingAssessment(answerSheetId, comment, evaluationItems);
                if (data != null)
                {
                    if (isTeacher)
                    {
                        // Teacher path: the cached sheet is taken out, and the server copy goes
                        // back at the same position only if the cached sheet was distributed. A
                        // non-distributed sheet therefore leaves the list.
                        var local = _answerSheetsByTeacher.FirstOrDefault(x => x.Id == data.Id);
                        if (local != null)
                        {
                            var index = _answerSheetsByTeacher.IndexOf(local);
                            _answerSheetsByTeacher.Remove(local);
                            if (local.IsDistributed)
                            {
                                _answerSheetsByTeacher.Insert(index, data);
                            }
                        }
                    }
                    else
                    {
                        // Student path: the finished peer-evaluation task is matched by
                        // AnswerSheetId and removed, so it no longer shows as pending.
                        var local = _studentMutualEvaluationDatas.FirstOrDefault(x => x.AnswerSheetId == data.Id);
                        if (local != null)
                        {
                            _studentMutualEvaluationDatas.Remove(local);
                        }
                    }
                    return string.Empty;
                }
                return "Fail";
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Update Score async Failed: {e}");
                // An exception becomes its message text, so every non-empty return is an error.
                return e.Message;
            }
        }
        /// <summary>
        /// 获取用户班级列表
        /// </summary>
        /// <returns>班级列表</returns>
        public async Task<List<ClassInfo>> GetUserClasses()
        {
            return await _vCloudClientManager.Teaching.GetUserClasses();
        }


        public async Task<ClassDetails> GetUserClassDetails(List<string> classIds,int pageSize)
        {
            try
            {
                var data = await _vCloudClientManager.Teaching.GetUserClassDetails(classIds,pageSize);
                // The student list is cleared before the null check, so a null response still
                // empties it. The teaching user list is cleared only when details arrive.
                _studentInfos.Clear();
                if (data!=null)
                {
                    SelectedClassAssistants = data.SelectedClassAssistants;
                    // Since the list was just cleared, this merge only removes duplicates within
                    // the response. A repeated StudentId keeps its first position and takes the
                    // later copy when the two aren't Equal.
                    foreach (var item in data.SelectedClassStudents)
                    {
                        var local = _studentInfos.FirstOrDefault(a => a.StudentId == item.StudentId);
                        if (local == null)
                        {
                            _studentInfos.Add(item);
                        }
                        else if (!local.Equals(item))
                        {
                            var index = _studentInfos.IndexOf(local);
                            if (index >= 0)
                            {
                                _studentInfos.Remove(local);
                                _studentInfos.Insert(index, item);
                            }
                            else
                            {
                                _studentInfos.Add(item);
                            }
                        }
                    }
                    _teachingUserInfos.Clear();
                    // Same merge for teaching users, keyed by Id, applied to a freshly cleared
                    // list.
                    foreach (var item in data.TeachingUserInfos)
                    {
                        var local = _teachingUserInfos.FirstOrDefault(a => a.Id == item.Id);
                        if (local == null)
                        {
                            _teachingUserInfos.Add(item);
                        }
                        else if (!local.Equals(item))
                        {
                            var index = _teachingUserInfos.IndexOf(local);
                            if (index >= 0)
                            {
                                _teachingUserInfos.Remove(local);
                                _teachingUserInfos.Insert(index, item);
                            }
                            else
                            {
                                _teachingUserInfos.Add(item);
                            }
                        }
                    }
                }
                else
                    data = new ClassDetails(String.Empty);
                // When the server sent nothing, callers get an empty ClassDetails rather than
                // null. Null comes back only from the catch below.
                return data;
            }
            catch (Exception)
            {
                Logger.WriteLineError("GetUserClassDetails error");
                return null;
            }
        }

        public async Task<List<TeachingUserInfo>> GetClassAssistants(string classId)
        {
            // Direct server lookup. SelectedClassAssistants is not updated here.
            return await _vCloudClientManager.Teaching.GetClassAssistants(classId);
        }
        public async Task<List<AnswerSheet>> FindStudentExamInfo(List<string> classIds, int startIndex, string keyword)
        {
            // Start index rounded up to a page number, for example 30 gives page 2. The results go
            // straight to the caller without being cached.
            var pageNo = startIndex % PageSize == 0
              ? startIndex / PageSize
              : startIndex / PageSize + 1;
            return await _vCloudClientManager.Teaching.FindStudentExamInfo(classIds, pageNo, PageSize,
                keyword);
        }
        public async Task<List<DistributionRecord>> FindStudentExamCalendar(List<string> classIds, int startIndex, string keyword)
        {
            // Same rounding as FindStudentExamInfo. The returned records are not merged into
            // DistributionRecords.
            var pageNo = startIndex % PageSize == 0
           ? startIndex / PageSize
           : startIndex / PageSize + 1;
            return await _vCloudClientManager.Teaching.FindStudentExamCalendar(classIds, pageNo, PageSize,
                keyword);
        }
        /// <summary>
        /// 学生登录
        /// </summary>
        /// <param name="uniqueCode">扫码唯一码</param>
        /// <param name="terminalId">终端Id</param>
        /// <returns>扫码结果</returns>
        public async Task<ScanResult> TeachingScanLogin(string uniqueCode, string terminalId)
        {
            // Pass-through to the teaching client's ScanLogin. No local state changes.
            return await _vCloudClientManager.Teaching.ScanLogin(uniqueCode, terminalId);

        }
        /// <summary>
        /// 删除作答单
        /// </summary>
        /// <param name="terminalId"></param>
        /// <returns>操作结果 true-成功 false-失败</returns>
        public async Task<bool> DeleteTeachingImage(string terminalId)
        {
            // The argument is matched against image record Ids. True is returned on server success
            // whether or not a cached record was found.
            var result = await _vCloudClientManager.Teaching.DeleteTeachingImage(terminalId);
            if (result)
            {
                var data = _studentTerminalImageDatas.FirstOrDefault(x => x.Id == terminalId);
                if (data != null)
                {
                    _studentTerminalImageDatas.Remove(data);

                }
                return true;
            }
            return false;
        }

        private void DistributionRecordCollectionChangedCallback(object sender, CollectionChangedArgs<DistributionRecord> collectionChangedArgs)
        {
            DistributionRecordCollectionChanged?.Invoke(this, collectionChangedArgs);
        }

        /// <summary>
        /// 获取教学分发记录（发试卷）
        /// </summary>
        /// <param name="startIndex">开始索引</param>
        /// <param name="keyWord">关键词</param>
        public async Task GetDistributionRecords(int startIndex, string keyWord = null)
        {
            // Page rounding as elsewhere: startIndex 60 gives page 3.
            var pageNo = startIndex % PageSize == 0 ? startIndex / PageSize : startIndex / PageSize + 1;
            // SelectedClassIds is read at call time, so changing it between pages mixes filters
            // within one list.
            var classIds = SelectedClassIds;
            var data = await _vCloudClientManager.Teaching.GetDistributionRecords(pageNo, PageSize, keyWord, classIds);

            // A first page resets the list before merging, like GetExamPapers.
            if (startIndex == 0)
            {
                _distributionRecords.Clear();
            }
            foreach (var record in data)
            {
                var local = _distributionRecords.FirstOrDefault(a => a.Id == record.Id);
                if (local == null)
                {
                    _distributionRecords.Add(record);
                }
                else if (!local.Equals(record))
                {
                    var index = _distributionRecords.IndexOf(local);
                    if (index >= 0)
                    {
                        _distributionRecords.Remove(local);
                        _distributionRecords.Insert(index, record);
                    }
                    else
                    {
                        _distributionRecords.Add(record);
                    }
                    // Raised only when an existing record was replaced by a differing copy.
                    DistributionRecordUpdated?.Invoke(this, record);
                }
            }
        }

        /// <summary>
        /// 删除分发记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<bool> DeleteDistributionRecord(string id)
        {
            try
            {
                // The cached record is removed only after server success. Server exceptions are
                // logged and reported as false.
                var result = await _vCloudClientManager.Teaching.DeleteDistributionRecord(id);
                if (result)
                {
                    var distributionRecord = _distributionRecords.FirstOrDefault(m => m.Id == id);

                    if (distributionRecord != null)
                        _distributionRecords.Remove(distributionRecord);
                }
                return result;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Delete DistributionRecord async Failed: {e}");
            }
            return false;
        }


        /// <summary>
        /// 获取学生班级信息
        /// </summary>
        /// <param name="classId">班级Id</param>
        /// <param name="startIndex">开始索引 0=全部</param>
        /// <param name="pageSize">页面大小  0=全部</param>
        /// <param name="keyWord">关键词 null/string.empty/文本=全部</param>
        public async Task GetStudentInfoByClassId(string classId, int startIndex, int pageSize = 0, string keyWord = null)
        {
            // pageSize 0 keeps page 0, which the doc above treats as "all". With pageSize 15 and
            // startIndex 30, the page is 2.
            var pageIndex = 0;
            if (pageSize > 0)
            {
                pageIndex = startIndex % pageSize == 0 ? startIndex / pageSize : startIndex / pageSize + 1;
            }
            // The list is cleared before the request is awaited. It is already empty while the
            // request is in flight and stays empty if the request throws.
            if (startIndex == 0)
            {
                _studentInfos.Clear();
            }
            var data = await _vCloudClientManager.Teaching.GetStudentInfosByClassId(classId, pageIndex, pageSize, keyWord);
            foreach (var item in data)
            {
                // Students are merged by StudentId rather than by Id, using the same
                // replace-in-place rule.
                var local = _studentInfos.FirstOrDefault(a => a.StudentId == item.StudentId);
                if (local == null)
                {
                    _studentInfos.Add(item);
                }
                else if (!local.Equals(item))
                {
                    var index = _studentInfos.IndexOf(local);
                    if (index >= 0)
                    {
                        _studentInfos.Remove(local);
                        _studentInfos.Insert(index, item);
                    }
                    else
                    {
                        _studentInfos.Add(item);
                    }
                }
            }
        }

        public async Task<bool> EditClassInfo(string id, string name)
        {
            // Pass-through. The cached ClassInfo is not renamed, so call GetClasses again to see
            // the new name.
            return await _vCloudClientManager.Teaching.EditClassInfo(id, name);
        }

        public async Task<bool> EditStudentAssistant(string classId, string courseId, string studentId, string assistantId)
        {
            // Pass-through. The cached student list is not updated.
            return await _vCloudClientManager.Teaching.EditStudentAssistant(classId, courseId, studentId, assistantId);
        }

        /// <summary>
        /// 班级移出学生
        /// </summary>
        /// <param name="classId">班级Id</param>
        /// <param name="courseId">课程Id</param>
        /// <param name="studentId">学生Id</param>
        /// <returns>操作结果 true-成功 false-失败</returns>
        
        public async Task<bool> RemoveStudent(string classId, string courseId,string studentId)
        {
            // Pass-through. The student stays in StudentInfos until the list is reloaded.
            return await _vCloudClientManager.Teaching.RemoveStudent(classId,  courseId,studentId);
        }

        /// <summary>
        /// 申请进班
        /// </summary>
        /// <param name="classId">申请加入的Id</param>
        /// <returns>进班结果</returns>
        public async Task<ApplyState> ApplyJoinClass(string classId)
        {
            return await _vCloudClientManager.Teaching.ApplyJoinClass(classId);
        }

        /// <summary>
        /// 获取待加班信息
        /// </summary>
        /// <param name="startIndex">开始索引</param>
        /// <param name="pageSize">页面大小</param>
        /// <param name="keyWord">关键词</param>
        /// <returns>班级待加入班级信息列表</returns>
        public async Task<List<TeachingStudentInfo>> GetAppliedStudentInfos(int startIndex, int pageSize = 0, string keyWord = null)
        {
            // startIndex is passed through unchanged, without the page rounding used by the
            // caching methods.
            return await _vCloudClientManager.Teaching.GetAppliedStudentInfos(startIndex, pageSize, keyWord);
        }

        /// <summary>
        /// 审批进班申请
        /// </summary>
        /// <param name="classId">申请的班级Id</param>
        /// <param name="studentId">申请人Id</param>
        /// <param name="isAgree">同意/不同意</param>
        /// <returns>操作结果 true-成功 false-失败</returns>
        public async Task<bool> ApprovalStudentApplication(string classId, string studentId, bool isAgree)
        {
            // Pass-through returning the server's result. No cached list is changed.
            return await _vCloudClientManager.Teaching.ApprovalStudentApplication(classId, studentId, isAgree);
        }

        /// <summary>
        /// 获取学生互评数据
        /// </summary>
        /// <param name="isSubmitted">是否已提交</param>
        /// <param name="startIndex">开始索引 0=全部</param>
        /// <param name="pageSize">页面大小  0=全部</param>
        /// <param name="keyWord">关键词 null/string.empty/文本=全部</param>
        /// <returns>是否有学生互评数据</returns>
        public async Task<bool> GetMutualEvaluationAssignments(bool isSubmitted, int startIndex, int pageSize, string keyWord = null)
        {
            // Sends startIndex unchanged, together with this class's PageSize of 20, as the page
            // length.
            var data = await _vCloudClientManager.Teaching.GetMutualEvaluationAssignments(isSubmitted, startIndex, PageSize,keyWord);
            if (startIndex == 0)
            {
                _studentMutualEvaluationDatas?.Clear();
            }
            foreach (var record in data)
            {
                // Keyed by AnswerSheetId. Known assignments stay as cached and only new ones are
                // added.
                var local = _studentMutualEvaluationDatas.FirstOrDefault(x => x.AnswerSheetId == record.AnswerSheetId);
                if (local == null)
                {
                    _studentMutualEvaluationDatas.Add(record);
                    // Queues the preview for the nested terminal record, so PreviewImage fills in
                    // on that inner object later.
                    _downloadPreviewImageExecutor.Add(DownLoadPreviewImage, record.TeachingTerminalDataInfo);
                }
            }
            // Counts the whole list, so earlier pages alone make this true.
            return _studentMutualEvaluationDatas?.Count > 0;
        }

        public async Task<List<VideoInfo>> FindVideos(int pageIndex, int pageSize, string keyword, string userId, StandardizedVideoSortType sortType, List<string> classId)
        {
            // Pass-through video query. Nothing is cached.
            return await _vCloudClientManager.Teaching.FindVideos(pageIndex, pageSize, keyword, userId, sortType,classId);
        }
        public async Task<List<VideoInfo>> FindIPostedVideos(int pageIndex, int pageSize, string keyword, string techerId, List<string> classIds)
        {
            return await _vCloudClientManager.Teaching.FindIPostedVideos(pageIndex, pageSize, keyword, techerId, classIds);
        }

        public async Task<float> FindTeacherAllIncome(string userId)
        {
            return  await _vCloudClientManager.Teaching.FindTeacherAllIncome(userId);
        }

        public async Task<List<VideoInfo>> FindPaidVideoRequest(int pageIndex, int pageSize, string keyword, string userId)
        {
            return await _vCloudClientManager.Teaching.FindPaidVideoRequest(pageIndex, pageSize, keyword, userId);
        }
        /// <summary>
        /// Downloads synchronously and returns the bytes without touching the local store. An empty
        /// array comes back when GetFile yields neither buffer type.
        /// </summary>
        public byte[] SaveImage(string path)
        {
            byte[] resultByteDatas = new byte[0];
            var downLoadFolder = _platformManager.DownloadFileCacheFolder;
            var file = DownloadHelper.GetFile(path, downLoadFolder, null, null, 10000);
            if (file is ByteBuffer)
            {
                resultByteDatas = (file as ByteBuffer)?.GetBytes();
            }
            else if (file is FileBuffer fileB)
            {
                resultByteDatas = fileB?.ReadBytes(0, fileB.Size);
                // Removes the on-disk copy once it has been read, as in the image handlers.
                fileB?.DeleteFile();
            }
            return resultByteDatas;
        }

        public async Task<bool> CreateWonderfulCase(string title, string creatorName, string posterToken, List<string> imageTokens, string videoToken, TerminalFileType terminalFileType, BestCasePermissions permissions)
        {
            // Pass-through. No local list holds these cases.
            return await _vCloudClientManager.Teaching.CreateWonderfulCase(title, creatorName, posterToken, imageTokens, videoToken,terminalFileType,permissions);
        }
        /// <summary>
        /// Refreshes class details, which also rebuilds the student and teaching user lists. It
        /// then rebuilds ClassesOfGuiPei with the translated "All" option at index 0, followed by
        /// each returned class.
        /// </summary>
        public async Task GetSelectedClass(List<string> classIds,int _pageSize)
        {
            try
            {
                // GetUserClassDetails returns null on failure, hence the null-conditional check
                // below; in that case only the "All" option remains.
                var data = await GetUserClassDetails(classIds,_pageSize);
                var itemAll=new ClassOptionViewModel(new ClassInfo() { Id = null, Name = "All".Translate() });
                ClassesOfGuiPei.Clear();
                if (data?.ClassInfos != null)
                {
                    foreach (var classInfo in data.ClassInfos)
                    {
                        ClassesOfGuiPei.Add(new ClassOptionViewModel(classInfo));
                    }
                }
                ClassesOfGuiPei.Insert(0, itemAll);
            }
            catch (Exception)
            {
                Logger.WriteLineError("Get classes of guipei failed");
            }

        }
        public async Task<bool> BrowsedVideo(string videoId, string userId)
        {
            // Pass-through reporting a video view for the given user.
            return await _vCloudClientManager.Teaching.BrowsedVideo(videoId, userId);
        }
        public async Task<bool> UpdateVideoInfo(string videoId,string fileName, string fileUrl)
        {
            // Forwards to UpdateViewoPdfFileInfo on the teaching client.
            return await _vCloudClientManager.Teaching.UpdateViewoPdfFileInfo(videoId,fileName,fileUrl);
        }
        public async Task<bool> AddFinishedVideoUserId(string userId, string videoId)
        {
            // Pass-through. ifFinishedWatching is not changed by this call.
            return await _vCloudClientManager.Teaching.AddFinishedVideoUserId(userId,videoId);
        }
        #endregion
    }
}
