/*
 * Holds the paging and search state shared by basic-data list pages and sends each list action to
 * one overridable RefreshDataInfo. Add, edit and delete commands call protected hooks that
 * subclasses override. Load-all, fuzzy search and dialog close restart at page 0 with CanRefresh
 * set. Search-more keeps both values, so the next page is appended. Subclasses read PageIndex,
 * PageSize and QueryString, update CanRefresh after each fetch and raise DataGridRefreshed through
 * OnExamRecordRefresh.
 */
using System;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.ViewModels
{
    public abstract class BasicDataViewModelBase : BasePageViewModel
    {
        private int _pageIndex;
        /// <summary>
        /// Starts with an empty handler, so raising it never needs a null check.
        /// </summary>
        public event EventHandler DataGridRefreshed = delegate { };
        protected readonly IPlatformManager PlatformManager;
        protected readonly IUIManager UiManager;
        /// <summary>
        /// Permission to fetch again: entry points set it true before refreshing, and a subclass
        /// can clear it once a fetched page comes back short.
        /// </summary>
        protected bool CanRefresh;
        protected int PageSize = 30;
        protected abstract bool HasDataInfoSelected();
        protected abstract void OnEditeDataInfo(object obj);
        protected abstract bool DeleteDataInfo();
        private string _queryString = string.Empty;
        protected string _messageBlockingDelete = string.Empty;
        /// <summary>
        /// Subclasses apply this cutoff only when IsInspectioVersion is set, dropping rows created
        /// before it.
        /// </summary>
        protected DateTime InspectionVersionDate = new DateTime(2019, 11, 1);
        /// <summary>
        /// Read once from the client configuration when the instance is built.
        /// </summary>
        protected bool IsInspectioVersion =
            AppManager.Instance.GetManager<IClientConfigurationManager>().IsInspectionVersion;

        /// <summary>
        /// Managers are fetched from AppManager here, so they must be registered before any page
        /// view model is created.
        /// </summary>
        public BasicDataViewModelBase()
        {
            AddCommand = new ButtonCommand(OnAddDataInfo);
            EditCommand = new ButtonCommand(OnEditeDataInfo);
            DeleteCommand = new ButtonCommand(OnItemDeleting);
            FuzzySearchCommand = new RelayCommand(OnFuzzySearch);
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            UiManager = AppManager.Instance.GetManager<IUIManager>();
            SearchMoreCommand = new ButtonCommand(OnExecuteSearchMore, "SearchMore");
        }

        private void OnExecuteSearchMore(object obj)
        {
            ExecuteSearchMore();
        }

        public ButtonCommand SearchMoreCommand { get; }

        protected virtual void OnItemDeleting(object obj)
        {
        }

        /// <summary>
        /// Neither PageIndex nor CanRefresh is reset, so the refresh continues from the current
        /// page instead of starting over; exceptions thrown by the call are logged rather than
        /// propagated.
        /// </summary>
        private async void ExecuteSearchMore()
        {
            try
            {
                RefreshDataInfo();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetMoreExamReocords failed, ex:{e}");
            }
        }

        protected void OnExamRecordRefresh()
        {
            DataGridRefreshed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnAddDataInfo(object obj)
        {
        }

        /// <summary>
        /// Meant for a dialog's ClosedRequest, so the list reloads from the first page after the
        /// dialog closes.
        /// </summary>
        protected void OnModalDialogClosed(object sender, EventArgs e)
        {
            PageIndex = 0;
            CanRefresh = true;
            RefreshDataInfo();
        }

        protected void OnFuzzySearch()
        {
            PageIndex = 0;
            // Queries longer than 30 characters stop here with a hint and no fetch; a null query
            // passes because the null-conditional length is null.
            if (QueryString?.Length > 30)
            {
                UiManager.ShowHintMessage("SearchTextExceedMaxLength");
                return;
            }
            CanRefresh = true;
            RefreshDataInfo();
        }

        public int PageIndex
        {
            get => _pageIndex;
            set
            {
                _pageIndex = value;
                OnPropertyChanged(() => PageIndex);
            }
        }

        protected virtual void RefreshDataInfo()
        {
            
        }

        public ButtonCommand AddCommand { get; }
        public ButtonCommand EditCommand { get; }
        public ButtonCommand DeleteCommand { get; }

        /// <summary>
        /// Clears the search text as well as the paging state, so the full list is fetched from
        /// page 0.
        /// </summary>
        public void LoadAllDataInfo()
        {
            QueryString = string.Empty;
            PageIndex = 0;
            CanRefresh = true;
            RefreshDataInfo();
        }

        public string QueryString
        {
            get => _queryString;
            set
            {
                _queryString = value;
                OnPropertyChanged(() => QueryString);
            }
        }

        public ICommand FuzzySearchCommand { get; }

        public virtual bool CanAdd => false;

        public virtual bool CanEdit => false;

        public virtual bool CanAssignDevice => false;
    }
}
