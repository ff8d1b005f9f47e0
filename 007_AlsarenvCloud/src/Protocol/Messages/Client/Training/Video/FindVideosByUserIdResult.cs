/*
 * Returns the videos found for one user: the user id, plus a read-only list of UploadVideoMessage
 * entries under the same list and item tags that FindVideosResult uses.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 根据用户查询视频结果
    /// </summary>
    [MessageClass(VideoTagId.FindVideosByUserIdResult)]
    public class FindVideosByUserIdResult : DictionaryMessage
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        [MessageMember(VideoTagId.UserId)]
        public string UserId { set; get; }


        /// <summary>
        /// 视频视频消息列表
        /// </summary>
        [MessageListMember(VideoTagId.UploadVideoMessages, VideoTagId.UploadVideoMessage)]
        public IReadOnlyList<UploadVideoMessage> VideoInfos { get; set; }

        /// <summary>
        /// Hides the base Convert to return this result type.
        /// </summary>
        public new static FindVideosByUserIdResult Convert(Message message)
        {
            return ConvertToMessage<FindVideosByUserIdResult>(message);
        }
    }
}
