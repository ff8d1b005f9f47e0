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
        BasicMode,
        ByAudioVideo,
        Double,
        Empty,
        Fetcher,
        ImageTalking,
        Live,
        Member,
        Multimedia,
        None,
        Picture,
        RTMP,
        Reverse,
        Undefined,
        WebCam,
    }
}
