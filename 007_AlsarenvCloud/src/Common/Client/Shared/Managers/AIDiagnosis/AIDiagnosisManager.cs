/*
 * Returns AI diagnosis results for a list of exam data ids. Each request is passed to the
 * AIDiagnosis member of the shared vCloud client manager, with an awaitable form and a blocking
 * form.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.AIDiagnosis
{
    public class AIDiagnosisManager : Alsaren.IUS.Common.Client.ClientManager, IAIDiagnosisManager
    {
        private readonly IvCloudClientManager _vCloudClientManager;

        public AIDiagnosisManager()
        {
            // Looked up once from the application-wide manager registry when this object is built,
            // so every later call goes through that same instance.
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
        }
        /// <summary>
        /// 获取 AI 诊断结果
        /// </summary>
        public async Task<IEnumerable<ExamDataAIDiagResultInfo>> GetAIDiagResultsAsync(List<string> examDataIds)
        {
            return await _vCloudClientManager.AIDiagnosis.GetAIDiagResultsAsync(examDataIds);
        }

        public IEnumerable<ExamDataAIDiagResultInfo> GetAIDiagResults(List<string> examDataIds)
        {
            return _vCloudClientManager.AIDiagnosis.GetAIDiagResults(examDataIds);
        }
    }
}
