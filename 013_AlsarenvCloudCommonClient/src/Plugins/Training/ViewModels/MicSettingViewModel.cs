/*
 * Microphone-only settings page holding the same four microphone options as the audio page:
 * SystemMIC, SystemMICVolume, SystemMICAutSetAensitivity and PlayMICViaSpeaker. It has no speaker
 * options.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class MicSettingViewModel : DeviceSettingViewModel
    {
        private MicOptionViewModel _micOptionViewModel;

        public MicSettingViewModel()
        {
            Description = "MicDevice";
            // Runs after the base constructor has created SystemManager and Options, which
            // Initialize uses.
            Initialize();
        }

        private void Initialize()
        {
            _micOptionViewModel =
                new MicOptionViewModel(SystemManager.GetParameter<EnumStringParameter>("SystemMIC"));
            Options.Add(_micOptionViewModel);

            Options.Add(
                new RangeIntOptionViewModel(
                    SystemManager.GetParameter<RangeIntParameter>("SystemMICVolume"),
                    "{0}"));

            Options.Add(
                new MICAutSetAensitivityOptionViewModel(
                    SystemManager.GetParameter<BoolParameter>("SystemMICAutSetAensitivity")));

            Options.Add(
                new DeviceBoolOptionViewModel(
                    SystemManager.GetParameter<BoolParameter>("PlayMICViaSpeaker"))
                { ToolTip = "PlayMICViaSpeakerToolTip" });
        }
    }
}
