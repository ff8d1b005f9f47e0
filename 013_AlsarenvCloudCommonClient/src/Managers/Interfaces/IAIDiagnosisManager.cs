/*
 * Client manager contract for AI diagnosis results: batch results by exam data id, in blocking and
 * Task forms, and a report's AI selections looked up by terminal record id; it has the same three
 * queries as IAIDiagnosis.
 */
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.AIDiagnosis;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Both result methods take a concrete List&lt;string&gt; of exam data ids, so a lazy sequence
    /// must be turned into a list before the call.
    /// </summary>
    public interface IAIDiagnosisManager : IClientManager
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
