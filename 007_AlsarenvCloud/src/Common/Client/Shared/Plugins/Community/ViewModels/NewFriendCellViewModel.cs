/*
 * Backs one row in a list of incoming friend or group-join requests, built from an ApplyInfoBase
 * record. If the request is still unhandled, it checks in the background whether the sender is
 * already a contact or group member. If so, it marks and stores the request as accepted. Touching
 * the row opens the sender's profile. The add command accepts through the contacts or group
 * manager, raising HandleApplyInfo around the call, and drops the row from the requests page when
 * acceptance fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Enums;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels
{
    public class NewFriendCellViewModel : ContactBaseViewModel, INewFriendCellViewModel
    {
        /// <summary>
        /// The request record backing this row; SyncApplyInfo and AddCommandExecute change its
        /// ApplyStatus and store or delete it locally.
        /// </summary>
        private readonly ApplyInfoBase _applyInfo;

        public ButtonCommand TouchCommand { get; }
        public string SenderId { get; }
        public string GroupId { get; }

        /// <summary>
        /// Raised with true just before an accept call starts and with false once it returns, so
        /// listeners can show and hide a busy state.
        /// </summary>
        public event EventHandler<bool> HandleApplyInfo;
        /// <summary>
        /// True when the request's creation time is within the window tested by IsNearlyApplys, in
        /// either direction from now.
        /// </summary>
        public bool IsNearlyApplyFriends { get; }

        public NewFriendCellViewModel(ApplyInfoBase applyInfo)
            : base("Accept")
        {
            _applyInfo = applyInfo;
            // GroupId is only filled for join-group requests and stays null for friend requests.
            if (applyInfo is LocalApplyJoinGroupInfo joinGroupInfo)
            {
                GroupId = joinGroupInfo.GroupId;
            }

            IsNearlyApplyFriends = IsNearlyApplys(applyInfo.CreateTime);
            SenderId = applyInfo.SenderId;
            DisplayName = applyInfo.SenderName;
            SetUserAvatar(applyInfo.SmallAvatar);
            Summary = applyInfo.RequestMessage;
            HasBeenAdded = applyInfo.ApplyStatus == ApplyStatus.Accept;
            TouchCommand = new ButtonCommand(OnTouchCommandExecute);
            // Only unhandled requests are reconciled. The async void call lets the constructor
            // return at once, so HasBeenAdded may turn true after construction.
            if (applyInfo.ApplyStatus == ApplyStatus.Unhandle)
            {
                SyncApplyInfo();
            }
        }

        private async void SyncApplyInfo()
        {
            try
            {
                var dataManager = AppManager.Instance.GetManager<ILocalDataManager>();
                if (_applyInfo is LocalApplyFriendInfo localApplyFriend)
                {
                    var contactsManager = AppManager.Instance.GetManager<IContactsManager>();
                    var contacts = contactsManager.ContactsAddresses;
                    // A sender already in the contact list means the request was accepted
                    // elsewhere, so the stored status is corrected to Accept.
                    if (contacts.FirstOrDefault(x => x.Id == localApplyFriend.SenderId) != null)
                    {
                        localApplyFriend.ApplyStatus = ApplyStatus.Accept;
                        dataManager.Store(localApplyFriend);
                        HasBeenAdded = true;
                    }
                }

                if (_applyInfo is LocalApplyJoinGroupInfo localGroup)
                {
                    var groupManager = AppManager.Instance.GetManager<IGroupManager>();
                    var groupDetail = await groupManager.GetGroupDetailAsync(localGroup.GroupId);
                    // With no group detail, the status is left as it was.
                    if (groupDetail != null)
                    {
                        if (groupDetail.Members.FirstOrDefault(x => x.MemberId == localGroup.SenderId) != null)
                        {
                            localGroup.ApplyStatus = ApplyStatus.Accept;
                            dataManager.Store(localGroup);
                            HasBeenAdded = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"SyncApplyFriendInfo failed {e}");
            }
        }

        private void OnTouchCommandExecute(object obj)
        {
            UiManager.ShowPageAsync<IContactProfilePageViewModel>(new ContactProfilePageViewModel(_applyInfo.SenderId,
                DisplayName, Avatar));
        }

        /// <summary>
        /// Does nothing once HasBeenAdded is true. Errors are logged rather than thrown because the
        /// method is async void.
        /// </summary>
        protected override async void AddCommandExecute(object obj)
        {
            try
            {
                if (!HasBeenAdded)
                {
                    bool isSuccess = false;
                    if (_applyInfo is LocalApplyFriendInfo localApplyFriendInfo)
                    {
                        OnHandleApplyInfo(true);
                        var acceptApply = await ContactsManager.AcceptBeFriendAsync(localApplyFriendInfo);
                        isSuccess = acceptApply == AcceptApplyEnum.Success;
                        OnHandleApplyInfo(false);

                        // On Failed, the record is marked Reject and deleted from local storage.
                        // isSuccess stays false, so the row is also removed below.
                        if (acceptApply == AcceptApplyEnum.Failed)
                        {
                            var dataManager = AppManager.Instance.GetManager<ILocalDataManager>();
                            localApplyFriendInfo.ApplyStatus = ApplyStatus.Reject;
                            dataManager.Delete<LocalApplyFriendInfo>(localApplyFriendInfo.Id);
                            UiManager.ShowHintMessage("AcceptApplyFriendFailed");
                        }
                        else if (acceptApply == AcceptApplyEnum.Error)
                        {
                            // On Error the method returns early, leaving the record, the row and
                            // HasBeenAdded unchanged so the user can try again.
                            UiManager.ShowHintMessage("NetworkDisconnection");
                            return;
                        }
                    }

                    if (_applyInfo is LocalApplyJoinGroupInfo localGroup)
                    {
                        OnHandleApplyInfo(true);
                        isSuccess = await GroupManager.AcceptJoinIntoGroupAsync(localGroup);
                        OnHandleApplyInfo(false);

                        // A failed group accept gets the same local cleanup as a failed friend
                        // accept.
                        if (!isSuccess)
                        {
                            var dataManager = AppManager.Instance.GetManager<ILocalDataManager>();
                            localGroup.ApplyStatus = ApplyStatus.Reject;
                            dataManager.Delete<LocalApplyJoinGroupInfo>(localGroup.Id);
                            UiManager.ShowHintMessage("AcceptApplyGroupFailed");
                        }
                    }

                    if (!isSuccess)
                    {
                        // The row is removed only while the requests page is the current page;
                        // otherwise it remains in whatever list holds it.
                        if (UiManager.CurrentPage.ViewModel is NewFriendsPageViewModel pageViewModel)
                            pageViewModel.AllApplyFriends.Remove(this);
                    }

                    HasBeenAdded = isSuccess;
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Accept friend error:{e}");
            }
        }

        private void OnHandleApplyInfo(bool result)
        {
            HandleApplyInfo?.Invoke(this, result);
        }

        /// <summary>
        /// Compares raw tick counts, so DateTimeKind is ignored. Duration makes the gap absolute,
        /// and Days truncates it to whole days. For example, 3 days 23 hours gives Days = 3 and
        /// returns true, while exactly 4 days returns false.
        /// </summary>
        private bool IsNearlyApplys(DateTime createTime)
        {
            TimeSpan ts1 = new TimeSpan(createTime.Ticks);
            TimeSpan ts2 = new TimeSpan(DateTime.Now.Ticks);
            TimeSpan ts = ts1.Subtract(ts2).Duration();
            return ts.Days <= 3;
        }
    }
}
