/*
 * Groups one statistics project's data for line, pie and column charts. The constructor starts
 * each series as an empty list, so a new model enumerates as no data instead of null until a
 * setter replaces a series.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Statistics.Models
{
    public class DataStatisticsChartModel
    {
        public Alsaren.vCloud.Protocol.Infrastructures.StatisticsProject StatisticsProject { get; set; }

        public IEnumerable<ChartModel> LineChartData { get; set; }


        public IEnumerable<ChartModel> PieChartData { get; set; }

        public IEnumerable<ChartModel> ColumnChartData { get; set; }

        public DataStatisticsChartModel()
        {
            LineChartData = new List<ChartModel>();
            PieChartData = new List<ChartModel>();
            ColumnChartData = new List<ChartModel>();
        }
    }
}
