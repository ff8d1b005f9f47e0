/*
 * Pairs a display name with the StatisticsProject it selects, as entries in a statistics tab's
 * type list.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Statistics.Models
{
    public class StatisticsTypeModel
    {
        public string StatisticsTypeName { get; set; }

        public vCloud.Protocol.Infrastructures.StatisticsProject StatisticsType { get; set; }
    }
}
