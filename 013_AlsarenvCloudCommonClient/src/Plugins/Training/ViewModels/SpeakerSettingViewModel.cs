/*
 * Speaker-only settings page with a speaker picker bound to SystemSpeaker and a volume option
 * bound to SystemSpeakerVolume. Both use the SystemManager that the base constructor set before
 * Initialize runs.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class SpeakerSettingViewModel : DeviceSettingViewModel
    {
        private SpeakerOptionViewModel _speakerOptionViewModel;

        public SpeakerSettingViewModel()
        {
            Description = "SpeakerDevice";
            Initialize();
        }

        private void Initialize()
        {
            _speakerOptionViewModel = new SpeakerOptionViewModel(SystemManager.GetParameter<EnumStringParameter>("SystemSpeaker"));
            Options.Add(_speakerOptionViewModel);

            Options.Add(new RangeIntOptionViewModel(SystemManager.GetParameter<RangeIntParameter>("SystemSpeakerVolume"), "{0}"));
        }
    }
}
