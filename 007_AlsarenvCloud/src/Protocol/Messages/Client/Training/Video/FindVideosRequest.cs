/*
 * Asks for videos matching one FindVideoFilterMessage, carried under VideoTagId.VideoFilter.
 * FindVideosResult carries the matches.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 查询视频请求消息
    /// </summary>
    [MessageClass(VideoTagId.FindVideosRequest)]
    public class FindVideosRequest : ClientRequestMessage
    {
        /// <summary>
        /// 视频筛选条件
        /// </summary>
        [MessageMember(VideoTagId.VideoFilter)]
        public FindVideoFilterMessage VideoFilter { get; set; }


        /// <summary>
        /// Hides the base Convert to return this request type.
        /// </summary>
        public new static FindVideosRequest Convert(Message message)
        {
            return ConvertToMessage<FindVideosRequest>(message);
        }
    }
}
