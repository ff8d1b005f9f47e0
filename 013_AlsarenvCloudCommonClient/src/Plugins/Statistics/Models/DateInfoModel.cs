/*
 * Pairs a display name with the StatisticsDateType it selects, as offered by the filter's date
 * presets.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Statistics.Models
{
    public class DateInfoModel
    {
        public string DateName { get; set; }

        public vCloud.Protocol.Infrastructures.StatisticsDateType DateType { get; set; }
    }
}
