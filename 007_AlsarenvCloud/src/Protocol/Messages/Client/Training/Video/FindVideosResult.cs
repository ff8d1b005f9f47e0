/*
 * Returns the found videos as a read-only list of UploadVideoMessage, tagged exactly as in
 * FindVideosByUserIdResult but without a user id.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 查询视频
    /// </summary>
    [MessageClass(VideoTagId.FindVideosResult)]
    public class FindVideosResult: DictionaryMessage
    {
        /// <summary>
        /// 视频信息列表
        /// </summary>
        [MessageListMember(VideoTagId.UploadVideoMessages, VideoTagId.UploadVideoMessage)]
        public IReadOnlyList<UploadVideoMessage> VideoMessages { get; set; }


        /// <summary>
        /// Hides the base Convert to return this result type.
        /// </summary>
        public new static FindVideosResult Convert(Message message)
        {
            return ConvertToMessage<FindVideosResult>(message);
        }
    }
}
