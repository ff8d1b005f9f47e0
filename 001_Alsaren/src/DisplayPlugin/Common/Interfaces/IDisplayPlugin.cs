/*
 * Sets out what a display plugin must provide. It is given settings, a proxy channel manager, an
 * exam image manager and a local data manager, plus a channel for talking to the displayer. It
 * builds and refreshes a display panel, reports download progress and closes the channel.
 */
using System;
using System.Collections.Generic;
using DisplayPlugin.Common.Managers.Interfaces;
using DisplayPlugin.Managers.Interfaces;
using DisplayPlugin.Managers.Interfaces.Data;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Interfaces;

namespace DisplayPlugin.Common.Interfaces
{
    // Do not change this file!
    public interface IDisplayPlugin
    {
         string Name { get; set; }

        bool Active { get; set; }

        /// <summary>
        /// The panel is returned as object, so its concrete type is left to the implementation.
        /// </summary>
        object CreateDisplayPanel(IPage iPage,List<bool> Permission = null, Action<string> action = null, int aiIndex = -1, string examDataId = "");

        /// <summary>
        /// Unlike CreateDisplayPanel, this takes no page, and the permission list comes last.
        /// </summary>
        void UpdateDisplayPanel(Action<string> action = null, int aiIndex = -1, string examDataId = "" ,List<bool> permission=null);

        void CloseIVidDisplayChannel();

        void SetDownloadProgress(double progress);

        void Initialize(IDisplayPluginSetting displayPluginSetting, IVidProxyChannelManager proxyChannelManager, IDisplayPluginLocalExamImageManager examImageManager, IVidLocalDataManager vidLocalDataManager);

        //新增用來確認和Displayer溝通的channel
        void CreateIVidDisplayChannel(IVidDisplayChannel middlewareVidDisplayChannel);
    }
}
