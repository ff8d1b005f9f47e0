/*
 * Turns the traffic of one ClientLeaf into chat-level requests and events for a single signed-in
 * account. Initialize has to run first: it stores the account id and the leaf, subscribes
 * OnMessageArrived to the leaf's MessageArrived, and fetches storage info. Dispose unsubscribes
 * and clears both. Live notifications and reloaded failed messages go through ChatMessageParser
 * and come out through ChatMessagesArrived. Joined or newly created tables become LocalChatTable
 * objects and come out through ChatTableCreated. Request methods fill a pooled protocol message,
 * send it with the timeout value 10 * 1000 and convert the reply. Uploads share one storage-server
 * description that is fetched under a lock and then cached.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community.RTCLiveTalking;
using Alsaren.vCloud.Common.Storage;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Account;
using Alsaren.vCloud.Protocol.Messages.Client.AddressBook;
using Alsaren.vCloud.Protocol.Messages.Client.Chat;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ChatMemberMessage = Alsaren.vCloud.Protocol.Messages.Client.Chat.ChatMemberMessage;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    /// <summary>
    /// message center for remedical text
    /// </summary>
    public class MessageCenter : IMessageCenter
    {
        /// <summary>
        /// Raised by CreateChatTable after a successful create and by OnMessageArrived for a join
        /// notification, so subscribers see both kinds of table through one event.
        /// </summary>
        public event EventHandler<LocalChatTable> ChatTableCreated;

        /// <summary>
        /// Carries a whole batch from the failed-message loaders, but only a one-item list from
        /// live notifications and from AddChatMessage.
        /// </summary>
        public event EventHandler<IEnumerable<IChatMessage>> ChatMessagesArrived;

        /// <summary>
        /// Compared with sender and receiver ids to choose self or other parsing and to filter out
        /// this account's own messages. Dispose resets it to empty.
        /// </summary>
        private String _accountId;

        /// <summary>
        /// Set by Initialize and set to null by Dispose. Request methods dereference it without a
        /// check, so calling them outside that window throws, or logs the error where the method
        /// has a catch.
        /// </summary>
        private ClientLeaf _clientLeaf;

        private readonly ChatMessageParser _chatMessageParser;

        private readonly ILocalDataManager _localDataManager;
        private readonly IPlatformManager _platformManager;

        /// <summary>
        /// Serializes the lazy fill of _storageInfo in GetStorageInfo, so two threads that need it
        /// at once send only one storage request.
        /// </summary>
        private object _storageInfoLocker = new object();
        /// <summary>
        /// Stays null until a storage request succeeds. After that this instance never refreshes
        /// it, not even across Dispose and a new Initialize.
        /// </summary>
        private vCloud.Common.Storage.Upload.StorageInfo _storageInfo;
        
        /// <summary>
        /// Both managers are resolved once from the AppManager singleton here, so they must already
        /// be available from AppManager when the center is constructed.
        /// </summary>
        public MessageCenter()
        {
            _chatMessageParser = new ChatMessageParser();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        /// <summary>
        /// GetStorageInfo sends a blocking request, so Initialize returns only after the server
        /// answers or the send gives up. If no usable result comes back, _storageInfo stays null
        /// and the next upload tries again.
        /// </summary>
        public void Initialize(String accountId, ClientLeaf clientLeaf)
        {
            _accountId = accountId;
            _clientLeaf = clientLeaf;
            _clientLeaf.MessageArrived += OnMessageArrived;
            GetStorageInfo();
        }

        /// <summary>
        /// Fetches the messages the server holds as failed for this account and login source. Each
        /// one is rebuilt as a ReceiveMessageNotification so the parser treats it like a live
        /// message. The results are raised as one batch, and then the server is asked to clear the
        /// handled ids. Every error, including a rejected clear, is logged here instead of reaching
        /// the caller.
        /// </summary>
        public void LoadFailedMessages(LoginSource loginSource)
        {
            try
            {
                // The login source goes out as the integer value of the LoginSource enum.
                var loadRequest = new LoadFailedMessagesRequest { ChatMemberId = _accountId, SessionSource = (Int32)loginSource };
                var loadResult = LoadFailedMessagesResult.Convert(_clientLeaf.Send(loadRequest, 10 * 1000));
                if (loadResult != null)
                {
                    var messageIds = new List<String>();
                    var failedMessages = loadResult.FailedMessages.ToList();
                    var chatMessages = new List<IChatMessage>();
                    foreach (var failedMessage in failedMessages)
                    {
                        var messageId = failedMessage.MessageId;
                        var tableId = failedMessage.TableId;
                        var senderId = failedMessage.SenderId;
                        var content = failedMessage.Content;
                        var time = failedMessage.Time;
                        // ReceiverId is always this account, because these are messages held for
                        // it.
                        var message = new ReceiveMessageNotification
                        {
                            TableId = tableId,
                            Id = messageId,
                            SenderId = senderId,
                            ReceiverId = _accountId,
                            Time = time,
                            Content = content,
                        };
                        // Only the sender is compared here. ReceiverId was just set to _accountId,
                        // so this matches the sender-and-receiver test in OnMessageArrived.
                        var chatMessage = _accountId == senderId ? _chatMessageParser.ParsesSelfMessage(message) : _chatMessageParser.ParseOtherMessage(message);
                        if (chatMessage != null)
                        {
                            // Live-talking start and accept requests are left out of the batch.
                            // Their ids are still added below, so the server clears them and they
                            // do not come back on the next load.
                            var liveTalkingChatMessage = chatMessage as LiveTalkingChatMessage;
                            if (liveTalkingChatMessage != null)
                            {
                                if (_platformManager.OSType == OSType.IOS)
                                {
                                    // On iOS a live-talking message is skipped; its id is still
                                    // cleared and the other messages go on.
                                    messageIds.Add(messageId);
                                    continue;
                                }
                                if (!liveTalkingChatMessage.IsStartLiveTalkingRequest && !liveTalkingChatMessage.IsAcceptLiveTalkingRequest)
                                {
                                    chatMessages.Add(chatMessage);
                                }
                            }
                            else if (chatMessage is RTCLiveTalkingChatMessage)
                            {
                                if (_platformManager.OSType == OSType.IOS)
                                {
                                    // RTC live-talking messages are skipped on iOS the same way.
                                    messageIds.Add(messageId);
                                    continue;
                                }
                                chatMessages.Add(chatMessage);
                            }
                            else
                            {
                                chatMessages.Add(chatMessage);
                            }
                        }

                        // Every id reaches this line, even when the parser returned null.
                        // Unparseable messages are therefore cleared as well.
                        messageIds.Add(messageId);
                    }

                    // The batch is raised before the clear request. Handlers see the messages even
                    // if clearing then fails, but an exception thrown by a handler skips the
                    // clear.
                    if (chatMessages.Any())
                    {
                        OnChatMessagesArrived(chatMessages);
                    }

                    // An empty failed list sends no clear request at all.
                    if (messageIds.Count > 0)
                    {
                        var clearRequest = new ClearFailedMessagesRequest { MemberId = _accountId, SessionSource = (Int32)loginSource, MessageIds = messageIds };
                        var clearResult = ResultMessage.Convert(_clientLeaf.Send(clearRequest, 10 * 1000));
                        // A reply that does not convert to a ResultMessage (null) is accepted.
                        // Only an explicit code other than OK throws, and the catch below logs
                        // that.
                        if (clearResult != null && clearResult != CCR.OK)
                        {
                            throw new InvalidOperationException("ClearFailedMessages fail");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(String.Format("LoadFailedMessages Failed,ex:{0}", ex));
            }
        }

        /// <summary>
        /// Same load, parse and clear sequence as LoadFailedMessages, with no platform check. On
        /// every OS it raises RTC live-talking messages and any live-talking message that is not a
        /// start or accept request.
        /// </summary>
        public async Task LoadFailedMessagesAsync(LoginSource loginSource)
        {
            try
            {
                var loadRequest = new LoadFailedMessagesRequest { ChatMemberId = _accountId, SessionSource = (Int32)loginSource };
                var loadResult = LoadFailedMessagesResult.Convert(await _clientLeaf.SendAsync(loadRequest, 10 * 1000));
                if (loadResult != null)
                {
                    var messageIds = new List<String>();
                    var failedMessages = loadResult.FailedMessages.ToList();
                    var chatMessages = new List<IChatMessage>();
                    foreach (var failedMessage in failedMessages)
                    {
                        var messageId = failedMessage.MessageId;
                        var tableId = failedMessage.TableId;
                        var senderId = failedMessage.SenderId;
                        var content = failedMessage.Content;
                        var time = failedMessage.Time;
                        var message = new ReceiveMessageNotification
                        {
                            TableId = tableId,
                            Id = messageId,
                            SenderId = senderId,
                            ReceiverId = _accountId,
                            Time = time,
                            Content = content,
                        };
                        var chatMessage = _accountId == senderId ? _chatMessageParser.ParsesSelfMessage(message) : _chatMessageParser.ParseOtherMessage(message);
                        if (chatMessage != null)
                        {
                            var liveTalkingChatMessage = chatMessage as LiveTalkingChatMessage;
                            if (liveTalkingChatMessage != null)
                            {
                                if (!liveTalkingChatMessage.IsStartLiveTalkingRequest && !liveTalkingChatMessage.IsAcceptLiveTalkingRequest)
                                {
                                    chatMessages.Add(chatMessage);
                                }
                            }
                            else if (chatMessage is RTCLiveTalkingChatMessage)
                            {
                                chatMessages.Add(chatMessage);
                            }
                            else
                            {
                                chatMessages.Add(chatMessage);
                            }
                        }

                        messageIds.Add(messageId);
                    }

                    if (chatMessages.Any())
                    {
                        // The handlers run on a thread-pool thread. Awaiting them keeps the order:
                        // handlers finish before the clear request goes out, and a handler
                        // exception skips the clear and is logged.
                        await Task.Run(()=> OnChatMessagesArrived(chatMessages));
                    }

                    if (messageIds.Count > 0)
                    {
                        var clearRequest = new ClearFailedMessagesRequest { MemberId = _accountId, SessionSource = (Int32)loginSource, MessageIds = messageIds };
                        var clearResult = ResultMessage.Convert(await _clientLeaf.SendAsync(clearRequest, 10 * 1000));
                        if (clearResult != null && clearResult != CCR.OK)
                        {
                            throw new InvalidOperationException("ClearFailedMessages fail");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(String.Format("LoadFailedMessages Failed,ex:{0}", ex));
            }
        }
        
        /// <summary>
        /// Returns a MessageContext when the reply is a SendMessageResult. Two known result codes
        /// become specific exceptions. Any other outcome, including a null reply, is logged where a
        /// code exists and ends in InvalidOperationException. None of these are caught here.
        /// </summary>
        public MessageContext SendMessage(IMessageContentParameter parameter, String nickName)
        {
            // The prefixed content is both sent and stored in the returned MessageContext, so the
            // local copy matches what went to the server.
            var finalContent = parameter.AddKeyPrefix();
            // The using disposes the pooled request on every exit, including the throws inside the
            // block.
            using (var request = MessagePool.GetMessage<SendMessageRequest>())
            {
                request.TableId = parameter.ChatTableId;
                request.SenderId = _accountId;
                request.NickName = nickName;
                request.Content = finalContent;

                var serverResult = _clientLeaf.Send(request, 10 * 1000);
                var sendResult = SendMessageResult.Convert(serverResult);
                if (sendResult != null)
                {
                    return new MessageContext(sendResult.MessageId, parameter.ChatTableId, _accountId, finalContent, sendResult.Time);
                }

                // The same reply is tried as a ResultMessage once it turns out not to be a
                // SendMessageResult.
                var result = ResultMessage.Convert(serverResult);
                if (result != null)
                {
                    if (result == CCR.TableNotExits)
                    {
                        throw new ChatTableNotExistingException();
                    }
                    if (result == CCR.NoSpeaking)
                    {
                        throw new NoPermissionSpeakingException();
                    }

                    Logger.WriteLineError(String.Format("SendMessage fail,server return result code:{0}", result.ResultCode));
                }
            }

            // Reached for a null reply, for a reply of neither type, and for any code other than
            // the two mapped above.
            throw new InvalidOperationException("SendMessage fail");
        }

        /// <summary>
        /// Rejects a null or empty id before sending. It converts the reply through
        /// CreateLocalChatTable, which can do local address-book lookups for names. It does not
        /// raise ChatTableCreated, and any reply that is not a GetChatTableResult throws.
        /// </summary>
        public async Task<LocalChatTable> GetChatTableAsync(String chatTableId)
        {
            if (String.IsNullOrEmpty(chatTableId))
            {
                throw new InvalidOperationException("Chat table is null when try to get chat table from server");
            }
            Logger.WriteLineInfo("Get chat table async with id " + chatTableId);
            using (var request = MessagePool.GetMessage<GetChatTableRequest>())
            {
                request.TableId = chatTableId;
                var result = GetChatTableResult.Convert(await _clientLeaf.SendAsync(request, 10 * 1000));
                if (result != null)
                {
                    var tableName = result.TableName;
                    var masterId = result.MasterId;
                    var isGroup = result.IsGroup;
                    var isCourse = result.IsCourse;
                    return CreateLocalChatTable(tableName, result.Members.ToList(), chatTableId, isGroup, masterId, isCourse);
                }
            }

            throw new InvalidOperationException("GetChatTableAsync fail");
        }

        /// <summary>
        /// Blocking counterpart of GetChatTableAsync without the empty-id check, so an empty id is
        /// sent to the server as it is.
        /// </summary>
        public LocalChatTable GetChatTable(String chatTableId)
        {
            using (var request = MessagePool.GetMessage<GetChatTableRequest>())
            {
                request.TableId = chatTableId;
                var result = GetChatTableResult.Convert(_clientLeaf.Send(request, 10 * 1000));
                if (result != null)
                {
                    var tableName = result.TableName;
                    var masterId = result.MasterId;
                    var isGroup = result.IsGroup;
                    var isCourse = result.IsCourse;
                    return CreateLocalChatTable(tableName, result.Members.ToList(), chatTableId, isGroup, masterId, isCourse);
                }
            }

            throw new InvalidOperationException("GetChatTable fail");
        }

        /// <summary>
        /// The fixed notice-table id is answered locally. If it appears anywhere in the list, only
        /// the notice table is returned and the other ids are not requested. Example: ids {A,
        /// notice id} returns a one-item list with the notice table, and A is never fetched.
        /// Otherwise all ids go to the server in one request.
        /// </summary>
        public IEnumerable<LocalChatTable> GetNewChatTables(IEnumerable<String> chatTableIds)
        {
            // chatTableIds is enumerated twice, by Contains and later by ToList, so a lazily built
            // sequence is evaluated twice.
            if (!chatTableIds.Contains("7D038DE97E574576A8B837BCFB51A2C5"))
            {
                using (var request = MessagePool.GetMessage<GetChatTableByIdsRequest>())
                {
                    request.ChatTableIds = chatTableIds.ToList();
                    var result = GetChatTableByIdsResult.Convert(_clientLeaf.Send(request, 10 * 1000));
                    if (result != null)
                    {
                        var localChatTables = new List<LocalChatTable>();
                        foreach (var chatTableMessage in result.ChatTableMessages)
                        {
                            var id = chatTableMessage.TableId;
                            var tableName = chatTableMessage.TableName;
                            var masterId = chatTableMessage.MasterId;
                            var isGroup = chatTableMessage.IsGroup;
                            var isCourse = chatTableMessage.IsCourse;
                            var localChatTable = CreateLocalChatTable(tableName, chatTableMessage.Members.ToList(), id, isGroup, masterId, isCourse);
                            localChatTables.Add(localChatTable);
                        }

                        return localChatTables;
                    }
                }
            }
            else
            {
                var localChatTables = new List<LocalChatTable>();
                // While the translated name is non-empty, CreateLocalChatTable skips its name
                // fallback, so the empty member list is never searched.
                var clientLocalChatTable = CreateLocalChatTable(TranslateHelper.Translate("ClientMainWindowNotice"), new List<ChatMemberMessage>(), "7D038DE97E574576A8B837BCFB51A2C5", false, "", false);
                localChatTables.Add(clientLocalChatTable);
                return localChatTables;
            }

            // Reached only when the batch reply does not convert to a GetChatTableByIdsResult.
            throw new InvalidOperationException("GetChatTables fail");
        }

        /// <summary>
        /// Differs from CreateOneToOneChatAsync only in the isGroup flag stored on the local table.
        /// The request sent to the server is built the same way.
        /// </summary>
        public async Task<CreateChatTableOutcome> CreateGroupChatAsync(IList<LocalUserAddress> members)
        {
            return await CreateChatTable(members, true);
        }

        public async Task<CreateChatTableOutcome> CreateOneToOneChatAsync(IList<LocalUserAddress> members)
        {
            return await CreateChatTable(members, false);
        }

        /// <summary>
        /// Reports every outcome as a CreateChatTableOutcome and never throws. The reply is read as
        /// success, unknown accounts or non-friends. Any other reply, and any exception, becomes
        /// Fail.
        /// </summary>
        private async Task<CreateChatTableOutcome> CreateChatTable(IList<LocalUserAddress> members, Boolean isGroup)
        {
            try
            {
                var ids = members.Select(x => x.Id).ToList();
                using (var request = MessagePool.GetMessage<CreateChatTableRequest>())
                {
                    // CreatorId is the first member id that is not this account. Example: [me, B,
                    // C] gives B. If every member is this account, First throws, and the catch
                    // turns that into Fail.
                    request.CreatorId = ids.First(x => x != _accountId);
                    request.MemberIds = ids;
                    var result = await _clientLeaf.SendAsync(request, 10 * 1000);
                    var createResult = CreateChatTableResult.Convert(result);
                    if (createResult != null)
                    {
                        var tableId = createResult.TableId;
                        var tableName = createResult.TableName;
                        // The local master is this account whatever CreatorId was sent.
                        var masterId = _accountId;
                        // With no name from the server, the first other member's display name is
                        // used. isGroup is not checked, so this also applies to group tables.
                        if (String.IsNullOrEmpty(tableName))
                        {
                            tableName = GetOneToOneChatTableName(members);
                        }

                        // Members come from the caller's addresses, not from the server reply, so
                        // their names and avatars are the caller's values.
                        var localChatTable = new LocalChatTable(members.Select(m => new LocalTableMember { MemberId = m.Id, MemberName = m.DisplayName, SmallAvatar = m.SmallAvatar, TableId = tableId }))
                        {
                            Id = tableId,
                            Name = tableName,
                            IsGroup = isGroup,
                            MasterId = masterId,
                            LastUpdateTime = DateTime.Now,
                        };
                        // Subscribers hear about the new table before the caller receives the
                        // outcome.
                        OnChatTableCreated(localChatTable);
                        return new CreateChatTableOutcome(CreateChatTableStatus.Success, localChatTable, "Create chat table success");
                    }

                    // The same reply is tried against each result type in turn, and the first
                    // conversion that succeeds decides the outcome.
                    var existingNotExistingUsers = AccountsIsNotExsitingResult.Convert(result);
                    if (existingNotExistingUsers != null)
                    {
                        return new CreateChatTableOutcome(CreateChatTableStatus.HasInvalidUsers, existingNotExistingUsers.AccountIds, "Existing not existing users");
                    }

                    var usersIsNotFriends = UsersIsNotFriendsResult.Convert(result);
                    if (usersIsNotFriends != null)
                    {
                        return new CreateChatTableOutcome(CreateChatTableStatus.NotFriends, usersIsNotFriends.NotFriendIds, "Existing not friend users");
                    }

                    return new CreateChatTableOutcome(CreateChatTableStatus.Fail, "CreateChatTable fail");
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(String.Format("CreateChatTable Exception:{0}", ex));
                return new CreateChatTableOutcome(CreateChatTableStatus.Fail, "CreateChatTable fail");
            }
        }

        /// <summary>
        /// Returns true only when the reply converts to a ResultMessage equal to OK. A null reply,
        /// another reply type or another code gives false. Exceptions from SendAsync are not
        /// caught.
        /// </summary>
        public async Task<Boolean> ChangeTableMemberSpeakingState(String tableId, SpeakingState state, Boolean isAllNoSpeaking, String memberId)
        {
            using (var request = MessagePool.GetMessage<ChangeTableMemberSpeakingState>())
            {
                request.TableId = tableId;
                request.SpeakingState = state;
                request.IsAllNoSpeaking = isAllNoSpeaking;
                request.MemberId = memberId;
                var result = await _clientLeaf.SendAsync(request, 10 * 1000);
                if (result != null)
                {
                    var resultMessage = ResultMessage.Convert(result);
                    if (resultMessage != null && resultMessage == CCR.OK)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Sends a ChangeStudentSpeakingState carrying the list as MemberIds, with the same
        /// true/false rule as the single-member overload.
        /// </summary>
        public async Task<Boolean> ChangeTableMemberSpeakingState(String tableId, SpeakingState state, List<String> exceptMembers)
        {
            using (var request = MessagePool.GetMessage<ChangeStudentSpeakingState>())
            {
                request.TableId = tableId;
                request.SpeakingState = state;
                request.MemberIds = exceptMembers;
                var result = await _clientLeaf.SendAsync(request, 10 * 1000);
                if (result != null)
                {
                    var resultMessage = ResultMessage.Convert(result);
                    if (resultMessage != null && resultMessage == CCR.OK)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Throws InvalidOperationException if every member is this account, for example a list
        /// containing only yourself.
        /// </summary>
        private String GetOneToOneChatTableName(IList<LocalUserAddress> members)
        {
            return members.First(x => x.Id != _accountId).DisplayName;
        }

        /// <summary>
        /// Each incoming message is tried against three converters in order: chat notification,
        /// new-record notification and join notification. Every one that matches is handled. An
        /// exception is logged and swallowed, which skips the remaining converters for that
        /// message.
        /// </summary>
        private void OnMessageArrived(Object sender, Message e)
        {
            try
            {
                var chatMessageEvent = ReceiveMessageNotification.Convert(e);
                if (chatMessageEvent != null)
                {
                    Logger.WriteLineInfo("MessageCenter ReceiveMessageNotification Arrived  TableId:" + chatMessageEvent.TableId + ",Content:" + chatMessageEvent.Content);
                    IChatMessage chatMessage;
                    // Self parsing needs both ids to be this account. Example: sender me and
                    // receiver X uses ParseOtherMessage.
                    if (_accountId == chatMessageEvent.SenderId && _accountId == chatMessageEvent.ReceiverId)
                    {
                        chatMessage = _chatMessageParser.ParsesSelfMessage(chatMessageEvent);
                    }
                    else
                    {
                        chatMessage = _chatMessageParser.ParseOtherMessage(chatMessageEvent);
                    }

                    if (chatMessage != null)
                    {
                        OnChatMessagesArrived(new List<IChatMessage> { chatMessage });
                    }
                }

                #region 新的就诊创建时的消息通知

                // A new-record notification becomes a made-up incoming message in the fixed notice
                // table, which GetNewChatTables serves locally. Its sender is a translated label
                // rather than an account id.
                var addNewRecordNotification = Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords.AddNewRecordNotification.Convert(e);
                if (addNewRecordNotification != null)
                {
                    // The text is built from translated labels and notification fields. The time
                    // shown is the local clock formatted to minutes, not a time taken from the
                    // notification.
                    var chatMessageEvent1 = new ReceiveMessageNotification
                    {
                        Content = "TEXT: " + TranslateHelper.Translate("PatientName") + "：" + addNewRecordNotification.PatientName + "\n " + TranslateHelper.Translate("PatientIdHeader") + ":" + addNewRecordNotification.PatientId + "\n " + TranslateHelper.Translate("CreateTime") + "：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "\n " + TranslateHelper.Translate("WhereFrom") + "：" + addNewRecordNotification.ComeFrom,
                        SenderId = TranslateHelper.Translate("ClientMainWindow"),
                        ReceiverId = _accountId,
                        Time = DateTime.Now,
                        TableId = "7D038DE97E574576A8B837BCFB51A2C5",
                        Id = Guid.NewGuid().ToString().Replace("-", "").ToUpper() + "_" + Guid.NewGuid().ToString().Replace("-", "").ToUpper(),
                    };
                    var chatMessage1 = _chatMessageParser.ParseOtherMessage(chatMessageEvent1);
                    if (chatMessage1 != null)
                    {
                        OnChatMessagesArrived(new List<IChatMessage> { chatMessage1 });
                    }
                }
               
                #endregion 新的就诊创建时的消息通知

                // A join notification becomes a local table with isCourse false and is raised
                // through the same ChatTableCreated event as a table created here.
                var joinChatTableEvent = JoinChatTableNotification.Convert(e);
                if (joinChatTableEvent != null)
                {
                    var tableId = joinChatTableEvent.TableId;
                    var tableName = joinChatTableEvent.TableName;
                    var masterId = joinChatTableEvent.MasterId;
                    var isGroup = joinChatTableEvent.IsGroup;
                    var members = joinChatTableEvent.Members;
                    var chatTable = CreateLocalChatTable(tableName, members, tableId, isGroup, masterId, false);
                    OnChatTableCreated(chatTable);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(String.Format("MessageCenter Receive Message Error:{0}", ex));
            }
        }

        /// <summary>
        /// Lets other code push a message into the same event stream as server messages, wrapped in
        /// a one-item list.
        /// </summary>
        public void AddChatMessage(IChatMessage chatMessage)
        {
            OnChatMessagesArrived(new List<IChatMessage> { chatMessage });
        }

        /// <summary>
        /// Handlers run synchronously on the calling thread. With no subscribers nothing happens.
        /// </summary>
        private void OnChatMessagesArrived(IEnumerable<IChatMessage> chatMessages)
        {
            ChatMessagesArrived?.Invoke(this, chatMessages);
        }

        /// <summary>
        /// With no name, the table takes the name of the first member other than this account, and
        /// throws InvalidOperationException when there is none, for example an empty list. Each
        /// member name goes through GetMemberName, so n members cause up to n + 1 local lookups.
        /// </summary>
        private LocalChatTable CreateLocalChatTable(String tableName, List<ChatMemberMessage> members, String tableId, Boolean isGroup, String masterId, Boolean isCourse)
        {
            if (String.IsNullOrEmpty(tableName))
            {
                var otherMember = members.First(x => x.MemberId != _accountId);
                tableName = GetMemberName(otherMember);
            }
            return new LocalChatTable(members.Select(m => new LocalTableMember { MemberId = m.MemberId, MemberName = GetMemberName(m), TableId = tableId, SmallAvatar = m.SmallAvatar }))
            {
                Id = tableId,
                Name = tableName,
                IsGroup = isGroup,
                MasterId = masterId,
                LastUpdateTime = DateTime.Now,
                IsCourse = isCourse,
            };
        }

        /// <summary>
        /// Precedence is local address-book DisplayName, then a non-empty nickname, then
        /// MemberName. Example: no local entry, nickname "" and MemberName "M1" gives "M1".
        /// </summary>
        private String GetMemberName(ChatMemberMessage memberMessage)
        {
            var chatMember = _localDataManager.Get<LocalUserAddress>(memberMessage.MemberId);
            if (chatMember == null)
            {
                if (!String.IsNullOrEmpty(memberMessage.MemberNickName))
                {
                    return memberMessage.MemberNickName;
                }

                return memberMessage.MemberName;
            }
            return chatMember.DisplayName;

        }

        /// <summary>
        /// Raises ChatTableCreated synchronously, and does nothing when there are no subscribers.
        /// </summary>
        private void OnChatTableCreated(LocalChatTable e)
        {
            ChatTableCreated?.Invoke(this, e);
        }

        /// <summary>
        /// Detaches from the leaf and clears the account. The cached storage info is kept.
        /// Initialize can attach a leaf again afterwards.
        /// </summary>
        public void Dispose()
        {
            if (_clientLeaf != null)
            {
                _clientLeaf.MessageArrived -= OnMessageArrived;
            }
            _accountId = String.Empty;
            _clientLeaf = null;
        }

        /// <summary>
        /// Asks for up to messageCount messages of the table relative to lastMessageTime and keeps
        /// only other senders' messages. These are marked played, read and received, and returned
        /// oldest first in local time. A null reply gives an empty list, and exceptions are logged
        /// and also give an empty list.
        /// </summary>
        public List<LocalMessage> GetMessageFromSever(String tableId, Int32 messageCount, DateTime lastMessageTime)
        {
            try
            {
                var result = new List<LocalMessage>();
                using (var request = MessagePool.GetMessage<GetChatMessagesRequest>())
                {
                    // The time goes out in UTC, and returned times are turned back into local time
                    // below.
                    request.LastChatTime = lastMessageTime.ToUniversalTime();
                    request.TableId = tableId;
                    request.Limit = messageCount;
                    request.SenderId = _accountId;
                    var message = _clientLeaf.Send(request, 10 * 1000);
                    if (message != null)
                    {
                        var getChatMessagesResult = GetChatMessagesResult.Convert(message);
                        if (getChatMessagesResult.ChatInfoMessages != null)
                        {
                            // Own messages are dropped after the server applies its limit.
                            // Example: limit 20 with 5 own messages returns at most 15.
                            foreach (var chatInfoMessage in getChatMessagesResult.ChatInfoMessages.Where(c => c.SenderId != _accountId))
                            {
                                // The TransferId is generated locally for each message, not taken
                                // from the server.
                                var transferId = IdHelper.Generate<String>();
                                var chatMessage = new LocalMessage
                                {
                                    Id = chatInfoMessage.MessageId,
                                    TableId = chatInfoMessage.TableId,
                                    Content = chatInfoMessage.Content,
                                    TransferId = transferId,
                                    SenderId = chatInfoMessage.SenderId,
                                    NickName = chatInfoMessage.NickName,
                                    HasPlayed = true,
                                    HasRead = true,
                                    Status = MessageStatus.ReceiveSuccess,
                                    UpdateTime = chatInfoMessage.Time.ToLocalTime(),
                                };
                                result.Add(chatMessage);
                            }
                        }
                    }
                }
                // Sorts by local UpdateTime ascending, so callers get the oldest message first.
                return result.OrderBy(m => m.UpdateTime).ToList();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(String.Format("MessageCenter GetMessageFromSever Error:{0}", ex));
                return new List<LocalMessage>();
            }
        }

        /// <summary>
        /// Returns null for a null reply, for a reply of another type, or after an exception, which
        /// is logged as a warning.
        /// </summary>
        public GetAddressesResult GetFriends()
        {
            try
            {
                using (var request = MessagePool.GetMessage<GetAddressesRequest>())
                {
                    var message = _clientLeaf.Send(request, 10 * 1000);
                    if (message != null)
                    {
                        var result = GetAddressesResult.Convert(message);
                        if (result != null)
                        {
                            return result;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineWarn(String.Format("GetFriends fail {0}", ex));
                return null;
            }

            return null;
        }

        /// <summary>
        /// The storage info comes from the cache or from a blocking fetch. If the fetch fails, null
        /// is passed on to UploadHelper unchanged.
        /// </summary>
        public String UploadFile(String filePath, Action<Double> progress = null, CancellationTokenSource cancelTokenSource = null)
        {
            return Storage.UploadHelper.UploadFile(GetStorageInfo(), filePath, this._accountId, progress, cancelTokenSource, true, false);
        }

        /// <summary>
        /// Passes the platform's VCloudFolder where the single-file overload passes the account id,
        /// and returns a list of strings instead of one.
        /// </summary>
        public List<String> UploadLargeFile(String filePath, Action<Double> progress = null, CancellationTokenSource cancelTokenSource = null)
        {
            return Storage.UploadHelper.UploadLargeFile(GetStorageInfo(), filePath, _platformManager.VCloudFolder, progress, cancelTokenSource);
        }

        /// <summary>
        /// Byte-array upload with no progress callback or cancellation, using the same cached
        /// storage info.
        /// </summary>
        public String UploadFile(Byte[] fileData)
        {
            return UploadHelper.UploadFile(GetStorageInfo(), fileData, null, null, false);
        }

        /// <summary>
        /// Only the upload is awaited. GetStorageInfo still runs synchronously first and may block
        /// on its request.
        /// </summary>
        public async Task<String> UploadFileAsync(Byte[] fileData)
        {
            return await UploadHelper.UploadFileAsync(GetStorageInfo(), fileData, null, null, true, false);
        }

        /// <summary>
        /// Other callers wait on the lock while one thread sends the blocking request. A failed
        /// fetch leaves null and is retried on the next call, and a success is cached for the
        /// instance's lifetime.
        /// </summary>
        private Storage.Upload.StorageInfo GetStorageInfo()
        {
            lock (_storageInfoLocker)
            {
                if (_storageInfo == null)
                {
                    using (var request = MessagePool.GetMessage<GetStorageServerRequest2>())
                    {
                        var result = GetStorageServerResult2.Convert(_clientLeaf.Send(request, 10 * 1000));
                        if (result != null)
                        {
                            var serverUrl = result.ServerUrl;
                            var storageType = result.StorageType;
                            var config = result.Config;

                            _storageInfo = new Storage.Upload.StorageInfo
                            {
                                Url = serverUrl,
                                StorageType = storageType,
                                Config = config
                            };
                            // Runs only on the call that fills the cache, so the node mapping is
                            // set up from the first successful storage reply and not on later
                            // calls.
                            Storage.ObjectStorageInfo.NodeMapping.NodeMappingInilization(_storageInfo.StorageNodeItems);
                        }
                    }
                }
                return _storageInfo;
            }
        }
    }
}
