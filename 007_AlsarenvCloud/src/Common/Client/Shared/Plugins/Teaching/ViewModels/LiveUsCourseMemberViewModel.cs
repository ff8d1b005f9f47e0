/*
 * Wraps one student of a live course in a bindable row for the member list, exposing the student's
 * name, id, small avatar and two flags (muted, assistant) plus four button commands that toggle
 * those flags through the teaching manager. Each command awaits the server call and, only when it
 * reports success, flips the matching property; that property writes the value back to the wrapped
 * Student and raises change notification. On failure the flag is left as it was and a hint keyed
 * by the action is shown.
 */
using Alsaren.vCloud.Common.Client.Shared.Common.Enums;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    /// <summary>
    /// Row model for one student; the course id given to the constructor is sent with every server
    /// request it makes.
    /// </summary>
    public class LiveUsCourseMemberViewModel : ViewModel
    {
        #region Fields

        /// <summary>
        /// The wrapped student; the property setters write back to it, and the assistant commands
        /// read its IsAssistant as their guard.
        /// </summary>
        private readonly Student _member;
        private StudentState _state;
        private readonly string _courseId;
        private readonly ITeachingManager _teachingManager;
        private readonly IUIManager _uiManager;
        /// <summary>
        /// Copies of the student's flags taken in the constructor; the properties below keep them
        /// and the Student in step.
        /// </summary>
        private bool _isNoSpeaking;
        private bool _isAssistant;

        #endregion

        #region Ctros

        public LiveUsCourseMemberViewModel(Student member, string courseId)
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            _courseId = courseId;
            _member = member;
            _isNoSpeaking = _member.IsNoSpeaking;
            _isAssistant = _member.IsAssistant;
            Description = member.Name;
            Id = member.StudentId;
            ForbidSpeakingCommand = new ButtonCommand(ForbidSpeaking, "NoSpeaking");
            CancelForbidSpeakingCommand = new ButtonCommand(CancelForbidSpeaking, "CancelNoSpeaking");
            SetAssistantCommand = new ButtonCommand(SetAssistant, "SetAssistant");
            CancelAssistantCommand = new ButtonCommand(CancelAssistant, "CancelAssistant");
        }

        #endregion

        private async void CancelAssistant(object obj)
        {
            // The request is sent only when the student is currently an assistant, so a repeated
            // click does nothing.
            if (_member.IsAssistant)
            {
               // Id holds member.StudentId, so this names the same student the speaking commands
               // address.
               var result = await _teachingManager.AppointOrCancelAssistantAsync(_courseId, Id, false);
                if (result)
                {
                    // Going through the property updates both the cached flag and the Student,
                    // which keeps the guard in SetAssistant consistent.
                    IsAssistant = false;
                }
                else
                {
                    _uiManager.ShowHintMessage("CancelAssistantFailed");
                }
            }
        }

        private async void SetAssistant(object obj)
        {
            // Mirror of CancelAssistant: the request is sent only when the student is not already
            // an assistant.
            if (!_member.IsAssistant)
            {
               var result= await _teachingManager.AppointOrCancelAssistantAsync(_courseId, Id, true);
                if (result)
                {
                    IsAssistant = true;
                }
                else
                {
                    _uiManager.ShowHintMessage("SetAssistantFailed");
                }
            }
        }

        public byte[] DisplaySmallAvatar => _member.SmallAvatar;

        public bool IsNoSpeaking
        {
            get { return _isNoSpeaking; }
            set
            {
                // The equality check skips both the write-back and the change notification when
                // nothing changes.
                if (_isNoSpeaking == value) return;
                _isNoSpeaking = value;
                _member.IsNoSpeaking = value;
                OnPropertyChanged(() => IsNoSpeaking);
            }
        }

        public bool IsAssistant
        {
            get { return _isAssistant; }
            set
            {
                if (value == _isAssistant) return;
                _isAssistant = value;
                _member.IsAssistant = value;
                OnPropertyChanged(() => IsAssistant);
            }
        }

        public string Id { get; }

        #region Commands

        public ButtonCommand ForbidSpeakingCommand { get; }
        public ButtonCommand SetAssistantCommand { get; }
        public ButtonCommand CancelForbidSpeakingCommand { get; }
        public ButtonCommand CancelAssistantCommand { get; }

        #endregion

        #region Private

        private async void CancelForbidSpeaking(object obj)
        {
            // Sends a one-element id array with StudentState.Normal and false as the last
            // argument, whereas the course-wide calls in the page view model pass true.
            var result = await _teachingManager.SetStudentStateAsync(_courseId, new[] {_member.StudentId}, StudentState.Normal, false);
            if (result)
            {
                IsNoSpeaking = false;
            }
            else
            {
                _uiManager.ShowHintMessage("CancelNoSpeakingFailed");
            }
        }

        private async void ForbidSpeaking(object obj)
        {
            // Same call as CancelForbidSpeaking but with StudentState.NoSpeaking; the local flag
            // changes only after the server reports success.
            var result = await _teachingManager.SetStudentStateAsync(_courseId, new[] {Id}, StudentState.NoSpeaking, false);
            if (result)
            {
                IsNoSpeaking = true;
            }
            else
            {
                _uiManager.ShowHintMessage("NoSpeakingFailed");
            }
        }

        #endregion
    }
}
