/*
 * Pairs a display name with the statistics date range it selects.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Statistics.Models
{
    using Alsaren.vCloud.Protocol.Infrastructures;

    public class DateInfoModel
    {
        public string DateName { get; set; }
        public StatisticsDateType DateType { get; set; }
    }
}
