using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    /// <summary>
    /// Abstract course page view model.
    /// </summary>
    /// <seealso cref="Alsaren.vCloud.Common.Client.Shared.Common.ViewModels.BasePageViewModel" />
    /// <seealso cref="Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces.IAbstractCoursePageViewModel" />
    internal abstract class AbstractCourseLivePageViewModel
        : BasePageViewModel, IAbstractCoursePageViewModel
    {
        /// <summary>
        /// Filtered view bound to the member list; after a non-empty search it is a new list built
        /// from _allMembers, otherwise the same instance.
        /// </summary>
        private IList<LiveUsCourseMemberViewModel> _members;

        /// <summary>
        /// Full member list from the last successful enter; search always filters from this, so
        /// search results never narrow further on each keystroke.
        /// </summary>
        private List<LiveUsCourseMemberViewModel> _allMembers;

        private ChatViewModel _charArea;

        private string _courseStateMessage;

        #region Properties

        /// <summary>
        /// Gets the teaching manager.
        /// </summary>
        /// <value>The teaching manager.</value>
        protected ITeachingManager TeachingManager { get; }

        /// <summary>
        /// Gets the ui manager.
        /// </summary>
        /// <value>The ui manager.</value>
        protected IUIManager UiManager { get; }

        /// <summary>
        /// Gets the platform manager.
        /// </summary>
        /// <value>The platform manager.</value>
        protected IPlatformManager PlatformManager { get; }

        /// <summary>
        /// Gets the course identifier.
        /// </summary>
        /// <value>The course identifier.</value>
        public string CourseId { get; }

        /// <summary>
        /// Gets the account identifier.
        /// </summary>
        /// <value>The account identifier.</value>
        protected string AccountId { get; }

        /// <summary>
        /// Gets the members.
        /// </summary>
        /// <value>The members.</value>
        public IList<LiveUsCourseMemberViewModel> Members
        {
            get => _members;
            private set
            {
                // Compares references, so assigning the same list instance raises no change
                // notification.
                if (!Equals(_members, value))
                {
                    _members = value;
                    OnPropertyChanged(() => Members);
                }
            }
        }

        /// <summary>
        /// Gets the chat area.
        /// </summary>
        /// <value>The chat area.</value>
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

        /// <summary>
        /// Gets the search view model.
        /// </summary>
        /// <value>The search view model.</value>
        public PrimarySearchBarViewModel SearchViewModel { get; private set; }

        /// <summary>
        /// Gets the forbid speaking for all command.
        /// </summary>
        /// <value>The forbid speaking for all command.</value>
        public ButtonCommand ForbidSpeakingForAllCommand { get; }

        /// <summary>
        /// Gets the cancel forbid speaking for all command.
        /// </summary>
        /// <value>The cancel forbid speaking for all command.</value>
        public ButtonCommand CancelForbidSpeakingForAllCommand { get; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; protected set; }

        /// <summary>
        /// Gets the course state message.
        /// </summary>
        /// <value>The course state message.</value>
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
        /// Gets the course information.
        /// </summary>
        /// <value>The course information.</value>
        protected CourseInfo CourseInfo { get; private set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractCourseLivePageViewModel" /> class.
        /// </summary>
        /// <param name="course">The course.</param>
        protected AbstractCourseLivePageViewModel(LocalCourse course)
        {
            // Title and CourseId come from the course at construction; CourseId scopes every
            // teaching event handled below.
            Title = course.Name;

            CourseId = course.Id;

            var dataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            AccountId = dataManager.AccountId;

            TeachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            UiManager = AppManager.Instance.GetManager<IUIManager>();
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();

            
            // OnSearch is wired both as the search callback and through SearchBarText changes, so
            // it may run twice for one search; it only reassigns Members, so a repeat has no
            // further effect.
            SearchViewModel = new PrimarySearchBarViewModel(OnSearch);
            SearchViewModel.PropertyChanged += SearchViewModel_PropertyChanged;
            ForbidSpeakingForAllCommand = new ButtonCommand(ForbidSpeakingForAll, "NoSpeakingAll");
            CancelForbidSpeakingForAllCommand = new ButtonCommand(CancelFobidSpeakingForAll, "CancelNoSpeaking");

            // Initialize is async void and returns at its first await, so the event handlers below
            // are attached before the course info arrives; handlers firing early find no members
            // and skip the update.
            Initialize();

            // These subscriptions keep this view model reachable from TeachingManager until
            // Dispose removes them.
            TeachingManager.AllSpeakingStateChanged += OnAllSpeakingStateChanged;
            TeachingManager.SpeakingStateChanged += OnSpeakingStateChanged;
            TeachingManager.AssistantChanged += OnAssistantChanged;
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Handles the <see cref="E:AssistantChanged" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="AssistantChangedArgs"/> instance containing the event data.</param>
        protected virtual void OnAssistantChanged(object sender, AssistantChangedArgs e)
        {
            // Events arrive for every course; only those matching this course's id are applied.
            if (e.CourseId == CourseId)
            {
                // Searches the full member list, so a member hidden by the current search is still
                // updated; the filtered Members share the same member view model objects.
                var member = _allMembers?.FirstOrDefault(m => m.Id == e.StudentId);

                if (member != null)
                {
                    member.IsAssistant = e.IsAssistant;
                }
            }
        }

        /// <summary>
        /// Handles the <see cref="E:SpeakingStateChanged" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SpeakingStateChangedArgs"/> instance containing the event data.</param>
        protected virtual void OnSpeakingStateChanged(object sender, SpeakingStateChangedArgs e)
        {
            if (e.CourseId == CourseId)
            {

                var member = _allMembers?.FirstOrDefault(m => m.Id == e.StudentId);

                if (member != null)
                {
                    // Any state other than NoSpeaking clears the muted flag.
                    member.IsNoSpeaking = e.StudentState == StudentState.NoSpeaking;
                }
            }
        }


        private void OnAllSpeakingStateChanged(object sender, AllSpeakingStateChangedArgs e)
        {
            if (e.CourseId == CourseId)
            {
                // Applies a bulk mute state; students in the event with no matching member
                // are skipped.
                foreach (var studentState in e.StudentSpeakingStates)
                {
                    var member = _allMembers?.FirstOrDefault(s => s.Id == studentState.StudentId);

                    if (member != null)
                    {
                        member.IsNoSpeaking = studentState.StudentState == StudentState.NoSpeaking;
                    }
                }
            }
        }

        private void OnSearch()
        {
            var keyword = SearchViewModel.SearchBarText;
            // An empty or null keyword restores the full list, which is null until entering the
            // class has succeeded.
            if (string.IsNullOrEmpty(keyword))
            {
                Members = _allMembers;
            }
            else
            {
                // With no members loaded, a non-empty keyword leaves Members unchanged.
                if (_allMembers != null && _allMembers.Any())
                {
                    // Case-insensitive substring match on Description, e.g. keyword "an" matches
                    // "Ann" and "JOAN".
                    Members = _allMembers
                        .Where(
                            m => m.Description.ToUpperInvariant().Contains(keyword.ToUpperInvariant()))
                        .ToList();
                }
            }
        }

        private void SearchViewModel_PropertyChanged(
            object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SearchViewModel.SearchBarText))
            {
                OnSearch();
            }
        }

        private async void Initialize()
        {
            try
            {
                // Only the Success result fills ChatArea and the member lists; other results leave
                // them null and only set a state message.
                CourseInfo = await TeachingManager.EnterClassAsync(CourseId);
                
                switch (CourseInfo.CourseResult)
                {
                    case CourseResult.StartTimeNotArrived:
                        UpdateCourseStateMessage("CourseNotStarted");
                        break;

                    case CourseResult.CourseApplyNotPassed:
                        UpdateCourseStateMessage("CourseApplyNotPassed");
                        break;

                    case CourseResult.Fail:
                        UpdateCourseStateMessage("EnterCourseFailed");
                        break;

                    case CourseResult.Success:
                        ChatArea = new ChatViewModel(CourseInfo.ChatTable);
                        // The ChatArea setter already raises this notification, so this sends it a
                        // second time.
                        OnPropertyChanged(() => ChatArea);

                        var members = CourseInfo.Students;

                        var list = new List<LiveUsCourseMemberViewModel>();
                        foreach (var member in members)
                        {
                            list.Add(new LiveUsCourseMemberViewModel(member, CourseId));
                        }
                            
                        _allMembers = list;
                        Members = list;
                           
                        break;

                    case CourseResult.CourseHasEnded:
                        UpdateCourseStateMessage("CourseHasEnded");
                        break;

                    case CourseResult.CourseNotStart:
                        // CourseNotStart sets no message, unlike StartTimeNotArrived.
                        break;
                }
                // Runs for every result, including failures, so overrides must allow for null
                // members and chat.
                await InitializeAfterGetCourseInfo();
            }
            catch (Exception e)
            {
                // Any exception, including one from the override hook, is logged and swallowed,
                // because an async void method has no caller to report to.
                Logger.WriteLineError($"Course live ex:{e}");
            }
        }

        /// <summary>
        /// Updates the course state message.
        /// </summary>
        /// <param name="message">The message.</param>
        protected void UpdateCourseStateMessage(string message)
        {
            // Routed through the main dispatcher because Initialize may resume off the UI thread.
            PlatformManager.MainDispatcher.Invoke(() => { CourseStateMessage = message; });
        }


        /// <summary>
        /// Initializes the after get course information.
        /// </summary>
        protected virtual async Task InitializeAfterGetCourseInfo()
        {
        }

        /// <summary>
        /// Cancels forbidding the speaking for all.
        /// </summary>
        /// <param name="obj">The object.</param>
        protected abstract void CancelFobidSpeakingForAll(object obj);

        /// <summary>
        /// Forbids the speaking for all.
        /// </summary>
        /// <param name="obj">The object.</param>
        protected abstract void ForbidSpeakingForAll(object obj);

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public override void Dispose()
        {
            // Unsubscribes from the manager events so the shared manager stops holding and
            // updating this page after it closes.
            base.Dispose();
            SearchViewModel.PropertyChanged -= SearchViewModel_PropertyChanged;

            TeachingManager.AllSpeakingStateChanged -= OnAllSpeakingStateChanged;
            TeachingManager.SpeakingStateChanged -= OnSpeakingStateChanged;
            TeachingManager.AssistantChanged -= OnAssistantChanged;
        }

        #endregion Methods
    }
}
