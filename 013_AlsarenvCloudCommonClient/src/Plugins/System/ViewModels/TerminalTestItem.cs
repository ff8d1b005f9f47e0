/*
 * Checks the external terminal by showing its live preview and letting the user record High or Low
 * through ResultCommand. StartTest points the previewer at the terminal, refreshes the terminal
 * list and turns the preview on; StopTest turns it off and saves settings. ReTestCommand
 * optionally reboots the terminal and shows a forced loading state. It then waits, polls for the
 * terminal on a background task, and restarts the preview through StopTest and StartTest. The
 * _autoRestart flag carries the current Quality across that restart.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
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

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    /// <summary>
    /// 终端测试
    /// </summary>
    public class TerminalTestItem : DeviceSettingViewModel, ITestItem
    {
        #region Variables 
        private IDeviceManager _deviceManager;
        private ILiveUSManager _livUsManager;

        private Quality _quality;

        /// <summary>
        /// Set just before the automatic restart so the next StartTest keeps Quality instead of
        /// clearing it; StartTest clears the flag.
        /// </summary>
        private bool _autoRestart;
        private readonly TerminalPreviewViewModel _terminalOptionViewModel;
        /// <summary>
        /// Belongs to the latest retest; a new retest cancels the previous one before replacing it.
        /// </summary>
        private CancellationTokenSource _tokenSource; 

        private string _shareFailedContent;
        #endregion

        #region Properties
        public string TestItemName => TranslateHelper.Translate("TerminalTest");

        public int Index { get; set; }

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
        /// 是否指导模式
        /// </summary>
        public bool IsGuide { get; set; }


        public ICommand ReTestCommand { get; }

        public ICommand ResultCommand { get; }

        public string ShareFailedContent
        {
            get { return _shareFailedContent; }
            set 
            {
                if (_shareFailedContent != value)
                {
                    _shareFailedContent = value;
                    OnPropertyChanged(() => ShareFailedContent);
                }
            }
        }
        #endregion

        #region Constructor
        public TerminalTestItem(bool isGuide, int index)
        {
            Index = index;
            IsGuide = isGuide;
            _deviceManager = AppManager.Instance.GetManager<IPlatformManager>().DeviceManager;
            _livUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
            var systemManager = AppManager.Instance.GetManager<ISystemManager>();
            var captureCardParam = SystemManager.GetParameter<StringParameter>("CaptureCard");

            // The terminal preview is the only entry in Options.
            _terminalOptionViewModel = new TerminalPreviewViewModel(captureCardParam, _livUsManager.TerminalPreviewer);
            Options.Add(_terminalOptionViewModel);
            ReTestCommand = new ButtonCommand(OnRetest, "ReTest");
            ResultCommand = new ButtonCommand(OnTestResult, "");
        }

        private void OnRetest(object obj)
        {
            Quality = Quality.None;
            var vBoxManager = AppManager.Instance.GetManager<IVBoxControlManager>();
            // A parameter of 1 reboots the terminal first; any other integer or non-numeric text
            // skips the reboot. The parameter must be non-null.
            if (int.TryParse(obj.ToString(), out var reSetVbox) && reSetVbox == 1)
            {
                vBoxManager.RebootVBox();//重启终端
            }  
            if (_tokenSource != null && !_tokenSource.IsCancellationRequested)
            {
                _tokenSource.Cancel();
            }
            _tokenSource = new CancellationTokenSource();
            // The forced loading state stays on until StartTest turns it off after polling.
            _terminalOptionViewModel.SetForceLoading(true);
            Task.Run(async () =>
            {
                try
                {
                    // A fixed 30-second wait gives the terminal time to come up. Cancelling during
                    // any delay throws, and the catch below logs the exception, so no restart
                    // happens.
                    await Task.Delay(30000, _tokenSource.Token);
                    var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
                    var netWorkData = localDataManager.Get<VBoxNetWorkData>(null);
                    // Polls at most five times. For example, a terminal found on the second
                    // attempt with a non-empty user name ends polling early. After five failed
                    // attempts, the preview is restarted anyway.
                    var count = 5;
                    while (count > 0)
                    {
                        if (_tokenSource.IsCancellationRequested)
                        {
                            return;
                        }
                        count--;
                        if (vBoxManager.SearchvBox(netWorkData.VBoxSearchMode, _tokenSource.Token, netWorkData.VBoxIpAddress))
                        {
                            // Finding the terminal clears any earlier network-sharing warning.
                            ShareFailedContent = string.Empty;
                            var result = await vBoxManager.GetUltrasoundUniqueIdAsync();
                            if (!string.IsNullOrEmpty(result?.UserName))
                            {
                                break;
                            }                           
                        }
                        else if (vBoxManager.ShareNetworkFailedTime >= 3)
                        {
                            ShareFailedContent = TranslateHelper.Translate("InnerNetAdapterSharedFailedTip");
                        }
                        // Waits one second between attempts; the delay also runs after the fifth
                        // failed attempt.
                        await Task.Delay(1000, _tokenSource.Token);
                    }
                    _autoRestart = true;
                    StopTest();
                    // StopTest saves settings and ends the preview before StartTest reconnects it.
                    StartTest();
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError(string.Format("Retest Terminal Error:{0}", ex));
                }
            }, _tokenSource.Token);
        }

        private void OnTestResult(object obj)
        {
            if (int.TryParse(obj.ToString(), out var quality))
            {
                Quality = (quality == 1) ? Quality.High : Quality.Low;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// 开始检测
        /// </summary>
        public async void StartTest()
        {
            if (!_autoRestart)
            {
                // A manual start clears Quality, while an automatic restart after a retest keeps
                // the user's earlier verdict.
                Quality = Quality.None;
            }
            _autoRestart = false;
            var vBoxManager = AppManager.Instance.GetManager<IVBoxControlManager>();
            Logger.WriteLineInfo("VBox name:" + vBoxManager.TerminalName);
            // The previewer is pointed at the current terminal and the forced loading state is
            // cleared before the terminal list is refreshed. The preview starts only after that
            // refresh completes.
            _livUsManager.TerminalPreviewer.SetTerminal(vBoxManager.TerminalName);
            _terminalOptionViewModel.SetForceLoading(false);
            // 刷新终端
            var accountManager = AppManager.Instance.GetManager<IAccountManager>();
            await accountManager.RefreshTerminalsAsync(string.Empty, false);
            _terminalOptionViewModel.Preview(true);
        }

        /// <summary>
        /// 停止检测
        /// </summary>
        public void StopTest()
        {
            // The preview is stopped before the settings are saved.
            _terminalOptionViewModel.Preview(false);
            SaveSetting();
        }
        #endregion
    }
}
