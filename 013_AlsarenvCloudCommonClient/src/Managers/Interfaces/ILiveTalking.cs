/*
 * Declares the live talking feature and a small speed-test contract. ILiveTalking pushes changes
 * to callers through events: disconnects, chat requests, joins and rejects, terminal state,
 * interactive board data, heartbeat status and training room notices. Its methods send chat
 * requests and replies, manage training chat rooms and relay interactive board data. They also
 * expose the account id, a client leaf and the live service URL. Chat methods return
 * ChatRequestResult and training methods return TrainingChatLiveResultInfo. ILiveTester only
 * starts and stops a speed test and reports results through a single event.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Protocol.Messages.Live;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface ILiveTalking : IFeature, IDisposable
    {
        /// <summary>
        /// Disconnected carries a DisconnectedType value. RtcTerminalLiveDisconnected,
        /// ClearInteractiveBoardArrived and TerminalRoomClosed carry only a string, so handlers of
        /// those get no typed payload.
        /// </summary>
        event EventHandler<DisconnectedType> Disconnected;
        event EventHandler<ChatSubscriberInfo> JoinChatNotifyArrived;
        event EventHandler<ChatInitiatorInfo> ChatRequestArrived;
        event EventHandler<ChatSubscriberInfo> RejectChatNotifyArrived;
        event EventHandler<LiveStates> TerminalStateChanged;
        event EventHandler<string> RtcTerminalLiveDisconnected;
        event EventHandler<InteractiveBoardInfo> InteractiveBoardInfoArrived;
        event EventHandler<string> ClearInteractiveBoardArrived;
        event EventHandler<string> TerminalRoomClosed;
        event EventHandler<TrainningChatInitiatorInfo> TrainningChatLiveNotificationArrived;
        event EventHandler<MemberKickInfo> TrainningMemeberKicked;
        event EventHandler<TrainingChatLiveDisconnectInfo> TrainningChatLiveDisconnect;
        event EventHandler<TrainingChatRecipientInfo> TrainingAcceptChatNotificationArrived;
        event EventHandler<TrainingChatLiveDisconnectInfo> TrainingRejectChatNotificationArrived;
        event EventHandler<OtherTrainingMemberJoinRoomInfo> OtherTrainingMemberJoined;
        /// <summary>
        /// Besides the bool result, it reports the recipient's online state through a nullable out
        /// flag, which leaves room for a third value beside true and false.
        /// </summary>
        bool CheckLiveProtocolModel(string recipientId, out bool? recipientOnline);
        event EventHandler<ChatMemberHearBeatInfo> HeatBeatStatusChanged;
        event EventHandler<TrainingRoleStartPushNotification> TrainingRoleStartPushNotificationArrived;

        /// <summary>
        /// Here the account id comes from a method, while ILive exposes it as the AccountId
        /// property.
        /// </summary>
        string GetAccountId();
        /// <summary>
        /// RequestChat names the room and the recipient, and CancelChatRequest takes the room id.
        /// The reply methods RejectChat, CancelLiveTalking and AcceptChat take a chat table id
        /// instead.
        /// </summary>
        ChatRequestResult RequestChat(string roomId, string recipient, LiveTalkingMode liveTalkingMode, FeatureSource feature, string terminalId);
        ChatRequestResult CancelChatRequest(string roomId);
        ChatRequestResult RejectChat(string chatTableId);
        ChatRequestResult CancelLiveTalking(string chatTableId);
        /// <summary>
        /// featureSource defaults to FeatureSource.None and terminalId to an empty string, so
        /// accepting needs only the chat table id.
        /// </summary>
        ChatRequestResult AcceptChat(string chatTableId, FeatureSource featureSource = FeatureSource.None, string terminalId = "");
        ClientLeaf CreateLiveTalkingClientLeaf();
        string GetLiveServiceUrl();

        /// <summary>
        /// 发送本地交互笔记临时数据
        /// </summary>
        /// <param name="userIds"></param>
        /// <param name="chatSubscriberId"></param>
        /// <param name="jsonData"></param>
        void SendMyInteractiveBoardData(List<string> userIds, string chatSubscriberId, string jsonData);

        /// <summary>
        /// 创建远程培训聊天室
        /// </summary>
        /// <param name="roomId">房间id</param>
        /// <returns></returns>
        TrainingChatLiveResultInfo CreateTrainingChatRoom(string roomId);

        /// <summary>
        /// 清除交互笔记临时数据
        /// </summary>
        /// <param name="userIds"></param>
        /// <param name="chatSubscriberId"></param>
        void ClearInteractiveBoardData(List<string> userIds, string chatSubscriberId);

        // 取消live buffer, 如果请求自己释放的话, isTerminal 传true
        bool CancelRequestRtcChat(string roomId, string initiatorId, string recipientId, bool isTerminal = false);

        /// <summary>
        /// 请求远程培训
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="recipient"></param>
        /// <param name="liveTalkingMode"></param>
        /// <param name="roleType"></param>
        /// <param name="recipientRoleType"></param>
        /// <returns></returns>
        TrainingChatLiveResultInfo TrainingStartChatRequest(string roomId, string recipient,
            LiveTalkingMode liveTalkingMode, TrainningRoleTypeInChatting roleType, TrainningRoleTypeInChatting recipientRoleType);

        /// <summary>
        /// Unlike TrainingStartChatRequest, this takes a single role type and no talking mode. The
        /// TrainingRoleStartPushNotificationArrived event carries the related
        /// TrainingRoleStartPushNotification type.
        /// </summary>
        TrainingChatLiveResultInfo TrainingCurrentRoleStartPushNotification(string roomId, string recipientId, TrainningRoleTypeInChatting roleType);

        /// <summary>
        /// Checks by room id, role id and role type. The outcome comes back in a
        /// TrainingChatLiveResultInfo rather than a bool, so callers read it from that object.
        /// </summary>
        TrainingChatLiveResultInfo TrainingIsConnectionExists(string roomId, string roleId, TrainningRoleTypeInChatting trainningRoleTypeInChatting);

        /// <summary>
        ///  接受远程培训
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        TrainingChatLiveResultInfo TrainingAcceptChatRequest(string roomId, string width, string height);

        /// <summary>
        ///  取消远程培训
        /// </summary>
        /// <param name="roomId"></param>
        /// <returns></returns>
        TrainingChatLiveResultInfo TrainingDestroyChatRequest(string roomId);

        /// <summary>
        ///  把远程培训
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="memeberTobeKicked"></param>
        /// <param name="trainningRoleTypeInChatting"></param>
        /// <returns></returns>
        TrainingChatLiveResultInfo TrainingTeacherKickMemeberRequest(string roomId, string memeberTobeKicked, TrainningRoleTypeInChatting trainningRoleTypeInChatting);

        /// <summary>
        ///  离开
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="roleTypeInChatting"></param>
        /// <returns></returns>
        TrainingChatLiveResultInfo TrainingHangupRequest(string roomId, TrainningRoleTypeInChatting roleTypeInChatting);

        /// <summary>
        /// 终端取消
        /// </summary>
        /// <param name="roomId"></param>
        /// <returns></returns>
        TrainingChatLiveResultInfo TrainingChatLiveCancel(string roomId);

        /// <summary>
        /// 终端拒绝连接
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="isOnline"></param>
        /// <returns></returns>
        TrainingChatLiveResultInfo TrainingChatLiveReject(string roomId, bool isOnline);
    }



    /// <summary>
    /// Stands apart from ILiveTalking and IFeature. StartSpeedTest and StopSpeedTest return
    /// nothing, so results reach callers only through SpeedTestResultChanged.
    /// </summary>
    public interface ILiveTester
    {
        /// <summary>
        /// The argument is typed Object, so handlers must cast it to whatever result type the
        /// implementation raises.
        /// </summary>
        event EventHandler<Object> SpeedTestResultChanged;

        void StartSpeedTest();
        void StopSpeedTest();
    }
}
