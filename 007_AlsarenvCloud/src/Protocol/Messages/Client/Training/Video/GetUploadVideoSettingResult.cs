/*
 * Answers the upload-setting request with a storage provider string and a settings string which,
 * per its comment, holds interface parameters as JSON for the receiver to parse. Like the request,
 * it derives from ClientRequestMessage.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 获取视频存储提供方式及信息结果消息
    /// </summary>
    [MessageClass(VideoTagId.GetUploadVideoSettingResult)]
    public class GetUploadVideoSettingResult : ClientRequestMessage
    {
        /// <summary>
        /// 存储提供方式
        /// </summary>
        [MessageMember(VideoTagId.StorageProvide)]
        public string StorageProvide { get; set; }

        /// <summary>
        /// 接口参数信息,json格式
        /// </summary>
        [MessageMember(VideoTagId.SettingInfo)]
        public string SettingInfo { get; set; }

        public new static GetUploadVideoSettingResult Convert(Message message)
        {
            return ConvertToMessage<GetUploadVideoSettingResult>(message);
        }
    }
}
