/*
 * Declares the chat message client manager, which also takes part in the before- and
 * after-main-page loading steps. It exposes a default message count, receive queues for full
 * images and file data, a message count center, and the current and watched chat tables. It raises
 * events for messages, tables, friends, audio recording and notifications. Its methods send and
 * share messages; create, rename, list, remove and clear chat tables; read members and update read
 * state; store message media locally; and fetch history from the server.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Protocol.Infrastructures;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IMessageManager : IClientManager, IDisposable, ILoadDataAfterShowMainPageManager,
        ILoadDataBeforeShowMainPageManager
    {
        int DefaultMessageCount { get; }

        ReceiveFullImageQueue ReceiveFullImageQueue { get; }

        ReceiveFileDataQueue ReceiveFileDataQueue { get; }

        MessageCountCenter MessageCountCenter { get; }

        /// <summary>
        /// Gets the current table identifier.
        /// </summary>
        /// <value>The current table identifier.</value>
        string CurrentTableId { get; set; }

        /// <summary>
        /// 用于记录当前用户持有的角标整数，用于角标清空后控制机器人提示消息。
        /// </summary>
        LocalChatTable WatchingChatTable { get; set; }

        /// <summary>
        /// 事件 自动取消好友关系
        /// </summary>
        event EventHandler<IEnumerable<string>> FriendsDeleted;

        event EventHandler<ChatMessageCollectionChangedArgs> ChatMessageCollectionChanged;
        event EventHandler<MessageData> MessageSended;
        event EventHandler<IEnumerable<LocalChatTable>> ChatTablesCreated;
        event EventHandler<string> ChatTableRemoved;
        event EventHandler<bool> IsSavingImage;
        /// <summary>
        /// Carries a string, the same type as the CurrentTableId property.
        /// </summary>
        event EventHandler<String> CurrentChatTableChanged;

		/// <summary>
		/// Occurs when recording audio finished.
		/// </summary>
        event EventHandler<RecordAudioEventArgs> RecordAudioFinished;

        event EventHandler<NotificationMessageData> NotificationMessagePushed;

        /// <summary>
        /// Returns a TransferId. IMessageCenter.SendMessage instead returns a MessageContext and
        /// also takes a nickname.
        /// </summary>
        TransferId SendMessage(IMessageContentParameter parameter);

        /// <summary>
        /// deleteTableMemebers defaults to false, so a caller must opt in to deleting the table
        /// members. The bool reports the outcome.
        /// </summary>
        bool RemoveChatTable(string chatTableId, bool deleteTableMemebers = false);

		LocalTableMember GetTableMember(string chatTableId, string memberId);

		void UpdateAudioMessageStatus(string chatTableId, string messageId, bool hasPlayed);

        /// <summary>
        /// For Mocha.
        /// </summary>
        /// <param name="chatTableId">Chat table identifier.</param>
        MessageInfo GetMessageInfo(string chatTableId);

        /// <summary>
        /// A chat table can be created three ways: from a chat table id synchronously or
        /// asynchronously, or from a GroupDetail for a group chat.
        /// </summary>
        LocalChatTable CreateChatTable(string chatTableId);
        Task<LocalChatTable> CreateChatTableAsync(string chatTableId);
        LocalChatTable CreateGroupChat(GroupDetail groupDetail);

        /// <summary>
        /// 创建一对一聊天窗口
        /// </summary>
        /// <param name="friend">成员</param>
        Task<CreateChatTableOutcome> CreateOneToOneChatAsync(LocalUserAddress friend);

        /// <summary>
        /// lastMessageTime is optional and nullable, so callers may omit it or pass a time to
        /// continue from.
        /// </summary>
        IEnumerable<LocalMessage> GetLastMessages(string chatTableId, DateTime? lastMessageTime = null);

    	MessageCategory GetMessageCategory(string content);

        /// <summary>
        /// A public method taking the same RecordAudioEventArgs type that the RecordAudioFinished
        /// event carries.
        /// </summary>
        void OnRecordAudioFinished(RecordAudioEventArgs recordAudioEventArgs);

        IEnumerable<LocalChatTable> GetAllChatTables();

        void ClearAllChatTable();

		IEnumerable<LocalTableMember> GetMemebersById(string localTableId);

		/// <summary>
		/// Returns only a Task. UpdateMessageToReadStatus takes the same chat table id and returns
		/// an int.
		/// </summary>
		Task SetMessageToReadStatusAsync(string chatTableId);

        void UpdateChatTableName(string tableId, string newName);

        void ShareMessage(IShareContext context);

        string GetMessageSummary(string content);

		/// <summary>
		/// Both store methods take a table id, a media token and a destination path, and they
		/// report through a Task of bool.
		/// </summary>
		Task<bool> StoreMessageImageToLocalAsync(string tableId, string imageToken, string destPath);

		Task<bool> StoreMessageVideoToLocalAsync(string tableId, string videoToken, string destPath);

		int UpdateMessageToReadStatus(string chatTableId);

        /// <summary>
        /// 获取消息历史记录
        /// </summary>
        /// <param name="tableId">会话表id</param>
        /// <param name="messageCount">消息数量</param>
        /// <param name="lastMessageTime">上一次历史数据的末尾消息时间</param>
        /// <returns></returns>
        List<LocalMessage> GetMessageFromSever(string tableId, int messageCount, DateTime lastMessageTime);
    }
}
