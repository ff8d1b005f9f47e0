/*
 * Disposable live stream publisher that is started with Start and fed raw frames through
 * AddImageData. It reports status changes and preview frames through events.
 */
using System;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public interface ILivePusher : IDisposable
    {
        /// <summary>
        /// 声音状态
        /// </summary>
        bool IsMute { set; get; }

        /// <summary>
        /// Settable switch for preview output, kept separate from the mute state.
        /// </summary>
        bool EnablePreview { get; set; }

        event EventHandler<VideoFrameData> PreviewImageReceived;

        /// <summary>
        /// 状态改变通知
        /// </summary>
        event EventHandler<LiveStatusData> StatusChanged;

        void Start();

        void AddImageData(object buffer, int width, int height, int bytesPerRow);
    }
}
