/*
 * Backs the chat page for one chat table. It loads the table's stored messages, polls the server
 * for newer ones on a background task, takes pushed messages from the message manager, and turns
 * each message into a view model chosen by its category. The constructor tells the message manager
 * which table is being watched, and DoDispose clears that, unsubscribes the events and sets both
 * wait handles so the background tasks stop. Messages are kept oldest first: older pages are
 * inserted at the front, new arrivals are appended through the main dispatcher, and the polling
 * loop trims the list to 200. Sending text is blocked by a mute flag and by a ten-second cooldown,
 * and a relogin pauses polling and restarts any mute timer that was running.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels.Albume;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.My;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.Other;
using Alsaren.vCloud.Protocol.Infrastructures;
using TranslateHelper = Alsaren.IUS.Common.Utilities.TranslateHelper;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class ChatViewModel : BasePageViewModel, IChatTablePageViewModel
    {
        public ChatViewModel(LocalChatTable chatTable)
        {
            // Course tables get no detail view model, so ChatDetailViewModel stays null for them.
            if (!chatTable.IsCourse)
            {
                ChatDetailViewModel = new ChatDetailViewModel(chatTable) { IsVisible = false };
            }
            Title = chatTable.Name;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            _uIManager = AppManager.Instance.GetManager<IUIManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            // These handlers are removed again in DoDispose; without that the managers would keep
            // this view model alive and keep calling into it.
            _messageManager.ChatMessageCollectionChanged += OnChatMessageCollectionChanged;
            _vCloudClientManager.AccountRelogining += OnAccountRelogining;
            _vCloudClientManager.AccountRelogin += OnAccountRelogin;
            _chatTableId = chatTable.Id;
            SendTextMessageCommand = new ButtonCommand(OnSendTextMessageCommandExecute, "Send");
            RefreshMessagesCommand = new ButtonCommand(OnRefreshMessageCommandExecute, "ShowMoreMessage");
            ShowChatDetailCommand = new RelayCommand(() => { ChatDetailViewModel.IsVisible = true; });
            Messages = new ObservableCollection<ChatMessageBaseViewModel>();
            // The message manager holds one current table at a time, so opening this page replaces
            // whatever table was being watched before, and DoDispose clears it.
            _messageManager.CurrentTableId = _chatTableId;
            _messageManager.WatchingChatTable = chatTable;
            // Messages was created empty on the line above, so this is true only when
            // DefaultMessageCount is 0; InitLocalMessage works out the value again after loading.
            RefreshMessagesCommand.IsVisible = Messages.Count == _messageManager.DefaultMessageCount;
        }

        /// <summary>
        /// Raised with null event args each time a send is attempted during the ten-second
        /// cooldown.
        /// </summary>
        public event EventHandler SendMessageFrequentEvent;

        #region Properties

        public ButtonCommand SendTextMessageCommand { get; }
        public ButtonCommand RefreshMessagesCommand { get; }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (_isLoading != value)
                {
                    _isLoading = value;
                    OnPropertyChanged(nameof(IsLoading));
                }
            }
        }

        public ObservableCollection<ChatMessageBaseViewModel> Messages { get; }


        public string Title
        {
            get => _title;
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged(nameof(Title));
                }
            }
        }

        public string EditingText
        {
            get => _editingText;
            set
            {
                if (_editingText != value)
                {
                    _editingText = value;
                    OnPropertyChanged(nameof(EditingText));
                }
            }
        }

        /// <summary>
        /// The table id, which is also written to the message manager as CurrentTableId.
        /// </summary>
        public string Id => _chatTableId;
        public ChatDetailViewModel ChatDetailViewModel { get; }
        public ICommand ShowChatDetailCommand { get; }

        public bool HasNewMessage
        {
            get => _hasNewMessage;
            set
            {
                if (_hasNewMessage != value)
                {
                    _hasNewMessage = value;
                    OnPropertyChanged<bool>(() => HasNewMessage);
                }
            }
        }

        /// <summary>
        /// Set from outside without change notification; AddMessage and the push handler set
        /// HasNewMessage only while this is true.
        /// </summary>
        public bool IsExtentChatViewIndicatorVisible { get; set; }

        /// <summary>
        /// Raises no PropertyChanged. Setting it to true clears HasNewMessage; setting it to false
        /// leaves HasNewMessage as it was.
        /// </summary>
        public bool IsExtendChatViewVisible
        {
            get => _isExtendChatViewVisible;
            set
            {
                if (_isExtendChatViewVisible != value)
                {
                    _isExtendChatViewVisible = value;
                    if (_isExtendChatViewVisible)
                        HasNewMessage = false;
                }
            }
        }

        public string SendMessageHint
        {
            get => _sendMessageHint;
            set
            {
                if (_sendMessageHint != value)
                {
                    _sendMessageHint = value;
                    OnPropertyChanged<string>(() => SendMessageHint);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Neither wait handle is reset here, so the polling loop leaves at its next wait and any
        /// running mute task ends while the mute stays set.
        /// </summary>
        protected override void DoDispose()
        {
            _vCloudClientManager.AccountRelogining -= OnAccountRelogining;
            _vCloudClientManager.AccountRelogin -= OnAccountRelogin;
            _waitEvent.Set();
            _forbiddenWaitEvent.Set();
            if (_messageManager != null)
            {
                _messageManager.CurrentTableId = string.Empty;
                _messageManager.WatchingChatTable = null;
                _messageManager.ChatMessageCollectionChanged -= OnChatMessageCollectionChanged;
            }
        }

        /// <summary>
        /// This mutes sending for one minute. The loop body runs at most once: if the one-minute
        /// wait times out, the mute is lifted. If _forbiddenWaitEvent is set first, by dispose or
        /// by relogin starting, the task ends and the mute stays in place; the end of the relogin
        /// starts the timer again.
        /// </summary>
        public void ForbiddenSendMessage()
        {
            // The flag is set before the task starts, so a send attempted right after this call is
            // already refused.
            _sendMessageIsForbidden = true;
            Task.Run(() =>
            {
                while (!_forbiddenWaitEvent.WaitOne(TimeSpan.FromMinutes(1)))
                {
                    _sendMessageIsForbidden = false;
                    return;
                }
            });
        }

        /// <summary>
        /// Starts from the newest Time in Messages, so calling it after InitLocalMessage resumes
        /// where the loaded messages end. With no messages it starts from default(DateTime) and
        /// asks for the table's messages from the beginning. Each call starts one more loop.
        /// </summary>
        public void StartToGetMessageFromServer()
        {
            var lastMessageTime = new DateTime();
            if (Messages.Any())
            {
                lastMessageTime = Messages.Max(m => m.Time);
            }

            var random = new Random();
            // random.Next(0, 4) returns 0 to 3, so only the first four entries are picked. Each
            // value is the number of one-second slices a batch is spread over.
            var numbers = new List<int> { 5, 10, 5, 10, 5 };

            Task.Run(() =>
            {
                do
                {
                    // In a do-while, continue jumps to the loop condition. During a relogin the
                    // loop therefore only waits 5 ms on _waitEvent and tries again, and fetches
                    // nothing.
                    if (_isRelogin)
                    {
                        continue;
                    }

                    var index = random.Next(0, 4);
                    var outCount = numbers[index];
                    try
                    {
                        // Asks for at most 20 messages after lastMessageTime. Moving
                        // lastMessageTime to the newest UpdateTime can return that same message
                        // again, which is why each message is checked against Messages by id
                        // before it is added.
                        var serverMessages = _messageManager.GetMessageFromSever(_chatTableId, 20, lastMessageTime);
                        var total = serverMessages.Count();

                        if (serverMessages.Any())
                        {
                            lastMessageTime = serverMessages.Max(m => m.UpdateTime);
                        }

                        // The batch is cut into outCount slices of count messages, and the
                        // remainder goes into the last slice. Example: total 23 and outCount 5
                        // give count 4 and mod 3, so slices start at 0, 4, 8, 12 and the last one
                        // takes 7 from 16, which covers all 23.
                        var count = total / outCount;
                        var mod = total % outCount;
                        // When total is below outCount, count becomes 1, so the first total slices
                        // take one message each. Example: total 3 and outCount 10 add messages 0,
                        // 1 and 2; the last slice needs maxIndex 13, which is more than 3, so it
                        // is skipped. With total 0, every slice is skipped.
                        if (count <= 0)
                        {
                            count = 1;
                        }

                        for (var i = 0; i < outCount; i++)
                        {
                            var add = count;
                            var maxIndex = i * count + count;

                            if (i == outCount - 1)
                            {
                                maxIndex += mod;
                                add = count + mod;
                            }

                            // This bound keeps GetRange inside the list. A slice that would pass
                            // the end is skipped, but its one-second sleep still runs.
                            if (total >= maxIndex)
                            {
                                foreach (var message in serverMessages.GetRange(i * count, add))
                                {
                                    try
                                    {
                                        if (Messages.FirstOrDefault(m => m.MessageId == message.Id) == null)
                                        {
                                            var messageViewModel = CreateMessage(message);
                                            AddMessage(messageViewModel);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.WriteLineError($"Handle message from server error:{ex}");
                                    }
                                }
                            }

                            // Each pass takes about outCount seconds whether or not anything
                            // arrived, which paces how often the server is asked.
                            Thread.Sleep(1000);
                        }

                        // Keeps at most 200 messages by removing from index 0, the oldest end. If
                        // Count is 200 or less, removeNum is zero or negative and nothing is
                        // removed.
                        var removeNum = Messages.Count - 200;
                        for (var i = 0; i < removeNum; i++)
                        {
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                Messages.RemoveAt(0);
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        // outCount is chosen before the try so it is known here; a failed fetch
                        // backs off 5 or 10 seconds before the next pass.
                        Thread.Sleep(1000 * outCount);
                        Logger.WriteLineError($"Get messages from server error:{ex}");
                    }
                } while (!_waitEvent.WaitOne(5));
            });
        }

        public async Task InitLocalMessage()
        {
            // Select is lazy, so CreateMessage runs inside the foreach, after the table has been
            // marked as read.
            var messages = _messageManager.GetLastMessages(_chatTableId).Select(CreateMessage);
            await _messageManager.SetMessageToReadStatusAsync(_chatTableId);
            foreach (var message in messages)
            {
                // Passing false keeps the loaded history from setting HasNewMessage.
                AddMessage(message, false);
            }

            // A full page of DefaultMessageCount messages means older ones may exist, so the
            // load-more command is shown.
            RefreshMessagesCommand.IsVisible = Messages.Count == _messageManager.DefaultMessageCount;
        }

        /// <summary>
        /// Handles messages pushed by the message manager for any table; items for other tables are
        /// skipped.
        /// </summary>
        private void OnChatMessageCollectionChanged(object sender, ChatMessageCollectionChangedArgs e)
        {
            foreach (var item in e.AddedItems)
            {
                if (item.TableId != _chatTableId)
                    continue;
                // A message counts as read unless the login source is RemoteClient and this page
                // is not visible. The flag is set on the item even when it is then dropped as a
                // duplicate.
                item.HasRead = _platformManager.LoginSource != LoginSource.RemoteClient || IsVisible;
                // 消息排重
                if (Messages.Any(m => m.MessageId == item.Id))
                    continue;
                var messageViewModel = CreateMessage(item);
                AddMessage(messageViewModel);
                // For RemoteClient this overwrites the flag that AddMessage may have set. The last
                // added item decides it: a system message or one from another member can set it,
                // and a message of the user's own clears it.
                if (_platformManager.LoginSource == LoginSource.RemoteClient)
                    HasNewMessage = IsExtentChatViewIndicatorVisible && !IsExtendChatViewVisible && (
                        messageViewModel is SystemMessageViewModel ||
                        messageViewModel is OtherAudioMessageViewModel ||
                        messageViewModel is OtherExamRecordMessageViewModel ||
                        messageViewModel is OtherTextMessageViewModel ||
                        messageViewModel is OtherImageMessageViewModel ||
                        messageViewModel is OtherVideoMessageViewModel
                    );
            }
        }

        /// <summary>
        /// The category is taken from the message content by the message manager. Image view models
        /// get OnImageTapped so a tap opens the gallery. Messages from other members get their name
        /// and avatar through GetLocalTableMember.
        /// </summary>
        private ChatMessageBaseViewModel CreateMessage(LocalMessage message)
        {
            var messageCategory = _messageManager.GetMessageCategory(message.Content);
            switch (messageCategory)
            {
                case MessageCategory.MyAudio:
                    return new MyAudioMessageViewModel(message);
                case MessageCategory.SelfAudio:
                    return new SelfAudioMessageViewModel(message);
                case MessageCategory.MyExamRecord:
                    return new MyExamRecordMessageViewModel(message);
                case MessageCategory.MyText:
                    return new MyTextMessageViewModel(message);
                case MessageCategory.MyImage:
                    var myImageMessageViewModel = new MyImageMessageViewModel(message);
                    myImageMessageViewModel.ImageTapped += OnImageTapped;
                    return myImageMessageViewModel;
                case MessageCategory.MyVideo:
                    return new MyVideoMessageViewModel(message);
                case MessageCategory.SelfImage:
                    var selfImageMessageViewModel = new SelfImageMessageViewModel(message);
                    selfImageMessageViewModel.ImageTapped += OnImageTapped;
                    return selfImageMessageViewModel;
                case MessageCategory.System:
                    // System messages are built from the message's fields, not from the
                    // LocalMessage itself.
                    return new SystemMessageViewModel(message.TableId, message.Id, message.UpdateTime, message.Content);
                case MessageCategory.OtherAudio:
                    var chatMemberAudio = GetLocalTableMember(message.SenderId);
                    return new OtherAudioMessageViewModel(message, chatMemberAudio.MemberId, chatMemberAudio.MemberName,
                        chatMemberAudio.DisplaySmallAvatar);
                case MessageCategory.OtherExamRecord:
                    var chatMemberExamRecord = GetLocalTableMember(message.SenderId);
                    return new OtherExamRecordMessageViewModel(message, chatMemberExamRecord.MemberId, chatMemberExamRecord.MemberName,
                        chatMemberExamRecord.DisplaySmallAvatar);
                case MessageCategory.OtherText:
                    var chatMemberText = GetLocalTableMember(message.SenderId);
                    return new OtherTextMessageViewModel(message, chatMemberText.MemberId, chatMemberText.MemberName,
                        chatMemberText.DisplaySmallAvatar);
                case MessageCategory.OtherImage:
                    var chatMemberImage = GetLocalTableMember(message.SenderId);
                    var otherImageMessageViewModel = new OtherImageMessageViewModel(message, chatMemberImage.MemberId,
                        chatMemberImage.MemberName,
                        chatMemberImage.DisplaySmallAvatar);
                    otherImageMessageViewModel.ImageTapped += OnImageTapped;
                    return otherImageMessageViewModel;
                case MessageCategory.OtherVideo:
                    var chatMemberVideo = GetLocalTableMember(message.SenderId);
                    return new OtherVideoMessageViewModel(message, chatMemberVideo.MemberId, chatMemberVideo.MemberName,
                        chatMemberVideo.DisplaySmallAvatar);
                case MessageCategory.SelfVideo:
                    return new SelfVideoMessageViewModel(message);
                default:
                    // A category without a case here throws. In the polling loop this is caught
                    // and logged, and the rest of the batch is still shown.
                    throw new ArgumentException("Message type not match.");
            }
        }

        /// <summary>
        /// Builds the gallery from every image message in Messages, in list order, and marks the
        /// tapped one as current. If the sender is not a ChatMessageBaseViewModel, the page opens
        /// with an empty list and no current image.
        /// </summary>
        private async void OnImageTapped(object sender, EventArgs e)
        {
            var fullImageViewModels = new List<IFullImageViewModel>();
            IFullImageViewModel current = null;
            if (sender is ChatMessageBaseViewModel chatMessageBaseViewModel)
            {
                foreach (var message in Messages.Where(m => m is IImageMessageViewModel).Cast<IImageMessageViewModel>())
                {
                    var fullImageViewModel = message.CreateFullImage();
                    if (chatMessageBaseViewModel == message)
                        current = fullImageViewModel;
                    fullImageViewModels.Add(fullImageViewModel);
                }
            }

            var imageDisplayPageViewModel = new ImageDisplayPageViewModel(fullImageViewModels, current);
            await _uIManager.ShowPageAsync<IImageDisplayPageViewModel>(imageDisplayPageViewModel);
        }

        /// <summary>
        /// An unknown sender gets a placeholder with the given id and an empty name, so the view
        /// model can still be built.
        /// </summary>
        private LocalTableMember GetLocalTableMember(string memberId)
        {
            return _messageManager.GetTableMember(_chatTableId, memberId) ?? new LocalTableMember
            {
                MemberId = memberId,
                MemberName = string.Empty
            };
        }

        /// <summary>
        /// Runs on the calling thread, and IsLoading is cleared in finally even when loading fails.
        /// With no messages nothing is requested, and the button's visibility stays as it was.
        /// </summary>
        private void OnRefreshMessageCommandExecute(object obj)
        {
            IsLoading = true;
            try
            {
                // 获取Messages中最旧的时间,然后从该时间取更早的消息。
                var oldestMessageInLocal = Messages.FirstOrDefault();
                if (oldestMessageInLocal != null)
                {
                    var refreshedMessages = _messageManager
                        .GetLastMessages(_chatTableId, oldestMessageInLocal.Time)
                        .ToList();

                    // The button stays visible only for a non-empty multiple of
                    // DefaultMessageCount. With 20: 20 or 40 results keep it visible, while 13 or
                    // 0 hide it.
                    RefreshMessagesCommand.IsVisible = refreshedMessages.Count > 0 &&
                                                       refreshedMessages.Count % _messageManager.DefaultMessageCount ==
                                                       0;

                    // Inserting at index i keeps the fetched messages in the order they were
                    // returned, ahead of the existing ones. Unlike the other paths, this one
                    // checks no ids for duplicates.
                    for (int i = 0; i < refreshedMessages.Count; i++)
                    {
                        Messages.Insert(i, CreateMessage(refreshedMessages.ElementAt(i)));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Refresh chat message failed {ex}");
            }
            finally
            {
                IsLoading = false;
            }
        }

        private void OnSendTextMessageCommandExecute(object obj)
        {
            // Blank or whitespace-only text is ignored without a hint.
            if (string.IsNullOrEmpty(EditingText) || string.IsNullOrWhiteSpace(EditingText))
                return;
            // The mute is checked before the cooldown, so a muted user sees only the mute hint.
            if (_sendMessageIsForbidden)
            {
                _uIManager.ShowHintMessage("ForbiddenSendMessageHintMessage");
                return;
            }

            if (_isFrequentMessaging)
            {
                // On PC the hint is shown through SendMessageHint and cleared when the cooldown
                // ends; other platforms show a popup instead.
                if (_platformManager.OSType == OSType.PC)
                {
                    SendMessageHint = TranslateHelper.Translate("FrequentMessaging");
                }
                else
                {
                    _uIManager.ShowHintMessage("FrequentMessaging");
                }

                SendMessageFrequentEvent?.Invoke(this, null);
                return;
            }

            try
            {
                // The cooldown flag is set before sending, and the reset below runs in finally, so
                // a send that throws still starts the ten seconds. Example: a send at 0 s is
                // accepted, one at 3 s is refused, and one after 10 s goes through.
                _isFrequentMessaging = true;
                var text = EditingText;
                _messageManager.SendMessage(
                    new TextMessageParameter(IdHelper.Generate<string>(), _chatTableId, text));
                // The text is cleared only after SendMessage returns, so a failed send keeps what
                // the user typed.
                EditingText = string.Empty;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"ChatViewModel: Send Text Message failed {ex}");
            }
            finally
            {
                Task.Run(async () =>
                {
                    await Task.Delay(10000);
                    _isFrequentMessaging = false;
                    SendMessageHint = string.Empty;
                });
            }
        }

        /// <summary>
        /// Messages is changed only through the main dispatcher. Only server messages can raise
        /// HasNewMessage, and only while the indicator is on and the extended view is closed.
        /// </summary>
        private void AddMessage(ChatMessageBaseViewModel message, bool isFromServer = true)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                try
                {
                    Messages.Add(message);
                    if (isFromServer && IsExtentChatViewIndicatorVisible && !IsExtendChatViewVisible && !HasNewMessage)
                    {
                        HasNewMessage = true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"ChatViewModel: Add chat message failed {ex}");
                }
            });
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Pauses the polling fetches and wakes the mute task, which then ends without lifting the
        /// mute.
        /// </summary>
        private void OnAccountRelogining(object sender, EventArgs e)
        {
            _isRelogin = true;
            _forbiddenWaitEvent.Set();
        }

        private void OnAccountRelogin(object sender, EventArgs e)
        {
            _isRelogin = false;
            // The event is reset after relogin so a later ForbiddenSendMessage call can wait the
            // full minute again. A mute that was active starts its timer again.
            _forbiddenWaitEvent.Reset();
            if (_sendMessageIsForbidden)
            {
                ForbiddenSendMessage();
            }
        }

        #endregion

        #region Fields

        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly string _chatTableId;
        private readonly IMessageManager _messageManager;
        private readonly IPlatformManager _platformManager;
        private readonly IUIManager _uIManager;
        private string _title;
        private string _editingText;
        private bool _isLoading;
        private bool _hasNewMessage;
        private bool _isExtendChatViewVisible;
        private bool _isFrequentMessaging;
        /// <summary>
        /// Set only in DoDispose and never reset; once set, the polling loop exits at its next
        /// WaitOne.
        /// </summary>
        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);
        /// <summary>
        /// Set by dispose and at relogin start, and reset when relogin ends; the mute task waits on
        /// it.
        /// </summary>
        private readonly ManualResetEvent _forbiddenWaitEvent = new ManualResetEvent(false);
        private string _sendMessageHint;
        /// <summary>
        /// Written by the mute task and read by the send command; when true, every send is refused
        /// with a hint.
        /// </summary>
        private bool _sendMessageIsForbidden;
        /// <summary>
        /// True between the start and end of a relogin; while it is true the polling loop skips
        /// fetching.
        /// </summary>
        private bool _isRelogin;

        #endregion
    }
}
