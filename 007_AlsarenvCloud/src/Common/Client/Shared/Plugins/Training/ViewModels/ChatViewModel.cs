/*
 * Drives the page for one chat table. It keeps an observable list of message view models fed from
 * several places: locally stored messages at start-up, messages pushed through the message
 * manager's collection-changed event, a background loop that polls the server, and older pages
 * loaded on demand. Every source goes through CreateMessage, which picks a view model type from
 * the message category, and AddMessage puts each one onto the list via the main dispatcher. The
 * poll loop and the send-block timer share two ManualResetEvents and a generation counter: relogin
 * start signals both events to stop them, and relogin end resets them and starts both again.
 * Sending is limited by a ten-second cooldown flag and can be blocked for one minute.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels.Albume;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.My;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.Other;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    /// <summary>
    /// Serves one table, identified by the id captured at construction. It registers that table
    /// with the message manager as the watched one, and DoDispose removes the registration.
    /// </summary>
    internal class ChatViewModel : BasePageViewModel, IChatTablePageViewModel
    {
        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly string _chatTableId;
        private readonly IMessageManager _messageManager;
        private readonly IPlatformManager _platformManager;
        private readonly IUIManager _uIManager;
        private string _title;
        private string _editingText;
        private bool _isLoading;
        private bool _hasNewMessage;
        /// <summary>
        /// Stop signal for the server poll loop. The loop checks it for 5 ms between passes and
        /// exits once relogin start or disposal sets it. Relogin end resets it before a new loop
        /// starts.
        /// </summary>
        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);
        /// <summary>
        /// Cuts short the one-minute timer started by ForbiddenSendMessage. When it is set, the
        /// timer exits without clearing _sendMessageIsForbidden.
        /// </summary>
        private readonly ManualResetEvent _forbiddenWaitEvent = new ManualResetEvent(false);
        /// <summary>
        /// Incremented by each StartToGetMessageFromServer call. A loop keeps running only while
        /// the value it captured is still the latest, so starting a new loop retires the previous
        /// one at its next check.
        /// </summary>
        private int _pollGeneration;
        private bool _isExtendChatViewVisible;
        public event EventHandler SendMessageFrequentEvent;

        private string _sendMessageHint;
        /// <summary>
        /// Set for ten seconds after each send attempt; while it is set, further sends are refused
        /// with a hint.
        /// </summary>
        private bool _isFrequentMessaging = false;
        private bool _sendMessageIsForbidden = false;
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
            _messageManager.ChatMessageCollectionChanged += OnChatMessageCollectionChanged;
            _vCloudClientManager.AccountRelogining += OnAccountRelogining;
            _vCloudClientManager.AccountRelogin += OnAccountRelogin;
            _chatTableId = chatTable.Id;
            SendTextMessageCommand = new ButtonCommand(OnSendTextMessageCommandExecute, "Send", null);
            RefreshMessagesCommand = new ButtonCommand(OnRefreshMessageCommandExecute, "ShowMoreMessage", null);
            ShowChatDetailCommand = new RelayCommand(() => ChatDetailViewModel.IsVisible = true);
            Messages = new ObservableCollection<ChatMessageBaseViewModel>();
            // Tells the message manager which table is on screen; DoDispose clears both values
            // again.
            _messageManager.CurrentTableId = _chatTableId;
            _messageManager.WatchingChatTable = chatTable;
            // Messages is still empty at this point; InitLocalMessage recomputes this once local
            // messages are in.
            RefreshMessagesCommand.IsVisible = Messages.Count == _messageManager.DefaultMessageCount;
        }

        /// <summary>
        /// Blocks sending until the background wait on _forbiddenWaitEvent times out after one
        /// minute, which clears the flag. Because of the break the loop body runs at most once, so
        /// it acts as an if.
        /// </summary>
        public void ForbiddenSendMessage()
        {
            _sendMessageIsForbidden = true;
            Task.Run(() =>
            {
                while (!_forbiddenWaitEvent.WaitOne(TimeSpan.FromMinutes(1)))
                {
                    _sendMessageIsForbidden = false;
                    break;
                }
            });
        }

        public void StartToGetMessageFromServer()
        {
            // The time cursor starts at the newest shown message, or at default(DateTime) when
            // none are shown. After each fetch it advances to the newest UpdateTime received.
            DateTime lastMessageTime = new DateTime();
            if (Messages.Any())
            {
                lastMessageTime = Messages.Max(m => m.Time);
            }
            var r = new Random();
            var numbers = new List<int>() { 5, 10, 5, 10, 5 };
            var generation = Interlocked.Increment(ref _pollGeneration);
            Task.Run(() =>
            {
                // The loop repeats while its generation is still the latest and _waitEvent stays
                // unset during the 5 ms check.
                do
                {
                    // r.Next(0, 4) returns 0 to 3, so the fifth list entry is never picked and
                    // maxSplit is 5 or 10.
                    var step = r.Next(0, 4);
                    var maxSplit = numbers[step];
                    try
                    {
                        var newMessages = _messageManager.GetMessageFromSever(_chatTableId, 20, lastMessageTime);
                        var total = newMessages.Count();
                        if (newMessages.Any())
                        {
                            lastMessageTime = newMessages.Max(m => m.UpdateTime);
                        }
                        // Splits the fetched batch into maxSplit chunks, added one per second.
                        // Example with total 12 and maxSplit 5: handleStep 2 and limit 2; chunks 0
                        // to 3 take two messages each, ending at 2, 4, 6 and 8. The last chunk
                        // takes 2+2=4 and ends at 12, so all 12 are covered.
                        var handleStep = total / maxSplit;
                        var limit = total % maxSplit;
                        // With fewer messages than chunks, the chunk size is forced to 1. Example
                        // with total 3 and maxSplit 5: handleStep 1 and limit 3; chunks 0 to 2 end
                        // at 1, 2 and 3 and are added. Chunk 3 ends at 4 and the last at 8, both
                        // past total, so they are skipped and each message is added once.
                        if (handleStep <= 0)
                        {
                            handleStep = 1;
                        }
                        for (int i = 0; i < maxSplit; i++)
                        {
                            var stepCount = handleStep;
                            var temp = (i * handleStep) + handleStep;
                            if (i == maxSplit - 1)
                            {
                                temp += limit;
                                stepCount = handleStep + limit;
                            }
                            // A chunk whose end would pass the batch size is skipped; when nothing
                            // was fetched, every chunk is skipped.
                            if (total >= temp)
                            {
                                // GetRange needs the manager's result to be a List.
                                var stepMessages = newMessages.GetRange(i * handleStep, stepCount);
                                foreach (var message in stepMessages)
                                {
                                    try
                                    {
                                        // Skips messages already shown, for example ones that also
                                        // arrived through OnChatMessageCollectionChanged.
                                        var existMessage = Messages.FirstOrDefault(m => m.MessageId == message.Id);
                                        if (existMessage == null)
                                        {
                                            var chatMessageBaseViewModel = CreateMessage(message);
                                            AddMessage(chatMessageBaseViewModel);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failure here, including CreateMessage's
                                        // ArgumentException for an unknown category, drops only
                                        // that message.
                                        Logger.WriteLineError($"Handle message from server error:{ex}");
                                    }
                                }
                            }
                            // Sleeps after every chunk, skipped ones included, so one pass takes
                            // about maxSplit seconds.
                            Thread.Sleep(1000);
                        }
                        // Keeps at most 200 messages by removing from the front, one dispatcher
                        // call per removal; for example, 215 messages means 15 removals.
                        var removeCount = Messages.Count - 200;
                        for (int i = 0; i < removeCount; i++)
                        {
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                Messages.RemoveAt(0);
                            });
                        }
                    }
                    catch (Exception e)
                    {
                        // After a failure the loop waits maxSplit seconds before the next pass.
                        Thread.Sleep(1000 * maxSplit);
                        Logger.WriteLineError($"Get messages from server error:{e}");
                    }
                } while (generation == Volatile.Read(ref _pollGeneration) && !_waitEvent.WaitOne(5));
            });
        }
        /// <summary>
        /// Select is deferred, so view models are built only in the foreach, after the read status
        /// has been updated.
        /// </summary>
        public async Task InitLocalMessage()
        {
            var messages = _messageManager.GetLastMessages(_chatTableId).Select(CreateMessage);
            await _messageManager.SetMessageToReadStatusAsync(_chatTableId);
            foreach (ChatMessageBaseViewModel chatMessageBaseViewModel in messages)
            {
                AddMessage(chatMessageBaseViewModel);
            }
            // The more-messages command stays visible only when exactly one full page was loaded.
            RefreshMessagesCommand.IsVisible = Messages.Count == _messageManager.DefaultMessageCount;
        }

        /// <summary>
        /// Handles pushed messages for this table only; adds still go through AddMessage, so they
        /// land on the main dispatcher.
        /// </summary>
        private void OnChatMessageCollectionChanged(object sender, ChatMessageCollectionChangedArgs e)
        {
            foreach (LocalMessage item in e.AddedItems)
            {
                if (item.TableId != _chatTableId)
                {
                    continue;
                }
                // Marked read before the duplicate check, so duplicates are marked too. On non-PC
                // logins every message counts as read; on PC only while this page is visible.
                item.HasRead = _platformManager.LoginSource != LoginSource.PersonalComputer || IsVisible;
                if (Messages.Any(m => m.MessageId == item.Id))
                {
                    continue;
                }
                var msg = CreateMessage(item);
                AddMessage(msg);
                if (_platformManager.LoginSource == LoginSource.PersonalComputer)
                {
                    // Assigned for each added message rather than accumulated, so the last message
                    // of a batch decides. It becomes true when the indicator is shown, the
                    // extended view is hidden, and the message is a system message or from another
                    // member.
                    HasNewMessage = IsExtentChatViewIndicatorVisible
                                && !IsExtendChatViewVisible &&
                                       (msg is SystemMessageViewModel
                                       || msg is OtherAudioMessageViewModel
                                       || msg is OtherExamRecordMessageViewModel
                                       || msg is OtherTextMessageViewModel
                                       || msg is OtherImageMessageViewModel);
                }
            }
        }

        /// <summary>
        /// Image view models are hooked to OnImageTapped. Messages from other members get sender
        /// details through GetLocalTableMember, and an unknown category throws ArgumentException.
        /// </summary>
        private ChatMessageBaseViewModel CreateMessage(LocalMessage message)
        {
            var category = _messageManager.GetMessageCategory(message.Content);
            switch (category)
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
                case MessageCategory.SelfImage:
                    var selfImageMessageViewModel = new SelfImageMessageViewModel(message);
                    selfImageMessageViewModel.ImageTapped += OnImageTapped;
                    return selfImageMessageViewModel;
                case MessageCategory.System:
                    return new SystemMessageViewModel(message.TableId, message.Id, message.UpdateTime,
                        message.Content);
                case MessageCategory.OtherAudio:
                    var chatMemberAudio = GetLocalTableMember(message.SenderId);
                    return new OtherAudioMessageViewModel(message, chatMemberAudio.MemberId, chatMemberAudio.MemberName, chatMemberAudio.DisplaySmallAvatar);
                case MessageCategory.OtherExamRecord:
                    var chatMemberExammRecord = GetLocalTableMember(message.SenderId);
                    return new OtherExamRecordMessageViewModel(message, chatMemberExammRecord.MemberId, chatMemberExammRecord.MemberName, chatMemberExammRecord.DisplaySmallAvatar);
                case MessageCategory.OtherText:
                    var chatMemberText = GetLocalTableMember(message.SenderId);
                    return new OtherTextMessageViewModel(message, chatMemberText.MemberId, chatMemberText.MemberName, chatMemberText.DisplaySmallAvatar);
                case MessageCategory.OtherImage:
                    var chatMemberImage = GetLocalTableMember(message.SenderId);
                    var otherImageMessageViewModel = new OtherImageMessageViewModel(message, chatMemberImage.MemberId, chatMemberImage.MemberName, chatMemberImage.DisplaySmallAvatar);
                    otherImageMessageViewModel.ImageTapped += OnImageTapped;
                    return otherImageMessageViewModel;
                default:
                    throw new ArgumentException("Message type not match.");
            }
        }

        /// <summary>
        /// Opens the image viewer over every image message currently listed, in list order, with
        /// the tapped one preselected by reference match. If the sender is not a message view
        /// model, the viewer gets an empty list and no selection.
        /// </summary>
        private async void OnImageTapped(object sender, EventArgs e)
        {
            List<IFullImageViewModel> imageViewModels = new List<IFullImageViewModel>();
            IFullImageViewModel selectedItem = null;
            ChatMessageBaseViewModel item = sender as ChatMessageBaseViewModel;
            if (item != null)
            {
                var images = Messages.Where(m => m is IImageMessageViewModel).Cast<IImageMessageViewModel>();
                foreach (IImageMessageViewModel imageItem in images)
                {
                    var fullImageViewModel = imageItem.CreateFullImage();
                    if (item == imageItem)
                    {
                        selectedItem = fullImageViewModel;
                    }
                    imageViewModels.Add(fullImageViewModel);
                }
            }
            var pageViewModel = new ImageDisplayPageViewModel(imageViewModels, selectedItem);
            await _uIManager.ShowPageAsync<IImageDisplayPageViewModel>(pageViewModel);
        }

        /// <summary>
        /// Falls back to a member with the given id and an empty name when the table has no record
        /// of the sender, so the Other view models can still be built.
        /// </summary>
        private LocalTableMember GetLocalTableMember(string memberId)
        {
            var tableMember = _messageManager.GetTableMember(_chatTableId, memberId);
            if (tableMember == null)
            {
                tableMember = new LocalTableMember { MemberId = memberId, MemberName = string.Empty };
            }
            return tableMember;
        }

        /// <summary>
        /// Loads a page relative to the time of the first shown message and inserts it at the front
        /// in the returned order. Runs on the calling thread, with IsLoading set around it.
        /// </summary>
        private void OnRefreshMessageCommandExecute(object obj)
        {
            IsLoading = true;
            try
            {
                var current = Messages.FirstOrDefault();
                if (current != null)
                {
                    var messages = _messageManager.GetLastMessages(_chatTableId, current.Time).ToList();
                    // Stays visible only for a positive multiple of the page size; with a page of
                    // 20, getting 20 keeps it, while 7 or 0 hides it.
                    RefreshMessagesCommand.IsVisible = messages.Count > 0 && (messages.Count % _messageManager.DefaultMessageCount) == 0;
                    for (int i = 0; i < messages.Count; i++)
                    {
                        Messages.Insert(i, CreateMessage(messages.ElementAt(i)));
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
            // IsNullOrWhiteSpace alone already covers null and empty text.
            if (string.IsNullOrEmpty(EditingText) || string.IsNullOrWhiteSpace(EditingText))
            {
                return;
            }
            // A blocked state is checked before the cooldown, so it takes precedence.
            if (_sendMessageIsForbidden)
            {
                _uIManager.ShowHintMessage("ForbiddenSendMessageHintMessage");
                return;
            }
            if (_isFrequentMessaging)
            {
                // On PC the hint is shown through SendMessageHint; other platforms use
                // ShowHintMessage.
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
                // Set before sending, so the cooldown starts even if SendMessage throws. The text
                // is cleared only after a send that did not throw.
                _isFrequentMessaging = true;
                var editText = EditingText;
                _messageManager.SendMessage(new TextMessageParameter(IdHelper.Generate<string>(), _chatTableId, editText));
                EditingText = string.Empty;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"ChatViewModel: Send Text Message failed {ex}");
            }
            finally
            {
                // Ends the cooldown after ten seconds and clears the hint, whether or not the send
                // succeeded.
                Task.Run(async () =>
                {
                    await Task.Delay(10 * 1000);
                    _isFrequentMessaging = false;
                    SendMessageHint = string.Empty;
                });
            }
        }

        /// <summary>
        /// Invoke waits for the dispatcher, so a background caller such as the poll loop pauses
        /// until each add completes. Add failures are logged, not thrown.
        /// </summary>
        private void AddMessage(ChatMessageBaseViewModel message)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                try
                {
                    Messages.Add(message);
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"ChatViewModel: Add chat message failed {e}");
                }
            });
        }
        /// <summary>
        /// On relogin start, the poller loop is stopped and any running ban timer is ended early,
        /// which leaves the ban set until the relogin ends and starts the timer again.
        /// </summary>
        private void OnAccountRelogining(object sender, EventArgs e)
        {
            _waitEvent.Set();
            _forbiddenWaitEvent.Set();
        }

        /// <summary>
        /// Both events are reset before restarting; otherwise the new poll loop and block timer
        /// would exit at once. A block still in force gets a fresh full minute.
        /// </summary>
        private void OnAccountRelogin(object sender, EventArgs e)
        {
            _waitEvent.Reset();
            _forbiddenWaitEvent.Reset();
            if (_sendMessageIsForbidden)
            {
                ForbiddenSendMessage();
            }
            StartToGetMessageFromServer();
        }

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
                    OnPropertyChanged(() => HasNewMessage);
                }
            }
        }
        public bool IsExtentChatViewIndicatorVisible { get; set; }
        /// <summary>
        /// Opening the extended view clears the new-message flag; this setter raises no change
        /// notification of its own.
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
                    {
                        HasNewMessage = false;
                    }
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
                    OnPropertyChanged(() => SendMessageHint);
                }
            }
        }
        /// <summary>
        /// Unsubscribes from relogin events, then sets both events so the poll loop and block timer
        /// end. Finally it releases the table registration and push subscription in the message
        /// manager.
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
    }
}
