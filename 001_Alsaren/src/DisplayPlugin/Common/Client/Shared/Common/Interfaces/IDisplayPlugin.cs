/*
 * Contract that a display plugin implements. Initialize hands it the settings, the proxy channel
 * manager, the local exam image manager and the local data manager. CreateDisplayPanel builds a
 * panel for a page. CreateIVidDisplayChannel and CloseIVidDisplayChannel receive and close the
 * image channel, and SetDownloadProgress reports progress to the plugin.
 */
using DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces;
using DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces.Data;
using DisplayPlugin.Common.Client.Shared.Managers.Interfaces;

namespace DisplayPlugin.Common.Client.Shared.Common.Interfaces
{
    public interface IDisplayPlugin
    {
        string Name { get; set; }

        bool Active { get; set; }

        /// <summary>
        /// 產生DisplayPlugin對應的面板用以顯示Image，放入IVid中呈現
        /// </summary>
        /// <param name="iPage">Iusm內Panel</param>
        /// <returns></returns>
        object CreateDisplayPanel(IDisplayVidPage iPage);

        void CloseIVidDisplayChannel();
        void SetDownloadProgress(double progress);
        void Initialize(IDisplayPluginSetting displayPluginSetting
            , IVidProxyChannelManager proxyChannelManager
            , IDisplayPluginLocalExamImageManager examImageManager
            , IVidLocalDataManager vidLocalDataManager);

        void CreateIVidDisplayChannel(IVidDisplayChannel middlewareVidDisplayChannel);
    }
}
