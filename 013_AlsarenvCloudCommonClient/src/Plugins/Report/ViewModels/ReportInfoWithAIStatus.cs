/*
 * Pairs a report's info with its AI diagnosis record so both can travel as one item.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels
{
    public class ReportInfoWithAIStatus
    {
        public ReportInfo ReportInfo { get; set; }
        public AIDiagnosisRecordInfo AIStatusInfo { get; set; }
    }
}
