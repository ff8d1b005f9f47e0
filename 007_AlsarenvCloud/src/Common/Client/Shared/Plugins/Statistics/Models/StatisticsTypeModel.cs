/*
 * Pairs a display name with the statistics project it stands for.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Statistics.Models
{
    using Protocol.Infrastructures;

    public class StatisticsTypeModel
    {
        public string StatisticsTypeName { get; set; }
        public StatisticsProject StatisticsType { get; set; }
    }
}
