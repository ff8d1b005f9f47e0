/*
 * A device settings group that, on activation, refreshes the live-talking device list and then
 * updates the microphone and speaker options, and turns camera preview on or off to match the
 * active state.
 */
using System.Linq;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    public class SystemDeviceInfoViewModel : SettingOptionGroupViewModel
    {
        private readonly IDeviceManager _deviceManager;
        public SystemDeviceInfoViewModel()
        {
            // The device manager is looked up once here, and every later activation reuses that
            // stored reference.
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _deviceManager = platformManager.DeviceManager;
        }

        protected override void OnActiveChanged()
        {
            base.OnActiveChanged();
            if (Active)
            {
                _deviceManager.UpdateLiveTalkingDevices();
                // Only the first option of each type is updated, and a type with no option is
                // skipped.
                var mic = SettingOptions.FirstOrDefault(o => o is MicOptionViewModel) as MicOptionViewModel;
                if (mic != null)
                {
                    mic.UpdateValue();
                }

                var speaker = SettingOptions.FirstOrDefault(o => o is SpeakerOptionViewModel) as SpeakerOptionViewModel;
                if (speaker != null)
                {
                    speaker.UpdateValue();
                }
            }

            // Unlike the device refresh, this runs on both activation and deactivation, so leaving
            // the tab turns preview off.
            var cameraOption = SettingOptions.FirstOrDefault(o => o is CameraOptionViewModel) as CameraOptionViewModel;
            if (cameraOption != null)
            {
                if (Active)
                {
                    cameraOption.EnablePreview();
                }
                else
                {
                    cameraOption.DisablePreview();
                }
            }
        }
    }
}
