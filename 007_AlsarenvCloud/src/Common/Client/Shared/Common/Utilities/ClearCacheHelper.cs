/*
 * Empties several client-side caches in one call. It fetches each manager from the AppManager
 * registry and awaits its clear method in turn: reports, local exam images, the display channel,
 * downloaded exam data, then downloaded files.
 */
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Common.Utilities
{
    class ClearCacheHelper
    {
        /// <summary>
        /// Returns as soon as the async worker reaches its first await, so callers cannot wait for
        /// the clearing to finish or see its errors.
        /// </summary>
        public static void ClearCache()
        {
            ClearRemedicalCache();
        }

        private static async void ClearRemedicalCache()
        {
            // The steps run in sequence, so an exception from one manager skips every later clear
            // and is only logged.
            try
            {
                var reportManager = AppManager.Instance.GetManager<INewReportManager>();
                await reportManager.CleanReportCacheAsync();

                var localExamImageManager = AppManager.Instance.GetManager<ILocalExamImageManager>();
                await localExamImageManager.ClearAllAsync();

                var displayChannelManager = AppManager.Instance.GetManager<IDisplayChannelManager>();
                await displayChannelManager.ClearDisplayCacheAsync();

                var examDataMananger = AppManager.Instance.GetManager<IExamDataManager>();
                await examDataMananger.ClearDownLoadExamDatas();                
                var vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
                await vCloudClientManager.ClearDownloadFileCacheAsync();
            }
            catch (System.Exception e)
            {
                Logger.WriteLineError($"ClearRemedicalCache ex:{e}");
            }
        }
    }
}
