/*
 * Tells whether a report is local (0) or remote (1).
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report
{
    public enum ReportType
    {
        LocalReport = 0,
        RemoteReport = 1
    }
}
