/*
 * Camera choice option with live preview: it passes the camera string parameter and a camera
 * previewer straight to the live-preview base and adds no behaviour of its own.
 */
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Shared.Managers.Training;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public class CameraOptionViewModel : BaseLivePreviewOptionViewModel
    {
        public CameraOptionViewModel(StringParameter parameter, CameraPreviewer cameraPreviewer) : base(parameter, cameraPreviewer)
        {
            
        }
    }
}
