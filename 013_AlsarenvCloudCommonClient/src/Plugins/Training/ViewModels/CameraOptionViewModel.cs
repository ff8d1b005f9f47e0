/*
 * Adds a preview switch to the live-preview option by turning the base class's video previewer on
 * or off.
 */
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class CameraOptionViewModel : BaseLivePreviewOptionViewModel
    {
        public CameraOptionViewModel(StringParameter parameter, IVideoPreviewer cameraPreviewer, bool isSmallClass = false)
           : base(parameter, cameraPreviewer, isSmallClass)
        {
        }
        /// <summary>
        /// IsBusy is raised while IsActive is set and cleared in finally. A failure is logged
        /// together with the requested state and not rethrown.
        /// </summary>
        public void Preview(bool preview)
        {
            try
            {
                IsBusy = true;
                _videoPreviewer.IsActive = preview;
            }
            catch(global::System.Exception e)
            {
                Logger.WriteLineError(string.Format("Preview Camera Error:{0},{1}", preview, e));
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
