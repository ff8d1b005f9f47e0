/*
 * Drives the user-search page used to pick a course assistant. The search bar calls GetFilterData,
 * which clears SearchResult, asks the account manager for exact matches on the typed text and
 * refills the collection. While the request runs, IsBusy is set and the search bar is disabled.
 * The add command hands SelectedUser, which may still be null, to AddAssistantEvent subscribers
 * and then requests that the page close.
 */
using System;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using System.Collections.ObjectModel;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    class AddAssistantViewModel : BasePageViewModel, IAddAssistantViewModel, ISearchViewModel
    {
        private readonly IAccountManager _accountManager;
        private readonly IUIManager _uiManager;

        /// <summary>
        /// Raised once per press of AddAssistantCommand, with SelectedUser as the argument.
        /// </summary>
        public event EventHandler<AccountDetail> AddAssistantEvent;
        /// <summary>
        /// 搜索Bar的VM
        /// </summary>
        public PrimarySearchBarViewModel SearchViewModel { get; }

        private bool _isSearchResultEmpty;
        /// <summary>
        /// True only after a search with non-empty text came back with no accounts. An empty query,
        /// a search in progress or a failed search leaves it false.
        /// </summary>
        public bool IsSearchResultEmpty
        {
            get => _isSearchResultEmpty;
            private set
            {
                if (_isSearchResultEmpty != value)
                {
                    _isSearchResultEmpty = value;
                    OnPropertyChanged(nameof(IsSearchResultEmpty));
                }
            }
        }

        /// <summary>
        /// The same collection instance is kept for the page's lifetime and is only cleared and
        /// refilled, so bindings attached once keep working.
        /// </summary>
        public ObservableCollection<AccountDetail> SearchResult { get; private set; }

        public ButtonCommand AddAssistantCommand { get; }

        private AccountDetail _selectedUser;
        public AccountDetail SelectedUser
        { 
            get { return _selectedUser; }
            set
            {
                _selectedUser = value;
                OnPropertyChanged(() => SelectedUser);
            }
        }

        public AddAssistantViewModel()
        {
            SearchResult = new ObservableCollection<AccountDetail>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            // Hands GetFilterData to the search bar as its search callback, which is the only
            // route into searching here.
            SearchViewModel = new PrimarySearchBarViewModel(GetFilterData);

            AddAssistantCommand = new ButtonCommand(OnAddAssistant, "AddAssistant");
            var user = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail.DisplayName;
        }

 
        /// <summary>
        /// Async void, so failures are logged rather than thrown. The search bar stays disabled for
        /// the whole request, which keeps a second search from starting before the first has filled
        /// the list.
        /// </summary>
        private async void GetFilterData()
        {
            IsBusy = true;
            SearchViewModel.IsEnabled = false;
            try
            {
                //获取当前搜索条件
                string filter = SearchViewModel.SearchBarText;

                //重置搜索所得结果
                IsSearchResultEmpty = false;

                // Cleared before the empty-text check, so searching with blank text empties the
                // list and returns.
                SearchResult.Clear();
                if (string.IsNullOrEmpty(filter))
                {
                    return;
                }

                //获取搜索结果，并重置于SearchResult中
                var searchResult = await _accountManager.SearchAccurateUserAsync(filter);
                // Items are added one by one to the existing collection, so bound lists receive
                // one add notification per account.
                foreach (var item in searchResult)
                {
                    SearchResult.Add(item);
                }

                //若尔后的结果数为0，则搜索结果设置为空
                IsSearchResultEmpty = !SearchResult.Any();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Search friends error : {ex}");
            }
            finally
            {
                // Runs on every exit path, including the early return for empty text and the
                // catch, so the bar and busy flag are always restored.
                SearchViewModel.IsEnabled = true;
                IsBusy = false;
            }
        }

        /// <summary>
        /// If a subscriber throws, the exception is logged and OnClosedRequest is skipped, so the
        /// page stays open.
        /// </summary>
        private void OnAddAssistant(object obj)
        {
            try
            {
                AddAssistantEvent?.Invoke(this, SelectedUser);
                OnClosedRequest();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($" ApplyResult friends or group error : {ex}");
            }

        }

        /// <summary>
        /// 占坑
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
        }
    }
}
