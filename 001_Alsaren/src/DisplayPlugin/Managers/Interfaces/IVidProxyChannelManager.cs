/*
 * Exposes a settable Share callback taking a string and a flag, an IsLoagingStateChanged event,
 * and async cache clearing and channel closing.
 */
using System;
using System.Threading.Tasks;

namespace DisplayPlugin.Managers.Interfaces
{
    public interface IVidProxyChannelManager
    {
        Action<string,bool> Share { get; set; }

        event EventHandler<bool> IsLoagingStateChanged;

        Task ClearDisplayCacheAsync();

        Task CloseCurrentDisplayChannelAsync();
    }
}
