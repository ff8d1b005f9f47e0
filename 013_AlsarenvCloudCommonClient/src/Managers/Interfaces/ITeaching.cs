using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Feature contract for the teaching area's remote calls. List methods take a page number and a
    /// page size, and each result is a plain list or value. Keeping that data in local collections
    /// and raising change events is ITeachingManager's job.
    /// </summary>
    public interface ITeaching : IFeature
    {
        /// <summary>
        /// 获取试卷列表
        /// </summary>
        /// <param name="isExercises"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="keyWord"></param>
        /// <returns></returns>
        Task<List<ExamPaper>> GetExamPapers(bool isExercises, int pageIndex, int pageSize, string keyWord);

        /// <summary>
        /// 创建试卷
        /// </summary>
        /// <param name="name"></param>
        /// <param name="examSubjects"></param>
        /// <returns></returns>
        Task<string> CreateExamPaper(string name, bool isExercises, List<ExamSubject> examSubjects);

        /// <summary>
        /// 删除试卷
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<bool> DeleteExamPaper(string id);

        /// <summary>
        /// 更新试卷
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="examSubjects"></param>
        /// <param name="isExercises"></param>
        /// <returns></returns>
        Task<bool> UpdateExamPaper(string id, string name, List<ExamSubject> examSubjects, bool isExercises);

        /// <summary>
        /// 创建测试任务分发
        /// </summary>
        /// <param name="examId"></param>
        /// <param name="classId"></param>
        /// <param name="courseId"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="isExercises"></param>
        /// <param name="isMutualEvaluation"></param>
        /// <returns>成功的话，返回 TkDistributions制定的ID</returns>
        Task<string> HandOutExam(string examId, string classId, string courseId, DateTime startTime, DateTime endTime, bool isExercises, bool isMutualEvaluation);

        /// <summary>
        /// 获取班级列表
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="keyWord"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        Task<List<ClassInfo>> GetClasses(int pageIndex, int pageSize, string keyWord);

        /// <summary>
        /// 老师获取答题卡详细信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<AnswerSheet> GetAnswerSheetById(string id);

        /// <summary>
        /// 学生获取答题卡详细信息
        /// </summary>
        /// <param name="distributionId"></param>
        /// <returns>status id is answerId</returns>
        Task<AnswerSheet> GetAnswerSheetByDistributionId(string distributionId);

        /// <summary>
        /// 获取答题卡列表
        /// </summary>
        /// <param name="classId"></param>
        /// <param name="keyWord"></param>
        /// <param name="isMarkingEnd"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        Task<List<AnswerSheet>> GetAnswerSheetsByAccountId(bool isMarkingEnd, string classId, int pageIndex, int pageSize, string keyWord);

        /// <summary>
        /// 学生交卷
        /// </summary>
        /// <param name="AnswerSheetId"></param>
        /// <param name="imageId"></param>
        /// <param name="ImageToken"></param>
        /// <param name="Answers"></param>
        /// <param name="IsSubmitted"></param>
        /// <returns></returns>
        Task<string> HandAnswer(string AnswerSheetId, string imageId, string ImageToken, List<SubjectAnswer> Answers, bool IsSubmitted);

        /// <summary>
        /// 获取学生终端拍照的照片信息
        /// </summary>
        /// <param name="keyWord"></param>
        /// <param name="isSubmitted"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        Task<IEnumerable<TeachingTerminalImageData>> GetTerminalImageDatas(bool isSubmitted, int pageIndex, int pageSize, string keyWord);

        /// <summary>
        /// 提交互评
        /// </summary>
        /// <param name="answerSheetId"></param>
        /// <param name="comment"></param>
        /// <param name="evaluationItems"></param>
        /// <returns></returns>
        Task<AnswerSheet> CommitTeachingAssessment(string answerSheetId, string comment, List<EvaluationItem> evaluationItems);

        /// <summary>
        /// 获取当前用户的班级
        /// </summary>
        /// <returns></returns>
        Task<List<ClassInfo>> GetUserClasses();

        /// <summary>
        /// 获取班级
        /// </summary>
        /// <param name="classIds"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        Task<ClassDetails> GetUserClassDetails(List<string> classIds, int pageSize);

        /// <summary>
        /// 获取班级的助教信息
        /// </summary>
        /// <param name="classId"></param>
        /// <returns></returns>
        Task<List<TeachingUserInfo>> GetClassAssistants(string classId);

        /// <summary>
        /// 获取学生测试信息
        /// </summary>
        /// <param name="classIds"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="keyword"></param>
        /// <returns></returns>
        Task<List<AnswerSheet>> FindStudentExamInfo(List<string> classIds, int pageIndex, int pageSize, string keyword);

        /// <summary>
        /// 获取学生考试日历及考试历史
        /// </summary>
        /// <param name="classIds"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="keyword"></param>
        /// <returns></returns>
        Task<List<DistributionRecord>> FindStudentExamCalendar(List<string> classIds, int pageIndex, int pageSize, string keyword);

        /// <summary>
        /// 考试或互评扫码
        /// </summary>
        /// <param name="uniqueCode"></param>
        /// <param name="terminalId"></param>
        /// <returns></returns>
        Task<ScanResult> ScanLogin(string uniqueCode, string terminalId);

        /// <summary>
        /// 删除教学的图片
        /// </summary>
        /// <param name="terminalId"></param>
        /// <returns></returns>
        Task<bool> DeleteTeachingImage(string terminalId);

        /// <summary>
        /// 获取任务
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="keyWord">任务名称</param>
        /// <param name="classIds"></param>
        /// <returns></returns>
        Task<List<DistributionRecord>> GetDistributionRecords(int pageIndex, int pageSize, string keyWord, List<string> classIds);

        /// <summary>
        /// 根据班级信息获取学生信息
        /// </summary>
        /// <param name="classId"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="keyWord"></param>
        /// <returns></returns>
        Task<List<TeachingStudentInfo>> GetStudentInfosByClassId(string classId, int pageIndex, int pageSize, string keyWord);

        /// <summary>
        /// 删除任务
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<bool> DeleteDistributionRecord(string id);

        /// <summary>
        /// 编辑班级信息
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        Task<bool> EditClassInfo(string id, string name);

        /// <summary>
        /// 班级详情-修改助教配置
        /// </summary>
        /// <param name="classId"></param>
        /// <param name="courseId"></param>
        /// <param name="studentId"></param>
        /// <param name="assistantId"></param>
        /// <returns></returns>
        Task<bool> EditStudentAssistant(string classId, string courseId, string studentId, string assistantId);

        /// <summary>
        /// 班级详情-移出班级
        /// </summary>
        /// <param name="classId"></param>
        /// <param name="courseId"></param>
        /// <param name="studentId"></param>
        /// <returns></returns>
        Task<bool> RemoveStudent(string classId, string courseId, string studentId);

        /// <summary>
        /// 申请加入班级
        /// </summary>
        /// <param name="classId"></param>
        /// <returns></returns>
        Task<ApplyState> ApplyJoinClass(string classId);

        /// <summary>
        /// 老师-详情-获取已经申请的学生信息
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="keyWord"></param>
        /// <returns></returns>
        Task<List<TeachingStudentInfo>> GetAppliedStudentInfos(int startIndex, int pageSize, string keyWord);

        /// <summary>
        /// 同意学生加入班级
        /// </summary>
        /// <param name="classId"></param>
        /// <param name="studentId"></param>
        /// <param name="isAgree">true是同意，false是拒绝</param>
        /// <returns></returns>
        Task<bool> ApprovalStudentApplication(string classId, string studentId, bool isAgree);

        /// <summary>
        /// 查找测试
        /// </summary>
        /// <param name="isSubmitted">提交状态</param>
        /// <param name="startIndex">开始索引</param>
        /// <param name="pageSize">每页数量</param>
        /// <param name="keyWord">关键词</param>
        /// <returns></returns>
        Task<List<EvaluationAssignment>> GetMutualEvaluationAssignments(bool isSubmitted, int startIndex, int pageSize, string keyWord = null);

        /// <summary>
        /// Finds videos page by page with a keyword, a user id, a sort order and a list of class
        /// ids. Because the class filter is a list, one call can cover several classes.
        /// </summary>
        Task<List<VideoInfo>> FindVideos(int pageIndex, int pageSize, string keyword, string userId, StandardizedVideoSortType sortType, List<string> classId);

        /// <summary>
        /// Finds the videos that the given teacher has posted, limited to the given classes.
        /// </summary>
        Task<List<VideoInfo>> FindIPostedVideos(int pageIndex, int pageSize, string keyword, string techerId, List<string> classIds);

        /// <summary>
        /// Finds the paid-video requests that concern the given user, page by page.
        /// </summary>
        Task<List<VideoInfo>> FindPaidVideoRequest(int pageIndex, int pageSize, string keyword, string userId);

        /// <summary>
        /// Total income for the given user. It comes back as a float, so keep that in mind when
        /// doing currency arithmetic or display rounding.
        /// </summary>
        Task<float> FindTeacherAllIncome(string userId);

        /// <summary>
        /// Creates a featured case from a title, the creator's display name, a poster token, image
        /// tokens and a video token. The file type and permission set passed in are sent along with
        /// the case. Returns whether creation succeeded.
        /// </summary>
        Task<bool> CreateWonderfulCase(string title, string creatorName, string posterToken, List<string> imageTokens, string videoToken, TerminalFileType terminalFileType, BestCasePermissions permissions);

        /// <summary>
        /// Records that the given user has browsed the given video.
        /// </summary>
        Task<bool> BrowsedVideo(string videoId, string userId);

        /// <summary>
        /// Attaches a PDF file name and URL to the given video.
        /// </summary>
        Task<bool> UpdateViewoPdfFileInfo(string videoId, string fileName, string fileUrl);

        /// <summary>
        /// Marks the given video as finished for the given user.
        /// </summary>
        Task<bool> AddFinishedVideoUserId(string userId, string videoId);

    }
}
