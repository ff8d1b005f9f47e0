/*
 * Drives a statistics tab for machine model data. It subscribes to the data statistics manager's
 * MachineModelCollectionChanged event, caches each pushed DataStatisticsChartModel and forwards it
 * to a totals chart view model. The refresh command asks the manager for machine model rates; the
 * awaited result is not used here, and data reaches the view through the event handler. Commands
 * switch between the home page and a detail page, and opening the detail page selects the
 * MachineModel entry. DoDispose disposes the totals chart and removes the handler.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting;
using Alsaren.vCloud.Common.Client.Plugins.Statistics.Models;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Statistics.ViewModels
{
    public class MaintainHomeStatisticsViewModel:StatisticsTabItemViewModel
    {
        private DataStatisticsChartModel _machineModels;

        public DataStatisticsChartViewModel MachineModelTotalViewModel { get; set; }

        public ButtonCommand ShowMachineModelCommand { get; }
        public ButtonCommand HomeCommand { get; }

        public ButtonCommand SwicthLineChart { get; }

        public ButtonCommand SwicthColumChart { get; }

        public ButtonCommand SwitchPieChart { get; }


        public MaintainHomeStatisticsViewModel():base(string.Empty)
        {
            Description = "RemoteServiceStatistics";
            IsHomePage = true;
            // Starts as an empty chart model so that UpdateChartData has something to show before
            // the first event arrives.
            _machineModels = new DataStatisticsChartModel();
            MachineModelTotalViewModel = new DataStatisticsChartViewModel();
            // This is the only entry this tab adds, and both UpdateChartData and
            // ShowMachineModelStatisticsPage look for it.
            StatisticsTypeList.Add(new StatisticsTypeModel {StatisticsTypeName = "MachineType", StatisticsType = StatisticsProject.MachineModel});
            // Subscribing here keeps this instance reachable from the manager until DoDispose
            // removes the handler.
            _dataStatisticsManager.MachineModelCollectionChanged += OnDataStatisticsMachineModelCollectionChanged;

            Refresh = new ButtonCommand(OnReFreshData, "FreshDataStatisticsData");
            ShowMachineModelCommand = new ButtonCommand(ShowMachineModelStatisticsPage,"ShowMachineModel");
            HomeCommand = new ButtonCommand(ShowMaintainHomeDataStatisticsPage, "ShowMaintainHome");
            SwicthLineChart = new ButtonCommand(OnSwitchLineChart, "OnSwitchLineChart");
            SwicthColumChart = new ButtonCommand(OnSwitchColumChart, "OnSwitchColumChart");
            SwitchPieChart = new ButtonCommand(OnSwitchPieChart, "OnSwitchPieChart");
        }

        /// <summary>
        /// Keeps the latest model for later detail views and updates the totals chart at once.
        /// </summary>
        private void OnDataStatisticsMachineModelCollectionChanged(object sender, DataStatisticsChartModel e)
        {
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

        private void ShowMaintainHomeDataStatisticsPage(object obj)
        {
            IsHomePage = true;
        }

        protected override void UpdateChartData(StatisticsTypeModel chartType)
        {
            // Other statistics types are ignored; the detail chart is refilled from the cached
            // model, not fetched again.
            if (chartType.StatisticsType == StatisticsProject.MachineModel)
            {
                DataStatisticsViewModel.Update(_machineModels);
            }
        }

        private void ShowMachineModelStatisticsPage(object sender)
        {
            IsHomePage = false;
            // FirstOrDefault finds the MachineModel entry added in the constructor and yields null
            // only if that entry is missing from StatisticsTypeList.
            SelectStatisticsType = StatisticsTypeList.FirstOrDefault(r => r.StatisticsType == StatisticsProject.MachineModel);
        }
        /// <summary>
        /// This is async void, so an exception from the await is caught and logged here because no
        /// caller can observe it.
        /// </summary>
        private async void OnReFreshData(object sender)
        {
            try
            {
                await _dataStatisticsManager.GetMachineModelRateAsync();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetMaintainDataStatistics Error:{ex}");
            }
        }

        /// <summary>
        /// Mirrors the constructor's subscription; without the removal the manager's event would
        /// keep calling into a disposed view model.
        /// </summary>
        protected override void DoDispose()
        {
            MachineModelTotalViewModel.Dispose();
            _dataStatisticsManager.MachineModelCollectionChanged -= OnDataStatisticsMachineModelCollectionChanged;
        }
    }
}
