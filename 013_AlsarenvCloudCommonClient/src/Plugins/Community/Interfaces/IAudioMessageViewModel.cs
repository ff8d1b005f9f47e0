using System;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces
{
    /// <summary>
    /// 语音信息隐藏模型
    /// </summary>
    public interface IAudioMessageViewModel
    {
        /// <summary>
        /// 语音持续时间
        /// </summary>
        int DurationInSeconds { get; }

        /// <summary>
        /// 音频播放事件
        /// </summary>
        event EventHandler<string> Play;
    }
}
