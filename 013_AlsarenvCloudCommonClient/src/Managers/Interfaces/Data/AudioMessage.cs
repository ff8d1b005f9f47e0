/*
 * Internal voice-message type that adds an audio token and a whole-second duration to the
 * ChatMessage fields.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 录音消息
    /// </summary>
    internal class AudioMessage : ChatMessage
    {
        /// <summary>
        /// 音频流
        /// </summary>
        public string AudioToken { get; }

        /// <summary>
        /// 持续时间
        /// </summary>
        public int DurationInSeconds { get; }
        public AudioMessage(string id, string tableId, string senderId, string content, string audioToken, string durationInSeconds, DateTime time, bool isFromSelf) :base(id,tableId, senderId, content, time, isFromSelf)
        {
            AudioToken = audioToken;
            // The duration arrives as text; null, empty or non-integer input such as "2.5" leaves
            // DurationInSeconds at 0.
            if (int.TryParse(durationInSeconds, out var duration))
                DurationInSeconds = duration;
        }
    }
}
