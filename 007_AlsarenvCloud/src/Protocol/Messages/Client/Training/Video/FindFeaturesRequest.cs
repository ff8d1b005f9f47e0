using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 视频Features请求.
    /// </summary>
    [MessageClass(VideoTagId.FindFeaturesRequest)]
    public class FindFeaturesRequest : ClientRequestMessage
    {
        /// <summary>
        /// 视频Id.
        /// </summary>
        [MessageMember(VideoTagId.Id)]
        public string Id { get; set; }
        /// <summary>
        /// Convert a Message to EntityMsg
        /// </summary>
        /// <param name="message">Convert Message/DictionaryMessage</param>
        /// <returns>EntityMsg</returns>
        public new static FindFeaturesRequest Convert(Message message)
        {
            // Converts a generic request. Id is the id of the video whose features are asked for.
            return ConvertToMessage<FindFeaturesRequest>(message);
        }
    }
}
