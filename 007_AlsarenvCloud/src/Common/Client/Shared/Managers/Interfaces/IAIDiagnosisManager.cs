/*
 * Client manager that exposes AI diagnosis results by exam data id, with the same async and
 * blocking pair as IAIDiagnosis.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IAIDiagnosisManager: IClientManager
    {
        Task<IEnumerable<ExamDataAIDiagResultInfo>> GetAIDiagResultsAsync(List<string> examDataIds);

        IEnumerable<ExamDataAIDiagResultInfo> GetAIDiagResults(List<string> examDataIds);
    }
}
