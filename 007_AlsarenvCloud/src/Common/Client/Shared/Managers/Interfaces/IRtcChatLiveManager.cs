/*
 * Declares the internal manager for RTC chat and terminal live sessions. Chats are requested,
 * joined, rejected and exited by room id. A terminal live stream is requested by room, terminal
 * and message id. Interactive board data is sent to, and cleared for, lists of user ids. Incoming
 * state arrives through events, including chat requests, join and reject notices, disconnection,
 * busy peers and board data.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    internal interface IRtcChatLiveManager : IClientManager
    {
        event EventHandler TerminalIsLivingInOtherRoom;
        event EventHandler<string> OtherIsBusy;
        event EventHandler<CollectionChangedArgs<ChatVideo>> ChatVideoCollectionChanged;
        event EventHandler<ChatInitiatorInfo> ChatRequestArrived;
        event EventHandler<ChatSubscriberInfo> JoinChatNotifyArrived;
        event EventHandler<DisconnectedType> Disconnected;
        event EventHandler<ChatSubscriberInfo> RejectChatNotifyArrived;
        event EventHandler<RtcTerminalOccupiedInfo> RtmpReplaced;
        event EventHandler<RefreshStatusInfo> RefreshStatusChanged;

        IReadOnlyList<ChatVideo> ChatVideos { get; }

        /// <summary>
        /// Both calls return a bool, and onlyAudio is false when it is omitted.
        /// </summary>
        bool RequestChat(string roomId, string recipientId, bool onlyAudio = false);
        bool JoinChat(string roomId, string initiatorId, bool onlyAudio = false);
        void RejectChat(string roomId);
        /// <summary>
        /// exitTerminal defaults to true, so a call that passes only the caller description passes
        /// true for it.
        /// </summary>
        void ExitChat(string callerDescription, bool exitTerminal = true);

        void RequestTerminalLive(string roomId, string terminalId, string messageId, bool isRetry = false, bool isRemoteDiagnosis = false);
        string CurrentLivingTableId { get; set; }
        string TerminalLiveMessageId { get; set; }
        TerminalInfo TerminalInfo { get; set; }

        /// <summary>
        /// Task is fully qualified because System.Threading.Tasks is not imported in this file.
        /// </summary>
        System.Threading.Tasks.Task CloseTerminalChatVideo();

        event EventHandler<InteractiveBoardInfo> InteractiveBoardInfoArrived;
        event EventHandler<string> ClearInteractiveBoardArrived;

        /// <summary>
        /// Unlike the read-only ChatVideos, this is a mutable List, so anyone holding it can add or
        /// remove entries.
        /// </summary>
        List<InteractiveBoardInfo> InteractiveBoards { get; }

        void UpdateChatVideoDescription(LocalChatTable localChatTable);

        bool RequestRemoteDiagnosisChat(string roomId, string recipientId, string terminalId);

        void SendMyInteractiveBoardData(List<string> userIds, string chatSubscriberId, string jsonData);

        void ClearInteractiveBoardData(List<string> userIds, string chatSubscriberId);

        InteractiveBoardInfo GetInteractiveBoardInfo(string subscriberId, string chatSubscriberId);

        string GetLivingTerminalId();
    }
}
