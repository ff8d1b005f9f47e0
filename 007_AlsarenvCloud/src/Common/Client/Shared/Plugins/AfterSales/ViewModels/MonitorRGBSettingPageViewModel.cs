/*
 * Lets a user read and set a terminal's monitor RGB values through a single UpdateMonitorRGBTask.
 * Entering the matching password enables the setting and starts a GetMonitorRGB run. Submit and
 * Reset send UpdateMonitorRGB with the current values. Every run first loads Red, Green and Blue
 * into the task and then executes it. Results come back through StateChanged: a finished read
 * copies the values into the properties, while other outcomes show hint messages. IsBusy is
 * cleared once the task is no longer Progressing.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class MonitorRGBSettingPageViewModel : ModalPageViewModel, IMonitorRGBSettingPageViewModel
    {
        /// <summary>
        /// Channel backing fields; the setters keep them within Minimum..Maximum.
        /// </summary>
        private int _red;
        private int _blue;
        private int _green;
        /// <summary>
        /// Compared with Password by exact, case-sensitive string equality.
        /// </summary>
        private const string EnabledPassword = "<MONITOR_RGB_PASSWORD>";

        private readonly IvCloudClientManager _cloudClientManager;
        private readonly IPlatformManager _platformManager;
        private readonly UpdateMonitorRGBTask _updateMonitorRGBTask;
        private readonly IUIManager _uiManager;
        private readonly UltrasonicMachineViewModel _ultrasonicMachineViewModel;
        private string _password;
        private bool _isMonitorRGBSettingEnabled;

        public int Red
        {
            get => _red;
            set
            {
                // Out-of-range values are ignored, not clamped. Setting 200 with Maximum 150 keeps
                // the old value and raises no notification.
                if (value > Maximum || value < Minimum)
                    return;
                if (_red != value)
                {
                    _red = value;
                    OnPropertyChanged(() => Red);
                }
            }
        }

        public int Green
        {
            get => _green;
            set
            {
                // Same range rule as Red.
                if (value > Maximum || value < Minimum)
                    return;
                if (_green != value)
                {
                    _green = value;
                    OnPropertyChanged(() => Green);
                }
            }
        }

        public int Blue
        {
            get => _blue;
            set
            {
                // Same range rule as Red.
                if (value > Maximum || value < Minimum)
                    return;

                if (_blue != value)
                {
                    _blue = value;
                    OnPropertyChanged(() => Blue);
                }
            }
        }

        public string Password
        {
            get => _password;
            set
            {
                if (_password != value)
                {
                    _password = value;
                    OnPropertyChanged(() => Password);
                }
            }
        }

        public ButtonCommand ConfirmPasswordCommand { get; }

        public bool IsMonitorRGBSettingEnabled
        {
            get => _isMonitorRGBSettingEnabled;
            set
            {
                if (_isMonitorRGBSettingEnabled == value)
                    return;
                _isMonitorRGBSettingEnabled = value;
                OnPropertyChanged(() => IsMonitorRGBSettingEnabled);
            }
        }

        public ButtonCommand ResetCommand { get; }

        public int Minimum { get; }
        public int Maximum { get; }
        public MonitorRGBSettingPageViewModel(UltrasonicMachineViewModel ultrasonicMachineViewModel)
        {
            // The bounds must be set before the initial 128s. While both are still 0, the range
            // check would reject 128 and leave every channel at 0.
            Minimum = 1;
            Maximum = 150;
            Red = 128;
            Green = 128;
            Blue = 128;
            _ultrasonicMachineViewModel = ultrasonicMachineViewModel;
            _cloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            // Only relabels the inherited submit button; pressing it runs OnExecuteSubmitCommand.
            SubmitCommand.Description = "Send";
            ConfirmPasswordCommand = new ButtonCommand(OnConfirmPasssord, "OK");
            ResetCommand = new ButtonCommand(OnReset, "Reset");
            // One task per page, bound to this terminal. Every read and update goes through it,
            // and its StateChanged event drives the page's feedback.
            _updateMonitorRGBTask = new UpdateMonitorRGBTask(_ultrasonicMachineViewModel.Terminal);
            _updateMonitorRGBTask.StateChanged += OnTaskStateChanged;
        }

        private async void OnReset(object obj)
        {
            Red = 128;
            Green = 128;
            Blue = 128;
            // Unlike Submit, Reset sends at once without the connection checks and without setting
            // IsBusy.
            await ExecuteCommand(RemoteControlSettingType.UpdateMonitorRGB);
        }

        public async Task CancelCurrentTask()
        {
            // Cancels only if both connections are up and the task is Progressing. A null task or
            // status skips the cancel. If the server is down, the terminal check is not reached,
            // so only one hint appears.
            if (CheckServerStatus() && CheckTerminalStatus() && _updateMonitorRGBTask?.TaskStatus?.TaskStatus == Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Progressing)
            {
                await _updateMonitorRGBTask.Cancel();
            }
        }

        private async void OnConfirmPasssord(object obj)
        {
            if (Password == EnabledPassword)
            {
                // Editing is enabled before the read finishes. IsBusy is cleared later in
                // OnTaskStateChanged.
                IsMonitorRGBSettingEnabled = true;
                IsBusy = true;
                await ExecuteCommand(RemoteControlSettingType.GetMonitorRGB);
            }
            else
            {
                _uiManager.ShowHintMessage("WrongPassword");
            }
        }

        private void OnTaskStateChanged(object sender, EventArgs e)
        {
            try
            {
                // Values read from the terminal pass through the range-checked setters, so a
                // channel reported as 0 or 200 leaves the current value unchanged.
                if (_updateMonitorRGBTask.TaskStatus.TaskStatus == Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Finished)
                {
                    switch (_updateMonitorRGBTask.TaskStatus.DetailType)
                    {
                        case DetailType.GetMonitorRGB:
                            // A finished read with no RGB info keeps the current values.
                            if (_updateMonitorRGBTask.MonitorRGBInfo != null)
                            {
                                Red = _updateMonitorRGBTask.MonitorRGBInfo.Red;
                                Green = _updateMonitorRGBTask.MonitorRGBInfo.Green;
                                Blue = _updateMonitorRGBTask.MonitorRGBInfo.Blue;
                            }
                            break;
                        case DetailType.UpdateMonitorRGB:
                            _uiManager.ShowHintMessage("SettingSucceed");
                            break;
                    }
                }

                if (_updateMonitorRGBTask.TaskStatus.TaskStatus == Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Failed)
                {
                    switch (_updateMonitorRGBTask.TaskStatus.DetailType)
                    {
                        case DetailType.GetMonitorRGB:
                            _uiManager.ShowHintMessage("GetMonitorRGBFailed");
                            break;
                        case DetailType.UpdateMonitorRGB:
                            _uiManager.ShowHintMessage("SettingFailed");
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"Update monitor rgb errro:{ex}");
            }
            finally
            {
                // This runs even after an exception. While the task is still Progressing the page
                // stays busy. The reset goes through the main dispatcher because IsBusy is bound
                // to the UI.
                if (_updateMonitorRGBTask.TaskStatus.TaskStatus != Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Progressing)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        IsBusy = false;
                    });
                }
            }

        }

        protected override async void OnExecuteSubmitCommand(object o)
        {
            try
            {
                // A failed check has already shown its hint; IsBusy is not yet set, so nothing
                // needs undoing.
                if (!CanExecute())
                    return;
                IsBusy = true;
                await ExecuteCommand(RemoteControlSettingType.UpdateMonitorRGB);
            }
            catch (Exception e)
            {
                // IsBusy is cleared here only when starting the run throws. After a successful
                // start, OnTaskStateChanged clears it.
                IsBusy = false;
                Logger.WriteLineError(string.Format("Save monitor rgb setting error:{0}", e));
            }
        }

        private async Task ExecuteCommand(RemoteControlSettingType actionType)
        {
            // The current properties and the action type are stored on the task before every run,
            // including reads, so the task always receives whatever the properties hold at that
            // moment.
            _updateMonitorRGBTask.UpdateRGB(Red, Green, Blue,actionType);
            await _updateMonitorRGBTask.Excute();
        }
        private bool CanExecute()
        {
            // The server is checked first; short-circuit evaluation means at most one hint is
            // shown.
            return CheckServerStatus() && CheckTerminalStatus();
        }
        private bool CheckServerStatus()
        {
            if (!_cloudClientManager.IsConnected)
            {
                _uiManager.ShowHintMessage("ServerDisconnected");
                return false;
            }

            return true;
        }

        private bool CheckTerminalStatus()
        {
            if (!_ultrasonicMachineViewModel.IsConnected)
            {
                _uiManager.ShowHintMessage("ForceDisconnect");
                return false;
            }
            return true;
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            // Detaches from the task so it no longer calls into a disposed page.
            _updateMonitorRGBTask.StateChanged -= OnTaskStateChanged;
        }
    }
}
