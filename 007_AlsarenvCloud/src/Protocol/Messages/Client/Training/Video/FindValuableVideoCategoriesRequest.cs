using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 根据用户Id查找可用类别请求.
    /// </summary>
    [MessageClass(VideoTagId.FindValuableVideoCategoriesRequest)]
    class FindValuableVideoCategoriesRequest : DictionaryMessage
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        [MessageMember(VideoTagId.UserId)]
        public string UserId { get; set; }

        /// <summary>
        /// Convert a Message to EntityMsg
        /// </summary>
        /// <param name="message">Convert Message/DictionaryMessage</param>
        /// <returns>EntityMsg</returns>
        public new static FindValuableVideoCategoriesRequest Convert(Message message)
        {
            // Converts a generic message. The user id decides which categories come back.
            return ConvertToMessage<FindValuableVideoCategoriesRequest>(message);
        }
    }
}
