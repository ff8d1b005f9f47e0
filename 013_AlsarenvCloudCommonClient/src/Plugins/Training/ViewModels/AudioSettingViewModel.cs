/*
 * Builds the combined audio settings page: a microphone picker, microphone volume, a bool option
 * for SystemMICAutSetAensitivity, a mic-through-speaker toggle, a speaker picker and speaker
 * volume. Each option is bound to a system parameter fetched through the base class's
 * SystemManager. The base class's SaveSetting, Refresh and dispose walk this list in the order it
 * is filled here.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class AudioSettingViewModel : DeviceSettingViewModel
    {
        private MicOptionViewModel _micOptionViewModel;
        private SpeakerOptionViewModel _speakerOptionViewModel;

        public AudioSettingViewModel()
        {
            Description = "AudioSetup";
            // Initialize needs SystemManager and Options, which the base constructor has already
            // set by the time this line runs.
            Initialize();
        }

        private void Initialize()
        {
            _micOptionViewModel = new MicOptionViewModel(SystemManager.GetParameter<EnumStringParameter>("SystemMIC"));
            _speakerOptionViewModel = new SpeakerOptionViewModel(SystemManager.GetParameter<EnumStringParameter>("SystemSpeaker"));

            Options.Add(_micOptionViewModel);
            Options.Add(new RangeIntOptionViewModel(SystemManager.GetParameter<RangeIntParameter>("SystemMICVolume"), "{0}"));
            Options.Add(new MICAutSetAensitivityOptionViewModel(SystemManager.GetParameter<BoolParameter>("SystemMICAutSetAensitivity")));
            Options.Add(new DeviceBoolOptionViewModel(SystemManager.GetParameter<BoolParameter>("PlayMICViaSpeaker")) { ToolTip = "PlayMICViaSpeakerToolTip" });
            // The speaker options follow the four microphone options in the list.
            Options.Add(_speakerOptionViewModel);
            Options.Add(new RangeIntOptionViewModel(SystemManager.GetParameter<RangeIntParameter>("SystemSpeakerVolume"), "{0}"));
        }
    }
}
