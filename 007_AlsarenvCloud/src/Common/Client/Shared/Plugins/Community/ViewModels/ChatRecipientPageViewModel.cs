/*
 * Drives the prompt for an incoming live audio or video call. It shows the caller's name and
 * avatar, plays a sound, and offers accept and reject commands. The constructor fills in the
 * caller from cached contacts and refreshes it in the background. On a cart system with a
 * remote-diagnosis call, it also asks the VBox to play. Accept joins the room on a worker thread
 * and, on success, opens a chat page, while reject and failed accepts release the room and stop
 * the VBox. Reject, accept and disconnect all end in OnClosedRequest, which checks _isActiveClosed
 * to decide whether the room still has to be rejected.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Resources;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels
{
    internal class ChatRecipientPageViewModel : ModalPageViewModel, IChatRecipientPageViewModel
    {
        private readonly ChatInitiatorInfo _chatInitiatorInfo;
        private readonly LocalUserAddress _sendertMember;
        private readonly IRtcChatLiveManager _rtcChaLiveManager;
        private readonly IPlatformManager _platformManager;
        private readonly IClientConfigurationManager _clientConfigurationManager;
        private string _name;
        private byte[] _smallAvatar;
        /// <summary>
        /// Reject, accept and disconnect set this before closing. OnClosedRequest then stops the
        /// VBox and rejects the room only when the prompt is closed some other way.
        /// </summary>
        private bool _isActiveClosed;

        public string Name
        {
            get => _name;
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(() => Name);
                }
            }
        }

        public byte[] SmallAvatar
        {
            get
            {
                // Null or empty avatar bytes fall back to the default user avatar, so bindings
                // always get an image. The field itself keeps the raw value.
                if (_smallAvatar == null || _smallAvatar.Length == 0)
                {
                    return LoadImageHelper.LoadDefaultUserAvatar();
                }

                return _smallAvatar;
            }

            set
            {
                // This is a reference comparison, so a new array holding the same bytes still
                // raises the change notification.
                if (_smallAvatar == value)
                {
                    return;
                }

                _smallAvatar = value;
                OnPropertyChanged(() => SmallAvatar);
            }
        }

        public ButtonCommand RejectCommand { get; }

        public ButtonCommand AcceptCommand { get; }

        /// <summary>
        /// StartedChatLive raises this after a chat page has been requested. It is not raised when
        /// the accept fails, the room id is empty or the chat table cannot be created.
        /// </summary>
        public event EventHandler RecieveSuccess;

        public ChatRecipientPageViewModel(ChatInitiatorInfo chatInitiatorInfo)
        {
            _chatInitiatorInfo = chatInitiatorInfo;
            _rtcChaLiveManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
            _rtcChaLiveManager.Disconnected += OnDisconnected;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _clientConfigurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            var memberManager = AppManager.Instance.GetManager<IContactsManager>();
            // Cached contacts give an immediate name and avatar. A caller missing from the list
            // leaves both null, and the avatar getter then returns the default.
            _sendertMember = memberManager.ContactsAddresses.FirstOrDefault(x => x.Id == _chatInitiatorInfo.Id);
            _smallAvatar = _sendertMember?.SmallAvatar;
            _name = _sendertMember?.DisplayName;
            // OnlyAudio chooses between the two invite texts.
            Description = chatInitiatorInfo.OnlyAudio ? "InviteSpeech" : "InviteVideo";
            RejectCommand = new ButtonCommand(OnRejectLiveTalking, "Reject");
            AcceptCommand = new ButtonCommand(OnAcceptLiveTalking, "Accept");
            // The sound stops only in ReleaseResource, which OnClosedRequest runs on every close.
            _platformManager.MediaHelper.PlaySound();
            Task.Run(() =>
            {
                // GetUserDetail runs off the UI thread. Its values replace the cached ones through
                // the main dispatcher because the setters raise property-change notifications. A
                // null detail leaves the cached values in place.
                var senderMember = memberManager.GetUserDetail(_chatInitiatorInfo.Id)?.LocalUserAddress;
                if (senderMember != null)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        Name = senderMember.DisplayName;
                        SmallAvatar = senderMember.SmallAvatar;
                    });
                }
            });
            // Fire-and-forget. On a cart system a remote-diagnosis call starts the device stream
            // while ringing, and every close but a successful accept stops it again.
            PlayVBoxTerminal();
        }

        /// <summary>
        /// Called from OnClosedRequest. Unsubscribing keeps a later disconnect from closing this
        /// prompt a second time.
        /// </summary>
        private void ReleaseResource()
        {
            _platformManager.MediaHelper.StopSound();
            _rtcChaLiveManager.Disconnected -= OnDisconnected;
        }

        private async void OnRejectLiveTalking(object obj)
        {
            try
            {
                IsBusy = true;
                // On a cart system, a remote-diagnosis call stops the VBox stream before the room
                // is rejected.
                if (_clientConfigurationManager.IsCartSystemVersion && _chatInitiatorInfo is RemoteDiagnosisChatInitiatorInfo)
                {
                    var vBoxControlManager = AppManager.Instance.GetManager<IVBoxControlManager>();
                    await vBoxControlManager.StopVBoxLiveAsync();
                }

                // RejectChat runs on a worker thread. Any error is only logged, and the finally
                // block still closes the prompt.
                await Task.Run(() => { _rtcChaLiveManager.RejectChat(_chatInitiatorInfo.RoomId); });
            }
            catch (Exception e)
            {
                Logger.WriteLineError($" Reject RTC Live Talking:RoomId:{_chatInitiatorInfo.RoomId} ,chatInitiator id:{_chatInitiatorInfo.Id} error:{e}");
            }
            finally
            {
                // Marked as actively closed so OnClosedRequest does not reject the room again.
                _isActiveClosed = true;
                IsBusy = false;
                OnClosedRequest();
            }
        }

        private async void OnAcceptLiveTalking(object obj)
        {
            bool acceptSuccessed = false;
            IsBusy = true;
            Logger.WriteLineDebug("Accept live Talking for RTC");
            // All room work runs on a worker thread. acceptSuccessed stays false unless JoinChat
            // returns true.
            await Task.Run(async () =>
            {
                try
                {
                    if (_chatInitiatorInfo is RemoteDiagnosisChatInitiatorInfo remoteDiagnosisChatInitiatorInfo)
                    {
                        // For a remote-diagnosis call, a live stream from a different terminal is
                        // closed first. If the same terminal is already live, it is kept.
                        if (_rtcChaLiveManager.GetLivingTerminalId() != remoteDiagnosisChatInitiatorInfo.TerminalId)
                        {
                            await _rtcChaLiveManager.CloseTerminalChatVideo();
                        }
                    }

                    // TerminalVideo chats in every other room are marked not live. ToArray takes a
                    // snapshot of the filter before the loop changes the items.
                    var terminalChats = _rtcChaLiveManager.ChatVideos.Where(c => c.RoomId != _chatInitiatorInfo.RoomId && c is TerminalVideo);

                    foreach (var terminalChat in terminalChats.ToArray())
                    {
                        ((TerminalVideo)terminalChat).IsLive = false;
                    }

                    // On success the room id becomes the current living table. StartedChatLive is
                    // started without being awaited, so page opening runs on its own and logs its
                    // own errors.
                    acceptSuccessed = _rtcChaLiveManager.JoinChat(_chatInitiatorInfo.RoomId, _chatInitiatorInfo.Id, _chatInitiatorInfo.OnlyAudio);
                    if (acceptSuccessed)
                    {
                        _rtcChaLiveManager.CurrentLivingTableId = _chatInitiatorInfo.RoomId;
                        StartedChatLive(_chatInitiatorInfo.RoomId);
                        Logger.WriteLineDebug("Accept  success live Talking for RTC");
                    }
                }
                catch (ConnectionTimeoutException timeoutException)
                {
                    Logger.WriteLineInfo("Accept RTC live talking time out ");
                    acceptSuccessed = false;
                    // A timeout shows a short alert to the user, while other exceptions are only
                    // logged.
                    _platformManager.ShortAlert(VideoTalkString.AcceptTimeout);
                }
                catch (Exception e)
                {
                    acceptSuccessed = false;
                    Logger.WriteLineError($" Accept RTC Live Talking:RoomId:{_chatInitiatorInfo.RoomId} ,chatInitiator id:{_chatInitiatorInfo.Id} error:{e}");
                }
            });

            // A failed accept exits the room and stops the VBox stream that the constructor may
            // have started.
            if (!acceptSuccessed)
            {
                try
                {
                    //Exit rtc room
                    await Task.Run(() =>
                    {
                        _rtcChaLiveManager.ExitChat(nameof(OnAcceptLiveTalking), true);
                    });
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"Accept rtc faild exit chat  error:{e}");
                }

                await StopVBoxTerminalAsync();
            }

            // Accept closes the prompt whether or not it succeeded. _isActiveClosed keeps
            // OnClosedRequest from rejecting a room that was just joined or exited.
            _isActiveClosed = true;
            OnClosedRequest();
            IsBusy = false;
        }

        private async void StartedChatLive(string chatTableId)
        {
            try
            {
                // A null or empty room id does nothing and raises no event.
                if (!string.IsNullOrEmpty(chatTableId))
                {
                    var messageManager = AppManager.Instance.GetManager<IMessageManager>();
                    var chatTable = await messageManager.CreateChatTableAsync(chatTableId);

                    if (chatTable == null)
                    {
                        Logger.WriteLineError("Chat table " + chatTableId + " is not existed");
                        return;
                    }
                    var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
                    // Table members come from local storage, filtered by the same table id.
                    chatTable.TableMembers = localDataManager.GetMany<LocalTableMember>(m => m.TableId == chatTableId);

                    if (_chatInitiatorInfo is RemoteDiagnosisChatInitiatorInfo remoteDiagnosisInfo)
                    {
                        var uiManager = AppManager.Instance.GetManager<IUIManager>();
                        // The stopwatch times view-model construction and then page display, and
                        // both times are logged at error level.
                        Stopwatch stopwatch = new Stopwatch();
                        stopwatch.Start();
                        var pageViewModel = new ChatTableAppointmentPageViewModel(chatTable, string.Empty, remoteDiagnosisInfo.TerminalId, false, true);
                        stopwatch.Stop();
                        Logger.WriteLineError($"=========ViewModel cost {stopwatch.ElapsedMilliseconds}");
                        // The page is shown through the main dispatcher. The async lambda logs the
                        // show time once ShowPageAsync completes.
                        _platformManager.MainDispatcher.Invoke(async () =>
                        {
                            stopwatch.Reset();
                            stopwatch.Restart();
                            await uiManager.ShowPageAsync<IChatTableAppointmentViewModel>(pageViewModel);
                            Logger.WriteLineError($"=========Show page cost {stopwatch.ElapsedMilliseconds}");
                        });
                    }
                    else
                    {
                        // For other calls, the room becomes the current living table and the chat
                        // video description is updated from the table before the chat table page
                        // is shown.
                        var livingViewModel = AppManager.Instance.GetManager<IRtcChatLiveManager>();
                        livingViewModel.CurrentLivingTableId = chatTable.Id;
                        _rtcChaLiveManager.UpdateChatVideoDescription(chatTable);
                        await ChatTablePageCreator.ShowChatTablePage(chatTable);
                    }

                    // Raised for both call kinds once the page has been requested.
                    RecieveSuccess?.Invoke(this, null);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($" start Chat live error:{e}");
            }
        }

        /// <summary>
        /// Fired by the live manager while this prompt is subscribed. The VBox stop is not awaited,
        /// so the prompt closes without waiting for it.
        /// </summary>
        private void OnDisconnected(object sender, DisconnectedType e)
        {
            _isActiveClosed = true;
            Logger.WriteLineInfo(" Chat Recipient call disconnceted");
            _ = StopVBoxTerminalAsync();
            OnClosedRequest();
        }

        /// <summary>
        /// Every close releases the sound and the disconnect subscription. If no reject, accept or
        /// disconnect closed the prompt, it also stops the VBox and rejects the room. The base
        /// close runs in finally on the main dispatcher, so it happens even after an error and
        /// whichever thread calls this.
        /// </summary>
        protected async override void OnClosedRequest()
        {
            try
            {
                ReleaseResource();
                if (!_isActiveClosed)
                {
                    await StopVBoxTerminalAsync();
                    await Task.Run(() => { _rtcChaLiveManager.RejectChat(_chatInitiatorInfo.RoomId); });
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($" Chat Recipient call OnClosedRequest error:{e}");
            }
            finally
            {
                _platformManager.MainDispatcher.Invoke(() => base.OnClosedRequest());
            }
        }

        private async void PlayVBoxTerminal()
        {
            try
            {
                // Only cart systems with a remote-diagnosis call request VBox playback. Since this
                // is async void, errors are caught and logged here.
                if (_clientConfigurationManager.IsCartSystemVersion && _chatInitiatorInfo is RemoteDiagnosisChatInitiatorInfo)
                {
                    var vBoxControlManager = AppManager.Instance.GetManager<IVBoxControlManager>();
                    await vBoxControlManager.RequestPlayVBoxAsync();
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($" Play VBox terminal error:{e}");
            }
        }

        /// <summary>
        /// Counterpart of PlayVBoxTerminal that callers can await. It logs and swallows errors, so
        /// the close and failure paths that call it carry on.
        /// </summary>
        private async Task StopVBoxTerminalAsync()
        {
            try
            {
                if (_clientConfigurationManager.IsCartSystemVersion && _chatInitiatorInfo is RemoteDiagnosisChatInitiatorInfo)
                {
                    var vBoxControlManager = AppManager.Instance.GetManager<IVBoxControlManager>();
                    await vBoxControlManager.StopVBoxLiveAsync();
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($" Stop VBox terminal error:{e}");
            }
        }
    }
}
