/*
 * Camera settings page with one option bound to the SystemCamera parameter. The previewer comes
 * from the chat live manager when IsSmallClass is set, otherwise from TeacherLive. Previous, Next
 * and Close turn the option's preview off, and StartPreview is the only call here that turns it
 * on.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class CameraSettingViewModel : DeviceSettingViewModel
    {
        private CameraOptionViewModel _cameraOptionViewModel;
        public bool IsSmallClass { get; set; }

        public CameraSettingViewModel(bool isSmallClass=false)
        {
            Description = "Cameras";
            IsSmallClass = isSmallClass;
            // IsSmallClass must be set before Initialize, because it picks the previewer. Changing
            // it after construction does not swap the previewer.
            Initialize();
        }

        private void Initialize()
        {
            StringParameter parameter = SystemManager.GetParameter<StringParameter>("SystemCamera");

            IVideoPreviewer previewer = null;
            if (IsSmallClass)
            {
                previewer = AppManager.Instance.GetManager<IChatLiveManager>().CameraPreviewer;
            }
            else
            {
                previewer = AppManager.Instance.GetManager<ITrainingManager>().TeacherLive.CameraPreviewer;
            }
            _cameraOptionViewModel = new CameraOptionViewModel(parameter, previewer, false);
            // This replaces the description the option was created with.
            _cameraOptionViewModel.Description = "ChangeCameraDescription";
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
