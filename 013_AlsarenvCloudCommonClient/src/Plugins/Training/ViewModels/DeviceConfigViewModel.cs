using System.Linq.Expressions;
#if __MOBILE__
using Device = Xamarin.Forms.Device;
#else
using SkiaSharp;
#endif
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class DeviceConfigViewModel : ViewModel
    {
        private readonly IDeviceManager _deviceManager;
        private bool _isIntroduceVisibile;
        private DeviceSettingViewModel _selectedSettingViewModel;

        public ButtonCommand SkipDeviceConfigCommand { get; }

        public ButtonCommand StartDeviceConfigCommand { get; }

        public bool IsIntroduceVisibile
        {
            get { return _isIntroduceVisibile; }
            set
            {
                if (_isIntroduceVisibile != value)
                {
                    _isIntroduceVisibile = value;
                    OnPropertyChanged(() => IsIntroduceVisibile);
                }
            }
        }

        public AudioSettingViewModel AudioSettingViewModel { get; }

        public CameraSettingViewModel CameraSettingViewModel { get; }

        public TerminalSettingViewModel TerminalSettingViewModel { get; }

        public DeviceSettingViewModel SelectedSettingViewModel
        {
            get { return _selectedSettingViewModel; }
            private set
            {
                if (_selectedSettingViewModel != value)
                {
                    _selectedSettingViewModel = value;
                    if (_selectedSettingViewModel is AudioSettingViewModel)
                    {
                        _deviceManager.RefreshAudioDevices(true);
                    }
                    else
                    {
                        _deviceManager.RefreshVideoDevices();
                    }
                    OnPropertyChanged(() => SelectedSettingViewModel);
                }
            }
        }

        public ButtonCommand NextConfigCommand { get; }

        public ButtonCommand PreviousConfigCommand { get; }

        public DeviceConfigViewModel()
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _deviceManager = platformManager.DeviceManager;

            IsIntroduceVisibile = true;
            TerminalSettingViewModel = new TerminalSettingViewModel(false);
            CameraSettingViewModel = new CameraSettingViewModel(false);
            AudioSettingViewModel = new AudioSettingViewModel();
            SkipDeviceConfigCommand = new ButtonCommand(OnExecuteSkip, "Skip");
            StartDeviceConfigCommand = new ButtonCommand(o =>
            {
                IsIntroduceVisibile = false;
                SelectedSettingViewModel = AudioSettingViewModel;
                PreviousConfigCommand.IsVisible = false;
                NextConfigCommand.Description = "Next";
                _deviceManager.StartPlayMic(Managers.Interfaces.Data.MicPlaySource.Training);
            }, "StartDeviceConfig");
            NextConfigCommand = new ButtonCommand(GotoNextConfig, "Next");
            PreviousConfigCommand = new ButtonCommand(GotoPreviousConfig, "Previous")
            {
                IsVisible = false
            };
        }
        private void OnExecuteSkip(object obj)
        {
            IsVisible = false;
            AppManager.Instance.GetManager<ITrainingManager>().TeacherLive.ConfigFinished();
            _deviceManager.StartPlayMic(Managers.Interfaces.Data.MicPlaySource.Training);
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            AudioSettingViewModel.Dispose();
            CameraSettingViewModel.Dispose();
            TerminalSettingViewModel.Dispose();
        }

        private void GotoNextConfig(object obj)
        {
            if (SelectedSettingViewModel is AudioSettingViewModel)
            {
                SelectedSettingViewModel = CameraSettingViewModel;
                CameraSettingViewModel.StartPreview();
                PreviousConfigCommand.IsVisible = true;
            }
            else if (SelectedSettingViewModel is CameraSettingViewModel)
            {
                CameraSettingViewModel.Next();
                SelectedSettingViewModel = TerminalSettingViewModel;
                TerminalSettingViewModel.StartPreview();
                NextConfigCommand.Description = "Finish";
            }
            else if (SelectedSettingViewModel is TerminalSettingViewModel)
            {
                TerminalSettingViewModel.Finish();
                IsVisible = false;
            }
        }

        private void GotoPreviousConfig(object obj)
        {
            if (SelectedSettingViewModel is TerminalSettingViewModel)
            {
                TerminalSettingViewModel.Previous();
                NextConfigCommand.Description = "Next";
                SelectedSettingViewModel = CameraSettingViewModel;
                CameraSettingViewModel.StartPreview();
            }
            else if (SelectedSettingViewModel is CameraSettingViewModel)
            {
                SelectedSettingViewModel = AudioSettingViewModel;
                CameraSettingViewModel.Previous();
                PreviousConfigCommand.IsVisible = false;
            }
        }

        public void Refresh()
        {
            IsVisible = true;
            IsIntroduceVisibile = true;
        }
    }
}
