using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage.LectureContest;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Home page data: banners, exams, lecture contests and publicity. It loads part of this before
    /// the main page is shown and part after.
    /// </summary>
    public interface IFrontPageManager : Alsaren.IUS.Common.Client.IClientManager, ILoadDataBeforeShowMainPageManager, ILoadDataAfterShowMainPageManager
    {
        /// <summary>
        /// 广告图像获取；
        /// </summary>
        event EventHandler<BannerImageUpdateArgs> BannerImageUpdate;

        /// <summary>
        /// 广告集合获取时的事件；
        /// </summary>
        event EventHandler<Alsaren.IUS.Common.Args.CollectionChangedArgs<BannerInfo>> BannersChanged;

        /// <summary>
        /// 单一广告项的数据获取的通知事件；
        /// </summary>
        event EventHandler<BannerInfo> BannerUpdated;

        /// <summary>
        /// 学科图像获取；
        /// </summary>
        event EventHandler<SubjectImageInfo> SubjectImageUpdate;

        /// <summary>
        /// Raised when the lecture contest list is refreshed or extended.
        /// </summary>
        event EventHandler<Alsaren.IUS.Common.Args.CollectionChangedArgs<LectureContestInfo>> LectureContestCollectionChanged;
        event EventHandler<LectureDetailUpdateArgs> LectureDetailUpdated;

        /// <summary>
        /// Tells whether the current lecture contest has ended.
        /// </summary>
        bool CurrentLectureContestFinished { get; set; }

        event EventHandler<HomepagePublicityInfo> PublicityInfoChanged;

        event EventHandler<HomepagePublicityImageUpdateArgs> HomepagePublicityImageUpdate;

        /// <summary>
        /// Raised once the home page data has loaded.
        /// </summary>
        event Action Onloaded;

        /// <summary>
        /// 获取所有广告信息；
        /// </summary>
        /// <returns>所加载的广告数量；</returns>
        Task<int> GetAllBanners();

        /// <summary>
        /// 加载试卷；
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<ExamInfo> LoadExamAsync(string id);

        /// <summary>
        /// 提交试卷；
        /// </summary>
        /// <returns></returns>
        Task<ExamSubmitResultStatus> CommitExamAsync(string examId, List<AnswerInfo> answerInfos);

        /// <summary>
        /// 获取试卷得分情况数据；
        /// </summary>
        /// <param name="examPaperId"></param>
        /// <returns></returns>
        Task<ExamResultInfo> GetExamScoreInfoAsync(string examPaperId);

        /// <summary>
        /// 存储大题选择状态；
        /// </summary>
        /// <param name="examId"></param>
        /// <param name="subjectId"></param>
        /// <param name="indexs"></param>
        void StoreSubjectAnswer(string examId, string subjectId, IList<int> indexs);

        /// <summary>
        /// 加载已经选择的选项；
        /// </summary>
        /// <param name="examId"></param>
        /// <returns></returns>
        List<AnswerInfo> LoadAnswers(string examId);

        /// <summary>
        /// 请求专家直播相关检查试卷;
        /// </summary>
        /// <param name="agentUserId"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="keyword"></param>
        /// <returns></returns>
        Task<IList<ExamInfo>> LoadAgentExamsAsync(string agentUserId, int pageIndex, int pageSize, string keyword);
        
        /// <summary>
        /// 请求专家相关检查试卷和视频;
        /// </summary>
        /// <param name="agentUserId"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="keyword"></param>
        /// <returns></returns>
        Task<IList<ExamAndVideosInfo>> LoadAgentExamsVideoAsync(string agentUserId, int pageIndex, int pageSize, string keyword);

        /// <summary>
        /// 请求专家视频
        /// </summary>
        /// <param name="agentUserId"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="keyword"></param>
        /// <returns></returns>
        Task<IList<Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage.ExamVideoInfo>> LoadAgentExamVideosAsync(string agentUserId, int pageIndex, int pageSize, string keyword);
        /// <summary>
        /// 刷新讲课比赛列表；
        /// </summary>
        /// <param name="contestId"></param>
        /// <param name="method"></param>
        /// <param name="keyword"></param>
        /// <returns></returns>
        Task<LectureContestArgs> RefreshLectureContestsAsync(string contestId, LectureContestRankMethod method, string keyword = "");

        /// <summary>
        /// 显示更多讲课比赛；
        /// 只对排序方式为评分的比赛生效
        /// </summary>
        void ShowMoreLectureContests();

        /// <summary>
        /// 提交讲课比赛评分情况；
        /// </summary>
        /// <param name="entryId"></param>
        /// <param name="scores"></param>
        /// <returns></returns>
        Task<bool> CommitLectureContestScoreAsync(string entryId, IEnumerable<ScoreItem> scores);

        /// <summary>
        /// 获取讲课比赛详情；
        /// </summary>
        /// <param name="entryId"></param>
        /// <returns></returns>
        Task<LectureContestDetailInfo> GetLectureContestDetailAsync(string entryId);

        /// <summary>
        /// 加载主页宣传信息；
        /// </summary>
        /// <returns></returns>
        Task LoadPublicityAsync();

        /// <summary>
        /// 下载海报
        /// </summary>
        /// <param name="info"></param>
        void DownloadPoster(LectureContestInfo info);

        /// <summary>
        /// 查找讲课比赛留言信息；
        /// </summary>
        /// <param name="entryId"></param>
        /// <returns></returns>
        Task<IEnumerable<LectureContestLeaveMessage>> FindLectureContestLeaveMessageAsync(string entryId, bool isRefresh);
        /// <summary>
        /// 发表讲课比赛留言信息；
        /// </summary>
        /// <param name="entryId"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        Task<bool> SubmitLeaveMessageAsync(string entryId, string content);

        /// <summary>
        /// 查询客观题班级分发试卷的用户信息
        /// </summary>
        /// <param name="isSubmitted"></param>
        /// <param name="userId"></param>
        /// <param name="classId"></param>
        /// <param name="pageindex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        Task<List<DistributionRecord>> FindObjectiveClassLinkedExam(bool isSubmitted, string userId, string classId, int pageindex, int pageSize);

        /// <summary>
        /// 搜索班级考试试卷
        /// </summary>
        /// <param name="classId">班级ID</param>
        /// <param name="teacherId">老师ID</param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        Task<List<AnswerSheet>> FindObjectiveClassLinkedPaperScoreRecord(string classId,string teacherId, int pageIndex, int pageSize );

        // 获取CRM的人员数据
        Task<bool> VerifyCRMPermissions(string body);

        /// <summary>
        /// 请求复盘考核的试卷
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<ExamInfo> LoadReviewExamScoreInfo(string id);
    }
}
