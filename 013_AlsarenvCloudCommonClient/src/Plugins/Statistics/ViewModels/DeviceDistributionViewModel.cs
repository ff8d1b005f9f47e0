/*
 * Configures a statistics tab whose Description key is MachineDistribution. It opens on the home
 * page and binds a refresh command plus three chart-switch commands onto properties of
 * StatisticsTabItemViewModel. Each switch handler sets just one of the base class's IsPieChart,
 * IsColumChart or IsLineChart flags and does nothing else.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting;
using Alsaren.vCloud.Common.Client.Plugins.Statistics.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Statistics.ViewModels
{
    public class DeviceDistributionViewModel : StatisticsTabItemViewModel
    {
        /// <summary>
        /// Passes an empty string to the base constructor, as MaintainHomeStatisticsViewModel also
        /// does.
        /// </summary>
        public DeviceDistributionViewModel() : base(string.Empty)
        {
            Description = "MachineDistribution";
            IsHomePage = true;
            Refresh = new ButtonCommand(OnReFreshData, "FreshDataStatisticsData");
            SwicthLineChart = new ButtonCommand(OnSwitchLineChart, "OnSwitchLineChart");
            SwicthColumChart = new ButtonCommand(OnSwitchColumChart, "OnSwitchColumChart");
            SwitchPieChart = new ButtonCommand(OnSwitchPieChart, "OnSwitchPieChart");
        }

        private void OnSwitchPieChart(object obj)
        {
            IsPieChart = true;
        }

        private void OnSwitchColumChart(object obj)
        {
            IsColumChart = true;
        }

        private void OnSwitchLineChart(object obj)
        {
            IsLineChart = true;
        }

        protected override void UpdateChartData(StatisticsTypeModel chartType)
        {

        }

        private void ShowRemedicalDataStatisticsPage(object sender)
        {
            IsHomePage = false;
        }

        private async void OnReFreshData(object sender)
        {
        }

        protected override void DoDispose()
        {
        }
    }
}
