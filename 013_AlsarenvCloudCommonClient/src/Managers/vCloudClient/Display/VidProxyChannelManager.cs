/*
 * Forwards display-cache clearing and current-channel closing to an IDisplayChannelManager, and
 * re-raises its loading-state event with this proxy as the sender. The subscription is made in the
 * constructor and never removed here, so the wrapped manager keeps this proxy reachable. Share is
 * only stored and is not invoked in this class.
 */
using System;
using System.Threading.Tasks;
using DisplayPlugin.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient.Display
{
    /// <inheritdoc />
    public class VidProxyChannelManager : IVidProxyChannelManager
    {
        private readonly IDisplayChannelManager _displayChannelManager;

        /// <inheritdoc />
        public Action<string, bool> Share { get; set; }

        public VidProxyChannelManager(IDisplayChannelManager displayChannelManager)
        {
            _displayChannelManager = displayChannelManager;
            // Subscribing at construction means loading-state changes reach listeners from the
            // start.
            _displayChannelManager.IsLoagingStateChanged += _displayChannelManager_IsLoagingStateChanged;
        }

        private void _displayChannelManager_IsLoagingStateChanged(object sender, bool e)
        {
            OnIsLoagingStateChanged(e);
        }

        /// <inheritdoc />
        public event EventHandler<bool> IsLoagingStateChanged;

        /// <inheritdoc />
        public async Task ClearDisplayCacheAsync()
        {
            // Awaiting lets exceptions from the wrapped manager reach the caller's await.
            await _displayChannelManager.ClearDisplayCacheAsync();
        }

        /// <inheritdoc />
        public async Task CloseCurrentDisplayChannelAsync()
        {
            await _displayChannelManager.CloseCurrentDisplayChannelAsync();
        }

        protected virtual void OnIsLoagingStateChanged(bool e)
        {
            IsLoagingStateChanged?.Invoke(this, e);
        }
    }
}
