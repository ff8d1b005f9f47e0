/*
 * Forwards AI diagnosis queries to the AIDiagnosis client of the shared vCloud client manager and
 * returns each result unchanged. Exam-data results come in both an async and a blocking form.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Term;
using Alsaren.vCloud.Protocol.Infrastructures.AIDiagnosis;
using System.Threading.Tasks;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;

namespace Alsaren.vCloud.Common.Client.Managers.AIDiagnosis
{
    public class AIDiagnosisManager : ClientManager, IAIDiagnosisManager
    {
        private readonly IvCloudClientManager _vCloudClientManager;
        public AIDiagnosisManager()
        {
            // Looked up once at construction, and every call below goes through this instance, so
            // a later change in the registry is not seen here.
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
        }

        public async Task<IEnumerable<ExamDataAIDiagResultInfo>> GetAIDiagResultsAsync(List<string> examDataIds)
        {
           return await _vCloudClientManager.AIDiagnosis.GetAIDiagResultsAsync(examDataIds);
        }
        public IEnumerable<ExamDataAIDiagResultInfo> GetAIDiagResults(List<string> examDataIds)
        {
            return _vCloudClientManager.AIDiagnosis.GetAIDiagResults(examDataIds);
        }

        /// <summary>
        /// Takes a terminal record id, not exam-data ids, and returns the selection result object
        /// directly.
        /// </summary>
        public ReportAISelectResult GetReportAISelectIndexResults(string terminalRecordId)
        {
            return _vCloudClientManager.AIDiagnosis.GetReportAISelectIndexResults(terminalRecordId);
        }
    }
}
