/*
 * Asks for the video storage provider and its settings. It has no members of its own beyond what
 * ClientRequestMessage supplies.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 获取视频存储提供方式及信息请求消息
    /// </summary>
    [MessageClass(VideoTagId.GetUploadVideoSettingRequest)]
    public class GetUploadVideoSettingRequest : ClientRequestMessage
    {
        public new static GetUploadVideoSettingRequest Convert(Message message)
        {
            return ConvertToMessage<GetUploadVideoSettingRequest>(message);
        }
    }
}
