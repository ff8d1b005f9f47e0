/*
 * Declares the AI diagnosis feature: it fetches AI results for a list of exam data ids, either
 * blocking or as a Task, and reads the AI selections stored with a report by terminal record id.
 * Its three members match IAIDiagnosisManager's one for one.
 */
using Alsaren.vCloud.Protocol.Infrastructures.AIDiagnosis;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Derives from IFeature, whereas IAIDiagnosisManager derives from IClientManager.
    /// </summary>
    public interface IAIDiagnosis : IFeature
    {
        /// <summary>
        /// 异步获取检查数据所对应的AI诊断结果
        /// </summary>
        /// <param name="examDataIds"></param>
        /// <returns></returns>
        Task<IEnumerable<ExamDataAIDiagResultInfo>> GetAIDiagResultsAsync(List<string> examDataIds);

        /// <summary>
        /// 获取检查数据所对应的AI诊断结果
        /// </summary>
        /// <param name="examDataIds"></param>
        /// <returns></returns>
        IEnumerable<ExamDataAIDiagResultInfo> GetAIDiagResults(List<string> examDataIds);

        /// <summary>
        /// 获取报告中的AI诊断结果
        /// </summary>
        /// <param name="terminalRecordId"></param>
        /// <returns></returns>
        ReportAISelectResult GetReportAISelectIndexResults(string terminalRecordId);
    }
}
