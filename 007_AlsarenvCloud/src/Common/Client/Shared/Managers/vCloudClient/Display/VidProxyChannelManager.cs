/*
 * Forwards display channel operations to the display channel manager and re-raises its
 * loading-state changes with this proxy as sender.
 */
using System;
using System.Threading.Tasks;
using DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient.Display
{
    public class VidProxyChannelManager : IVidProxyChannelManager
    {
        public event EventHandler<bool> IsLoagingStateChanged;

        private readonly IDisplayChannelManager _displayChannelManager;

        /// <summary>
        /// Set by callers; nothing in this class invokes it.
        /// </summary>
        public Action<string, bool> Share { get; set; }


        public VidProxyChannelManager(IDisplayChannelManager displayChannelManager)
        {
            _displayChannelManager = displayChannelManager;
            // Subscribed once in the constructor; each change reaches subscribers through
            // OnIsLoagingStateChanged.
            _displayChannelManager.IsLoagingStateChanged += _displayChannelManager_IsLoagingStateChanged;
        }

        private void _displayChannelManager_IsLoagingStateChanged(object sender, bool e)
        {
            OnIsLoagingStateChanged(e);
        }

        /// <summary>
        /// 清楚影像缓存
        /// </summary>
        public async Task ClearDisplayCacheAsync()
        {
            await _displayChannelManager.ClearDisplayCacheAsync();
        }

        /// <summary>
        /// 关闭当前的显示通道
        /// </summary>
        public async Task CloseCurrentDisplayChannelAsync()
        {
            await _displayChannelManager.CloseCurrentDisplayChannelAsync();
        }

        /// <summary>
        /// 切换图片质量
        /// </summary>
        public async Task ChangeImageQulityAsync(string selectedImageQuality)
        {
            // Enum.Parse is case-sensitive. An unknown name throws ArgumentException, and null
            // throws ArgumentNullException, before the manager is called.
            var imageQuality = (ImageQuality)Enum.Parse(typeof(ImageQuality), selectedImageQuality);
            await _displayChannelManager.ChangeImageQulityAsync(imageQuality);
        }

        /// <summary>
        /// call on IsLoagingStateChanged
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnIsLoagingStateChanged(bool e)
        {
            IsLoagingStateChanged?.Invoke(this, e);
        }
    }
}
