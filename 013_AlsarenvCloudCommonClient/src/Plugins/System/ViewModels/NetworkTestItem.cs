/*
 * Runs a set of network measurements one after another on a background task and shows a pass/fail
 * row for each, plus an overall Quality. Initialize builds the testers and one result row per
 * tester. StartTest resets the rows on the calling thread and then launches a run. Each run
 * cancels the previous one and waits on a shared gate before it starts measuring. Results are
 * pushed to the rows through the main dispatcher. A run that is cancelled stops writing results,
 * and StopTest triggers that cancellation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.VBoxNetWork;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.System.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    /// <summary>
    /// 网络测试
    /// </summary>
    public class NetworkTestItem : ViewModel, ITestItem
    {
        #region Variables

        private bool _isBusy;
        private Quality _quality;
        private SpeedTestResultViewModel _currentTestItem;
        /// <summary>
        /// Acts as a gate that lets one run measure at a time. It starts signalled so the first run
        /// does not wait; each run resets it on entry and sets it again on exit.
        /// </summary>
        private ManualResetEvent _resetEvent = new ManualResetEvent(true);

        /// <summary>
        /// Holds the source of the latest run. StartTest replaces it, and both StartTest and
        /// StopTest cancel through it.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        #endregion

        #region Properties

        public string TestItemName => TranslateHelper.Translate("NetworkTest");

        /// <summary>
        /// 是否指导模式
        /// </summary>
        public bool IsGuide { get; private set; }

        /// <summary>
        /// 速度检测选项
        /// </summary>
        public IList<INetworkSpeedTestItem> SpeedTestItems { get; }

        /// <summary>
        /// 检测按钮
        /// </summary>
        public ButtonCommand SpeedTestCommand { get; }

        /// <summary>
        /// 检测结果
        /// </summary>
        public ObservableCollection<SpeedTestResultViewModel> TestResults { get; }

        /// <summary>
        /// 是否正在检测
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    OnPropertyChanged(() => IsBusy);
                }
            }
        }

        /// <summary>
        /// 网络质量
        /// </summary>
        public Quality Quality
        {
            get { return _quality; }
            set 
            {
                if (_quality != value)
                {
                    _quality = value;
                    OnPropertyChanged(() => Quality);
                }
            }
        }

        /// <summary>
        /// 当前检测项
        /// </summary>

        public SpeedTestResultViewModel CurrentTestItem 
        { 
            get
            {
                return _currentTestItem;
            }
            set
            {
                if (_currentTestItem != value)
                {
                    _currentTestItem = value;
                    OnPropertyChanged(() => CurrentTestItem);
                }
            }
        }

        /// <summary>
        /// 自动检测索引
        /// </summary>
        public int Index { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Both collections are created before Initialize, which fills them.
        /// </summary>
        public NetworkTestItem(bool isGuide, int index)
        {
            IsGuide = isGuide;
            Index = index;
            SpeedTestItems = new List<INetworkSpeedTestItem>();
            SpeedTestCommand = new ButtonCommand(OnSpeedTest, "ReTest");
            TestResults = new ObservableCollection<SpeedTestResultViewModel>();
            Initialize();
        }

        /// <summary>
        /// Builds four testers: latency, upload, download, and one quality check chosen by the live
        /// protocol. Rtc selects the RTC check; any other state selects the RTMP check. Any failure
        /// is logged and leaves whatever was added up to that point.
        /// </summary>
        private void Initialize()
        {
            try
            {
                SpeedTestItems.Clear();

                SpeedTestItems.Add(new NetworkLatencyTestItem());
                SpeedTestItems.Add(new UploadSpeedTestItem());
                SpeedTestItems.Add(new DownloadSpeedTestItem());
                if(AppManager.Instance.GetManager<ILiveUSManager>().GetNetworkState() == LiveProtocol.Rtc)
                {
                    SpeedTestItems.Add(new RtcNetworkQualityTestItem());
                }
                else
                {
                    SpeedTestItems.Add(new RtmpNetworkQualityTestItem());
                }

                foreach (var item in SpeedTestItems)
                {
                    // Each row is created from the tester's Description. A run later finds the row
                    // by comparing its TestItemName with that Description.
                    TestResults.Add(new SpeedTestResultViewModel(item.Description));
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("TestItems Initialize error:{0}", ex));
            }
        }

        private void OnSpeedTest(object obj)
        {
            StartTest();
        }

        #endregion

        #region View Commands


        /// <summary>
        /// 检测
        /// </summary>
        public void StartTest()
        {
            // The overall quality and every row are reset before the background work starts, so
            // the view shows a fresh in-progress state at once.
            Quality = Quality.None;
            // Chinese text is joined without a separator, while other languages get a single space
            // between the test name and the word "Detection".
            var space = TranslateHelper.CurrentLanguage == "Chinese" ? "" : " ";
            foreach (var item in TestResults)
            {
                item.TestItemDescription = TranslateHelper.Translate(item.TestItemName) + space + TranslateHelper.Translate("Detection");
                item.Quality = Quality.None;
                item.ResultDescription = string.Empty;
            }
            // IsBusy is cleared only at the end of a run that finishes without being cancelled.
            IsBusy = true;
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            Task.Run(() =>
                {
                    CancellationTokenSource cts = null;
                    try
                    {
                        // Cancelling the earlier run makes its loop stop at its next check and
                        // stop writing into the rows.
                        if (_cancellationTokenSource != null && !_cancellationTokenSource.IsCancellationRequested)
                        {
                            _cancellationTokenSource.Cancel();
                        }
                        // Waits up to 10 seconds for the earlier run to release the gate, then
                        // carries on even if it has not. Reset then claims the gate for this run.
                        _resetEvent.WaitOne(10000);
                        _resetEvent.Reset();

                        // The local cts lets this run keep checking its own cancellation after a
                        // newer run has replaced the field.
                        cts = new CancellationTokenSource();
                        _cancellationTokenSource = cts;

                        foreach (var item in SpeedTestItems)
                        {
                            if (cts.IsCancellationRequested)
                            {
                                break;
                            }
                            // Defaults count a tester that throws as Low with an empty result
                            // text.
                            var quality = Quality.Low;
                            var result = string.Empty;
                            try
                            {
                                // The run's source is passed to the tester, so the tester can see
                                // a cancellation as well.
                                var testResult = item.TestNetworkQuality(cts);
                                quality = testResult.Item1;
                                result = testResult.Item2;
                                Logger.WriteLineInfo(string.Format("SpeedTestItem:{0},Quailty:{1}", item.Description, quality));
                            }
                            catch (Exception ex)
                            {
                                Logger.WriteLineError(string.Format("Speed Test Error:{0}.{1}", item.Description, ex));
                            }
                            finally
                            {
                                {
                                    var currentTestItem = TestResults.FirstOrDefault(c => c.TestItemName == item.Description);
                                    // Rows are written only while this run is still live, so a
                                    // superseded run cannot overwrite rows that a newer StartTest
                                    // has just reset.
                                    if (currentTestItem != null && !cts.IsCancellationRequested)
                                    {
                                        // Row properties are bound to the view, so they are
                                        // updated on the main dispatcher.
                                        platformManager.MainDispatcher.Invoke(new Action(() =>
                                        {
                                            // Only High counts as up to standard; every other
                                            // quality is shown as not up to standard.
                                            var status = quality == Quality.High ? TranslateHelper.Translate("UpToStandard") : TranslateHelper.Translate("NotUpToStandard");
                                            currentTestItem.TestItemDescription = TranslateHelper.Translate(currentTestItem.TestItemName) + space + status; ;
                                            currentTestItem.Quality = quality;
                                            currentTestItem.ResultDescription = result;

                                        }));
                                    }
                                }
                            }
                        }
                        // A cancelled run skips the summary and leaves IsBusy and the overall
                        // quality unchanged.
                        if(!cts.IsCancellationRequested)
                        {
                            platformManager.MainDispatcher.Invoke(new Action(() =>
                            {
                                var count = TestResults.Count(c => c.Quality == Quality.High);
                                // The overall result is High only if every row is High. For
                                // example, three High rows out of four testers gives Low.
                                Quality = count == SpeedTestItems.Count ? Quality.High : Quality.Low;
                                IsBusy = false;
                            }));
                        }
                        
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError(string.Format("NetworkTestItem Error:{0}", ex));
                    }
                    finally
                    {
                        // Set on every exit path of the current run, so a later StartTest never
                        // waits the full 10 seconds because this run threw.
                        if (cts == null || _cancellationTokenSource == cts)
                        {
                            // Only the latest run, or one that failed before creating its source,
                            // sets the gate. This keeps a superseded run from opening the gate
                            // while a newer run holds it.
                            _resetEvent.Set();
                        }
                    }
                });
        }

        /// <summary>
        /// 停止测试
        /// </summary>
        public void StopTest()
        {
            // Cancelling only stops the loop at its next check; rows keep whatever they last
            // showed.
            _cancellationTokenSource?.Cancel();
        }
        #endregion
    }
}
