/*
 * Runs the search page for inviting a course guest. Text typed in the search bar reaches
 * GetFilterData, which resets the result list and looks up exact account matches through the
 * account manager. The busy flag is held and the bar disabled until the lookup ends.
 * AddGuestCommand passes the currently selected account, or null if none was picked, to
 * AddGuestEvent and then closes the page.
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
    class AddGuestViewModel : BasePageViewModel, IAddGuestViewModel,ISearchViewModel
    {
        private readonly IAccountManager _accountManager;

        /// <summary>
        /// Fired from OnAddGuest with whatever SelectedUser holds at that moment.
        /// </summary>
        public event EventHandler<AccountDetail> AddGuestEvent;
        /// <summary>
        /// 搜索Bar的VM
        /// </summary>
        public PrimarySearchBarViewModel SearchViewModel { get; }
        
        private bool _isSearchResultEmpty;
        /// <summary>
        /// Becomes true only when a non-empty query returned zero accounts. It is reset to false at
        /// the start of every search.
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
        /// Never replaced after construction. Searches mutate this one collection in place.
        /// </summary>
        public ObservableCollection<AccountDetail> SearchResult { get; private set; }

        public ButtonCommand AddGuestCommand { get; }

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

        public AddGuestViewModel()
        {
            SearchResult = new ObservableCollection<AccountDetail>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            // The search bar receives GetFilterData as its callback, so every search on this page
            // flows through that method.
            SearchViewModel = new PrimarySearchBarViewModel(GetFilterData);
            AddGuestCommand = new ButtonCommand(OnAddGuest, "AddGuest");
            var user = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail.DisplayName;
        }

        /// <summary>
        /// Async void. Errors are caught and logged, and the finally block re-enables the bar and
        /// clears IsBusy whether the search returned early, completed or failed.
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

                // Clearing happens before the text check, so an empty query shows an empty list
                // instead of the previous results.
                SearchResult.Clear();
                if (string.IsNullOrEmpty(filter))
                {
                    return;
                }

                //获取搜索结果，并重置于SearchResult中
                var searchResult = await _accountManager.SearchAccurateUserAsync(filter);
                // Appends each returned account to the bound collection, raising one add
                // notification per item.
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
                SearchViewModel.IsEnabled = true;
                IsBusy = false;
            }
        }

        /// <summary>
        /// Closing happens only after AddGuestEvent returns. An exception from a handler is logged
        /// and leaves the page open.
        /// </summary>
        private void OnAddGuest(object obj)
        {
            try
            {
                AddGuestEvent?.Invoke(this, SelectedUser);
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
