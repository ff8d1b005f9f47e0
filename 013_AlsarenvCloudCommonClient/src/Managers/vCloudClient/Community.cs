/*
 * Contact and group management for one signed-in account, carried over a ClientLeaf connection.
 * Initialize stores the account id and subscribes OnMessageArrived, which tests every incoming
 * message against a fixed series of notification types and raises the matching public events.
 * Public request methods take a message from MessagePool, fill it, and send it through the leaf,
 * either awaited or blocking. They turn the reply into a result by trying Convert on one candidate
 * result type after another, and fall back to a fail value, an empty list or null. Some
 * notification paths make blocking follow-up requests to fetch sender or group data before they
 * raise their event. Initialize must run before any other member, because every request uses the
 * leaf it stores, and Dispose removes the subscription and clears that leaf.
 */
namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    using Common.Enums;
    using IUS.Common.Log;
    using IUS.Common.Network.Leaf;
    using IUS.Common.Transfer;
    using IUS.Common.Utilities;
    using Alsaren.vCloud.Common.Client.Managers.Interfaces;
    using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
    using Alsaren.vCloud.Protocol.Infrastructures;
    using Alsaren.vCloud.Protocol.Messages.Client;
    using Alsaren.vCloud.Protocol.Messages.Client.AddressBook;
    using Alsaren.vCloud.Protocol.Messages.Client.Chat;
    using Alsaren.vCloud.Protocol.Messages.Client.Account;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Converts protocol notifications into events and turns request/reply exchanges into local
    /// address, group and outcome types.
    /// </summary>
    public class Community : ICommunity
    {
        /// <summary>
        /// Raised by LoadAllAddresses only when at least one user address was parsed from the
        /// reply.
        /// </summary>
        public event EventHandler<IList<LocalUserAddress>> ContactsLoaded;

        /// <summary>
        /// Raised by LoadAllAddresses whenever the address result converts, even when it holds no
        /// group entries.
        /// </summary>
        public event EventHandler<IList<LocalGroupAddress>> GroupsLoaded;

        /// <summary>
        /// Raised for live friend-request notifications and for pending ApplyFriend system
        /// messages, in both cases only when the sender's address lookup returns a value.
        /// </summary>
        public event EventHandler<ApplyBeFriendEventArgs> ApplyBeFriendReceived;

        public event EventHandler<ApplyJoinInGroupEventArgs> ApplyJoinInGroupReceived;

        /// <summary>
        /// Carries the friend id from the notification and is never raised when that id equals this
        /// account's own id.
        /// </summary>
        public event EventHandler<string> DeleteFriendReceived;

        public event EventHandler<LocalUserAddress> CreateFriendshipReceived;

        /// <summary>
        /// Raised for both conversation-member-removed and table-member-removed notifications; in
        /// the table case the table id is passed as the group id.
        /// </summary>
        public event EventHandler<GroupMemberRemovedArgs> GroupMemberRemoved;

        public event EventHandler<LocalGroupAddress> JoinGroupAllowed;

        public event EventHandler<LocalGroupAddress> GroupCreated;

        /// <summary>
        /// Carries only the dismissed group's id, taken straight from the notification.
        /// </summary>
        public event EventHandler<string> GroupDismissed;

        /// <summary>
        /// Set by Initialize. It is used as the sender, creator, member or target id in outgoing
        /// requests and as the filter for delete-friend notifications. Dispose resets it to empty.
        /// </summary>
        private string _accountId;

        /// <summary>
        /// Connection used for every send and the source of MessageArrived; it is null before
        /// Initialize and after Dispose.
        /// </summary>
        private ClientLeaf _clientLeaf;

        /// <summary>
        /// Each call adds another handler to MessageArrived, so calling it twice with the same leaf
        /// makes every notification raise its events twice.
        /// </summary>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _accountId = accountId;
            _clientLeaf = clientLeaf;
            _clientLeaf.MessageArrived += OnMessageArrived;
        }

        /// <summary>
        /// The checks are separate ifs, not else-ifs, so every Convert runs on each message and
        /// every non-null result is handled. A message that matches several types raises several
        /// events. The friend-request, join-request, be-friends and group-created paths each make a
        /// blocking Send from inside this handler before raising their event.
        /// </summary>
        private void OnMessageArrived(object sender, Message e)
        {
            ApplyFriendNotification applyFriendNotification = ApplyFriendNotification.Convert(e);
            if (applyFriendNotification != null)
            {
                Logger.WriteLineInfo("Begin Community.OnMessageArrived: Apply Friend(ApplyId:" + applyFriendNotification.ApplyId + ")senderId:" + applyFriendNotification.SenderId + "message:" + applyFriendNotification.Message);
                var applyId = applyFriendNotification.ApplyId;
                var senderId = applyFriendNotification.SenderId;
                var applyMessage = applyFriendNotification.Message;
                // Blocking lookup of the sender's name and small avatar. If it returns null, no
                // event is raised, but the closing log line is still written.
                UserAddressMessage userAddressMessage = GetUserAddressMessage(senderId);
                if (userAddressMessage != null)
                {
                    var senderName = userAddressMessage.Name;
                    var smallHeadImage = userAddressMessage.SmallHeadImage;
                    OnFriendApplied(new ApplyBeFriendEventArgs(applyId, senderId, senderName, smallHeadImage, applyMessage));
                }
                Logger.WriteLineInfo("End Community.OnMessageArrived: Apply Friend");
            }

            // Uses the same sender lookup as the friend request, adds the group id from the
            // notification, and writes no log lines.
            var applyJoinGroupNotification = ApplyJoinGroupNotification.Convert(e);
            if (applyJoinGroupNotification != null)
            {
                var applyId = applyJoinGroupNotification.ApplyId;
                var senderId = applyJoinGroupNotification.SenderId;
                var applyMessage = applyJoinGroupNotification.Message;
                UserAddressMessage userAddressMessage = GetUserAddressMessage(senderId);
                if (userAddressMessage != null)
                {
                    var senderName = userAddressMessage.Name;
                    var smallHeadImage = userAddressMessage.SmallHeadImage;
                    OnJoinGroupApplied(new ApplyJoinInGroupEventArgs(applyJoinGroupNotification.GroupId, applyId, senderId, senderName, smallHeadImage, applyMessage));
                }
            }

            var deleteFriendNotification = DeleteFriendNotification.Convert(e);
            if (deleteFriendNotification != null)
            {
                var friendId = deleteFriendNotification.FriendId;
                // A delete notice that names this account itself is ignored; only another party's
                // id reaches DeleteFriendReceived.
                if (!string.Equals(friendId, this._accountId))
                {
                    DeleteFriendReceived?.Invoke(this, friendId);
                }
            }

            var beFriendsNotification = BeFriendsNotification.Convert(e);
            if (beFriendsNotification != null)
            {
                // GetUserDetail is a blocking round trip. The null-conditional yields null when
                // the lookup fails, and in that case no friendship event is raised.
                var otherParty = GetUserDetail(beFriendsNotification.OtherPartyId)?.LocalUserAddress;
                if (otherParty != null)
                {
                    // Only the five identity fields are copied into a fresh address; contact
                    // details such as phone, region and email from the detail are left out.
                    var result = new LocalUserAddress
                    {
                        Id = otherParty.Id,
                        SmallAvatar = otherParty.SmallAvatar,
                        NickName = otherParty.NickName,
                        Name = otherParty.Name,
                        FullName = otherParty.FullName
                    };

                    OnCreateFriendshipReceived(result);
                }
            }

            var groupCreatedNotification = GroupCreatedNotification.Convert(e);
            if (groupCreatedNotification != null)
            {
                // Fetches the group's address with a further request and raises GroupCreated only
                // if that reply converts.
                OnGroupCreatedNotification(groupCreatedNotification.GroupId);
            }

            var conversationMemberRemovedNotification = ConversationMemberRemovedNotification.Convert(e);
            if (conversationMemberRemovedNotification != null)
            {
                OnGroupMemberRemoved(conversationMemberRemovedNotification.GroupId, conversationMemberRemovedNotification.AccountId);
            }

            var joinGroupNotification = JoinGroupNotification.Convert(e);
            if (joinGroupNotification != null)
            {
                var group = joinGroupNotification.Group;
                // The address is built directly from the notification's group, with no further
                // request, and holds only id and name.
                JoinGroupAllowed?.Invoke(this, new LocalGroupAddress { Id = group.Id, Name = group.Name });
            }

            var removeTableMemberNotification = RemoveTableMemberNotification.Convert(e);
            if (removeTableMemberNotification != null)
            {
                // The table id and member id go into the same removal event that conversation
                // removals use.
                OnGroupMemberRemoved(removeTableMemberNotification.TableId, removeTableMemberNotification.MemberId);

            }

            var groupDismissedNotification = GroupDismissedNotification.Convert(e);
            if (groupDismissedNotification != null)
            {
                GroupDismissed?.Invoke(this, groupDismissedNotification.GroupId);
            }
        }

        /// <summary>
        /// Returns an empty list, never null, when there is no reply or when the reply is not a
        /// FindUserFullAddressesResult. The pooled request is disposed only after the reply has
        /// been awaited and mapped.
        /// </summary>
        public async Task<IEnumerable<LocalUserAddress>> SearchUserAddress(string keyword)
        {
            using (var request = MessagePool.GetMessage<FindUserFullAddressesRequest>())
            {
                var userAddress = new List<LocalUserAddress>();
                request.Keyword = keyword;
                var reply = await _clientLeaf.SendAsync(request);
                if (reply != null)
                {
                    var findUserAddressesResult = FindUserFullAddressesResult.Convert(reply);
                    if (findUserAddressesResult != null)
                    {
                        // Select is deferred, but AddRange enumerates it at once, so every address
                        // is mapped before the list is returned.
                        userAddress.AddRange(findUserAddressesResult.Addresses.Select(userAddressMessage =>
                        {
                            var result = new LocalUserAddress
                            {
                                Id = userAddressMessage.Id,
                                Name = userAddressMessage.Name,
                                SmallAvatar = userAddressMessage.SmallHeadImage,
                                NickName = userAddressMessage.NickName,
                                Hospital = userAddressMessage.Hospital,
                                Phone = userAddressMessage.Phone,
                                Region = userAddressMessage.Region,
                                FullName = userAddressMessage.FullName
                            };

                            return result;
                        }));
                    }
                }

                return userAddress;
            }
        }

        /// <summary>
        /// Same contract as SearchUserAddress: an empty list on no reply or an unexpected reply
        /// type, and each result keeps only the group id and name.
        /// </summary>
        public async Task<IEnumerable<LocalGroupAddress>> SearchGroupAddress(string keyword)
        {
            using (var request = MessagePool.GetMessage<FindGroupAddressesRequest>())
            {
                var groupAddresses = new List<LocalGroupAddress>();
                request.Keyword = keyword;
                var findGroupAddressRequest = new FindGroupAddressesRequest
                {
                    Keyword = keyword
                };
                var reply = await _clientLeaf.SendAsync(findGroupAddressRequest);
                if (reply != null)
                {
                    var findGroupAddressesResult = FindGroupAddressesResult.Convert(reply);
                    if (findGroupAddressesResult != null)
                    {
                        groupAddresses.AddRange(findGroupAddressesResult.Addresses.Select(userAddressMessage =>
                        {
                            var result = new LocalGroupAddress
                            {
                                Id = userAddressMessage.Id,
                                Name = userAddressMessage.Name
                            };

                            return result;
                        }));
                    }
                }

                return groupAddresses;
            }
        }

        /// <summary>
        /// Accepts a pending join-group request by sending an Agree status tagged as
        /// ApplyType.JoinGroup through AcceptApplyInfo.
        /// </summary>
        public async Task<AcceptApplyEnum> AcceptJoinIntoGroupAsync(string applyId)
        {
            return await AcceptApplyInfo(applyId, ApplyType.JoinGroup);
        }

        /// <summary>
        /// Accepts a pending friend request by sending an Agree status tagged as ApplyType.BeFriend
        /// through AcceptApplyInfo.
        /// </summary>
        public async Task<AcceptApplyEnum> AcceptBeFriendAsync(string applyId)
        {
            return await AcceptApplyInfo(applyId, ApplyType.BeFriend);
        }

        /// <summary>
        /// The outcome comes from trying reply conversions in order, and later matches override
        /// earlier ones. Example: if the reply converts to ResultMessage OK and also to
        /// FriendApplyByOtherExistResult, the method returns ApplyAlreadyRequestByOther with that
        /// result's apply id. An InvalidOperationException maps to NetWarn without logging; any
        /// other exception is logged and ends as Fail.
        /// </summary>
        public async Task<ApplyResultInfo> ApplyAsync(ApplyType applyType, string targetId, string description)
        {
            try
            {
                using (var request = MessagePool.GetMessage<ApplyFriendRequest>())
                {
                    request.Type = applyType;
                    // Every call generates a new request id; retrying the same application sends a
                    // different id each time.
                    request.Id = IdHelper.Generate<string>();
                    request.SenderId = _accountId;
                    request.TargetId = targetId;
                    request.Message = description;

                    var reply = await _clientLeaf.SendAsync(request);
                    // The apply id stays empty except when the other party already has an
                    // application pending.
                    var applyId = string.Empty;
                    // Fail is the default, so a null reply or any result code other than
                    // ApplyExist or OK ends as Fail.
                    var applyResult = ApplyResult.Fail;
                    if (reply != null)
                    {
                        var resultMessage = ResultMessage.Convert(reply);
                        if (resultMessage != null)
                        {
                            if (resultMessage == CCR.ApplyExist)
                            {
                                applyResult = ApplyResult.ApplyAlreadyExist;
                            }

                            if (resultMessage == CCR.OK)
                            {
                                applyResult = ApplyResult.Success;
                            }
                        }

                        // Checked after the result code, so a match here replaces Success or
                        // ApplyAlreadyExist.
                        var messageByOther = FriendApplyByOtherExistResult.Convert(reply);
                        if (messageByOther != null)
                        {
                            applyId = messageByOther.ApplyId;
                            applyResult = ApplyResult.ApplyAlreadyRequestByOther;
                        }
                    }

                    return new ApplyResultInfo(applyId, applyResult);
                }
            }
            catch (InvalidOperationException)
            {
                // Reports a network warning to the caller without writing a log entry.
                return new ApplyResultInfo(string.Empty, ApplyResult.NetWarn);
            }
            catch (Exception exception)
            {
                Logger.WriteLineError(string.Format("Apply friend error:{0}", exception));
            }

            return new ApplyResultInfo(string.Empty, ApplyResult.Fail);
        }

        /// <summary>
        /// Returns true when the reply converts to DeleteFriendResult, without reading its
        /// contents. Exceptions from SendAsync are not caught here and reach the caller.
        /// </summary>
        public async Task<bool> DeleteFriendAsync(string friendId)
        {
            using (var request = MessagePool.GetMessage<DeleteFriendRequest>())
            {
                request.FriendId = friendId;
                var reply = await _clientLeaf.SendAsync(request);
                if (reply != null && DeleteFriendResult.Convert(reply) != null)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns null when there is no reply or the reply is not a GetUserAddressDetailResult.
        /// The address Id is taken from the argument, not from the reply, and HeadImage is stored
        /// as AvatarImageToken.
        /// </summary>
        public async Task<UserDetail> GetUserDetailAsync(string userId)
        {
            using (var request = MessagePool.GetMessage<GetUserAddressDetailRequest>())
            {
                request.AddressId = userId;
                var reply = await _clientLeaf.SendAsync(request);
                if (reply != null)
                {
                    var userDetail = GetUserAddressDetailResult.Convert(reply);
                    if (userDetail != null)
                    {
                        var userAddress = new LocalUserAddress
                        {
                            Department = userDetail.Department,
                            Email = userDetail.Email,
                            GenderType = userDetail.GenderType,
                            Region = userDetail.Region,
                            NickName = userDetail.NickName,
                            Hospital = userDetail.Hospital,
                            Name = userDetail.Name,
                            FullName = userDetail.FullName,
                            Phone = userDetail.Phone,
                            AvatarImageToken = userDetail.HeadImage,
                            SmallAvatar = userDetail.SmallHeadImage,
                            Id = userId,
                        };
                        // IsDeleted is passed beside the address, so a deleted account still
                        // yields a detail object rather than null.
                        return new UserDetail(userDetail.IsDeleted, userAddress);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Blocking twin of GetUserDetailAsync with the same field mapping, used by the be-friends
        /// notification path. A change to one mapping needs the same change in the other.
        /// </summary>
        public UserDetail GetUserDetail(string userId)
        {
            using (var request = MessagePool.GetMessage<GetUserAddressDetailRequest>())
            {
                request.AddressId = userId;
                var reply = _clientLeaf.Send(request);
                if (reply != null)
                {
                    var userDetail = GetUserAddressDetailResult.Convert(reply);
                    if (userDetail != null)
                    {
                        var userAddress = new LocalUserAddress
                        {
                            Department = userDetail.Department,
                            Email = userDetail.Email,
                            GenderType = userDetail.GenderType,
                            Region = userDetail.Region,
                            NickName = userDetail.NickName,
                            Hospital = userDetail.Hospital,
                            Name = userDetail.Name,
                            FullName = userDetail.FullName,
                            Phone = userDetail.Phone,
                            AvatarImageToken = userDetail.HeadImage,
                            SmallAvatar = userDetail.SmallHeadImage,
                            Id = userId,
                        };
                        return new UserDetail(userDetail.IsDeleted, userAddress);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Has three outcomes: GroupDetail(true) for a GroupNotExist code, a full detail when the
        /// reply converts to GetGroupFullDetailResult, and null otherwise. The end log line is
        /// written as soon as the reply arrives, before any mapping.
        /// </summary>
        public async Task<GroupDetail> GetGroupDetailAsync(string groupId)
        {
            Logger.WriteLineInfo("Start GetGroupDetailAsync");
            using (var request = MessagePool.GetMessage<GetGroupFullDetailRequest>())
            {
                request.AddressId = groupId;
                var reply = await _clientLeaf.SendAsync(request);
                Logger.WriteLineInfo("End GetGroupDetailAsync");
                if (reply != null)
                {

                    // Checked first so that a not-exist code returns before the detail conversion;
                    // any other result code falls through to it.
                    var resultMessage = ResultMessage.Convert(reply);
                    if (resultMessage != null)
                    {
                        if (resultMessage == CCR.GroupNotExist)
                        {
                            return new GroupDetail(true);
                        }
                    }

                    var groupDetail = GetGroupFullDetailResult.Convert(reply);
                    if (groupDetail != null)
                    {
                        var isDeleted = groupDetail.IsDelete;
                        var groupCreator = groupDetail.Creator;
                        var creator = new LocalUserAddress
                        {
                            Id = groupCreator.Id,
                            NickName = groupCreator.NickName,
                            Name = groupCreator.Name,
                            SmallAvatar = groupCreator.SmallHeadImage,
                            FullName = groupCreator.FullName
                        };

                        // Every member triggers manager lookups. For the avatar, the signed-in
                        // user's own cached avatar wins over the server copy, and any other member
                        // falls back through ?? to the server image.
                        List<LocalTableMember> members = groupDetail.Members.Select(
                            member => new LocalTableMember
                            {
                                TableId = groupId,
                                MemberId = member.Id,
                                SmallAvatar = GetMyAccountSmallAvatar(member.Id) ?? member.SmallHeadImage,
                                MemberName = GetMemberName(member)
                            }).ToList();

                        return new GroupDetail(groupId, groupDetail.Name, creator, members, isDeleted);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null when no account manager is registered or when the id is not the current
        /// account's, which lets the caller fall back with ??.
        /// </summary>
        private byte[] GetMyAccountSmallAvatar(string id)
        {
            var accountManager = AppManager.Instance.GetManager<IAccountManager>();
            if (accountManager != null && accountManager.CurrentAccountDetail.Id == id)
            {
                return accountManager.CurrentAccountDetail.SmallAvatar;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Name priority is the trimmed full name, then the nickname, then the plain name. Example:
        /// full name "  Ann Lee " gives "Ann Lee"; an empty full name with nickname "al" gives
        /// "al". Only the full name is trimmed.
        /// </summary>
        private string GetMemberName(UserAddressWithFullNameMessage member)
        {
            var id = member.Id;
            var name = member.Name;
            var nickName = member.NickName;
            var fullName = member.FullName;

            var locaUser = AppManager.Instance.GetManager<ILocalDataManager>().Get<LocalUserAddress>(id);

            if (!string.IsNullOrEmpty(fullName))
            {
                return fullName.Trim();
            }

            if (!string.IsNullOrEmpty(nickName))
            {
                return nickName;
            }

            return name;
        }

        /// <summary>
        /// Blocking load of the whole address book. Each entry is tried as a user and as a group,
        /// so a single entry that converts both ways would land in both lists.
        /// </summary>
        public void LoadAllAddresses()
        {
            using (var request = MessagePool.GetMessage<GetAllUserAddressRequest>())
            {
                var addressResult = GetAddressesResult.Convert(_clientLeaf.Send(request));
                if (addressResult != null)
                {
                    var userAddresses = new List<LocalUserAddress>();
                    var groupAddresses = new List<LocalGroupAddress>();
                    foreach (var address in addressResult.Addresses)
                    {
                        var result = UserAddressWithFullNameMessage.Convert(address);
                        if (result != null)
                        {
                            userAddresses.Add(new LocalUserAddress
                            {
                                Id = result.Id,
                                Name = result.Name,
                                NickName = result.NickName,
                                SmallAvatar = result.SmallHeadImage,
                                FullName = result.FullName
                            });
                        }

                        var groupResult = GroupAddressMessage.Convert(address);
                        if (groupResult != null)
                        {
                            groupAddresses.Add(new LocalGroupAddress
                            {
                                Id = groupResult.Id,
                                Name = groupResult.Name
                            });
                        }
                    }
                    // An empty contact list raises no ContactsLoaded, while GroupsLoaded below is
                    // raised even when its list is empty.
                    if (userAddresses.Any())
                    {
                        ContactsLoaded?.Invoke(this, userAddresses);
                    }

                    GroupsLoaded?.Invoke(this, groupAddresses);
                }
            }
        }

        /// <summary>
        /// Sends this account as the leaving member. It returns true only for an OK code; a null
        /// conversion or any other code returns false.
        /// </summary>
        public async Task<bool> ExitFromGroupAsync(string groupId)
        {
            using (var request = MessagePool.GetMessage<ExitGroupRequest>())
            {
                request.MemberId = _accountId;
                request.GroupId = groupId;
                var reply = ResultMessage.Convert(await _clientLeaf.SendAsync(request));
                if (reply != null)
                {
                    if (reply == CCR.OK)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Returns true only when the reply converts to an OK result code; every other reply,
        /// including none, returns false.
        /// </summary>
        public async Task<bool> DismissGroupAsync(string groupId)
        {
            using (var request = MessagePool.GetMessage<DismissGroupRequest>())
            {
                request.GroupId = groupId;
                var reply = ResultMessage.Convert(await _clientLeaf.SendAsync(request));
                if (reply != null)
                {
                    if (reply == CCR.OK)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Null id sequences are sent as null, not as empty lists. Outcomes are checked in order:
        /// OK, then GroupNotExist, then a list of missing accounts whose ids are returned to the
        /// caller. Anything else ends as Fail.
        /// </summary>
        public async Task<ChangeGroupMemberStatus> ChangeGroupMembersAsync(string groupId, IEnumerable<string> newMemberIds, IEnumerable<string> removeMemberIds)
        {
            using (var request = MessagePool.GetMessage<ChangeGroupMembersRequest>())
            {
                request.GroupId = groupId;
                request.AddMemberIds = newMemberIds?.ToList();
                request.RemoveMemberIds = removeMemberIds?.ToList();
                var reply = await _clientLeaf.SendAsync(request);
                if (reply != null)
                {
                    var resultMessage = ResultMessage.Convert(reply);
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

                    // 如果要邀请的联系人账号全部不存在
                    var accountIsNotExsiting = AccountsIsNotExsitingResult.Convert(reply);
                    if (accountIsNotExsiting != null)
                    {
                        return new ChangeGroupMemberStatus(ChangeMemberStatus.AccountsNotExisting, accountIsNotExsiting.AccountIds);
                    }
                }
            }

            return new ChangeGroupMemberStatus(ChangeMemberStatus.Fail);
        }

        /// <summary>
        /// Passes 10 * 1000 as a second argument to SendAsync, unlike every other request here,
        /// which calls it without one.
        /// </summary>
        public async Task<CreateGroupOutcome> CreateGroupAsync(string groupName, string[] userIds)
        {
            using (var request = MessagePool.GetMessage<CreateGroupRequest>())
            {
                request.Name = groupName;
                request.CreateUserId = _accountId;
                request.MemberIds = userIds;
                var reply = await _clientLeaf.SendAsync(request, 10 * 1000);
                if (reply != null)
                {
                    // Reply types are checked in a fixed order: duplicate name, success with the
                    // new group id, missing accounts, users who are not friends. Anything else
                    // ends as Fail.
                    var duplicatedGroupNameResult = DuplicatedGroupNameResult.Convert(reply);
                    if (duplicatedGroupNameResult != null)
                    {
                        return new CreateGroupOutcome(CreateGroupStatus.DuplcatedGroupName);
                    }

                    var createGroupSuccessResult = CreateGroupResult.Convert(reply);
                    if (createGroupSuccessResult != null)
                    {
                        return new CreateGroupOutcome(CreateGroupStatus.Success, createGroupSuccessResult.GroupId);
                    }

                    var isNotExsitingResult = AccountsIsNotExsitingResult.Convert(reply);
                    if (isNotExsitingResult != null)
                    {
                        return new CreateGroupOutcome(CreateGroupStatus.FriendsAccountIsNotExsiting);
                    }

                    var notMyFriendsResult = UsersIsNotFriendsResult.Convert(reply);
                    if (notMyFriendsResult != null)
                    {
                        return new CreateGroupOutcome(CreateGroupStatus.NotMyFriends);
                    }
                }

                return new CreateGroupOutcome(CreateGroupStatus.Fail);
            }
        }

        /// <summary>
        /// Matches local phone-book contacts against server accounts by phone number. A null
        /// contacts argument makes Select throw before anything is sent, and a missing or
        /// unexpected reply yields an empty list.
        /// </summary>
        public async Task<IEnumerable<ContactInfo>> GetUserByLocalContact(IEnumerable<ContactInfo> contacts)
        {
            var contactList = new List<ContactInfo>();
            var contactMessages = contacts.Select(c =>
            {
                var contactMessage = new ContactMessage { ContactId = c.ContactId };
                contactMessage.Phones = c.PhoneList?.ToList();
                // The outgoing user address is filled with empty strings and an empty byte array
                // rather than being left null.
                contactMessage.UserAddress = new UserAddressMessage { Id = string.Empty, Name = string.Empty, SmallHeadImage = new byte[0], NickName = string.Empty };

                return contactMessage;
            }).ToList();
            using (var request = MessagePool.GetMessage<GetAccountsByPhoneNumbersRequest>())
            {
                request.Contacts = contactMessages;
                request.CurrentUserId = _accountId;
                var result = GetAccountsByPhoneNumbersResult.Convert(await _clientLeaf.SendAsync(request));
                if (result != null)
                {
                    foreach (var contactMessage in result.Contacts)
                    {
                        // Only the id, name, avatar and nickname of the matched account are
                        // copied; the full name and other details are not.
                        var contactInfo = new ContactInfo
                        {
                            ContactId = contactMessage.ContactId,
                            PhoneList = contactMessage.Phones,
                            IsFriend = contactMessage.IsFriend,
                            UserAddress = new LocalUserAddress
                            {
                                Id = contactMessage.UserAddress.Id,
                                Name = contactMessage.UserAddress.Name,
                                SmallAvatar = contactMessage.UserAddress.SmallHeadImage,
                                NickName = contactMessage.UserAddress.NickName
                            }
                        };

                        contactList.Add(contactInfo);
                    }
                }
            }

            return contactList;
        }

        /// <summary>
        /// Blocking fetch of stored system messages. Friend and join-group applications are turned
        /// into events and other types are skipped. Every fetched message id, including the skipped
        /// ones, is then sent back in a GetSystemMessagesReply.
        /// </summary>
        public void LoadSystemMessages()
        {
            using (var request = MessagePool.GetMessage<GetSystemMessagesRequest>())
            {
                request.TargetUserId = _accountId;
                var result = GetSystemMessagesResult.Convert(_clientLeaf.Send(request));
                if (result != null)
                {
                    var systemMessages = result.SystemMessages;
                    foreach (var systemMsg in systemMessages)
                    {
                        switch (systemMsg.Type)
                        {
                            case SystemMessageType.ApplyFriend:
                            case SystemMessageType.ApplyJoinGroup:
                                ParseSystemApplyMessage(systemMsg);
                                break;
                        }
                    }

                    // The acknowledgement goes out only when at least one message was fetched; its
                    // own reply is not read.
                    if (systemMessages.Count > 0)
                    {
                        _clientLeaf.Send(new GetSystemMessagesReply
                        {
                            UserId = _accountId,
                            MessageIds = systemMessages.Select(x => x.Id).ToArray()
                        });
                    }
                }
            }
        }

        #region 通知处理

        /// <summary>
        /// Blocking follow-up for a group-created notice. When the address reply does not convert,
        /// the notice is dropped without an event.
        /// </summary>
        private void OnGroupCreatedNotification(string groupId)
        {
            using (var request = MessagePool.GetMessage<GetGroupAddressRequest>())
            {
                request.AddressId = groupId;
                var result = GetGroupAddressResult.Convert(_clientLeaf.Send(request));
                if (result != null)
                {
                    var id = result.GroupAddress.Id;
                    var groupName = result.GroupAddress.Name;
                    OnGroupCreated(new LocalGroupAddress { Id = id, Name = groupName });
                }
            }
        }

        private void OnCreateFriendshipReceived(LocalUserAddress localUserAddress)
        {
            CreateFriendshipReceived?.Invoke(this, localUserAddress);
        }
        /// <summary>
        /// Logs the sender and apply details before raising ApplyBeFriendReceived.
        /// </summary>
        private void OnFriendApplied(ApplyBeFriendEventArgs e)
        {
            Logger.WriteLineInfo("Community On Friend Applied Received(SenderName:" + e.SenderName + ",SenderId:" + e.SenderId + ",AppllyId:" + e.AppllyId + ",ApplyMessage:" + e.ApplyMessage);
            ApplyBeFriendReceived?.Invoke(this, e);
        }

        /// <summary>
        /// Blocking single-address lookup. It returns null when the reply does not convert, and
        /// every caller then skips its event.
        /// </summary>
        private UserAddressMessage GetUserAddressMessage(string userAddressId)
        {
            using (var request = MessagePool.GetMessage<GetUserAddressRequest>())
            {
                request.AddressId = userAddressId;
                var result = GetUserAddressResult.Convert(_clientLeaf.Send(request));
                return result?.UserAddress;
            }
        }

        private void OnJoinGroupApplied(ApplyJoinInGroupEventArgs e)
        {
            ApplyJoinInGroupReceived?.Invoke(this, e);
        }

        private void OnGroupCreated(LocalGroupAddress localGroup)
        {
            GroupCreated?.Invoke(this, localGroup);
        }

        #endregion

        /// <summary>
        /// Uses the accountId argument, not the stored account. It returns the contact ids from the
        /// result, or an empty list when the reply is missing, of another type, or when any
        /// exception occurs; exceptions are logged.
        /// </summary>
        public async Task<IEnumerable<string>> GetApplyForms(string accountId, IEnumerable<string> contactIds)
        {
            try
            {
                using (var request = MessagePool.GetMessage<GetApplyFormsRequest>())
                {
                    request.AccountId = accountId;
                    request.ContactIds = contactIds;
                    var reply = await _clientLeaf.SendAsync(request);
                    if (reply != null)
                    {
                        var getApplyFormsResult = GetApplyFormsResult.Convert(reply);
                        if (getApplyFormsResult != null)
                        {
                            return getApplyFormsResult.ContactIds;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.WriteLineError(string.Format("Get apply forms fail:{0}", exception));
            }

            return new List<string>();
        }

        /// <summary>
        /// Both friend and group acceptances send an ApplyFriendResult with Agree status; only
        /// ApplyType tells them apart. An OK code gives Success, an exception is logged at info
        /// level and gives Error, and anything else gives Failed.
        /// </summary>
        private async Task<AcceptApplyEnum> AcceptApplyInfo(string applyId, ApplyType applyType)
        {
            try
            {
                using (var request = MessagePool.GetMessage<ApplyFriendResult>())
                {
                    request.ApplyId = applyId;
                    request.Status = ApplyResultStatus.Agree;
                    request.ApplyType = applyType;
                    var resultMessage = ResultMessage.Convert(await _clientLeaf.SendAsync(request));
                    if (resultMessage != null && resultMessage == CCR.OK)
                    {
                        return AcceptApplyEnum.Success;
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.WriteLineInfo(string.Format("Task<bool> AcceptApplyInfo: applyId:{0}; ApplyType :{1} \r\n error:{2}", applyId, applyType, exception));
                return AcceptApplyEnum.Error;
            }

            return AcceptApplyEnum.Failed;
        }

        private void OnGroupMemberRemoved(string groupId, string memberId)
        {
            GroupMemberRemoved?.Invoke(this, new GroupMemberRemovedArgs(groupId, memberId));
        }

        /// <summary>
        /// Content is read as semicolon-separated fields. Example: "a1;u7;hello" gives apply id a1,
        /// sender u7 and message hello. For a join request, "a1;u7;g3;hi" also gives group g3 and
        /// message hi. The message is whatever follows the last field read, so it may itself
        /// contain semicolons. Empty or null content raises nothing.
        /// </summary>
        private void ParseSystemApplyMessage(SystemMessage systemMessage)
        {
            var messageType = systemMessage.Type;
            var messageContent = systemMessage.MessageContent;
            if (!string.IsNullOrEmpty(messageContent))
            {
                var remaining = messageContent;
                string applyId = string.Empty, senderId = string.Empty, groupId = string.Empty, applyMessage = string.Empty;
                // The first separator ends the apply id. Without it, the whole text stays in remaining
                // and is read for the sender id next.
                int index = remaining.IndexOf(';');
                if (index != -1)
                {
                    applyId = remaining.Substring(0, index);
                    remaining = remaining.Substring(index + 1);
                }
                // When no second separator exists, sender id and message both stay empty, and the
                // address lookup below still runs with that sender id.
                index = remaining.IndexOf(';');
                if (index != -1)
                {
                    senderId = remaining.Substring(0, index);
                    if (messageType == SystemMessageType.ApplyJoinGroup)
                    {
                        remaining = remaining.Substring(index + 1);
                        index = remaining.IndexOf(';');
                        if (index != -1)
                        {
                            groupId = remaining.Substring(0, index);
                        }
                    }
                    // In the join case without a third separator, index is -1, so Substring(0)
                    // keeps the whole remainder as the message and the group id stays empty; for
                    // example "a1;u7;hi" gives message "hi" and no group.
                    applyMessage = remaining.Substring(index + 1);
                }

                var userAddressMessage = GetUserAddressMessage(senderId);
                if (userAddressMessage != null)
                {
                    var senderName = userAddressMessage.Name;
                    var smallHeadImage = userAddressMessage.SmallHeadImage;
                    if (messageType == SystemMessageType.ApplyJoinGroup)
                    {
                        OnJoinGroupApplied(new ApplyJoinInGroupEventArgs(groupId, applyId, senderId, senderName, smallHeadImage, applyMessage));
                    }
                    else
                    {
                        OnFriendApplied(new ApplyBeFriendEventArgs(applyId, senderId, senderName, smallHeadImage, applyMessage));
                    }
                }
            }
        }

        /// <summary>
        /// Removes the handler before clearing the field, so the leaf no longer calls into this
        /// instance. A second call finds the field null, skips the removal, and only clears the
        /// fields again.
        /// </summary>
        public void Dispose()
        {
            _accountId = string.Empty;
            if (_clientLeaf != null)
            {
                _clientLeaf.MessageArrived -= OnMessageArrived;
            }
            _clientLeaf = null;
        }
    }
}
