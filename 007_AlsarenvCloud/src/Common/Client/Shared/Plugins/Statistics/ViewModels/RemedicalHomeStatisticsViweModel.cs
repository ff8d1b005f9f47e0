/*
 * Medical statistics tab that collects case, report, video/picture, check-part and check-category
 * figures. Refresh checks the connection and the filter's organization and terminal choices, then
 * asks the statistics manager for cases, reports and terminal data one after another. Results come
 * back through three manager events, whose handlers cache one chart model per statistics type.
 * Cases, reports and video/picture data also feed three home charts, while check parts and
 * categories appear only in the detail view through UpdateChartData. The home command clears the
 * home charts, resets the filter to a one-week range and refreshes.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Statistics.Models;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Statistics.ViewModels
{
    public class RemedicalHomeStatisticsViweModel : StatisticsTabItemViewModel
    {
        /// <summary>
        /// One cached chart model per statistics type; the event handlers replace them and
        /// UpdateChartData chooses among them.
        /// </summary>
        private DataStatisticsChartModel _caseTotalModels;
        private DataStatisticsChartModel _deviceReportTotalModels;
        private DataStatisticsChartModel _videoPicModels;
        private DataStatisticsChartModel _checkPointTotalModels;
        private DataStatisticsChartModel _categoryTotalModels;

        private readonly IPlatformManager _platformManager;
        private readonly IUIManager _uiManager;
        private readonly IvCloudClientManager _vCloudClientManager;

        /// <summary>
        /// Home-page charts exist only for cases, video/pictures and reports; check parts and
        /// categories have none.
        /// </summary>
        public DataStatisticsChartViewModel CaseTotalViewModel { get; set; }

        public DataStatisticsChartViewModel VideoPicTotalViewModel { get; set; }

        public DataStatisticsChartViewModel DeviceReportTotalViewModel { get; set; }

        /// <summary>
        /// These commands leave the home view for the detail view with a particular statistics type
        /// selected.
        /// </summary>
        public ButtonCommand ShowCaseDetailCommand { get;}

        public ButtonCommand ShowDeviceReportCommand { get; }

        public ButtonCommand ShowVideoPicCommand { get; }

        public RemedicalHomeStatisticsViweModel() : base(string.Empty)
        {
            Description = "RemedicalStatistics";

            IsHomePage = true;

            // These adds set the order of StatisticsTypeList; the detail lookups search by
            // StatisticsType, not by position.
            StatisticsTypeList.Add(new StatisticsTypeModel
            {
                StatisticsTypeName = "CaseTotal",
                StatisticsType = StatisticsProject.DEVICEUPLOADCASES
            });

            StatisticsTypeList.Add(new StatisticsTypeModel
            {
                StatisticsTypeName = "UltrasoundReport",
                StatisticsType = StatisticsProject.UPLOADREPORTS
            });

            StatisticsTypeList.Add(new StatisticsTypeModel
            {
                StatisticsTypeName = "UltrasoundPic",
                StatisticsType = StatisticsProject.VIDEOANDPICTURERATE
            });

            StatisticsTypeList.Add(new StatisticsTypeModel()
            {
                StatisticsTypeName = "CheckCategorys",
                StatisticsType = StatisticsProject.CHECKCATEGORYS
            });

            StatisticsTypeList.Add(new StatisticsTypeModel
            {
                StatisticsTypeName = "CheckParts",
                StatisticsType = StatisticsProject.CHECKPOINTS
            });

            // Empty models, so UpdateChartData never passes null before the first event arrives.
            _caseTotalModels = new DataStatisticsChartModel();

            _deviceReportTotalModels = new DataStatisticsChartModel();

            _videoPicModels = new DataStatisticsChartModel();

            _checkPointTotalModels = new DataStatisticsChartModel();

            _categoryTotalModels = new DataStatisticsChartModel();

            CaseTotalViewModel = new DataStatisticsChartViewModel();

            VideoPicTotalViewModel = new DataStatisticsChartViewModel();

            DeviceReportTotalViewModel = new DataStatisticsChartViewModel();

            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();

            // _dataStatisticsManager is inherited from the base class; each subscription here is
            // paired with a removal in DoDispose.
            _dataStatisticsManager.CaseCollectionChanged += OnDataStatisticsManagerCaseCollectionChanged;

            _dataStatisticsManager.DeviceReportCollectionChanged += OnDataStatisticsManagerDeviceReportCollectionChanged;

            _dataStatisticsManager.TerminalDataCollectionChanged += OnDataStatisticsManagerTerminalDataCollectionChanged;

            Refresh = new ButtonCommand(OnReFreshData, "FreshDataStatisticsData");

            ShowCaseDetailCommand = new ButtonCommand(ShowCaseDataStatisticsPage, "ShowRemedicalCase");

            ShowDeviceReportCommand = new ButtonCommand(ShowDeviceReportStatisticsPage, "ShowRemedicalDeviceReport");

            ShowVideoPicCommand = new ButtonCommand(ShowVideoPicStatisticsPage, "ShowRemedicalVideoPic");

            HomeCommand = new ButtonCommand(ShowRemedicalHomeDataStatisticsPage, "ShowRemedicalHome");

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

        private void ShowRemedicalHomeDataStatisticsPage(object obj)
        {
            IsHomePage = true;
            // Fresh empty collections clear the three home charts, so old figures do not show
            // while the refresh below runs.
            CaseTotalViewModel.LineChartData = new global::System.Collections.ObjectModel.ObservableCollection<ChartModel>();
            VideoPicTotalViewModel.ColumnChartData = new global::System.Collections.ObjectModel.ObservableCollection<ChartModel>();
            DeviceReportTotalViewModel.PieChartData = new global::System.Collections.ObjectModel.ObservableCollection<ChartModel>();

            // The filter is reset first and then set to the one-week option; if no option has
            // DateType OneWeek, SelectedDate becomes null.
            Filter.ResetCommand.Execute(null);
            Filter.SelectedDate = Filter.DateInfoModels.FirstOrDefault(r => r.DateType == StatisticsDateType.OneWeek);

            // Passing true as the command parameter gives OnReFreshData a non-null sender, which
            // skips the organization and terminal check that a refresh with a null parameter
            // performs.
            Refresh.Execute(true);
        }

        protected override void UpdateChartData(StatisticsTypeModel chartType)
        {
            // Each type maps to its cached model and a Y-axis header key; an unlisted type leaves
            // the detail chart and its header unchanged.
            switch (chartType.StatisticsType)
            {
                case StatisticsProject.DEVICEUPLOADCASES:
                    DataStatisticsViewModel.Update(_caseTotalModels);
                    DataStatisticsViewModel.YHeader = "ChartHeader";
                    break;
                case StatisticsProject.UPLOADREPORTS:
                    DataStatisticsViewModel.Update(_deviceReportTotalModels);
                    DataStatisticsViewModel.YHeader = "DoctorKpiHeader";
                    break;
                case StatisticsProject.VIDEOANDPICTURERATE:
                    DataStatisticsViewModel.Update(_videoPicModels);
                    DataStatisticsViewModel.YHeader = "ChartHeader";
                    break;
                case StatisticsProject.CHECKPOINTS:
                    DataStatisticsViewModel.Update(_checkPointTotalModels);
                    DataStatisticsViewModel.YHeader = "ChartYdataHeader";
                    break;
                case StatisticsProject.CHECKCATEGORYS:
                    DataStatisticsViewModel.Update(_categoryTotalModels);
                    DataStatisticsViewModel.YHeader = "ChartYdataHeader";
                    break;
            }
        }

        private void ShowCaseDataStatisticsPage(object sender)
        {
            IsHomePage = false;
            // The three show handlers differ only in the type they select; FirstOrDefault finds
            // the entries added in the constructor.
            SelectStatisticsType = StatisticsTypeList.FirstOrDefault(r => r.StatisticsType == StatisticsProject.DEVICEUPLOADCASES);
        }

        private void ShowDeviceReportStatisticsPage(object obj)
        {
            IsHomePage = false;
            SelectStatisticsType = StatisticsTypeList.FirstOrDefault(r => r.StatisticsType == StatisticsProject.UPLOADREPORTS);
        }

        private void ShowVideoPicStatisticsPage(object obj)
        {
            IsHomePage = false;
            SelectStatisticsType = StatisticsTypeList.FirstOrDefault(r => r.StatisticsType == StatisticsProject.VIDEOANDPICTURERATE);
        }

        private async void OnReFreshData(object sender)
        {
            try
            {
                // IsBusy is set before any check and cleared in finally, so it resets after the
                // early return, in the offline branch and on exceptions.
                IsBusy = true;

                if (_vCloudClientManager.IsConnected)
                {
                    // Example: with no terminal selected, a refresh with a null parameter stops
                    // here with a hint, while Refresh.Execute(true) from the home command goes on
                    // and fetches anyway.
                    if ((string.IsNullOrWhiteSpace(Filter.SelectedOrganizations) ||
                         string.IsNullOrWhiteSpace(Filter.SelectedTerminals)) && sender == null)
                    {
                        // The hint goes through the main dispatcher so it runs on the UI thread,
                        // whichever thread calls this method.
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            _uiManager.ShowHintMessage("SelectErrorWarning");
                        });

                        return;
                    }

                    // The three requests run one after another; if one throws, the rest are
                    // skipped and control goes to the catch.
                    await _dataStatisticsManager.GetDeviceUploadCasesAsync();

                    await _dataStatisticsManager.GetDeviceUploadReportAsync();

                    await _dataStatisticsManager.GetTerminalDataAsync();

                    // Redraws the detail chart from the cached models; if an event replaced a
                    // cache during the awaits, the new data appears, otherwise the previous model
                    // is used.
                    if (SelectStatisticsType != null)
                    {
                        UpdateChartData(SelectStatisticsType);
                    }
                }
                else
                {
                    // When offline, nothing is requested and the user sees a hint instead.
                    _platformManager.MainDispatcher.Invoke(() => { _uiManager.ShowHintMessage
                        ("ConnectServerFailed"); });
                }
            }
            catch (Exception ex)
            {
                // As an async void method with no awaiting caller, failures end at this log entry.
                Logger.WriteLineError($"GetRemedicalDataStatistics Error:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void OnDataStatisticsManagerTerminalDataCollectionChanged(object sender, DataStatisticsTerminalDataModel e)
        {
            // One terminal-data payload yields three models, and in each one the line and column
            // charts share the same collection.
            _checkPointTotalModels = new DataStatisticsChartModel
            {
                ColumnChartData = e.CheckPointLineColumnChartData,
                LineChartData = e.CheckPointLineColumnChartData,
                PieChartData = e.CheckPointPieChartData
            };

            _videoPicModels = new DataStatisticsChartModel()
            {
                ColumnChartData = e.VideoPicLineColumnChartData,
                LineChartData = e.VideoPicLineColumnChartData,
                PieChartData = e.VideoPicPieChartData
            };

            _categoryTotalModels = new DataStatisticsChartModel
            {
                ColumnChartData = e.CategoryLineColumnChartData,
                LineChartData = e.CategoryLineColumnChartData,
                PieChartData = e.CategoryPieChartData
            };

            // Only the video/picture home chart is updated here; check-part and category data show
            // only when selected in the detail view.
            VideoPicTotalViewModel.Update(_videoPicModels);
        }

        private void OnDataStatisticsManagerDeviceReportCollectionChanged(object sender, DataStatisticsChartModel e)
        {
            // Caches the model for the detail view and updates the report home chart.
            _deviceReportTotalModels = e;

            DeviceReportTotalViewModel.Update(e);
        }

        private void OnDataStatisticsManagerCaseCollectionChanged(object sender, DataStatisticsChartModel e)
        {
            _caseTotalModels = e;

            CaseTotalViewModel.Update(e);
        }

        protected override void DoDispose()
        {
            // Disposes the three home chart view models and removes the three subscriptions made
            // in the constructor, so the manager no longer calls into this instance.
            CaseTotalViewModel.Dispose();

            VideoPicTotalViewModel.Dispose();

            DeviceReportTotalViewModel.Dispose();

            _dataStatisticsManager.CaseCollectionChanged -= OnDataStatisticsManagerCaseCollectionChanged;

            _dataStatisticsManager.DeviceReportCollectionChanged -= OnDataStatisticsManagerDeviceReportCollectionChanged;

            _dataStatisticsManager.TerminalDataCollectionChanged -= OnDataStatisticsManagerTerminalDataCollectionChanged;
        }
    }
}
