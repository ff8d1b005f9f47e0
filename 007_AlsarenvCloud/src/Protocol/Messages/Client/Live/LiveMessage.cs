/*
 * Defines the wire messages for querying a terminal's live video settings: three request variants
 * and one result. Each class is bound to a protocol id by its MessageClass tag, and each property
 * to a field by its MessageMember tag. The three request classes have the same single member,
 * TerminalId, under the same tag, so only the class tag tells them apart. Every class has a static
 * Convert that turns a generic Message into the typed class through
 * DictionaryMessage.ConvertToMessage. The result reports two availability flags, a merge-channel
 * flag and the terminal's video size.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Live;

namespace Alsaren.vCloud.Protocol.Messages.Client.Live
{
    #region 获取实时视频信息请求
    /// <summary>
    /// The class tag is the only thing that separates this request from the "2" and "3" variants
    /// below, so handlers must dispatch on the tag and not on the member layout.
    /// </summary>
    [MessageClass(LiveVideoTagId.GetTerminalLiveInfoResquest)]
    class GetTerminalLiveInfoResquest : ClientRequestMessage
    {
        /// <summary>
        /// 终端Id
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalId)]
        public string TerminalId { get; set; }


        public static GetTerminalLiveInfoResquest Convert(Message message)
        {
            // Builds this typed request from a received generic Message with the shared
            // DictionaryMessage helper; the member comes from the field tagged TerminalId.
            return DictionaryMessage.ConvertToMessage<GetTerminalLiveInfoResquest>(message);
        }
    }
    #endregion

    #region 获取实时视频信息请求
    /// <summary>
    /// Same layout and member tag as the first request; only the class tag differs.
    /// </summary>
    [MessageClass(LiveVideoTagId.GetTerminalLiveInfoResquest2)]
    class GetTerminalLiveInfoResquest2 : ClientRequestMessage
    {
        /// <summary>
        /// 终端Id
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalId)]
        public string TerminalId { get; set; }


        public static GetTerminalLiveInfoResquest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetTerminalLiveInfoResquest2>(message);
        }
    }
    #endregion

    #region 获取实时视频信息请求
    /// <summary>
    /// A third request with the same single TerminalId member, told apart from the others only by
    /// its class tag.
    /// </summary>
    [MessageClass(LiveVideoTagId.GetTerminalLiveInfoResquest3)]
    class GetTerminalLiveInfoResquest3 : ClientRequestMessage
    {
        /// <summary>
        /// 终端Id
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalId)]
        public string TerminalId { get; set; }


        public static GetTerminalLiveInfoResquest3 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetTerminalLiveInfoResquest3>(message);
        }
    }
    #endregion

    #region 获取实时视频信息结果
    /// <summary>
    /// The result derives from ClientRequestMessage like the requests above, not from a bare
    /// DictionaryMessage.
    /// </summary>
    [MessageClass(LiveVideoTagId.GetTerminalLiveInfoResult)]
    class GetTerminalLiveInfoResult : ClientRequestMessage
    {
        /// <summary>
        /// 终端是否开启实时视频
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalLiveEnabled)]
        public bool TerminalLiveEnabled { get; set; }
        /// <summary>
        /// 摄像头是不是可用
        /// </summary>
        [MessageMember(LiveVideoTagId.CameraLiveEnabled)]
        public bool CameraLiveEnabled { get; set; }
        
        /// <summary>
        /// 是不是要使用多媒体视频源混合视频：比如使用线扫摄像头和视频摄像头，要混合两个视频流
        /// </summary>
        [MessageMember(LiveVideoTagId.IsMergeChannel)]
        public bool IsMergeChannel { get; set; }

        /// <summary>
        /// 终端视屏宽
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalWidth)]
        public int TerminalWidth { get; set; }
        /// <summary>
        /// 终端视屏高
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalHeight)]
        public int TerminalHeight { get; set; }
        /// <summary>
        /// Fills the three flags and the int width and height from the fields tagged with the
        /// matching LiveVideoTagId values.
        /// </summary>
        public static GetTerminalLiveInfoResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetTerminalLiveInfoResult>(message);
        }
    }
    #endregion   
}
