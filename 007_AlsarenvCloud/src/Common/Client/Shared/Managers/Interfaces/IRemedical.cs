using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    /// <summary>
    /// Exam record feature: records, exam data, files, display channels and comments, mostly in
    /// sync and async pairs.
    /// </summary>
    public interface IRemedical : IFeature
    {
        /// <summary>
        /// 获取诊疗记录
        /// </summary>
        /// <param name="examRecordFilter">查询条件</param>
        /// <returns></returns>
        IEnumerable<ExamRecord> GetExamRecords(IExamRecordFilter examRecordFilter);

        /// <summary>
        /// 异步获取诊疗记录
        /// </summary>
        /// <param name="examRecordFilter">查询条件</param>
        /// <returns></returns> 
        Task<IEnumerable<ExamRecord>> GetExamRecordsAsync(IExamRecordFilter examRecordFilter);

        /// <summary>
        /// 获取诊疗记录
        /// </summary>
        /// <param name="examRecordId">诊疗记录Id</param>
        /// <returns></returns>
        ExamRecord GetExamRecord(string examRecordId);

        /// <summary>
        /// 异步获取诊疗记录
        /// </summary>
        /// <param name="examRecordId">诊疗记录Id</param>
        /// <returns></returns>
        Task<ExamRecord> GetExamRecordAsync(string examRecordId);

        /// <summary>
        /// 获取检查数据
        /// </summary>
        /// <param name="examRecordId">诊疗记录Id</param>
        /// <returns></returns>
        IEnumerable<ExamData> GetExamDatas(string examRecordId);

        /// <summary>
        /// 获取检查数据
        /// </summary>
        /// <param name="examRecordId">诊疗记录Id</param>
        /// <param name="nearest">指定某个时间点</param>
        /// <param name="maxIndex">如果指定时间点，最大检查数据下标</param>
        /// <returns></returns>
        Task<IEnumerable<ExamData>> GetExamDatasAsync(string examRecordId, System.DateTime? nearest = null, int maxIndex = 1);

        /// <summary>
        /// 获取检查数据和时间节点数据
        /// </summary>
        /// <returns></returns>
        Task<ExamDataIncludeCarotidInfos> GetExamDataIncludeCarotidInfosAsync(string examRecordId, System.DateTime? nearest = null, int maxIndex = 1);

        /// <summary>
        /// 获取文件(目前的协议主要为检查数据中的图片或视频数据)
        /// </summary>
        /// <param name="clientLeaf"></param>
        /// <param name="fileNames"></param>
        /// <param name="cancelTokenSource"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        IEnumerable<byte[]> GetFiles(ClientLeaf clientLeaf, IList<string> fileNames, System.Threading.CancellationTokenSource cancelTokenSource = null, int timeout = 0);

        /// <summary>
        /// 获取IDisplayChannel
        /// </summary>
        /// <param name="iExamData"></param>
        /// <param name="imageQuality"></param>
        /// <param name="cacheFolder"></param>
        /// <returns></returns>
        IDisplayChannel CreateDisplayChannel(ExamData iExamData, ImageQuality imageQuality,
            string cacheFolder);

        /// <summary>
        /// 异步获取IDisplayChannel
        /// </summary>
        /// <param name="iExamData"></param>
        /// <param name="imageQuality"></param>
        /// <param name="cacheFolder"></param>
        /// <returns></returns>
        Task<IDisplayChannel> CreateDisplayChannelAsync(ExamData iExamData, ImageQuality imageQuality,
            string cacheFolder);

        /// <summary>
        /// 判断诊疗数据是否结束
        /// </summary>
        /// <param name="examRecordId">诊疗记录</param>
        /// <returns></returns>
        Task<bool> CheckRecordFinishedOrNotAsync(string examRecordId);

        /// <summary>
        /// Completes an exam record; FinishExamRecord is the blocking form and
        /// RecoverFinishedExamRecordAsync reopens one.
        /// </summary>
        Task FinishExamRecordAsync(string examRecordId);

        void FinishExamRecord(string examRecordId);

        /// <summary>
        /// Undoes FinishExamRecordAsync for the same record id.
        /// </summary>
        Task RecoverFinishedExamRecordAsync(string examRecordId);

        /// <summary>
        /// 添加诊疗数据评论
        /// </summary>
        /// <param name="examDataId">诊疗数据id</param>
        /// <param name="score">分数</param>
        /// <param name="comment">评论</param>
        /// <returns></returns>
        Task<ExamDataComment> AddExamDataCommentAsync(string examDataId, double score, string comment);

        /// <summary>
        /// Returns the DateTime of the update rather than the comment itself.
        /// </summary>
        Task<System.DateTime> UpdateExamDataCommentAsync(string examDataCommentId, double score, string comment);

        Task DeleteExamDataCommentAsync(string examDataCommentId);

        /// <summary>
        /// isFinish goes to the implementation together with the id.
        /// </summary>
        Task<bool> DeleteTerminalRecordAsync(string examRecordId, bool isFinish);
    }
}
