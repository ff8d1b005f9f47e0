/*
 * Sends a video to be added: a video id plus the full UploadVideoMessage, whose own Id uses the
 * same VideoTagId.Id tag one level down. Its class tag is AddVideoRequest, not a tag named after
 * the class.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 添加视频请求消息
    /// </summary>
    [MessageClass(VideoTagId.AddVideoRequest)]
    public class UploadVideoRequest : ClientRequestMessage
    {
        /// <summary>
        /// 视频ID
        /// </summary>
        [MessageMember(VideoTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 上传的视频信息
        /// </summary>
        [MessageMember(VideoTagId.UploadVideoMessage)]
        public UploadVideoMessage UploadVideoInfo { get; set; }

        /// <summary>
        /// Hides the base Convert to return this request type.
        /// </summary>
        public new static UploadVideoRequest Convert(Message message)
        {
            return ConvertToMessage<UploadVideoRequest>(message);
        }

    }
}
