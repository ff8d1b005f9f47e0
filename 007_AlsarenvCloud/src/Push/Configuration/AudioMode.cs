namespace Alsaren.vCloud.Push.Configuration
{
    /// <summary>
    /// None is 0, so a default configuration pushes no audio.
    /// </summary>
    public enum AudioMode
    {
        /// <summary>
        /// 无声音
        /// </summary>
        None,

        /// <summary>
        /// 扬声器
        /// </summary>
        Speker,

        /// <summary>
        /// 麦克风
        /// </summary>
        Mic,

        /// <summary>
        /// 混合模式
        /// </summary>
        Mix,

        /// <summary>
        /// 本机麦克风 (the mic of this device; 013's IMixLivePusher default)
        /// </summary>
        LocalMicorAudio,
        // Members the client logic (013) uses.
        Both,
        MicrophoneAndPCSpeaker,
        NoAudio,
        OnlyMicrophone,
        Playback,
        Speaker,
    }
}
