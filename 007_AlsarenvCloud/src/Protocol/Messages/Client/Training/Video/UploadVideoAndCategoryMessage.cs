/*
 * Holds the full description of one uploaded video together with its category assignments, as a
 * DictionaryMessage registered under the UploadVideoAndCategoryMessage tag.
 * UploadVideoAndCategoryRequest holds it as its UploadVideoInfo member, so it travels as a child
 * of that request. Beside the scalar video fields it carries three lists: viewer user ids, linked
 * courses and category ids. Several property names differ from their tags: PosterToken is bound to
 * VideoPoster, Size to VideoSize and CreatorId to CreateUserId, so a search by tag must use the
 * tag names. Convert rebuilds an instance from a received Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 上传视频消息实体.
    /// </summary>
    [MessageClass(VideoTagId.UploadVideoAndCategoryMessage)]
    public class UploadVideoAndCategoryMessage : DictionaryMessage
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
        /// 时长.
        /// </summary>
        [MessageMember(VideoTagId.Duration)]
        public int Duration { get; set; }

        /// <summary>
        /// 大小.
        /// </summary>
        [MessageMember(VideoTagId.VideoSize)]
        public int Size { get; set; }

        /// <summary>
        /// 描述.
        /// </summary>
        [MessageMember(VideoTagId.Description)]
        public string Description { get; set; }

        /// <summary>
        /// 视频地址.
        /// </summary>
        [MessageMember(VideoTagId.VideoUrl)]
        public string Url { get; set; }

        /// <summary>
        /// 重要性.
        /// </summary>
        [MessageMember(VideoTagId.VideoImportance)]
        public VideoImportance Importance { get; set; }

        /// <summary>
        /// 创建时间.
        /// </summary>
        [MessageMember(VideoTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 更新时间.
        /// </summary>
        [MessageMember(VideoTagId.UpdateTime)]
        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// 创建者ID.
        /// </summary>
        [MessageMember(VideoTagId.CreateUserId)]
        public string CreatorId { get; set; }

        /// <summary>
        /// 视频权限.
        /// </summary>
        [MessageMember(VideoTagId.VideoPermissions)]
        public VideoPermissions Permissions { get; set; }

        /// <summary>
        /// 授权可看用户Ids.
        /// </summary>
        [MessageListMember(VideoTagId.UserIds, VideoTagId.UserId)]
        public IReadOnlyList<String> UserIds { get; set; }

        /// <summary>
        /// 课程消息类
        /// </summary>
        [MessageListMember(VideoTagId.UploadVideoLinkCourseMessages, VideoTagId.UploadVideoLinkCourseInfoMessage)]
        public IReadOnlyList<UploadVideoLinkCourseInfoMessage> Courses { get; set; }

        /// <summary>
        /// 视频类别ID列表
        /// </summary>
        [MessageListMember(VideoTagId.VideoCategories, VideoTagId.Id)]
        public IReadOnlyList<string> VideoCategoryIds { get; set; }
        /// <summary>
        /// Convert a Message to EntityMsg
        /// </summary>
        /// <param name="message">Convert Message/DictionaryMessage</param>
        /// <returns>EntityMsg</returns>
        public new static UploadVideoAndCategoryMessage Convert(Message message)
        {
            // Calls ConvertToMessage with this type as the type argument, and the hiding static
            // Convert returns an UploadVideoAndCategoryMessage directly instead of the base type.
            // Each list names a container tag and an item tag. VideoCategoryIds puts every
            // category id under the VideoCategories container with the item tag VideoTagId.Id, the
            // same tag that the top-level video Id uses. UserIds uses UserIds and UserId, and
            // Courses uses UploadVideoLinkCourseMessages and UploadVideoLinkCourseInfoMessage.
            return ConvertToMessage<UploadVideoAndCategoryMessage>(message);
        }
    }
}
