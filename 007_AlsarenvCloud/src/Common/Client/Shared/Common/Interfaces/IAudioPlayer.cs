using System;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    /// <summary>
    /// Plays an audio file. Each event passes a string to its handlers.
    /// </summary>
    public interface IAudioPlayer : IDisposable
    {
        /// <summary>
        /// Playback outcomes are reported through the events below, not through a return value.
        /// </summary>
        void Play(string audioFilePath);

        void Stop();

        /// <summary>
        /// 播放完成
        /// </summary>
        event EventHandler<string> AudioPlayCompletion;

        /// <summary>
        /// 播放出错
        /// </summary>
        event EventHandler<string> AudioPlayError;

        /// <summary>
        /// 开始播放
        /// </summary>
        event EventHandler<string> AudioStartPlay;

        /// <summary>
        /// 停止播放
        /// </summary>
        event EventHandler<string> AudioStopPlay;
    }
}
