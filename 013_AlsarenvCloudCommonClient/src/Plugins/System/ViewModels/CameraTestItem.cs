/*
 * Runs the camera step of a device check. The constructor builds a camera option over the
 * "SystemCamera" parameter and the live previewer, and adds it to the inherited Options. StartTest
 * clears the verdict, refreshes the video device list and turns the preview on. The user's verdict
 * then arrives as ResultCommand's parameter. StopTest turns the preview off and calls the
 * inherited SaveSetting. StartTest must run before the verdict is given, since it resets Quality
 * to None.
 */
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.System.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    /// <summary>
    /// Camera check of the detection assistant (beside MicTestItem and TerminalTestItem, in
    /// DetectionAssistantViewModel): it previews the chosen camera ("SystemCamera") while the test runs and the user
    /// judges the picture; stopping saves the choice.
    /// </summary>
    public class CameraTestItem : DeviceSettingViewModel, ITestItem
    {
        private readonly CameraOptionViewModel _cameraOptionViewModel;
        private readonly IDeviceManager _deviceManager;
        private Quality _quality;

        public string TestItemName => TranslateHelper.Translate("CameraTest");

        public int Index { get; set; }

        public bool IsGuide { get; set; }

        public Quality Quality
        {
            get { return _quality; }
            set
            {
                // Only a real change raises PropertyChanged, so setting the same verdict twice
                // notifies once.
                if (_quality != value)
                {
                    _quality = value;
                    OnPropertyChanged(() => Quality);
                }
            }
        }

        /// <summary>The user's verdict: "1" passed, any other number failed.</summary>
        public ICommand ResultCommand { get; }

        public CameraTestItem(bool isGuide, int index)
        {
            IsGuide = isGuide;
            Index = index;
            _deviceManager = AppManager.Instance.GetManager<IPlatformManager>().DeviceManager;
            var previewer = AppManager.Instance.GetManager<ITrainingManager>().TeacherLive.CameraPreviewer;
            _cameraOptionViewModel = new CameraOptionViewModel(SystemManager.GetParameter<StringParameter>("SystemCamera"), previewer, false);
            Options.Add(_cameraOptionViewModel);
            ResultCommand = new ButtonCommand(OnTestResult, "");
        }

        private void OnTestResult(object obj)
        {
            // A null or non-numeric parameter leaves Quality as it was, so the test stays without
            // a verdict until a number arrives.
            if (int.TryParse(obj?.ToString(), out var quality))
            {
                Quality = quality == 1 ? Quality.High : Quality.Low;
            }
        }

        public void StartTest()
        {
            Quality = Quality.None;
            // The device list is refreshed before the preview is enabled, so the preview starts
            // from the refreshed list.
            _deviceManager.RefreshVideoDevices();
            _cameraOptionViewModel.EnablePreview();
        }

        public void StopTest()
        {
            // The preview is turned off before saving, so the camera is released whether or not
            // saving succeeds.
            _cameraOptionViewModel.DisablePreview();
            SaveSetting();
        }
    }
}
