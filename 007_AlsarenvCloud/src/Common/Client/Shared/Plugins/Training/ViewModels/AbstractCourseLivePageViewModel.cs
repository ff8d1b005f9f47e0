/*
 * Base view model for a live course page. It holds the title, a state message, the live list and
 * the selected live, a chat area, full-screen and live-panel toggles, and a speaker volume with
 * mute. The constructor resolves the training, UI and platform managers and wires up three
 * commands. Subclasses supply Lives and SpeakerVolume, and they react to course switches through
 * the changing and changed hooks around CurrentCourse. SetChatArea builds the course's chat view
 * from a locally stored group chat table, creating and storing one if none exists, then starts
 * pulling messages from the server.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    abstract class AbstractCourseLivePageViewModel : BasePageViewModel, IAbstractCoursePageViewModel
    {
        /// <summary>
        /// Backing field for ChatArea, whose private setter is used only by SetChatArea.
        /// </summary>
        private ChatViewModel _charArea;
        private string _courseStateMessage;
        private string _title;
        private LiveViewModel _selectedLive;
        /// <summary>
        /// Volume saved when muting and restored when unmuting; starts at 0.
        /// </summary>
        private int _speakerVolume;
        private bool _isFullScreen;
        private bool _isLivesVisibile;
        private LocalCourse _currentCourse;

        protected ITrainingManager TrainingManager { get; }
        protected IUIManager UiManager { get; }
        protected IPlatformManager PlatformManager { get; }

        public ChatViewModel ChatArea
        {
            get => _charArea;
            private set
            {
                if (!Equals(_charArea, value))
                {
                    _charArea = value;
                    OnPropertyChanged(() => ChatArea);
                }
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged(() => Title);
                }
            }
        }

        public string CourseStateMessage
        {
            get => _courseStateMessage;
            set
            {
                if (_courseStateMessage != value)
                {
                    _courseStateMessage = value;
                    OnPropertyChanged(() => CourseStateMessage);
                }
            }
        }

        /// <summary>
        /// Lives and SpeakerVolume have protected setters and are not created here;
        /// SwitchSpeakerOnOrOff reads SpeakerVolume, so it must be assigned before that command
        /// runs.
        /// </summary>
        public List<LiveViewModel> Lives { get; protected set; }

        public LiveViewModel SelectedLive
        {
            get => _selectedLive;
            set
            {
                // Compared by reference, so assigning a different but equal LiveViewModel still
                // raises a notification.
                if (!ReferenceEquals(_selectedLive, value))
                {
                    _selectedLive = value;
                    OnPropertyChanged(() => SelectedLive);
                }
            }
        }

        public bool IsFullScreen
        {
            get => _isFullScreen;
            set
            {
                if (_isFullScreen != value)
                {
                    _isFullScreen = value;
                    OnPropertyChanged(() => IsFullScreen);
                }
            }
        }

        public ButtonCommand FullScreenCommand { get; }

        public RangeIntOptionViewModel SpeakerVolume { get; protected set; }

        public ButtonCommand SwitchSpeakerCommand { get; }

        public ButtonCommand ExpandLivesCommand { get; }
        public bool IsLivesVisibile
        {
            get => _isLivesVisibile;
            set
            {
                if (_isLivesVisibile != value)
                {
                    _isLivesVisibile = value;
                    OnPropertyChanged(() => IsLivesVisibile);
                }
            }
        }

        /// <summary>
        /// OnCurrentCourseChanging runs while the old course is still stored, and
        /// OnCurrentCourseChanged runs after the new one is set, so subclasses can tear down and
        /// set up per course. Assigning the same instance calls neither hook, and no
        /// property-change notification is raised.
        /// </summary>
        protected LocalCourse CurrentCourse
        {
            get => _currentCourse;
            set
            {
                if (!ReferenceEquals(_currentCourse, value))
                {
                    OnCurrentCourseChanging();

                    _currentCourse = value;
                    OnCurrentCourseChanged();
                }
            }
        }

        protected abstract void OnCurrentCourseChanged();
        protected abstract void OnCurrentCourseChanging();

        protected AbstractCourseLivePageViewModel()
        {
            TrainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            UiManager = AppManager.Instance.GetManager<IUIManager>();
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            FullScreenCommand = new ButtonCommand(OnFullScreenCommandExecute);
            SwitchSpeakerCommand = new ButtonCommand(SwitchSpeakerOnOrOff);
            // Toggles whether the live list panel is visible.
            ExpandLivesCommand = new ButtonCommand(o=>IsLivesVisibile=!IsLivesVisibile);
        }

        /// <summary>
        /// Flips IsFullScreen; on mobile logins it also switches the screen to landscape when
        /// entering full screen and to portrait when leaving.
        /// </summary>
        private void OnFullScreenCommandExecute(object obj)
        {
            IsFullScreen = !IsFullScreen;

            if (PlatformManager.LoginSource == LoginSource.MobileDevice)
            {
                var screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
                screenStatusManager.ChangeScreenStatus(IsFullScreen ? ScreenStatus.LandScape : ScreenStatus.Portrait);
            }
        }

        /// <summary>
        /// Mute toggle: at volume 40, a press saves 40 and sets 0, and the next press restores 40.
        /// Pressing at 0 before any mute restores the initial 0, so nothing changes.
        /// </summary>
        private void SwitchSpeakerOnOrOff(object obj)
        {
            if (SpeakerVolume.Value == 0)
            {
                SpeakerVolume.Value = _speakerVolume;
            }
            else
            {
                _speakerVolume = SpeakerVolume.Value;
                SpeakerVolume.Value = 0;
            }
        }

        /// <summary>
        /// Async void, so callers can't await it; the course's ChatTableId is the key for the local
        /// chat table.
        /// </summary>
        protected async void SetChatArea(LocalCourse course)
        {
            var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            var chatTable = localDataManager.Get<LocalChatTable>(course.ChatTableId);
            // With no local table yet, creates a group chat table owned by the course's teacher,
            // marked as a course chat, with a generated name, and stores it so later calls find
            // it.
            if (chatTable == null)
            {
                chatTable = new LocalChatTable
                {
                    Id = course.ChatTableId,
                    Name = IdHelper.Generate<string>(),
                    IsGroup = true,
                    MasterId = course.TeacherId,
                    LastUpdateTime = DateTime.Now,
                    IsCourse = true
                };

                localDataManager.Store(chatTable);
            }

            var groupManager = AppManager.Instance.GetManager<IGroupManager>();
            await groupManager.GetGroupDetailAsync(course.ChatTableId);

            // Local messages load first, then AfterChatAreaUpdated runs, and only after that does
            // the server fetch start.
            ChatArea = new ChatViewModel(chatTable);
            await ChatArea.InitLocalMessage();
            OnPropertyChanged(() => ChatArea);
            AfterChatAreaUpdated();
            
            ChatArea?.StartToGetMessageFromServer();
        }
        /// <summary>
        /// Hook called once the chat area and its local messages are ready, before server messages
        /// are requested; empty by default.
        /// </summary>
        protected virtual void AfterChatAreaUpdated() { }
        /// <summary>
        /// Translates the message key before it is shown.
        /// </summary>
        public virtual void UpdateCourseStateMessage(string message)
        {
            CourseStateMessage = TranslateHelper.Translate(message);
        }
    }
}
