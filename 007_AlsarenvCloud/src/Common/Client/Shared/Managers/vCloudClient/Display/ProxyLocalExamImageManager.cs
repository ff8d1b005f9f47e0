/*
 * Adapts plugin exam images to LocalExamImage and hands them to the application's local exam image
 * manager.
 */
using DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces;
using DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient.Display
{
    public class ProxyLocalExamImageManager : IDisplayPluginLocalExamImageManager
    {
        private readonly ILocalExamImageManager _localExamImageManager;
        public ProxyLocalExamImageManager()
        {
            // Resolved once from the AppManager singleton, so that manager must be registered
            // before this proxy is constructed.
            this._localExamImageManager = AppManager.Instance.GetManager<ILocalExamImageManager>();
        }

        public void Store(IDisplayPluginExamImage displayPluginExamImage)
        {
            // The plugin image's bytes, exam record id and id are passed in that order.
            var localExamImage = new LocalExamImage(displayPluginExamImage.ImageBytes, displayPluginExamImage.ExamRecordId, displayPluginExamImage.Id);
            _localExamImageManager.Store(localExamImage);
        }
    }
}
