/*
 * AI diagnosis feature that returns results for a list of exam data ids, in both awaitable and
 * blocking forms.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IAIDiagnosis : IFeature
    {
        Task<IEnumerable<ExamDataAIDiagResultInfo>> GetAIDiagResultsAsync(List<string> examDataIds);

        IEnumerable<ExamDataAIDiagResultInfo> GetAIDiagResults(List<string> examDataIds);
    }
}
