using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// 主页功能的服务访问；
    /// </summary>
    public interface IFrontPage : IFeature
    {
        /// <summary>
        /// 获取所有广告信息；
        /// </summary>
        /// <returns></returns>
        Task<IList<BannerInfo>> GetAllBannersAsync();

        /// <summary>
        /// 加载试卷；
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<ExamInfo> LoadExamAsync(string id);

        /// <summary>
        /// 提交试卷；
        /// </summary>
        /// <param name="examId"></param>
        /// <param name="answerInfos"></param>
        /// <returns></returns>
        Task<ExamSubmitResultStatus> CommitExamAsync(string examId, List<AnswerInfo> answerInfos);

        /// <summary>
        /// 获取试卷得分情况数据；
        /// </summary>
        /// <param name="examPaperId"></param>
        /// <param name="isNeedRankInfo"></param>
        /// <returns></returns>
        Task<ExamResultInfo> GetExamScoreInfoAsync(string examPaperId, bool isNeedRankInfo = true);

        /// <summary>
        /// 请求专家直播相关检查试卷;
        /// </summary>
        Task<IList<ExamInfo>> LoadAgentExamsAsync(string agentUserId, int pageIndex, int pageSize, string keyword);

        /// <summary>
        /// 请求专家相关检查试卷和视频;
        /// </summary>
        Task<IList<ExamAndVideosInfo>> LoadAgentExamsVideoAsync(string agentUserId, int pageIndex, int pageSize, string keyword);

        /// <summary>
        /// 请求专家视频
        /// </summary>
        Task<IList<Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage.ExamVideoInfo>> LoadAgentVideosAsync(string agentUserId, int pageIndex, int pageSize, string keyword);

        /// <summary>
        /// 获取讲课比赛列表；
        /// </summary>
        Task<Data.FrontPage.LectureContest.LectureContest> GetLectureContestsAsync(string contestId, LectureContestRankMethod rankMethod, int pageIndex = 0, int pageSize = 0, string keyword = "");

        /// <summary>
        /// 提交讲课比赛评分情况；
        /// </summary>
        Task<bool> CommitLectureContestSocreAsync(string entryId, IEnumerable<Data.Teaching.ScoreItem> scores);

        /// <summary>
        /// 获取讲课比赛详情；
        /// </summary>
        Task<Data.FrontPage.LectureContest.LectureContestDetailInfo> GetLectureContestDetailAsync(string entryId);

        /// <summary>
        /// 获取主页宣传信息；
        /// </summary>
        Task<HomepagePublicityInfo> GetPublicityAsync(LoginSource source);

        /// <summary>
        /// 查找讲课比赛留言信息；
        /// </summary>
        Task<PagedEntities<Data.FrontPage.LectureContest.LectureContestLeaveMessage>> FindLectureContestLeaveMessage(string entryId, DateTime refreshTime, int pageIndex, int pageSize);

        /// <summary>
        /// 发表讲课比赛留言信息；
        /// </summary>
        Task<bool> SubmitLeaveMessage(string entryId, string content);

        /// <summary>
        /// 查询客观题班级分发试卷的用户信息
        /// </summary>
        Task<List<DistributionRecord>> FindObjectiveClassLinkedExam(bool isSubmitted, string userId, string classId, int pageindex, int pageSize);

        /// <summary>
        /// 搜索班级考试试卷
        /// </summary>
        Task<List<AnswerSheet>> FindObjectiveClassLinkedPaperScoreRecord(string classId, string teacherId, int pageIndex, int pageSize);

        /// <summary>
        /// 请求复盘考核的试卷
        /// </summary>
        Task<ExamInfo> LoadReviewExamScoreInfo(string examId);
    }
}
