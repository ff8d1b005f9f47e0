using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
   /// <summary>
   /// 上传视频请求.
   /// </summary>
     [MessageClass(VideoTagId.UploadVideoAndCategoryRequest)]
    public class UploadVideoAndCategoryRequest : ClientRequestMessage
    {

        /// <summary>
        ///视频Id.
        /// </summary>
        [MessageMember(VideoTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 上传视频和类别消息.
        /// </summary>
        [MessageMember(VideoTagId.UploadVideoAndCategoryMessage)]
        public UploadVideoAndCategoryMessage UploadVideoInfo { get; set; }

        /// <summary>
        /// Convert a Message to EntityMsg
        /// </summary>
        /// <param name="message">Convert Message/DictionaryMessage</param>
        /// <returns>EntityMsg</returns>
        public new static UploadVideoAndCategoryRequest Convert(Message message)
		{
            // The video Id appears both here and inside UploadVideoInfo under the same Id tag. The
            // code does not tie the two together, so a caller should set them to match.
            return ConvertToMessage<UploadVideoAndCategoryRequest>(message);
		}
	}
}
