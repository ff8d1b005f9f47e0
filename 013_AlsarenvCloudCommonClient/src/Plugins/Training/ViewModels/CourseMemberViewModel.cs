/*
 * Wraps one course chat member for display and lets a lecturer-side view silence or unsilence
 * them. UpdateMemberInfo copies a CourseChatMember into bindable properties and keeps a reference
 * to it, so later IsNoSpeaking changes are written back onto that same member object.
 * ForbidSpeaking and CancelForbidSpeaking ask ITrainingManager to change the speaking state for
 * this chat table and member Id. They flip IsNoSpeaking only when that call reports success.
 * Members holding any course role other than None are unmuted as soon as their info is loaded, and
 * their forbid button is hidden.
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
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class CourseMemberViewModel : ViewModel
    {
        private readonly IPlatformManager _platformManager;
        private CourseChatMember _member;
        private SpeakingState _state;
        private readonly string _chatTableId;

        private readonly ITrainingManager _trainingManager;
        private readonly IUIManager _uiManager;
        private bool _isNoSpeaking;
        private int _textWidth;
        private CourseRole _courseRole;
        private string _courseRoleRemark;
        private byte[] _displaySmallAvatar;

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
                    // A new array reference triggers this. A null or zero-length array is replaced
                    // with the default avatar, so the property is never left empty after a set.
                    _displaySmallAvatar = value != null && value.Length != 0 ? value : LoadImageHelper.LoadDefaultUserAvatar();
                    OnPropertyChanged(() => DisplaySmallAvatar);
                }
            }
        }

        public int TextWidth
        {
            get { return _textWidth; }
        }

        public bool IsNoSpeaking
        {
            get { return _isNoSpeaking; }
            set
            {
                if (_isNoSpeaking != value)
                {
                    _isNoSpeaking = value;
                    // Writes through to the member passed to UpdateMemberInfo, so that member must
                    // be assigned before this setter runs; UpdateMemberInfo assigns it first.
                    _member.IsNoSpeaking = value;

                    OnPropertyChanged(() => IsNoSpeaking);
                }
            }
        }

        public CourseRole CourseRole
        {
            get { return _courseRole; }
            set
            {
                // A new role picks a translated remark and a text width of 155, while setting the
                // current role again leaves the remark alone and sets the width to 210. For
                // example, a fresh view model starts at None, so a None member lands in the else
                // branch (width 210), while a Lecturer member gets the Lecturer remark and width
                // 155.
                if (value != _courseRole)
                {
                    _courseRole = value;
                    switch(_courseRole)
                    {
                        case CourseRole.Lecturer:
                            CourseRoleRemark = TranslateHelper.Translate("Lecturer");
                            break;
                        case CourseRole.Assistant:
                            CourseRoleRemark = TranslateHelper.Translate("Assistant");
                            break;
                        case CourseRole.Guest:
                            CourseRoleRemark = TranslateHelper.Translate("Guest");
                            break;
                        default:
                            CourseRoleRemark = string.Empty;
                            break;
                    }

                    _textWidth = 155;

                    OnPropertyChanged(() => CourseRole);
                }
                else
                {
                    _textWidth = 210;
                }
            }
        }

        public string CourseRoleRemark
        {
            get { return _courseRoleRemark; }
            set
            {
                if (value != _courseRoleRemark)
                {
                    _courseRoleRemark = value;

                    OnPropertyChanged(() => CourseRoleRemark);
                }
            }
        }


        public string Id
        {
            get;
            private set;
        }

        public ButtonCommand ForbidSpeakingCommand
        {
            get;
            set;
        }
        public ButtonCommand CancelForbidSpeakingCommand
        {
            get;
            set;
        }

        /// <summary>
        /// chatTableId is kept for every speaking-state request; the role starts at None and the
        /// avatar at the default image until UpdateMemberInfo runs.
        /// </summary>
        public CourseMemberViewModel(string chatTableId)
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _chatTableId = chatTableId;
            _courseRole = CourseRole.None;
            _displaySmallAvatar = LoadImageHelper.LoadDefaultUserAvatar();
        }

        /// <summary>
        /// Each call replaces the stored member and rebuilds both commands, so it can be called
        /// again to refresh the same row.
        /// </summary>
        public void UpdateMemberInfo(CourseChatMember member)
        {
            _member = member;
            Id = member.UserId;
            IsNoSpeaking = member.IsNoSpeaking;
            CourseRole = member.CourseRole;
            // Any member with a role is unmuted right away. CancelForbidSpeaking is async void, so
            // this does not wait for the server reply, and the remaining properties are set before
            // it finishes.
            if (CourseRole != CourseRole.None)
            {
                CancelForbidSpeaking(null);
            }
            Description = member.Name;
            DisplaySmallAvatar = member.SmallAvatar;

            // Only plain members (role None) get a visible forbid button; the cancel command keeps
            // its default visibility.
            ForbidSpeakingCommand = new ButtonCommand(ForbidSpeaking, "NoSpeaking") { IsVisible = (CourseRole == CourseRole.None) };
            CancelForbidSpeakingCommand = new ButtonCommand(CancelForbidSpeaking, "CancelNoSpeaking");
        }

        private async void ForbidSpeaking(object obj)
        {
            try
            {
                // IsNoSpeaking changes only on a true result. A false result shows a hint keyed
                // NoSpeakingFailed, and exceptions are logged and not rethrown because an async
                // void handler has no caller to receive them.
                if (await _trainingManager.SetStudentStateAsync(_chatTableId, SpeakingState.NoSpeaking, Id))
                {
                    IsNoSpeaking = true;
                }
                else
                {
                    _uiManager.ShowHintMessage("NoSpeakingFailed");
                }
            }
            catch(Exception e)
            {
                Logger.WriteLineError(string.Format("Forbid speaking for {0} error {1}", _member.UserId, e));
            }
        }

        private async void CancelForbidSpeaking(object obj)
        {
            try
            {
                // Mirrors ForbidSpeaking with SpeakingState.CanSpeak. On success, both this view
                // model and the stored member become unmuted.
                if (await _trainingManager.SetStudentStateAsync(_chatTableId, SpeakingState.CanSpeak, Id))
                {
                    IsNoSpeaking = false;
                }
                else
                {
                    _uiManager.ShowHintMessage("CancelNoSpeakingFailed");
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("Cancel forbid speaking for {0} error {1}", _member.UserId, e));
            }
        }
    }
}
