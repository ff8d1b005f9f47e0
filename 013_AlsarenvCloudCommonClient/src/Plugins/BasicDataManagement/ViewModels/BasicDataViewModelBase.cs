using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Windows.Input;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.ViewModels
{
    /// <summary>
    /// Class BasicDataViewModelBase.
    /// </summary>
    public abstract class BasicDataViewModelBase : BasePageViewModel
    {
        /// <summary>
        /// The page index
        /// </summary>
        private int _pageIndex = 0;

        /// <summary>
        /// The platform manager
        /// </summary>
        protected readonly IPlatformManager PlatformManager;
        /// <summary>
        /// The user interface manager
        /// </summary>
        protected readonly IUIManager UiManager;

        /// <summary>
        /// This field is used to exit an infinite loop when no record can be refresh
        /// </summary>
        protected bool CanRefresh;
        /// <summary>
        /// Copied from the configuration in the constructor and not updated afterwards.
        /// </summary>
        protected bool IsAllInone;
        /// <summary>
        /// Called when [data info selected].
        /// </summary>
        /// <returns><c>true</c> if [has data info selected]; otherwise, <c>false</c>.</returns>
        protected abstract bool HasDataInfoSelected();

        /// <summary>
        /// Occurs when [data grid refreshed].
        /// </summary>
        public event EventHandler DataGridRefreshed = (a, b) => { };

        /// <summary>
        /// Called when [edite data information].
        /// </summary>
        /// <param name="obj">The object.</param>
        protected abstract void OnEditeDataInfo(object obj);
        /// <summary>
        /// Deletes the data information.
        /// </summary>
        /// <returns><c>true</c> if deleted successfully, <c>false</c> otherwise.</returns>
        protected abstract bool DeleteDataInfo();

        /// <summary>
        /// The query string
        /// </summary>
        private string _queryString = string.Empty;

        /// <summary>
        /// The page size
        /// </summary>
        protected int PageSize = 30;
        /// <summary>
        /// Starts empty; derived classes may set it to describe why a delete is refused.
        /// </summary>
        protected string _messageBlockingDelete = string.Empty;
        /// <summary>
        /// Records created before this date are hidden from lists in the inspection build.
        /// </summary>
        protected DateTime InspectionVersionDate = new DateTime(2019, 11, 1);
        /// <summary>
        /// Both fields are set in field initializers, which run before the constructor body, so the
        /// constructor can read CilentConfigManager.
        /// </summary>
        protected bool IsInspectioVersion = AppManager.Instance.GetManager<IClientConfigurationManager>().IsInspectionVersion;
        protected IClientConfigurationManager CilentConfigManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
        /// <summary>
        /// Initializes a new instance of the <see cref="BasicDataViewModelBase"/> class.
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
            // Relies on CilentConfigManager already being set by its initializer above.
            IsAllInone = CilentConfigManager.IsAllInOneVersion;
        }


        private void OnExecuteSearchMore(object obj)
        {
            ExecuteSearchMore();
        }

        /// <summary>
        /// Executes the search more.
        /// </summary>
        public ButtonCommand SearchMoreCommand { get; }

        /// <summary>
        /// Called when [item deleting].
        /// </summary>
        /// <param name="obj">The object.</param>
        protected virtual void OnItemDeleting(object obj)
        {

        }

        /// <summary>
        /// Executes the search more.
        /// </summary>
        async void ExecuteSearchMore()
        {
            try
            {
                // RefreshDataInfo returns void, so any failure after its first await is not caught
                // by this handler.
                RefreshDataInfo();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetMoreExamReocords failed, ex:{ex}");
            }
        }

        /// <summary>
        /// Called when [exam record refresh].
        /// </summary>
        protected void OnExamRecordRefresh()
        {
            DataGridRefreshed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called when [add data information].
        /// </summary>
        /// <param name="obj">The object.</param>
        protected virtual void OnAddDataInfo(object obj)
        {

        }

        /// <summary>
        /// Called when [modal dialog closed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void OnModalDialogClosed(object sender, EventArgs e)
        {
            // Going back to the first page and allowing refresh makes the list reload in full
            // after any dialog closes, whether it was saved or cancelled.
            PageIndex = 0;
            CanRefresh = true;
            RefreshDataInfo();
        }

        /// <summary>
        /// Called when [fuzzy search].
        /// </summary>
        protected void OnFuzzySearch()
        {
            // The page is reset before the length check, so an over-long query still leaves
            // PageIndex at zero without reloading.
            PageIndex = 0;
            // Queries are limited to 30 characters; a null query passes this check.
            if (QueryString?.Length > 30)
            {
                UiManager.ShowHintMessage("SearchTextExceedMaxLength");
                return;
            }
            CanRefresh = true;
            RefreshDataInfo();
        }

        /// <summary>
        /// Gets or sets the index of the page.
        /// </summary>
        /// <value>The index of the page.</value>
        public int PageIndex
        {
            get
            {
                return _pageIndex;
            }
            set
            {
                _pageIndex = value;
                OnPropertyChanged(() => PageIndex);
            }
        }

        /// <summary>
        /// Refreshes the data information.
        /// </summary>
        protected virtual void RefreshDataInfo()
        {

        }
        /// <summary>
        /// Gets the add command.
        /// </summary>
        /// <value>The add command.</value>
        public ButtonCommand AddCommand { get; }
        /// <summary>
        /// Gets the edit command.
        /// </summary>
        /// <value>The edit command.</value>
        public ButtonCommand EditCommand { get; }

        /// <summary>
        /// Gets the delete command.
        /// </summary>
        /// <value>The delete command.</value>
        public ButtonCommand DeleteCommand { get; }
        /// <summary>
        /// Loads all data info.
        /// </summary>
        public void LoadAllDataInfo()
        {
            // Clears the filter, returns to the first page and forces a reload even when rows are
            // already shown.
            QueryString = string.Empty;
            PageIndex = 0;
            CanRefresh = true;
            RefreshDataInfo();
        }
        /// <summary>
        /// Gets or sets the query string.
        /// </summary>
        /// <value>The query string.</value>
        public string QueryString
        {
            get { return _queryString; }
            set
            {
                _queryString = value;
                OnPropertyChanged(() => QueryString);
            }
        }
        /// <summary>
        /// Gets the fuzzy search command.
        /// </summary>
        /// <value>The fuzzy search command.</value>
        public ICommand FuzzySearchCommand { get; }

        /// <summary>
        /// Gets a value indicating whether this instance can add.
        /// </summary>
        /// <value><c>true</c> if this instance can add; otherwise, <c>false</c>.</value>
        public virtual bool CanAdd
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Gets a value indicating whether this instance can edit.
        /// </summary>
        /// <value><c>true</c> if this instance can edit; otherwise, <c>false</c>.</value>
        public virtual bool CanEdit
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can assign device.
        /// </summary>
        /// <value><c>true</c> if this instance can assign device; otherwise, <c>false</c>.</value>
        public virtual bool CanAssignDevice
        {
            get
            {
                return false;
            }
        }
    }
}
