/*
 * Remote service statistics tab that shows machine-model distribution on a home chart and in a
 * detail view. Refresh asks the statistics manager for machine-model rates. Results arrive through
 * the manager's MachineModelCollectionChanged event, whose handler caches the model and pushes it
 * to the home chart. The detail view reads that cache when UpdateChartData runs for the selected
 * type, so it shows whatever the last event delivered. The subscription made in the constructor is
 * removed in DoDispose.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Statistics.Models;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Statistics.ViewModels
{
    /// <summary>
    /// 远程服务首页ViewModel
    /// </summary>
    public class MaintainHomeStatisticsViewModel : StatisticsTabItemViewModel
    {
        /// <summary>
        /// 远程服务图表数据
        /// </summary>
        private DataStatisticsChartModel _machineModels;

        /// <summary>
        /// 设备机型统计VM
        /// </summary>
        public DataStatisticsChartViewModel MachineModelTotalViewModel { get; set; }

        /// <summary>
        /// 显示远程服务统计详情命令
        /// </summary>
        public ButtonCommand ShowMachineModelCommand { get; }

        /// <summary>
        /// 转到首页命令
        /// </summary>
        public ButtonCommand HomeCommand { get; }

        /// <summary>
        /// 切换折线图命令
        /// </summary>
        public ButtonCommand SwicthLineChart { get; }

        /// <summary>
        /// 切换柱状图命令
        /// </summary>
        public ButtonCommand SwicthColumChart { get; }

        /// <summary>
        /// 切换饼图命令
        /// </summary>
        public ButtonCommand SwitchPieChart { get; }

        /// <summary>
        /// 构函造数
        /// </summary>
        public MaintainHomeStatisticsViewModel() : base(string.Empty)
        {
            Description = "RemoteServiceStatistics";

            IsHomePage = true;

            // Starts as an empty model so UpdateChartData has a non-null source before the first
            // event arrives.
            _machineModels = new DataStatisticsChartModel();

            MachineModelTotalViewModel = new DataStatisticsChartViewModel();

            // Only one statistics type is registered, which matches the single case handled in
            // UpdateChartData.
            StatisticsTypeList.Add(new StatisticsTypeModel
            {
                StatisticsTypeName = "MachineType",
                StatisticsType = StatisticsProject.MACHINEMODELS
            });

            // Attaching the handler lets the manager reach this instance; DoDispose detaches it
            // again.
            _dataStatisticsManager.MachineModelCollectionChanged += OnDataStatisticsMachineModelCollectionChanged;

            Refresh = new ButtonCommand(OnReFreshData, "FreshDataStatisticsData");

            ShowMachineModelCommand = new ButtonCommand(ShowMachineModelStatisticsPage, "ShowMachineModel");

            HomeCommand = new ButtonCommand(ShowMaintainHomeDataStatisticsPage, "ShowMaintainHome");

            SwicthLineChart = new ButtonCommand(OnSwitchLineChart, "OnSwitchLineChart");

            SwicthColumChart = new ButtonCommand(OnSwitchColumChart, "OnSwitchColumChart");

            SwitchPieChart = new ButtonCommand(OnSwitchPieChart, "OnSwitchPieChart");
        }

        private void OnDataStatisticsMachineModelCollectionChanged(object sender, DataStatisticsChartModel e)
        {
            // Caching the model lets the detail view reuse the last result without fetching again.
            _machineModels = e;

            MachineModelTotalViewModel.Update(e);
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

        /// <summary>
        /// 返回统计首页命令实现
        /// </summary>
        /// <param name="obj">命令参数</param>
        private void ShowMaintainHomeDataStatisticsPage(object obj)
        {
            // Only switches the view back; it neither clears the home chart nor triggers a
            // refresh.
            IsHomePage = true;
        }

        protected override void UpdateChartData(StatisticsTypeModel chartType)
        {
            // Only MACHINEMODELS is mapped; any other type falls through and leaves the detail
            // chart unchanged.
            switch (chartType.StatisticsType)
            {
                case StatisticsProject.MACHINEMODELS:
                    DataStatisticsViewModel.Update(_machineModels);
                    break;
            }
        }

        /// <summary>
        /// 显示机器机型统计详情命令执行方法
        /// </summary>
        /// <param name="sender">命令参数</param>
        private void ShowMachineModelStatisticsPage(object sender)
        {
            IsHomePage = false;
            // FirstOrDefault would return null if the type were missing; with the entry added in
            // the constructor, it finds that entry.
            SelectStatisticsType = StatisticsTypeList.FirstOrDefault(r => r.StatisticsType == StatisticsProject.MACHINEMODELS);
        }

        /// <summary>
        /// 远程服务刷新数据
        /// </summary>
        /// <param name="sender">命令参数</param>
        private async void OnReFreshData(object sender)
        {
            // The call's return value is not read here; the chart data comes back through the
            // MachineModelCollectionChanged handler.
            try
            {
                //机器机型统计
                await _dataStatisticsManager.GetMachineModelRateAsync();
            }
            catch (Exception ex)
            {
                // Because this is async void and nothing awaits it, the failure is logged here and
                // goes no further.
                Logger.WriteLineError($"GetMaintainDataStatistics Error:{ex}");
            }
        }

        protected override void DoDispose()
        {
            MachineModelTotalViewModel.Dispose();

            // Unsubscribing drops the manager's reference to this instance, so a disposed view
            // model stops receiving updates.
            _dataStatisticsManager.MachineModelCollectionChanged -= OnDataStatisticsMachineModelCollectionChanged;
        }
    }
}
