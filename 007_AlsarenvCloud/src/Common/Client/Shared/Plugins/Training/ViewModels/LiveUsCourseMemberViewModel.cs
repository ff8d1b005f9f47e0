/*
 * View model for one student row in a live course's member list. It shows the student's avatar,
 * falling back to a default image when the avatar bytes are empty. It keeps mute and assistant
 * flags that are written back onto the wrapped Student. Two commands ask the training manager to
 * mute or unmute this one student in the course's chat table. The local flag changes only when the
 * call returns true; a false result shows a hint, and an exception is logged while the flag stays
 * as it was.
 */
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public class LiveUsCourseMemberViewModel : ViewModel
    {
        /// <summary>
        /// The wrapped student; the flag setters write through to it, so the Student and this view
        /// model stay in step.
        /// </summary>
        private Student _member;
        private SpeakingState _state;
        private readonly string _courseId;
        private readonly string _chatTableId;
        private readonly ITrainingManager _trainingManager;
        private readonly IUIManager _uiManager;

        /// <summary>
        /// An empty avatar array falls back to the default avatar image; a non-empty one is
        /// returned as is.
        /// </summary>
        public byte[] DisplaySmallAvatar => _member.SmallAvatar.Any() ? _member.SmallAvatar : LoadImageHelper.LoadDefaultUserAvatar();

        public string Id { get; }

        private bool _isNoSpeaking;
        /// <summary>
        /// Changes only when the value differs, then updates the Student and raises the change
        /// notification. It is set by this class's commands after the manager confirms, and by the
        /// page's bulk mute and unmute.
        /// </summary>
        public bool IsNoSpeaking
        {
            get { return _isNoSpeaking; }
            set
            {
                if (_isNoSpeaking != value)
                {
                    _isNoSpeaking = value;
                    _member.IsNoSpeaking = value;
                    OnPropertyChanged(() => IsNoSpeaking);
                }
            }
        }

        private bool _isAssistant;

        public bool IsAssistant
        {
            get { return _isAssistant; }
            set
            {
                if (value != _isAssistant)
                {
                    _isAssistant = value;
                    _member.IsAssistant = value;
                    OnPropertyChanged(() => IsAssistant);
                }
            }
        }

        public ButtonCommand ForbidSpeakingCommand { get; }

        public ButtonCommand CancelForbidSpeakingCommand { get; }

        /// <summary>
        /// The backing fields are seeded directly from the member, so no change notification fires
        /// during construction. Id comes from StudentId. It is the target passed to
        /// SetStudentStateAsync and the key the page uses to match rows.
        /// </summary>
        public LiveUsCourseMemberViewModel(Student member, string courseId, string chatTableId)
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            _courseId = courseId;
            _chatTableId = chatTableId;
            _member = member;
            _isNoSpeaking = _member.IsNoSpeaking;
            _isAssistant = _member.IsAssistant;
            Description = member.Name;
            Id = member.StudentId;
            ForbidSpeakingCommand = new ButtonCommand(ForbidSpeaking, "NoSpeaking");
            CancelForbidSpeakingCommand = new ButtonCommand(CancelForbidSpeaking, "CancelNoSpeaking");
        }

        /// <summary>
        /// Single-student form of the call: false as the third argument plus this row's Id. The
        /// page's bulk form passes true and an empty id instead.
        /// </summary>
        private async void ForbidSpeaking(object obj)
        {
            try
            {
                var result = await _trainingManager.SetStudentStateAsync(_chatTableId, SpeakingState.NoSpeaking, false, Id);
                if (result)
                {
                    IsNoSpeaking = true;
                }
                else
                {
                    _uiManager.ShowHintMessage("NoSpeakingFailed");
                }
            }
            catch (global::System.Exception e)
            {
                Alsaren.IUS.Common.Log.Logger.WriteLineError($"Forbid speaking for {_member.StudentId} error {e}");
            }
        }

        /// <summary>
        /// Mirror of ForbidSpeaking: requests SpeakingState.Normal and clears the flag only on a
        /// true result.
        /// </summary>
        private async void CancelForbidSpeaking(object obj)
        {
            try
            {
                var result = await _trainingManager.SetStudentStateAsync(_chatTableId, SpeakingState.Normal, false, Id);
                if (result)
                {
                    IsNoSpeaking = false;
                }
                else
                {
                    _uiManager.ShowHintMessage("CancelNoSpeakingFailed");
                }
            }
            catch (global::System.Exception e)
            {
                Alsaren.IUS.Common.Log.Logger.WriteLineError($"Cancel forbid speaking for {_member.StudentId} error {e}");
            }
        }
    }
}
