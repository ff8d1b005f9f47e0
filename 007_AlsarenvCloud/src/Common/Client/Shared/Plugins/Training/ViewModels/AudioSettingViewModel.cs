/*
 * Builds the audio setup page. The base constructor first resolves the system manager. Initialize
 * then looks up each audio parameter by its string key and wraps it in an option view model.
 * Options ends up holding, in this order: microphone choice, microphone volume, automatic
 * sensitivity, two boolean toggles, speaker choice and speaker volume.
 */
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public class AudioSettingViewModel : DeviceSettingViewModel
    {
        private MicOptionViewModel _micOptionViewModel;
        private SpeakerOptionViewModel _speakerOptionViewModel;

        public AudioSettingViewModel()
        {
            Description = "AudioSetup";
            // This runs after the base constructor, so SystemManager and the empty Options list
            // already exist here.
            Initialize();
        }

        private void Initialize()
        {
            _micOptionViewModel = new MicOptionViewModel(SystemManager.GetParameter<EnumStringParameter>("MIC"));
            _speakerOptionViewModel = new SpeakerOptionViewModel(SystemManager.GetParameter<EnumStringParameter>("Speaker"));

            // The microphone and speaker options are also kept in fields, while the other options
            // can be reached only through Options.
            Options.Add(_micOptionViewModel);
           Options.Add(new RangeIntOptionViewModel(SystemManager.GetParameter<RangeIntParameter>("MICVolume"), "{0}"));
            Options.Add(new MICAutSetAensitivityOptionViewModel(SystemManager.GetParameter<BoolParameter>("MICAutSetAensitivity")));
            Options.Add(new DeviceBoolOptionViewModel(SystemManager.GetParameter<BoolParameter>("PlayMICViaSpeaker")) { ToolTip = "PlayMICViaSpeakerToolTip"});
            Options.Add(new DeviceBoolOptionViewModel(SystemManager.GetParameter<BoolParameter>("CollectPCSpeaker")) { ToolTip = "CollectPCSpeakerToolTip"});
            Options.Add(_speakerOptionViewModel);
            Options.Add(new RangeIntOptionViewModel(SystemManager.GetParameter<RangeIntParameter>("SpeakerVolume"), "{0}"));
        }
    }
}
