/*
 * Disposable player for a live video URL. Play and Stop control playback and SwitchUrl changes the
 * source, while events deliver status changes and video frames.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public interface ILiveVideoPlayer: IDisposable
    {
        /// <summary>
        /// 状态改变通知
        /// </summary>
        event EventHandler<LiveStatusData> StatusChanged;

        /// <summary>
        /// 视频数据完成通知
        /// </summary>
        event EventHandler<VideoFrameData> VideoFrameReceived;

        ScreenStatus Orientation { get; set; }

        PlayType PlayType { get; set; }

        bool IsMute { get; set; }

        int Buffer { get; set; }

        void Play();

        void Stop();

        void SwitchUrl(string url);

        /// <summary>
        /// Recording settings: the target folder, a size limit per file, a file name prefix, and
        /// whether a date and time is added to the names.
        /// </summary>
        void SetRecordParameter(string recordingDirectory, int maxFileSize, string filePrefix, bool attachDateTime);

        /// <summary>
        /// 设置推送器
        /// </summary>
        /// <param name="pusher"></param>
        void SetPublisher(ILivePusher pusher);
    }
}
