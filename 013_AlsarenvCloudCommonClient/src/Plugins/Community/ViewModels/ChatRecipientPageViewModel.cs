/*
 * Drives the incoming-call prompt shown to the person being invited to a live chat. The
 * constructor looks up the inviter among the contacts and subscribes to the recipient's
 * Disconnected event, so a dropped invitation closes the page. Reject and the page's own close
 * both send RejectChat on a background thread. Accept runs under a lock, hangs up a conflicting
 * peripheral session if needed, and sends AcceptChat. On success, once the page has closed, it
 * builds the chat table and opens the chat page. Every exit path removes the Disconnected handler
 * and asks the main dispatcher to close the page.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.Utilities;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    /// <summary>
    /// The view model represents pages that act as message recipients of chat.
    /// </summary>
    public class ChatRecipientPageViewModel : ModalPageViewModel, IChatRecipientPageViewModel
    {
        #region Fields

        /// <summary>
        /// Serializes accept attempts, so two quick taps cannot accept the same room twice.
        /// </summary>
        private readonly object _acceptLock = new object();
        private readonly ChatInitiatorInfo _chatInitiatorInfo;
        private readonly IChatLiveManager _chaLiveManager;
        /// <summary>
        /// Null when the inviter's id is not among the contact addresses; Name then returns null
        /// and SmallAvatar falls back to the default image.
        /// </summary>
        private readonly LocalUserAddress _sendertMember;

        private readonly ChatRecipient _chatRecipient;
        private readonly IPlatformManager _platformManager;
        private readonly IUIManager _uiManager;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ChatRecipientPageViewModel"/> class.
        /// </summary>
        /// <param name="chatInitiatorInfo">The information of the chat initiator.</param>
        public ChatRecipientPageViewModel(ChatInitiatorInfo chatInitiatorInfo)
        {
            _chatInitiatorInfo = chatInitiatorInfo;
            _chaLiveManager = AppManager.Instance.GetManager<IChatLiveManager>();
            _chatRecipient = _chaLiveManager.Recipient;
            _chatRecipient.Disconnected += OnDisconnected;
            
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            var contactsManager = AppManager.Instance.GetManager<IContactsManager>();
            _sendertMember = contactsManager.ContactsAddresses.FirstOrDefault(x => x.Id == _chatInitiatorInfo.Id);

            // Any mode other than Speech, not only video, shows the video invitation text.
            Description = chatInitiatorInfo.Mode == LiveTalkingMode.Speech ? "InviteSpeech" : "InviteVideo";

            // The second argument is a text key, like the Description keys above.
            RejectCommand = new ButtonCommand(OnRejectLiveTalking,"Reject");
            AcceptCommand = new ButtonCommand(OnAcceptLiveTalking,"Accept");
        }

        #endregion Constructors

        #region Properties
        public string Name
        {
            get
            {
                return _sendertMember?.DisplayName;
            }
        }

        /// <summary>
        /// The image stream source of the small avatar of the chat initiator.
        /// </summary>
        public byte[] SmallAvatar
        {
            get
            {
                if (_sendertMember?.SmallAvatar == null || _sendertMember.SmallAvatar.Length == 0)
                {
                    return LoadImageHelper.LoadDefaultUserAvatar();
                }

                return _sendertMember.SmallAvatar;
            }
        }

        /// <summary>
        /// The command for users to decline the request of live talking communication.
        /// </summary>
        public ButtonCommand RejectCommand { get; }

        /// <summary>
        /// The command for users to agree to the request of live talking communication.
        /// </summary>
        public ButtonCommand AcceptCommand { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Rejecting always ends with the page closing, even if RejectChat throws. The handler is
        /// removed first, so a disconnect raised by the rejection does not request a second close.
        /// </summary>
        private async void OnRejectLiveTalking(object obj)
        {
            try
            {
                IsBusy = true;
                await Task.Run(() =>
                {
                    _chatRecipient.RejectChat(_chatInitiatorInfo.RoomId);
                });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($" Reject RTC Live Talking:RoomId:{_chatInitiatorInfo.RoomId} ,chatInitiator id:{_chatInitiatorInfo.Id} error:{ex}");
            }
            finally
            {
                IsBusy = false;
                _chatRecipient.Disconnected -= OnDisconnected;;
                _platformManager.MainDispatcher.Invoke(() => OnClosedRequest());
            }
        }

        /// <summary>
        /// The accepted flag carries success out of the background lambda to the finally block,
        /// which starts the chat only after this page has been told to close.
        /// </summary>
        private async void OnAcceptLiveTalking(object obj)
        {
            var accepted = false;
            try
            {
                IsBusy = true;
                Logger.WriteLineDebug("Accept live Talking");
                await Task.Run(() =>
                {
                    lock (_acceptLock)
                    {
                        // If the recipient is already Ready or InBusiness, the chat has already
                        // been taken up, so nothing is sent. On desktop the page stays open in
                        // that case, because desktop closes it only on success.
                        if (_chatRecipient.CurrentLiveStatus == LiveStates.Ready || _chatRecipient.CurrentLiveStatus == LiveStates.InBusiness)
                        {
                            return ;
                        }
                        if (_chaLiveManager != null && _chaLiveManager.CameraPreviewer != null)
                        {
                            // The local camera preview is switched off before the live session
                            // claims the camera.
                            _chaLiveManager.CameraPreviewer.IsActive = false;
                        }

                        //If the current device is a peripheral, an notification of live talking comes. 
                        //The peri leaves its current communication.
                        string currentSendingTerminalId = _chaLiveManager.LiveVideoProvider.GetCurrentLivingTerminalInfo()?.Id;
                        string chatInitiatorTerminalId =_chatInitiatorInfo.TerminalInfo?.Id;
                        // The hang-up happens only when the inviter is a peripheral, both terminal
                        // ids are known, and they differ. For example, if the current terminal is
                        // "A" and the inviter's terminal is "B", the session on A is ended. If
                        // both are "A", the running session is kept.
                        if (_chatInitiatorInfo.FeatureSource == FeatureSource.Peri && !string.IsNullOrEmpty(currentSendingTerminalId) && !string.IsNullOrEmpty(chatInitiatorTerminalId)&& currentSendingTerminalId != chatInitiatorTerminalId)
                        {
                            _chaLiveManager.Hangup(true);
                        }

                        // A null result, or any state other than OK or OtherTerminalLiving, falls
                        // through to the "ConnectingFailed" hint.
                        var result = _chatRecipient.AcceptChat(_chatInitiatorInfo.RoomId);
                        if (result != null && result.State == LiveStates.OK)
                        {
                            // Desktop closes the page right away, inside the lock. Other login
                            // sources close it in the finally block, whatever the outcome.
                            if (_platformManager.LoginSource == LoginSource.Desktop)
                            {
                                _platformManager.MainDispatcher.Invoke(() => 
                                {
                                    OnClosedRequest();
                                });
                            }

                            // The chat page is shown from the finally block, once this page has
                            // closed (a close pops the top page).
                            accepted = true;
                           
                            Logger.WriteLineDebug(
                                "Accept  success live Talking for RTC");
                            return ;
                        }
                        // The call was accepted elsewhere by the same user, so only a hint is
                        // shown and no chat page is opened.
                        if (result != null && result.State == LiveStates.OtherTerminalLiving)
                        {
                            AppManager.Instance.GetManager<IUIManager>();
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                _uiManager.ShowHintMessage("LiveTalkingInProgressInOtherDevice");
                            });
                            return ;
                        }

                        _uiManager.ShowHintMessage("ConnectingFailed");
                    }
                });
            }
            catch (Exception ex)
            {
                // Failures are logged and shown as the same "ConnectingFailed" hint, and the
                // finally block still cleans up.
                Logger.WriteLineError($" Accept chat:{_chatInitiatorInfo.RoomId} ,chatInitiator id:{_chatInitiatorInfo.Id} ex:{ex}");
                _uiManager.ShowHintMessage("ConnectingFailed");
            }
            finally
            {
                _chatRecipient.Disconnected -= OnDisconnected;
                IsBusy = false;
                if (_platformManager.LoginSource != LoginSource.Desktop)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        OnClosedRequest();
                    });
                }
                // The room id doubles as the chat table id. StartedChatLive is async void, so it
                // runs on without being awaited here.
                if (accepted)
                    StartedChatLive(_chatInitiatorInfo.RoomId);
            }
        }

        /// <summary>
        /// Creates or fetches the chat table for the room and loads its members from local storage.
        /// It then opens the appointment page for peripheral invitations, or the normal chat table
        /// page otherwise. Only after the page is shown is the recipient marked InBusiness, which
        /// later makes a repeated Accept a no-op.
        /// </summary>
        private async void StartedChatLive(string chatTableId)
        {
            try
            {
                // An empty room id opens nothing and leaves the live status unchanged.
                if (string.IsNullOrEmpty(chatTableId))
                {
                    return;
                }
                var msgManager = AppManager.Instance.GetManager<IMessageManager>();
                var chatTable = await msgManager.CreateChatTableAsync(chatTableId);
                if (chatTable == null)
                {
                    Logger.WriteLineError(($"Chat table {chatTableId} is not existed"));
                    return;
                }
                var localDataMgr = AppManager.Instance.GetManager<ILocalDataManager>();
                // Members are read from local data rather than taken from the created table,
                // filtered by matching table id.
                chatTable.TableMembers = localDataMgr.GetMany<LocalTableMember>(m => m.TableId == chatTableId);
                if (_chatInitiatorInfo.FeatureSource == FeatureSource.Peri)
                {
                    var uiManager = AppManager.Instance.GetManager<IUIManager>();
                    var remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
                    // The recipient side of a peripheral session is never the expert.
                    remoteDiagnosisManager.IsExpert = false;
                    var pageViewModel = new ChatTableAppointmentPageViewModel(chatTable, string.Empty,
                        _chatInitiatorInfo.TerminalInfo?.Id,false, _chatInitiatorInfo.RoomId);
                    // The page is shown on the main dispatcher. The status change inside the
                    // lambda runs only after ShowPageAsync completes.
                    _platformManager.MainDispatcher.Invoke(async () =>
                    {
                        await uiManager.ShowPageAsync<IChatTableAppointmentViewModel>(pageViewModel);
                        _chatRecipient.CurrentLiveStatus = LiveStates.InBusiness;
                    });
                   
                }
                else
                {
                    await
                ChatTablePageCreator.ShowChatTablePage(chatTable);
                    _chatRecipient.CurrentLiveStatus = LiveStates.InBusiness;
                }


            }
            catch(Exception ex)
            {
                Logger.WriteLineError($" start Chat live error:{ex}");
            }
        }

        /// <summary>
        /// The handler removes itself first, so repeated Disconnected events close the page at most
        /// once.
        /// </summary>
        private void OnDisconnected(object sender, DisconnectedType e)
        {
            _chatRecipient.Disconnected -= OnDisconnected;
            _platformManager.MainDispatcher.Invoke(() =>
            {
                OnClosedRequest();
            });
        }

        /// <summary>
        /// Dismissing the page counts as declining the invitation. The handler is removed before
        /// RejectChat, so the resulting disconnect does not request a second close. The base close
        /// runs only after the close request has been dispatched.
        /// </summary>
        protected override async void OnExecuteClose(object o)
        {
            try
            {
                _chatRecipient.Disconnected -= OnDisconnected;
                await Task.Run(() =>
                {
                    _chatRecipient.RejectChat(_chatInitiatorInfo.RoomId);
                });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($" Chat Recipient call OnClosedRequest error:{ex}");
            }
            finally
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    OnClosedRequest();
                });
            }
            base.OnExecuteClose(o);
        }
        #endregion Methods
    }
}
