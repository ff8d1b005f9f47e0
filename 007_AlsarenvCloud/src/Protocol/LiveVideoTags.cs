/*
 * Defines LiveVideoTag, which turns a LiveVideoTagId into a MessageTag by passing the id's integer
 * value, its enum member name and a TransferType to the base constructor. LiveVideoTags builds one
 * shared LiveVideoTag per live-video message element, such as terminal search, opening and closing
 * video, online status, terminal detail and channel status. InitializeTags must be called before
 * any property is read, since each property is null until then. The _initialized flag makes later
 * calls no-ops, so the same objects are kept for the life of the process. Unlike the other tag
 * classes, these properties are typed as LiveVideoTag, not MessageTag.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
    // A tag means a element(name, type) in a message
    class LiveVideoTag : MessageTag
    {
        /// <summary>
        /// The name comes from the enum, not from the property that holds the tag. For example,
        /// LiveVideoTagId.TerminalId gives the numeric value of that member together with the
        /// string "TerminalId". The TransferType is passed through unchanged.
        /// </summary>
        public LiveVideoTag(LiveVideoTagId id, TransferType type)
            : base((int)id, id.ToString(), type)
        { }
    }

    /// <summary>
    /// Holds static tag instances that are assigned once and then read by any code building or
    /// parsing live-video messages.
    /// </summary>
    class LiveVideoTags
    {
        /// <summary>
        /// Set only after every property below has been assigned, so a true value means the whole
        /// set is ready.
        /// </summary>
        static bool _initialized = false;

        // Initialize tags, can't set value directly in the declaration since the
        // value is not eorking in Win8/WP
        public static void InitializeTags()
        {
            // This guard keeps existing tag objects on repeated calls. Without it, each call would
            // swap every property for a fresh instance.
            if (_initialized == false)
            {
                FindTerminalsRequest = new LiveVideoTag(LiveVideoTagId.FindTerminalsRequest, TransferType.Dictionary);
                FindTerminalsResult = new LiveVideoTag(LiveVideoTagId.FindTerminalsResult, TransferType.Dictionary);
                TerminalInfoMessage = new LiveVideoTag(LiveVideoTagId.TerminalInfoMessage, TransferType.Dictionary);
                ChannelInfoMessage = new LiveVideoTag(LiveVideoTagId.ChannelInfoMessage, TransferType.Dictionary);
                // Here the property name and the enum member differ. OpenVideoRequest is built
                // from LiveVideoTagId.OpenVideo, so its name string is "OpenVideo", not
                // "OpenVideoRequest".
                OpenVideoRequest = new LiveVideoTag(LiveVideoTagId.OpenVideo, TransferType.Dictionary);
                VideoInfoNotification = new LiveVideoTag(LiveVideoTagId.VideoInfoNotification, TransferType.Dictionary);
                // CloseVideoRequest is likewise named "CloseVideo" after its enum member.
                CloseVideoRequest = new LiveVideoTag(LiveVideoTagId.CloseVideo, TransferType.Dictionary);
                CloseVideoResult = new LiveVideoTag(LiveVideoTagId.CloseVideoResult, TransferType.Dictionary);

                UserId = new LiveVideoTag(LiveVideoTagId.UserId, TransferType.String);
                FindString = new LiveVideoTag(LiveVideoTagId.FindString, TransferType.String);
                TerminalId = new LiveVideoTag(LiveVideoTagId.TerminalId, TransferType.String);
                ChannelId = new LiveVideoTag(LiveVideoTagId.ChannelId, TransferType.String);
                // The three status tags carry Integer values. They are separate from the
                // Dictionary messages they travel in.
                OpenVideoStatus = new LiveVideoTag(LiveVideoTagId.OpenVideoStatus, TransferType.Integer);
                StartPushStreamStatus = new LiveVideoTag(LiveVideoTagId.StartPushStreamStatus, TransferType.Integer);
                StopPushStreamStatus = new LiveVideoTag(LiveVideoTagId.StopPushStreamStatus, TransferType.Integer);

                // Terminals is a List, while Id through Description are single-valued tags, String
                // apart from CreateTime as DateTime and IsDeleted as Bool.
                Terminals = new LiveVideoTag(LiveVideoTagId.Terminals, TransferType.List);
                Id = new LiveVideoTag(LiveVideoTagId.Id, TransferType.String);
                CreateTime = new LiveVideoTag(LiveVideoTagId.CreateTime, TransferType.DateTime);
                IsDeleted = new LiveVideoTag(LiveVideoTagId.IsDeleted, TransferType.Bool);
                Url = new LiveVideoTag(LiveVideoTagId.Url, TransferType.String);
                SerialNumber = new LiveVideoTag(LiveVideoTagId.SerialNumber, TransferType.String);
                Description = new LiveVideoTag(LiveVideoTagId.Description, TransferType.String);
                TerminalIsOnline = new LiveVideoTag(LiveVideoTagId.TerminalIsOnline, TransferType.Bool);
                CheckTerminalOnlineStatusRequest = new LiveVideoTag(LiveVideoTagId.CheckTerminalOnlineStatusRequest, TransferType.Dictionary);
                CheckTerminalOnlineStatusResult = new LiveVideoTag(LiveVideoTagId.CheckTerminalOnlineStatusResult, TransferType.Dictionary);
                // TerminalOnlineStatus is Integer, whereas TerminalIsOnline above is Bool. Both
                // exist as separate tags with their own ids.
                TerminalOnlineStatus = new LiveVideoTag(LiveVideoTagId.TerminalOnlineStatus, TransferType.Integer);
                PushOpenVideoFailedNotification = new LiveVideoTag(LiveVideoTagId.PushOpenVideoFailedNotification, TransferType.Dictionary);
                FindTerminalDetailRequest = new LiveVideoTag(LiveVideoTagId.FindTerminalDetailRequest, TransferType.Dictionary);
                FindTerminalDetailResult = new LiveVideoTag(LiveVideoTagId.FindTerminalDetailResult, TransferType.Dictionary);
                // This FileToken is a separate object from DisplayTags.FileToken. It is built from
                // LiveVideoTagId rather than DisplayTagId.
                FileToken = new LiveVideoTag(LiveVideoTagId.FileToken, TransferType.String);

                TerminalName = new LiveVideoTag(LiveVideoTagId.TerminalName, TransferType.String);
                TerminalModel = new LiveVideoTag(LiveVideoTagId.TerminalModel, TransferType.String);
                TerminalDescription = new LiveVideoTag(LiveVideoTagId.TerminalDescription, TransferType.String);
                OrganizationDescription = new LiveVideoTag(LiveVideoTagId.OrganizationDescription, TransferType.String);
                OrganizationName = new LiveVideoTag(LiveVideoTagId.OrganizationName, TransferType.String);
                OrganizationId = new LiveVideoTag(LiveVideoTagId.OrganizationId, TransferType.String);
                CityName = new LiveVideoTag(LiveVideoTagId.CityName, TransferType.String);
                ProvinceName = new LiveVideoTag(LiveVideoTagId.ProvinceName, TransferType.String);
                CreatorUserId = new LiveVideoTag(LiveVideoTagId.CreatorUserId, TransferType.String);
                SupportLive = new LiveVideoTag(LiveVideoTagId.SupportLive, TransferType.Bool);
                CameraHasOpenedNotification = new LiveVideoTag(LiveVideoTagId.CameraHasOpenedNotification, TransferType.Dictionary);
                // ChannelDescription is Integer-typed, unlike TerminalDescription and
                // OrganizationDescription, which are String.
                ChannelDescription = new LiveVideoTag(LiveVideoTagId.ChannelDescription, TransferType.Integer);
                Channels = new LiveVideoTag(LiveVideoTagId.Channels, TransferType.List);

                VideoStatusMessage = new LiveVideoTag(LiveVideoTagId.VideoStatusMessage, TransferType.Dictionary);
                // VideoStatusMessages is a List, while VideoStatusMessage is a Dictionary, so the
                // single and plural forms have different value shapes.
                VideoStatusMessages = new LiveVideoTag(LiveVideoTagId.VideoStatusMessages, TransferType.List);

                // This LoginSource is built from LiveVideoTagId and is a different object from
                // LoginTags.LoginSource.
                LoginSource = new LiveVideoTag(LiveVideoTagId.LoginSource, TransferType.Integer);

                _initialized = true;
            }
        }
        
        // find terminals
        public static LiveVideoTag FindTerminalsRequest { get; private set; }
        /// <summary>
        /// Each property is null until InitializeTags has run, and only this class can assign it.
        /// </summary>
        public static LiveVideoTag FindTerminalsResult { get; private set; }
        public static LiveVideoTag TerminalInfoMessage { get; private set; }
        public static LiveVideoTag ChannelInfoMessage { get; private set; }

        // open video
        public static LiveVideoTag OpenVideoRequest { get; private set; }

        // 开启视频成功之后，播放端将获得一个tunnel token;
        // 此功能将生成一个VideoInfo对象，并通知拉发流端开始推视频流或者关闭推视频流
        public static LiveVideoTag VideoInfoNotification { get; private set; }
        /// <summary>
        /// Reading CloseVideoRequest gives a tag whose name string is "CloseVideo", because the
        /// name comes from the enum member.
        /// </summary>
        public static LiveVideoTag CloseVideoRequest { get; private set; }
        public static LiveVideoTag CloseVideoResult { get; private set; }

        // request element
        public static LiveVideoTag UserId { get; private set; }
        public static LiveVideoTag FindString { get; private set; }
        public static LiveVideoTag TerminalId { get; private set; }
        public static LiveVideoTag ChannelId { get; private set; }
        public static LiveVideoTag OpenVideoStatus { get; private set; }

        // response element
        public static LiveVideoTag StartPushStreamStatus { get; private set; }
        public static LiveVideoTag StopPushStreamStatus { get; private set; }

        /// <summary>
        /// The list-typed Terminals tag comes before the single-valued tags Id through Description.
        /// </summary>
        public static LiveVideoTag Terminals { get; private set; }
        public static LiveVideoTag Id { get; private set; }
        public static LiveVideoTag CreateTime { get; private set; }
        public static LiveVideoTag IsDeleted { get; private set; }
        public static LiveVideoTag Url { get; private set; }
        public static LiveVideoTag SerialNumber { get; private set; }
        public static LiveVideoTag Description { get; private set; }

        // get terminal online status
        public static LiveVideoTag TerminalIsOnline { get; private set; }
        public static LiveVideoTag CheckTerminalOnlineStatusRequest { get; private set; }
        public static LiveVideoTag CheckTerminalOnlineStatusResult { get; private set; }
        /// <summary>
        /// This Integer tag is listed next to the Bool TerminalIsOnline, and the two are not
        /// interchangeable.
        /// </summary>
        public static LiveVideoTag TerminalOnlineStatus { get; private set; }

        // 开启视频失败时，拉流端会发出通知
        public static LiveVideoTag PushOpenVideoFailedNotification { get; private set; }

        // find terminal detail
        public static LiveVideoTag FindTerminalDetailRequest { get; private set; }
        public static LiveVideoTag FindTerminalDetailResult { get; private set; }

        // find terminal detail, terminal and channel info
        public static LiveVideoTag FileToken { get; private set; }
        public static LiveVideoTag TerminalName { get; private set; }
        public static LiveVideoTag TerminalModel { get; private set; }
        public static LiveVideoTag TerminalDescription { get; private set; }
        public static LiveVideoTag OrganizationDescription { get; private set; }
        public static LiveVideoTag OrganizationName { get; private set; }
        public static LiveVideoTag OrganizationId { get; private set; }
        public static LiveVideoTag CityName { get; private set; }
        public static LiveVideoTag ProvinceName { get; private set; }
        public static LiveVideoTag CreatorUserId { get; private set; }
        public static LiveVideoTag SupportLive { get; private set; }

        // 开启视频之后add
        public static LiveVideoTag CameraHasOpenedNotification { get; private set; }

        // 通道状态: 1:Online, 2:Offline, 3:Live
        public static LiveVideoTag ChannelDescription { get; private set; }
        /// <summary>
        /// Channels is List-typed, and the tags above, from TerminalName to SupportLive, are single
        /// values.
        /// </summary>
        public static LiveVideoTag Channels { get; private set; }

        public static LiveVideoTag VideoStatusMessage { get; private set; }
        /// <summary>
        /// This plural tag is a List, while VideoStatusMessage is a Dictionary.
        /// </summary>
        public static LiveVideoTag VideoStatusMessages { get; private set; }

        // 登录来源来源LoginSource：1 手机 ，2 Ipad，3 PC
        public static LiveVideoTag LoginSource { get; private set; }
    }
}
