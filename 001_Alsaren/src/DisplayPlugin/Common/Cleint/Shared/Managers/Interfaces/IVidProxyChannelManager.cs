using System;
using System.Threading.Tasks;

namespace DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces
{
    /// <summary>
    /// Channel services for a display plug-in: loading-state notices, cache clearing, closing and
    /// image quality changes.
    /// </summary>
    public interface IVidProxyChannelManager
    {
        /// <summary>
        /// 等待訊號
        /// true - 讀取中
        /// false - 完成Loading
        /// </summary>
        event EventHandler<bool> IsLoagingStateChanged;

        /// <summary>
        /// Settable callback taking a string and a flag, which the host can replace at any time.
        /// </summary>
        Action<string, bool> Share { get; set; }

        /// <summary>
        /// 容錯機制，同connection會有兩支Display，thread共用發tcp，避免被同條tcp卡住要清掉，資料庫也清掉
        /// </summary>
        Task ClearDisplayCacheAsync();

        /// <summary>
        /// 等待中的Loading視窗要被關閉時呼叫
        /// 會詢問ServicePlatformManager.Middleware.cs內，有無登入中的Service在等待在醫院端的電腦開啟Image
        /// </summary>
        Task CloseCurrentDisplayChannelAsync();

        /// <summary>
        /// 變換模式(High/Low)的訊息
        /// </summary>
        Task ChangeImageQulityAsync(string selectedImageQuality);
    }
}
