/*
 * Declares the messaging feature. It sends messages, creates and looks up chat tables, loads
 * failed messages and messages from the server, changes members' speaking state and adds messages
 * locally. Events deliver live talking start, accept, cancel and failure notices, newly created
 * chat tables and batches of arriving messages.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Client;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IMessageCenter : IFeature
    {
        /// <summary>
        /// 收到开始视频互动事件
        /// </summary>
        event EventHandler<LiveTalkingInfo> StartLiveTalkingReceived;

        /// <summary>
        /// 收到取消视频互动事件
        /// </summary>
        event EventHandler<CancelLiveTalkingEventArgs> CancelLiveTalkingReceived;

        /// <summary>
        /// 收到接受视频互动事件
        /// </summary>
        event EventHandler<LiveTalkingInfo> AcceptLiveTalkingReceived;

        /// <summary>
        /// 当ChatTable已经创建
        /// </summary>
        event EventHandler<LocalChatTable> ChatTableCreated;

        /// <summary>
        /// 当聊天消息到达时发生的事件
        /// </summary>
        event EventHandler<IEnumerable<IChatMessage>> ChatMessagesArrived;

        /// <summary>
        /// The failure carries only a string, while start and accept carry a LiveTalkingInfo and
        /// cancel has its own event args type.
        /// </summary>
        event EventHandler<string> StartLiveTalkingFailed;

        void LoadFailedMessages(LoginSource loginSource);
        /// <summary>
        /// Returns a MessageContext directly, not a task.
        /// </summary>
        MessageContext SendMessage(IMessageContentParameter parameter);

        Task<LocalChatTable> GetChatTableAsync(string chatTableId);

        /// <summary>
        /// Takes several chat table ids and returns the matching tables synchronously.
        /// GetChatTableAsync fetches a single table asynchronously.
        /// </summary>
        IEnumerable<LocalChatTable> GetNewChatTables(IEnumerable<string> chatTableIds);

        /// <summary>
        /// 创建一个新的ChatTable
        /// </summary>
        /// <param name="members">参赛消息成员列表</param>
        Task<CreateChatTableOutcome> CreateOneToOneChatAsync(IList<LocalUserAddress> members);

        string GetStorageUrl();

        /// <summary>
        /// 改变表成员的发言状态
        /// </summary>
        /// <param name="tableId">Table identifier.</param>
        /// <param name="state">State.</param>
        /// <param name="isAllNoSpeaking">If set to <c>true</c> is all no speaking.</param>
        /// <param name="memberId">Member identifier.</param>
        Task<bool> ChangeTableMemberSpeakingState(string tableId, SpeakingState state, bool isAllNoSpeaking, string memberId);

        /// <summary>
        /// 添加聊天信息
        /// </summary>
        void AddChatMessage(IChatMessage chatMessage);

        /// <summary>
        /// Synchronous. It takes a table id, a message count and the last message time, and returns
        /// a List.
        /// </summary>
        List<LocalMessage> GetMessageFromSever(string tableId, int messageCount, DateTime lastMessageTime);

    }
}
