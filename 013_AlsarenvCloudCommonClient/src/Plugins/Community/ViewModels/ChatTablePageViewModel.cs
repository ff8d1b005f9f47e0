/*
 * A chat page view model that shows one chat table's messages in an observable collection. It
 * loads the latest stored page on a background task and appends live messages that the message
 * manager pushes, turning each stored message into a view model chosen by its category. The
 * constructor wires manager and child events and then calls Initialize. ChangeChatTable clears the
 * page and reloads it for another table, and CanLeave decides whether navigation may leave and
 * disposes the page. DoDispose and DisposeResource undo the subscriptions and tell the message
 * manager that no table is being watched. One static room view model is shared by all instances,
 * and each new page either reuses it or replaces it.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.Enums;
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
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.My;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.Other;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    /// <summary>
    /// Page view model for one chat table. It also drives the feature panel, the terminal chooser,
    /// the detail panel and the shared room view model.
    /// </summary>
    public class ChatTablePageViewModel : BasePageViewModel, IChatTablePageViewModel
    {
        /// <summary>
        /// Id of the table on screen, always kept equal to _localChatTable.Id by the constructor
        /// and ChangeChatTable. It filters pushed messages, removed-table events and the manager's
        /// watched-table check in DoDispose.
        /// </summary>
        private string _chatTableId;
        private readonly IMessageManager _messageManager;
        protected readonly IPlatformManager _platformManager;
        private readonly IContactsManager _contactsManager;
        /// <summary>
        /// Replaced by ChangeChatTable. Its IsGroup flag and MasterId steer contact renames, live
        /// messages and friend-deletion closing.
        /// </summary>
        private LocalChatTable _localChatTable;
        private readonly IvCloudClientManager _ivCloudClientManager;
        private string _title;
        private string _editingText;
        private bool _isLoading;
        /// <summary>
        /// Set only at the end of DoDispose. CanLeave and DoDispose return early once it is true.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// When true, the Send button stays visible and the EditingText setter no longer swaps the
        /// Send and more-feature buttons.
        /// </summary>
        private bool _sendTextAlwaysShow;
        /// <summary>
        /// Mirrors RefreshMessagesCommand.IsVisible. Both are assigned together wherever more
        /// history may exist.
        /// </summary>
        private bool _isShowMoreMessage;

        public ButtonCommand SendTextMessageCommand { get; }
        public ButtonCommand MoreFeatureCommand { get; }
        public ButtonCommand RefreshMessagesCommand { get; }

        public event EventHandler SendMessageSucceedEvent;
        
        /// <summary>
        /// True only while OnRefreshMessageCommandExecute fetches older messages, and reset in its
        /// finally block.
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                if (_isLoading != value)
                {
                    _isLoading = value;
                    OnPropertyChanged(nameof(IsLoading));
                }
            }
        }

        /// <summary>
        /// Ordered oldest first: refresh inserts older messages at index 0 and live ones are
        /// appended. Initialize replaces the whole collection, so bindings must be told through a
        /// property change.
        /// </summary>
        public ObservableCollection<ChatMessageBaseViewModel> Messages { get; private set; }

        public ChatMoreFeatureViewModel ChatMoreFeatureViewModel { get; private set; }

        public LocalChatTable LocalChatTable { get { return _localChatTable; } }

        public bool IsShowMoreMessage
        {
            get { return _isShowMoreMessage; }
            set
            {
                if (_isShowMoreMessage != value)
                {
                    _isShowMoreMessage = value;
                    OnPropertyChanged(() => IsShowMoreMessage);
                }
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged(nameof(Title));
                }
            }
        }

        /// <summary>
        /// Text in the input box; sending a message clears it.
        /// </summary>
        public string EditingText
        {
            get
            {
                return _editingText;
            }
            set
            {
                if (_editingText != value)
                {
                    _editingText = value;
                    OnPropertyChanged(nameof(EditingText));
                }
                // Runs even when the value is unchanged. Non-empty text such as "hi" shows Send
                // and hides the more-feature button, and an empty value does the reverse.
                if (!_sendTextAlwaysShow)
                {
                    SendTextMessageCommand.IsVisible = !string.IsNullOrEmpty(value);
                    MoreFeatureCommand.IsVisible = string.IsNullOrEmpty(value);
                }
            }
        }

        /// <summary>
        /// True when the live meeting's role is RemoteDoctor or RemoteMember. A null manager or
        /// meeting makes both comparisons false.
        /// </summary>
        public bool IsThirdParty => _ivCloudClientManager?.LiveMeeting?.CurrentRoleType == MeetingRoleType.RemoteDoctor || _ivCloudClientManager?.LiveMeeting?.CurrentRoleType == MeetingRoleType.RemoteMember;

        public string Id => this._chatTableId;

        public ChatDetailViewModel ChatDetailViewModel
        {
            get; private set;
        }

        public ICommand ShowChatDetailCommand
        {
            get; private set;
        }

        /// <summary>
        /// Static, so every chat page shares the same room view model. Each constructor reuses it
        /// or replaces it, and DisposeResource only unsubscribes from it without disposing it.
        /// </summary>
        public static AbstractRoomViewModel ChatRoomViewModel { get; private set; }

        public ChooseTerminalPageViewModel TerminalListViewModel { get; }

        public bool IsDisposed => _disposed;

        public event EventHandler OpenRealTimeVideoSuccess;

        /// <summary>
        /// False only for the one fixed table id compared here; every other table shows the send
        /// panel.
        /// </summary>
        public bool IsShowSendPanel => _localChatTable.Id != "7D038DE97E574576A8B837BCFB51A2C5";

        /// <summary>
        /// The managers, commands and room must be ready before Initialize runs last. That is
        /// because Initialize reads RefreshMessagesCommand, the managers and the table. linstenerId
        /// is passed on only to the room view model.
        /// </summary>
        public ChatTablePageViewModel(LocalChatTable chatTable, bool isAppointment, bool sendTextAlwaysShow = false, string linstenerId = null)
        {
            _localChatTable = chatTable;
            _sendTextAlwaysShow = sendTextAlwaysShow;
            // The feature panel starts hidden and raises the live and real-time video events that
            // this page turns into UI actions.
            ChatMoreFeatureViewModel = new ChatMoreFeatureViewModel(LocalChatTable) { IsVisible = false };
            ChatMoreFeatureViewModel.LiveCommandExecute += OnLiveCommandExecute;
            ChatMoreFeatureViewModel.RealTimeVideoSuccess += OnRealTimeVideoSuccess;
            Title = chatTable.Name;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _ivCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            // The contact handler is attached only here and removed in DisposeResource, so
            // ChangeChatTable keeps a single subscription.
            _messageManager = AppManager.Instance.GetManager<IMessageManager>(); _contactsManager = AppManager.Instance.GetManager<IContactsManager>(); _contactsManager.ContactInfoUpdated += OnContactInfoUpdated;
            _chatTableId = chatTable.Id;
            SendTextMessageCommand = new ButtonCommand(OnSendTextMessageCommandExecute, "Send") { IsVisible = sendTextAlwaysShow };
            MoreFeatureCommand = new ButtonCommand(OnMoreFeatureCommandExecute, string.Empty) { IsVisible = !sendTextAlwaysShow };
            MoreFeatureCommand = new ButtonCommand(OnMoreFeatureCommandExecute, string.Empty) { IsVisible = !sendTextAlwaysShow };
            RefreshMessagesCommand = new ButtonCommand(OnRefreshMessageCommandExecute, "ShowMoreMessage");
            // Tells the message manager which table is open. DisposeResource resets this, and
            // DoDispose compares against it.
            _messageManager.CurrentTableId = _chatTableId; _messageManager.WatchingChatTable = chatTable;
            // The shared room is reused only if its kind matches the request: a
            // MeetingRoomViewModel for appointments, a ChatRoomViewModel otherwise. A mismatched
            // room is disposed and replaced.
            if (isAppointment)
            {
                if (ChatRoomViewModel != null && ChatRoomViewModel is MeetingRoomViewModel)
                    ChatRoomViewModel.ChangeAppointmentStatus(isAppointment, this, linstenerId);
                else
                {
                    ChatRoomViewModel?.Dispose(); ChatRoomViewModel = null;
                    ChatRoomViewModel = new MeetingRoomViewModel(isAppointment, this, linstenerId);
                }
            }
            else
            {
                if (ChatRoomViewModel != null && ChatRoomViewModel is ChatRoomViewModel)
                    ChatRoomViewModel.ChangeAppointmentStatus(isAppointment, this);
                else
                {
                    ChatRoomViewModel?.Dispose();
                    ChatRoomViewModel = null;
                    ChatRoomViewModel = new ChatRoomViewModel(isAppointment, this);
                }
            }
            // The shared room may hold the previous page's board, so it is cleared for every new
            // page.
            ChatRoomViewModel.ClearInteractiveBoard();
            ChatRoomViewModel.IsChatRoomActive += OnRTCChatRoomViewModelVisibleChanged;
            TerminalListViewModel = new ChooseTerminalPageViewModel() { IsVisible = false };
            TerminalListViewModel.TerminalSelected += OnLive;
            Initialize();
        }

        /// <summary>
        /// Hiding the room also hides the terminal chooser; showing it is reported to listeners as
        /// a successful real-time video start.
        /// </summary>
        protected virtual void OnRTCChatRoomViewModelVisibleChanged(object sender, bool isVisible)
        {
            if (!isVisible)
            {
                TerminalListViewModel.IsVisible = false;
            }
            else
            {
                OpenRealTimeVideoSuccess?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The feature panel's live command only opens the terminal chooser. The live message is
        /// sent later, when a terminal is picked in OnLive.
        /// </summary>
        private void OnLiveCommandExecute(object sender, EventArgs e)
        {
            TerminalListViewModel.IsVisible = true;
        }

        private void OnRealTimeVideoSuccess(object sender, EventArgs e)
        {
            OpenRealTimeVideoSuccess?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Content is the terminal id and display name joined by a colon. For example, id "T1" and
        /// name "Room A" give "T1:Room A".
        /// </summary>
        private void OnLive(object sender, TerminalItemViewModel terminal)
        {
            TerminalListViewModel.IsVisible = false;
            this._messageManager.SendMessage(new LiveMessageParameter(IdHelper.Generate<string>(), _localChatTable.Id, terminal.Id + ":" + terminal.TerminalDisplayName));
        }

        /// <summary>
        /// A display name change of the contact of a one-to-one chat also retitles the chat and
        /// renames the table, not just the sender names on messages.
        /// </summary>
        private void OnContactInfoUpdated(object sender, IEnumerable<IChangedContactInfo> e)
        {
            foreach (var changedContactInfo in e)
            {
                // A lazy query over the current Messages, evaluated by the foreach loops below.
                var items = this.Messages.OfType<UserMessageBaseViewModel>().Where(m => m.UserId == changedContactInfo.ContactId);
                if (changedContactInfo is ChangedContactDisplayName displayNameChanged)
                {
                    // Only a one-to-one table whose members include the changed contact takes the
                    // new name as its title. Group tables keep their name.
                    if (!_localChatTable.IsGroup && _messageManager.GetMemebersById(_localChatTable.Id).Any(m => m.MemberId == changedContactInfo.ContactId))
                    {
                        _localChatTable.Name = displayNameChanged.DisplayName;
                        Title = displayNameChanged.DisplayName;
                    }
                    foreach (var item in items)
                    {
                        item.UserName = displayNameChanged.DisplayName;
                    }
                }
                else if (changedContactInfo is ChangedContactAvatar avatarChanged)
                {
                    foreach (var item in items)
                    {
                        item.UserAvatar = avatarChanged.SmallAvatar;
                    }
                }
            }
        }

        /// <summary>
        /// Switches the page to another table without building a new view model. Any exception is
        /// logged and swallowed, so a failure can leave the page half switched.
        /// </summary>
        public void ChangeChatTable(LocalChatTable chatTable)
        {
            try
            {
                // Old message view models are disposed before the collection is cleared, and the
                // clear runs synchronously on the UI thread because the collection is bound.
                foreach (var item in Messages)
                {
                    item.Dispose();
                }
                this._platformManager.MainDispatcher.Invoke(() => { this.Messages.Clear(); });
                // Detached while Initialize runs and reattached after it, so the handler stays
                // attached exactly once.
                ChatRoomViewModel.IsChatRoomActive-= OnRTCChatRoomViewModelVisibleChanged;
                _localChatTable = chatTable;
                Title = chatTable.Name;
                _chatTableId = chatTable.Id;
                _messageManager.CurrentTableId = _chatTableId; _messageManager.WatchingChatTable = chatTable;
                Initialize();
                ChatRoomViewModel.IsChatRoomActive += OnRTCChatRoomViewModelVisibleChanged;
                OnPropertyChanged(() => Title);
                // Initialize assigned a new collection, so bindings must be told to pick up the
                // new Messages instance.
                OnPropertyChanged(() => this.Messages);
                ChatMoreFeatureViewModel.LiveCommandExecute -= OnLiveCommandExecute;
                ChatMoreFeatureViewModel.RealTimeVideoSuccess -= OnRealTimeVideoSuccess;
                ChatMoreFeatureViewModel.Dispose();
                // A new feature panel is built for the new table and its handlers are moved
                // over to it, while the old panel is disposed.
                ChatMoreFeatureViewModel = new ChatMoreFeatureViewModel(chatTable) { IsVisible = false };
                ChatMoreFeatureViewModel.LiveCommandExecute += OnLiveCommandExecute;
                ChatMoreFeatureViewModel.RealTimeVideoSuccess += OnRealTimeVideoSuccess;
                OnPropertyChanged(() => ChatMoreFeatureViewModel);
            }
            catch(Exception ex)
            {
                Logger.WriteLineError($"ChangeChatTable error:{ex}");
            }
        }

        /// <summary>
        /// Safe to call repeatedly for event wiring, since every handler is removed before it is
        /// added. It returns before any message is loaded, because loading runs on a
        /// fire-and-forget task.
        /// </summary>
        public void Initialize()
        {
            Logger.WriteLineDebug("ChatTablePageViewModel async  Initialize begin");
            Messages = new ObservableCollection<ChatMessageBaseViewModel>(); 
            this._messageManager.ChatMessageCollectionChanged -= OnChatMessageCollectionChanged;
            this._messageManager.ChatMessageCollectionChanged += OnChatMessageCollectionChanged;
            if (_platformManager.LoginSource == LoginSource.vCloud)
            {
                // The new collection is still empty here, so this resets the more-history button.
                // The real value is set after loading.
                RefreshMessagesCommand.IsVisible = IsShowMoreMessage = Messages.Count == _messageManager.DefaultMessageCount;
                // The detail panel and the command that opens it are rebuilt for the current table
                // only under vCloud login.
                ChatDetailViewModel = new ChatDetailViewModel(_localChatTable) { IsVisible = false };
                OnPropertyChanged(() => this.ChatDetailViewModel);
                ShowChatDetailCommand = new RelayCommand(() =>
                {
                    ChatDetailViewModel.IsVisible = true;
                });
                OnPropertyChanged(() => ShowChatDetailCommand);
                _messageManager.ChatTableRemoved -= OnMessageManagerChatTableRemoved;
                _messageManager.ChatTableRemoved += OnMessageManagerChatTableRemoved;
                _contactsManager.DeleteFriendReceived -= OnContactsManagerDeleteFriendReceived;
                _contactsManager.DeleteFriendReceived += OnContactsManagerDeleteFriendReceived;
            }
            // The background load keeps the UI responsive. IsBusy and Messages are touched only
            // through the UI dispatcher.
            Task.Run(async () =>
            {
                Logger.WriteLineDebug("ChatTablePageViewModel LoadLocalData begin");
                try
                {
                    this._platformManager.MainDispatcher.Invoke(() =>
                    {
                        this.IsBusy = true;
                    });
                    var sw = new Stopwatch();
                    sw.Start();
                    // A null time asks for the latest page. Null view models are dropped, and a
                    // category CreateMessage does not know throws, which skips the whole batch
                    // through the catch below.
                    var messages = this._messageManager.GetLastMessages(_localChatTable.Id, null)
                    .Select(this.CreateMessage).Where(m => m != null).ToList();
                    // The count returned is how many messages were just marked read; it is used to
                    // lower the unread badge.
                    var unreadMessageCount = this._messageManager.UpdateMessageToReadStatus(_localChatTable.Id);
                    sw.Stop();
                    // Keeps the busy indicator up for at least about 300 ms. A 120 ms load waits
                    // another 180 ms, while a 350 ms load gets no delay.
                    var delay = 300 - sw.ElapsedMilliseconds;
                    if (delay > 0)
                    {
                        await Task.Delay((int)delay);
                    }
                    if (messages.Count > 0)
                    {
                        this._platformManager.MainDispatcher.Invoke(() =>
                        {
                            foreach (var message in messages)
                            {
                                Messages.Add(message);
                            }
                            if (_platformManager.LoginSource == LoginSource.vCloud)
                            {
                                // A full first page hints at older history. With a default of 20,
                                // loading 20 shows the button and loading 15 hides it.
                                RefreshMessagesCommand.IsVisible = IsShowMoreMessage = Messages.Count == _messageManager.DefaultMessageCount;
                            }
                        });
                    }
                    if (unreadMessageCount > 0)
                    {
                        // The global unread counter for this table drops by the number just marked
                        // read.
                        MessageCountCenter.Instance.Decrease(_localChatTable.Id, unreadMessageCount);
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"ChatTablePageViewModel Initialize Task add messages error:{ex}");
                }
                finally
                {
                    // Busy is cleared even when loading failed.
                    this._platformManager.MainDispatcher.Invoke(() =>
                    {
                        this.IsBusy = false;
                    });
                }
                Logger.WriteLineDebug("ChatTablePageViewModel LoadLocalData end");
            });
            Logger.WriteLineDebug("ChatTablePageViewModel async  Initialize end");
        }

        /// <summary>
        /// Closes the page when the deleted friend is this table's master id.
        /// </summary>
        private void OnContactsManagerDeleteFriendReceived(object sender, string e)
        {
            if (e == _localChatTable.MasterId)
            {
                this.OnClosedRequest();
            }
        }

        /// <summary>
        /// Closes the page when the table on screen is removed.
        /// </summary>
        private void OnMessageManagerChatTableRemoved(object sender, string chatTableId)
        {
            if (chatTableId == _chatTableId)
            {
                this.OnClosedRequest();
            }
        }

        public void HideChatMoreFeatureViewModel()
        {
            ChatMoreFeatureViewModel.IsVisible = false;
        }

        /// <summary>
        /// Every path that returns true disposes the page, except the already-disposed one.
        /// Returning false keeps the user on the page.
        /// </summary>
        public override bool CanLeave()
        {
            if (_disposed)
            {
                return true;
            }
            // During a consultation the page is disposed without asking.
            if(AppManager.Instance.GetManager<IRemoteDiagnosisManager>().IsConsultating)
            {
                this.Dispose();
                return true;
            }
            var chatLiveManager = AppManager.Instance.GetManager<IChatLiveManager>();
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            var chatInfo = chatLiveManager.CurrentChatInfo;
            if (chatLiveManager.IsChatting)
            {
                // Starts as No, and the dialog runs synchronously on the UI thread before the
                // result is read.
                MessageBoxResult result = MessageBoxResult.No;
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    result = uiManager.ShowMessageBox("Warning", "ChangeChatTableConfirmMsg", MessageBoxButtonEnum.YesNo);
                });
                if (result == MessageBoxResult.Yes)
                {
                    // On Yes the shared room switches tables before this page is disposed.
                    ChatRoomViewModel.SwitchTable();
                    this.Dispose();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // When not chatting, a manually opened terminal is hung up before disposing.
                if (chatLiveManager.IsTerminalOpenedManuualy)
                {
                    chatLiveManager.Hangup(true);
                }
                Dispose();
                return true;
            }
        }

        /// <summary>
        /// Toggles the feature panel; HideChatMoreFeatureViewModel is the explicit way to close it.
        /// </summary>
        private void OnMoreFeatureCommandExecute(object obj)
        {
            ChatMoreFeatureViewModel.IsVisible = !ChatMoreFeatureViewModel.IsVisible;
        }

        /// <summary>
        /// May be raised off the UI thread; AddMessage marshals each append. Any exception is
        /// logged and the batch is dropped.
        /// </summary>
        private void OnChatMessageCollectionChanged(object sender, ChatMessageCollectionChangedArgs e)
        {
            try
            {
                if (this.Messages == null)
                {
                    return;
                }

                // If the batch's first item is already shown, the whole batch is skipped. An empty
                // batch makes First throw, and the catch logs it.
                if (this.Messages.Any(m => m.MessageId == e.AddedItems.First().Id))
                {
                    return;
                }
                foreach (var item in e.AddedItems)
                {
                    // Pushed batches can hold other tables' messages; only this table's messages
                    // are added, and any that are already shown are skipped again.
                    if (item.TableId == _chatTableId)
                    {
                        if (!this.Messages.Any(m => m.MessageId == item.Id))
                        {
                            var message = this.CreateMessage(item);
                            this.AddMessage(message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get chat messages error: {ex}");
            }
        }

        /// <summary>
        /// Maps a stored message to a view model by the category the manager reads from its
        /// content. My and Self variants take only the message, while Other variants also take the
        /// sender's id, name and small avatar. Image view models get OnImageTapped so a tap opens
        /// the gallery.
        /// </summary>
        private ChatMessageBaseViewModel CreateMessage(LocalMessage message)
        {
            var category = _messageManager.GetMessageCategory(message.Content);
            switch (category)
            {
                case MessageCategory.MyAudio: return new MyAudioMessageViewModel(message);
                case MessageCategory.SelfAudio: return new SelfAudioMessageViewModel(message);
                case MessageCategory.MyExamRecord: return new MyExamRecordMessageViewModel(message);
                // The as-cast gives null when the shared room is a MeetingRoomViewModel.
                case MessageCategory.MyLive: return new MyLiveMessageViewModel(message,_localChatTable.IsGroup,ChatRoomViewModel as ChatRoomViewModel);
                case MessageCategory.MyText: return new MyTextMessageViewModel(message);
                case MessageCategory.MyLiveTalking: return new MyLiveTalkingMessageViewModel(message);
                case MessageCategory.MyRTCLiveTalking: return new MyRTCLiveTalkingMessageViewModel(message);
                case MessageCategory.MyImage:
                    var myImage = new MyImageMessageViewModel(message);
                    myImage.ImageTapped += OnImageTapped;
                    return myImage;
                case MessageCategory.SelfImage:
                    var selfImage = new SelfImageMessageViewModel(message);
                    selfImage.ImageTapped += OnImageTapped;
                    return selfImage;
                // System messages are built from table id, id, time and content, not from the
                // message object.
                case MessageCategory.System:
                    return new SystemMessageViewModel(message.TableId, message.Id, message.UpdateTime, message.Content);
                case MessageCategory.OtherAudio:
                    {
                        var user = this.GetLocalTableMember(message.SenderId);
                        if (user == null)
                        {
                            return null;
                        }
                        return new OtherAudioMessageViewModel(message, user.MemberId, user.MemberName, user.DisplaySmallAvatar);
                    }
                case MessageCategory.OtherExamRecord:
                    {
                        var user = this.GetLocalTableMember(message.SenderId);
                        if (user == null)
                        {
                            return null;
                        }
                        return new OtherExamRecordMessageViewModel(message, user.MemberId, user.MemberName, user.DisplaySmallAvatar);
                    }
                case MessageCategory.OtherLive:
                    {
                        var user = this.GetLocalTableMember(message.SenderId);
                        if (user == null)
                        {
                            return null;
                        }
                        return new OtherLiveMessageViewModel(message, user.MemberId, user.MemberName, user.DisplaySmallAvatar, _localChatTable.IsGroup, ChatRoomViewModel as ChatRoomViewModel);
                    }
                case MessageCategory.OtherText:
                    {
                        var user = this.GetLocalTableMember(message.SenderId);
                        if (user == null)
                        {
                            return null;
                        }
                        return new OtherTextMessageViewModel(message, user.MemberId, user.MemberName, user.DisplaySmallAvatar);
                    }
                case MessageCategory.OtherImage:
                    {
                        var user = this.GetLocalTableMember(message.SenderId);
                        if (user == null)
                        {
                            return null;
                        }
                        var otherImage = new OtherImageMessageViewModel(message, user.MemberId, user.MemberName, user.DisplaySmallAvatar);
                        otherImage.ImageTapped += OnImageTapped;
                        return otherImage;
                    }
                case MessageCategory.OtherLiveTalking:
                    {
                        var user = this.GetLocalTableMember(message.SenderId);
                        if (user == null)
                        {
                            return null;
                        }
                        return new OtherLiveTalkingMessageViewModel(message, user.MemberId, user.MemberName, user.DisplaySmallAvatar);
                    }
                case MessageCategory.OtherRTCLiveTalking:
                    {
                        var user = this.GetLocalTableMember(message.SenderId);
                        if (user == null)
                        {
                            return null;
                        }
                        return new OtherRTCLiveTalkingMessageViewModel(message, user.MemberId, user.MemberName, user.DisplaySmallAvatar);
                    }
                case MessageCategory.MyVideo:
                    return new MyVideoMessageViewModel(message);
                case MessageCategory.OtherVideo:
                    {
                        var user = this.GetLocalTableMember(message.SenderId);
                        if (user == null)
                        {
                            return null;
                        }
                        return new OtherVideoMessageViewModel(message, user.MemberId, user.MemberName, user.DisplaySmallAvatar);
                    }
                case MessageCategory.SelfVideo:
                    return new SelfVideoMessageViewModel(message);
                // An unknown category throws. Callers in Initialize and the pushed-message handler
                // catch and log it.
                default:
                    throw new ArgumentException("Message type not match.");
            }
        }

        /// <summary>
        /// Builds a gallery of every image message in display order and opens it at the tapped one.
        /// If the sender is not a message view model, an empty gallery with no start image is
        /// shown.
        /// </summary>
        private async void OnImageTapped(object sender, EventArgs e)
        {
            var images = new List<IFullImageViewModel>();
            IFullImageViewModel first = null;
            if (sender is ChatMessageBaseViewModel current)
            {
                var items = this.Messages?.Where(m => m is IImageMessageViewModel).Cast<IImageMessageViewModel>();
                foreach (var item in items)
                {
                    var full = item.CreateFullImage();
                    if (current == item)
                    {
                        first = full;
                    }
                    images.Add(full);
                }
            }
            var model = new ImageDisplayPageViewModel(images, first);
            await AppManager.Instance.GetManager<IUIManager>().ShowPageAsync<IImageDisplayPageViewModel>(model);
        }

        /// <summary>
        /// An unknown sender falls back to a member with that id and an empty name, so the message
        /// shows a blank sender name.
        /// </summary>
        private LocalTableMember GetLocalTableMember(string memberId)
        {
            var user = _messageManager.GetTableMember(_chatTableId, memberId);
            if (user == null)
            {
                user = new LocalTableMember
                {
                    MemberId = memberId,
                    MemberName = string.Empty
                };
            }
            return user;
        }

        /// <summary>
        /// Pages backwards using the oldest shown message's time as the cursor. It runs
        /// synchronously, and nothing happens while the list is empty.
        /// </summary>
        private void OnRefreshMessageCommandExecute(object obj)
        {
            IsLoading = true;
            try
            {
                var oldest = this.Messages?.FirstOrDefault();
                if (oldest != null)
                {
                    var list = _messageManager.GetLastMessages(_chatTableId, oldest.Time).ToList();
                    // The button stays only for a non-empty multiple of the page size. With a size
                    // of 20, fetching 20 or 40 keeps it, while 7 or 0 hides it.
                    RefreshMessagesCommand.IsVisible = IsShowMoreMessage = (list.Count > 0 && list.Count % _messageManager.DefaultMessageCount == 0);
                    // Inserting at indices 0 through n-1 puts the fetched block in front while
                    // keeping its internal order.
                    for (int i = 0; i < list.Count; i++)
                    {
                        this.Messages.Insert(i, this.CreateMessage(list.ElementAt(i)));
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

        /// <summary>
        /// Ignores null, empty and whitespace-only text; "  " trims to "" and is not sent.
        /// </summary>
        private void OnSendTextMessageCommandExecute(object obj)
        {
            if ((!string.IsNullOrEmpty(EditingText) && !string.IsNullOrEmpty(EditingText.Trim())))
            {
                IsBusy = true;
                var textToSend = this.EditingText;
                _messageManager.SendMessage(new TextMessageParameter(IdHelper.Generate<string>(), _chatTableId, textToSend));
                // Clearing the text goes through the setter, which restores the more-feature
                // button unless Send is always shown.
                EditingText = string.Empty;
                IsBusy = false;
            }
        }

        /// <summary>
        /// Appends on the UI thread, and a failed add is only logged.
        /// </summary>
        private void AddMessage(ChatMessageBaseViewModel message)
        {
            this._platformManager.MainDispatcher.Invoke(() =>
            {
                try
                {
                    Messages.Add(message);
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Add chat message failed {ex}");
                }
            });
        }

        /// <summary>
        /// Undoes the event wiring made by the constructor and Initialize, disposes messages and
        /// the feature panel, and stops any playing sound. The manager is left with an empty table
        /// id and no watched table.
        /// </summary>
        protected virtual void DisposeResource()
        {
            ChatMoreFeatureViewModel.LiveCommandExecute -= OnLiveCommandExecute;
            ChatMoreFeatureViewModel.RealTimeVideoSuccess -= OnRealTimeVideoSuccess;
            _platformManager.MediaHelper.StopSound();
            ChatMoreFeatureViewModel.Dispose();
            TerminalListViewModel.TerminalSelected -= OnLive;
            if (ChatRoomViewModel != null)
            {
                // The shared room survives this page; only this page's handler is detached.
                ChatRoomViewModel.IsChatRoomActive -= OnRTCChatRoomViewModelVisibleChanged;
            }
            IsVisible = false;
            this._contactsManager.ContactInfoUpdated -= OnContactInfoUpdated;
            this._messageManager.ChatMessageCollectionChanged -= OnChatMessageCollectionChanged;
            this._messageManager.ChatTableRemoved -= OnMessageManagerChatTableRemoved;
            this._contactsManager.DeleteFriendReceived -= OnContactsManagerDeleteFriendReceived;
            foreach (var item in Messages)
            {
                item.Dispose();
            }
            this._platformManager.MainDispatcher.Invoke(() => { this.Messages.Clear(); });
            _messageManager.CurrentTableId = string.Empty;
            _messageManager.WatchingChatTable = null;
        }

        /// <summary>
        /// The close request must come before DisposeResource, because DisposeResource resets the
        /// manager's CurrentTableId. After that reset the comparison could not match.
        /// </summary>
        protected override void DoDispose()
        {
            if (_disposed)
            {
                return;
            }
            if (this._platformManager.LoginSource == LoginSource.vCloud)
            {
                if (this._messageManager.CurrentTableId == _chatTableId)
                {
                    this.OnClosedRequest();
                }
            }
            DisposeResource();
            _disposed = true;
        }

    }
}
