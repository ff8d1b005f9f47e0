using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Storage.Download;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Managers.Community;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class MessageManager : ClientManager, IMessageManager
    {
        public int DefaultMessageCount { get; } = 15;

        public MessageManager()
        {
            ReceiveFullImageQueue = new ReceiveFullImageQueue();
            ReceiveFileDataQueue = new ReceiveFileDataQueue();
            _messageCategoryHelper = new MessageCategoryHelper();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _vCloudClientManager.MessageCenter.ChatTableCreated += OnChatTableCreated;
            _vCloudClientManager.MessageCenter.ChatMessagesArrived += OnChatMessagesArrived;
            _messageCountCenter = MessageCountCenter.Instance;
        }

        public async Task SetMessageToReadStatusAsync(string chatTableId)
        {
            int affectedRows = await Task.Run(() => _localDataManager.Execute("Update LocalMessage set HasRead = 1 where TableId = ? and HasRead = 0", chatTableId));
            if (affectedRows > 0)
            {
                _messageCountCenter.Decrease(chatTableId, affectedRows);
            }
        }

        public int UpdateMessageToReadStatus(string chatTableId)
        {
            return _localDataManager.Execute("Update LocalMessage set HasRead = 1 where TableId = ? and HasRead = 0", chatTableId);
        }

        public async Task<CreateChatTableOutcome> CreateOneToOneChatAsync(LocalUserAddress friend)
        {
            var account = GetMyLocalUserAddress();
           
            var users = new List<LocalUserAddress> { account, friend };
            var outcome = await _vCloudClientManager.MessageCenter.CreateOneToOneChatAsync(users);
            if (outcome.CreateChatTableStatus == CreateChatTableStatus.HasInvalidUsers ||
                outcome.CreateChatTableStatus == CreateChatTableStatus.NotFriends)
            {
                FriendsDeleted?.Invoke(this, new List<string> { friend.Id });
            }

            return outcome;
        }

        /// <summary>
        /// 退出登录时，当前用户聊天信息清除
        /// </summary>
        public void ClearAllChatTable()
        {
            var currentLoginChatTables = _localDataManager.GetAll<LocalChatTable>();
            foreach (var localChatTable in currentLoginChatTables)
            {
                RemoveChatTable(localChatTable.Id, false);
            }
        }

        public IEnumerable<LocalTableMember> GetMemebersById(string localTableId)
        {
            return _localDataManager.GetMany<LocalTableMember>(m => m.TableId == localTableId);
        }

        public event EventHandler<string> CurrentChatTableChanged;

        public event EventHandler<IEnumerable<string>> FriendsDeleted;

        public event EventHandler<ChatMessageCollectionChangedArgs> ChatMessageCollectionChanged;

        public event EventHandler<MessageData> MessageSended;

        public event EventHandler<IEnumerable<LocalChatTable>> ChatTablesCreated;

        public event EventHandler<string> ChatTableRemoved;

        public event EventHandler<RecordAudioEventArgs> RecordAudioFinished;

        public event EventHandler<NotificationMessageData> NotificationMessagePushed;

        public event EventHandler<ShareMessageFailedArgs> ShareFailed;

        public ReceiveFullImageQueue ReceiveFullImageQueue { get; }

        public ReceiveFileDataQueue ReceiveFileDataQueue { get; }

        public string CurrentTableId
        {
            get
            {
                return _currentChatTableId;
            }
            set
            {
                if (_currentChatTableId != value)
                {
                    _currentChatTableId = value;
                    CurrentChatTableChanged?.Invoke(this, _currentChatTableId);
                }
            }
        }

        private readonly MessageCountCenter _messageCountCenter;

        public MessageCountCenter MessageCountCenter => _messageCountCenter;

        private readonly SequenceExecutor<SendMessageContext> _sendMessageQueue = new SequenceExecutor<SendMessageContext>("Send message queue");

        private readonly SequenceExecutor<IShareContext> _shareMessageQueue = new SequenceExecutor<IShareContext>("Share message queue");

        private readonly MessageCategoryHelper _messageCategoryHelper;
        private readonly ILocalDataManager _localDataManager;
        private readonly IAccountManager _accountManager;
        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly IPlatformManager _platformManager;
        private readonly object _chatTableLocker = new object();
        private string _currentChatTableId;

        public LocalChatTable WatchingChatTable { get; set; }

        public LocalChatTable CreateChatTable(string chatTableId)
        {
            var localChatTable = _localDataManager.Get<LocalChatTable>(chatTableId);
            if (localChatTable == null)
            {
                localChatTable = _vCloudClientManager.MessageCenter.GetChatTable(chatTableId);
                OnChatTableCreated(null, localChatTable);
            }

            return localChatTable;
        }

        public async Task<LocalChatTable> CreateChatTableAsync(string chatTableId)
        {
            var localChatTable = _localDataManager.Get<LocalChatTable>(chatTableId);
            if (localChatTable == null)
            {
                localChatTable = await _vCloudClientManager.MessageCenter.GetChatTableAsync(chatTableId);
                OnChatTableCreated(null, localChatTable);
            }
            return localChatTable;
        }

        public LocalChatTable CreateGroupChat(GroupDetail groupDetail)
        {
            var groupChatTableId = groupDetail.Id;
            var localChatTable = _localDataManager.Get<LocalChatTable>(groupChatTableId);
            if (localChatTable == null)
            {
                var members = groupDetail.Members;
                var chatTable = new LocalChatTable { Id = groupChatTableId, Name = groupDetail.Name, TableMembers = members, MasterId = groupDetail.Creator.Id, IsGroup = true, LastUpdateTime = DateTime.Now};
                OnChatTableCreated(null, chatTable);
                return chatTable;
            }

            return localChatTable;
        }

        public MessageInfo GetMessageInfo(string chatTableId)
        {
            var messageInfo = new MessageInfo();
            try
            {
                var message = _localDataManager.Query<LocalMessage>("Select * from LocalMessage where TableId = ? order by UpdateTime desc limit 1", chatTableId).FirstOrDefault();
                if (message != null)
                {
                    messageInfo.Summary = _messageCategoryHelper.ParseMessageSummary(message.Content);
                    messageInfo.LastUpdateTime = message.UpdateTime.ToLocalTime();
                }
            }
            catch (Exception)
            {
                Logger.WriteLineInfo("Get message info  error chatTableId :" + chatTableId);
            }
            return messageInfo;
        }

        public string GetMessageSummary(string content)
        {
            try
            {
                return _messageCategoryHelper.ParseMessageSummary(content);
            }
            catch (Exception e)
            {
                Logger.WriteLineInfo($"Get Message Summary;{content},error: {e}");
            }

            return content;
        }

        /// <summary>
        /// 将图片从消息队列写到本地
        /// </summary>
        public async Task<bool> StoreMessageImageToLocalAsync(string tableId, string imageToken, string destPath)
        {
            try
            {
                if (!_vCloudClientManager.IsConnected)
                {
                    Logger.WriteLineInfo("Client is disconnected");
                    return false;
                }
                IsSavingImage?.Invoke(this, true);
                if (string.IsNullOrEmpty(tableId) || string.IsNullOrEmpty(imageToken))
                {
                    return false;
                }
                var filePath = ImageMessageParameter.GetReceivedImagePath(tableId, imageToken);
                byte[] data = new byte[]{ };
                if (!System.IO.File.Exists(filePath))
                {
                    var fileBuffer =
                        await DownloadHelper.GetFileAsync(imageToken, cacheFilePath: _platformManager.DownloadFileCacheFolder);
                    if (fileBuffer is ByteBuffer byteBuffer)
                    {
                        data = byteBuffer.GetBytes();
                    }
                    else if (fileBuffer is FileBuffer fileBuffer1)
                    {
                        data = fileBuffer1.ReadBytes(0, fileBuffer1.Size);
                        fileBuffer1.DeleteFile();
                        Logger.WriteLineWarn(" Get file size large than 4M(StoreMessageImageToLocalAsync) imageToken " + imageToken + " ,it shoud be fileBuffer");
                    }
                    if (data.Any())
                    {
                        var imageDownloadData = new ImageDownloadData(tableId, imageToken, data);
                        _localDataManager.Store(imageDownloadData);
                    }
                }
                else
                {
                    data =System.IO.File.ReadAllBytes(filePath);
                }
                if (data.Any())
                {
                    return _platformManager.ImageHelper.StoreImageToLocal(data, destPath);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get Full Image Error:{e}");
            }
            finally
            {
                IsSavingImage?.Invoke(this, false);
            }

            return false;
        }

        public async Task<bool> StoreMessageVideoToLocalAsync(string tableId, string videoToken, string destPath)
        {
            try
            {
                if (!_vCloudClientManager.IsConnected)
                {
                    Logger.WriteLineInfo("Client is disconnected");
                    return false;
                }
                IsSavingImage?.Invoke(this, true);
                if (string.IsNullOrEmpty(tableId) || string.IsNullOrEmpty(videoToken))
                {
                    return false;
                }
                var filePath = VideoMessageParameter.GetReceivedVideoPath(tableId, videoToken);
                byte[] data = new byte[] { };
                if (!System.IO.File.Exists(filePath))
                {
                    var fileBuffer =
                        await DownloadHelper.GetFileAsync(videoToken, cacheFilePath: _platformManager.DownloadFileCacheFolder);
                    if (fileBuffer is ByteBuffer byteBuffer)
                    {
                        data = byteBuffer.GetBytes();
                    }
                    else if (fileBuffer is FileBuffer fileBuffer1)
                    {
                        data = fileBuffer1.ReadBytes(0, fileBuffer1.Size);
                        fileBuffer1.DeleteFile();
                        Logger.WriteLineWarn(" Get file size large than 4M(StoreMessageImageToLocalAsync) imageToken " + videoToken + " ,it shoud be fileBuffer");
                    }
                    if (data.Any())
                    {
                        var imageDownloadData = new ImageDownloadData(tableId, videoToken, data);
                        _localDataManager.Store(imageDownloadData);
                    }
                }
                else
                {
                    data = System.IO.File.ReadAllBytes(filePath);
                }

                if (data.Any())
                {
                    return _platformManager.ImageHelper.StoreImageToLocal(data, destPath);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get Full Image Error:{e}");
            }
            finally
            {
                IsSavingImage?.Invoke(this, false);
            }

            return false;
        }

        public MessageCategory GetMessageCategory(string content)
        {
            return _messageCategoryHelper.GetMessageCategory(content);
        }

        public void UpdateChatTableName(string tableId, string newName)
        {
            var chatTable = _localDataManager.GetAll<LocalChatTable>().FirstOrDefault(x => x.Id == tableId);

            if (chatTable != null)
            {
                chatTable.Name = newName;
                _localDataManager.Store(chatTable);
            }
        }

        public IEnumerable<LocalMessage> GetLastMessages(string chatTableId, DateTime? lastMessageTime = null)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            if (lastMessageTime == null)//查询指定条数的
            {
                var tempResult=_localDataManager.Query<LocalMessage>($"Select * from LocalMessage where TableId = ? order by UpdateTime desc limit 0,{DefaultMessageCount}", chatTableId);
                sw.Stop();
                Logger.WriteLineInfo($"Get last message use {sw.ElapsedMilliseconds}");
                return tempResult.OrderBy(m => m.UpdateTime);
            }
            var messages = _localDataManager.GetMany<LocalMessage>(m => m.TableId == chatTableId && m.UpdateTime < lastMessageTime).OrderBy(m => m.UpdateTime).ToList();

            return messages.Skip(Math.Max(0, messages.Count - DefaultMessageCount)).Take(DefaultMessageCount);
        }

        public bool RemoveChatTable(string chatTableId, bool deleteTableMemebers = false)
        {
            var localChatTable = _localDataManager.Get<LocalChatTable>(chatTableId);
            if (localChatTable != null)
            {
                _localDataManager.Delete(localChatTable);
                var localMessages = _localDataManager.GetMany<LocalMessage>(m => m.TableId == chatTableId);
                _localDataManager.DeleteMany(localMessages);
                if (deleteTableMemebers)
                {
                    var localTableMembers = _localDataManager.GetMany<LocalTableMember>(m => m.TableId == chatTableId);
                    _localDataManager.DeleteMany(localTableMembers);
                }

                _messageCountCenter.Remove(chatTableId);
                ChatTableRemoved?.Invoke(this, chatTableId);
                return true;
            }
            
            return false;
        }

        public void ShareMessage(IShareContext context)
        {
            _shareMessageQueue.Add(ShareMessageEnqueue, context);
        }

        private bool ShareMessageEnqueue(IShareContext arg)
        {
            try
            {
                if (arg == null)
                {
                    Logger.WriteLineError("share message arg is null");
                    return true;
                }
                var tagetChatTableId = GetSharedTagetTableIdAsync(arg.SharedTarget).Result;
                if (string.IsNullOrWhiteSpace(tagetChatTableId))
                {
                    if (arg.SharedTarget is IAddress friendAddress)
                    {
                        ShareFailed?.Invoke(this,
                            new ShareMessageFailedArgs(arg.ShareMessageParameter.ShareType,
                                friendAddress.DisplayName));
                    }
                    return true;
                }
                var parameter = arg.ShareMessageParameter;

                if (parameter is ShareLiveMessageParameter liveParameter)
                {
                    SendMessage(new LiveMessageParameter(IdHelper.Generate<string>(), tagetChatTableId,
                        liveParameter.TerminalId + ":" + liveParameter.TerminalDisplayName));
                }

                if (parameter is ShareExamRecordMessageParameter examRecordParameter)
                {
                    var patientName = examRecordParameter.PatientName;
                    if (patientName.Contains(";"))
                    {
                        patientName = patientName.Replace(";", "&");
                    }
                    SendMessage(new ExamRecordMessageParameter(IdHelper.Generate<string>(), tagetChatTableId,
                        examRecordParameter.ExamRecordId,
                        patientName,
                        examRecordParameter.OrganizationName,
                        examRecordParameter.TerminalName));
                }

                if (!string.IsNullOrWhiteSpace(parameter.TextMessage))
                {
                    SendMessage(new TextMessageParameter(IdHelper.Generate<string>(), tagetChatTableId, parameter.TextMessage));
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"share message error {e}");
            }
            return true;
        }

        private async Task<string> GetSharedTagetTableIdAsync(ISharedTarget sharedTarget)
        {
            if (sharedTarget is LocalUserAddress localUserAddress)
            {
                var createOutcome = await CreateOneToOneChatAsync(localUserAddress);
                return createOutcome.ChatTable.Id;
            }

            if (sharedTarget is LocalGroupAddress localGroupAddress)
            {
                var groupManager = AppManager.Instance.GetManager<IGroupManager>();
                var groupDetail = await groupManager.GetGroupDetailAsync(localGroupAddress.Id);
                if (groupDetail != null)
                {
                    var tagetChatTable = CreateGroupChat(groupDetail);
                    return tagetChatTable.Id;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// 将文本消息放到消息队列，异步发送
        /// </summary>
        public TransferId SendMessage(IMessageContentParameter parameter)
        {
            var transferId = new TransferId();
            var localMessage = new LocalMessage
            {
                Id = parameter.Id,
                TableId = parameter.ChatTableId,
                Content = parameter.AddSendTextPrefix(),
                TransferId = transferId.ToString(),
                SenderId = _localDataManager.AccountId,
                HasPlayed = true,
                HasRead = true,
                Status = MessageStatus.Sending,
                UpdateTime = DateTime.Now,
            };
            ChatMessageCollectionChanged?.Invoke(this, new ChatMessageCollectionChangedArgs(new List<LocalMessage>(), new List<LocalMessage> { localMessage }));
            _sendMessageQueue.Add(ExecuteSendMessage,new SendMessageContext(parameter, localMessage));
            return transferId;
        }

        public LocalTableMember GetTableMember(string chatTableId, string memberId)
        {
            var localMembers = AppManager.Instance.GetManager<IGroupManager>().GroupMembers.FirstOrDefault(m=>m.Key== chatTableId).Value;
            var chatTableMemberInGroup = localMembers?.FirstOrDefault(m => m.MemberId == memberId);
            if (chatTableMemberInGroup != null)
            {
                return chatTableMemberInGroup;
            }

            var localTableMember =
                _localDataManager.GetMany<LocalTableMember>(m => m.MemberId == memberId && m.TableId == chatTableId)
                    .FirstOrDefault();
            if (localTableMember != null)
            {
                return localTableMember;
            }

            var contactsManager = AppManager.Instance.GetManager<IContactsManager>();
            var localUserAddress =
                contactsManager.ContactsAddresses.FirstOrDefault(m => m.Id == memberId);
            if (localUserAddress != null)
            {
                return new LocalTableMember()
                {
                    MemberId = localUserAddress.Id,
                    MemberName = localUserAddress.DisplayName,
                    SmallAvatar = localUserAddress.SmallAvatar,
                    TableId = chatTableId
                };
            }

            var userDetail = contactsManager.GetUserDetail(memberId);
            if (userDetail != null)
            {
                return new LocalTableMember()
                {
                    MemberId = memberId,
                    MemberName = userDetail.LocalUserAddress.DisplayName,
                    SmallAvatar = userDetail.LocalUserAddress.SmallAvatar,
                    TableId = chatTableId
                };
            }
            return null;
        }

        public void UpdateAudioMessageStatus(string chatTableId, string messageId, bool hasPlayed)
        {
            var localMessage = _localDataManager.Get<LocalMessage>(messageId);
            if (localMessage != null)
            {
                localMessage.HasPlayed = true;
                _localDataManager.Store(localMessage);
            }
        }

        public void OnRecordAudioFinished(RecordAudioEventArgs e)
        {
            SendMessageHelper.SendAudioMessage(e.ChatTableId, e.DurationInSeconds, e.AudioPath);
        }

        public IEnumerable<LocalChatTable> GetAllChatTables()
        {
            return _localDataManager.GetAll<LocalChatTable>();
        }

        private bool ExecuteSendMessage(SendMessageContext context)
        {
            _localDataManager.Store(context.Message);
            var message = context.Parameter;
            var localMessage = _localDataManager.Get<LocalMessage>(message.Id);
            try
            {
                if (message is AudioMessageParameter audioMessage)
                {
                    var token = _vCloudClientManager.MessageCenter.UploadFile(audioMessage.AbsoluteAudioPath);
                    audioMessage.SetAudioToken(token);
                }

                if (message is ImageMessageParameter imageMessage)
                {
                    var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                    var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
                    var previewToken =
                        _vCloudClientManager.MessageCenter.UploadFile(imageMessage.AbsolutePreviewImage);
                    var bitmapBytes = platformManager.ImageHelper.CompressImage(imageMessage.AbsoluteImagePath,
                        50, 1080, 1920, false);
                    var imageToken = _vCloudClientManager.MessageCenter.UploadFile(bitmapBytes);

                    imageMessage.SetImageToken(previewToken, imageToken);
                }

                if (message is VideoMessageParameter videoMessage)
                {
                    var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                    var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
                    var firstFrametoken =
                        _vCloudClientManager.MessageCenter.UploadFile(videoMessage.FirstFrameImage);
                    if(string.IsNullOrEmpty(firstFrametoken)) throw new Exception("MessageManager ExecuteSendMessage VideoMessageParameter firstFrameImageToken is Null");
                    Logger.WriteLineInfo("MessageManager ExecuteSendMessage VideoMessageParameter firstFrameImageToken:"+ firstFrametoken);
                    var videoToken = _vCloudClientManager.MessageCenter.UploadFile(videoMessage.OriginalBuffer);
                    if(string.IsNullOrEmpty(videoToken)) throw new Exception("MessageManager ExecuteSendMessage VideoMessageParameter videoToken is Null");
                    Logger.WriteLineInfo("MessageManager ExecuteSendMessage VideoMessageParameter videoToken:" + videoToken);
                    videoMessage.SetVideoToken(videoToken + "," + firstFrametoken);
                }

                var senderName =_accountManager.CurrentAccountDetail.DisplayName;
                var messageResult = _vCloudClientManager.MessageCenter.SendMessage(message, senderName);
                var serverMessageId = messageResult.MessageId;
                var updateTime = messageResult.MessageTime.ToLocalTime();

                if (localMessage != null)
                {
                    _localDataManager.Delete(localMessage);
                    localMessage.Id = serverMessageId;
                    localMessage.UpdateTime = updateTime;
                    localMessage.Status = MessageStatus.SendSuccess;
                    _localDataManager.Store(localMessage);
                    MessageSended?.Invoke(this, new MessageData(new TransferId(localMessage.TransferId), MessageStatus.SendSuccess));
                }

                var localChatTable = _localDataManager.Get<LocalChatTable>(message.ChatTableId);
                if (localChatTable != null)
                {
                    localChatTable.LastUpdateTime = updateTime;
                    _localDataManager.Store(localChatTable);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Send message failed {e}");
                if (localMessage != null)
                {
                    localMessage.UpdateTime = DateTime.Now;
                    localMessage.Status = MessageStatus.SendFail;
                    if (e is ChatTableNotExistingException)
                    {
                        localMessage.Status = MessageStatus.ChatTableNotExisting;
                    }

                    if (e is NoPermissionSpeakingException)
                    {
                        localMessage.Status = MessageStatus.NoPermissionSpeaking;
                    }
                    _localDataManager.Store(localMessage);
                    MessageSended?.Invoke(this, new MessageData(new TransferId(localMessage.TransferId), localMessage.Status));
                }
            }
            return true;
        }

        public void LoadDataBeforeShowMainPage()
        {
            Logger.WriteLineInfo("Begin MessageCenter OnLogin ");
            LoadLocalChatMessages();
            Logger.WriteLineInfo("End MessageCenter OnLogin ");
        }

        public void LoadDataAfterShowMainPage()
        {
            Logger.WriteLineInfo("Begin MessageManager LoadDataAfterShowMainPage");
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _vCloudClientManager.MessageCenter.LoadFailedMessages(platformManager.LoginSource);
            UpdateLocalTableMember();
            Logger.WriteLineInfo("End MessageManager LoadDataAfterShowMainPage");
        }

        private void UpdateLocalTableMember()
        {
            var currentAccount = _accountManager.CurrentAccountDetail;
            var localMembers = _localDataManager.GetMany<LocalTableMember>(m => m.MemberId == currentAccount.Id).ToList();
            foreach (var localMember in localMembers)
            {
                if (localMember.MemberName != currentAccount.DisplayName)
                {
                    _localDataManager.Delete(localMember);
                    localMember.MemberName = currentAccount.DisplayName;
                    _localDataManager.Store(localMember);
                }
            }
        }

        private void LoadLocalChatMessages()
        {
            var allLocalChatTable = _localDataManager.GetMany<LocalChatTable>(m=>m.IsCourse==false).ToList();
            if (allLocalChatTable.Any())
            {
                ChatTablesCreated?.Invoke(this, allLocalChatTable);
            }

            foreach (var localTable in allLocalChatTable)
            {
                localTable.TableMembers = _localDataManager.GetMany<LocalTableMember>(m => m.TableId == localTable.Id);
                int count = _localDataManager.GetMany<LocalMessage>(m => m.TableId == localTable.Id && m.HasRead == false).Count();
               
                if(_platformManager.LoginSource == LoginSource.MobilePC)
                {
                    count = _localDataManager.GetMany<LocalMessage>(m => m.TableId == localTable.Id && m.HasRead == false && !m.Content.Contains("LIVETALKING:")).Count();
                }
                _messageCountCenter.Increase(localTable.Id, count);
            }
        }

        private void OnChatMessagesArrived(object sender, IEnumerable<IChatMessage> messages)
        {
            lock (_chatTableLocker)
            {
                try
                {
                    if (_vCloudClientManager.LiveMeeting.IsMeeting && (_vCloudClientManager.LiveMeeting.CurrentRoleType == MeetingRoleType.Master || _vCloudClientManager.LiveMeeting.CurrentRoleType == MeetingRoleType.Expert))
                    {
                        return;
                    }

                    var chatTableDatas = new List<ChatTableData>();
                    var chatTablesAndMessages = messages.GroupBy(message => message.TableId).ToDictionary(n => n.Key, n => n.ToList());
                    var existChatTableIds = _localDataManager.GetAll<LocalChatTable>().Select(x => x.Id);

                    var newChatTableIds = chatTablesAndMessages.Keys.Where(x => !existChatTableIds.Contains(x));
                    if (newChatTableIds.Any())
                    {
                        var newChatTables = GetNewChatTable(newChatTableIds);
                        if (newChatTables.Any())
                        {
                            var chattable = newChatTables.Where(x => x.IsCourse == false).ToList();
                            if (chattable.Any())
                            {
                                ChatTablesCreated?.Invoke(this, chattable);
                            }
                        }
                    }

                    foreach (var kvp in chatTablesAndMessages)
                    {
                        var minMessages = kvp.Value;
                        var lastMessageTime = minMessages.OrderByDescending(m => m.Time).First().Time;
                        var chatTableId = kvp.Key;
                        var localChatTable = GetLocalChatTable(chatTableId, lastMessageTime);
                        chatTableDatas.Add(new ChatTableData(ConvertChatMessages(minMessages,chatTableId)){ChatTable = localChatTable});
                    }
                    if (chatTableDatas.Any())
                    {
                        _localDataManager.StoreMany(chatTableDatas.SelectMany(m => m.Messages).ToList());
                    }

                    var validChatTables = chatTableDatas.Where(m => m.ChatTable != null).ToList();
                    if (validChatTables.Any())
                    {
                        var addedMessages = validChatTables.SelectMany(m => m.Messages).OrderByDescending(m => m.UpdateTime).ToList();
                        var args = new CollectionChangedArgs<LocalMessage>(new List<LocalMessage>(), addedMessages);
                        ChatMessageCollectionChanged?.Invoke(this, new ChatMessageCollectionChangedArgs(args.RemovedItems, args.AddedItems));
                    }

                    //新消息推送
                    if (validChatTables.Where(m=>!m.ChatTable.IsCourse).ToList().Any())
                    {
                        var matchedMessages = validChatTables.SelectMany(m => m.Messages).OrderByDescending(m => m.UpdateTime).ToList();
                        var args = new CollectionChangedArgs<LocalMessage>(new List<LocalMessage>(), matchedMessages);
                        IncreaseUnreadMessage(args);
                        NotificationMessage(validChatTables, matchedMessages);
                    }
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"Message arrived fail {e}");
                }
            }
        }

        private List<LocalMessage> ConvertChatMessages(List<IChatMessage> chatMessages,string chatTableId)
        {
            var messages = new List<LocalMessage>();
            chatMessages.ForEach(message =>
            {
                var exist = _localDataManager.Get<LocalMessage>(message.Id);
                if (exist == null)
                {
                    var transferId = IdHelper.Generate<string>();
                    var localMessage = new LocalMessage
                    {
                        Id = message.Id,
                        TableId = chatTableId,
                        Content = message.Content,
                        TransferId = transferId,
                        SenderId = message.SenderId,
                        HasPlayed = false,
                        HasRead = WatchingChatTable?.Id == chatTableId || message.IsFromSelf,
                        Status = MessageStatus.ReceiveSuccess,
                        UpdateTime = message.Time
                    };
                    messages.Add(localMessage);
                }
            });
            return messages;
        }

        private void NotificationMessage(
            IReadOnlyCollection<ChatTableData> validChatTables,
            IEnumerable<LocalMessage> matchedMessages)
        {
            if (!string.IsNullOrWhiteSpace(CurrentTableId))
            {
                return;
            }
            var lastOtherMessage = matchedMessages.FirstOrDefault(m => m.SenderId != _localDataManager.AccountId);
            if (lastOtherMessage != null)
            {
                var messageSummary = GetMessageSummary(lastOtherMessage);
                var lastTable = validChatTables.FirstOrDefault(m => m.ChatTable.Id == lastOtherMessage.TableId);
                if (lastTable != null)
                {
                    NotificationMessagePushed?.Invoke(this, new NotificationMessageData(lastTable.ChatTable.Name, messageSummary));
                }
            }
        }

        private LocalChatTable GetLocalChatTable(string chatTableId, DateTime lastMessageTime)
        {
            var localChatTable = _localDataManager.Get<LocalChatTable>(chatTableId);
            if (localChatTable != null)
            {
                localChatTable.LastUpdateTime = lastMessageTime;
                _localDataManager.Store(localChatTable);
            }
            return localChatTable;
        }

        private IEnumerable<LocalChatTable> GetNewChatTable(IEnumerable<string> chatTableIds)
        {
            var localChatTables = _vCloudClientManager.MessageCenter.GetNewChatTables(chatTableIds);
            _localDataManager.StoreMany(localChatTables.ToList());

            var localTableMembers = _localDataManager.GetAll<LocalTableMember>().Where(x => chatTableIds.Contains(x.TableId));
            var localTableMemberIds = localTableMembers.Select(x => x.Id);
            _localDataManager.DeleteMany<LocalTableMember>(localTableMemberIds.ToList());
            var storableTableMembers = new List<LocalTableMember>();
            var groupManager = AppManager.Instance.GetManager<IGroupManager>();
            foreach (var localChatTable in localChatTables)
            {
                if (groupManager.GroupMembers.ContainsKey(localChatTable.Id))
                {
                    groupManager.GroupMembers[localChatTable.Id] = localChatTable.TableMembers.ToList();
                }
                else
                {
                    groupManager.GroupMembers.Add(localChatTable.Id, localChatTable.TableMembers.ToList());
                }
                storableTableMembers.AddRange(localChatTable.TableMembers.ToList());
            }
            _localDataManager.StoreMany(storableTableMembers);
            return localChatTables;
        }

        private string GetMessageSummary(LocalMessage localMessage)
        {
            return _messageCategoryHelper.ParseMessageSummary(localMessage.Content);
        }

        private bool IsExistingChatTable(string chatTableId)
        {
            var localChatTable = _localDataManager.Get<LocalChatTable>(chatTableId);
            return localChatTable != null;
        }

        private void OnChatTableCreated(object sender, LocalChatTable localChatTable)
        {
            if (_vCloudClientManager.LiveMeeting.CurrentRoleType == MeetingRoleType.Expert || _vCloudClientManager.LiveMeeting.CurrentRoleType == MeetingRoleType.Master)
            {
                return;
            }

            if (!IsExistingChatTable(localChatTable.Id))
            {
                _localDataManager.Store(localChatTable);
                if (localChatTable.IsCourse == false)
                {
                    ChatTablesCreated?.Invoke(this, new List<LocalChatTable>() { localChatTable });
                }
            }
            _localDataManager.Delete<LocalTableMember>(m => m.TableId == localChatTable.Id);
            _localDataManager.StoreMany(localChatTable.TableMembers.ToList());
        }

        /// <summary>
        /// 增加新消息对应的聊天组的未读信息数量
        /// </summary>
        private void IncreaseUnreadMessage(CollectionChangedArgs<LocalMessage> e)
        {
            var unreadMessageCounts = new Dictionary<string, int>();
            foreach (var message in e.AddedItems)
            {
                int newMessage = 0;

                if (WatchingChatTable != null)
                {
                    if (!message.HasRead && WatchingChatTable.Id != message.TableId)
                    {
                        newMessage++;
                    }
                }
                else
                {
                    if (!message.HasRead)
                    {
                        newMessage++;
                    }
                }
                if (unreadMessageCounts.ContainsKey(message.TableId))
                {
                 
                        unreadMessageCounts[message.TableId] += newMessage;
                   
                }
                else
                {
                    unreadMessageCounts.Add(message.TableId, newMessage);
                }
                
            }
            foreach (var keyValuePair in unreadMessageCounts)
            {
                if (keyValuePair.Value > 0)
                {
                    _messageCountCenter.Increase(keyValuePair.Key, keyValuePair.Value);
                }
            }
        }

        protected override void OnDisposeManagedResource()
        {
            _vCloudClientManager.MessageCenter.ChatTableCreated -= OnChatTableCreated;
            _vCloudClientManager.MessageCenter.ChatMessagesArrived -= OnChatMessagesArrived;
            base.OnDisposeManagedResource();
        }

        public void ClearCache()
        {
            _messageCountCenter.Clear();
            _sendMessageQueue.Cancel();
            _shareMessageQueue.Cancel();
        }

        private LocalUserAddress GetMyLocalUserAddress()
        {
            var account = _localDataManager.Get<AccountDetail>(_localDataManager.AccountId);
            return new LocalUserAddress
            {
                Id = account.Id,
                AvatarImageToken = account.AvatarImageToken,
                SmallAvatar = account.SmallAvatar,
                Department = account.Department,
                FullName = account.FullName,
                Email = account.Email,
                GenderType = account.GenderType,
                Hospital = account.Hospital,
                Name = account.Name,
                NickName = account.NickName
            };
        }

        public List<LocalMessage> GetMessageFromSever(string tableId, int messageCount, DateTime lastMessageTime)
        {
            var messages = _vCloudClientManager.MessageCenter.GetMessageFromSever(tableId,messageCount, lastMessageTime);
            _localDataManager.StoreMany(messages);
            return messages;
        }
        public event EventHandler<bool> IsSavingImage;
    }
}
