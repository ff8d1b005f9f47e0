/*
 * Carries one terminal's details as a dictionary message registered under the
 * LiveTerminalInfoMessage3 class tag. Each auto-property is tied to a LiveVideoTagId key through
 * MessageMember, so the attribute decides the key and the property name does not. It repeats the
 * identity, organization, online and live-enable members of TerminalInfoMessage. It drops
 * SerialNumber and adds the merge flag, terminal and camera resolutions and RTC support, and both
 * types end with UniquedId and IsVirtualDevice. A received Message becomes this type only through
 * the static Convert, which hands the work to DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Live
{
    /// <summary>
    /// 终端信息消息
    /// </summary>
    [MessageClass(LiveVideoTagId.LiveTerminalInfoMessage3)]
    public class LiveTerminalInfoMessage3 : DictionaryMessage
    {
        /// <summary>
        /// 终端主键
        /// </summary>
        [MessageMember(LiveVideoTagId.Id)]
        public string Id
        {
            // Bound to the Id tag rather than the TerminalId tag that the open-live requests and
            // results use, so a terminal key read from here and one read from a result come from
            // different keys.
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
            // As a DateTime value type it can never be null; until assigned it holds
            // DateTime.MinValue, which a reader can tell apart from a real creation time.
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
            // A plain bool online flag, unlike the TerminalOnlineStatus enum the open-live results
            // carry under the separate TerminalOnlineStatus tag.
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
            // SupportLive is a separate flag from the two enable flags below, so a terminal can
            // report live support while both the terminal and camera live features are disabled.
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
            // The terminal and camera live flags have separate tags, so the terminal's own stream
            // and its camera stream are reported independently; the open-live results use the same
            // two tags.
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
        /// 是否支持混流

        /// </summary>

        [MessageMember(LiveVideoTagId.IsMergeChannel)]

        public bool IsMergeChannel
        {
            // The merge flag uses the IsMergeChannel tag, the same key the open-live results use
            // for it.
            get;
            set;
        }

        /// <summary>
        /// 本机视频宽度
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalWidth)]
        public int TerminalWidth { get; set; }

        /// <summary>
        /// 本机视频高度
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalHeight)]
        public int TerminalHeight { get; set; }

        /// <summary>
        /// 摄像头宽度

        /// </summary>
        [MessageMember(LiveVideoTagId.CameraWidth)]
        public int CameraWidth { get; set; }

        /// <summary>
        /// 摄像头高度

        /// </summary>
        [MessageMember(LiveVideoTagId.CameraHeight)]
        public int CameraHeight { get; set; }

        /// <summary>
        /// 是否支持RTC视频通话
        /// </summary>
        [MessageMember(LiveVideoTagId.IsSupportRtc)]
        public bool IsSupportRtc { get; set; }

        // Members the newer client reads.
        [MessageMember(LiveVideoTagId.UniquedId)]
        public string UniquedId { get; set; }

        /// <summary>
        /// Shares its tag with the matching member of TerminalInfoMessage, so both terminal shapes
        /// expose this flag under one key; as a bool it reads false until assigned.
        /// </summary>
        [MessageMember(LiveVideoTagId.IsVirtualDevice)]
        public bool IsVirtualDevice { get; set; }

        /// <summary>
        /// 转换构造函数
        /// </summary>
        public static LiveTerminalInfoMessage3 Convert(Message message)
        {
            // The type argument must name this class so that the returned object has the declared
            // return type; the widths and heights above are plain ints with no range check and
            // read 0 until assigned.
            return DictionaryMessage.ConvertToMessage<LiveTerminalInfoMessage3>(message);
        }
    }
}
