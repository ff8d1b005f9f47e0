/*
 * Bridges the display plugin's exam image storage to the application's local exam image manager.
 * That manager is resolved once from the AppManager singleton in the constructor. Plugin images
 * are wrapped into LocalExamImage before being stored, while ready-made LocalExamImage objects
 * pass straight through.
 */
using DisplayPlugin.Managers.Interfaces;
using DisplayPlugin.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient.Display
{
    public class ProxyLocalExamImageManager :IDisplayPluginLocalExamImageManager
    {
        private readonly ILocalExamImageManager _localExamImageManager;

        /// <summary>
        /// The AppManager must already hold an ILocalExamImageManager when this proxy is built,
        /// because it is looked up only here.
        /// </summary>
        public ProxyLocalExamImageManager()
        {
            _localExamImageManager = AppManager.Instance.GetManager<ILocalExamImageManager>();
        }

        public void Store(IDisplayPluginExamImage displayPluginExamImage)
        {
            // Copies the image bytes, exam record id and id into a new LocalExamImage, keeping the
            // constructor's argument order of bytes, exam record, id.
            var examImage = new LocalExamImage(displayPluginExamImage.ImageBytes, displayPluginExamImage.ExamRecordId, displayPluginExamImage.Id,
                "");
            _localExamImageManager.Store(examImage);
        }

        public void Store(LocalExamImage localExamImage)
        {
            _localExamImageManager.Store(localExamImage);
        }
    }
}
