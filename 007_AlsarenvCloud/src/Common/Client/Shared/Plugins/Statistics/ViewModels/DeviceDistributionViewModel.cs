/*
 * Device distribution statistics tab that starts on its home view and wires the refresh and
 * chart-style commands it inherits from StatisticsTabItemViewModel. The chart-style handlers only
 * set the base's chart flags. UpdateChartData and the refresh handler have empty bodies, so
 * choosing a statistics type or running Refresh changes no chart data.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Statistics.Models;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Statistics.ViewModels
{
    public class DeviceDistributionViewModel : StatisticsTabItemViewModel
    {
        /// <summary>
        /// 构函造数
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
            // The three switch handlers each set one of the base's chart-style flags and touch no
            // data.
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

        /// <summary>
        /// Empty override, so any selected statistics type leaves the detail chart's data as it is.
        /// </summary>
        protected override void UpdateChartData(StatisticsTypeModel chartType)
        {

        }

        private void ShowRemedicalDataStatisticsPage(object sender)
        {
            // Setting IsHomePage to false moves to the detail view without selecting any
            // statistics type.
            IsHomePage = false;
        }

        /// <summary>
        /// Refresh is bound to this handler, and its body is empty, so executing the command leaves
        /// all state unchanged.
        /// </summary>
        private async void OnReFreshData(object sender)
        {

        }

        protected override void DoDispose()
        {

        }
    }
}
