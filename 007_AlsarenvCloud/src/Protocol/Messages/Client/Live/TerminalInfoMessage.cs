/*
 * Terminal detail message registered under the TerminalInfoMessage class tag, with each property
 * tied to a LiveVideoTagId key through MessageMember. It shares its identity, organization, online
 * and live-enable members with LiveTerminalInfoMessage3. It adds a SerialNumber and has no merge,
 * resolution or RTC members. Convert turns a raw Message into this type through
 * DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Live
{
    /// <summary>
    /// 终端信息消息
    /// </summary>
    [MessageClass(LiveVideoTagId.TerminalInfoMessage)]
    public class TerminalInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// 终端主键
        /// </summary>
        [MessageMember(LiveVideoTagId.Id)]
        public string Id
        {
            // Keyed by the Id tag, not TerminalId, the same key LiveTerminalInfoMessage3 uses for
            // its terminal key.
            get;
            set;
        }

        /// <summary>
        /// 终端描述
        /// </summary>
        [MessageMember(LiveVideoTagId.Description)]
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        [MessageMember(LiveVideoTagId.CreateTime)]
        public DateTime CreateTime
        {
            // A DateTime value that is never null; until assigned it holds DateTime.MinValue.
            get;
            set;
        }

        /// <summary>
        /// 是否已删除
        /// </summary>
        [MessageMember(LiveVideoTagId.IsDeleted)]
        public bool IsDeleted
        {
            get;
            set;
        }

        /// <summary>
        /// 终端是否在线
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalIsOnline)]
        public bool TerminalIsOnline
        {
            // A plain bool online flag, unlike the TerminalOnlineStatus enum in the open-live
            // results.
            get;
            set;
        }

        /// <summary>
        /// 该终端所属机构的描述
        /// </summary>
        [MessageMember(LiveVideoTagId.OrganizationDescription)]
        public string OrganizationDescription
        {
            get;
            set;
        }

        /// <summary>
        /// 终端机型
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalModel)]
        public string TerminalModel
        {
            get;
            set;
        }

        /// <summary>
        /// 所属机构主键
        /// </summary>
        [MessageMember(LiveVideoTagId.OrganizationId)]
        public string OrganizationId
        {
            get;
            set;
        }

        /// <summary>
        /// 终端名
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalName)]
        public string TerminalName
        {
            get;
            set;
        }

        /// <summary>
        /// 终端文件服务令牌
        /// </summary>
        [MessageMember(LiveVideoTagId.FileToken)]
        public string FileToken
        {
            get;
            set;
        }

        /// <summary>
        /// 所属机构名
        /// </summary>
        [MessageMember(LiveVideoTagId.OrganizationName)]
        public string OrganizationName
        {
            get;
            set;
        }

        /// <summary>
        /// 创建者主键
        /// </summary>
        [MessageMember(LiveVideoTagId.CreatorUserId)]
        public string CreatorUserId
        {
            get;
            set;
        }

        /// <summary>
        /// 是否支持直播
        /// </summary>
        [MessageMember(LiveVideoTagId.SupportLive)]
        public bool SupportLive
        {
            // SupportLive and the two enable flags below are independent bools under separate
            // tags, so any combination can be reported.
            get;
            set;
        }

        /// <summary>
        /// 是否推荐为海报
        /// </summary>
        [MessageMember(LiveVideoTagId.IsRecommendedPoster)]
        public bool IsRecommendedPoster
        {
            get;
            set;
        }

        /// <summary>
        /// 本机视频直播功能是否启用
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalLiveEnabled)]
        public bool TerminalLiveEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// 摄像头视频直播功能是否启用
        /// </summary>
        [MessageMember(LiveVideoTagId.CameraLiveEnabled)]
        public bool CameraLiveEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// 序列号
        /// </summary>
        [MessageMember(LiveVideoTagId.SerialNumber)]
        public string SerialNumber
        {
            // SerialNumber appears only in this terminal shape; LiveTerminalInfoMessage3 has no
            // member under this tag.
            get;
            set;
        }

        // Newer servers also send these two; the account detail reply carries terminals in this form.
        [MessageMember(LiveVideoTagId.UniquedId)]
        public string UniquedId { get; set; }

        /// <summary>
        /// Uses the same tag as the IsVirtualDevice member of LiveTerminalInfoMessage3 and reads
        /// false until assigned.
        /// </summary>
        [MessageMember(LiveVideoTagId.IsVirtualDevice)]
        public bool IsVirtualDevice { get; set; }

        /// <summary>
        /// 转换构造函数
        /// </summary>
        public static TerminalInfoMessage Convert(Message message)
        {
            // The type argument names this class so that the converter returns a
            // TerminalInfoMessage.
            return DictionaryMessage.ConvertToMessage<TerminalInfoMessage>(message);
        }
    }
}
