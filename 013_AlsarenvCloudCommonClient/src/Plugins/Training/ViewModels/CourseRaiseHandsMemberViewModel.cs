/*
 * Represents one raised-hand student in a teacher's live training session and drives starting and
 * ending that student's turn to speak. The constructor subscribes to the chat room's
 * StudentSpeakingStatusChanged event and DoDispose removes the handler, so each instance must be
 * disposed to stop receiving events. After either one runs, the Speak and End commands swap
 * visibility so that only one is shown. StudentState holds a translated label of the student's
 * status. When other students start or stop speaking, this row's Speak button is hidden or
 * restored.
 */
using System;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class CourseRaiseHandsMemberViewModel : ViewModel
    {
        private readonly ITrainingManager _trainingManager;
        /// <summary>
        /// Source member whose id and chat role are sent with the start and kick requests.
        /// </summary>
        private readonly TrainingMember _trainingMember;
        private byte[] _displaySmallAvatar;
        private bool _isNoSpeaking;
        private string _studentState;
        private IUIManager _uiManager;
        private IvCloudClientManager _clientManager;
        public TrainingChatLiveBase TrainingChatLiveBase { get; set; }
        public string Id
        {
            get;
            private set;
        }

        public string StudentState
        {
            get
            {
                return _studentState;
            }
            set
            {
                if (_studentState != value)
                {
                    _studentState = value;
                    OnPropertyChanged(() => StudentState);
                }
            }
        }

        public byte[] DisplaySmallAvatar
        {
            get
            {
                return _displaySmallAvatar;
            }
            set
            {
                if (_displaySmallAvatar != value)
                {
                    // Compared by reference. A null or empty array falls back to the default
                    // avatar image.
                    _displaySmallAvatar = value != null && value.Length != 0 ? value : LoadImageHelper.LoadDefaultUserAvatar();
                    OnPropertyChanged(() => DisplaySmallAvatar);
                }
            }
        }
        public ButtonCommand StudentSpeakingCommand { get; set; }
        public ButtonCommand CancelStudentSpeakingCommand { get; set; }

        /// <summary>
        /// Set to true when this student's speaking starts and back to false after End.
        /// </summary>
        public bool IsNoSpeaking
        {
            get { return _isNoSpeaking; }
            set
            {
                if (_isNoSpeaking != value)
                {
                    _isNoSpeaking = value;
                    OnPropertyChanged(() => IsNoSpeaking);
                }
            }
        }



        /// <summary>
        /// Starts in the waiting state: Speak visible, End hidden and StudentState showing the
        /// translated InLine label. The avatar field is set directly, so no change notification is
        /// raised for the default image.
        /// </summary>
        public CourseRaiseHandsMemberViewModel(TrainingMember trainingMember)
        {
            _trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            _trainingMember = trainingMember;
            _trainingManager.TrainingChatRoom.StudentSpeakingStatusChanged += OnStudentSpeakingStatusChanged;
            Id = trainingMember.MemberId;
            Description = trainingMember.MemberName;
            _displaySmallAvatar = LoadImageHelper.LoadDefaultUserAvatar();
            StudentSpeakingCommand = new ButtonCommand(OnStudentSpeaking, "Speak") { IsVisible = true };
            CancelStudentSpeakingCommand = new ButtonCommand(OnCancelStudentSpeaking, "End") { IsVisible = false };
            StudentState = TranslateHelper.Translate("InLine");
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _clientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
        }
        protected override void DoDispose()
        {
            // Removes the handler added in the constructor; without this, the chat room keeps the
            // instance alive and keeps calling it.
            _trainingManager.TrainingChatRoom.StudentSpeakingStatusChanged -= OnStudentSpeakingStatusChanged;
            base.DoDispose();
        }

        /// <summary>
        /// Only other students' changes matter here: when one starts speaking (isSpeaking true) the speak
        /// button is hidden, and when they stop it comes back. Nothing changes while this member's
        /// own End button is showing.
        /// </summary>
        private void OnStudentSpeakingStatusChanged(bool isSpeaking, string memberId)
        {
            if (memberId != Id)
            {
                var platform = AppManager.Instance.GetManager<IPlatformManager>();
                // The visibility change goes through the main dispatcher, so it runs on that
                // thread whichever thread raised the event, and Invoke waits for it.
                platform.MainDispatcher.Invoke(() =>
                {
                    if (!CancelStudentSpeakingCommand.IsVisible)
                    {
                        StudentSpeakingCommand.IsVisible = !isSpeaking;
                    }
                });
            }
        }

        private async void OnStudentSpeaking(object obj)
        {
            try
            {
                // When not connected, only a NetWarn hint is shown and no state changes.
                if (_clientManager.IsConnected)
                {
                    // StarTrainingLive runs on a thread-pool task so the caller's thread is not
                    // held. The view state below changes only after it returns without throwing.
                    await global::System.Threading.Tasks.Task.Run(() =>
                    {
                        _trainingManager.TrainingChatRoom.StarTrainingLive(TrainningRoleTypeInChatting.Student, _trainingMember.MemberId, LiveTalkingMode.Member);
                    });
                    IsNoSpeaking = true;
                    StudentSpeakingCommand.IsVisible = false;
                    CancelStudentSpeakingCommand.IsVisible = true;
                    StudentState = TranslateHelper.Translate("Speaking");
                }
                else
                {
                    _uiManager.ShowHintMessage(TranslateHelper.Translate("NetWarn"));
                }
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, and the buttons keep their previous state.
                Logger.WriteLineError(string.Format("Forbid ConnectingStudent for {0} error {1}", _trainingMember.MemberId, e));
            }
        }

        private async void OnCancelStudentSpeaking(object obj)
        {
            try
            {
                if (_clientManager.IsConnected)
                {
                    await global::System.Threading.Tasks.Task.Run(() =>
                    {
                        // Ends the turn with the member's own chat role type, whereas the start
                        // call always passes Student.
                        _trainingManager.TrainingChatRoom.TeacherKickMemeberRequest(_trainingMember.MemberId, _trainingMember.TrainningRoleTypeInChatting);
                    });
                    // Restores Speak and hides End; StudentState keeps the Speaking label.
                    IsNoSpeaking = false;
                    StudentSpeakingCommand.IsVisible = true;
                    CancelStudentSpeakingCommand.IsVisible = false;
                }
                else
                {
                    _uiManager.ShowHintMessage(TranslateHelper.Translate("NetWarn"));
                }
            }
            catch (Exception e)
            {
                // As with starting, a failure is only logged and the buttons stay as they were.
                Logger.WriteLineError(string.Format("Cancel forbid speaking for {0} error {1}", _trainingMember.MemberId, e));
            }
        }
    }
}
