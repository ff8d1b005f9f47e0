/*
 * Bridges the chat protocol and the client app: it sends chat requests over a ClientLeaf
 * connection, turns the replies into local tables and messages, and raises events for what the
 * server pushes. Initialize must run first, because it stores the account id and the leaf that
 * every request uses and subscribes OnMessageArrived to incoming messages; Dispose removes that
 * subscription. Pushed and replayed messages both go through ChatMessageParser. Start and accept
 * live-talking signals go to their own events rather than ChatMessagesArrived. Tables from replies
 * and join notifications are built by the shared CreateLocalChatTable helper, which resolves
 * member names through the local data manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community.RTCLiveTalking;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Exceptions;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Account;
using Alsaren.vCloud.Protocol.Messages.Client.Chat;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{

    /// <summary>
    /// Holds per-account state (_accountId, _clientLeaf) between Initialize and Dispose; its
    /// request methods are safe to call only in that window, since they dereference _clientLeaf
    /// directly.
    /// </summary>
    public class MessageCenter : IMessageCenter, IFeature, IDisposable
    {
        /// <summary>
        /// Raised with the parsed live-talking info when a start request arrives, either pushed
        /// live or replayed by LoadFailedMessages/LoadFailedMessagesAsync.
        /// </summary>
        public event EventHandler<LiveTalkingInfo> StartLiveTalkingReceived;

        /// <summary>
        /// Raised only from the live push path, carrying the table id and the sender id of the
        /// cancel message.
        /// </summary>
        public event EventHandler<CancelLiveTalkingEventArgs> CancelLiveTalkingReceived;

        /// <summary>
        /// Raised with the parsed live-talking info for an accept request, from the same paths as
        /// StartLiveTalkingReceived.
        /// </summary>
        public event EventHandler<LiveTalkingInfo> AcceptLiveTalkingReceived;

        /// <summary>
        /// Raised when a table is created by this client (CreateChatTable) or announced by the
        /// server through a join notification.
        /// </summary>
        public event EventHandler<LocalChatTable> ChatTableCreated;

        /// <summary>
        /// Receives batches: replayed failed messages arrive as one list, while pushed and locally
        /// added messages arrive as single-item lists.
        /// </summary>
        public event EventHandler<IEnumerable<IChatMessage>> ChatMessagesArrived;

        /// <summary>
        /// Local account id; it decides which parser handles a message, which member is skipped
        /// when naming a table, and which sent messages are filtered out in GetMessageFromSever.
        /// </summary>
        private string _accountId;
        /// <summary>
        /// Connection used for every request; it is set by Initialize and set back to null by
        /// Dispose.
        /// </summary>
        private ClientLeaf _clientLeaf;
        private readonly ChatMessageParser _chatMessageParser;
        private readonly ILocalDataManager _localDataManager;
        private readonly IPlatformManager _platformManager;

        /// <summary>
        /// Raised with the table id when a pushed live-talking message reports that starting
        /// failed.
        /// </summary>
        public event EventHandler<string> StartLiveTalkingFailed;


        /// <summary>
        /// Managers are resolved from AppManager at construction time, so both must already be
        /// registered when a MessageCenter is created.
        /// </summary>
        public MessageCenter()
        {
            _chatMessageParser = new ChatMessageParser();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }


        /// <summary>
        /// Each call adds another MessageArrived subscription. Dispose detaches the handler only
        /// from the leaf stored last, so this is meant to be called once per instance.
        /// </summary>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _accountId = accountId;
            _clientLeaf = clientLeaf;
            _clientLeaf.MessageArrived += OnMessageArrived;
        }

        /// <summary>
        /// The URL is derived from the current connection, so this needs Initialize first.
        /// </summary>
        public string GetStorageUrl()
        {
            return StorageUrlHelper.GetChatStorageServerUrl(_clientLeaf);
        }

        /// <summary>
        /// Asks the server for messages stored as undelivered for this account and login source,
        /// replays them through the same parser as live pushes, then asks the server to clear every
        /// id it handled. Every failure, including a failed clear, is caught and only logged, so
        /// callers never see an exception.
        /// </summary>
        public void LoadFailedMessages(LoginSource loginSource)
        {
            try
            {
                //모두 읽기
                LoadFailedMessagesRequest loadFailedMessagesRequest = new LoadFailedMessagesRequest
                {
                    ChatMemberId = _accountId,
                    SessionSource = (int) loginSource
                };
                var sendResult = _clientLeaf.Send(loadFailedMessagesRequest);

                // A null conversion means the reply was not a LoadFailedMessagesResult; nothing is
                // replayed or cleared in that case.
                var loadFailedMessagesResult = LoadFailedMessagesResult.Convert(sendResult);
                if (loadFailedMessagesResult != null)
                {
                    var messageIds = new List<string>();
                    var failMessages = loadFailedMessagesResult.FailedMessages.ToList();
                    var chatMessages = new List<IChatMessage>();
                    foreach (var message in failMessages)
                    {
                        var messageId = message.MessageId;
                        var tableId = message.TableId;
                        var senderId = message.SenderId;
                        var content = message.Content;
                        var messageTime = message.Time;
                        var notification = new ReceiveMessageNotification
                        {
                            TableId = tableId,
                            Id = messageId,
                            SenderId = senderId,
                            ReceiverId = _accountId,
                            Time = messageTime,
                            Content = content,
                        };
                        // Sender alone picks the parser here, whereas OnMessageArrived also
                        // requires the receiver to be this account before treating a message as
                        // self-sent.
                        var chatMessage = _accountId == senderId
                            ? _chatMessageParser.ParsesSelfMessage(notification) : _chatMessageParser.ParseOtherMessage(notification);
                        if (chatMessage != null)
                        {
                            if (chatMessage is LiveTalkingChatMessage liveTalkingChatMessage)
                            {
                                // On iOS a live-talking message is neither raised nor shown, but
                                // its id is still queued so the server clears it.
                                if (_platformManager.OSType == OSType.IOS) { messageIds.Add(messageId); continue; }
                                // Start and accept requests become events instead of chat entries,
                                // so they never appear in the ChatMessagesArrived batch.
                                if (liveTalkingChatMessage.IsStartLiveTalkingRequest)
                                {
                                    StartLiveTalkingReceived?.Invoke(this, liveTalkingChatMessage.ParseLiveTalkingMessage());
                                }
                                else if (liveTalkingChatMessage.IsAcceptLiveTalkingRequest)
                                {
                                    AcceptLiveTalkingReceived?.Invoke(this, liveTalkingChatMessage.ParseLiveTalkingMessage());
                                }
                                else
                                {
                                    chatMessages.Add(chatMessage);
                                }
                            }
                            else if (chatMessage is RTCLiveTalkingChatMessage rtcliveTalkingChatMessage)
                            {
                                //different with the other module
                                if (_platformManager.OSType == OSType.IOS) { messageIds.Add(messageId); continue; }
                                chatMessages.Add(chatMessage);
                            }
                            else
                            {
                                chatMessages.Add(chatMessage);
                            }
                        }

                        // Reached for every message that was not skipped on iOS, including ones
                        // the parser returned null for. Unparseable messages are therefore cleared
                        // on the server as well.
                        messageIds.Add(messageId);
                    }

                    //LoadedFailedMessagesSuccessFully, Clear MessageIds
                    if (chatMessages.Any())
                    {
                        // All replayed messages are delivered in one event before the clear
                        // request is sent.
                        OnChatMessagesArrived(chatMessages);
                    }

                    if (messageIds.Count > 0)
                    {
                        var clearFailedMessagesRequest = new ClearFailedMessagesRequest
                        {
                            MemberId = _accountId,
                            SessionSource = (int) loginSource,
                            MessageIds = messageIds
                        };
                        var result = _clientLeaf.Send(clearFailedMessagesRequest);
                        var resultMessage = ResultMessage.Convert(result);
                        // A reply that does not convert to a result code counts as success; only a
                        // non-OK code throws. The throw is caught below and only logged.
                        if (resultMessage != null && resultMessage != CCR.OK)
                        {
                            throw new InvalidOperationException("ClearFailedMessages fail");
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"LoadFailedMessages Failed,ex:{ex}");
            }

        }

        /// <summary>
        /// Same flow as LoadFailedMessages but awaited, with two differences: it has no iOS branch,
        /// so live-talking messages are raised or shown on every platform, and ChatMessagesArrived
        /// is raised on a thread-pool thread through Task.Run.
        /// </summary>
        public async Task LoadFailedMessagesAsync(LoginSource loginSource)
        {
            try
            {
                //모두 읽기
                var loadFailedMessagesRequest = new LoadFailedMessagesRequest
                {
                    ChatMemberId = _accountId,
                    SessionSource = (int) loginSource
                };
                // A failed send surfaces as an exception and ends in the logging catch below.
                var sendResult = await _clientLeaf.SendAsync(loadFailedMessagesRequest);

                var loadFailedMessagesResult = LoadFailedMessagesResult.Convert(sendResult);
                if (loadFailedMessagesResult != null)
                {
                    var messageIds = new List<string>();
                    var failMessages = loadFailedMessagesResult.FailedMessages.ToList();
                    var chatMessages = new List<IChatMessage>();
                    foreach (var message in failMessages)
                    {
                        var messageId = message.MessageId;
                        var tableId = message.TableId;
                        var senderId = message.SenderId;
                        var content = message.Content;
                        var messageTime = message.Time;
                        var notification = new ReceiveMessageNotification
                        {
                            TableId = tableId,
                            Id = messageId,
                            SenderId = senderId,
                            ReceiverId = _accountId,
                            Time = messageTime,
                            Content = content,
                        };
                        var chatMessage = _accountId == senderId
                            ? _chatMessageParser.ParsesSelfMessage(notification) : _chatMessageParser.ParseOtherMessage(notification);
                        if (chatMessage != null)
                        {
                            if (chatMessage is LiveTalkingChatMessage liveTalkingChatMessage)
                            {
                                if (liveTalkingChatMessage.IsStartLiveTalkingRequest)
                                {
                                    StartLiveTalkingReceived?.Invoke(this, liveTalkingChatMessage.ParseLiveTalkingMessage());
                                }
                                else if (liveTalkingChatMessage.IsAcceptLiveTalkingRequest)
                                {
                                    AcceptLiveTalkingReceived?.Invoke(this, liveTalkingChatMessage.ParseLiveTalkingMessage());
                                }
                                else
                                {
                                    chatMessages.Add(chatMessage);
                                }
                            }
                            else if (chatMessage is RTCLiveTalkingChatMessage rtcliveTalkingChatMessage)
                            {
                                //Different with the other module.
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
                        //LoadedFailedMessagesSuccessFully, Clear MessageIds
                        await Task.Run(() => { OnChatMessagesArrived(chatMessages); });
                    }

                    if (messageIds.Count > 0)
                    {
                        var clearFailedMessagesRequest = new ClearFailedMessagesRequest
                        {
                            MemberId = _accountId,
                            SessionSource = (int) loginSource,
                            MessageIds = messageIds
                        };
                        var result = await _clientLeaf.SendAsync(clearFailedMessagesRequest);
                        var resultMessage = ResultMessage.Convert(result);
                        if (resultMessage != null && resultMessage != CCR.OK)
                        {
                            throw new InvalidOperationException("ClearFailedMessages fail");
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"LoadFailedMessages Failed,ex:{ex}");
            }
        }

        /// <summary>
        /// Prefixes the content with the parameter's key prefix, sends it to the table, and returns
        /// a MessageContext built from the server's message id and time together with the prefixed
        /// content. Every reply that is not a SendMessageResult ends in an exception: a missing
        /// table and a speaking ban get their own exception types, and anything else, including a
        /// null result code, reaches the generic throw after the using block.
        /// </summary>
        public MessageContext SendMessage(IMessageContentParameter parameter)
        {
            var content = parameter.AddKeyPrefix();
            // The pooled request is disposed by the using block on every return or throw path.
            using (var request = MessagePool.GetMessage<SendMessageRequest>())
            {
                request.TableId = parameter.ChatTableId;
                request.SenderId = _accountId;
                request.Content = content;
                var result = _clientLeaf.Send(request);

                var sendMessageResult = SendMessageResult.Convert(result);
                if (sendMessageResult != null)
                {
                    return new MessageContext(sendMessageResult.MessageId, parameter.ChatTableId, _accountId, content,
                        sendMessageResult.Time);
                }

                var resultMessage = ResultMessage.Convert(result);
                if (resultMessage != null)
                {
                    if (resultMessage == CCR.TableNotExits)
                    {
                        throw new ChatTableNotExistingException();
                    }

                    if (resultMessage == CCR.NoSpeaking)
                    {
                        throw new NoPermissionSpeakingException();
                    }
                }
            }
            // Reached when the reply is neither a send result nor one of the two recognised error
            // codes.
            throw new InvalidOperationException("SendMessage fail");
        }



        /// <summary>
        /// Fetches one table by id and converts it through CreateLocalChatTable. Any reply that is
        /// not a GetChatTableResult throws InvalidOperationException. Exceptions from SendAsync are
        /// not caught.
        /// </summary>
        public async Task<LocalChatTable> GetChatTableAsync(string chatTableId)
        {
            using (var request = MessagePool.GetMessage<GetChatTableRequest>())
            {
                request.TableId = chatTableId;
                var result = await _clientLeaf.SendAsync(request);
                var getChatTableResult = GetChatTableResult.Convert(result);
                if (getChatTableResult != null)
                {
                    var tableName = getChatTableResult.TableName;
                    var masterId = getChatTableResult.MasterId;
                    var isGroup = getChatTableResult.IsGroup;
                    var isCourse = getChatTableResult.IsCourse;
                    return CreateLocalChatTable(tableName, getChatTableResult.Members.ToList(), chatTableId, isGroup,
                        masterId,isCourse);
                }
            }
            throw new InvalidOperationException("GetChatTableAsync fail");
        }

        /// <summary>
        /// Blocking counterpart of GetChatTableAsync with the same conversion and failure rule.
        /// </summary>
        public LocalChatTable GetChatTable(string chatTableId)
        {
            using (var request = MessagePool.GetMessage<GetChatTableRequest>())
            {
                request.TableId = chatTableId;
                var result = _clientLeaf.Send(request);
                var getChatTableResult = GetChatTableResult.Convert(result);
                if (getChatTableResult != null)
                {
                    var tableName = getChatTableResult.TableName;
                    var masterId = getChatTableResult.MasterId;
                    var isGroup = getChatTableResult.IsGroup;
                    var isCourse = getChatTableResult.IsCourse;
                    return CreateLocalChatTable(tableName, getChatTableResult.Members.ToList(), chatTableId, isGroup,
                        masterId,isCourse);
                }
            }
            throw new InvalidOperationException("GetChatTable fail");
        }

        /// <summary>
        /// Fetches several tables in one request. The ids are materialised with ToList, so a null
        /// sequence throws before anything is sent. Tables are returned in reply order, and an
        /// empty reply list gives an empty result rather than an exception.
        /// </summary>
        public IEnumerable<LocalChatTable> GetNewChatTables(IEnumerable<string> chatTableIds)
        {
            using (var request = MessagePool.GetMessage<GetChatTableByIdsRequest>())
            {
                request.ChatTableIds = chatTableIds.ToList();
                var result = _clientLeaf.Send(request);
                var getChatTableResult = GetChatTableByIdsResult.Convert(result);
                if (getChatTableResult != null)
                {
                    var chatTables = new List<LocalChatTable>();
                    foreach (var chatTableMessage in getChatTableResult.ChatTableMessages)
                    {
                        var chatTableId = chatTableMessage.TableId;
                        var tableName = chatTableMessage.TableName;
                        var masterId = chatTableMessage.MasterId;
                        var isGroup = chatTableMessage.IsGroup;
                        var isCourse = chatTableMessage.IsCourse;
                        var chatTable = CreateLocalChatTable(tableName, chatTableMessage.Members.ToList(), chatTableId, isGroup, masterId,isCourse);
                        chatTables.Add(chatTable);
                    }
                    return chatTables;
                }
            }
            throw new InvalidOperationException("GetChatTables fail");
        }

        /// <summary>
        /// Thin wrappers: the flag only sets IsGroup on the resulting table. The member list and
        /// the request are the same for group and one-to-one chats.
        /// </summary>
        public async Task<CreateChatTableOutcome> CreateGroupChatAsync(IList<LocalUserAddress> members)
        {
            return await CreateChatTable(members, true);
        }

        public async Task<CreateChatTableOutcome> CreateOneToOneChatAsync(IList<LocalUserAddress> members)
        {
            return await CreateChatTable(members,false);
        }

        /// <summary>
        /// Builds the request from the members' ids and maps the reply to an outcome. The reply is
        /// tried as success, then unknown accounts, then non-friends, then generic failure, and the
        /// first match wins. Any exception, including First finding no member other than this
        /// account, is logged and turned into a Fail outcome instead of propagating.
        /// </summary>
        private async Task<CreateChatTableOutcome> CreateChatTable(IList<LocalUserAddress> members, bool isGroup)
        {
            try
            {
                var memberIds = members.Select(x => x.Id).ToList();
                using (var request = MessagePool.GetMessage<CreateChatTableRequest>())
                {
                    request.CreatorId = memberIds.First(x => x != _accountId);
                    request.MemberIds = memberIds;
                    var result = await _clientLeaf.SendAsync(request);
                    var createChatTableResult = CreateChatTableResult.Convert(result);
                    if (createChatTableResult != null)
                    {
                        // On success the table is built locally from the caller's member list, not
                        // from server data. MasterId is this account and IsCourse is left at its
                        // default.
                        var tableId = createChatTableResult.TableId;
                        var tableName = createChatTableResult.TableName;
                        var masterId = _accountId;
                        if (string.IsNullOrEmpty(tableName))
                        {
                            // An empty server name falls back to the first member who is not this
                            // account. With members [self, "Ann"] the table is named "Ann".
                            tableName = GetOneToOneChatTableName(members);
                        }
                        // Deferred LINQ query: the LocalTableMember objects are created when
                        // LocalChatTable enumerates the sequence.
                        var localTableMembers = members.Select(m => new LocalTableMember
                        {
                            MemberId = m.Id
                            , MemberName = m.DisplayName
                            , SmallAvatar = m.SmallAvatar
                            , TableId = tableId
                        });
                        var table = new LocalChatTable(localTableMembers)
                        {
                            Id = tableId,
                            Name = tableName,
                            IsGroup = isGroup,
                            MasterId = masterId,
                            LastUpdateTime = DateTime.Now
                        };
                        // ChatTableCreated fires before the outcome is returned, so subscribers
                        // see the table before the caller does.
                        OnChatTableCreated(table);
                        return new CreateChatTableOutcome(CreateChatTableStatus.Success, table, "Create chat table success");
                    }

                    var usersIsNotExisting = AccountsIsNotExsitingResult.Convert(result);
                    if (usersIsNotExisting != null)
                    {
                        return new CreateChatTableOutcome(CreateChatTableStatus.HasInvalidUsers, usersIsNotExisting.AccountIds, "Existing not existing users");
                    }

                    var userIsNotFriends = UsersIsNotFriendsResult.Convert(result);
                    if (userIsNotFriends != null)
                    {
                        return new CreateChatTableOutcome(CreateChatTableStatus.NotFriends, userIsNotFriends.NotFriendIds, "Existing not friend users");
                    }
                    return new CreateChatTableOutcome(CreateChatTableStatus.Fail, "CreateChatTable fail");
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"CreateChatTable Exception:{e}");
                return new CreateChatTableOutcome(CreateChatTableStatus.Fail, "CreateChatTable fail");
            }
        }
        /// <summary>
        /// Returns true only when the reply converts to a result code equal to OK. A null reply, a
        /// reply of another type, or any other code gives false. Exceptions from SendAsync
        /// propagate because nothing here catches them.
        /// </summary>
        public async Task<bool> ChangeTableMemberSpeakingState(string tableId, SpeakingState state, bool isAllNoSpeaking, string memberId)
        {
            using (var request = MessagePool.GetMessage<ChangeTableMemberSpeakingState>())
            {
                request.TableId = tableId;
                request.SpeakingState = state;
                request.IsAllNoSpeaking = isAllNoSpeaking;
                request.MemberId = memberId;
                var result = await _clientLeaf.SendAsync(request);
                if (result != null)
                {
                    var resultMessage = ResultMessage.Convert(result);
                    if (resultMessage == null)
                        return false;
                    if (resultMessage == CCR.OK)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// First throws InvalidOperationException when every member is this account;
        /// CreateChatTable's catch turns that into a Fail outcome.
        /// </summary>
        private string GetOneToOneChatTableName(IList<LocalUserAddress> members)
        {
            var friend = members.First(x => x.Id != _accountId);
            return friend.DisplayName;
        }

        /// <summary>
        /// Handler for every message pushed on the leaf. Each message is tried first as a chat
        /// message and then as a join notification. Exceptions are logged and swallowed so that one
        /// bad message does not break the event chain.
        /// </summary>
        private void OnMessageArrived(object sender, MessageArrivedEventArgs e)
        {
            try
            {
                var receiveMessageNotification = ReceiveMessageNotification.Convert(e.Message);
                if (receiveMessageNotification != null)
                {
                    // The OK reply is sent before parsing, so the server gets its acknowledgment
                    // even if parsing or a handler later throws.
                    e.Reply(CCR.OK);
                    IChatMessage chatMessage;
                    // Only a message sent by and to this account counts as self-sent; anything
                    // else goes to the other-message parser.
                    if (_accountId == receiveMessageNotification.SenderId && _accountId == receiveMessageNotification.ReceiverId)
                    {
                        //handle self message
                        chatMessage = _chatMessageParser.ParsesSelfMessage(receiveMessageNotification);
                    }
                    else
                    {
                        chatMessage = _chatMessageParser.ParseOtherMessage(receiveMessageNotification);
                    }

                    if (chatMessage is LiveTalkingChatMessage liveTalkingChatMessage)
                    {
                        if (liveTalkingChatMessage.IsStartLiveTalkingRequest)
                        {
                            Logger.WriteLineInfo("LIVETALKING:Receive Start LiveTalking Message");
                            StartLiveTalkingReceived?.Invoke(this, liveTalkingChatMessage.ParseLiveTalkingMessage());
                            // Start and accept requests return early: they skip
                            // ChatMessagesArrived and the join-notification check below.
                            return;
                        }
                        else if (liveTalkingChatMessage.IsAcceptLiveTalkingRequest)
                        {
                            Logger.WriteLineInfo("LIVETALKING:Receive Accept LiveTalking Message");
                            AcceptLiveTalkingReceived?.Invoke(this, liveTalkingChatMessage.ParseLiveTalkingMessage());
                            return;
                        }
                        else if (liveTalkingChatMessage.IsCancelLiveTalkingRequest)
                        {
                            // Unlike start and accept, a cancel message does not return, so it
                            // also reaches the start-failed check and is then delivered to
                            // ChatMessagesArrived like a normal message.
                            Logger.WriteLineInfo("LIVETALKING:Receive Cancel LiveTalking Message");
                            //如果收到的是取消会议请求，那么此刻另外人选择接受会议请求。
                            CancelLiveTalkingReceived?.Invoke(this, new CancelLiveTalkingEventArgs(receiveMessageNotification.TableId, receiveMessageNotification.SenderId));
                            Logger.WriteLineInfo("LIVETALKING:Receive Cancel LiveTalking Message Handled");
                        }

                        if (liveTalkingChatMessage.IsStartLiveTalkingFailed)
                        {
                            Logger.WriteLineInfo("LIVETALKING:Receive Start Fail LiveTalking Message");
                            StartLiveTalkingFailed?.Invoke(this, receiveMessageNotification.TableId);
                        }
                    }

                    // A null parse result is dropped silently; the server was already acknowledged
                    // above.
                    if (chatMessage != null)
                    {
                        OnChatMessagesArrived(new List<IChatMessage> {chatMessage});
                    }
                }

                // This conversion runs for every message that did not return early, not only when
                // the chat conversion failed.
                var joinChatTableNotification = JoinChatTableNotification.Convert(e.Message);
                if (joinChatTableNotification != null)
                {
                    e.Reply(CCR.OK);
                    var tableId = joinChatTableNotification.TableId;
                    var tableName = joinChatTableNotification.TableName;
                    var masterId = joinChatTableNotification.MasterId;
                    var isGroup = joinChatTableNotification.IsGroup;
                    var members = joinChatTableNotification.Members;
                    // Join notifications carry no course flag, so tables created this way always
                    // get IsCourse false.
                    var chatTable = CreateLocalChatTable(tableName, members, tableId, isGroup, masterId,false);
                    OnChatTableCreated(chatTable);
                }
            }
            catch (Exception exception)
            {
                Logger.WriteLineError($"MessageCenter Receive Message Error:{exception}");
            }
        }

        /// <summary>
        /// Lets other code inject a message, for example a locally composed one, into the same
        /// single-item ChatMessagesArrived stream that live pushes use.
        /// </summary>
        public void AddChatMessage(IChatMessage chatMessage)
        {
            OnChatMessagesArrived(new List<IChatMessage> { chatMessage });
        }

        /// <summary>
        /// The null-conditional invoke makes raising safe when nothing is subscribed. Handlers run
        /// synchronously on the calling thread.
        /// </summary>
        private void OnChatMessagesArrived(IEnumerable<IChatMessage> chatMessages)
        {
            ChatMessagesArrived?.Invoke(this, chatMessages);
        }

        /// <summary>
        /// Shared converter for server table data. An empty name is replaced by the display name of
        /// the first member other than this account, found through GetMemberName. First throws when
        /// no such member exists. Member names are resolved lazily, each time the query is
        /// enumerated.
        /// </summary>
        private LocalChatTable CreateLocalChatTable(string tableName, List<ChatMemberMessage> members, string tableId,
            bool isGroup, string masterId,bool isCourse)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                var friend = members.First(x => x.MemberId != _accountId);
                tableName = GetMemberName(friend);
            }

            var localTableMembers = members.Select(m => new LocalTableMember
                {
                    MemberId = m.MemberId, MemberName = GetMemberName(m), TableId = tableId, SmallAvatar = m.SmallAvatar
                });
            var localChatTable = new LocalChatTable(localTableMembers)
            {
                Id = tableId,
                Name = tableName,
                IsGroup = isGroup,
                MasterId = masterId,
                LastUpdateTime = DateTime.Now,
                IsCourse = isCourse,
            };
            return localChatTable;
        }

        private string GetMemberName(ChatMemberMessage memberMessage)
        {
            // A contact stored locally wins: its DisplayName replaces whatever the server sent.
            var user = _localDataManager.Get<LocalUserAddress>(memberMessage.MemberId);
            if (user == null)
            {
                // Without a local contact, a non-empty nickname is used; otherwise the member
                // name. Nickname "" and name "Bo" give "Bo".
                return string.IsNullOrEmpty(memberMessage.MemberNickName)
                    ? memberMessage.MemberName
                    : memberMessage.MemberNickName;
            }

            return user.DisplayName;
        }

        private void OnChatTableCreated(LocalChatTable chatTable)
        {
            ChatTableCreated?.Invoke(this, chatTable);
        }
        /// <summary>
        /// Detaches the handler and clears the account state. Any later request dereferences the
        /// null _clientLeaf and throws NullReferenceException, and failed-message loading only logs
        /// that exception.
        /// </summary>
        public void Dispose()
        {
            if (_clientLeaf != null)
                _clientLeaf.MessageArrived -= OnMessageArrived;

            _accountId = string.Empty;
            _clientLeaf = null;
        }

        /// <summary>
        /// Fetches up to messageCount messages of a table relative to lastMessageTime and maps them
        /// to LocalMessage entries. Messages sent by this account are dropped, so fewer than
        /// messageCount may come back. The result is always non-null, and a null reply or a reply
        /// of another type gives an empty list.
        /// </summary>
        public List<LocalMessage> GetMessageFromSever(string tableId, int messageCount, DateTime lastMessageTime)
        {
            var messages = new List<LocalMessage>();
            using (var request = MessagePool.GetMessage<GetChatMessagesRequest>())
            {
                // The server is queried in UTC, while UpdateTime below is converted back to local
                // time, so callers pass and receive local times.
                request.LastChatTime = lastMessageTime.ToUniversalTime();
                request.TableId = tableId;
                request.Limit = messageCount;
                request.SenderId = _accountId;
                var message = _clientLeaf.Send(request);
                if (message != null)
                {
                    var chatMessagesResult = GetChatMessagesResult.Convert(message);
                    if (chatMessagesResult == null) return messages;
                    foreach (var info in chatMessagesResult.ChatInfoMessages.Where(c => c.SenderId != _accountId))
                    {
                        // Each message gets a freshly generated transfer id; the server's message
                        // id stays in Id.
                        var transferId = IdHelper.Generate<string>();
                        var localMessage = new LocalMessage()
                        {
                            Id = info.MessageId,
                            TableId = info.TableId,
                            Content = info.Content,
                            TransferId = transferId,
                            SenderId = info.SenderId,
                            HasPlayed = true, //录音已播放
                            HasRead = true, //消息已读
                            Status = MessageStatus.ReceiveSuccess,
                            UpdateTime = info.Time.ToLocalTime()
                        };
                        messages.Add(localMessage);
                    }
                }
            }
            // Sorted by local UpdateTime ascending, oldest first, whatever order the server
            // replied in.
            var orderMessages = messages.OrderBy(m => m.UpdateTime).ToList();
            return orderMessages;
        }
    }
}
