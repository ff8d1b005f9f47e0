/*
 * Client request that uploads one video with its details, registered under the UploadVideoRequest3
 * tag and derived from ClientRequestMessage. It matches UploadVideoRequest2 in its scalar fields,
 * category ids, CurrencyType and Price. In place of the separate viewer-id and course lists, it
 * has one list of UploadVideoLinkItemInfoMessage entries, each holding an Id, a Name and a
 * VideoLinkItemType. That list sits under the UploadVideoLinkItemInfoMessages container tag, and
 * each element is tagged UploadVideoLinkItemInfoMessage. Convert turns a received Message into
 * this typed request.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// 只上传视频请求.
    /// </summary>
    [MessageClass(VideoTagId.UploadVideoRequest3)]
    public class UploadVideoRequest3 : ClientRequestMessage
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
        /// 条目信息
        /// </summary>
        [MessageListMember(VideoTagId.UploadVideoLinkItemInfoMessages, VideoTagId.UploadVideoLinkItemInfoMessage)]
        public IReadOnlyList<UploadVideoLinkItemInfoMessage> VideoLinkItemInfoMessages { get; set; }

        /// <summary>
        /// 视频类别ID列表
        /// </summary>
        [MessageListMember(VideoTagId.VideoCategories, VideoTagId.Id)]
        public IReadOnlyList<string> VideoCategoryIds { get; set; }

        /// <summary>
        /// 货币类型
        /// </summary>
        [MessageMember(VideoTagId.CurrencyType)]
        public CurrencyType CurrencyType { get; set; }

        /// <summary>
        /// 付费视频价格
        /// </summary>
        [MessageMember(VideoTagId.Price)]
        public float Price { get; set; }

        /// <summary>
        /// Convert a Message to EntityMsg
        /// </summary>
        /// <param name="message">Convert Message/DictionaryMessage</param>
        /// <returns>EntityMsg</returns>
        public new static UploadVideoRequest3 Convert(Message message)
        {
            // Calls ConvertToMessage with UploadVideoRequest3 as the type argument. Because this
            // Convert is static and marked `new`, it hides the base version, and callers must name
            // UploadVideoRequest3 to get this typed result. VideoCategoryIds elements are nested
            // under the VideoCategories container and carry the same VideoTagId.Id tag as the
            // request's own Id.
            return ConvertToMessage<UploadVideoRequest3>(message);
        }
    }
}
