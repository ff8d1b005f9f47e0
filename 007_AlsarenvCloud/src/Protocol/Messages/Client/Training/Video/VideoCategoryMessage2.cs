using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 视频类别消息体
    /// </summary>
    [MessageClass(VideoTagId.VideoCategoryMessage2)]
    public class VideoCategoryMessage2 : DictionaryMessage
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
        /// 是否被选中
        /// </summary>
        [MessageMember(VideoTagId.IsSelected)]
        public bool IsSelected { get; set; }
        /// <summary>
        /// Convert a Message to EntityMsg
        /// </summary>
        /// <param name="message">Convert Message/DictionaryMessage</param>
        /// <returns>EntityMsg</returns>
        public new static VideoCategoryMessage2 Convert(Message message)
        {
            // Converts a generic message into a category. IsSelected marks whether the category is
            // chosen; it is what sets this type apart from VideoCategoryMessage.
            return ConvertToMessage<VideoCategoryMessage2>(message);
        }
    }
}
