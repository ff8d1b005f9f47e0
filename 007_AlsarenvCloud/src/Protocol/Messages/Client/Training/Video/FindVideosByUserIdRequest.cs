using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 根据用户ID查找视频请求.
    /// </summary>
    [MessageClass(VideoTagId.FindVideosByUserIdRequest)]
    class FindVideosByUserIdRequest : ClientRequestMessage
    {
        /// <summary>
        /// 用户ID.
        /// </summary>
        [MessageMember(VideoTagId.UserId)]
        public string UserId { get; set; }

        /// <summary>
        /// 视频筛选信息
        /// </summary>
        [MessageMember(VideoTagId.VideoFilter)]
        public FindVideoFilterMessage VideoFilter { get; set; }
       
        /// <summary>
        /// Convert a Message to EntityMsg
        /// </summary>
        /// <param name="message">Convert Message/DictionaryMessage</param>
        /// <returns>EntityMsg</returns>
        public new static FindVideosByUserIdRequest Convert(Message message)
        {
            // Converts a generic request. VideoFilter may be left unset, and the code gives no
            // default paging for that case.
            return ConvertToMessage<FindVideosByUserIdRequest>(message);
        }
    }
}
