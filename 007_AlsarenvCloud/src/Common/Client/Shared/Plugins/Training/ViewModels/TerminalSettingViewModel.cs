/*
 * Ultrasound machine setup page built around one terminal option, backed by the "CaptureCard"
 * parameter and the TeacherLive terminal previewer. StartPreview enables that preview, Previous
 * and Close disable it, and Finish hands over to the option's Finished method.
 */
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public class TerminalSettingViewModel : DeviceSettingViewModel
    {
        private readonly TerminalOptionViewModel _terminalOptionViewModel;
        /// <summary>
        /// Everything is built in the constructor, so the option field can be readonly; the base
        /// constructor has already resolved SystemManager.
        /// </summary>
        public TerminalSettingViewModel()
        {
            Description = "UltrasoundMachineSetup";
            var ultrasoundMachineParameter = SystemManager.GetParameter<StringParameter>("CaptureCard");
            var trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            var teacherLive = trainingManager.TeacherLive;
            _terminalOptionViewModel = new TerminalOptionViewModel(ultrasoundMachineParameter, teacherLive.TerminalLivePreviewer);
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
