/*
 * Carries chart series for three groups, VideoPic, CheckPoint and Category. Each group has one
 * sequence shared by line and column charts and a separate sequence for pie charts.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Plugins.Statistics.Models
{
    public class DataStatisticsTerminalDataModel
    {
        public IEnumerable<ChartModel> VideoPicLineColumnChartData { get; set; }

        public IEnumerable<ChartModel> VideoPicPieChartData { get; set; }

        public IEnumerable<ChartModel> CheckPointLineColumnChartData { get; set; }

        public IEnumerable<ChartModel> CheckPointPieChartData { get; set; }

        public IEnumerable<ChartModel> CategoryLineColumnChartData { get; set; }

        public IEnumerable<ChartModel> CategoryPieChartData { get; set; }

        /// <summary>
        /// Every series starts as an empty List, so a freshly built model can be bound and
        /// enumerated before any data arrives. Callers replace whole sequences through the setters
        /// rather than adding to these lists.
        /// </summary>
        public DataStatisticsTerminalDataModel()
        {
            VideoPicLineColumnChartData = new List<ChartModel>();
            VideoPicPieChartData = new List<ChartModel>();
            CheckPointLineColumnChartData = new List<ChartModel>();
            CheckPointPieChartData = new List<ChartModel>();
            CategoryLineColumnChartData = new List<ChartModel>();
            CategoryPieChartData = new List<ChartModel>();


        }
    }
}
