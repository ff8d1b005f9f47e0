/*
 * Runs a course's member chat. It loads stored messages for the course's chat table, listens for
 * new ones, sends text, pages back through older messages, and drives the raise-hand and hang-up
 * buttons. Every source builds its view models through CreateMessage. Messages from the initial
 * load and the live feed are added on the main dispatcher, skipping any MessageId already present,
 * so a message reported by both appears once. Nothing is loaded or received until a caller runs
 * InitLocalMessage and StartToGetMessageFromServer after construction. DoDispose unsubscribes only
 * if listening began.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.My;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.Other;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    /// <summary>
    /// The chat area of a course page for a member (of the student / guest /
    /// participant pages; CourseManagerChatViewModel extends it for the teacher; Mobile's TrainingChatView
    /// and SendOnlyTextMessageView show it). Text chat of the course's chat table through IMessageManager; a student can
    /// raise / lower the hand through ITrainingManager's chat room.
    /// </summary>
    public class CourseMemberChatViewModel : BasePageViewModel
    {
        private readonly IMessageManager _messageManager;
        private string _editingText;
        private bool _isLoading;
        /// <summary>
        /// Starts true, so the teacher counts as online until told otherwise.
        /// </summary>
        private bool _teacherOnline = true;
        private bool _isManager;
        /// <summary>
        /// Starts true; the setter copies each later change to the hands-up command's visibility,
        /// but this starting value is not copied there.
        /// </summary>
        private bool _isStudent = true;
        /// <summary>
        /// Set once by ForbiddenSendMessage and never cleared, so muting lasts for the life of this
        /// view model.
        /// </summary>
        private bool _isForbiddenSend;
        /// <summary>
        /// Keeps the handler from being attached twice and tells DoDispose whether there is a
        /// handler to remove.
        /// </summary>
        private bool _isListening;
        private string _courseNotice;

        public CourseMemberChatViewModel(LocalChatTable chatTable, LocalCourse course, TrainingChatLiveBase trainingChatLiveBase)
        {
            ChatTable = chatTable;
            Course = course;
            TrainingChatLiveBase = trainingChatLiveBase;
            CourseId = course?.Id;
            // The chat table's own Id wins; without a table the course's ChatTableId is used. With
            // neither, the id is null and InitLocalMessage loads nothing.
            ChatTableId = chatTable?.Id ?? course?.ChatTableId;
            _courseNotice = course?.CourseNotice;

            VCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            TrainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            UiManager = AppManager.Instance.GetManager<IUIManager>();
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();

            Messages = new ObservableCollection<ChatMessageBaseViewModel>();
            ChatEmoticons = new ObservableCollection<ChatEmoticonViewModel>();
            SendTextMessageCommand = new ButtonCommand(OnSendTextMessage, "Send");
            RefreshMessagesCommand = new ButtonCommand(OnRefreshMessages, "ShowMoreMessage");
            StudentHandsUpCommand = new ButtonCommand(OnStudentHandsUp, "HandsUp");
            // Hang-up starts hidden and appears only after the student raises a hand.
            StudentHangUpCommand = new ButtonCommand(OnStudentHangUp, "HangUp") { IsVisible = false };
        }

        #region properties

        protected LocalChatTable ChatTable { get; }
        protected LocalCourse Course { get; }
        public TrainingChatLiveBase TrainingChatLiveBase { get; }
        public string CourseId { get; }
        public string ChatTableId { get; }

        protected IvCloudClientManager VCloudClientManager { get; }
        protected ITrainingManager TrainingManager { get; }
        protected IPlatformManager PlatformManager { get; }
        protected IUIManager UiManager { get; }

        /// <summary>Raised after a send attempt with its outcome (Mobile closes the emoticon popup on Unknow).</summary>
        public event EventHandler<SendMessageState> MessageSendEvent;

        public ObservableCollection<ChatMessageBaseViewModel> Messages { get; private set; }

        public ObservableCollection<ChatEmoticonViewModel> ChatEmoticons { get; }

        public ButtonCommand SendTextMessageCommand { get; }

        public ButtonCommand RefreshMessagesCommand { get; }

        public ButtonCommand StudentHandsUpCommand { get; }

        public ButtonCommand StudentHangUpCommand { get; }

        public bool IsLoading
        {
            get => _isLoading;
            set { if (_isLoading != value) { _isLoading = value; OnPropertyChanged(() => IsLoading); } }
        }

        public string EditingText
        {
            get => _editingText;
            set { if (_editingText != value) { _editingText = value; OnPropertyChanged(() => EditingText); } }
        }

        public string CourseNotice
        {
            get => _courseNotice;
            set { if (_courseNotice != value) { _courseNotice = value; OnPropertyChanged(() => CourseNotice); } }
        }

        public bool TeacherOnline
        {
            get => _teacherOnline;
            set { if (_teacherOnline != value) { _teacherOnline = value; OnPropertyChanged(() => TeacherOnline); } }
        }

        /// <summary>True on the teacher's (manager's) chat area.</summary>
        public bool IsManager
        {
            get => _isManager;
            set { if (_isManager != value) { _isManager = value; OnPropertyChanged(() => IsManager); } }
        }

        /// <summary>True on a student's chat area (it can raise its hand).</summary>
        public bool IsStudent
        {
            get => _isStudent;
            set
            {
                if (_isStudent != value)
                {
                    _isStudent = value;
                    StudentHandsUpCommand.IsVisible = value;
                    OnPropertyChanged(() => IsStudent);
                }
            }
        }

        #endregion

        /// <summary>Loads the chat table's latest stored messages into Messages.</summary>
        public Task InitLocalMessage()
        {
            // The store is read on a worker thread, but Messages is changed only inside the main
            // dispatcher call.
            return Task.Run(() =>
            {
                try
                {
                    if (string.IsNullOrEmpty(ChatTableId))
                    {
                        return;
                    }
                    // Passes null where OnRefreshMessages passes the oldest shown time. Messages
                    // of other categories come back null from CreateMessage and are dropped.
                    var messages = _messageManager.GetLastMessages(ChatTableId, null).Select(CreateMessage).Where(m => m != null).ToList();
                    PlatformManager.MainDispatcher.Invoke(() =>
                    {
                        foreach (var message in messages)
                        {
                            // Skips ids already shown, since live messages may have been added
                            // before this load finished.
                            if (!Messages.Any(m => m.MessageId == message.MessageId))
                            {
                                Messages.Add(message);
                            }
                        }
                    });
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"CourseMemberChatViewModel InitLocalMessage error: {ex}");
                }
            });
        }

        /// <summary>Starts adding the messages the message manager receives for this chat table.</summary>
        public void StartToGetMessageFromServer()
        {
            // A second call returns here, so the handler is attached only once.
            if (_isListening)
            {
                return;
            }
            _isListening = true;
            _messageManager.ChatMessageCollectionChanged += OnChatMessageCollectionChanged;
        }

        /// <summary>Sending is not allowed (the member is muted or is only a viewer).</summary>
        public void ForbiddenSendMessage()
        {
            _isForbiddenSend = true;
            SendTextMessageCommand.IsEnabled = false;
        }

        /// <summary>The live talk was cut before it was answered; the teacher's area resets its raised hands.</summary>
        protected virtual void OnDisConnectCancelHangUp()
        {
            // Hands-up comes back only for a student; other members keep it hidden.
            StudentHandsUpCommand.IsVisible = IsStudent;
            StudentHangUpCommand.IsVisible = false;
        }

        private void OnChatMessageCollectionChanged(object sender, ChatMessageCollectionChangedArgs e)
        {
            try
            {
                // The manager reports changes for every chat table. Only this table's added items
                // are shown, and removals are ignored.
                foreach (var item in e.AddedItems.Where(i => i.TableId == ChatTableId))
                {
                    var message = CreateMessage(item);
                    if (message == null)
                    {
                        continue;
                    }
                    // Each message is added in its own dispatcher call, so Messages is touched
                    // only on the main thread even though the event may be raised on another.
                    PlatformManager.MainDispatcher.Invoke(() =>
                    {
                        if (!Messages.Any(m => m.MessageId == message.MessageId))
                        {
                            Messages.Add(message);
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"CourseMemberChatViewModel add messages error: {ex}");
            }
        }

        private ChatMessageBaseViewModel CreateMessage(LocalMessage message)
        {
            // The message manager decides the category from the content alone. A sender's name and
            // avatar are looked up only for other people's text.
            switch (_messageManager.GetMessageCategory(message.Content))
            {
                case MessageCategory.MyText:
                    return new MyTextMessageViewModel(message);
                case MessageCategory.OtherText:
                    var user = _messageManager.GetTableMember(ChatTableId, message.SenderId);
                    // A sender not found among the table members shows with an empty name and no
                    // avatar.
                    return new OtherTextMessageViewModel(message, message.SenderId, user?.MemberName ?? string.Empty, user?.DisplaySmallAvatar);
                case MessageCategory.System:
                    return new SystemMessageViewModel(message.TableId, message.Id, message.UpdateTime, message.Content);
                default:
                    // A course chat shows text only.
                    return null;
            }
        }

        /// <summary>
        /// A muted member, or text that is empty or only whitespace, sends nothing and raises no
        /// event.
        /// </summary>
        private void OnSendTextMessage(object obj)
        {
            if (_isForbiddenSend || string.IsNullOrWhiteSpace(EditingText))
            {
                return;
            }
            var text = EditingText;
            // The box is cleared before sending, so from here on the text lives only in the
            // message parameter.
            EditingText = string.Empty;
            _messageManager.SendMessage(new TextMessageParameter(IdHelper.Generate<string>(), ChatTableId, text));
            // The outcome is not known at this point, so the event always reports Unknow; nothing
            // in this class raises it again with a final outcome.
            MessageSendEvent?.Invoke(this, SendMessageState.Unknow);
        }

        /// <summary>
        /// Pages backwards. Messages older than the oldest one shown are fetched and inserted at
        /// the front in the order returned: a fetched [m1, m2] before a shown [m3] gives [m1, m2,
        /// m3]. This runs on the caller's thread, not through the dispatcher.
        /// </summary>
        private void OnRefreshMessages(object obj)
        {
            IsLoading = true;
            try
            {
                var oldest = Messages.FirstOrDefault();
                if (oldest == null)
                {
                    // Returning here still runs the finally block, so IsLoading goes back to
                    // false. With nothing shown there is no time to page back from.
                    return;
                }
                var list = _messageManager.GetLastMessages(ChatTableId, oldest.Time).Select(CreateMessage).Where(m => m != null).ToList();
                for (int i = 0; i < list.Count; i++)
                {
                    Messages.Insert(i, list[i]);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"CourseMemberChatViewModel refresh messages error: {ex}");
            }
            finally
            {
                IsLoading = false;
            }
        }

        private void OnStudentHandsUp(object obj)
        {
            TrainingManager.TrainingChatRoom.StarTrainingLive(Protocol.Infrastructures.TrainningRoleTypeInChatting.Teacher, Course?.TeacherId);
            // The buttons swap right away, without waiting for the teacher to answer.
            StudentHandsUpCommand.IsVisible = false;
            StudentHangUpCommand.IsVisible = true;
        }

        private void OnStudentHangUp(object obj)
        {
            // Hanging up goes through the overridable reset, so a subclass's reset also runs when
            // the student hangs up.
            TrainingChatLiveBase?.TrainingChatHangup();
            OnDisConnectCancelHangUp();
        }

        protected override void DoDispose()
        {
            // Removing a handler that was never added would be harmless for an event, but the flag
            // keeps the two calls paired.
            if (_isListening)
            {
                _messageManager.ChatMessageCollectionChanged -= OnChatMessageCollectionChanged;
            }
            base.DoDispose();
        }
    }
}
