/*
 * Backs the search page for adding course participants. Its search flow matches the assistant and
 * guest pages: GetFilterData empties the results, queries exact account matches for the search-bar
 * text and repopulates SearchResult, with the bar disabled and IsBusy set meanwhile.
 * AddMemberCommand forwards the current SelectedUser, possibly null, to AddMemberEvent listeners
 * and then asks the page to close.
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
    public class AddMemberViewModel : BasePageViewModel, IAddMemberViewModel,ISearchViewModel
    {
        private readonly IAccountManager _accountManager;

        /// <summary>
        /// Raised once per press of AddMemberCommand, carrying SelectedUser.
        /// </summary>
        public event EventHandler<AccountDetail> AddMemberEvent;
        /// <summary>
        /// 搜索Bar的VM
        /// </summary>
        public PrimarySearchBarViewModel SearchViewModel { get; }
        
        private bool _isSearchResultEmpty;
        /// <summary>
        /// Set true only when a search with non-empty text returned no accounts. It stays false for
        /// blank queries and after errors.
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
        /// A single instance, created in the constructor and reused across searches.
        /// </summary>
        public ObservableCollection<AccountDetail> SearchResult { get; private set; }

        public ButtonCommand AddMemberCommand { get; }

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

        public AddMemberViewModel(UsCourseFilterType usCourseFilterType)
        {
            SearchResult = new ObservableCollection<AccountDetail>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            // Registers GetFilterData as the search bar's callback, making it the only entry point
            // for searches on this page.
            SearchViewModel = new PrimarySearchBarViewModel(GetFilterData);

            AddMemberCommand = new ButtonCommand(AddMember, "AddParticipants");
            var user = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail.DisplayName;
        }
        /// <summary>
        /// A handler exception is caught and logged before OnClosedRequest runs, so the page
        /// remains open in that case.
        /// </summary>
        private void AddMember(object obj)
        {
            try
            {
                AddMemberEvent?.Invoke(this, SelectedUser);
                OnClosedRequest();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($" ApplyResult friends or group error : {ex}");
            }

        }
        /// <summary>
        /// As async void, this method keeps its own error handling. The search bar stays disabled
        /// across the await so results from overlapping searches cannot interleave in SearchResult.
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

                // Clearing before the blank-text check means a blank search empties the visible
                // list.
                SearchResult.Clear();
                if (string.IsNullOrEmpty(filter))
                {
                    return;
                }

                //获取搜索结果，并重置于SearchResult中
                var searchResult = await _accountManager.SearchAccurateUserAsync(filter);
                // Adds the returned accounts one by one into the bound collection.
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
                // Always runs, so the bar is re-enabled and the busy flag cleared after a blank
                // query, a finished lookup or an exception.
                SearchViewModel.IsEnabled = true;
                IsBusy = false;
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
