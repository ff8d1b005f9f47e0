/*
 * Base for community list pages that share a search bar and buttons for group chat, adding friends
 * and creating groups. Changes to the search text call the derived FilterData. The search view
 * model is also given FilterData in its constructor. Each command opens a page through IUIManager.
 * The search subscription is removed on dispose.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.ComponentModel;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;

namespace Alsaren.vCloud.Common.Client.ViewModels.Community
{
    public abstract class CommunityViewModelBase : ViewModel, ISearchViewModel
    {
        protected IUIManager UIManager { get; }
        public PrimarySearchBarViewModel SearchViewModel { get; }

        public ICommand GroupChatCommand { get; }
        public ICommand AddFriendCommand { get; }

        public ICommand CreateGroupChatCommand { get; }

        /// <summary>
        /// Set by derived classes and copied into AddFriendsPageViewModel when that page opens.
        /// </summary>
        protected bool IsAppointmentConsultation;
        protected CommunityViewModelBase()
        {
            // Pages start hidden, and visibility is changed from outside.
            IsVisible = false;
            UIManager = AppManager.Instance.GetManager<IUIManager>();
            SearchViewModel = new PrimarySearchBarViewModel(FilterData);
            GroupChatCommand = new ButtonCommand(OnStartGroupChat);
            AddFriendCommand = new RelayCommand(OnAddFriend);
            CreateGroupChatCommand = new RelayCommand(OnCreateChatGroup);
            SearchViewModel.PropertyChanged += OnSearchTextPropertyChanged;
        }

        private void OnSearchTextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only text changes trigger filtering; other property changes of the search bar are
            // ignored.
            if (e.PropertyName == nameof(SearchViewModel.SearchBarText))
            {
                FilterData();
            }
        }

        /// <summary>
        /// Failures to show the page are logged rather than left to escape this async void handler.
        /// </summary>
        private async void OnCreateChatGroup()
        {
            try
            {
                await UIManager.ShowPageAsync<IAddGroupMemberPageViewModel>(new AddGroupMemberPageViewModel());
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"OnCreateChatGroup ex:{ex}");
            }
        }

        /// <summary>
        /// The group list opens with the extra flags false, true, passed through to ShowPageAsync.
        /// </summary>
        private async void OnStartGroupChat(object obj)
        {
            await UIManager.ShowPageAsync<IGroupListPageViewModel>(new GroupListPageViewModel(), false, true);
        }


        /// <summary>
        /// The appointment flag is read when the click happens, so later changes do not affect
        /// pages already open.
        /// </summary>
        private async void OnAddFriend()
        {
            try
            {
                await UIManager.ShowPageAsync<IAddFriendsPageViewModel>(
                    new AddFriendsPageViewModel()
                    {
                        IsAppointmentConsultation = IsAppointmentConsultation
                    });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"OnAddFriend ex:{ex}");
            }
        }



        /// <summary>
        /// Applies the current SearchBarText to the derived list. It is called for each text
        /// change.
        /// </summary>
        protected abstract void FilterData();

        protected override void DoDispose()
        {
            base.DoDispose();
            if (SearchViewModel != null)
            {
                SearchViewModel.PropertyChanged -= OnSearchTextPropertyChanged;
            }
        }
    }
}
