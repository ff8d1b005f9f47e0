/*
 * Manages contacts and groups for one signed-in account over a ClientLeaf connection. It turns
 * server push notifications into .NET events, and it wraps request/response calls for searching
 * users and groups, applying to and accepting friends or groups, and creating, changing, leaving
 * or dismissing groups. Initialize stores the account id and subscribes OnMessageArrived; it must
 * run before any request method, because each one sends through _clientLeaf, and Dispose undoes
 * both. Requests are mostly taken from MessagePool inside a using block and sent with a 10000
 * timeout, and each reply is checked against several Convert calls in a fixed order. Live apply
 * notifications and stored system messages both look up the sender synchronously and end in the
 * same event raisers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Enums;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Account;
using Alsaren.vCloud.Protocol.Messages.Client.AddressBook;
using Alsaren.vCloud.Protocol.Messages.Client.Chat;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    /// <summary>
    /// Holds no cached contact or group data: every query goes to the server, and every
    /// notification is turned straight into an event. The only state is the account id and the
    /// leaf, which are set by Initialize and cleared by Dispose.
    /// </summary>
    public class Community : ICommunity
    {
        /// <summary>
        /// Id of the signed-in account. It is sent as the sender, creator, requester or leaving
        /// member in outgoing requests, and delete-friend notifications that name this id are
        /// ignored.
        /// </summary>
        private string _accountId;
        /// <summary>
        /// Connection used for every Send and SendAsync call and for the MessageArrived
        /// subscription; it is null before Initialize and after Dispose.
        /// </summary>
        private ClientLeaf _clientLeaf;

        /// <summary>
        /// LoadAllAddresses raises this event only when at least one user entry came back.
        /// </summary>
        public event EventHandler<IList<LocalUserAddress>>ContactsLoaded;
        /// <summary>
        /// Unlike ContactsLoaded, LoadAllAddresses raises this event even when the list is empty,
        /// so subscribers can clear stale groups.
        /// </summary>
        public event EventHandler<IList<LocalGroupAddress>>GroupsLoaded;
        /// <summary>
        /// Raised both for live friend-apply notifications and for friend applies replayed from
        /// stored system messages.
        /// </summary>
        public event EventHandler<ApplyBeFriendEventArgs>ApplyBeFriendReceived; 
        public event EventHandler<ApplyJoinInGroupEventArgs>ApplyJoinInGroupReceived;
        /// <summary>
        /// The string argument is the id of the friend named in the delete notification.
        /// </summary>
        public event EventHandler<string> DeleteFriendReceived;
        public event EventHandler<LocalUserAddress> CreateFriendshipReceived;
        /// <summary>
        /// Shared by conversation-member-removed and table-member-removed notifications; for the
        /// table case, the table id is passed as the group id.
        /// </summary>
        public event EventHandler<GroupMemberRemovedArgs>GroupMemberRemoved;
        public event EventHandler<LocalGroupAddress>JoinGroupAllowed;
        public event EventHandler<LocalGroupAddress>GroupCreated;
        /// <summary>
        /// The string argument is the id of the dismissed group, taken straight from the
        /// notification.
        /// </summary>
        public event EventHandler<string> GroupDismissed;

        /// <summary>
        /// Must be called once before any other member, because every request dereferences
        /// _clientLeaf. Calling it twice on the same leaf would subscribe OnMessageArrived twice,
        /// and each notification would then be handled twice.
        /// </summary>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _accountId = accountId;
            _clientLeaf = clientLeaf;
            // From here on, every pushed message runs through OnMessageArrived on whatever thread
            // the leaf raises it.
            _clientLeaf.MessageArrived += OnMessageArrived;
        }
 

        /// <summary>
        /// Tries each known notification type in turn through its Convert method, and a null result
        /// skips that block. Each matched block replies CCR.OK first, so the server gets its
        /// acknowledgement before this client does any further lookup, even when the lookup later
        /// fails. Some blocks make blocking Send calls back to the server from inside this handler
        /// (the friend-apply and join-apply sender lookups, BeFriends detail, group-created
        /// address).
        /// </summary>
        private void OnMessageArrived(object sender, MessageArrivedEventArgs e)
        {
            ApplyFriendNotification applyFriendNotification = ApplyFriendNotification.Convert(e.Message);
            if (applyFriendNotification != null)
            {
                Logger.WriteLineInfo("Begin Community.OnMessageArrived: Apply Friend(ApplyId:" + applyFriendNotification.ApplyId + ")senderId:" + applyFriendNotification.SenderId + "message:" +
                    applyFriendNotification.Message);
                // The acknowledgement is sent before the sender lookup, so if
                // GetUserAddressMessage returns null, the apply is acknowledged but no
                // ApplyBeFriendReceived event is raised.
                e.Reply(CCR.OK);
                string applyId = applyFriendNotification.ApplyId;
                string sendId = applyFriendNotification.SenderId;
                string message = applyFriendNotification.Message;
                // Blocking lookup of the applicant's name and small avatar, which the notification
                // itself does not carry.
                UserAddressMessage userAddress = GetUserAddressMessage(sendId);
                if (userAddress != null)
                {
                    string name = userAddress.Name;
                    byte[] smallHeadImage = userAddress.SmallHeadImage;
                    OnFriendApplied(new ApplyBeFriendEventArgs(applyId, sendId, name, smallHeadImage, message));
                }

                Logger.WriteLineInfo("End Community.OnMessageArrived: Apply Friend");
            }

            ApplyJoinGroupNotification applyJoinGroupNotification =
                ApplyJoinGroupNotification.Convert(e.Message);
            if (applyJoinGroupNotification != null)
            {
                // Same pattern as the friend apply: acknowledge first, then look up the sender,
                // and raise ApplyJoinInGroupReceived only when the lookup succeeds.
                e.Reply(CCR.OK);
                string applyId = applyJoinGroupNotification.ApplyId;
                string sendId = applyJoinGroupNotification.SenderId;
                string message = applyJoinGroupNotification.Message;
                UserAddressMessage userAddresssage = GetUserAddressMessage(sendId);
                if (userAddresssage != null)
                {
                    string name = userAddresssage.Name;
                    byte[] smallHeadImage = userAddresssage.SmallHeadImage;
                    OnJoinGroupApplied(new ApplyJoinInGroupEventArgs(applyJoinGroupNotification.GroupId, applyId,
                        sendId, name, smallHeadImage, message));
                }
            }

            DeleteFriendNotification deleteFriendNotification =
               DeleteFriendNotification.Convert(e.Message);
            if (deleteFriendNotification != null)
            {
                e.Reply(CCR.OK);
                var friendId = deleteFriendNotification.FriendId;
                // A notification that names this account's own id is acknowledged but not
                // forwarded.
                if (!string.Equals(friendId, _accountId))
                {
                    DeleteFriendReceived?.Invoke(this, friendId);
                }
            }

            BeFriendsNotification beFriendsNotification =
               BeFriendsNotification.Convert(e.Message);
            if (beFriendsNotification != null)
            {
                e.Reply(CCR.OK);
                // Uses the blocking GetUserDetail to fetch the new friend's profile. If that
                // returns null, or has no LocalUserAddress, the notification is acknowledged and
                // dropped.
                UserAddress userAdress = GetUserDetail(beFriendsNotification.OtherPartyId)?.LocalUserAddress;
                if (userAdress != null)
                {
                    // Copies only id, avatar and the three name fields into a fresh
                    // LocalUserAddress, so the extra detail fields (phone, email and so on) are
                    // not passed to subscribers.
                    var localUserAddress = new LocalUserAddress()
                    {
                        Id = userAdress.Id,
                        SmallAvatar = userAdress.SmallAvatar,
                        NickName = userAdress.NickName,
                        Name = userAdress.Name,
                        FullName = userAdress.FullName
                    };
                    OnCreateFriendshipReceived(localUserAddress);
                }
            }

            GroupCreatedNotification groupCreatedNotification =
               GroupCreatedNotification.Convert(e.Message);
            if (groupCreatedNotification != null)
            {
                e.Reply(CCR.OK);
                // The notification carries only the group id; OnGroupCreatedNotification fetches
                // the name before raising GroupCreated.
                OnGroupCreatedNotification(groupCreatedNotification.GroupId);
            }

            ConversationMemberRemovedNotification conversationMemberRemovedNotification =
              ConversationMemberRemovedNotification.Convert(e.Message);
            if (conversationMemberRemovedNotification != null)
            {
                e.Reply(CCR.OK);
                OnGroupMemberRemoved(conversationMemberRemovedNotification.GroupId,conversationMemberRemovedNotification.AccountId);
            }

            JoinGroupNotification joinGroupNotification =
                JoinGroupNotification.Convert(e.Message);
            if (joinGroupNotification != null)
            {
                e.Reply(CCR.OK);
                GroupAddressMessage groupAddressMessage = joinGroupNotification.Group;
                // Builds the event argument from the group embedded in the notification, with no
                // extra server call, and keeps only Id and Name.
                JoinGroupAllowed?.Invoke(this,new LocalGroupAddress()
                {
                    Id = groupAddressMessage.Id,
                    Name = groupAddressMessage.Name
                });
            }

            RemoveTableMemberNotification removeTableMemberNotification =
                 RemoveTableMemberNotification.Convert(e.Message);
            if (removeTableMemberNotification != null)
            {
                e.Reply(CCR.OK);
                // Table removals are reported through the same GroupMemberRemoved event, with
                // TableId standing in the group id position.
                OnGroupMemberRemoved(removeTableMemberNotification.TableId, removeTableMemberNotification.MemberId);
            }

            GroupDismissedNotification groupDismissedNotification =
                GroupDismissedNotification.Convert(e.Message);
            if (groupDismissedNotification != null)
            {
                e.Reply(CCR.OK);
                GroupDismissed?.Invoke(this, groupDismissedNotification.GroupId);
            }
        }

        /// <summary>
        /// Returns an empty list, not null, when the server sends nothing back or the reply is not
        /// a FindUserFullAddressesResult. Each hit is mapped with its phone, region and hospital
        /// fields, which the other mappers in this class do not copy.
        /// </summary>
        public async Task<IEnumerable<LocalUserAddress>> SearchUserAddress(string keyword)
        {
            using (FindUserFullAddressesRequest request = MessagePool.GetMessage<FindUserFullAddressesRequest>())
            {
                var userAddress = new List<LocalUserAddress>();
                request.Keyword = keyword;
                Message result = await _clientLeaf.SendAsync(request, 10000);
                if (result != null)
                {
                    FindUserFullAddressesResult findUserAddressesResult = FindUserFullAddressesResult.Convert(result);
                    if (findUserAddressesResult != null)
                    {
                        userAddress.AddRange(findUserAddressesResult.Addresses.Select(userAddressMessage => new LocalUserAddress()
                        {
                            Id = userAddressMessage.Id,
                            Name = userAddressMessage.Name,
                            SmallAvatar = userAddressMessage.SmallHeadImage,
                            NickName = userAddressMessage.NickName,
                            Hospital = userAddressMessage.Hospital,
                            Phone = userAddressMessage.Phone,
                            Region = userAddressMessage.Region,
                            FullName = userAddressMessage.FullName
                        }));
                    }
                }
                return userAddress;
            }
        }

        /// <summary>
        /// Maps each group hit to only Id and Name. As with the user search, a missing or
        /// unexpected reply yields an empty list.
        /// </summary>
        public async Task<IEnumerable<LocalGroupAddress>> SearchGroupAddress(string keyword)
        {
            using (FindGroupAddressesRequest request = MessagePool.GetMessage<FindGroupAddressesRequest>())
            {
                var groupAddresses = new List<LocalGroupAddress>();
                request.Keyword = keyword;
                var requestMessage = new FindGroupAddressesRequest() { Keyword = keyword };
                Message result = await _clientLeaf.SendAsync(requestMessage, 10000);
                if (result != null)
                {
                    FindGroupAddressesResult groupAddressesResult = FindGroupAddressesResult.Convert(result);
                    if (groupAddressesResult != null)
                    {
                        groupAddresses.AddRange(groupAddressesResult.Addresses.Select(userAddressMessage => new LocalGroupAddress()
                        {
                            Id = userAddressMessage.Id,
                            Name = userAddressMessage.Name,

                        }));
                    }
                }
                return groupAddresses;
            }
        }

        /// <summary>
        /// Thin wrapper over AcceptApplyInfo; applyId is the id delivered in
        /// ApplyJoinInGroupEventArgs.
        /// </summary>
        public async Task<AcceptApplyEnum> AcceptJoinIntoGroupAsync(string applyId)
        {
            return await AcceptApplyInfo(applyId, ApplyType.JoinGroup);
        }

        /// <summary>
        /// Thin wrapper over AcceptApplyInfo for friend applies; the same ApplyFriendResult message
        /// is used for both kinds.
        /// </summary>
        public async Task<AcceptApplyEnum> AcceptBeFriendAsync(string applyId)
        {
            return await AcceptApplyInfo(applyId, ApplyType.Friend);
        }


        /// <summary>
        /// Sends one apply request, of either kind, selected by applyType, with a freshly generated
        /// id. The outcome is decided in order: a ResultMessage of ApplyExist or OK sets the
        /// status, and then a FriendApplyByOtherExistResult overrides it with the other party's
        /// pending apply id. InvalidOperationException from sending maps to NetWarn. Any other
        /// exception is logged and falls through to Fail.
        /// </summary>
        public async Task<ApplyResultInfo> ApplyAsync(ApplyType applyType, string targetId, string description)
        {
            try
            {
                using (ApplyFriendRequest request = MessagePool.GetMessage<ApplyFriendRequest>())
                {
                    request.Type = applyType;
                    // A new id is generated per call, so repeating the call creates a separate
                    // apply as far as this client is concerned; the server signals duplicates with
                    // ApplyExist.
                    request.Id = IdHelper.Generate<string>();
                    request.SenderId = _accountId;
                    request.TargetId = targetId;
                    request.Message = description;
                    Message result = await _clientLeaf.SendAsync(request, 10000);
                    // Stays empty unless the other side already has an apply pending, which lets
                    // the caller accept that one instead.
                    var applyId = string.Empty;
                    ApplyResult applyResult = ApplyResult.Fail;
                    if (result != null)
                    {
                        ResultMessage resultMessage = ResultMessage.Convert(result);
                        if (resultMessage != null)
                        {
                            // Both comparisons use the ResultMessage equality operator against CCR
                            // codes; a code other than ApplyExist or OK leaves the result at Fail.
                            if (resultMessage == CCR.ApplyExist)
                            {
                                applyResult = ApplyResult.ApplyAlreadyExist;
                            }
                            if (resultMessage == CCR.OK)
                            {
                                applyResult = ApplyResult.Success;
                            }
                        }
                        // Checked on the raw reply even after a ResultMessage matched, so this
                        // case wins if both conversions succeed.
                        FriendApplyByOtherExistResult existResult = FriendApplyByOtherExistResult.Convert(result);
                        if (existResult != null)
                        {
                            applyId = existResult.ApplyId;
                            applyResult = ApplyResult.ApplyAlreadyRequestByOther;
                        }
                    }
                    return new ApplyResultInfo(applyId, applyResult);
                }
            }
            catch (InvalidOperationException)
            {
                return new ApplyResultInfo(string.Empty, ApplyResult.NetWarn);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Apply friend error:{e}");
            }

            return new ApplyResultInfo(string.Empty, ApplyResult.Fail);
        }

        /// <summary>
        /// Returns true as soon as the reply converts to a DeleteFriendResult; no status inside it
        /// is examined. A null or other reply returns false.
        /// </summary>
        public async Task<bool> DeleteFriendAsync(string friendId)
        {
            using (DeleteFriendRequest request = MessagePool.GetMessage<DeleteFriendRequest>())
            {
                request.FriendId = friendId;
                Message result = await _clientLeaf.SendAsync(request, 10000);
                if (result != null)
                {
                    DeleteFriendResult deleteFriendResult = DeleteFriendResult.Convert(result);
                    if (deleteFriendResult != null)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Awaitable version of GetUserDetail, with the same field mapping. It returns null when no
        /// reply arrives or it is not a GetUserAddressDetailResult, and the IsDeleted flag is
        /// passed through for accounts that no longer exist.
        /// </summary>
        public async Task<UserDetail> GetUserDetailAsync(string userId)
        {
            using (GetUserAddressDetailRequest request = MessagePool.GetMessage<GetUserAddressDetailRequest>())
            {
                request.AddressId = userId;
                Message result = await _clientLeaf.SendAsync(request, 10000);
                if (result != null)
                {
                    GetUserAddressDetailResult getUserAddressDetailResult =
                        GetUserAddressDetailResult.Convert(result);
                    if (getUserAddressDetailResult != null)
                    {
                        // Id is taken from the argument rather than the reply, and HeadImage is
                        // stored as AvatarImageToken, not as image bytes.
                        var userAddress = new LocalUserAddress
                        {
                            Department = getUserAddressDetailResult.Department,
                            Email = getUserAddressDetailResult.Email,
                            GenderType = getUserAddressDetailResult.GenderType,
                            Region = getUserAddressDetailResult.Region,
                            NickName = getUserAddressDetailResult.NickName,
                            Hospital = getUserAddressDetailResult.Hospital,
                            Name = getUserAddressDetailResult.Name,
                            FullName = getUserAddressDetailResult.FullName,
                            Phone = getUserAddressDetailResult.Phone,
                            AvatarImageToken = getUserAddressDetailResult.HeadImage,
                            SmallAvatar = getUserAddressDetailResult.SmallHeadImage,
                            Id = userId
                        };
                        return new UserDetail(getUserAddressDetailResult.IsDeleted, userAddress);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Blocking twin of GetUserDetailAsync, used by OnMessageArrived for BeFriends
        /// notifications where the handler cannot await. Any mapping change here should be mirrored
        /// in the async version.
        /// </summary>
        public  UserDetail GetUserDetail(string userId)
        {
            using (GetUserAddressDetailRequest request = MessagePool.GetMessage<GetUserAddressDetailRequest>())
            {
                request.AddressId = userId;
                Message result = _clientLeaf.Send(request, 10000);
                if (result != null)
                {
                    GetUserAddressDetailResult getUserAddressDetailResult =
                        GetUserAddressDetailResult.Convert(result);
                    if (getUserAddressDetailResult != null)
                    {
                        var userAddress = new LocalUserAddress
                        {
                            Department = getUserAddressDetailResult.Department,
                            Email = getUserAddressDetailResult.Email,
                            GenderType = getUserAddressDetailResult.GenderType,
                            Region = getUserAddressDetailResult.Region,
                            NickName = getUserAddressDetailResult.NickName,
                            Hospital = getUserAddressDetailResult.Hospital,
                            Name = getUserAddressDetailResult.Name,
                            FullName = getUserAddressDetailResult.FullName,
                            Phone = getUserAddressDetailResult.Phone,
                            AvatarImageToken = getUserAddressDetailResult.HeadImage,
                            SmallAvatar = getUserAddressDetailResult.SmallHeadImage,
                            Id = userId
                        };
                        return new UserDetail(getUserAddressDetailResult.IsDeleted, userAddress);
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// A CCR.GroupNotExist reply becomes GroupDetail(true), while a missing or unrecognised
        /// reply becomes null, so callers can tell a removed group from a failed call. Otherwise
        /// the creator and every member are mapped, and each member gets a display name and an
        /// avatar.
        /// </summary>
        public async Task<GroupDetail> GetGroupDetailAsync(string groupId)
        {
            Logger.WriteLineInfo("Start GetGroupDetailAsync");

            using (GetGroupFullDetailRequest request = MessagePool.GetMessage<GetGroupFullDetailRequest>())
            {
                request.AddressId = groupId;
                Message result = await _clientLeaf.SendAsync(request, 10000);
                Logger.WriteLineInfo("End GetGroupDetailAsync");
                if (result != null)
                {
                    ResultMessage resultMessage = ResultMessage.Convert(result);
                    if (resultMessage != null)
                    {
                        if (resultMessage == CCR.GroupNotExist)
                        {
                            return new GroupDetail(true);
                        }
                    }
                    GetGroupFullDetailResult getGroupAddressDetailResult = GetGroupFullDetailResult.Convert(result);
                    if (getGroupAddressDetailResult != null)
                    {
                        var isDelete = getGroupAddressDetailResult.IsDelete;
                        var creator = getGroupAddressDetailResult.Creator;
                        // Only id, names and small avatar of the creator are kept.
                        var creatorAddress = new LocalUserAddress()
                        {
                            Id = creator.Id,
                            NickName = creator.NickName,
                            Name = creator.Name,
                            SmallAvatar = creator.SmallHeadImage,
                            FullName = creator.FullName
                        };
                        var members = getGroupAddressDetailResult.Members.Select(member => new LocalTableMember()
                        {
                            TableId = groupId,
                            MemberId = member.Id,
                            SmallAvatar = GetMyAccountSmallAvatar(member.Id) ?? member.SmallHeadImage,
                            MemberName = GetMemberName(member)
                        }).ToList();
                        return new GroupDetail(groupId,
                            getGroupAddressDetailResult.Name, creatorAddress, members, isDelete);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the current account's small avatar only when id matches CurrentAccountDetail.Id,
        /// and null when it does not or the account manager is not registered.
        /// </summary>
        private byte[] GetMyAccountSmallAvatar(string id)
        {
            IAccountManager accountManager = AppManager.Instance.GetManager<IAccountManager>();
            if (accountManager != null)
            {
                if (accountManager.CurrentAccountDetail.Id == id)
                {
                    return accountManager.CurrentAccountDetail.SmallAvatar;
                }
            }

            return null;
        }


        /// <summary>
        /// Picks a display name by priority: trimmed FullName, then NickName, then Name. For
        /// example, FullName " Ann " gives "Ann"; FullName "" with NickName "Bo" gives "Bo"; a
        /// FullName of only spaces passes the empty check and yields "".
        /// </summary>
        private string GetMemberName(UserAddressWithFullNameMessage member)
        {
            var memberId = member.Id;
            var memberName = member.Name;
            var memberNickName = member.NickName;
            var memberFullName = member.FullName;
            ILocalDataManager localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            LocalUserAddress localUserAddress = localDataManager.Get<LocalUserAddress>(memberId);

            if (!string.IsNullOrEmpty(memberFullName))
            {
                return memberFullName.Trim();
            }

            if (!string.IsNullOrEmpty(memberNickName))
            {

                return memberNickName;
            }

            return memberName;
        }
        /// <summary>
        /// Blocking call that fetches the whole address book in one request and splits it by entry
        /// type. Each entry is tried as a user and as a group independently. The results are
        /// delivered only through the ContactsLoaded and GroupsLoaded events, not returned.
        /// </summary>
        public void LoadAllAddresses()
        {
            using (GetAllUserAddressRequest request = MessagePool.GetMessage<GetAllUserAddressRequest>())
            {
                Message result = _clientLeaf.Send(request, 10000);

                // The reply is converted without a prior null check, unlike most methods here; if
                // it does not convert, no event is raised at all.
                GetAddressesResult getAdressesResult = GetAddressesResult.Convert(result);
                if (getAdressesResult != null)
                {
                    List<LocalUserAddress> localUserAddressList = new List<LocalUserAddress>();
                    List<LocalGroupAddress> localGroupAddressList = new List<LocalGroupAddress>();
                    foreach (AddressBaseMessagee addressBaseMessagee in getAdressesResult.Addresses)
                    {
                        UserAddressWithFullNameMessage userAddressMessage =
                            UserAddressWithFullNameMessage.Convert(addressBaseMessagee);
                        if (userAddressMessage != null)
                            localUserAddressList.Add(new LocalUserAddress()
                            {
                                Id = userAddressMessage.Id,
                                Name = userAddressMessage.Name,
                                NickName = userAddressMessage.NickName,
                                SmallAvatar = userAddressMessage.SmallHeadImage,
                                FullName = userAddressMessage.FullName
                            });
                        GroupAddressMessage groupAddressMessage =
                            GroupAddressMessage.Convert(addressBaseMessagee);
                        if (groupAddressMessage != null)
                            localGroupAddressList.Add(new LocalGroupAddress()
                            {
                                Id = groupAddressMessage.Id,
                                Name = groupAddressMessage.Name
                            });

                    }

                    // Zero users suppresses ContactsLoaded, but GroupsLoaded below fires
                    // unconditionally once the reply converted.
                    if (localUserAddressList.Any())
                    {
                        ContactsLoaded?.Invoke(this, localUserAddressList);
                    }

                    GroupsLoaded?.Invoke(this,localGroupAddressList);

                }
            }
        }

        /// <summary>
        /// Leaves the group as this account, using _accountId as the member id. It returns true
        /// only for a CCR.OK result; any other code, a non-ResultMessage reply or no reply gives
        /// false.
        /// </summary>
        public async Task<bool> ExitFromGroupAsync(string groupId)
        {
            using (ExitGroupRequest request = MessagePool.GetMessage<ExitGroupRequest>())
            {
                request.MemberId = _accountId;
                request.GroupId = groupId;
                Message result = await _clientLeaf.SendAsync(request, 10000);
                ResultMessage resultMessage = ResultMessage.Convert(result);
                if (resultMessage != null)
                {
                    if (resultMessage == CCR.OK)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Same success rule as ExitFromGroupAsync: only a ResultMessage equal to CCR.OK counts. No
        /// account id is sent, so the request relies on the connection's identity.
        /// </summary>
        public async Task<bool> DismissGroupAsync(string groupId)
        {
            using (DismissGroupRequest request = MessagePool.GetMessage<DismissGroupRequest>())
            {
                request.GroupId = groupId;
                Message result = await _clientLeaf.SendAsync(request, 10000);
                ResultMessage resultMessage = ResultMessage.Convert(result);
                if (resultMessage != null)
                {
                    if (resultMessage == CCR.OK)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Adds and removes members in a single request. Either id sequence may be null, and it is
        /// then sent as null, not as an empty list. Replies map in order to Success, GroupNotExist,
        /// or AccountsNotExisting with the unknown ids, and everything else, including no reply, to
        /// Fail.
        /// </summary>
        public async Task<ChangeGroupMemberStatus> ChangeGroupMembersAsync(string groupId,
            IEnumerable<string> newMemberIds, IEnumerable<string> removeMemberIds)
        {
            using (ChangeGroupMembersRequest request = MessagePool.GetMessage<ChangeGroupMembersRequest>())
            {
                request.GroupId = groupId;
                request.AddMemberIds = newMemberIds?.ToList();
                request.RemoveMemberIds = removeMemberIds?.ToList();
                Message result = await _clientLeaf.SendAsync(request, 10000);
                if (result != null)
                {
                    ResultMessage resultMessage = ResultMessage.Convert(result);
                    if (resultMessage != null)
                    {
                        if (resultMessage == CCR.OK)
                        {
                            return new ChangeGroupMemberStatus(ChangeMemberStatus.Success);
                        }

                        if (resultMessage == CCR.GroupNotExist)
                        {
                            return new ChangeGroupMemberStatus(ChangeMemberStatus.GroupNotExist);
                        }
                    }

                    // Checked only after the ResultMessage tests, so the missing account ids reach
                    // the caller only when the reply is this specific result type.
                    AccountsIsNotExsitingResult accountsNotExisting =
                        AccountsIsNotExsitingResult.Convert(result);
                    if (accountsNotExisting != null)
                    {
                        return new ChangeGroupMemberStatus(ChangeMemberStatus.AccountsNotExisting,
                            accountsNotExisting.AccountIds);
                    }
                }
            }

            return new ChangeGroupMemberStatus(ChangeMemberStatus.Fail);

        }

        /// <summary>
        /// Creates a group owned by this account with the given member ids. The reply is checked in
        /// order for a duplicate name, a successful creation carrying the new GroupId, unknown
        /// accounts, and members who are not friends; anything else, or no reply, gives Fail. Only
        /// Success carries a group id.
        /// </summary>
        public async Task<CreateGroupOutcome> CreateGroupAsync(string groupName, string[] userIds)
        {
            using (CreateGroupRequest request = MessagePool.GetMessage<CreateGroupRequest>())
            {
                request.Name = groupName;
                request.CreateUserId = _accountId;
                request.MemberIds = userIds;

                Message result = await _clientLeaf.SendAsync(request, 10000);

                if (result != null)
                {
                    DuplicatedGroupNameResult duplicatedGroupNameResult = DuplicatedGroupNameResult.Convert(result);
                    if (duplicatedGroupNameResult != null)
                    {
                        return new CreateGroupOutcome(CreateGroupStatus.DuplcatedGroupName);
                    }
                    CreateGroupResult createGroupResult = CreateGroupResult.Convert(result);
                    if (createGroupResult != null)
                    {
                        return new CreateGroupOutcome(CreateGroupStatus.Success, createGroupResult.GroupId);
                    }
                    AccountsIsNotExsitingResult usersIsNotExisting =
                        AccountsIsNotExsitingResult.Convert(result);
                    if (usersIsNotExisting != null)
                    {
                        return new CreateGroupOutcome(CreateGroupStatus.FriendsAccountIsNotExsiting);
                    }

                    UsersIsNotFriendsResult userIsNotFriends = UsersIsNotFriendsResult.Convert(result);
                    if (userIsNotFriends != null)
                    {
                        return new CreateGroupOutcome(CreateGroupStatus.NotMyFriends);
                    }
                }

                return new CreateGroupOutcome(CreateGroupStatus.Fail);
            }
        }

        /// <summary>
        /// Matches local phone-book contacts to server accounts by phone numbers. Every contact is
        /// sent with an empty placeholder UserAddress, and the server fills in the matched account
        /// and IsFriend. Returns only what the server sends back, so unmatched contacts may be
        /// absent, and an unrecognised reply gives an empty list. A null contacts argument throws
        /// from Select before any request.
        /// </summary>
        public async Task<IEnumerable<ContactInfo>> GetUserByLocalContact(IEnumerable<ContactInfo> contacts)
        {
            List<ContactInfo> contactList = new List<ContactInfo>();

            // Built before the pooled request is taken, so the LINQ projection runs eagerly via
            // ToList and is fully materialised when assigned.
            List<ContactMessage>
                contactMessage= contacts.Select(c => new ContactMessage()
                {
                    ContactId = c.ContactId,
                    Phones = c.PhoneList?.ToList(),
                    UserAddress = new UserAddressMessage()
                    {
                        Id = string.Empty,
                        Name = string.Empty,
                        SmallHeadImage = new byte[0],
                        NickName = string.Empty
                    }
                }).ToList();

            using (GetAccountsByPhoneNumbersRequest request =
                MessagePool.GetMessage<GetAccountsByPhoneNumbersRequest>())
            {
                request.Contacts = contactMessage;
                request.CurrentUserId = _accountId;
                
                Message result = await _clientLeaf.SendAsync(request, 10000);

                GetAccountsByPhoneNumbersResult getAccountsByPhoneNumbersResult =
                    GetAccountsByPhoneNumbersResult.Convert(result);
                if (getAccountsByPhoneNumbersResult != null)
                {
                    foreach (ContactMessage contact in getAccountsByPhoneNumbersResult.Contacts)
                    {
                        // Only id, name, avatar and nickname of the matched account are copied,
                        // and PhoneList is the server's returned list rather than the caller's.
                        ContactInfo info = new ContactInfo
                        {
                            ContactId = contact.ContactId,
                            PhoneList = contact.Phones,
                            IsFriend = contact.IsFriend,
                            UserAddress = new LocalUserAddress()
                            {
                                Id = contact.UserAddress.Id,
                                Name = contact.UserAddress.Name,
                                SmallAvatar = contact.UserAddress.SmallHeadImage,
                                NickName = contact.UserAddress.NickName
                            }
                        };
                        contactList.Add(info);
                    }
                }
            }
            return contactList;
        }

        /// <summary>
        /// Blocking fetch of this account's stored system messages. Friend and join-group applies
        /// are replayed as events through ParseSystemApplyMessage, and every message id is then
        /// acknowledged with GetSystemMessagesReply. Types other than the two apply kinds are
        /// ignored but still included in the acknowledgement.
        /// </summary>
        public  void LoadSystemMessages()
        {
            using (GetSystemMessagesRequest request = MessagePool.GetMessage<GetSystemMessagesRequest>())
            {
                request.TargetUserId = _accountId;
                Message result = _clientLeaf.Send(request, 10000);

                GetSystemMessagesResult getSystemMessagesResult = GetSystemMessagesResult.Convert(result);
                if (getSystemMessagesResult != null)
                {
                    var systemMessages = getSystemMessagesResult.SystemMessages;
                   
                    foreach (var systemMessage in systemMessages)
                    {
                        switch (systemMessage.Type)
                        {
                            case SystemMessageType.ApplyFriend:
                            case SystemMessageType.ApplyJoinGroup:
                                {
                                    ParseSystemApplyMessage(systemMessage);
                                    break;
                                }
                        }

                    }

                    // The acknowledgement is skipped when there is nothing to confirm. It is sent
                    // after all applies were parsed, so a failure while parsing leaves the
                    // messages unacknowledged.
                    if (systemMessages.Count > 0)
                    {
                        _clientLeaf.Send(new GetSystemMessagesReply()
                        {
                            UserId = _accountId,
                            MessageIds = systemMessages.Select(x => x.Id).ToArray()
                        }, 10000);
                    }
                }

            }
        }


        /// <summary>
        /// Sends the account and contact ids, and returns the ContactIds list from
        /// GetApplyFormsResult as the server gave it. No reply, an unrecognised reply or any
        /// exception (which is logged) gives an empty list instead.
        /// </summary>
        public async Task<IEnumerable<string>> GetApplyForms(string accountId, IEnumerable<string> contactIds)
        {
            try
            {
                using (GetApplyFormsRequest request = MessagePool.GetMessage<GetApplyFormsRequest>())
                {
                    request.AccountId = accountId;
                    request.ContactIds = contactIds;

                    Message result = await _clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        GetApplyFormsResult getApplyFormsResult = GetApplyFormsResult.Convert(result);
                        if (getApplyFormsResult != null)
                        {
                            return getApplyFormsResult.ContactIds;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get apply forms fail:{e}");
            }


            return new List<string>();
        }

        /// <summary>
        /// Called from OnMessageArrived after the notification was acknowledged. It makes a
        /// blocking lookup of the group address and raises GroupCreated with id and name; if the
        /// reply does not convert, no event is raised.
        /// </summary>
        private void OnGroupCreatedNotification(string groupId)
        {
            using (GetGroupAddressRequest request = MessagePool.GetMessage<GetGroupAddressRequest>())
            {
                request.AddressId = groupId;
                Message result = _clientLeaf.Send(request, 10000);

                GetGroupAddressResult getAddressResult = GetGroupAddressResult.Convert(result);

                if (getAddressResult != null)
                {
                    string id = getAddressResult.GroupAddress.Id;
                    string name = getAddressResult.GroupAddress.Name;
                    OnGroupCreated(new LocalGroupAddress() {Id = id, Name = name});
                }

            }
        }

        /// <summary>
        /// Raises CreateFriendshipReceived with the null-conditional pattern, so an event without
        /// subscribers is a no-op.
        /// </summary>
        private void OnCreateFriendshipReceived(LocalUserAddress localUserAddress)
        {
            CreateFriendshipReceived?.Invoke(this, localUserAddress);
        }

        /// <summary>
        /// Logs the apply details before raising ApplyBeFriendReceived; it is shared by live
        /// notifications and replayed system messages.
        /// </summary>
        private void OnFriendApplied(ApplyBeFriendEventArgs e)
        {
            Logger.WriteLineInfo("Community On Friend Applied Received(SenderName:" + e.SenderName + ",SenderId:" +
                e.SenderId + ",AppllyId:" + e.AppllyId + ",ApplyMessage:" + e.ApplyMessage);
            ApplyBeFriendReceived?.Invoke(this, e);
        }

        /// <summary>
        /// Blocking lookup used for applicants. It returns the UserAddress of the reply, or null
        /// when the reply is not a GetUserAddressResult, and callers skip their event on null.
        /// </summary>
        private UserAddressMessage GetUserAddressMessage(string userAddressId)
        {
            using (GetUserAddressRequest request = MessagePool.GetMessage<GetUserAddressRequest>())
            {
                request.AddressId = userAddressId;
                Message result = _clientLeaf.Send(request, 10000);

                GetUserAddressResult getUserAddressResult = GetUserAddressResult.Convert(result);

                return getUserAddressResult?.UserAddress;
            }
        }

        /// <summary>
        /// Shared by live join-group notifications and replayed system messages.
        /// </summary>
        private void OnJoinGroupApplied(ApplyJoinInGroupEventArgs e)
        {
            ApplyJoinInGroupReceived?.Invoke(this, e);
        }

        private void OnGroupCreated(LocalGroupAddress localGroup)
        {
            GroupCreated?.Invoke(this,localGroup);
        }


        /// <summary>
        /// Accepts a pending apply by sending an ApplyFriendResult whose Status is Accept and whose
        /// ApplyType picks friend or group. It returns Success only for a CCR.OK result, Error when
        /// any exception is thrown (logged at info level), and Failed for every other reply.
        /// </summary>
        private async Task<AcceptApplyEnum> AcceptApplyInfo(string applyId, ApplyType applyType)
        {
            try
            {
                using (ApplyFriendResult request = MessagePool.GetMessage<ApplyFriendResult>())
                {
                    request.ApplyId = applyId;
                    request.Status = ApplyResultStatus.Accept;
                    request.ApplyType = applyType;
                    Message result = await _clientLeaf.SendAsync(request, 10000);
                    ResultMessage resultMessage = ResultMessage.Convert(result);
                    if (resultMessage != null)
                    {
                        if (resultMessage == CCR.OK)
                        {
                            return AcceptApplyEnum.Success;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineInfo(
                    $"Task<bool> AcceptApplyInfo: applyId:{applyId}; ApplyType :{applyType} \r\n error:{e}");
                return AcceptApplyEnum.Error;
            }


            return AcceptApplyEnum.Failed;
        }

        /// <summary>
        /// Wraps the two ids into GroupMemberRemovedArgs for either removal notification type.
        /// </summary>
        private void OnGroupMemberRemoved(string groupId, string memberId)
        {
            GroupMemberRemoved?.Invoke(this,new GroupMemberRemovedArgs(groupId,memberId));
        }
        /// <summary>
        /// Splits MessageContent on ';' into apply id, sender id, optional group id and message
        /// text. Friend example: "A1;U2;hi" gives applyId A1, sendId U2, message "hi". Join
        /// example: "A1;U2;G3;hi" also yields groupId G3. An empty content is skipped.
        /// </summary>
        private void ParseSystemApplyMessage(SystemMessage systemMessage)
        {
            SystemMessageType messageType = systemMessage.Type;
            var messageContent = systemMessage.MessageContent;
            if (!string.IsNullOrEmpty(messageContent))
            {
                string address = messageContent;
                var applyId = string.Empty;
                var sendId = string.Empty;
                var groupId = string.Empty;
                var message = string.Empty;

                // If there is no first ';', applyId stays empty and the whole content is parsed as
                // sender and message, so "U2;hi" gives sendId U2 and message "hi".
                var index = address.IndexOf(';');
                if (index != -1)
                {
                    applyId = address.Substring(0,index);
                    address = address.Substring(index+1);
                }
                index = address.IndexOf(';');
                if (index != -1)
                {
                    sendId = address.Substring(0, index);
                    if (messageType == SystemMessageType.ApplyJoinGroup)
                    {
                        // Only join-group content carries the extra group segment; friend applies
                        // go straight from the sender id to the message.
                        address = address.Substring(index+1);
                        index = address.IndexOf(';');
                        if (index != -1)
                        {
                            groupId = address.Substring(0, index);
                        }
                    }

                    // When a join message lacks the group separator, index is -1 here, so
                    // Substring(0) keeps the rest: "A1;U2;hi" yields an empty groupId and message
                    // "hi".
                    message = address.Substring(index+1);
                }
                // Runs even when no sender separator was found, in which case sendId is empty; the
                // event is raised only if the lookup returns an address.
                UserAddressMessage userAddressMessage = GetUserAddressMessage(sendId);
                if (userAddressMessage != null)
                {
                    string name = userAddressMessage.Name;
                    byte[] smallHeadImage = userAddressMessage.SmallHeadImage;
                    if (messageType == SystemMessageType.ApplyJoinGroup)
                    {
                        OnJoinGroupApplied(new ApplyJoinInGroupEventArgs(groupId,applyId, sendId, name, smallHeadImage,message));
                    }
                    else
                    {
                        OnFriendApplied(new ApplyBeFriendEventArgs(applyId, sendId, name, smallHeadImage,message));
                    }
                }
            }
        }
        /// <summary>
        /// Unsubscribes from the leaf and clears both fields. Any request method called afterwards
        /// dereferences a null _clientLeaf, and Initialize must be called again before further use.
        /// </summary>
        public void Dispose()
        {
            _accountId = string.Empty;
            if(_clientLeaf != null) _clientLeaf.MessageArrived -= OnMessageArrived;
            _clientLeaf = null;
        }
    }
}
