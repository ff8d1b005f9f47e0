/*
 * Names one user by id and name. It uses the same Id and Name tags as
 * UploadVideoLinkCourseInfoMessage and differs only in its class tag.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 用户信息消息
    /// </summary>
    [MessageClass(VideoTagId.UploadVideoUserInfoMessage)]
    public class UploadVideoUserInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        [MessageMember(VideoTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 用户名称
        /// </summary>
        [MessageMember(VideoTagId.Name)]
        public string Name { get; set; }


        /// <summary>
        /// Hides the base Convert to return this type.
        /// </summary>
        public new static UploadVideoUserInfoMessage Convert(Message message)
        {
            return ConvertToMessage<UploadVideoUserInfoMessage>(message);
        }
    }
}
