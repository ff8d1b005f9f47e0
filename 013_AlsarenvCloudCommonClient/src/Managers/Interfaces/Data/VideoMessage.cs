/*
 * Chat message that adds a single video token to the shared ChatMessage fields. It shares its
 * simple name with an unrelated status class in the Interfaces namespace.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 视频消息
    /// </summary>
    public class VideoMessage : ChatMessage
    {
        /// <summary>
        /// 视频码流
        /// </summary>
        public string VideoToken { get; }
        public VideoMessage(string id, string tableId, string senderId, string content ,string videoToken, DateTime time, bool isFromSelf) :base(id,tableId, senderId, content, time, isFromSelf)
        {
            VideoToken = videoToken;
        }
    }
}
