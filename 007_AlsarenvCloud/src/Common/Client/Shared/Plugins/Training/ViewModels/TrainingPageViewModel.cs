/*
 * Main-menu training page with four tabs (subscribed, unsubscribed, history video and my created
 * courses), a search bar, and commands for refresh, show more and course application. Searching,
 * refreshing and showing more all branch on the selected tab's type. Course tabs load applied
 * courses from the training manager using the tab's filter, with Recorder added for recorder
 * accounts, and any other tab loads past videos through HistoryVideo. IsBusy is shared by these
 * paths so they do not overlap and so Show More is gated. The _needSearch flag stops the tab
 * setter from searching while the menu click runs its own search, and leaving the page cancels
 * poster downloads.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Log;
using System.Threading.Tasks;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class TrainingPageViewModel:MainMenuItemViewModel, ITeacherPageViewModel
    {
        #region Private Field

        /// <summary>
        /// 培训管理
        /// </summary>
        private readonly ITrainingManager _trainingManager;
        /// <summary>
        /// UI Manager 用于控制路由
        /// </summary>
        private readonly IUIManager _uiManager;
        

        /// <summary>
        /// Supplies IsRecorder, which adds the Recorder filter to every course query.
        /// </summary>
        private readonly IAccountManager _accountManager;

        /// <summary>
        /// Backing field for SelectedTabItem; the setter keeps exactly this tab marked Active.
        /// </summary>
        private AbstractCourseTabItemViewModel _selectedTabItem;

        /// <summary>
        /// When true, changing SelectedTabItem starts a search; OnClickMenuItem clears it while it
        /// selects the first tab and then searches itself, so the search runs once.
        /// </summary>
        private bool _needSearch;

        #endregion

        #region public event

        /// <summary>
        /// Raised before each search or refresh, and only for PC logins.
        /// </summary>
        public event EventHandler CourseRefresh;

        private void OnCourseRefresh()
        {
            if (this.CourseRefresh != null)
            {
                this.CourseRefresh.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Public Properties

        public List<AbstractCourseTabItemViewModel> TabItems { get; }

        /// <summary>
        /// The outgoing tab is deactivated and its course list cleared before switching, so a
        /// returning tab reloads from scratch. Assigning the tab that is already selected does
        /// nothing and starts no search.
        /// </summary>
        public AbstractCourseTabItemViewModel SelectedTabItem
        {
            get => this._selectedTabItem;
            set
            {
                if (this._selectedTabItem != value)
                {
                    if (this._selectedTabItem != null)
                    {
                        this._selectedTabItem.Active = false;
                        this._selectedTabItem.Courses.Clear();
                    }
                    this._selectedTabItem = value;
                    this.OnPropertyChanged(() => this.SelectedTabItem);
                    if (this._selectedTabItem != null)
                    {
                        this._selectedTabItem.Active = true;
                    }
                    if (this._needSearch)
                    {
                        this.OnSearchAsync();
                    }
                }
            }
        }

        #region Public Commands

        public ButtonCommand ApplyCourseCommand { get; }

        public ButtonCommand RefreshCommand { get; }

        public ButtonCommand ShowMoreCommand { get; }

        public PrimarySearchBarViewModel SearchViewModel { get; private set; }

        public ButtonCommand CourseTabItemSingleClickCommand { get; private set; }
        #endregion
        #endregion

        #region Construct

        public TrainingPageViewModel()
        {
            this._needSearch = true;
            this._accountManager = AppManager.Instance.GetManager<IAccountManager>();
            this.PluginType = PluginType.Training;
            this._uiManager = AppManager.Instance.GetManager<IUIManager>();

            this._trainingManager = AppManager.Instance.GetManager<ITrainingManager>();

            this.ApplyCourseCommand = new ButtonCommand(this.OnExecuteApply, "ApplyCourse");
            this.RefreshCommand = new ButtonCommand(this.OnExecuteRefresh, "Refresh");
            this.ShowMoreCommand = new ButtonCommand(this.OnExecuteShowMore, "ShowMore", this.CanExecuteShowMore);

            this.SearchViewModel = new PrimarySearchBarViewModel(this.OnSearchAsync);
            this._uiManager.TopPageChanged += this.OnPageChanged;

            // Order matters: the first tab (SubscribedCourses) is selected when the page opens
            // from the menu, and PastVideoTabItemViewModel is the only tab that is not a
            // CourseTabItemViewModel, so it always takes the default branch of the switches below.
            this.TabItems = new List<AbstractCourseTabItemViewModel>
            {
                new CourseTabItemViewModel("SubscribedCourses",CourseFilter.Subscribed),
                new CourseTabItemViewModel("UnSubscribedCourses",CourseFilter.UnSubscribed),
                new PastVideoTabItemViewModel("HistoryVideo"),
                new CourseTabItemViewModel("MyCreatedCourses",CourseFilter.MyCreated),
            };

            this.CourseTabItemSingleClickCommand = new ButtonCommand(this.OnCourseTabItemSingleClick, "CourseTabItemSingleClick");
        }

        /// <summary>
        /// Any parameter that is not a tab view model is ignored.
        /// </summary>
        private void OnCourseTabItemSingleClick(object obj)
        {
            if(obj is AbstractCourseTabItemViewModel abstractCourseTabItemViewModel)
            {
                this.SelectedTabItem = abstractCourseTabItemViewModel;
            }
        }

        /// <summary>
        /// Posters are cancelled only when the top page moves away from the training page; other
        /// page changes leave downloads running.
        /// </summary>
        private async void OnPageChanged(object sender, TopPageChangedEvent e)
        {
            if (e.OriginalPage == typeof(ITrainingPageViewModel) && e.TopPage != typeof(ITrainingPageViewModel))
            {
                //取消海报的网络请求
                await this._trainingManager.CancelDownloadPosterAsync();
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// A search requested while IsBusy is set is dropped, not queued.
        /// </summary>
        private async void OnSearchAsync()
        {
            if (!this.IsBusy)
            {
                await this.SearchAsync();
            }
        }

        /// <summary>
        /// IsBusy is set inside the try and cleared in finally, so a throwing refresh cannot leave
        /// the page busy. Each branch first cancels its own pending poster downloads, and a false
        /// refresh result shows the network hint. Exceptions here are logged at info level.
        /// </summary>
        private async Task SearchAsync()
        {
            try
            {
                this.IsBusy = true;

                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                if (platformManager.LoginSource == LoginSource.PersonalComputer)
                {
                    this.OnCourseRefresh();
                }
                switch (this.SelectedTabItem)
                {
                    case CourseTabItemViewModel courseTabItemViewModel:
                        await this._trainingManager.CancelDownloadPosterAsync();
                        var isSuccess = await this.RefreshCourses(courseTabItemViewModel);

                        if (!isSuccess)
                        {
                            this._uiManager.ShowHintMessage("NetworkDisconnection");
                        }
                        break;
                    default:
                        await this._trainingManager.HistoryVideo.CancelDownloadVideosPosterAsync();
                        var isSearchSuccess = await this.RefreshPastVideos(false);

                        if (!isSearchSuccess)
                        {
                            this._uiManager.ShowHintMessage("NetworkDisconnection");
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineInfo($"OnSearch ex:{e}");
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// The search text is cleared before the first tab is selected, so the single search that
        /// follows runs unfiltered.
        /// </summary>
        protected override async void OnClickMenuItem(object o)
        {
            try
            {
                await this._uiManager.ShowPageAsync<ITrainingPageViewModel>(this, true, true);
                this.SearchViewModel.SearchBarText = string.Empty;
                this._needSearch = false;
                this.SelectedTabItem = this.TabItems.FirstOrDefault();
                await this.SearchAsync();
                this._needSearch = true;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Show teaching page ex :{e}");
            }
        }

        /// <summary>
        /// Runs the synchronous manager query on the thread pool. For example, a recorder on the
        /// subscribed tab queries [Subscribed, Recorder]. Exceptions become false, which callers
        /// report as a network hint.
        /// </summary>
        private async Task<bool> RefreshCourses(CourseTabItemViewModel courseTabItemViewModel)
        {
            return await Task.Run(() =>
            {
                try
                {
                    var courseFiltes = new List<CourseFilter> { courseTabItemViewModel.CourseFilter };
                    if (this._accountManager.IsRecorder)
                    {
                        courseFiltes.Add(CourseFilter.Recorder);
                    }

                    return this._trainingManager.RefreshAppliedCourses(this.SearchViewModel.SearchBarText, courseFiltes);
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"Refrsh courses error {e}");
                    return false;
                }
            });
        }

        /// <summary>
        /// With isShowMore false the video categories are refreshed first and the first page is
        /// loaded; with true the next page is fetched for the current category. categoryId stays
        /// empty when no category is selected or no history tab exists.
        /// </summary>
        private async Task<bool> RefreshPastVideos(bool isShowMore)
        {
            return await Task.Run(async () =>
            {
                try
                {

                    var categoryId = string.Empty;
                    //查询中页面可能会被重置
                    if (this.TabItems.FirstOrDefault(x => x.GetType().Equals(typeof(PastVideoTabItemViewModel))) is PastVideoTabItemViewModel pastVideoTabItemViewModel)
                    {
                        if (!isShowMore)
                        {
                            //刷新视频分类
                            //先移出原有分类更新事件，防止更新分类触发事件死循环
                            foreach (var category in pastVideoTabItemViewModel.Categories)
                            {
                                category.Selected -= this.OnVideoCategoryChanged;
                            }
                            await this._trainingManager.HistoryVideo.RefreshVideoCategories();
                            //重新绑定分类更新事件
                            foreach (var category in pastVideoTabItemViewModel.Categories)
                            {
                                category.Selected += this.OnVideoCategoryChanged;
                            }
                        }

                        // Read after the category refresh, so the selection comes from the
                        // refreshed list.
                        var selectedVideoCategory = pastVideoTabItemViewModel.Categories.FirstOrDefault(x => x.IsSelected);
                        if (selectedVideoCategory != null)
                        {
                            categoryId = selectedVideoCategory.Id;
                        }
                    }
                    return this._trainingManager.HistoryVideo.RefreshVideos(isShowMore, this.SearchViewModel.SearchBarText,categoryId);
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"Refresh past video error {e}");
                    return false;
                }
            });
        }

        /// <summary>
        /// Handles a category's Selected event by marking only the matching category selected and
        /// reloading the first page of videos with the current search text. While busy, the click
        /// is dropped entirely, selection flags included. The network hint is raised from the
        /// thread-pool task.
        /// </summary>
        private async void OnVideoCategoryChanged(object sender, VideoCategoryViewModel selectedCategory)
        {
            var categoryId = selectedCategory?.Id;
            if (!this.IsBusy)
            {
                this.IsBusy = true;
                try
                {
                    if (this.TabItems.FirstOrDefault(x => x.GetType().Equals(typeof(PastVideoTabItemViewModel))) is PastVideoTabItemViewModel pastVideoTabItemViewModel)
                    {
                        foreach (var category in pastVideoTabItemViewModel.Categories)
                        {
                            category.IsSelected = category.Id == categoryId;
                        }
                    }

                    await Task.Run(() =>
                    {
                        var isSuccess = this._trainingManager.HistoryVideo.RefreshVideos(false,
                            this.SearchViewModel.SearchBarText,
                            categoryId);
                        if (!isSuccess)
                        {
                            this._uiManager.ShowHintMessage("NetworkDisconnection");
                        }
                    });
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"OnVideoCategoryChanged ex:{e}");
                }
                finally
                {
                    this.IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Unlike a search, a refresh empties AppliedCourses and Videos up front, does not check
        /// IsBusy, and cancels no poster downloads before reloading.
        /// </summary>
        private async void OnExecuteRefresh(object o)
        {
            try
            {
                this.IsBusy = true;
                this._trainingManager.AppliedCourses.Clear();
                this._trainingManager.HistoryVideo.Videos.Clear();
                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                if (platformManager.LoginSource == LoginSource.PersonalComputer)
                {
                    this.OnCourseRefresh();
                }
                switch (this.SelectedTabItem)
                {
                    case CourseTabItemViewModel courseTabItemViewModel:
                        var isSuccess = await this.RefreshCourses(courseTabItemViewModel);

                        if (!isSuccess)
                        {
                            this._uiManager.ShowHintMessage("NetworkDisconnection");
                        }
                        break;
                    default:
                        var isSearchSuccess = await this.RefreshPastVideos(false);

                        if (!isSearchSuccess)
                        {
                            this._uiManager.ShowHintMessage("NetworkDisconnection");
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"OnExecuteRefresh ex:{e}");
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// Enabled only when idle, a tab is selected and the tab holds at least one full page; for
        /// example, with PageSize 20 a tab showing 15 courses cannot show more.
        /// </summary>
        private bool CanExecuteShowMore(object arg)
        {
            return !this.IsBusy && this.SelectedTabItem != null && this.SelectedTabItem.Courses.Count >= this._trainingManager.PageSize;
        }

        /// <summary>
        /// Does nothing unless the command is currently enabled. Course tabs build the same filter
        /// list as RefreshCourses but page through ShowMoreAppliedCourseAsync, and other tabs call
        /// RefreshPastVideos(true).
        /// </summary>
        private async void OnExecuteShowMore(object obj)
        {
            try
            {
                if (this.ShowMoreCommand.IsEnabled)
                {
                    this.IsBusy = true;
                    switch (this.SelectedTabItem)
                    {
                        case CourseTabItemViewModel courseTabItemViewModel:

                            var courseFiltes = new List<CourseFilter> { courseTabItemViewModel.CourseFilter };
                            if (this._accountManager.IsRecorder)
                            {
                                courseFiltes.Add(CourseFilter.Recorder);
                            }
                            var isSuccess = await this._trainingManager.ShowMoreAppliedCourseAsync(this.SearchViewModel.SearchBarText,
                                courseFiltes);

                            if (!isSuccess)
                            {
                                this._uiManager.ShowHintMessage("NetworkDisconnection");
                            }
                            break;
                        default:

                            var isSearchSuccess = await this.RefreshPastVideos(true);

                            if (!isSearchSuccess)
                            {
                                this._uiManager.ShowHintMessage("NetworkDisconnection");
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"SearchLatestExamRecords ex:{e}");
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// Passing null makes the application page start a new, empty course.
        /// </summary>
        private async void OnExecuteApply(object o)
        {
            try
            {
                await this._uiManager.ShowPageAsync<IUsCoursePageViewModel>(new UsCoursePageViewModel(null), false, true);

            }
            catch (Exception e)
            {
                Logger.WriteLineError($"OnExecuteApply  course ex :{e}");
            }

        }
        #endregion

        #region Protected Method

        /// <summary>
        /// Every tab is disposed and the page-change handler detached before base disposal.
        /// </summary>
        protected override void DoDispose()
        {
            this.TabItems.ForEach(i=>i.Dispose());
            this._uiManager.TopPageChanged -= this.OnPageChanged;
            base.DoDispose();
        }

        #endregion
    }
}
