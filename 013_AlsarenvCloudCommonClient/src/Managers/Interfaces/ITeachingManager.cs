/*
 * Describes the client-side teaching manager, which keeps teaching state (classes, exam papers,
 * answer sheets, distribution records, terminal images, mutual evaluations) as read-only sequences
 * and exposes loaders plus create, edit and delete calls that mirror ITeaching. Loaders such as
 * GetClasses, GetExamPapers and GetDistributionRecords return a bare Task, so their outcome can
 * only reach callers through the matching property or its CollectionChanged event. Paging here is
 * mostly by startIndex, with page size omitted or defaulted, whereas ITeaching takes pageIndex and
 * pageSize explicitly. Selection state and display flags are plain settable properties shared by
 * whoever holds the manager.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface ITeachingManager : IClientManager, ILoadDataBeforeShowMainPageManager
    {

        /// <summary>
        /// 教学端专用
        /// </summary>
        IEnumerable<AnswerSheet> AnswerSheetsByTeacher { get; }

        IEnumerable<ClassInfo> Classes { get; }

        /// <summary>
        /// pageSize defaults to 0 when omitted, and the contract leaves the meaning of 0 to the
        /// implementation.
        /// </summary>
        Task GetClasses(int startIndex, int pageSize = 0, string keyWord = null);

        IEnumerable<ExamPaper> ExamPapers { get; }

        /// <summary>
        /// 当前选中的班级(只显示第一个班级)
        /// </summary>
        ClassOptionViewModel SelectedClass
        {
            // SelectedClass, SelectedClassIds and ClassesOfGuiPei are set independently, and the
            // contract does not derive any one of them from another.
            get; set;
        }

        /// <summary>
        /// 当前选中的班级Id
        /// </summary>
        List<string> SelectedClassIds { get; set; }

        /// <summary>
        /// 当前选中的班级数据集合（显示所有班级的集合）
        /// </summary>
        List<ClassOptionViewModel> ClassesOfGuiPei { get; set; }

        /// <summary>
        /// IsShowClassCombox is a separate flag from IsShowClass and has no change event of its
        /// own.
        /// </summary>
        bool IsShowClassCombox { get; set; }

        /// <summary>
        /// Unlike ITeaching.GetExamPapers, no page size is passed, and results are observable only
        /// via ExamPapers and ExamPaperCollectionChanged.
        /// </summary>
        Task GetExamPapers(bool isExercises, int startIndex, string keyWord = null);

        Task<string> CreateExamPaper(string name, bool isExercises, List<ExamSubject> examSubjects);

        Task<bool> DeleteExamPaper(string id);

        /// <summary>
        /// 是否显示班级
        /// </summary>
        bool IsShowClass
        {
            // ShowClassChanged carries a bool, which matches the type of IsShowClass.
            get; set;
        }

        /// <summary>
        /// 是否显示班级
        /// </summary>
        event EventHandler<bool> ShowClassChanged;

        /// <summary>
        /// 更新试卷
        /// </summary>
        Task<bool> UpdateExamPaper(string id, string name, List<ExamSubject> examSubjects, bool isExercises);

        /// <summary>
        /// 试卷发布
        /// </summary>
        /// <param name="examId"></param>
        /// <param name="classId"></param>
        /// <param name="courseId"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        Task<string> HandOutExam(string examId, string classId, string courseId, DateTime startTime, DateTime endTime, bool isExercises, bool isMutualEvaluation);

        /// <summary>
        /// Whole-collection changes and single-item updates are reported on separate events, here
        /// ExamPaperCollectionChanged versus ExamPaperUpdated, and the class-info and
        /// distribution-record pairs follow the same split.
        /// </summary>
        event EventHandler<CollectionChangedArgs<ExamPaper>> ExamPaperCollectionChanged;

        event EventHandler<ExamPaper> ExamPaperUpdated;

        event EventHandler<CollectionChangedArgs<ClassInfo>> ClassInfoCollectionChanged;

        event EventHandler<ClassInfo> ClassInfoUpdated;

        /// <summary>
        /// Takes pageIndex, whereas GetAnswerSheetsByAccountId takes startIndex plus an isAssistant
        /// flag, and both filter by classId and isDistributed.
        /// </summary>
        Task GetLatestAnswerSheets(int pageIndex, string classId, bool isDistributed, string keyWord = null);

        event EventHandler<CollectionChangedArgs<AnswerSheet>> AnswerSheetCollectionChanged;

        /// <summary>
        /// Image data is read from this sequence, and StudentTerminalImageDatasChanged is its
        /// change notification.
        /// </summary>
        IEnumerable<TeachingTerminalImageData> StudentTerminalImageDatas { get; }
        event EventHandler<CollectionChangedArgs<TeachingTerminalImageData>> StudentTerminalImageDatasChanged;

        IEnumerable<DistributionRecord> DistributionRecords { get; }

        Task GetDistributionRecords(int startIndex, string keyWord = null);

        Task<bool> DeleteDistributionRecord(string id);

        event EventHandler<CollectionChangedArgs<DistributionRecord>> DistributionRecordCollectionChanged;

        event EventHandler<DistributionRecord> DistributionRecordUpdated;

        event EventHandler<CollectionChangedArgs<TeachingStudentInfo>> StudentInfosCollectionChanged;

        /// <summary>
        /// Carries TeachingUserInfoMessage items, a different type from the TeachingUserInfo list
        /// in SelectedClassAssistants.
        /// </summary>
        event EventHandler<CollectionChangedArgs<TeachingUserInfoMessage>> TeachingUserInfosCollectionChanged;

        IEnumerable<EvaluationAssignment> StudentMutualEvaluationDatas { get; }

        event EventHandler<CollectionChangedArgs<EvaluationAssignment>> StudentMutualEvaluationDatasChanged;

        List<TeachingUserInfo> SelectedClassAssistants { get; set; }

        Task<AnswerSheet> GetAnswerSheetById(string id);

        Task<AnswerSheet> GetAnswerSheetByDistributionId(string distributionId);

        Task GetAnswerSheetsByAccountId(int startIndex, string classId, bool isDistributed, bool isAssistant, string keyWord = null);

        Task<string> HandAnswer(string answerSheetId, string imageId, string imageToken, List<SubjectAnswer> answers, bool isSubmitted);

        /// <summary>
        /// Unlike most loaders it returns Task&lt;bool&gt;, so callers get a success flag alongside
        /// the StudentTerminalImageDatas sequence.
        /// </summary>
        Task<bool> GetTerminalImageDatas(bool isSubmitted, int startIndex, string keyWord = null);

        Task GetDownLoadImageData(TeachingImageDownLoadInfo downLoadInfo);

        /// <summary>
        /// Returns a string where ITeaching.CommitTeachingAssessment returns an AnswerSheet, and
        /// adds an isTeacher argument that the ITeaching version does not take.
        /// </summary>
        Task<string> CommitTeachingAssessment(string answerSheetId, string comment, List<EvaluationItem> evaluationItems, bool isTeacher);

        Task<List<ClassInfo>> GetUserClasses();

        Task<ClassDetails> GetUserClassDetails(List<string> classIds, int pageSize);

        Task<List<TeachingUserInfo>> GetClassAssistants(string classId);

        /// <summary>
        /// Page size is not a parameter here, unlike ITeaching.FindStudentExamInfo, and the same
        /// holds for FindStudentExamCalendar below.
        /// </summary>
        Task<List<AnswerSheet>> FindStudentExamInfo(List<string> classIds, int startIndex, string keyword);

        Task<List<DistributionRecord>> FindStudentExamCalendar(List<string> classIds, int startIndex, string keyword);

        /// <summary>
        /// Named TeachingScanLogin, but it takes the same arguments and result type as
        /// ITeaching.ScanLogin.
        /// </summary>
        Task<ScanResult> TeachingScanLogin(string uniqueCode, string terminalId);

        Task<bool> DeleteTeachingImage(string terminalId);

        Task GetStudentInfoByClassId(string classId, int startIndex, int pageSize = 0, string keyWord = null);

        Task<bool> EditClassInfo(string id, string name);

        Task<bool> EditStudentAssistant(string classId, string courseId, string studentId, string assistantId);

        Task<bool> RemoveStudent(string classId, string courseId, string studentId);

        Task<ApplyState> ApplyJoinClass(string classId);

        /// <summary>
        /// pageSize defaults to 0 here, as it does in GetClasses and GetStudentInfoByClassId.
        /// </summary>
        Task<List<TeachingStudentInfo>> GetAppliedStudentInfos(int startIndex, int pageSize = 0, string keyWord = null);

        Task<bool> ApprovalStudentApplication(string classId, string studentId, bool isAgree);

        /// <summary>
        /// 获取互评
        /// </summary>
        /// <param name="isSubmitted">状态</param>
        /// <param name="startIndex">开始索引</param>
        /// <param name="pageSize">每页数量</param>
        /// <param name="keyWord">关键词</param>
        /// <returns>task</returns>
        Task<bool> GetMutualEvaluationAssignments(bool isSubmitted, int startIndex, int pageSize, string keyWord = null);

        Task<List<VideoInfo>> FindVideos(int pageIndex, int pageSize, string keyword, string userId, StandardizedVideoSortType sortType, List<string> classId);

        Task<List<VideoInfo>> FindIPostedVideos(int pageIndex, int pageSize, string keyword, string techerId, List<string> classIds);

        Task<float> FindTeacherAllIncome(string userId);

        Task<List<VideoInfo>> FindPaidVideoRequest(int pageIndex, int pageSize, string keyword, string userId);

        /// <summary>
        /// Apart from property accessors, this is the only synchronous member in the interface, and
        /// it returns raw bytes for the given token.
        /// </summary>
        byte[] SaveImage(string coverToken);

        Task<bool> CreateWonderfulCase(string title, string creatorName, string posterToken, List<string> imageTokens, string videoToken, TerminalFileType terminalFileType, BestCasePermissions permissions);

        /// <summary>
        /// The parameters keep their underscore-prefixed names, and the result is a bare Task with
        /// no returned data.
        /// </summary>
        Task GetSelectedClass(List<string> _selectedClass, int _pageSize);

        Task<bool> BrowsedVideo(string videoId, string userId);

        /// <summary>
        /// Has the same parameter list as ITeaching.UpdateViewoPdfFileInfo.
        /// </summary>
        Task<bool> UpdateVideoInfo(string videoId, string fileName, string fileUrl);

        //视频播报
        /// <summary>
        /// 是否结束观看
        /// </summary>
        event EventHandler<bool> ifFinishedWatchingEvent;

        // 是否结束观看
        bool ifFinishedWatching { get; set; }

        // 是否显示结束观看的标志
        bool ifShowFinishedLogo { get; set; }
        /// <summary>
        /// 是否显示结束观看的标志
        /// </summary>
        event EventHandler<bool> ifShowFinishedLogoEvent;
        Task<bool> AddFinishedVideoUserId(string userId, string videoId);
    }
}
