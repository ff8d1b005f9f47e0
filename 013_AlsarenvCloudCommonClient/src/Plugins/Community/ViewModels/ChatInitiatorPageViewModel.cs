/*
 * Drives the modal page shown while the local user waits for a live chat request to be answered.
 * The constructor reads the other member's name and avatar, subscribes to the initiator's join,
 * reject and disconnect events, and starts the request in the background. A request that is not
 * reported as Supported closes the page right away. Otherwise the page stays open until one of
 * those events arrives or the user cancels. Every exit path unsubscribes from the initiator before
 * closing, so only the first outcome reaches this page.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    internal class ChatInitiatorPageViewModel : ModalPageViewModel, IChatInitiatorPageViewModel
    {
        /// <summary>
        /// Shared initiator taken from the chat live manager; its events are the only signals that
        /// end a successful request.
        /// </summary>
        private readonly ChatInitiator _chatInitiator;
        private readonly IPlatformManager _platformManager;
        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly IUIManager _uiManager;

        private bool _isRequestErrorVisible;
        private string _requestErrorStatus;
        public ButtonCommand CancelCommand { get; }
        public string Name { get; }

        public byte[] SmallAvatar { get; }


        public ChatInitiatorPageViewModel(LocalChatTable localChatTable, LiveTalkingMode liveTalkingMode, FeatureSource featureSource,
            TerminalInfo terminalInfo = null)
        {
            var accountManager = AppManager.Instance.GetManager<IAccountManager>();
            var accountDetail = accountManager.CurrentAccountDetail;
            // Picks the first table member whose id differs from the current account, i.e. the
            // party being called.
            var subscriber = localChatTable.TableMembers.FirstOrDefault(f => f.MemberId != accountDetail.Id);
            
            // Refuses a new page while a request is still in progress: it shows a hint and throws,
            // so no page is built.
            if (IsBusy)
            {
                AppManager.Instance.GetManager<IUIManager>().ShowHintMessage("ServiceIsBusy");
                throw new Exception("Too many requests");
            }
            SmallAvatar = subscriber.DisplaySmallAvatar;
            Name = subscriber.MemberName;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            var chatLiveManager = AppManager.Instance.GetManager<IChatLiveManager>();
            _chatInitiator = chatLiveManager.Initiator;
            _chatInitiator.JoinChatNotifyArrived += OnJoinChatNotifyArrived;
            _chatInitiator.Disconnected += OnDisconnected;
            _chatInitiator.RejectChatNotifyArrived += OnRejectChatNotifyArrived;
            CancelCommand = new ButtonCommand(OnCancelLiveTalking, "Cancel", null);
            if (liveTalkingMode == LiveTalkingMode.Speech)
            {
                Description = "WaitingForSpeechAccepting";
            }
            else
            {
                Description = "WaitingForVideoAccepting";
            }
            // Fire-and-forget: the constructor returns before the request finishes, and
            // RequestChat closes the page itself on failure.
            RequestChat(liveTalkingMode, localChatTable, featureSource, terminalInfo);
        }

        /// <summary>
        /// Runs the blocking request on the thread pool. Only a non-null result with State
        /// Supported counts as success; an exception, a null result or any other state leads to the
        /// failure path.
        /// </summary>
        private async void RequestChat(LiveTalkingMode liveTalkingMode, LocalChatTable localChatTable,
            FeatureSource featureSource, TerminalInfo terminalInfo)
        {
            ChatRequestResult result = null;
            var success = false;
            try
            {
                IsBusy = true;
                await Task.Run(() =>
                {
                    result = _chatInitiator.RequestChat(localChatTable, featureSource,
                        terminalInfo, liveTalkingMode);
                    success = result != null && result.State == LiveStates.Supported;
                });
            }
            catch (Exception e)
            {
                IsBusy = false;
                Logger.WriteLineError($"RequestChat ex:{e}");
            }
          
            IsBusy = false;
            if (!success)
            {
                UnRegisterEvent();
                // Waits two seconds before closing, so the waiting page stays visible briefly
                // after a refusal.
                await Task.Delay(2000);
                // Hints are shown here only on iOS. NotOnline maps to RecipientOffline; any other
                // state is shown by its enum name.
                if (_platformManager.OSType == OSType.IOS)
                {
                    var uiManager = AppManager.Instance.GetManager<IUIManager>();
                    if (result?.State == LiveStates.NotOnline)
                    {
                        uiManager.ShowHintMessage("RecipientOffline");
                    }
                    else if (result?.State != LiveStates.Supported)
                    {
                        uiManager.ShowHintMessage(result?.State.ToString());
                    }
                }
                OnClosedRequest();
            }
        }

        private void UnRegisterEvent()
        {
            _chatInitiator.Disconnected -= OnDisconnected;
            _chatInitiator.JoinChatNotifyArrived -= OnJoinChatNotifyArrived;
            _chatInitiator.RejectChatNotifyArrived -= OnRejectChatNotifyArrived;
        }

        /// <summary>
        /// The recipient joined, so the waiting page closes without a hint. Closing goes through
        /// MainDispatcher.
        /// </summary>
        private void OnJoinChatNotifyArrived(object sender, CurrentChatInfo e)
        {
            UnRegisterEvent();
            _platformManager.MainDispatcher.Invoke(() =>
            {
                OnClosedRequest();
            });
        }

        /// <summary>
        /// ResponseTimeout shows NoResponding; every other disconnect type shows ConnectingFailed.
        /// </summary>
        private void OnDisconnected(object sender, DisconnectedType e)
        {
            UnRegisterEvent();
            _platformManager.MainDispatcher.Invoke(() =>
            {
                OnClosedRequest();
                if (e == DisconnectedType.ResponseTimeout)
                {
                    _uiManager.ShowHintMessage("NoResponding");
                }
                else
                {
                    _uiManager.ShowHintMessage("ConnectingFailed");
                }
            });
        }

        private void OnRejectChatNotifyArrived(object sender, ChatSubscriberInfo e)
        {
            UnRegisterEvent();
            _platformManager.MainDispatcher.Invoke(() =>
            {
                OnClosedRequest();
            });
        }


        private void OnCancelLiveTalking(object obj)
        {
            OnExecuteClose(obj);
        }

        /// <summary>
        /// Unsubscribes before cancelling, so a notification raised during cancellation cannot
        /// close the page a second time. Cancel errors are logged, not rethrown, and the base close
        /// runs in every case after IsBusy is cleared.
        /// </summary>
        protected override async void OnExecuteClose(object o)
        {
            try
            {
                IsBusy = true;
                UnRegisterEvent();
                await Task.Run(() => _chatInitiator.CancelChatRequest());
            }
            catch (Exception e)
            {
                Logger.WriteLineError(
                    $"Chat Initiator  exitChat error:{e}");
            }
            finally
            {
                IsBusy = false;
            }

            base.OnExecuteClose(o);
        }


    }

    /// <summary>
    /// Live view model that adds a fallback image for when no video frame is available.
    /// </summary>
    internal class ChatLiveViewModel:LiveViewModel
    {

        public ChatLiveViewModel(LiveBase live) : base(live)
        {
          
        }

        public byte[] DefaultImageSource { get; set; }
      
    }


}
