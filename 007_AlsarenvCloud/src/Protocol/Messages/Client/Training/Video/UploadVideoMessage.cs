/*
 * Describes one uploaded video: id, title, poster token, duration, description, storage URL,
 * importance, creation and update times, creator id and access permissions, plus lists of user ids
 * and linked courses. Every property is paired with a VideoTagId tag by attribute. PosterToken is
 * bound to VideoPoster and CreatorId to CreateUserId, so property and tag names differ there. It
 * is the item type of the video lists in FindVideosResult and FindVideosByUserIdResult, and the
 * payload of UploadVideoRequest.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 上传视频信息消息
    /// </summary>
    [MessageClass(VideoTagId.UploadVideoMessage)]
    public class UploadVideoMessage : DictionaryMessage
    {
        /// <summary>
        /// 视频ID
        /// </summary>
        [MessageMember(VideoTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 视频标题
        /// </summary>
        [MessageMember(VideoTagId.Title)]
        public string Title { get; set; }

        /// <summary>
        /// 视频封面视频标识
        /// </summary>
        [MessageMember(VideoTagId.VideoPoster)]
        public string PosterToken { get; set; }

        /// <summary>
        /// 视频时长（单位：毫秒）
        /// </summary>
        [MessageMember(VideoTagId.Duration)]
        public int Duration { get; set; }

        /// <summary>
        /// 视频描述信息
        /// </summary>
        [MessageMember(VideoTagId.Description)]
        public string Description { get; set; }

        /// <summary>
        /// 视频存储 Url
        /// </summary>
        [MessageMember(VideoTagId.VideoUrl)]
        public string Url { get; set; }

        /// <summary>
        /// 视频重要性
        /// </summary>
        [MessageMember(VideoTagId.VideoImportance)]
        public VideoImportance Importance { get; set; }

        /// <summary>
        /// 视频创建时间
        /// </summary>
        [MessageMember(VideoTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 视频修改时间
        /// </summary>
        [MessageMember(VideoTagId.UpdateTime)]
        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// 视频创建者Id
        /// </summary>
        [MessageMember(VideoTagId.CreateUserId)]
        public string CreatorId { get; set; }

        /// <summary>
        /// 视频访问权限
        /// </summary>
        [MessageMember(VideoTagId.VideoPermissions)]
        public VideoPermissions Permissions { get; set; }

        /// <summary>
        /// 用户ID列表
        /// </summary>
        [MessageListMember(VideoTagId.UserIds, VideoTagId.UserId)]
        public IReadOnlyList<string> UserIds { get; set; }

        /// <summary>
        /// 课程信息列表
        /// </summary>
        [MessageListMember(VideoTagId.UploadVideoLinkCourseMessages, VideoTagId.UploadVideoLinkCourseInfoMessage)]
        public IReadOnlyList<UploadVideoLinkCourseInfoMessage> Courses { get; set; }

        /// <summary>
        /// Hides the base Convert to return this type. Duration is an int in milliseconds, so its
        /// largest value, 2,147,483,647 ms, is about 596.5 hours or 24.8 days, and a longer video
        /// cannot be represented.
        /// </summary>
        public new static UploadVideoMessage Convert(Message message)
        {
            return ConvertToMessage<UploadVideoMessage>(message);
        }
    }
}
