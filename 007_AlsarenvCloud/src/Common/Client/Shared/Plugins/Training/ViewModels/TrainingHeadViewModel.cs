/*
 * Keeps a list of focus-image view models for courses with posters in step with the training
 * manager, and turns search-bar and course-button actions into events. Course lists from the
 * manager's poster event, or passed to ChangeHasPosterCourses, add one entry per added course
 * after awaiting its poster image, and remove entries by course id. Detail updates drop a course's
 * entry when its apply state is Reject or its state is anything but Online. The constructor
 * subscribes to manager and search-bar events, and Dispose removes those handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Alsaren.vCloud.Common.Client.Shared.Common.Args;
using Alsaren.vCloud.Common.Client.Shared.Common.Controls;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public class TrainingHeadViewModel : ViewModel, ISearchViewModel
    {
        /// <summary>
        /// Taken from the AppManager singleton in the constructor; it supplies the poster and
        /// detail events and loads poster images.
        /// </summary>
        private readonly ITrainingManager _trainingManager;
        public event EventHandler<string> SearchBarKeyWordChanged;
        public event EventHandler ButtonClicked;
        public event EventHandler<CollectionChangedArgs<FocusImageViewModel>> FocusImageViewModelChanged;

        /// <summary>
        /// Entries are matched to courses by Course.Id. Adding does not check for an existing
        /// entry, so a course added twice gets two entries, and each removal takes only the first
        /// match.
        /// </summary>
        public NotificationList<FocusImageViewModel> FocousImages { get; private set; }

        private bool _isShowMine;

        public bool IsShowMine
        {
            get => _isShowMine;
            // Raises PropertyChanged only on a real change, so setting the same value again stays
            // silent.
            set
            {
                if (_isShowMine == value) return;
                _isShowMine = value;
                OnPropertyChanged(nameof(IsShowMine));
            }
        }

        public ButtonCommand AllCourseCommand { get; }

        public ButtonCommand MyCourseCommand { get; }

        public PrimarySearchBarViewModel SearchViewModel { get; }

        public TrainingHeadViewModel()
        {
            _trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            // OnFocusImageChanged is the list's callback, and it re-raises the list's change args
            // as FocusImageViewModelChanged.
            FocousImages = new NotificationList<FocusImageViewModel>(OnFocusImageChanged, 4);
            AllCourseCommand = new ButtonCommand(OnShowAll, "All", null);
            MyCourseCommand = new ButtonCommand(OnShowMine, "My", null);
            SearchViewModel = new PrimarySearchBarViewModel(OnSearch);

            // Dispose undoes these three subscriptions; without that call the manager keeps this
            // instance alive.
            _trainingManager.CourseDetailUpdated += OnCourseDetailUpdated;
            _trainingManager.ShowPosterCourseCollectionChanged += OnPosterChanged;
            SearchViewModel.PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Being async void, any exception from loading a poster cannot be caught by the event
        /// raiser. Posters load one at a time, so entries join in AddedItems order. The lock stays
        /// held across every await until the removals also finish, and additions always come before
        /// removals.
        /// </summary>
        private async void OnPosterChanged(object sender, CollectionChangedArgs<LocalCourse> e)
        {
            using (FocousImages.LockOnCollectionChanged())
            {
                if (e.AddedItems != null)
                {
                    var courses = e.AddedItems;
                    foreach (var course in courses)
                    {
                        var image = await _trainingManager.GetCoursePosterAsync(course.Poster);
                        var viewModel = new FocusImageViewModel(course, image);
                        FocousImages.Add(viewModel);
                    }
                }
                if (e.RemovedItems != null)
                {
                    var courses = e.RemovedItems;

                    foreach (var course in courses)
                    {
                        // Removed courses with no matching entry are skipped.
                        var cell = FocousImages.FirstOrDefault(c => c.Course.Id == course.Id);
                        if (cell != null)
                        {
                            FocousImages.Remove(cell);
                        }
                    }
                }
            }
        }

        private void OnCourseDetailUpdated(object sender, CourseDetailUpdateArgs e)
        {
            var courseId = e.CourseId;

            // Materialized once so the item sequence is not enumerated twice.
            var items = e.Items.ToList();
            if (items.Any())
            {
                foreach (var item in items)
                {
                    if (item.CourseDetailItemType == CourseDetailItemType.ApplyState)
                    {
                        // A Reject apply state removes the course's entry, and any other apply
                        // state leaves it.
                        if (item.GetValue<Alsaren.vCloud.Protocol.Infrastructures.ApplyState>() == Alsaren.vCloud.Protocol.Infrastructures.ApplyState.Reject)
                        {
                            var cell = FocousImages.FirstOrDefault(c => c.Course.Id == courseId);
                            if (cell != null)
                            {
                                FocousImages.Remove(cell);
                            }
                        }
                    }

                    if (item.CourseDetailItemType == CourseDetailItemType.State)
                    {
                        var state = item.GetValue<Alsaren.vCloud.Protocol.Infrastructures.CourseState>();
                        // Only Online keeps the entry; for example, a course whose state turns to
                        // any other value has its entry removed. Once removed, a later switch back
                        // to Online does not add the entry again here.
                        switch (state)
                        {
                            case Alsaren.vCloud.Protocol.Infrastructures.CourseState.Online:
                                {
                                    break;
                                }
                            default:
                                {
                                    var cell = FocousImages.FirstOrDefault(c => c.Course.Id == courseId);
                                    if (cell != null)
                                    {
                                        FocousImages.Remove(cell);
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The same add-then-remove logic as OnPosterChanged, for callers that pass the lists
        /// directly. A null list is skipped, so callers may pass only additions or only removals.
        /// </summary>
        public async void ChangeHasPosterCourses(IList<LocalCourse> addedCourses, IList<LocalCourse> removedCourses)
        {
            using (FocousImages.LockOnCollectionChanged())
            {
                if (addedCourses != null)
                {
                    var courses = addedCourses;
                    foreach (var course in courses)
                    {
                        var image = await _trainingManager.GetCoursePosterAsync(course.Poster);
                        var viewModel = new FocusImageViewModel(course, image);
                        FocousImages.Add(viewModel);
                    }
                }

                if (removedCourses != null)
                {
                    var courses = removedCourses;

                    foreach (var course in courses)
                    {
                        var cell = FocousImages.FirstOrDefault(c => c.Course.Id == course.Id);
                        if (cell != null)
                        {
                            FocousImages.Remove(cell);
                        }
                    }
                }
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a blank or whitespace text raises SearchBarKeyWordChanged, with string.Empty.
            // Clearing the box resets the search at once, while typed text waits for OnSearch.
            if (e.PropertyName == nameof(SearchViewModel.SearchBarText))
            {
                if (string.IsNullOrWhiteSpace(SearchViewModel.SearchBarText))
                {
                    SearchBarKeyWordChanged?.Invoke(this, string.Empty);
                }
            }
        }

        private void OnFocusImageChanged(object sender, CollectionChangedArgs<FocusImageViewModel> e)
        {
            FocusImageViewModelChanged?.Invoke(this, e);
        }

        private void OnSearch()
        {
            // The text is passed on as typed, without trimming.
            var keyWord = SearchViewModel.SearchBarText;
            SearchBarKeyWordChanged?.Invoke(this, keyWord);
        }

        private void OnShowMine(object obj)
        {
            // ButtonClicked fires even when IsShowMine was already true, so listeners should read
            // IsShowMine and not count on a PropertyChanged event.
            IsShowMine = true;
            ButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        private void OnShowAll(object obj)
        {
            IsShowMine = false;
            ButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        public override void Dispose()
        {
            // Handlers are detached before base.Dispose, matching the subscriptions made in the
            // constructor.
            _trainingManager.CourseDetailUpdated -= OnCourseDetailUpdated;
            _trainingManager.ShowPosterCourseCollectionChanged -= OnPosterChanged;
            SearchViewModel.PropertyChanged -= OnPropertyChanged;
            base.Dispose();
        }
    }
}
