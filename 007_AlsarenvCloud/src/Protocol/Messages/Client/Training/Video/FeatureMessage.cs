using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 视频特性.
    /// </summary>
    [MessageClass(VideoTagId.Feature)]
    public class FeatureMessage : DictionaryMessage
    {
        /// <summary>
        /// 特性ID.
        /// </summary>
        [MessageMember(VideoTagId.Id)]
        public string Id { get; set; }
        /// <summary>
        /// 特性名.
        /// </summary>
        [MessageMember(VideoTagId.Name)]
        public string Name { get; set; }
        /// <summary>
        /// Convert a Message to EntityMsg
        /// </summary>
        /// <param name="message">Convert Message/DictionaryMessage</param>
        /// <returns>EntityMsg</returns>
        public new static FeatureMessage Convert(Message message)
        {
            // Converts a generic message into a feature, which is a plain pair of Id and Name.
            return ConvertToMessage<FeatureMessage>(message);
        }
    }
}
