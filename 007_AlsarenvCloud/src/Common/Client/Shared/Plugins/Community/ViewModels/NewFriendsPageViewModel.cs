/*
 * Builds the list of pending friend requests and group-join requests for the new-friends page. On
 * construction it subscribes to live request events and starts a background task. That task loads
 * stored requests from the contacts and group managers, wraps each in a cell view model and adds
 * it through the main dispatcher. Live events create cells directly. Every addition goes through
 * AddFriends, which drops duplicates: group requests by group and sender, friend requests by
 * sender alone. HasNewFriends turns true once any request is loaded or received, and each cell's
 * HandleApplyInfo event drives the page's busy flag.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels
{
    class NewFriendsPageViewModel : BasePageViewModel, INewFriendsPageViewModel
    {
        #region Fields

        private readonly IContactsManager _contactsManager;
        private readonly IGroupManager _groupManager;
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// Filled only by the background load with stored requests; requests arriving through live
        /// events are not added here.
        /// </summary>
        readonly List< ApplyInfoBase> _applyInfoList;

        #endregion

        #region Properties

        private bool _hasNewFriends;

        public bool HasNewFriends
        {
            get => _hasNewFriends;
            set
            {
                if (_hasNewFriends == value) return;
                _hasNewFriends = value;
                OnPropertyChanged(nameof(HasNewFriends));
            }
        }

        public ICommand AddContactsCommand { get; }

        #endregion
     public NewFriendsPageViewModel()
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _contactsManager = AppManager.Instance.GetManager<IContactsManager>();
            _groupManager = AppManager.Instance.GetManager<IGroupManager>();
            AddContactsCommand = new ButtonCommand(AddContactsExecute,""); 

            this.AllApplyFriends = new ObservableCollection<INewFriendCellViewModel>();
          
            _applyInfoList = new List< ApplyInfoBase>();

            
            // The events are subscribed before the background load starts, so a live request can
            // reach the list first; AddFriends then rejects any later cell with the same key.
            _contactsManager.ApplyBeFriendReceived+= OnApplyBeFriendReceived;
            _groupManager.JoinInGroupReceived+= JoinInGroupReceived;
            GetApplyFriendsList();

        }


        protected override void DoDispose()
        {
            _contactsManager.ApplyBeFriendReceived -= OnApplyBeFriendReceived;
            _groupManager.JoinInGroupReceived -= JoinInGroupReceived;
            foreach (var item in AllApplyFriends)
            {
                item.HandleApplyInfo-= OnHandleApplyInfo;
            }

            base.DoDispose();
        }



        #region INewFriendsPageViewModel Members

        public ObservableCollection<INewFriendCellViewModel> AllApplyFriends { get; }

        #endregion


        ///  获取所有群聊申请和个人添加好友 的申请数据
        private void GetApplyFriendsList()
        {
            // Runs off the calling thread, so the list may still be empty right after
            // construction; a null result from either manager counts as no requests.
            Task.Run(() =>
            {
                var applyFriendList = _contactsManager.GetAllApplyBeFriendInfoes()?.ToList();
                var applyGroupList = _groupManager.GetAllApplyJoinGroupInfInfoes()?.ToList();
                if (applyFriendList != null && applyFriendList.Any())
                {
                    _applyInfoList.AddRange(applyFriendList);
                }

                if (applyGroupList != null && applyGroupList.Any())
                {
                    _applyInfoList.AddRange(applyGroupList);
                }

                // HasNewFriends is set from the background thread, and only after DivideData has
                // dispatched every cell.
                if (_applyInfoList.Any())
                {
                    DivideData();
                    HasNewFriends = true;
                }


            });
        }

        private void DivideData()
        {
            foreach (var item in _applyInfoList)
            {
                var friendViewModel = new NewFriendCellViewModel(item);
                friendViewModel.HandleApplyInfo+= OnHandleApplyInfo;
                // Each cell is added through the main dispatcher because this loop runs on the
                // background task, while the observable collection is changed on the main thread.
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    AddFriends(friendViewModel);

                });
            }

           
          

        }

        /// <summary>
        /// The bool a cell reports is used directly as the page's busy flag.
        /// </summary>
        private void OnHandleApplyInfo(object sender, bool result)
        {
            this.IsBusy = result;

        }

        ///将好友添加到列表中，群申请时不能添加两个一样的人
        private void AddFriends(INewFriendCellViewModel friend)
        {
            ///如果是群申请，那么我们需要再添加之前进行判断列表中是否已经包含另外一个已经添加或者处理了的状态了
            if (friend.GroupId != null)
            {
                // Example: if a cell for group G from sender S is already listed, a second G/S
                // request is dropped, while S's request for another group is added.
                if (!AllApplyFriends.Any(f => f.GroupId != null &&
                                              f.GroupId == friend.GroupId &&
                                              f.SenderId == friend.SenderId))
                {
                    AllApplyFriends.Add(friend);
                }

                return;
            }

            // A friend request is matched on sender among friend cells only, so an existing group
            // request from that sender does not block a new friend cell.
            if (!AllApplyFriends.Any(f => f.GroupId == null && f.SenderId == friend.SenderId))
            {
                AllApplyFriends.Add(friend);
            }
        }


        /// <summary>
        /// 接收到别人的添加请求
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnApplyBeFriendReceived(object sender, ApplyBeFriendEventArgs e)
        {
            // A live friend request gets a new record marked unhandled and stamped with the local
            // time; the event's apply id is only logged.
            var applyInfoData = new LocalApplyFriendInfo
            {
                SenderId = e.SenderId,
                SenderName = e.SenderName,
                SmallAvatar = e.SenderSmallAvatar,
                RequestMessage = e.ApplyMessage,
                ApplyStatus = ApplyStatus.Unhandle,
                CreateTime = System.DateTime.Now,
            };
            Logger.WriteLineInfo(
                $"create new friend cell view model (SenderName:{e.SenderName},SenderId:{e.SenderId},AppllyId:{e.AppllyId}");
            var newFriendCellViewModel = new NewFriendCellViewModel(applyInfoData);
            AddFriends(newFriendCellViewModel);
            HasNewFriends = true;
        }


        private void JoinInGroupReceived(object sender, ApplyJoinInGroupEventArgs e)
        {
            // Built like a live friend request but carrying the group id, which makes AddFriends
            // treat it as a group request.
            var applyInfoGroupData = new LocalApplyJoinGroupInfo
            {
                GroupId = e.GroupId,
                SenderId = e.SenderId,
                SenderName = e.SenderName,
                SmallAvatar = e.SenderSmallAvatar,
                RequestMessage = e.ApplyMessage,
                ApplyStatus = ApplyStatus.Unhandle,
                CreateTime = System.DateTime.Now,
            };

            var newFriendCellViewModel = new NewFriendCellViewModel(applyInfoGroupData);
            AddFriends(newFriendCellViewModel);
            HasNewFriends = true;


        }

        /// <summary>
        /// Opens the contacts list page; the command argument is ignored.
        /// </summary>
        private async void AddContactsExecute(object obj)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            await uiManager.ShowPageAsync<IContactsListPageViewModel>();
        }

    }
}
