/*
 * Replies to an add-video request with the video id. The class is internal, so only its own
 * assembly can name it.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 添加视频消息
    /// </summary>
    [MessageClass(VideoTagId.AddVideoResult)]
    internal class UploadVideoResult : DictionaryMessage
    {
        /// <summary>
        /// 视频Id
        /// </summary>
        [MessageMember(VideoTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// Hides the base Convert to return this result type.
        /// </summary>
        public new static UploadVideoResult Convert(Message message)
        {
            return ConvertToMessage<UploadVideoResult>(message);
        }
    }
}
