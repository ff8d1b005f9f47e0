/*
 * Drives a group profile page: name with member count, the member list, and commands to send a
 * message, clear chat, leave or dismiss the group, apply to join, and add or remove members. The
 * constructor takes managers from AppManager, subscribes to the group manager's address changes
 * and the member collection, and picks member or apply commands by whether the group is in the
 * local group list. InitDatasAsync must follow construction: it loads the group detail, which
 * gates creator-only member commands and is needed by send, leave and dismiss, then fills members
 * from local data. OnClosedRequest removes the subscriptions.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.Utilities;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class GroupInfoPageViewModel : ProfilePageBaseViewModel, IGroupInfoPageViewModel
    {
        private readonly ILocalDataManager _localDataManager;
        private readonly IPlatformManager _platformManager;
        private readonly IUIManager _uiManager;
        private readonly IGroupManager _groupManager;
        private readonly string _groupId;
        private readonly string _accountId;
        #region GroupName

        private string _groupName;

        public string GroupName
        {
            get { return this._groupName; }

            set
            {
                if (this._groupName == value)
                {
                    return;
                }
                this._groupName = value;
                this.OnPropertyChanged("GroupName");
            }
        }

        #endregion

        /// <summary>
        /// Joins name and current member count, so a group named "Team" with 5 members shows "Team
        /// (5)"; raised again on every member collection change.
        /// </summary>
        public string GroupSummary => string.Format("{0} ({1})", this.GroupName, this.GroupMemberListViewModel.GroupMembers.Count);

        public GroupMemberListViewModel GroupMemberListViewModel { get; }


        public ButtonCommand ApplyGroupCommand { get; }
        public ImageCommand DeleteMemberCommand { get; }
        public ICommand ShowProfileCommand { get; }
        /// <summary>
        /// Null until InitDatasAsync loads it; OnSendMessage and OnDeleteFriend do nothing while it
        /// is null.
        /// </summary>
        private GroupDetail _groupDetail;
        public GroupInfoPageViewModel(string groupId, string groupName)
        {
            this._accountId = AppManager.Instance.GetManager<ILocalDataManager>().AccountId;
            this.GroupName = groupName;
            this._groupId = groupId;
            this._platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            this._localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            this._groupManager = AppManager.Instance.GetManager<IGroupManager>();
            this._uiManager = AppManager.Instance.GetManager<IUIManager>();
            // Keeps the join and leave commands in step with membership while the page is open;
            // removed again in OnClosedRequest.
            this._groupManager.AddressCollectionChanged += this.GroupCollectionChanged;
            this.GroupMemberListViewModel = new GroupMemberListViewModel(groupId);
            this.GroupMemberListViewModel.GroupMembers.CollectionChanged += this.OnGroupMembersCollectionChanged;
            this.DeleteCommand.Description = "DeleteAndExit";
            this.SendMessageCommand.Description = "SendMessage";
            this.ApplyGroupCommand = new ButtonCommand(OnApplyGroup, "ApplyGroup") { IsVisible = false };
            this.DeleteMemberCommand = new ImageCommand("DeleteMember", OnDeleteMember, "DeleteMembers") { IsVisible = false };
            this.ShowProfileCommand = new RelayCommand(this.ShowProfileView);
            // A group not among the user's groups means the user is not a member, so only the
            // apply command is shown.
            if (_groupManager.Groups.FirstOrDefault(g => g.Id == groupId) == null)
            {
                this.ClearChatMessagesCommand.IsVisible = false;
                this.DeleteCommand.IsVisible = false;
                this.SendMessageCommand.IsVisible = false;
                this.ApplyGroupCommand.IsVisible = true;
            }

            // Member commands start hidden whatever the membership; SetMemberCommandsVisibility
            // shows them later for the creator.
            this.DeleteMemberCommand.IsVisible = false;
            this.AddMemberCommand.IsVisible = false;
        }


        /// <summary>
        /// An added entry with this group's id means the user joined, so the member commands
        /// replace the apply command; a removed one reverses this. If both lists hold the id, the
        /// added branch wins; other changes leave visibility alone.
        /// </summary>
        private async void GroupCollectionChanged(object sender, CollectionChangedArgs<LocalGroupAddress> e)
        {
            if (e.AddedItems.Any(g => g.Id == this._groupId))
            {
                this.ApplyGroupCommand.IsVisible = false;
                this.SendMessageCommand.IsVisible = true;
                this.DeleteCommand.IsVisible = true;
                this.ClearChatMessagesCommand.IsVisible = true;
            }
            else if (e.RemovedItems.Any(g => g.Id == this._groupId))
            {
                this.ApplyGroupCommand.IsVisible = true;
                this.SendMessageCommand.IsVisible = false;
                this.DeleteCommand.IsVisible = false;
                this.ClearChatMessagesCommand.IsVisible = false;
            }
        }

        /// <summary>
        /// Busy changes go through the main dispatcher because the member load runs on a pool
        /// thread. The detail is awaited first, so creator buttons exist before members are filled.
        /// Failures are logged and the busy flag is cleared regardless.
        /// </summary>
        public async Task InitDatasAsync()
        {
            try
            {
                this._platformManager.MainDispatcher.Invoke(() =>
                {
                    this.IsBusy = true;
                });
                await this.SetMemberCommandsVisibility();
                await Task.Run(() =>
                {
                    // Reads this group's members that are not marked removed from local storage.
                    List<LocalTableMember> members = _localDataManager.GetMany<LocalTableMember>(
                        m => m.TableId == _groupId && !m.IsRemoved).ToList();
                    this.GroupMemberListViewModel.FillDatas(members);
                });
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("Initialize group members error {0}",e));
            }
            finally
            {
                this._platformManager.MainDispatcher.Invoke(() =>
                {
                    this.IsBusy = false;
                });
            }
        }

        /// <summary>
        /// Member commands are shown and the list gets its buttons only when the loaded detail
        /// names the current account as creator; a null detail, missing creator or other creator
        /// hides them. A thrown error is logged and leaves visibility as it was.
        /// </summary>
        private async Task SetMemberCommandsVisibility()
        {
            try
            {
                this._groupDetail = await _groupManager.GetGroupDetailAsync(_groupId);
                if (this._groupDetail != null)
                {
                    if (this._groupDetail.Creator?.Id == this._accountId)
                    {
                        this.DeleteMemberCommand.IsVisible = true;
                        this.AddMemberCommand.IsVisible = true;
                        this.GroupMemberListViewModel.AddButtons();
                        return;
                    }
                }
                this.DeleteMemberCommand.IsVisible = false;
                this.AddMemberCommand.IsVisible = false;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GroupInfoPageViewModel-SetMemberCommandsVisibility -error :{ex} ");
            }
        }

        /// <summary>
        /// Arguments other than a GroupMemberViewModel, including null, are ignored.
        /// </summary>
        private void ShowProfileView(object args)
        {
            var memberContext = args as GroupMemberViewModel;
            if (memberContext != null)
            {
                var contactProfilePageViewModel = new ContactProfilePageViewModel(memberContext.MemberId, memberContext.DisplayName, memberContext.Icon, false, null);
                this._uiManager.ShowPageAsync<IContactProfilePageViewModel>(contactProfilePageViewModel);
            }

        }

        private void OnDeleteMember(object o)
        {
            // The delete page reads members from the group manager's cache, not from this page's
            // member list.
            var deleteGroupMemberPageViewModel=new DeleteGroupMemberPageViewModel(this._groupId);
            this._uiManager.ShowPageAsync<IDeleteGroupMemberPageViewModel>(deleteGroupMemberPageViewModel, false, false);
        }


        private void OnGroupMembersCollectionChanged(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.OnPropertyChanged(() => this.GroupSummary);
        }



        private async void OnApplyGroup(object obj)
        {
            await
                _uiManager.ShowPageAsync<IApplyFriendPageViewModel>(
                    new ApplyFriendPageViewModel(this._groupId, true, this.GroupName), false, false);
        }
        protected override async void OnAddMember(object o)
        {
            await this._uiManager.ShowPageAsync<IAddGroupMemberPageViewModel>(
                new AddGroupMemberPageViewModel(this._groupId), false, false);
        }
        /// <summary>
        /// Chat messages are removed only after the user confirms and only while the group is still
        /// among the user's groups.
        /// </summary>
        protected override async void OnClearChatMessages(object obj)
        {
            if (MessageBoxResult.OK == await _uiManager.ShowMessageBoxAsync("Prompt",
                                            "ConfirmClearChatMessage", MessageBoxButtonEnum.OkCancel))
            {
                if (_groupManager.Groups.FirstOrDefault(m => m.Id == _groupId) != null)
                {
                    AppManager.Instance.GetManager<IMessageManager>()
                   .RemoveChatTable(this._groupId, false);
                }
               
            }
        }
        /// <summary>
        /// The creator dismisses the whole group, while any other member only leaves it; a detail
        /// without a creator counts as not the creator. With no loaded detail, confirming does
        /// nothing.
        /// </summary>
        protected override async void OnDeleteFriend(object obj)
        {
            if (MessageBoxResult.OK == await _uiManager.ShowMessageBoxAsync("Prompt",
                                             "ConfirmExitGroupMessage",
                                            MessageBoxButtonEnum.OkCancel))
            {
                var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();

                if (this._groupDetail != null)
                {
                    this.IsBusy = true;
                    if (this._groupDetail.Creator?.Id == localDataManager.AccountId)
                    {
                        await this._groupManager.DismissGroupAsync(this._groupId);
                    }
                    else
                    {
                        await this._groupManager.ExitGroupAsync(this._groupId);
                    }
                    this.IsBusy = false;
                    // The page closes after whichever group call was made returns.
                    this.OnClosedRequest();

                }
            }
        }

        /// <summary>
        /// Without a loaded detail nothing happens; any open chat table page is hidden before the
        /// group chat page is shown.
        /// </summary>
        protected override async void OnSendMessage(object obj)
        {
            var messageManager = AppManager.Instance.GetManager<IMessageManager>();
            if (this._groupDetail != null)
            {
                var chatTable = messageManager.CreateGroupChat(this._groupDetail);
                var groupInfoModel =
                           _uiManager.GetPageViewModel<IChatTablePageViewModel>() as ChatTablePageViewModel;

                if (groupInfoModel != null)
                {
                    groupInfoModel.IsVisible = false;
                }
                await ChatTablePageCreator.ShowChatTablePage(chatTable);
            }
        }

        /// <summary>
        /// Detaches both handlers and disposes the member list before the base close, so the closed
        /// page stops reacting to group and member changes.
        /// </summary>
        protected override void OnClosedRequest()
        {
            this.GroupMemberListViewModel.GroupMembers.CollectionChanged -= this.OnGroupMembersCollectionChanged;
            this._groupManager.AddressCollectionChanged -= this.GroupCollectionChanged;
            this.GroupMemberListViewModel.Dispose();

            base.OnClosedRequest();
        }

        protected override void DoDispose()
        {
            this.GroupMemberListViewModel.Dispose();
            base.DoDispose();
        }

    }



}
