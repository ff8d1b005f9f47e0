/*
 * Shows the "MaxPickedImagesLimit" hint through the UI manager.
 */
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Common.Utilities
{
    public class GalleryCenter
    {
        public static void ShowMaxPickedImagesLimitMessage()
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            uiManager.ShowHintMessage("MaxPickedImagesLimit");
        }
    }
}
