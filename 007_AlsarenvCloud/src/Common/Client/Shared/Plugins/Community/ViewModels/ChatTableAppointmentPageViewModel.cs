/*
 * Drives the chat table page of an appointment-based remote consultation and links the chat room,
 * the live terminal feed and the consultation record. The constructor marks the remote diagnosis
 * manager as consulting, subscribes to manager and feature events, and starts a background request
 * for the terminal's live feed. DoDispose clears the consulting flag and detaches those manager
 * handlers. Video collection changes keep the terminal's left screen in step and close the page
 * when a removal leaves no video, or leaves only a single terminal video. CloseAsync and
 * OnConsultationFinished share _needShowConfirmMessage, which decides whether leaving asks the
 * user first; for experts, closing moves the selected record to WaitForReportUpload.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.vCloud.Common.Client.Managers.RemoteDiagnosis;
using Alsaren.IUS.Common.Client.Enums;
using System.Collections.ObjectModel;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels;
using Syncfusion.ListView.XForms;
using Alsaren.IUS.Common.Args;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    internal class ChatTableAppointmentPageViewModel : ChatTablePageViewModel, IChatTableAppointmentViewModel
    {
        private readonly IUIManager _uiManager;
        private readonly IRtcChatLiveManager _rtcChatLiveManager;
        private readonly string _consultationId;
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IMessageManager _messageManager;

        private LocalChatTable _localChatTable;
        /// <summary>
        /// Starts true and is only ever cleared: CloseAsync ANDs it with its arguments and
        /// OnConsultationFinished sets it false, so once it is cleared no later close asks for
        /// confirmation.
        /// </summary>
        private bool _needShowConfirmMessage;

        /// <summary>
        /// Experts update the consultation state (Started on video success, WaitForReportUpload on
        /// close); other users send neither update.
        /// </summary>
        private bool _isExpert;
        /// <summary>
        /// Subscriber id of the ultrasound terminal, used to find its chat member when the selected
        /// record changes and to decide whether a live request is needed.
        /// </summary>
        private string _terminalId;
        public bool IsExpert
        {
            get => _isExpert;
            set
            {
                if (_isExpert != value)
                {
                    _isExpert = value;
                    OnPropertyChanged(() => IsExpert);
                }
            }
        }
        public string ConsultationId => _consultationId;

        /// <summary>The meeting room of the consultation.</summary>
        public string RoomId { get; }

        /// <summary>Whether the page shows the consultation running now.</summary>
        public bool IsCurrentConsultation { get; }

        public ChatTableAppointmentPageViewModel(LocalChatTable chatTable, string consultationId, string terminalId, bool isExpert,
            string roomId = null, bool isCurrentConsultation = false, string linstenerId = null) : base(chatTable, true, false, linstenerId)
        {
            RoomId = roomId;
            IsCurrentConsultation = isCurrentConsultation;
            _needShowConfirmMessage = true;
            _isExpert = isExpert;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();

            _consultationId = consultationId;
            ConsultationListViewModel = new ConsultationListViewModel(consultationId);
            ConsultationListViewModel.SelectedConsultationRecordChanged += OnSelectedConsultationRecordChanged;
            _localChatTable = chatTable;

            _rtcChatLiveManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
            _terminalId = terminalId;

            ChatMoreFeatureViewModel.RealTimeVideoSuccess += OnRealTimeVideoSuccess;

            _messageManager.MessageCountCenter.UnreadMessageCountChanged += OnUnreadMessageCountChanged;
            _rtcChatLiveManager.ChatVideoCollectionChanged += OnChatVideoCollectionChanged;
            _remoteDiagnosisManager.ConsultationFinished += OnConsultationFinished;
            // Set here and reset in DoDispose, so the manager reports a consultation for as long
            // as this page is undisposed.
            _remoteDiagnosisManager.IsConsultating = true;
            _remoteDiagnosisManager.IsExpert = isExpert;
            // For a non-expert, the remote diagnosis page's ClickCommand is run on the main
            // dispatcher, but only when that page view model exists as a
            // RemoteDiagnosisPageViewModel.
            if (isExpert == false)
            {
                var manager = AppManager.Instance.GetManager<IPlatformManager>();
                if (_uiManager.GetPageViewModel<IRemoteDiagnosisPageViewModel>() is RemoteDiagnosisPageViewModel remoteDiagnosisPageViewModel)
                {
                    manager.MainDispatcher.Invoke(() =>
                    {
                        remoteDiagnosisPageViewModel.ClickCommand.Execute(null);
                    });
                }
            }
            // Not awaited: the constructor returns before the feed request is sent.
            RequestTerminalLive(chatTable.Id, terminalId);
        }

        public ConsultationListViewModel ConsultationListViewModel { get; set; }

        /// <summary>
        /// Asks the live manager for the terminal's feed on a worker thread, unless the manager's
        /// current TerminalInfo already has this id; if both are null, nothing is sent. Exceptions
        /// are logged at info level and not rethrown, since nothing awaits this async void method.
        /// </summary>
        private async void RequestTerminalLive(string tableId, string terminalId)
        {
            await Task.Run(() =>
             {
                 //避免重复發送请求
                 try
                 {
                     if (_rtcChatLiveManager.TerminalInfo?.Id != terminalId)
                     {
                         _rtcChatLiveManager.RequestTerminalLive(tableId, terminalId, string.Empty);
                     }
                 }
                 catch (Exception e)
                 {
                     Logger.WriteLineInfo(string.Format(@"RequestTerminalLive Exception：{0}", e));
                 }

             });
        }

        /// <summary>
        /// Clears the terminal member's interactive board whenever another consultation record is
        /// selected, so the board starts empty for the new record; nothing happens if the terminal
        /// is not among the chat members.
        /// </summary>
        private void OnSelectedConsultationRecordChanged(object sender, AppointmentExamRecodViewModel e)
        {
            var terminalChat = ChatTablePageViewModel.ChatRoomViewModel.ChatMemberCollection.FirstOrDefault(x => x.ChatSubscriberId == _terminalId);
            if (terminalChat != null)
            {
                terminalChat.ClearInteractiveBoard();
            }
        }

        /// <summary>
        /// Returns false only when the user declines the confirm box. Every other path disposes
        /// this instance and returns true, including the path where an exception was logged.
        /// callEnded: the call is already over, so nothing is asked; needConfirm: ask before leaving a live call.
        /// </summary>
        public async Task<bool> CloseAsync(bool callEnded = false, bool needConfirm = true)
        {
            try
            {
                // The &= keeps a cleared flag cleared. Example: a first call with callEnded false
                // and needConfirm true leaves it true, while a call with callEnded true sets it
                // false, and every later call skips the prompt.
                _needShowConfirmMessage &= !callEnded && needConfirm;
                // The prompt is shown only while at least one video other than an
                // RtmpTerminalVideo is in the call.
                if (_needShowConfirmMessage && _rtcChatLiveManager.ChatVideos.Any(c => !(c is RtmpTerminalVideo)))
                {
                    var result = MessageBoxResult.No;
                    result = _uiManager.ShowMessageBox(@"Warning","ChangeChatTableConfirmMsg",MessageBoxButtonEnum.YesNo);

                    if (result == MessageBoxResult.Yes)
                    {
                        if (_isExpert)
                        {
                            // Only experts move the record to WaitForReportUpload, and they do it
                            // before the table is switched and the page disposed.
                            await _remoteDiagnosisManager.UpdateSelectedConsultationRecordStateAsync(ConsultationState.WaitForReportUpload);
                        }
                        // Switches tables before Dispose, while ChatRoomViewModel is still
                        // usable.
                        ChatTablePageViewModel.ChatRoomViewModel?.SwitchTable();
                        Dispose();
                        return true;
                    }
                    else
                    {
                        // Declining leaves the page undisposed and the flag set, so the next close
                        // asks again.
                        return false;
                    }
                }
                else
                {
                    // No prompt is needed here, but experts still move the record forward before
                    // the shared Dispose below runs.
                    if (_isExpert)
                    {
                        await _remoteDiagnosisManager.UpdateSelectedConsultationRecordStateAsync(ConsultationState.WaitForReportUpload);
                    }
                }
            }
            catch(Exception ee)
            {
                // Errors are logged and fall through to Dispose, so a failed state update still
                // closes the page.
                Logger.WriteLineError(string.Format(@"AppointChatTable OnCloseRequest error {0}", ee));
            }

            Dispose();
            return true;
        }

        /// <summary>
        /// Detaches the manager and ChatMoreFeatureViewModel handlers that the constructor
        /// attached, and clears the consulting flag before the base resources are released.
        /// </summary>
        protected override void DoDispose()
        {
            _remoteDiagnosisManager.IsConsultating = false;
            _remoteDiagnosisManager.ConsultationFinished -= OnConsultationFinished;
            _rtcChatLiveManager.ChatVideoCollectionChanged -= OnChatVideoCollectionChanged;
            ChatMoreFeatureViewModel.RealTimeVideoSuccess -= OnRealTimeVideoSuccess;

            _messageManager.MessageCountCenter.UnreadMessageCountChanged -= OnUnreadMessageCountChanged;

            DisposeResource();
        }

        /// <summary>
        /// Once real-time video succeeds, an expert marks this consultation Started; for others
        /// nothing is sent. Errors are logged because this async void handler is not awaited.
        /// </summary>
        private async void OnRealTimeVideoSuccess(object sender, EventArgs e)
        {
            try
            {
                if (_isExpert)
                {
                    await _remoteDiagnosisManager.UpdateConsultationStateAsync(this._consultationId, ConsultationState.Started);
                }
            }
            catch(Exception ee)
            {
                Logger.WriteLineError(string.Format(@"AppointChatTable Realtimevideosuccess event error {0}", ee));
            }
        }
        /// <summary>
        /// Any change to unread counts marks this table's messages as read. The number returned, if
        /// non-zero, is taken off this table's count in MessageCountCenter. Example: 3 newly read
        /// messages lower the table's count by 3.
        /// </summary>
        private void OnUnreadMessageCountChanged(object sender, UnreadMessageCountChangedArgs e)
        {
            var unreadCount = _messageManager.UpdateMessageToReadStatus(_localChatTable.Id);
            if (unreadCount != 0)
            {
                MessageCountCenter.Instance.Decrease(_localChatTable.Id, unreadCount);
            }
        }
        private async void OnChatVideoCollectionChanged(object sender, CollectionChangedArgs<ChatVideo> e)
        {
            try
            {
                // Removals are handled first; when one event carries both removed and added items,
                // the added ones are ignored.
                if (e.RemovedItems != null && e.RemovedItems.Count() > 0)
                {
                    ChatVideo terminalVideo = e.RemovedItems.FirstOrDefault(c => c is RtmpTerminalVideo);
                    if (terminalVideo != null)
                    {
                        // Losing the terminal feed hides the left screen that the added-feed
                        // branch below turns on.
                        ChatTablePageViewModel.ChatRoomViewModel.ShowLeftScreen = false;
                    }

                    // With no videos left the call is over, so the page requests its own closing.
                    if (_rtcChatLiveManager.ChatVideos.Count == 0)
                    {
                        OnClosedRequest();
                    }
                    else if (_rtcChatLiveManager.ChatVideos.Count == 1
                   && _rtcChatLiveManager.ChatVideos.All(c => c is RtmpTerminalVideo))
                    {
                        // Only the terminal's own video remains, so it is closed as well and the
                        // page closes; the terminal feed alone does not keep the page open.
                        _rtcChatLiveManager.CloseTerminalChatVideo();
                        Logger.WriteLineInfo(@"Close terminalchatvideo when consultation end");
                        OnClosedRequest();
                    }
                }
                else if (e.AddedItems != null && e.AddedItems.Count() > 0)
                {
                    // A newly added terminal feed becomes the selected live member and the left
                    // screen is shown; if no chat member matches its subscriber id, nothing
                    // changes.
                    ChatVideo terminalVideo = e.AddedItems.FirstOrDefault(c => c is RtmpTerminalVideo);
                    if (terminalVideo != null)
                    {
                        var terminalChat = ChatTablePageViewModel.ChatRoomViewModel.ChatMemberCollection.FirstOrDefault(x => x.ChatSubscriberId == terminalVideo.ChatSubscriberId);
                        if (terminalChat != null)
                        {
                            ChatTablePageViewModel.ChatRoomViewModel.SelectedLvie = terminalChat;
                            ChatTablePageViewModel.ChatRoomViewModel.ShowLeftScreen = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format(@"On Chat Video Collection Changed {0}", ex));
            }
        }
        private async void OnConsultationFinished(object sender, EventArgs e)
        {
            try
            {
                // Cleared first so that a CloseAsync brought on by the finished consultation
                // closes without asking.
                _needShowConfirmMessage = false;

                // The chat is exited and the page closed, both on a worker thread, only while a
                // non-terminal video is present; otherwise clearing the flag is all that happens.
                if (_rtcChatLiveManager.ChatVideos.Any(r => !(r is RtmpTerminalVideo)))
                {
                    await Task.Run(() =>
                   {
                       _rtcChatLiveManager.ExitChat();
                       this.OnClosedRequest();
                   });
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format(@"OnConsultationFinished exit chat error {0}", ex));
            }
        }
    }
}
