/*
 * Reply to a single-video lookup, registered under the FindVideoResult tag. Each property carries
 * a VideoTagId that binds it to a message field; PosterToken, for example, is bound to the
 * VideoPoster tag. Next to the scalar details sit two lists, the user entries and the linked
 * courses. Convert turns a received Message into this typed result.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 视频响应.
    /// </summary>
    [MessageClass(VideoTagId.FindVideoResult)]
    public class FindVideoResult : DictionaryMessage
    {
        /// <summary>
        /// 视频Id.
        /// </summary>
        [MessageMember(VideoTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 标题.
        /// </summary>
        [MessageMember(VideoTagId.Title)]
        public string Title { get; set; }

        /// <summary>
        /// 封面图片token.
        /// </summary>
        [MessageMember(VideoTagId.VideoPoster)]
        public string PosterToken { get; set; }

        /// <summary>
        /// 描述.
        /// </summary>
        [MessageMember(VideoTagId.Description)]
        public string Description { get; set; }

        /// <summary>
        /// 视频权限.
        /// </summary>
        [MessageMember(VideoTagId.VideoPermissions)]
        public VideoPermissions Permissions { get; set; }

        /// <summary>
        /// 用户列表
        /// </summary>
        [MessageListMember(VideoTagId.UploadVideoUserInfoMessages, VideoTagId.UploadVideoUserInfoMessage)]
        public IReadOnlyList<UploadVideoUserInfoMessage> UserInfos { get; set; }

        /// <summary>
        /// 课程消息类
        /// </summary>
        [MessageListMember(VideoTagId.UploadVideoLinkCourseMessages, VideoTagId.UploadVideoLinkCourseInfoMessage)]
        public IReadOnlyList<UploadVideoLinkCourseInfoMessage> Courses { get; set; }

        /// <summary>
        /// Convert a Message to EntityMsg
        /// </summary>
        /// <param name="message">Convert Message/DictionaryMessage</param>
        /// <returns>EntityMsg</returns>
        public new static FindVideoResult Convert(Message message)
        {
            // Calls the generic ConvertToMessage with this class as the type argument. Because of
            // the `new` modifier, this static Convert hides the inherited one, so
            // FindVideoResult.Convert returns a FindVideoResult rather than the base type and
            // callers need no cast.
            return ConvertToMessage<FindVideoResult>(message);
        }
    }
}
