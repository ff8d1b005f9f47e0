using Alsaren.vCloud.Push.Configuration;
using System;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    /// <summary>
    /// View-model contract for one live video pane; several panes can coexist, and IsMainScreen
    /// marks which one is the main window.
    /// </summary>
    public interface ILiveVideoViewModel
    {
        /// <summary>
        /// 关闭命令
        /// </summary>
        void CloseVideoPlayer();

        /// <summary>
        /// 状态改变事件
        /// </summary>
        event EventHandler<LiveStatus> VideoStatusChanged;

        /// <summary>
        /// 直播状态
        /// </summary>
        LiveStatus VideoStatus { get; set; }

        /// <summary>
        /// 直播地址
        /// </summary>
        string LiveUrl { get; set; }

        /// <summary>
        /// 视频播放是否繁忙中
        /// </summary>
        bool IsBusy { get; set; }

        /// <summary>
        /// 是否主视频窗口
        /// </summary>
        bool IsMainScreen { get; set; }

        /// <summary>
        /// 关闭视频页面
        /// </summary>
        event EventHandler VideoClosed;

        /// <summary>
        /// 是否已经全屏
        /// </summary>
        bool IsFullScreen { get; set; }

        /// <summary>
        /// 展示文本
        /// </summary>
        string ErrorText { get; set; }

        /// <summary>
        /// Declared here directly rather than through IDisposable, so callers holding this
        /// interface can release the pane without a cast.
        /// </summary>
        void Dispose();

        /// <summary>
        /// 显示错误信息
        /// </summary>
        /// <param name="errorText">错误信息内容</param>
        /// <param name="isShowRetry">是否显示重试信息</param>
        void SetErrorText(string errorText, bool isShowRetry = false);

        /// <summary>
        /// 预览图片改变
        /// </summary>
        event EventHandler<VideoFrameData> PreviewImageReceived;
    }
}
