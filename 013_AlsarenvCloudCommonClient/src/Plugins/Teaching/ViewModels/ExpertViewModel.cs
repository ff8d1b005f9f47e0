/*
 * Hosts five teaching tabs for one role and a class picker whose choice drives them. The
 * constructor builds the tabs, keeps a typed reference to each, starts on the training video tab
 * and runs an initial refresh. OnRefresh reloads the class list on a worker thread and restores
 * the previous class by Id on the main dispatcher. Setting SelectedClass writes the choice into
 * the teaching manager and reloads only the selected tab. Whether the picker should show is
 * decided per tab and pushed to the manager, while IsShowClass here follows the manager's
 * ShowClassChanged event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Helpers.Extensions;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class ExpertViewModel : AbstractRoleViewModel
    {
        #region Fields
        const int _pageSize = 20;
        private ClassOptionViewModel _selectedClass;
        private TrainingAssessmentVideoManageViewModel trainingAssessmentVideoManageViewModel;
        private ClassManageViewModel classManageViewModel;
        private ScoreManageViewModel scoreManageViewModel;
        private QuestionaireManageViewModel questionaireManageViewModel;
        private TeachingWonderfulCaseSharingViewModel teachingWonderfulCaseSharingViewModel;
        /// <summary>
        /// Last non-null class chosen; OnRefresh uses its Id to find the matching entry among the
        /// freshly loaded Classes objects.
        /// </summary>
        private ClassOptionViewModel _lastSelectedClass;
        protected Alsaren.vCloud.Common.Client.Common.Interfaces.IPlatformManager PlatformManager { get; }

        #endregion

        #region Properties

        private bool _isShowClass;

        /// <summary>Whether the class picker shows (follows ITeachingManager.ShowClassChanged).</summary>
        public bool IsShowClass
        {
            get { return _isShowClass; }
            set
            {
                if (_isShowClass != value)
                {
                    _isShowClass = value;
                    OnPropertyChanged(() => IsShowClass);
                }
            }
        }

        /// <summary>
        /// Options for the picker, rebuilt in full on every refresh.
        /// </summary>
        public ObservableCollection<ClassOptionViewModel> Classes { get; }

        public ClassOptionViewModel SelectedClass
        {
            get { return _selectedClass; }
            set
            {
                // Null is ignored, so an empty class list or a failed lookup leaves the previous
                // selection in place.
                if (value == null)
                {
                    return;
                }
                _lastSelectedClass = value;
                _selectedClass = value;
                TeachingManager.SelectedClass = _selectedClass;
                // Blank ids and the id "all" in any letter case leave SelectedClassIds as a new
                // empty list; any other id becomes its single entry. The Clear call empties the
                // old list before it is replaced.
                TeachingManager.SelectedClassIds.Clear();
                if (string.IsNullOrWhiteSpace(_selectedClass?.Id) || _selectedClass?.Id.ToLower() == "all")
                {
                    TeachingManager.SelectedClassIds = new List<string>();
                }
                else
                {
                    TeachingManager.SelectedClassIds.Add(_selectedClass.Id);
                }
                // Only the active tab reloads for the new class; the video tab is also cleared
                // first and forces the class picker visible.
                if (trainingAssessmentVideoManageViewModel != null && _selectedTabItem is TrainingAssessmentVideoManageViewModel)
                {
                    Clear();
                    IsShowClass = true;
                    trainingAssessmentVideoManageViewModel.InitData();
                }
                else if (classManageViewModel != null && _selectedTabItem is ClassManageViewModel)
                {
                    classManageViewModel.RefreshCommand.Execute(null);
                }
                else if (scoreManageViewModel != null && _selectedTabItem is ScoreManageViewModel)
                {
                    scoreManageViewModel.RefreshCommand.Execute(null);
                }
                else if (questionaireManageViewModel != null && _selectedTabItem is QuestionaireManageViewModel)
                {
                    questionaireManageViewModel.RefreshCommand.Execute(null);
                }
                else if (teachingWonderfulCaseSharingViewModel != null && _selectedTabItem is TeachingWonderfulCaseSharingViewModel)
                {
                    teachingWonderfulCaseSharingViewModel.InitData();
                }
                // Notification goes through the main dispatcher so the setter can be used from any
                // thread.
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    OnPropertyChanged(() => SelectedClass);
                });
            }
        }
        public ButtonCommand RefreshCommand { get; set; }

        public ITeachingManager TeachingManager { get; }

        /// <summary>
        /// Shows or hides the refresh command whenever the base class asks.
        /// </summary>
        protected override void ControlRefreshCommad(bool canShow)
        {
            RefreshCommand.IsVisible = canShow;
        }
        #endregion

        #region Constructors

        public ExpertViewModel()
        {
            TeachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            Classes = new ObservableCollection<ClassOptionViewModel>();
            PlatformManager = AppManager.Instance.GetManager<Alsaren.vCloud.Common.Client.Common.Interfaces.IPlatformManager>();
            // Order matters: index 3 is the training video tab, which becomes the starting tab.
            TabItems = new List<AbstractTeachingTabItemViewModel> {new QuestionaireManageViewModel("QuestionaireManage"), new ScoreManageViewModel("MarkExaminationOrExercises", false), new ClassManageViewModel("ClassManage", false), new TrainingAssessmentVideoManageViewModel("TrainingVideo"), new TeachingWonderfulCaseSharingViewModel("WonderfulCaseSharing") };
            _selectedTabItem = TabItems[3];
            RefreshCommand = new ButtonCommand(OnRefresh);
            // Typed references found by type so the tab-specific branches in SelectedClass and
            // Clear need no casts; each type appears once in TabItems.
            trainingAssessmentVideoManageViewModel = TabItems?.FirstOrDefault(c => c is TrainingAssessmentVideoManageViewModel) as TrainingAssessmentVideoManageViewModel;
            classManageViewModel = TabItems?.FirstOrDefault(c => c is ClassManageViewModel) as ClassManageViewModel;
            scoreManageViewModel = TabItems?.FirstOrDefault(c => c is ScoreManageViewModel) as ScoreManageViewModel;
            questionaireManageViewModel = TabItems?.FirstOrDefault(c => c is QuestionaireManageViewModel) as QuestionaireManageViewModel;
            teachingWonderfulCaseSharingViewModel = TabItems?.FirstOrDefault(c => c is TeachingWonderfulCaseSharingViewModel) as TeachingWonderfulCaseSharingViewModel;

            // The video tab's Mine buttons are wired to handlers here, which switch between its
            // three sub-pages.
            trainingAssessmentVideoManageViewModel.MineViewModel.PurchasedButton = new ButtonCommand(OnClickMyPurchased);
            trainingAssessmentVideoManageViewModel.MineViewModel.PostedButton = new ButtonCommand(OnClickIPostedVideos);
            trainingAssessmentVideoManageViewModel.MineViewModel.MyIncomeButton = new ButtonCommand(OncLickMyIncome);
            TeachingManager.ShowClassChanged += OnShowClassChanged;
            // Must run last: OnRefresh calls Clear, which needs the selected tab and the typed
            // references set above.
            InitData();
        }

        /// <summary>
        /// The event may come from any thread, so the property is set through the main dispatcher.
        /// </summary>
        private void OnShowClassChanged(object sender, bool e)
        {
            PlatformManager.MainDispatcher.Invoke(() =>
            {
                IsShowClass = e;
            });
        }

        /// <summary>
        /// Each of the three handlers makes exactly one sub-page visible, sets its mode flag and
        /// tells the manager whether the class picker applies; only the posted videos page shows
        /// it.
        /// </summary>
        public void OnClickMyPurchased(object obj)
        {
            trainingAssessmentVideoManageViewModel.MineViewModel.PostedVideosViewModel.VisibilityOfPosted = false;
            trainingAssessmentVideoManageViewModel.MineViewModel.MyInComePageViewModel.VisibilityOfIncome = false;
            trainingAssessmentVideoManageViewModel.MineViewModel.PurchasedViewModel.VisibilityOfPurchase = true;

            trainingAssessmentVideoManageViewModel.MineViewModel.IPurchased = true;
            TeachingManager.IsShowClass = false;
        }
        private void OnClickIPostedVideos(object obj)
        {
            trainingAssessmentVideoManageViewModel.MineViewModel.PostedVideosViewModel.VisibilityOfPosted = true;
            trainingAssessmentVideoManageViewModel.MineViewModel.MyInComePageViewModel.VisibilityOfIncome = false;
            trainingAssessmentVideoManageViewModel.MineViewModel.PurchasedViewModel.VisibilityOfPurchase = false;

            trainingAssessmentVideoManageViewModel.MineViewModel.IPostedVideo = true;
            TeachingManager.IsShowClass = true;
        }
        public void OncLickMyIncome(object obj)
        {
            trainingAssessmentVideoManageViewModel.MineViewModel.PostedVideosViewModel.VisibilityOfPosted = false;
            trainingAssessmentVideoManageViewModel.MineViewModel.MyInComePageViewModel.VisibilityOfIncome = true;
            trainingAssessmentVideoManageViewModel.MineViewModel.PurchasedViewModel.VisibilityOfPurchase = false;

            trainingAssessmentVideoManageViewModel.MineViewModel.MyIncome = true;
            TeachingManager.IsShowClass = false;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Clears the active tab synchronously, then loads classes in a background task that is not
        /// awaited, so the picker decision at the end runs before the classes arrive.
        /// </summary>
        public override void OnRefresh(object obj)
        {
            Clear();
            Task.Run(async () =>
            {
                await TeachingManager.GetSelectedClass(null, 200);
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    Classes.Clear();
                    // Classes is rebuilt from the manager's ClassesOfGuiPei, so the earlier choice
                    // is matched by Id rather than by reference.
                    Classes.AddRange(TeachingManager.ClassesOfGuiPei);
                    OnPropertyChanged(() => Classes);
                    // Selection order: the previous class if its Id is still present, else the
                    // first class. An empty list yields null, which the setter ignores. Setting it
                    // reloads the active tab.
                    if (_lastSelectedClass == null)
                    {
                        SelectedClass = Classes?.FirstOrDefault();
                    }
                    else
                    {
                        var vm = Classes.FirstOrDefault(c => c.Id == _lastSelectedClass.Id);
                        if (vm != null)
                        {
                            SelectedClass = vm;
                        }
                        else
                        {
                            SelectedClass = Classes?.FirstOrDefault();
                        }
                    }
                });
            });
            // && binds tighter than ||: the picker hides on the case sharing tab, or on the video
            // tab in Mine mode unless posted videos are showing; every other case shows it.
            if (SelectedTabItem is TeachingWonderfulCaseSharingViewModel || SelectedTabItem is TrainingAssessmentVideoManageViewModel a && a.Mine && !a.MineViewModel.IPostedVideo)
            {
                TeachingManager.IsShowClass = false;
            }
            else
            {
                TeachingManager.IsShowClass = true;
            }
        }
        /// <summary>
        /// The initial load is a refresh with no parameter.
        /// </summary>
        public override void InitData()
        {
            OnRefresh(null);
        }

        /// <summary>
        /// Clears only the tab that is selected; other tabs keep their data.
        /// </summary>
        public void Clear()
        {
            if(_selectedTabItem is TrainingAssessmentVideoManageViewModel)
            {
                trainingAssessmentVideoManageViewModel.Clear();
            }
            else if (_selectedTabItem is ClassManageViewModel)
            {
                classManageViewModel.Clear();
            }
            else if (_selectedTabItem is ScoreManageViewModel)
            {
                scoreManageViewModel.Clear();
            }
            else if (_selectedTabItem is QuestionaireManageViewModel)
            {
                questionaireManageViewModel.Clear();
            }
            else if (_selectedTabItem is TeachingWonderfulCaseSharingViewModel)
            {
                teachingWonderfulCaseSharingViewModel.Clear();
            }
        }

        #endregion
    }
}
