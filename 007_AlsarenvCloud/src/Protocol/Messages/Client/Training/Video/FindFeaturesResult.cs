using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 视频Features响应.
    /// </summary>
    [MessageClass(VideoTagId.FindFeaturesResult)]
    public class FindFeaturesResult : DictionaryMessage
    {
        /// <summary>
        /// 视频特性列表.
        /// </summary>
        [MessageListMember(VideoTagId.Features, VideoTagId.Feature)]
        public IReadOnlyList<FeatureMessage> Features { get; set; }

        /// <summary>
        /// Convert a Message to EntityMsg
        /// </summary>
        /// <param name="message">Convert Message/DictionaryMessage</param>
        /// <returns>EntityMsg</returns>
        public new static FindFeaturesResult Convert(Message message)
        {
            // Converts a generic message. The items use the Feature tag, the same tag
            // FeatureMessage is registered under.
            return ConvertToMessage<FindFeaturesResult>(message);
        }
    }
}
