/*
 * Names one course that a video is linked to, by id and name. UploadVideoMessage carries a
 * read-only list of these in its Courses member.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 上传视频关联课程信息消息
    /// </summary>
    [MessageClass(VideoTagId.UploadVideoLinkCourseInfoMessage)]
    public class UploadVideoLinkCourseInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// 课程ID
        /// </summary>
        [MessageMember(VideoTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 课程名称
        /// </summary>
        [MessageMember(VideoTagId.Name)]
        public string Name { get; set; }


        /// <summary>
        /// Uses the same Id and Name tags as UploadVideoUserInfoMessage, so only the class tag
        /// separates a course entry from a user entry.
        /// </summary>
        public new static UploadVideoLinkCourseInfoMessage Convert(Message message)
        {
            return ConvertToMessage<UploadVideoLinkCourseInfoMessage>(message);
        }
    }
}
