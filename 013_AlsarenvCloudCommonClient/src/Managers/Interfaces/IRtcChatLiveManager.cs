/*
 * Declares an internal contract for real-time chat and terminal live sessions. Requesting,
 * joining, rejecting and exiting chats are methods, and incoming requests, joins, rejections,
 * disconnections and interactive-board data arrive as events. ChatVideos and InteractiveBoards
 * hold the current state, and CurrentLivingTableId, TerminalLiveMessageId and TerminalInfo are
 * settable fields of the session.
 */
using System;
using System.Collections.Generic;

using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// 实时对话和直播管理类。
    /// </summary>
    internal interface IRtcChatLiveManager : IClientManager,
        IDisposable
    {
        /// <summary>
        /// A plain EventHandler with no payload.
        /// </summary>
        event EventHandler TerminalIsLivingInOtherRoom;

        event EventHandler<string> OtherIsBusy;

        /// <summary>观察当前视频聊天变化</summary>
        event EventHandler<CollectionChangedArgs<ChatVideo>> ChatVideoCollectionChanged;

        /// <summary>有聊天请求到达事件</summary>
        event EventHandler<ChatInitiatorInfo> ChatRequestArrived;

        /// <summary>有新的用户加入聊天事件</summary>
        event EventHandler<ChatSubscriberInfo> JoinChatNotifyArrived;

        /// <summary>客户端与服务器断开事件</summary>
        event EventHandler<DisconnectedType> Disconnected;

        event EventHandler<ChatSubscriberInfo> RejectChatNotifyArrived;

        event EventHandler<RtcTerminalOccupiedInfo> RtmpReplaced;

        event EventHandler<RefreshStatusInfo> RefreshStatusChanged;

        event EventHandler<InteractiveBoardInfo> InteractiveBoardInfoArrived;

        event EventHandler<string> ClearInteractiveBoardArrived;

        /// <summary>
        /// A mutable List, while ChatVideos below is read-only.
        /// </summary>
        List<InteractiveBoardInfo> InteractiveBoards { get; }

        /// <summary>获取聊天视屏列表(弹出层的)</summary>
        IReadOnlyList<ChatVideo> ChatVideos { get; }

        /// <summary>
        /// Returns bool synchronously; onlyAudio defaults to false, meaning a video chat.
        /// </summary>
        bool RequestChat(string roomId, string recipientId, bool onlyAudio = false);

        /// <summary>
        /// Takes a terminalId in addition to the room and recipient, and has no onlyAudio option.
        /// </summary>
        bool RequestRemoteDiagnosisChat(string roomId, string recipientId, string terminalId);

        bool JoinChat(string roomId, string initiatorId, bool onlyAudio = false);

        void RejectChat(string roomId);

        /// <summary>
        /// exitTerminal defaults to true, so a call with no argument uses the true path.
        /// </summary>
        void ExitChat(bool exitTerminal = true);

        /// <summary>
        /// isRetry defaults to false, so callers must pass true explicitly for a repeat attempt.
        /// </summary>
        void RequestTerminalLive(string roomId, string terminalId, string messageId, bool isRetry = false);

        string CurrentLivingTableId { get; set; }

        string TerminalLiveMessageId { get; set; }


        TerminalInfo TerminalInfo { get; set; }

        void CloseTerminalChatVideo();

        void UpdateChatVideoDescription(LocalChatTable localChatTable);

        /// <summary>
        /// Board data travels as a raw JSON string and is addressed to a list of user ids.
        /// </summary>
        void SendMyInteractiveBoardData(List<string> userIds, string chatSubscriberId, string jsonData);

        void ClearInteractiveBoardData(List<string> userIds, string chatSubscriberId);

        /// <summary>
        /// Looks up board data by the pair of subscriberId and chatSubscriberId.
        /// </summary>
        InteractiveBoardInfo GetInteractiveBoardInfo(string subscriberId, string chatSubscriberId);
    }
}
