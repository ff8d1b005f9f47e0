/*
 * Groups chart points for three breakdowns. Each breakdown has one series shared by the line and
 * column charts and a separate pie series. All six series start as empty lists, so a view can
 * enumerate any of them before data is assigned. Setting a property replaces the whole series.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Statistics.Models
{
    using System.Collections.Generic;

    public class DataStatisticsTerminalDataModel
    {
        public IEnumerable<ChartModel> VideoPicLineColumnChartData { get; set; }
        public IEnumerable<ChartModel> VideoPicPieChartData { get; set; }

        public IEnumerable<ChartModel> CheckPointLineColumnChartData { get; set; }
        public IEnumerable<ChartModel> CheckPointPieChartData { get; set; }

        public IEnumerable<ChartModel> CategoryLineColumnChartData { get; set; }
        public IEnumerable<ChartModel> CategoryPieChartData { get; set; }

        public DataStatisticsTerminalDataModel()
        {
            this.VideoPicLineColumnChartData = new List<ChartModel>();
            this.VideoPicPieChartData = new List<ChartModel>();

            this.CheckPointLineColumnChartData = new List<ChartModel>();
            this.CheckPointPieChartData = new List<ChartModel>();

            this.CategoryLineColumnChartData = new List<ChartModel>();
            this.CategoryPieChartData = new List<ChartModel>();
        }
    }
}
