using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 查找全部类别请求
    /// </summary>
    [MessageClass(VideoTagId.FindAllVideoCategoriesRequest)]
    class FindAllVideoCategoriesRequest : DictionaryMessage
    {
        /// <summary>
        /// Convert a Message to EntityMsg
        /// </summary>
        /// <param name="message">Convert Message/DictionaryMessage</param>
        /// <returns>EntityMsg</returns>
        public new static FindAllVideoCategoriesRequest Convert(Message message)
        {
            // The request has no fields, so its class tag alone picks the query.
            return ConvertToMessage<FindAllVideoCategoriesRequest>(message);
        }
    }
}
