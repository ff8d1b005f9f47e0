/*
 * View-model contract for one live video pane. It holds the stream URL, the playback status, the
 * screen and busy flags and the error text. It raises events when the status changes, when the
 * video closes and when a preview frame arrives.
 */
using System;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    internal interface ILiveVideoViewModel
    {
        event EventHandler<LiveStatus> VideoStatusChanged;

        event EventHandler VideoClosed;

        event EventHandler<VideoFrameData> PreviewImageReceived;

        /// <summary>
        /// 视频状态
        /// </summary>
        LiveStatus VideoStatus { get; set; }

        /// <summary>
        /// 远程视频URL
        /// </summary>
        string LiveUrl { get; set; }

        /// <summary>
        /// 是否忙碌状态（远程桌面控制）
        /// </summary>
        bool IsBusy { get; set; }

        /// <summary>
        /// 用于区分是不是所在的主屏幕
        /// </summary>
        bool IsMainScreen { get; set; }

        /// <summary>
        /// 是否全屏状态
        /// </summary>
        bool IsFullScreen { get; set; }

        /// <summary>
        /// 显示的错误文字
        /// </summary>
        string ErrorText { get; set; }

        void CloseVideoPlayer();

        void Dispose();

        /// <summary>
        /// The retry flag is optional and defaults to false.
        /// </summary>
        void SetErrorText(string errorText, bool isShowRetry = false);
    }
}
