/*
 * Defines the chat message tags. ChatTag builds a MessageTag from a ChatTagId's integer value and
 * member name plus a TransferType, and ChatTags keeps one shared instance per chat tag in static
 * fields typed as the base MessageTag. Callers read them through static read-only properties,
 * which hold null until the internal InitializeTags has run, so it must be called before chat
 * messages are built or read. Requests, results, notifications and single records use Dictionary,
 * identifiers and text use String, and collections use List. A few values use DateTime, Bool,
 * Integer or Binary.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{

    /// <summary>
    /// A MessageTag keyed by ChatTagId; it adds no state beyond what the base constructor receives.
    /// </summary>
    internal class ChatTag : MessageTag
    {

        #region Constructors

        /// <summary>
        /// The tag id is the ChatTagId's underlying int and the tag name is its member name; for
        /// example, ChatTagId.SendMessage gives the name "SendMessage". The property or field name
        /// used to reach a tag plays no part in either value.
        /// </summary>
        public ChatTag(ChatTagId id, TransferType type)
            : base((int)id, id.ToString(), type)
        { }

        #endregion

    }

    /// <summary>
    /// Static registry of chat tags, holding one shared object per tag for the lifetime of the
    /// process.
    /// </summary>
    internal class ChatTags
    {
        #region Fields

        /// <summary>
        /// Declared as MessageTag rather than ChatTag, so callers see only the base type, even
        /// though every value assigned in InitializeTags is a ChatTag.
        /// </summary>
        static private MessageTag _receiveMessageNotification;
        static private MessageTag _sendMessage;
        static private MessageTag _sendMessageResult;
        static private MessageTag _tableId;
        static private MessageTag _tableName;
        static private MessageTag _messageId;
        static private MessageTag _senderId;
        static private MessageTag _receiverId;
        static private MessageTag _messageTime;
        static private MessageTag _messageContent;
        static private MessageTag _tableCreatorId;
        static private MessageTag _tableMasterId;
        static private MessageTag _chatMemberIds;
        static private MessageTag _addedTableMemberNotification;
        static private MessageTag _removedTableMemberNotification;
        static private MessageTag _chatMembers;
        static private MessageTag _chatMember;
        static private MessageTag _chatMemberId;
        static private MessageTag _chatMemberName;
        static private MessageTag _createChatTable;
        static private MessageTag _createChatTableResult;
        static private MessageTag _getChatTable;
        static private MessageTag _getChatTableResult;
        static private MessageTag _getChatTableMembers;
        static private MessageTag _getChatTableMembersResult;
        static private MessageTag _joinChatTableNotification;
        static private MessageTag _loadFailedMessages;
        static private MessageTag _failedMessage;
        static private MessageTag _failedMessages;
        static private MessageTag _loadFailedMessagesResult;
        static private MessageTag _getStorageServer;
        static private MessageTag _getStorageServerResult;
        static private MessageTag _storageServerUrl;
        static private MessageTag _chatTableNameChangedNotification;
        static private MessageTag _chatTableId;
        static private MessageTag _chatTableName;
        static private MessageTag _clearFailedMessagesRequest;
        static private MessageTag _messageIds;
        static private MessageTag _validationChatTables;
        static private MessageTag _validationChatTablesResult;
        static private MessageTag _isGroup;
        static private MessageTag _usersIsNotFriendsResult;
        static private MessageTag _chatMemberNickName;
        static private MessageTag _sessionSource;
        static private MessageTag _smallAvatar;
        static private MessageTag _isCourse;
        static private MessageTag _chatTableIds;
        static private MessageTag _getChatTableByIdsRequest;
        static private MessageTag _getChatTableByIdsResult;
        static private MessageTag _chatTableMessage;
        static private MessageTag _chatTables;

        /// <summary>
        /// Makes InitializeTags run its body once; later calls keep the existing instances.
        /// </summary>
        static private bool _initialized = false;

        #endregion

        #region Properties

        /// <summary>
        /// Plain getters over the backing fields, so each returns null until InitializeTags has
        /// run.
        /// </summary>
        static public MessageTag TableId => _tableId;

        static public MessageTag TableName => _tableName;

        static public MessageTag MessageId => _messageId;

        static public MessageTag SenderId => _senderId;

        static public MessageTag ReceiverId => _receiverId;

        static public MessageTag MessageTime => _messageTime;

        static public MessageTag ReceiveMessageNotification => _receiveMessageNotification;

        static public MessageTag SendMessage => _sendMessage;

        static public MessageTag SendMessageResult => _sendMessageResult;

        static public MessageTag MessageContent => _messageContent;

        static public MessageTag TableMasterId => _tableMasterId;

        static public MessageTag ChatMemberIds => _chatMemberIds;

        /// <summary>
        /// Returns a tag built from ChatTagId.AddTableMemberNotification, so the tag name it
        /// carries is "AddTableMemberNotification", not the property name.
        /// </summary>
        static public MessageTag AddedTableMemberNotification => _addedTableMemberNotification;

        /// <summary>
        /// Built from ChatTagId.RemoveTableMemberNotification, so its tag name is
        /// "RemoveTableMemberNotification".
        /// </summary>
        static public MessageTag RemovedTableMemberNotification => _removedTableMemberNotification;

        static public MessageTag ChatMembers => _chatMembers;

        static public MessageTag ChatMember => _chatMember;

        static public MessageTag ChatMemberId => _chatMemberId;

        static public MessageTag ChatMemberName => _chatMemberName;

        static public MessageTag TableCreatorId => _tableCreatorId;

        static public MessageTag CreateChatTable => _createChatTable;

        static public MessageTag CreateChatTableResult => _createChatTableResult;

        static public MessageTag GetChatTable => _getChatTable;

        static public MessageTag GetChatTableResult => _getChatTableResult;

        static public MessageTag GetChatTableMembers => _getChatTableMembers;

        static public MessageTag GetChatTableMembersResult => _getChatTableMembersResult;

        static public MessageTag JoinChatTableNotification => _joinChatTableNotification;

        static public MessageTag LoadFailedMessages => _loadFailedMessages;

        static public MessageTag FailedMessage => _failedMessage;

        static public MessageTag FailedMessages => _failedMessages;

        static public MessageTag LoadFailedMessagesResult => _loadFailedMessagesResult;

        static public MessageTag GetStorageServer => _getStorageServer;

        static public MessageTag GetStorageServerResult => _getStorageServerResult;

        static public MessageTag StorageServerUrl => _storageServerUrl;

        static public MessageTag ChatTableNameChangedNotification => _chatTableNameChangedNotification;

        /// <summary>
        /// ChatTableId and ChatTableName are separate tags from TableId and TableName above. Each
        /// is built from a different ChatTagId member, so the two pairs are distinct keys.
        /// </summary>
        static public MessageTag ChatTableId => _chatTableId;

        static public MessageTag ChatTableName => _chatTableName;

        static public MessageTag ClearFailedMessagesRequest => _clearFailedMessagesRequest;

        static public MessageTag MessageIds => _messageIds;

        static public MessageTag ValidationChatTables => _validationChatTables;

        static public MessageTag ValidationChatTablesResult => _validationChatTablesResult;

        static public MessageTag IsGroup => _isGroup;

        static public MessageTag UsersIsNotFriendsResult => _usersIsNotFriendsResult;

        static public MessageTag ChatMemberNickName => _chatMemberNickName;

        static public MessageTag SessionSource => _sessionSource;

        static public MessageTag SmallAvatar => _smallAvatar;

        static public MessageTag IsCourse => _isCourse;

        static public MessageTag ChatTableIds => _chatTableIds;

        static public MessageTag GetChatTableByIdsRequest => _getChatTableByIdsRequest;

        static public MessageTag GetChatTableByIdsResult => _getChatTableByIdsResult;

        static public MessageTag ChatTableMessage => _chatTableMessage;

        static public MessageTag ChatTables => _chatTables;
        #endregion

        #region Methods

        /// <summary>
        /// Creates the chat tags on the first call. The _initialized check makes later calls leave
        /// the existing objects in place.
        /// </summary>
        static internal void InitializeTags()
        {
            if (!_initialized)
            {
                // The three send and receive message tags are Dictionary tags, while the
                // identifier tags after them are String.
                _receiveMessageNotification = new ChatTag(ChatTagId.ReceiveMessageNotification, TransferType.Dictionary);
                _sendMessage = new ChatTag(ChatTagId.SendMessage, TransferType.Dictionary);
                _sendMessageResult = new ChatTag(ChatTagId.SendMessageResult, TransferType.Dictionary);

                _tableId = new ChatTag(ChatTagId.TableId, TransferType.String);
                _tableName = new ChatTag(ChatTagId.TableName, TransferType.String);
                _messageId = new ChatTag(ChatTagId.MessageId, TransferType.String);
                _senderId = new ChatTag(ChatTagId.SenderId, TransferType.String);
                _receiverId = new ChatTag(ChatTagId.ReceiverId, TransferType.String);
                // MessageTime is the only DateTime tag in this registry; the other ids and the
                // message content are String.
                _messageTime = new ChatTag(ChatTagId.MessageTime, TransferType.DateTime);
                _messageContent = new ChatTag(ChatTagId.MessageContent, TransferType.String);
                _tableCreatorId = new ChatTag(ChatTagId.TableCreatorId, TransferType.String);
                _tableMasterId = new ChatTag(ChatTagId.TableMasterId, TransferType.String);
                // ChatMemberIds and ChatMembers are List tags. ChatMember is a Dictionary tag for
                // a single entry, and ChatMemberId and ChatMemberName are String.
                _chatMemberIds = new ChatTag(ChatTagId.ChatMemberIds, TransferType.List);
                _chatMembers = new ChatTag(ChatTagId.ChatMembers, TransferType.List);
                _chatMember = new ChatTag(ChatTagId.ChatMember, TransferType.Dictionary);
                _chatMemberId = new ChatTag(ChatTagId.ChatMemberId, TransferType.String);
                _chatMemberName = new ChatTag(ChatTagId.ChatMemberName, TransferType.String);

                _createChatTable = new ChatTag(ChatTagId.CreateChatTable, TransferType.Dictionary);
                _createChatTableResult = new ChatTag(ChatTagId.CreateChatTableResult, TransferType.Dictionary);
                _getChatTable = new ChatTag(ChatTagId.GetChatTable, TransferType.Dictionary);
                _getChatTableResult = new ChatTag(ChatTagId.GetChatTableResult, TransferType.Dictionary);
                _getChatTableMembers = new ChatTag(ChatTagId.GetChatTableMembers, TransferType.Dictionary);
                _getChatTableMembersResult = new ChatTag(ChatTagId.GetChatTableMembersResult, TransferType.Dictionary);
                _joinChatTableNotification = new ChatTag(ChatTagId.JoinChatTableNotification, TransferType.Dictionary);
                // The field names say Added and Removed, but the ChatTagId members are
                // AddTableMemberNotification and RemoveTableMemberNotification, and those enum
                // names are what the tags carry.
                _addedTableMemberNotification = new ChatTag(ChatTagId.AddTableMemberNotification, TransferType.Dictionary);
                _removedTableMemberNotification = new ChatTag(ChatTagId.RemoveTableMemberNotification, TransferType.Dictionary);
                _loadFailedMessages = new ChatTag(ChatTagId.LoadFailedMessages, TransferType.Dictionary);
                _failedMessage = new ChatTag(ChatTagId.FailedMessage, TransferType.Dictionary);
                // FailedMessages is a List while FailedMessage is a Dictionary, the same singular
                // and plural split used for ChatMembers and ChatMember.
                _failedMessages = new ChatTag(ChatTagId.FailedMessages, TransferType.List);
                _loadFailedMessagesResult = new ChatTag(ChatTagId.LoadFailedMessagesResult, TransferType.Dictionary);
                _getStorageServer = new ChatTag(ChatTagId.GetStorageServer, TransferType.Dictionary);
                _getStorageServerResult = new ChatTag(ChatTagId.GetStorageServerResult, TransferType.Dictionary);
                _storageServerUrl = new ChatTag(ChatTagId.StorageServerUrl, TransferType.String);
                _chatTableNameChangedNotification = new ChatTag(ChatTagId.ChatTableNameChangedNotification, TransferType.Dictionary);
                _chatTableId = new ChatTag(ChatTagId.ChatTableId, TransferType.String);
                _chatTableName = new ChatTag(ChatTagId.ChatTableName, TransferType.String);
                _clearFailedMessagesRequest = new ChatTag(ChatTagId.ClearFailedMessagesRequest, TransferType.Dictionary);
                // MessageIds is a List tag, created right after the Dictionary
                // ClearFailedMessagesRequest tag.
                _messageIds = new ChatTag(ChatTagId.MessageIds, TransferType.List);
                _validationChatTables = new ChatTag(ChatTagId.ValidationChatTables, TransferType.Dictionary);
                _validationChatTablesResult = new ChatTag(ChatTagId.ValidationChatTablesResult, TransferType.Dictionary);
                _isGroup = new ChatTag(ChatTagId.IsGroup, TransferType.Bool);
                _usersIsNotFriendsResult = new ChatTag(ChatTagId.UsersIsNotFriendsResult, TransferType.Dictionary);
                _chatMemberNickName = new ChatTag(ChatTagId.ChatMemberNickName, TransferType.String);
                // SessionSource is the only Integer tag in this registry, so its value is declared
                // as a number rather than a String.
                _sessionSource = new ChatTag(ChatTagId.SessionSource, TransferType.Integer);
                // SmallAvatar is the only Binary tag in this registry.
                _smallAvatar = new ChatTag(ChatTagId.SmallAvatar, TransferType.Binary);
                _isCourse = new ChatTag(ChatTagId.IsCourse, TransferType.Bool);
                // ChatTableIds is a List tag, created next to the Dictionary GetChatTableByIds
                // request and result tags.
                _chatTableIds = new ChatTag(ChatTagId.ChatTableIds, TransferType.List);
                _getChatTableByIdsRequest = new ChatTag(ChatTagId.GetChatTableByIdsRequest, TransferType.Dictionary);
                _getChatTableByIdsResult = new ChatTag(ChatTagId.GetChatTableByIdsResult, TransferType.Dictionary);

                _chatTableMessage = new ChatTag(ChatTagId.ChatTableMessage, TransferType.Dictionary);
                _chatTables = new ChatTag(ChatTagId.ChatTables, TransferType.List);
                // Set last, after all assignments. A constructor that throws leaves the flag
                // false, and the next call rebuilds every tag.
                _initialized = true;
            }
        }

        #endregion

    }


}
