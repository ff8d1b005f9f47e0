/*
 * Keeps the page's list of pending friend and group-join requests. The constructor subscribes to
 * incoming-request events and loads stored requests on a worker thread, wrapping each one in a
 * NewFriendCellViewModel. Every row passes through AddFriends, which drops duplicates and adds to
 * the collection on the main dispatcher. Rows built from stored requests have their
 * HandleApplyInfo wired to IsBusy. Disposal unhooks the manager events and each row's handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using System.Threading.Tasks;
using ApplyStatus = Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.ApplyStatus;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class NewFriendsPageViewModel : BasePageViewModel, INewFriendsPageViewModel
    {
        private readonly IContactsManager _contactsManager;
        private readonly IGroupManager _groupManager;
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// Filled once by the worker in GetApplyFriendsList and read only by DivideData; requests
        /// arriving live go straight to AddFriends.
        /// </summary>
        private readonly List<ApplyInfoBase> _applyInfoList;
        public ObservableCollection<INewFriendCellViewModel> AllApplyFriends { get; }

        private bool _hasNewFriends;
        public bool HasNewFriends
        {
            get => _hasNewFriends;
            set
            {
                // Skips the notification when the value doesn't change.
                if (_hasNewFriends==value)
                {
                    return;
                }
                _hasNewFriends = value;
                OnPropertyChanged("HasNewFriends");
            }
        }
        public ICommand AddContactsCommand { get; }
        public NewFriendsPageViewModel()
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _contactsManager = AppManager.Instance.GetManager<IContactsManager>();
            _groupManager = AppManager.Instance.GetManager<IGroupManager>();

            AddContactsCommand = new ButtonCommand(AddContactsExecute);
            AllApplyFriends = new ObservableCollection<INewFriendCellViewModel>();
            _applyInfoList = new List<ApplyInfoBase>();
            // Both subscriptions are made before the stored requests start loading, so a request
            // that arrives during the load is still added; AddFriends drops it if the load also
            // adds it.
            _contactsManager.ApplyBeFriendReceived += OnApplyBeFriendReceived;
            _groupManager.JoinInGroupReceived += JoinInGroupReceived;
            GetApplyFriendsList();
        }
        protected override void DoDispose()
        {
            _contactsManager.ApplyBeFriendReceived -= OnApplyBeFriendReceived;
            _groupManager.JoinInGroupReceived -= JoinInGroupReceived;
            // Removes the busy-state handler from every row still in the list before the base
            // disposal runs.
            foreach (var friend in AllApplyFriends)
            {
                friend.HandleApplyInfo -= OnHandleApplyInfo;
            }
            base.DoDispose();
        }

        private void GetApplyFriendsList()
        {
            // Runs in the background and is not awaited: the manager reads and cell construction
            // stay off the UI thread, and HasNewFriends is set from the worker.
            Task.Run(() =>
            {
                // The null-conditional ToList lets either manager return null, which is treated
                // like an empty list.
                var applyInfoList = _contactsManager.GetAllApplyBeFriendInfoes()?.ToList();
                var groupApplyInfoList = _groupManager.GetAllApplyJoinGroupInfInfoes()?.ToList();
                if (applyInfoList != null && applyInfoList.Any())
                {
                    _applyInfoList.AddRange(applyInfoList);
                }
                if (groupApplyInfoList != null && groupApplyInfoList.Any())
                {
                    _applyInfoList.AddRange(groupApplyInfoList);
                }
                if (_applyInfoList.Any())
                {
                    DivideData();
                    HasNewFriends = true;
                }
            });
        }
        private void DivideData()
        {
            foreach (var apply in _applyInfoList)
            {
                // The cell is built on the worker thread, so any SyncApplyInfo check it starts
                // begins there too.
                var viewmodel = new NewFriendCellViewModel(apply);
                viewmodel.HandleApplyInfo+=OnHandleApplyInfo;
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    AddFriends(viewmodel);
                });
            }
        }

        /// <summary>
        /// IsBusy follows the true/false pair a row raises around its accept call.
        /// </summary>
        private void OnHandleApplyInfo(object sender, bool result)
        {
            IsBusy = result;
        }

        /// <summary>
        /// Skips duplicates: group rows are matched by group and sender, friend rows by sender
        /// among friend rows, so a second friend request from the same person is dropped while
        /// a group request from them does not hide it.
        /// </summary>
        private void AddFriends(INewFriendCellViewModel friend)
        {
            if (friend.GroupId != null)
            {
                // For example, with a row for group G1 from sender S already present, a new G1
                // request from S is dropped, while a G2 request from S is added.
                if (!AllApplyFriends.Any(f =>f.GroupId!=null && f.GroupId == friend.GroupId&&f.SenderId==friend.SenderId))
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                        {
                            AllApplyFriends.Add(friend);
                    });
                }
            }
            else
            {
                if (!AllApplyFriends.Any(f => f.GroupId == null && f.SenderId == friend.SenderId))
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        AllApplyFriends.Add(friend);
                    });
                }
            }
        }

        /// <summary>
        /// Turns a live friend request into a stored-style record timestamped now. Its Unhandle
        /// status makes the cell's constructor run the contact check.
        /// </summary>
        private void OnApplyBeFriendReceived(object sender, ApplyBeFriendEventArgs e)
        {
            var applyInfo = new LocalApplyFriendInfo()
            {
                Id = e.AppllyId,
                SenderId = e.SenderId,
                SenderName = e.SenderName,
                SmallAvatar = e.SenderSmallAvatar,
                RequestMessage = e.ApplyMessage,
                ApplyStatus = ApplyStatus.Unhandle,
                CreateTime = DateTime.Now
            };
            Logger.WriteLineInfo("create new friend cell view model (SenderName:" + e.SenderName 
                + ",SenderId:" + e.SenderId +",AppllyId:"+ e.AppllyId);
            // A cell created here is not subscribed to HandleApplyInfo, so accepting from it
            // doesn't change IsBusy.
            AddFriends(new NewFriendCellViewModel(applyInfo));
            HasNewFriends = true;
        }

        /// <summary>
        /// The group variant of the same path; no Id is copied from the event, unlike the friend
        /// path.
        /// </summary>
        private void JoinInGroupReceived(object sender, ApplyJoinInGroupEventArgs e)
        {
            var applyInfo = new LocalApplyJoinGroupInfo()
            {
                GroupId = e.GroupId,
                SenderId = e.SenderId,
                SenderName = e.SenderName,
                SmallAvatar = e.SenderSmallAvatar,
                RequestMessage = e.ApplyMessage,
                ApplyStatus = ApplyStatus.Unhandle,
                CreateTime = DateTime.Now
            };
            AddFriends(new NewFriendCellViewModel(applyInfo));
            HasNewFriends = true;
        }
        /// <summary>
        /// Opens the contact list page with a null argument.
        /// </summary>
        private async void AddContactsExecute(object obj)
        {
            await AppManager.Instance.GetManager<IUIManager>()
                .ShowPageAsync<IContactsListPageViewModel>(null);
        }
    }
}
