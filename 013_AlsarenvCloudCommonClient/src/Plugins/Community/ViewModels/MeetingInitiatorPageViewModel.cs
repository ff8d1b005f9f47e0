/*
 * The constructor builds the recipient list, subscribes to the initiator's accept and reject
 * notices, and then fires the request without awaiting it. RequestMeeting runs the blocking call
 * on a worker thread and closes the page on any result other than Supported. Close is the single
 * exit for an answer, a failed request or Cancel. It detaches both handlers and asks for the close
 * on the main dispatcher. _isInvite picks InviteMeetingMember over StartMeetingCall and makes
 * Cancel skip the withdrawal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Protocol.Messages.Live;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    /// <summary>
    /// Modal page for an outgoing meeting call or an invitation into a running meeting (opened by
    /// the friend chooser, the recipient's add-member button and the consultation record). The call starts
    /// in the constructor; the page closes itself when the call is accepted, rejected or fails, and Cancel withdraws it.
    /// </summary>
    public class MeetingInitiatorPageViewModel : ModalPageViewModel, IMeetingInitiatorPageViewModel
    {
        private readonly IMeetingLiveManager _meetingLiveManager;
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// Fixed at construction. It switches the request to an invitation and makes Cancel close
        /// without calling CancelStartMeetingCall.
        /// </summary>
        private readonly bool _isInvite;
        /// <summary>
        /// Starts true, so commands are shown unless the page is told otherwise.
        /// </summary>
        private bool _isShowCommad = true;

        public ButtonCommand CancelCommand { get; }

        /// <summary>Whether the page shows its commands (the consultation hides them when asked to).</summary>
        public bool IsShowCommad
        {
            get => _isShowCommad;
            set
            {
                if (_isShowCommad != value)
                {
                    _isShowCommad = value;
                    OnPropertyChanged(() => IsShowCommad);
                }
            }
        }

        /// <param name="selectedAddress">the one user to call; null calls the other members of the table</param>
        public MeetingInitiatorPageViewModel(LocalChatTable localChatTable, LiveTalkingMode liveTalkingMode, FeatureSource featureSource,
            UserAddressViewModel selectedAddress, string consultationId, TerminalInfo terminalInfo, bool isInvite = false,
            MeetingRoleType meetingRoleType = MeetingRoleType.Expert)
        {
            _meetingLiveManager = AppManager.Instance.GetManager<IMeetingLiveManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _isInvite = isInvite;
            // Null when no account detail is loaded. The Where below then removes only members
            // whose id is null.
            var accountId = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail?.Id;
            // With a selected address, only that user is called. Otherwise every table member
            // except the current account is called: members A, B and the caller give recipients A
            // and B. A null table gives an empty list.
            var recipientIds = selectedAddress != null
                ? new List<string> { selectedAddress.Id }
                : (localChatTable?.TableMembers ?? Enumerable.Empty<LocalTableMember>()).Select(m => m.MemberId).Where(id => id != accountId).ToList();
            // Every recipient gets the same role, Expert unless the caller passes another.
            var recipients = recipientIds.Select(id => new RecipientInfo { Id = id, RoleType = meetingRoleType }).ToList();
            CancelCommand = new ButtonCommand(o => OnExecuteClose(o), "Cancel", null);
            Description = liveTalkingMode == LiveTalkingMode.Speech ? "WaitingForSpeechAccepting" : "WaitingForVideoAccepting";
            // Handlers are attached before the request is sent, so a quick answer is not missed.
            _meetingLiveManager.MeetingInitiator.AcceptMeetingNotificationArrived += OnAnswered;
            _meetingLiveManager.MeetingInitiator.RejectMeetingNotificationArrived += OnAnswered;
            // RequestMeeting is async void, so the constructor does not wait and the page shows
            // while the call is still being placed.
            RequestMeeting(localChatTable, recipients, featureSource, consultationId, terminalInfo, liveTalkingMode);
        }

        private async void RequestMeeting(LocalChatTable localChatTable, List<RecipientInfo> recipients, FeatureSource featureSource,
            string consultationId, TerminalInfo terminalInfo, LiveTalkingMode liveTalkingMode)
        {
            // Stays null if the worker throws, and the check below treats that as a failed
            // connection.
            MeetingRequestResult result = null;
            try
            {
                IsBusy = true;
                await Task.Run(() =>
                {
                    var initiator = _meetingLiveManager.MeetingInitiator;
                    result = _isInvite
                        ? initiator.InviteMeetingMember(featureSource, recipients)
                        : initiator.StartMeetingCall(localChatTable, recipients, terminalInfo, consultationId, liveTalkingMode);
                });
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"RequestMeeting ex:{e}");
            }
            IsBusy = false;
            // Only Supported keeps the page open to wait for an answer. NotOnline shows
            // "RecipientOffline", and anything else, including an exception, shows
            // "ConnectingFailed".
            if (result == null || result.State != LiveStates.Supported)
            {
                AppManager.Instance.GetManager<IUIManager>().ShowHintMessage(result?.State == LiveStates.NotOnline ? "RecipientOffline" : "ConnectingFailed");
                Close();
            }
        }

        private void OnAnswered(object sender, object e)
        {
            Close();
        }

        private void Close()
        {
            _meetingLiveManager.MeetingInitiator.AcceptMeetingNotificationArrived -= OnAnswered;
            _meetingLiveManager.MeetingInitiator.RejectMeetingNotificationArrived -= OnAnswered;
            // OnClosedRequest goes through the main dispatcher because Close can be reached from
            // notification and worker threads.
            _platformManager.MainDispatcher.Invoke(() => OnClosedRequest());
        }

        /// <summary>
        /// Cancel first withdraws an outgoing call. The page closes even if the withdrawal throws.
        /// </summary>
        protected override async void OnExecuteClose(object o)
        {
            try
            {
                IsBusy = true;
                if (!_isInvite)
                {
                    await Task.Run(() => _meetingLiveManager.MeetingInitiator.CancelStartMeetingCall());
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Meeting initiator cancel error:{e}");
            }
            finally
            {
                IsBusy = false;
            }
            Close();
        }
    }
}
