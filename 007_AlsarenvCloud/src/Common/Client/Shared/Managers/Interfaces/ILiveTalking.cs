/*
 * Declares the live talking feature. It starts, accepts, rejects and cancels talks by chat table
 * id, checks the live protocol for a recipient, creates a ClientLeaf for live talking, and sends
 * or clears interactive board data. Incoming notices arrive as events: chat requests, join and
 * reject notices, replacement, disconnections and board updates.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.vCloud.Common.Client.Shared.Managers.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface ILiveTalking : IFeature
    {
        event EventHandler<string> TerminalIsLivingInOtherRoom;

        event EventHandler<DisconnectedType> Disconnected;

        /// <summary>
        /// 收到加入聊天通知事件
        /// </summary>
        event EventHandler<ChatSubscriberInfo> JoinChatNotifyArrived;

        /// <summary>
        ///  收到聊天请求事件
        /// </summary>
        event EventHandler<ChatInitiatorInfo> ChatRequestArrived;

        /// <summary>
        /// 收到拒绝聊天通知事件
        /// </summary>
        event EventHandler<ChatSubscriberInfo> RejectChatNotifyArrived;

        event EventHandler<RtcTerminalOccupiedInfo> RtmpReplaced;

		event EventHandler<string> RtcTerminalLiveDisconnected;
		event EventHandler<InteractiveBoardInfo> InteractiveBoardInfoArrived;
		event EventHandler<string> ClearInteractiveBoardArrived;
		/// <summary>
		/// Besides the bool result, the out parameter is nullable, so callers must handle null as
		/// well as true and false.
		/// </summary>
		bool CheckLiveProtocolModel(string recipientId, out bool? recipientOnline);
        /// <summary>
        /// Only the start call returns a bool. Reject, cancel and accept return nothing.
        /// </summary>
        bool StartLiveTalking(string chatTableId, string senderId, string targetId, LiveTalkingMode liveTalkingMode);
        void RejectLiveTalking(string chatTableId);
        void CancelLiveTalking(string chatTableId, string senderId);
        void AcceptLiveTalking(string chatTableId);

        /// <summary>
        /// IFeature.Initialize already takes a ClientLeaf, and this call returns one for live
        /// talking.
        /// </summary>
        ClientLeaf CreateLiveTalkingClientLeaf();

        string GetRtcServerUrl();

        /// <summary>
        /// The board data is passed already serialized as a JSON string, together with the
        /// recipient user ids and a chat subscriber id. ClearInteractiveBoardData takes the same
        /// ids and no data.
        /// </summary>
        void SendMyInteractiveBoardData(List<string> userIds, string chatSubscriberId, string jsonData);

        void ClearInteractiveBoardData(List<string> userIds, string chatSubscriberId);

		/// <summary>
		/// 取消终端发起的rtc聊天请求
		/// </summary>
		/// <returns><c>true</c>, if request rtc chat was canceled, <c>false</c> otherwise.</returns>
		/// <param name="roomId">Room identifier.</param>
		/// <param name="initiatorId">Initiator identifier.</param>
		/// <param name="recipientId">Recipient identifier.</param>
		/// <param name="isTerminal">是否为终端发起的请求</param>
		bool CancelRequestRtcChat(string roomId, string initiatorId, string recipientId, bool isTerminal = false);
	}
}
