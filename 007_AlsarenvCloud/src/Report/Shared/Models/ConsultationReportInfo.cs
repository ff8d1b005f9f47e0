/*
 * Wraps an existing ReportInfo as a consultation report by copying its Id, its Template reference
 * and its element values into a new instance.
 */
using Newtonsoft.Json;


namespace Alsaren.vCloud.Report.Shared.Models
{
    public class ConsultationReportInfo : ReportInfo
    {
        public ConsultationReportInfo() : base()
        {
        }

        public ConsultationReportInfo(ReportInfo reportInfo)
        {
            Id = reportInfo.Id;
            Template = reportInfo.Template;

            // The implicit base constructor has already created ElementValues. Values are added by
            // reference rather than cloned, and the remaining ReportInfo properties keep their
            // defaults.
            foreach (var item in reportInfo.ElementValues)
            {
                ElementValues.Add(item.Key, item.Value);
            }
        }
    }
}
