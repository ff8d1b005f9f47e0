/*
 * Hosts one device setting view model on a modal page. The constructor turns off its auto-save,
 * records the current mic, camera, capture card and PC-speaker values, refreshes the device lists
 * and starts a preview for camera or terminal settings. On submit, the page saves, compares each
 * recorded value with the parameter's new value and asks the training manager to restart live for
 * each kind of device that changed, then calls EliminateNoise. On close, it closes any preview it
 * started and refreshes the setting view model.
 */
using System;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    using Managers;
    using Managers.Interfaces;

    using IUS.Common.Client.ViewModels;
    using IUS.Common.Setting.ConfigModel.Parameters;

    class DeviceConfigPageViewModel : ModalPageViewModel, IDeviceConfigPageViewModel
    {
        readonly IDeviceManager _deviceManager;
        readonly DeviceSettingViewModel _deviceSettingViewModel;

        readonly EnumStringParameter _micParameter;
        readonly StringParameter _cameraParameter;
        readonly StringParameter _captureCardParameter;
        readonly BoolParameter _collectPCSpeakerParameter;

        readonly string _originalMic;
        readonly string _originalCamera;
        readonly bool _originalCollectPCSpeaker;
        readonly string _orginalCaptureCard;

        public DeviceSettingViewModel DeviceSettingViewModel { get; }

        public DeviceConfigPageViewModel(DeviceSettingViewModel deviceSettingViewModel)
        {
            _deviceSettingViewModel = deviceSettingViewModel;
            // Edits are held back until submit, which turns AutoSave on again before calling
            // SaveSetting.
            deviceSettingViewModel.AutoSave = false;
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _deviceManager = platformManager.DeviceManager;
            var systemManager = AppManager.Instance.GetManager<ISystemManager>();
            DeviceSettingViewModel = deviceSettingViewModel;
         
            _captureCardParameter = systemManager.GetParameter<StringParameter>("CaptureCard");
            _micParameter = systemManager.GetParameter<EnumStringParameter>("MIC");
            _cameraParameter = systemManager.GetParameter<StringParameter>("Camera");
            _collectPCSpeakerParameter = systemManager.GetParameter<BoolParameter>("CollectPCSpeaker");

            // These values are read before any edit, and OnExecuteSubmitCommand compares against
            // them to decide which live streams to restart.
            _originalMic = _micParameter.Value;
            _originalCamera = _cameraParameter.Value;
            _orginalCaptureCard = _captureCardParameter.Value;
            _originalCollectPCSpeaker = _collectPCSpeakerParameter.Value;
            if (deviceSettingViewModel is AudioSettingViewModel audioSetting)
            {
                _deviceManager.RefreshAudioDevices(true);
            }

            if (deviceSettingViewModel is CameraSettingViewModel cameraSetting)
            {
                _deviceManager.RefreshVideoDevices();
                cameraSetting.StartPreview();
            }

            // A terminal page needs fresh video devices and a running preview, just as a camera
            // page does; both previews are closed in OnClosedRequest.
            if (deviceSettingViewModel is TerminalSettingViewModel terminalSetting)
             {
                _deviceManager.RefreshVideoDevices();
                terminalSetting.StartPreview();
            }



        }

      

        protected override void OnExecuteSubmitCommand(object  o)
        {
            // AutoSave is switched back on before saving, so the setting view model leaves this
            // page in auto-save mode.
            _deviceSettingViewModel.AutoSave = true;
            _deviceSettingViewModel.SaveSetting();
            base.OnExecuteSubmitCommand(o);
            var trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            // object.Equals also handles null, so two null values count as unchanged. A mic change
            // and a PC-speaker change both restart Audio. Each changed kind gets its own
            // ReStartLive call with a one-item list. For example, if both mic and camera changed,
            // there are two calls: Audio, then Camera.
            if (!object.Equals(_originalMic,_micParameter.Value)|| _originalCollectPCSpeaker != _collectPCSpeakerParameter.Value)
            {
                trainingManager.ReStartLive(new global::System.Collections.Generic.List<DeviceChangedType>() { DeviceChangedType.Audio });
            }

            if (!object.Equals(_originalCamera,_cameraParameter.Value))
            {
                trainingManager.ReStartLive(new global::System.Collections.Generic.List<DeviceChangedType>() { DeviceChangedType.Camera });
            }

            if (!object.Equals(_orginalCaptureCard,_captureCardParameter.Value))
            {
                trainingManager.ReStartLive(new global::System.Collections.Generic.List<DeviceChangedType>() { DeviceChangedType.Terminal });
            }
            
            // This runs on every submit, whether or not any device changed.
            _deviceManager.EliminateNoise();

        }

        /// <summary>
        /// This closes the previews the constructor started, then lets the base class close the
        /// page, then refreshes the setting view model.
        /// </summary>
        protected override void OnClosedRequest()
        {
            if (_deviceSettingViewModel is CameraSettingViewModel cameraSetting)
            {
                cameraSetting.Close();
            }

            if (_deviceSettingViewModel is TerminalSettingViewModel terminalSetting)
            {
                terminalSetting.Close();
            }
            base.OnClosedRequest();
            _deviceSettingViewModel.Refresh();
        }
    }
}
