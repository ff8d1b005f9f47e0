/*
 * Refreshes device settings each time the device tab becomes active. On activation it asks the
 * device manager to update the live talking devices and then refreshes the microphone and speaker
 * options. The camera option's preview follows the tab's active state, so it starts when the tab
 * opens and stops when it closes.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels
{
    using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
    using Alsaren.vCloud.Common.Client.Shared.Managers;
    using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels;
    using System.Linq;

    public class SystemDeviceInfoViewModel : SettingOptionGroupViewModel
    {
        private readonly IDeviceManager _deviceManager;

        public SystemDeviceInfoViewModel()
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            this._deviceManager = platformManager.DeviceManager;
        }

        protected override void OnActiveChanged()
        {
            base.OnActiveChanged();
            if (this.Active)
            {
                // This runs before the two UpdateValue calls, so the options are refreshed after
                // the device lists.
                this._deviceManager.UpdateLiveTalkingDevices();
                var micOption = this.SettingOptions.FirstOrDefault(o => o is MicOptionViewModel) as MicOptionViewModel;
                if (micOption != null)
                {
                    micOption.UpdateValue();
                }
                var speakerOption = this.SettingOptions.FirstOrDefault(o => o is SpeakerOptionViewModel) as SpeakerOptionViewModel;
                if (speakerOption != null)
                {
                    speakerOption.UpdateValue();
                }
            }

            // Runs on every activation change, whether the tab opens or closes, and affects only
            // the first camera option found.
            var cameraOption = this.SettingOptions.FirstOrDefault(o => o is CameraOptionViewModel) as CameraOptionViewModel;
            if (cameraOption != null)
            {
                if (this.Active)
                    cameraOption.EnablePreview();
                else
                    cameraOption.DisablePreview();
            }
        }
    }
}
