/*
 * Asks to delete one video by its id, sent under VideoTagId.Id.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 删除视频请求消息
    /// </summary>
    [MessageClass(VideoTagId.RemoveVideoRequest)]
    public class RemoveVideoRequest : ClientRequestMessage
    {
        /// <summary>
        /// 视频ID
        /// </summary>
        [MessageMember(VideoTagId.Id)]
        public string Id { get; set; }
        /// <summary>
        /// Hides the base Convert to return this request type.
        /// </summary>
        public new static RemoveVideoRequest Convert(Message message)
        {
            return ConvertToMessage<RemoveVideoRequest>(message);
        }
    }
}
