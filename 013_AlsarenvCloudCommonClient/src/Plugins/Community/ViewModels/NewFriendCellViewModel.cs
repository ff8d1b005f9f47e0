/*
 * Represents one pending friend request or group-join request as a row in the new-friends list.
 * The constructor copies the request's sender, message, avatar and status into display properties.
 * For an unhandled request it also starts a background check that marks the request accepted if
 * the sender is already a contact or group member. Accept sends the acceptance through the
 * contacts or group manager and raises HandleApplyInfo with true before the call and false after
 * it. If the acceptance is not a success, the row is removed from the open new-friends page.
 * Tapping the row opens the sender's profile.
 */
using System;
using System.Linq;
using Alsaren.vCloud.Common.Client.Common.Enums;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class NewFriendCellViewModel : ContactBaseViewModel, INewFriendCellViewModel
    {
        /// <summary>
        /// The wrapped request; SyncApplyInfo and AddCommandExecute change its ApplyStatus and then
        /// store it or delete it from local data.
        /// </summary>
        private readonly ApplyInfoBase _applyInfo;
        /// <summary>
        /// Raised in pairs around each accept call, true before the await and false after it; the
        /// page maps this onto IsBusy.
        /// </summary>
        public event EventHandler<bool> HandleApplyInfo;

        public ButtonCommand TouchCommand { get; }
        public string SenderId { get; }
        /// <summary>
        /// Set only for group-join requests and left null for friend requests;
        /// NewFriendsPageViewModel.AddFriends uses this to tell the two kinds apart.
        /// </summary>
        public string GroupId { get; }
        public bool IsNearlyApplyFriends { get;  }

        public NewFriendCellViewModel(ApplyInfoBase applyInfo): base("Accept")
        {
            _applyInfo = applyInfo;
            if (applyInfo is LocalApplyJoinGroupInfo info)
            {
                GroupId = info.GroupId;
            }
            IsNearlyApplyFriends = IsNearlyApplys(applyInfo.CreateTime);
            SenderId = applyInfo.SenderId; 
            DisplayName = applyInfo.SenderName;
            SetUserAvatar(applyInfo.SmallAvatar);
            Summary = applyInfo.RequestMessage;
            HasBeenAdded = applyInfo.ApplyStatus == ApplyStatus.Accept;
            TouchCommand = new ButtonCommand(OnTouchCommandExecute);
            // Only unhandled requests are checked against current contacts and groups; accepted or
            // rejected ones keep their stored status.
            if (applyInfo.ApplyStatus == ApplyStatus.Unhandle)
            {
               // SyncApplyInfo is async void, so the constructor returns before the group lookup
               // finishes, and HasBeenAdded may become true later.
               SyncApplyInfo();
            }
        }

        /// <summary>
        /// Catches up with a request that took effect elsewhere: a friend request counts as
        /// accepted when the sender's id is in the contact list, and a group request when the
        /// fetched group lists the sender as a member. Exceptions are logged here because nothing
        /// awaits this method.
        /// </summary>
        private async void SyncApplyInfo()
        {
            try
            {
                var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
                if (_applyInfo is LocalApplyFriendInfo info)
                {
                    var user = AppManager.Instance
                        .GetManager<IContactsManager>().ContactsAddresses
                        .FirstOrDefault(x => x.Id == info.SenderId);
                    if (user != null)
                    {
                        info.ApplyStatus = ApplyStatus.Accept;
                        localDataManager.Store(info);
                        HasBeenAdded = true;
                    }
                }
                if (_applyInfo is LocalApplyJoinGroupInfo localGroup)
                {
                    var group = await AppManager.Instance.GetManager<IGroupManager>().GetGroupDetailAsync(localGroup.GroupId);
                    // A null group, or one that doesn't contain the sender, leaves the request
                    // unhandled.
                    if (group != null && group.Members.FirstOrDefault(x => x.MemberId == localGroup.SenderId) != null)
                    {
                        localGroup.ApplyStatus = ApplyStatus.Accept;
                        localDataManager.Store(localGroup);
                        HasBeenAdded = true;
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.WriteLineError($"SyncApplyFriendInfo failed {exception}");
            }
        }
        private void OnTouchCommandExecute(object obj)
        {
            UiManager.ShowPageAsync<IContactProfilePageViewModel>(
                new ContactProfilePageViewModel(_applyInfo.SenderId, DisplayName, Avatar, false));
        }
        /// <summary>
        /// Does nothing once HasBeenAdded is true, so a second tap on an accepted row sends
        /// nothing.
        /// </summary>
        protected override async void AddCommandExecute(object obj)
        {
            try
            {
                if (!HasBeenAdded)
                {
                    // Stays false unless one of the two accept calls succeeds. Any other
                    // ApplyInfoBase kind therefore leads to the row being removed below.
                    var result = false;
                    if (_applyInfo is LocalApplyFriendInfo localApplyFriendInfo)
                    {
                        OnHandleApplyInfo(true);
                        var acceptResult = await ContactsManager.AcceptBeFriendAsync(localApplyFriendInfo);
                        result = acceptResult == AcceptApplyEnum.Success;
                        OnHandleApplyInfo(false);
                        // A definite refusal marks the request rejected, deletes the stored copy
                        // and leaves result false, so the row is also removed below.
                        if (acceptResult == AcceptApplyEnum.Failed)
                        {
                            var localDataManager = AppManager
                                .Instance.GetManager<ILocalDataManager>();
                            localApplyFriendInfo.ApplyStatus = ApplyStatus.Reject;
                            localDataManager.Delete<LocalApplyFriendInfo>(localApplyFriendInfo.Id);
                            UiManager.ShowHintMessage("AcceptApplyFriendFailed");
                        }
                        else if (acceptResult == AcceptApplyEnum.Error)
                        {
                            // A network error returns before the removal, leaving the row and
                            // HasBeenAdded unchanged so the user can try again.
                            UiManager.ShowHintMessage("NetworkDisconnection");
                            return;
                        }

                    }
                    if (_applyInfo is LocalApplyJoinGroupInfo localGroup)
                    {
                        OnHandleApplyInfo(true);
                        result = await GroupManager.AcceptJoinIntoGroupAsync(localGroup);
                        OnHandleApplyInfo(false);
                        if (!result)
                        {
                            var localDataManager = AppManager
                                .Instance.GetManager<ILocalDataManager>();
                            localGroup.ApplyStatus = ApplyStatus.Reject;
                            localDataManager.Delete<LocalApplyJoinGroupInfo>(localGroup.Id);
                            UiManager.ShowHintMessage("AcceptApplyGroupFailed");
                        }
                    }
                    // The row is removed only when the current page is the new-friends page that
                    // holds it.
                    if (!result)
                    {
                        if (UiManager.CurrentPage.ViewModel is NewFriendsPageViewModel pageViewModel)
                        {
                            pageViewModel.AllApplyFriends.Remove(this);
                        }
                    }
                    HasBeenAdded = result;
                }

            }
            catch (Exception exception)
            {
                Logger.WriteLineError($"Accept friend error:{exception}");
            }
        }

        private void OnHandleApplyInfo(bool result)
        {
            HandleApplyInfo?.Invoke(this, result);
        }

        /// <summary>
        /// Takes the absolute gap between createTime and the local clock, so a future time counts
        /// the same as a past one. Only whole days are compared: a gap of 3 days 23 hours gives
        /// Days = 3 and returns true, and a gap of 4 days 1 hour returns false.
        /// </summary>
        private bool IsNearlyApplys(DateTime createTime)
        {
            var createT = new TimeSpan(createTime.Ticks);
            var nowT = new TimeSpan(DateTime.Now.Ticks);
            var subTime = createT.Subtract(nowT).Duration();
            return subTime.Days <= 3;
        }
    }
}
