/*
 * Contract that owns the current display channel: it creates one from ExamData, closes it either
 * synchronously or asynchronously and clears cached display data. It declares events for channel
 * changes, loading state, download progress as a double, and local image saving.
 */
using System;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// 系统显示通道管理；
    /// </summary>
    public interface IDisplayChannelManager : IClientManager
    {
        IDisplayChannel CurrentDisplayChannel { get; }

        event EventHandler CurrentDisplayChannelChanged;

        event EventHandler<bool> IsLoagingStateChanged;

        Task RequestCreateDisplayChannelAsync(ExamData examData);

        Task ClearDisplayCacheAsync();

        void CloseCurrentDisplayChannel();

        Task CloseCurrentDisplayChannelAsync();

        event EventHandler<double> DownloadProgressChanged;

        event EventHandler<bool> SaveLocalImage;

        void SaveLocalImageStatusUpdate(bool saving);
    }
}
