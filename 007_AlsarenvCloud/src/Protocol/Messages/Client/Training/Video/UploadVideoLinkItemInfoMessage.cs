using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 上传视频相关的条目信息
    /// </summary>
    [MessageClass(VideoTagId.UploadVideoLinkItemInfoMessage)]
    public class UploadVideoLinkItemInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// 条目ID
        /// </summary>
        [MessageMember(VideoTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 条目名称
        /// </summary>
        [MessageMember(VideoTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// 条目类型
        /// </summary>
        [MessageMember(VideoTagId.VideoLinkItemType)]
        public VideoLinkItemType ItemType { get; set; }

        /// <summary>
        /// Convert a Message to EntityMsg
        /// </summary>
        /// <param name="message">Convert Message/DictionaryMessage</param>
        /// <returns>EntityMsg</returns>
        public new static UploadVideoLinkItemInfoMessage Convert(Message message)
        {
            // Converts a generic message into a linked item. An item is told apart by its
            // ItemType, so the same Id may appear under more than one type.
            return ConvertToMessage<UploadVideoLinkItemInfoMessage>(message);
        }
    }
}
