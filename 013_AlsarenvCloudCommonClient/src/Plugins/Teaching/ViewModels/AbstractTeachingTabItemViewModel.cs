/*
 * Backs a tab that lists teaching videos page by page and then fetches their cover images in the
 * background. Refresh starts over at page 1 and replaces the list, while SearchMoreCommand
 * advances PageIndex and appends. Both paths go through GetCourses, which asks
 * GetVideoInfoFromManager for a page and hands it to RenderCollection. RenderCollection turns each
 * VideoInfo into a ShowVideoInfo, skips ids already shown, and queues one cover download per item
 * in _imageDownloadList. The queue is then split into chunks of _downloadCount actions, and each
 * chunk runs on its own Task.Run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Enums;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Log;
using System.Collections.ObjectModel;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class AbstractTeachingTabItemViewModel : TabItemViewModel
    {
        #region Fields
        /// <summary>
        /// Number of videos requested per page; GetCourses also compares each result against it to
        /// detect the last page.
        /// </summary>
        protected int PageSize = 15;
        /// <summary>
        /// 1-based page number sent to FindVideos; SearchMoreCommand raises it before fetching, and
        /// GetCourses lowers it again when that page comes back short.
        /// </summary>
        protected int PageIndex = 1;
        protected string UserId;
        protected IvCloudClientManager CloudClientManager;
        protected StandardizedVideoSortType CurrentStandardizedVideoSortType;

        /// <summary>
        /// Pending cover downloads, one closure per rendered video, each writing ImgBytes of its
        /// ShowVideoInfo; the list is cleared only on a refresh.
        /// </summary>
        protected List<Action> _imageDownloadList;
        /// <summary>
        /// Chunk size for the download queue: 12 queued actions become chunks of 5, 5 and 2.
        /// </summary>
        private int _downloadCount = 5;

        #endregion

        #region Properties
        public MinePageViewModel MineViewModel { get; set; }
        protected IAccountManager AccountManager { get; }
        protected ITeachingManager TeachingManager { get; }
        protected IPlatformManager PlatformManager { get; }
        public Action<Func<string, Task<bool>>> OnChildUploadPDF { get; set; }


        public ObservableCollection<ShowVideoInfo> RegularTrainningVideos { get; }

        public ButtonCommand SearchMoreCommand { get; }

        protected IUIManager UIManager { get; }
        #endregion

        protected AbstractTeachingTabItemViewModel(string actionDescription) : base(actionDescription)
        {
            UIManager = AppManager.Instance.GetManager<IUIManager>();
            TeachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            RegularTrainningVideos = new ObservableCollection<ShowVideoInfo>();
            CloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            // UserId is read once here, so later renders compare TeacherId with the account
            // present at construction.
            UserId = CloudClientManager.Account.AccountId;

            AccountManager = AppManager.Instance.GetManager<IAccountManager>();

            _imageDownloadList = new List<Action>();

            SearchMoreCommand = new ButtonCommand(OnSearchMoreCommad);
        }

        /// <summary>
        /// Loads the next page and appends it; the increment must come first because
        /// GetVideoInfoFromManager reads PageIndex.
        /// </summary>
        private async void OnSearchMoreCommad(object obj)
        {
            PageIndex++;
            IsBusy = true;
            await GetCourses();
        }

        public virtual async void Refresh()
        {
            try
            {
                // Resetting the page and clearing the list before fetching makes the refreshed
                // page replace the current items rather than extend them.
                PageIndex = 1;
                IsBusy = true;
                Clear();
                // isRefresh: true keeps PageIndex at 1 even if the page is short, and tells
                // RenderCollection to restart its position counter and download queue.
                await GetCourses(isRefresh: true);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get hottest videos failed, ex:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Handler attached to each rendered ShowVideoInfo; it forwards the item's upload callback
        /// to whoever set OnChildUploadPDF, and does nothing when none is set.
        /// </summary>
        protected void OnUploadPDF(Func<string, Task<bool>> obj)
        {
            OnChildUploadPDF?.Invoke(obj);
        }

        public virtual void InitData()
        {
        }

        public virtual void Clear()
        {
            RegularTrainningVideos.Clear();
        }

        /// <summary>
        /// Fetches the page at PageIndex and renders it; errors are logged rather than rethrown,
        /// and IsBusy is cleared in every case.
        /// </summary>
        protected async Task GetCourses(bool isRefresh = false)
        {
            IsBusy = true;
            try
            {
                var res = await GetVideoInfoFromManager();

                // When appending, a null or short page (fewer than PageSize, e.g. 9 of 15) rolls
                // PageIndex back, so the next SearchMoreCommand requests the same page again
                // instead of skipping past it.
                if (!isRefresh)
                    if (res == null || res.Count() < this.PageSize)
                        this.PageIndex--;

                RenderCollection(res, isRefresh);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get regulation training courses of PC failed, ex:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Overridable data source; the base version queries FindVideos filtered by
        /// TeachingManager.SelectedClassIds for the two supported sort types and returns null for
        /// any other.
        /// </summary>
        protected virtual async Task<IEnumerable<VideoInfo>> GetVideoInfoFromManager()
        {
            if (CurrentStandardizedVideoSortType == StandardizedVideoSortType.InstructorStandardized || CurrentStandardizedVideoSortType == StandardizedVideoSortType.Hottest)
            {
                return await TeachingManager.FindVideos(pageIndex: PageIndex, pageSize: PageSize, keyword: null, userId: this.UserId, sortType: this.CurrentStandardizedVideoSortType, classId: TeachingManager.SelectedClassIds);
            }
            return null;
        }
        private void RenderCollection(IEnumerable<VideoInfo> res, bool isRefresh = false)
        {
            // count is the position of the next added item in the whole list, so when appending
            // page 2 it starts at 15 and the Hottest badge no longer applies.
            var count = isRefresh ? 0 : this.RegularTrainningVideos.Count;
            if (isRefresh)
            {
                this._imageDownloadList.Clear();
            }

            foreach (var item in res)
            {
                // Videos the current user teaches are shown as paid.
                if (item.TeacherId == this.UserId)
                {
                    item.IsPaid = true;
                }
                var showVideoInfo = new ShowVideoInfo();
                showVideoInfo.IsPaid = item.IsPaid;
                showVideoInfo.ImgSourse = item.CoverToken;
                showVideoInfo.VideoName = item.VideoName;
                showVideoInfo.Duration = item.Duration;
                showVideoInfo.Price = item.VideoPrice;
                showVideoInfo.ViewsCountValue = item.BrowsedCount;
                showVideoInfo.CourseStateString = "CourseCanBeStarted";
                // The closure captures this iteration's showVideoInfo and item; it runs later on a
                // background task, after Init and the collection add.
                _imageDownloadList.Add(new Action(() => showVideoInfo.ImgBytes = TeachingManager.SaveImage(item.CoverToken)));
                showVideoInfo.HottestVisibility = "Hidden";
                showVideoInfo.Descriptions = item.Description;
                showVideoInfo.VideoUrl = item.VideoUrl;
                showVideoInfo.VideoId = item.VideoId;
                showVideoInfo.ForbiddenFastPlay = item.ForbiddenFastPlay;
                showVideoInfo.ForbiddenScreenShot = item.ForbiddenScreenShot;
                showVideoInfo.TeachingDocument = item.TeachingDocument;
                showVideoInfo.FileName = item.FileName;
                showVideoInfo.CanUploadPDF = item.CanUploadDocument;
                showVideoInfo.HasPDFRelation = item.EnbalePDFRelation;

                if (this.CurrentStandardizedVideoSortType == StandardizedVideoSortType.InstructorStandardized && item.IsNew)
                {
                    showVideoInfo.NewVisibility = "Visible";
                }
                else
                {
                    showVideoInfo.NewVisibility = "Hidden";
                }
                // The Hottest badge marks only the first six items of the list, positions 0 to 5.
                if (this.CurrentStandardizedVideoSortType == StandardizedVideoSortType.Hottest && count < 6)
                {
                    showVideoInfo.HottestVisibility = "Visible";
                }
                else
                {
                    showVideoInfo.HottestVisibility = "Hidden";
                }
                if (item.VideoPrice > 0)
                {
                    showVideoInfo.IsFee = true;
                }
                else
                {
                    showVideoInfo.IsFee = false;
                }

                showVideoInfo.Init();

                // Subscribed before the duplicate check, so an item skipped as a duplicate still
                // holds this handler.
                showVideoInfo.OnUploadPDF += this.OnUploadPDF;

                // Names longer than 25 characters get the CharacterEllipsis trimming value;
                // shorter ones get an empty string.
                if (item.VideoName.Length > 25)
                {
                    showVideoInfo.TextTrimming = "CharacterEllipsis";
                }
                else
                {
                    showVideoInfo.TextTrimming = "";
                }

                showVideoInfo.ifFinishedWatching = item.IfFinishedWatching;
                showVideoInfo.ifShowFinishedLogo = item.IfShowFinishedLogo;

                // A VideoId already in the collection is not added again and does not advance
                // count, but its download action has already been queued.
                if (!RegularTrainningVideos.Any(x => x.VideoId == showVideoInfo.VideoId))
                {
                    RegularTrainningVideos.Add(showVideoInfo);
                    count++;
                }
            }


            // Actions within one chunk run one after another, while separate chunks run in
            // parallel.
            var downloadItems = GroupListBySize(_imageDownloadList, _downloadCount);

            foreach (var actions in downloadItems)
            {
                DoDownloadTask(actions);
            }
        }

        /// <summary>
        /// Splits list into consecutive chunks of at most size elements, keeping order. totalCount
        /// is the ceiling of Count/size: 12 items with size 5 gives 12/5 = 2 remainder 2, so 3
        /// chunks holding indexes 0–4, 5–9 and 10–11; an empty list gives no chunks.
        /// </summary>
        private List<List<T>> GroupListBySize<T>(List<T> list, int size)
        {
            var res = new List<List<T>>();
            var totalCount = list.Count() % size == 0 ? list.Count() / size : (list.Count() / size) + 1;
            for (int i = 0; i < totalCount; i++)
            {
                var items = new List<T>();
                for (int j = i * size; j <= size * (i + 1) - 1; j++)
                {
                    // Only the last chunk can be short; this check drops indexes past the end of
                    // the list.
                    if (j <= list.Count() - 1)
                    {
                        items.Add(list[j]);
                    }
                }

                res.Add(items);
            }

            return res;
        }

        private void DoDownloadTask(List<Action> actions)
        {
            var group = new List<Action>();
            group.AddRange(actions);
            // The task is not awaited, so RenderCollection returns before images arrive, and
            // exceptions thrown by the actions are not observed here.
            Task.Run(() => ExecuteDownLoadAction(actions));
        }

        private void ExecuteDownLoadAction(List<Action> actions)
        {
            var count = 0;
            foreach (var action in actions)
            {
                count++;
                if (action != null)
                {
                    action();
                }
            }
        }
    }
}
