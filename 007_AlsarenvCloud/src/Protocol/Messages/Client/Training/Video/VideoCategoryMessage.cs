using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 视频类别消息体
    /// </summary>
    [MessageClass(VideoTagId.VideoCategoryMessage)]
    class VideoCategoryMessage : DictionaryMessage
    {
        /// <summary>
        /// 类别ID
        /// </summary>
        [MessageMember(VideoTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 类别名称
        /// </summary>
        [MessageMember(VideoTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// 类别创建时间
        /// </summary>
        [MessageMember(VideoTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Convert a Message to EntityMsg
        /// </summary>
        /// <param name="message">Convert Message/DictionaryMessage</param>
        /// <returns>EntityMsg</returns>
        public new static VideoCategoryMessage Convert(Message message)
        {
            // This class is internal, so only code in the same assembly can build or convert it.
            // VideoCategoryMessage2 is the public form and adds IsSelected.
            return ConvertToMessage<VideoCategoryMessage>(message);
        }
    }
}
