using Alsaren.vCloud.Push.Configuration;
using System;

namespace Alsaren.vCloud.Common.Client.Helpers
{
    /// <summary>
    /// Frame-by-frame player; ImageCount tracks shown frames and PlayEnded fires when playback
    /// finishes.
    /// </summary>
    public interface IIVideoPlayer : IDisposable
    {
        /// <summary>
        /// 已播放图片数量统计
        /// </summary>
        int ImageCount { get; set; }

        /// <summary>
        /// 视频帧数据变化
        /// </summary>
        event EventHandler<VideoFrameData> VideoFrameDataChanged;

        /// <summary>
        /// 播放状态改变
        /// </summary>
        event EventHandler<bool> IsPlayingChanged;

        /// <summary>
        /// 播放结束
        /// </summary>
        event EventHandler PlayEnded;

        /// <summary>
        /// 启动
        /// </summary>
        void Start();

        /// <summary>
        /// 暂停
        /// </summary>
        void Pause();

        /// <summary>
        /// 停止
        /// </summary>
        void Stop();

        /// <summary>
        /// 获取当前内存数据流
        /// </summary>
        /// <returns></returns>
        byte[] GetCurrentData();

        /// <summary>
        /// 获取图像数据
        /// </summary>
        /// <returns></returns>
        byte[] GetImageData();
    }
}
