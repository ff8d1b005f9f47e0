/*
 * Finds the caller in the consultation's member list as the member with the Diagnosis role, and
 * uses it for the name, avatar and reject target. Accept and Reject each call MeetingRecipient and
 * then close the page. The caller's cancel notice also closes it. Close detaches the cancel
 * handler and raises the close request on the main dispatcher, so it is the one exit for all three
 * paths.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    /// <summary>
    /// Modal page for an incoming meeting (consultation) call (MainPageViewModel
    /// opens it on IMeetingLiveManager's start-meeting notice and accepts instant calls at once): Accept joins
    /// the meeting through MeetingRecipient.AcceptMeeting, Reject declines it; the page closes when the caller cancels.
    /// </summary>
    public class MeetingRecipientPageViewModel : ModalPageViewModel, IMeetingRecipientPageViewModel
    {
        private readonly ConsultationInfo _consultationInfo;
        private readonly MeetingRecipient _meetingRecipient;
        private readonly IPlatformManager _platformManager;

        public ButtonCommand AcceptCommand { get; }

        public ButtonCommand RejectCommand { get; }

        /// <summary>The caller's name.</summary>
        public string Name { get; }

        public byte[] SmallAvatar { get; }

        public MeetingRecipientPageViewModel(ConsultationInfo consultationInfo)
        {
            _consultationInfo = consultationInfo;
            _meetingRecipient = AppManager.Instance.GetManager<IMeetingLiveManager>().MeetingRecipient;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // Null consultation info, or no Diagnosis member, leaves Name and SmallAvatar null.
            var initiator = consultationInfo?.MeetingMemberInfos?.FirstOrDefault(m => m.RoleType == MeetingRoleType.Diagnosis);
            // DisplayName is preferred. Name is used only when DisplayName is null, so an empty
            // DisplayName still wins.
            Name = initiator?.DisplayName ?? initiator?.Name;
            SmallAvatar = initiator?.Avatar;
            Description = consultationInfo?.LiveTalkingMode == LiveTalkingMode.Speech ? "InviteSpeech" : "InviteVideo";
            AcceptCommand = new ButtonCommand(OnAccept, "Accept");
            RejectCommand = new ButtonCommand(OnReject, "Reject");
            // Subscribed after the commands exist, and removed again in Close.
            _meetingRecipient.CancelStartMeetingNotificationArrived += OnCanceled;
        }

        private async void OnAccept(object o)
        {
            try
            {
                IsBusy = true;
                // The join runs on a worker thread while IsBusy shows progress.
                var state = await Task.Run(() => _meetingRecipient.AcceptMeeting(FeatureSource.Meeting));
                // JustLiving counts as success. Any other state is passed to ShowHintMessage by
                // its enum name.
                if (state != LiveStates.JustLiving)
                {
                    AppManager.Instance.GetManager<IUIManager>().ShowHintMessage(state.ToString());
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Accept meeting error:{e}");
            }
            finally
            {
                IsBusy = false;
            }
            // The page closes whatever the outcome, after IsBusy is cleared.
            Close();
        }

        private void OnReject(object o)
        {
            try
            {
                // A missing initiator passes a null id to RejectMeeting. Errors are logged, and
                // the page still closes.
                var initiatorId = _consultationInfo?.MeetingMemberInfos?.FirstOrDefault(m => m.RoleType == MeetingRoleType.Diagnosis)?.Id;
                _meetingRecipient.RejectMeeting(initiatorId);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Reject meeting error:{e}");
            }
            Close();
        }

        private void OnCanceled(object sender, CancelStartMeetingNotification e)
        {
            Close();
        }

        private void Close()
        {
            _meetingRecipient.CancelStartMeetingNotificationArrived -= OnCanceled;
            _platformManager.MainDispatcher.Invoke(() => OnClosedRequest());
        }
    }
}
