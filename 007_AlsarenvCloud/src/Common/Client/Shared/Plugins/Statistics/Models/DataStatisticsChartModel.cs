/*
 * Groups the points for line, pie and column charts. Each series starts as an empty list, so it
 * can be enumerated before data arrives.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Statistics.Models
{
    using System.Collections.Generic;

    public class DataStatisticsChartModel
    {
        public IEnumerable<ChartModel> LineChartData { get; set; }
        public IEnumerable<ChartModel> PieChartData { get; set; }
        public IEnumerable<ChartModel> ColumnChartData { get; set; }

        public DataStatisticsChartModel()
        {
            this.LineChartData = new List<ChartModel>();
            this.PieChartData = new List<ChartModel>();
            this.ColumnChartData = new List<ChartModel>();
        }
    }
}
