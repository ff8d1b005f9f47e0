/*
 * Terminal settings page with one option bound to the CaptureCard parameter. In small-class mode
 * it builds its own DevicePreviewer from CaptureCard and TerminalLiveDataSourceType, otherwise it
 * reuses TeacherLive's terminal previewer. Previous and Close turn preview off, StartPreview turns
 * it on, and Finish calls the option's Finished.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class TerminalSettingViewModel : DeviceSettingViewModel
    {
        private readonly TerminalOptionViewModel _terminalOptionViewModel;

        public TerminalSettingViewModel(bool isSmallClass = false)
        {
            Description = "Terminals";
            // The base constructor has already set SystemManager, so it can be used here.
            StringParameter parameter = SystemManager.GetParameter<StringParameter>("CaptureCard");

            var trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            IVideoPreviewer previewer = null;
            if (isSmallClass)
            {
                var systemManager = AppManager.Instance.GetManager<ISystemManager>();
                var captureCard = systemManager.GetParameter<StringParameter>("CaptureCard");
                var captureCardDisplay = systemManager.GetParameter<EnumStringParameter>("TerminalLiveDataSourceType");
                // The second argument is true in this small-class previewer.
                previewer = new DevicePreviewer(captureCard , true,captureCardDisplay);
            }
            else
            {
                previewer = trainingManager.TeacherLive.TerminalLivePreviewer;
            }
            // isSmallClass goes to the option as well, so the mode affects the option and not just
            // the previewer.
            _terminalOptionViewModel = new TerminalOptionViewModel(parameter, previewer, isSmallClass);
            Options.Add(_terminalOptionViewModel);
        }

        public void Previous()
        {
            _terminalOptionViewModel.DisablePreview();
        }

        public void Finish()
        {
            _terminalOptionViewModel.Finished();
        }

        public void StartPreview()
        {
            _terminalOptionViewModel.EnablePreview();
        }

        public void Close()
        {
            _terminalOptionViewModel.DisablePreview();
        }
    }
}
