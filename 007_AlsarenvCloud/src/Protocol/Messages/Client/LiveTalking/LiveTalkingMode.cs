namespace Alsaren.vCloud.Protocol.Messages.Client.LiveTalking
{
    /// <summary>
    /// Speech is 0 and is the default mode.
    /// </summary>
    public enum LiveTalkingMode
    {
        /// <summary>
        /// 语音
        /// </summary>
        Speech,

        /// <summary>
        /// 视频
        /// </summary>
        Video,
        // Values the newer client code names.
        AddMember,
        Audio,
        BasicMode,
        ByAudioVideo,
        Double,
        Empty,
        Fetcher,
        Hand,
        ImageTalking,
        Live,
        Member,
        Multimedia,
        None,
        Picture,
        RTMP,
        Reverse,
        Undefined,
        Voice,
        VoiceAndVideo,
        VoiceOnly,
        WebCam,
    }
}
