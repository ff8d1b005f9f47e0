using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 视频筛选
    /// </summary>
    [MessageClass(VideoTagId.VideoFilter)]
   public class FindVideoFilterMessage : DictionaryMessage
    {

        /// <summary>
        ///关键字.
        /// </summary>
        [MessageMember(VideoTagId.Keyword)]
        public string Keyword { get; set; }

        /// <summary>
        ///页码。
        /// </summary>
        [MessageMember(VideoTagId.PageIndex)]
        public int PageIndex { get; set; }

        /// <summary>
        ///每页条数。
        /// </summary>
        [MessageMember(VideoTagId.PageSize)]
        public int PageSize { get; set; }
        /// <summary>
        /// Convert a Message to EntityMsg
        /// </summary>
        /// <param name="message">Convert Message/DictionaryMessage</param>
        /// <returns>EntityMsg</returns>
        public new static FindVideoFilterMessage Convert(Message message)
        {
            // Converts a generic message into a filter. The code does not show whether PageIndex
            // starts at zero or at one, so match it to the server. A PageSize of zero is passed on
            // without any check.
            return ConvertToMessage<FindVideoFilterMessage>(message);
        }
    }
}
