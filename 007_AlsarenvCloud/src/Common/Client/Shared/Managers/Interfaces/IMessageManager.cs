/*
 * Declares the client-side chat contract: chat tables and their members are addressed by string
 * ids, and messages are sent, fetched, summarized and marked read through them. It takes part in
 * both data-loading phases, since it extends both the before-main-page and after-main-page loading
 * interfaces. Events report changes to sent messages, created or removed tables, deleted friends,
 * pushed notifications, finished audio recordings and image saving. Image and file receiving is
 * exposed through two queue objects, and counts through MessageCountCenter.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Managers.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;


namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IMessageManager : IClientManager, ILoadDataAfterShowMainPageManager, ILoadDataBeforeShowMainPageManager
    {
        event EventHandler<bool> IsSavingImage;
        event EventHandler<string> CurrentChatTableChanged;

        int DefaultMessageCount { get; }

        ReceiveFullImageQueue ReceiveFullImageQueue { get; }

        ReceiveFileDataQueue ReceiveFileDataQueue { get; }

        MessageCountCenter MessageCountCenter { get; }

        /// <summary>
        /// Settable string id; the interface itself does not tie it to WatchingChatTable or to the
        /// string carried by CurrentChatTableChanged.
        /// </summary>
        string CurrentTableId { get; set; }

        /// <summary>
        /// 当前查看的会话
        /// </summary>
        LocalChatTable WatchingChatTable { get; set; }

        event EventHandler<IEnumerable<string>> FriendsDeleted;

        event EventHandler<ChatMessageCollectionChangedArgs> ChatMessageCollectionChanged;

        event EventHandler<MessageData> MessageSended;

        event EventHandler<IEnumerable<LocalChatTable>> ChatTablesCreated;

        event EventHandler<string> ChatTableRemoved;

        event EventHandler<RecordAudioEventArgs> RecordAudioFinished;

        event EventHandler<NotificationMessageData> NotificationMessagePushed;


        /// <summary>
        /// Returns a TransferId rather than the sent message; MessageSended is the member that
        /// carries a MessageData.
        /// </summary>
        TransferId SendMessage(IMessageContentParameter parameter);

        /// <summary>
        /// When deleteTableMemebers is omitted it is false; the bool return is the call's only
        /// outcome.
        /// </summary>
        bool RemoveChatTable(string chatTableId, bool deleteTableMemebers = false);

        LocalTableMember GetTableMember(string chatTableId, string memberId);

        void UpdateAudioMessageStatus(string chatTableId, string messageId, bool hasPlayed);

        MessageInfo GetMessageInfo(string chatTableId);

        Task<LocalChatTable> CreateChatTableAsync(string chatTableId);

        LocalChatTable CreateGroupChat(GroupDetail groupDetail);

        Task<CreateChatTableOutcome> CreateOneToOneChatAsync(LocalUserAddress friend);

        /// <summary>
        /// lastMessageTime is optional, unlike GetMessageFromSever, which needs both a count and a
        /// time.
        /// </summary>
        IEnumerable<LocalMessage> GetLastMessages(string chatTableId, DateTime? lastMessageTime = null);

        MessageCategory GetMessageCategory(string content);

        /// <summary>
        /// Takes the same argument type that RecordAudioFinished carries.
        /// </summary>
        void OnRecordAudioFinished(RecordAudioEventArgs recordAudioEventArgs);

        IEnumerable<LocalChatTable> GetAllChatTables();

        void ClearAllChatTable();

        IEnumerable<LocalTableMember> GetMemebersById(string localTableId);

        /// <summary>
        /// Async form returns no value, while UpdateMessageToReadStatus does the same job for one
        /// table id and returns an int.
        /// </summary>
        Task SetMessageToReadStatusAsync(string chatTableId);

        void UpdateChatTableName(string tableId, string newName);

        void ShareMessage(IShareContext context);

        string GetMessageSummary(string content);

        /// <summary>
        /// Result is reported as a bool task, so callers learn about failure from the result rather
        /// than from an exception type in the signature.
        /// </summary>
        Task<bool> StoreMessageImageToLocalAsync(string tableId, string imageToken, string destPath);

        int UpdateMessageToReadStatus(string chatTableId);

        List<LocalMessage> GetMessageFromSever(string tableId, int messageCount, DateTime lastMessageTime);
    }
}
