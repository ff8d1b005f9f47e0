/*
 * Camera setup page holding one camera option whose previewer comes from the training manager's
 * TeacherLive object. StartPreview enables that preview, and Previous, Next and Close all disable
 * it, so a caller leaving the page through any of those three stops the preview.
 */
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public class CameraSettingViewModel : DeviceSettingViewModel
    {
        private CameraOptionViewModel _cameraOptionViewModel;
        public CameraSettingViewModel()
        {
            Description = "CameraSetup";
            Initialize();
        }

        private void Initialize()
        {
            var cameraParameter = SystemManager.GetParameter<StringParameter>("Camera");
            // The option reuses the CameraPreviewer of the training manager's TeacherLive object,
            // and this class creates no previewer of its own.
            var trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            var teacherLive = trainingManager.TeacherLive;
            _cameraOptionViewModel = new CameraOptionViewModel(cameraParameter, teacherLive.CameraPreviewer) { Description = "ChangeCameraDescription" };
            Options.Add(_cameraOptionViewModel);
        }
        public void Previous()
        {
            _cameraOptionViewModel.DisablePreview();
        }

        public void Next()
        {
            _cameraOptionViewModel.DisablePreview();
        }

        public void StartPreview()
        {
            _cameraOptionViewModel.EnablePreview();
        }

        public void Close()
        {
            _cameraOptionViewModel.DisablePreview();
        }
    }
}
