/*
 * Declares the manager that owns the current display channel. It creates a channel for an exam and
 * an image quality, switches the quality, clears the display cache, and closes the channel in a
 * synchronous or an asynchronous form. CurrentDisplayChannelChanged has no payload, so subscribers
 * read CurrentDisplayChannel to get the new instance.
 */
using System;
using System.Threading.Tasks;

using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IDisplayChannelManager : IClientManager
    {
        event EventHandler CurrentDisplayChannelChanged;

        event EventHandler<bool> IsLoagingStateChanged;

        IDisplayChannel CurrentDisplayChannel { get; }

        Task RequestCreateDisplayChannelAsync(ExamData examData, ImageQuality imageQuality);

        Task ChangeImageQulityAsync(ImageQuality selectedImageQuality);

        Task ClearDisplayCacheAsync();

        void CloseCurrentDisplayChannel();

        Task CloseCurrentDisplayChannelAsync();

        /// <summary>
        /// Progress arrives as a double here, while IDisplayChannel reports it with
        /// DownloadProgressEventArgs.
        /// </summary>
        event EventHandler<double> DownloadProgressChanged;
    }
}
