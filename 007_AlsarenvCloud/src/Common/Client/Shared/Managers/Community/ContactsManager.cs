/*
 * Keeps an in-memory friend list and the local store in step with the community service and the
 * message manager. The constructor subscribes handlers to friend-deletion, contacts-loaded,
 * friend-request, delete-friend and create-friendship events. Each handler adds, updates or
 * removes entries in both the NotificationList and LocalDataManager, then raises
 * ContactInfoUpdated, ApplyBeFriendReceived or DeleteFriendReceived for listeners. Every change to
 * the list is passed through a callback to the base class's OnAddressCollectionChanged.
 * LoadDataBeforeShowMainPage fills the list from local storage, and LoadDataAfterShowMainPage asks
 * the community client for addresses and system messages. OnDisposeManagedResource removes the
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Enums;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.WebSocketService.Client.SDK.Data;
using Alsaren.vCloud.Protocol.Messages.Client.AddressBook;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Community
{
	public class ContactsManager : AddressManagerBase<LocalUserAddress>, IContactsManager
	{
		/// <summary>
		/// In-memory friend list; adds and removes on it are reported to
		/// OncollectionChangedCallback, so code that changes it must keep LocalDataManager
		/// consistent by hand.
		/// </summary>
		private readonly NotificationList<LocalUserAddress> _contactsAddress;
		private readonly IMessageManager _messageManager;

		public IEnumerable<LocalUserAddress> ContactsAddresses => _contactsAddress;

		public event EventHandler<IEnumerable<IChangedContactInfo>> ContactInfoUpdated;
		public event EventHandler<ApplyBeFriendEventArgs> ApplyBeFriendReceived;
		public event EventHandler<string> DeleteFriendReceived;

		public ContactsManager()
		{
			// The list and its callback are created before any event handler is attached, so
			// handlers never see a null list.
			_contactsAddress = new NotificationList<LocalUserAddress>(OncollectionChangedCallback, 4);
			_messageManager = AppManager.Instance.GetManager<IMessageManager>();
			_messageManager.FriendsDeleted += OnFriendsDeleted;
			VCloudClientManager.Community.ContactsLoaded += OnContactsLoaded;
			VCloudClientManager.Community.ApplyBeFriendReceived += OnApplyBeFriendReceived;
			VCloudClientManager.Community.DeleteFriendReceived += OnDeleteFriendReceived;
			VCloudClientManager.Community.CreateFriendshipReceived += OnCreateFriendshipReceived;
		}

		/// <summary>
		/// Server-side load: requests all addresses and system messages from the community client,
		/// while contacts already loaded locally stay in the list.
		/// </summary>
		public void LoadDataAfterShowMainPage()
		{
			Logger.WriteLineInfo("Begin ContactsManager OnLogin ");
			VCloudClientManager.Community.LoadAllAddresses();
			VCloudClientManager.Community.LoadSystemMessages();
			Logger.WriteLineInfo("End ContactsManager OnLogin ");
		}

		/// <summary>
		/// Local-only load, so the main page can show stored contacts before any server data
		/// arrives.
		/// </summary>
		public void LoadDataBeforeShowMainPage()
		{
			Logger.WriteLineInfo("Begin ContactsManager OnLogin");
			LoadLocalContacts();
			Logger.WriteLineInfo("End ContactsManager OnLogin");
		}

		public IEnumerable<LocalApplyFriendInfo> GetAllApplyBeFriendInfoes()
		{
			// Returns every stored friend request, newest first by CreateTime, whatever its
			// ApplyStatus.
			return LocalDataManager.GetAll<LocalApplyFriendInfo>().OrderByDescending(m => m.CreateTime);
		}

		/// <summary>
		/// Matches phone contacts against server users and reconciles the friend list. A result
		/// marked IsFriend whose Id is not listed is stored and added. A non-friend whose Id is
		/// listed is deleted and removed. Any exception is logged and an empty list is returned
		/// instead.
		/// </summary>
		public async Task<IEnumerable<ContactInfo>> GetUsersByPhonesAsync(IEnumerable<ContactInfo> contacts)
		{
			try
			{
				var result = await VCloudClientManager.Community.GetUserByLocalContact(contacts);
				// Materialises the server result once, so the loop and the returned value use the
				// same items.
				var contactInfoList = result as IList<ContactInfo> ?? result.ToList();
				foreach (var contactInfo in contactInfoList)
				{
				    var user = contactInfo.UserAddress;
				    if (contactInfo.IsFriend)
				    {
				        if (_contactsAddress.All(u => u.Id != user.Id))
				        {
				            LocalDataManager.Store(user);
				            _contactsAddress.Add(user);
				        }
				    }
				    else
				    {
				        if (_contactsAddress.FirstOrDefault(x => x.Id == user.Id) != null)
				        {
				            LocalDataManager.Delete(user);
				            _contactsAddress.Remove(user);
				        }
				    }
				}
				return contactInfoList;
			}
			catch (Exception e)
			{
				Logger.WriteLineError($"GetUsersByPhones, exception:{e}");
			}
			return new List<ContactInfo>();
		}

		/// <summary>
		/// Pass-through search; the result does not change the friend list.
		/// </summary>
		public async Task<IEnumerable<LocalUserAddress>> SearchUserAddress(string keyword)
		{
			return await VCloudClientManager.Community.SearchUserAddress(keyword);
		}

		/// <summary>
		/// Deletes only one-to-one chats the friend belongs to; group chats are skipped. The flag
		/// is forwarded to RemoveChatTable, and RemoveFriend passes true.
		/// </summary>
		public void RemoveFriendRelatedChat(string friendId, bool remveChatTableMember = false)
		{
			var tableMembers = LocalDataManager.GetMany<LocalTableMember>(m => m.MemberId == friendId);
			foreach (var m in tableMembers)
			{
				var chatTable = LocalDataManager.Get<LocalChatTable>(m.TableId);
				{
					if (chatTable != null && !chatTable.IsGroup)
					{
						// 删除聊天记录
						_messageManager.RemoveChatTable(chatTable.Id, remveChatTableMember);
					}
				}
			}
		}
		/// <summary>
		/// Returns the first non-group chat table the friend is a member of, or null if none
		/// exists.
		/// </summary>
		public LocalChatTable GetChatTablebyfriendId(string friendId)
		{
			var tableMembers = LocalDataManager.GetMany<LocalTableMember>(m => m.MemberId == friendId);
			if (tableMembers != null)
			{
				foreach (var m in tableMembers)
				{
					var chatTable = LocalDataManager.Get<LocalChatTable>(m.TableId);
					{
						if (chatTable != null && !chatTable.IsGroup)
						{
							return chatTable;
						}
					}
				}
			}
			return null;

		}

		public async Task<IEnumerable<string>> GetApplyForms(string accountId, IEnumerable<string> contactIds)
		{
			return await VCloudClientManager.Community.GetApplyForms(accountId, contactIds);
		}

		public async Task<AcceptApplyEnum> AcceptBeFriendAsync(LocalApplyFriendInfo applyInfo)
		{
			// Failed is only the starting value; the server's answer replaces it, and an exception
			// turns it into Error.
			var beFriendResult = AcceptApplyEnum.Failed;
			try
			{
				beFriendResult = await VCloudClientManager.Community.AcceptBeFriendAsync(applyInfo.Id);
				if (beFriendResult == AcceptApplyEnum.Success)
				{
					applyInfo.ApplyStatus = ApplyStatus.Accept;
                    // The Store below is the only statement this if guards. An accepted request
                    // with a blank SenderName is therefore marked Accept in memory only.
                    if (!string.IsNullOrWhiteSpace(applyInfo.SenderName))
					LocalDataManager.Store(applyInfo);
				}
			}
			catch (Exception e)
			{
				Logger.WriteLineError($"Accept be friend error:{e}");
				beFriendResult = AcceptApplyEnum.Error;
			}
			return beFriendResult;
		}

		public async Task<ApplyResultInfo> ApplyContactAsync(string friendId, string description = "")
		{
			// Always sends a Friend application; description defaults to empty.
			return await VCloudClientManager.Community.ApplyAsync(ApplyType.Friend, friendId, description);
		}

		/// <summary>
		/// Local cleanup runs only after the server confirms the deletion. A false answer or an
		/// exception leaves local data untouched, and the method returns false.
		/// </summary>
		public async Task<bool> DeleteContactAsync(string friendId)
		{
			var deleteFriendResult = false;
			try
			{
				deleteFriendResult = await VCloudClientManager.Community.DeleteFriendAsync(friendId);
				if (deleteFriendResult)
				{
					RemoveFriend(friendId);
				}
			}
			catch (Exception e)
			{
				Logger.WriteLineError($"delete contact error:{e}");
			}
			return deleteFriendResult;
		}

		/// <summary>
		/// Removal order: one-to-one chats, the stored address, stored friend requests from that
		/// sender, then the list entry. The list entry is found by Id, so the list's own instance
		/// is the one removed.
		/// </summary>
		private void RemoveFriend(string friendId)
		{
			// 删除相关会话
			RemoveFriendRelatedChat(friendId, remveChatTableMember: true);

			// 删除本地联系人
			LocalDataManager.Delete<LocalUserAddress>(friendId);
			// 删除本地回复信息
			LocalDataManager.Delete<LocalApplyFriendInfo>(m => m.SenderId == friendId);

			var friend = _contactsAddress.FirstOrDefault(m => m.Id == friendId);
			if (friend != null) _contactsAddress.Remove(friend);
		}

		/// <summary>
		/// Refreshes a user from the server. A user flagged IsDeleted is removed locally. A live
		/// user is merged into the matching list entry, if there is one. The method returns null
		/// when the server returns none or an exception is logged.
		/// </summary>
		public async Task<UserDetail> GetUserDetailAsync(string userId)
		{
			UserDetail userDetail = null;
			try
			{
				userDetail = await VCloudClientManager.Community.GetUserDetailAsync(userId);
				if (userDetail != null)
				{
					if (!userDetail.IsDeleted)
					{
                        // 对方存在并且还是联系人, 则更新联系人资料
                        var existingFriend = ContactsAddresses.FirstOrDefault(m => m.Id == userDetail.LocalUserAddress.Id);
						if (existingFriend != null)
							UpdateExistingContact(existingFriend, userDetail.LocalUserAddress);
					}
					else
					{
						RemoveFriend(userId);
					}
				}
			}
			catch (Exception e)
			{
				Logger.WriteLineError($"get user detail error:{e}");
			}
			return userDetail;
		}

        /// <summary>
        /// Synchronous counterpart. Unlike GetUserDetailAsync, it never removes a deleted user; it
        /// only updates a listed, non-deleted one.
        /// </summary>
        public UserDetail GetUserDetail(string userId)
        {
            UserDetail userDetail = null;
            try
            {
                userDetail = VCloudClientManager.Community.GetUserDetail(userId);
                if (userDetail != null && !userDetail.IsDeleted)
                {
                    // 对方存在并且还是联系人, 则更新联系人资料
                    var existingFriend =
                        ContactsAddresses.FirstOrDefault(m => m.Id == userDetail.LocalUserAddress.Id);
                    if (existingFriend != null)
                        UpdateExistingContact(existingFriend, userDetail.LocalUserAddress);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"get user detail error:{e}");
            }
            return userDetail;
        }

		#region 【私有方法】

		/// <summary>
		/// Performs full local removal and raises DeleteFriendReceived once per id, in input order.
		/// </summary>
		private void OnFriendsDeleted(object sender, IEnumerable<string> e)
		{
			foreach (var friendId in e)
			{
				RemoveFriend(friendId);
				DeleteFriendReceived?.Invoke(this, friendId);
			}
		}

        /// <summary>
        /// Merges the server's contact list. With A, B, C listed and A, B, D received, A and B go
        /// through UpdateExistingContact, D is added and stored, and C is treated as deleted on the
        /// server. All of this runs inside LockOnCollectionChanged.
        /// </summary>
        private void OnContactsLoaded(object sender, IList<LocalUserAddress> contacts)
        {
            // Lazy query over contacts, re-evaluated by each Contains check below.
            var contactIds = contacts.Select(n => n.Id);
            using (_contactsAddress.LockOnCollectionChanged())
            {
                foreach (var contact in contacts)
                {
                    var existingContact = _contactsAddress.FirstOrDefault(m => m.Id == contact.Id);
                    if (existingContact != null)
                    {
                        UpdateExistingContact(existingContact, contact);
                    }
                    else
                    {
                        _contactsAddress.Add(contact);
                        LocalDataManager.Store(contact);
                    }
                }

                // 处理服务器已删除的联系人
                var deletedAddresses = _contactsAddress.Where(m => !contactIds.Contains(m.Id)).ToList();
                // Removes stored addresses and list entries, then deletes private chat tables
                // whose members include the contact. OnFriendsDeleted then runs RemoveFriend again
                // and raises DeleteFriendReceived for each id.
                if (deletedAddresses.Any())
                {
                    LocalDataManager.DeleteMany(deletedAddresses.Select(m => m.Id).ToList());
                    deletedAddresses.ForEach(m => _contactsAddress.Remove(m));

                    // 获取私聊信息
                    var localChatTables = LocalDataManager.GetAll<LocalChatTable>();
                    // 处理服务器已删除的联系人的私聊消息
                    deletedAddresses.ForEach(c =>
                    {
                        // Only non-group tables are deleted, so a removed contact's group chats
                        // survive.
                        var needDeleteChatTables = localChatTables.Where(t => !t.IsGroup && t.TableMembers.Any(m => m.Id == c.Id));
                        LocalDataManager.DeleteMany(needDeleteChatTables);
                    });
                    OnFriendsDeleted(sender, deletedAddresses.Select(x => x.Id));
                }
            }
        }

		/// <summary>
		/// Copies changed fields from newContact onto the listed instance and collects change
		/// records for ContactInfoUpdated. Most fields are copied only when the new value is
		/// non-null or non-empty, so missing server data never clears stored values.
		/// </summary>
		private void UpdateExistingContact(LocalUserAddress existingContact, LocalUserAddress newContact)
		{
			var updated = false;
			var changedContactInfos = new List<IChangedContactInfo>();
            
            //修改聊天室中的姓名
            if (existingContact.DisplayName != newContact.DisplayName)
            {
                // Chat table member names follow the new DisplayName even if nothing else changes.
                // This store happens independently of the updated flag.
                var tableMembers = LocalDataManager.GetMany<LocalTableMember>(m => m.MemberId == existingContact.Id).ToList();
                tableMembers.ForEach(m => m.MemberName = newContact.DisplayName);
                LocalDataManager.StoreMany(tableMembers);
            }
            // Only NickName is copied here; existingContact.DisplayName itself is not assigned.
            // The change record carries newContact.DisplayName.
            if (existingContact.DisplayName != newContact.DisplayName || existingContact.NickName != newContact.NickName)
			{
				updated = true;
				existingContact.NickName = newContact.NickName;
				changedContactInfos.Add(new ChangedContactDisplayName(existingContact.Id, newContact.DisplayName));
			}

			if (newContact.FullName != null && existingContact.FullName != newContact.FullName)
			{
				updated = true;
				existingContact.FullName = newContact.FullName;
				changedContactInfos.Add(new ChangedContactFullName(existingContact.Id, existingContact.FullName));
			}

			// An empty new avatar is ignored. A differing one replaces the stored avatar and is
			// pushed to every chat table member row for this contact.
			if (newContact.SmallAvatar.Any() && !existingContact.SmallAvatar.SequenceEqual(newContact.SmallAvatar))
			{
				updated = true;
				existingContact.SmallAvatar = newContact.SmallAvatar;
				changedContactInfos.Add(new ChangedContactAvatar(existingContact.Id, existingContact.SmallAvatar));
                //修改聊天室中的头像
                var tableMembers = LocalDataManager.GetMany<LocalTableMember>(m => m.MemberId == existingContact.Id).ToList();
                tableMembers.ForEach(m => m.SmallAvatar = existingContact.SmallAvatar);
                LocalDataManager.StoreMany(tableMembers);
            }
			//存储AvatarImageToken
			if (newContact.AvatarImageToken != null && existingContact.AvatarImageToken != newContact.AvatarImageToken)
			{
				existingContact.AvatarImageToken = newContact.AvatarImageToken;
				updated = true;
			}

			// Department and Hospital are updated together. If either one differs, each is
			// overwritten only when its new value is not null.
			if ((newContact.Department != null && existingContact.Department != newContact.Department)
				|| (newContact.Hospital != null && existingContact.Hospital != newContact.Hospital))
			{
				existingContact.Department = newContact.Department ?? existingContact.Department;
				existingContact.Hospital = newContact.Hospital ?? existingContact.Hospital;
				updated = true;
			}

			// Email and Phone are paired in the same way as Department and Hospital. A change in
			// one copies both, except that a null new value keeps the stored one.
			if ((newContact.Email != null && existingContact.Email != newContact.Email)
				|| (newContact.Phone != null && existingContact.Phone != newContact.Phone))
			{
				existingContact.Email = newContact.Email ?? existingContact.Email;
				existingContact.Phone = newContact.Phone ?? existingContact.Phone;
				updated = true;
			}

			// GenderType has no null guard, so the incoming value always wins when it differs.
			if (existingContact.GenderType != newContact.GenderType)
			{
				existingContact.GenderType = newContact.GenderType;
				updated = true;
			}

            // One Store and one event cover all changes. The list may be empty: if only GenderType
            // differs, updated is true and listeners get zero change records.
            if (updated)
			{
				LocalDataManager.Store(existingContact);
				ContactInfoUpdated?.Invoke(this, changedContactInfos);
			}
        }

        #endregion

        /// <summary>
        /// 初始化加载本地联系人
        /// </summary>
        private void LoadLocalContacts()
        {
            // Adds copies, not the stored instances. Fields absent from the initializer, such as
            // Email, keep their defaults in the copy.
            var contacts = LocalDataManager.GetAll<LocalUserAddress>();
            using (_contactsAddress.LockOnCollectionChanged())
            {
                foreach (var contact in contacts)
                {
                    _contactsAddress.Add(new LocalUserAddress()
                    {
                        Id = contact.Id,
                        SmallAvatar = contact.SmallAvatar,
                        AvatarImageToken = contact.AvatarImageToken,
                        Phone = contact.Phone,
                        Hospital = contact.Hospital,
                        Department = contact.Department,
                        GenderType = contact.GenderType,
                        Region = contact.Region,
                        NickName = contact.NickName,
                        Name = contact.Name,
                        FullName = contact.FullName,
                    });
                }
            }
        }

		/// <summary>
		/// Forwards added and removed items to the base class's address handling.
		/// </summary>
		private void OncollectionChangedCallback(object sender, CollectionChangedArgs<LocalUserAddress> e)
		{
			OnAddressCollectionChanged(e.AddedItems, e.RemovedItems);
		}

		/// <summary>
		/// Stores each incoming request as Unhandle, with local time as CreateTime, before
		/// forwarding the same args to subscribers.
		/// </summary>
		private void OnApplyBeFriendReceived(object sender, ApplyBeFriendEventArgs e)
		{
			Logger.WriteLineInfo("Store LocalApplyFriendInfo : Id:" + e.AppllyId + " ; SenderName:" + e.SenderName + " ; OnApplyBeFriendReceived");
			var applyBeFriendInfo = new LocalApplyFriendInfo
			{
				Id = e.AppllyId,
				SenderId = e.SenderId,
				CreateTime = DateTime.Now,
				ApplyStatus = ApplyStatus.Unhandle,
				RequestMessage = e.ApplyMessage,
				SenderName = e.SenderName,
				SmallAvatar = e.SenderSmallAvatar
			};
			LocalDataManager.Store(applyBeFriendInfo);
			Logger.WriteLineInfo("Store LocalApplyFriendInfo : Id:" + e.AppllyId + " ; SenderName:" + e.SenderName + " ; ApplyStatus:" + applyBeFriendInfo.ApplyStatus);
			ApplyBeFriendReceived?.Invoke(this, e);
		}
		
		/// <summary>
		/// Server-pushed deletion gets the same local cleanup and event as a deletion reported by
		/// the message manager.
		/// </summary>
		private void OnDeleteFriendReceived(object sender, string friendId)
		{
			RemoveFriend(friendId);
			DeleteFriendReceived?.Invoke(this, friendId);
		}

		/// <summary>
		/// Marks the newest stored request from this sender as Accept, then adds the user or merges
		/// it into the existing entry. Exceptions are logged and swallowed, so a failure part-way
		/// can leave the request updated without the contact.
		/// </summary>
		private void OnCreateFriendshipReceived(object sender, LocalUserAddress e)
		{
            try
            {
                var thisApply = LocalDataManager.GetAll<LocalApplyFriendInfo>().OrderByDescending(x => x.CreateTime).FirstOrDefault(p => p.SenderId == e.Id);

                if (thisApply != null)
                {
                    thisApply.ApplyStatus = ApplyStatus.Accept;
                    LocalDataManager.Store(thisApply);
                }
                var existingContact = _contactsAddress.FirstOrDefault(m => m.Id == e.Id);
                if (existingContact == null)
                {
                    _contactsAddress.Add(e);
                    LocalDataManager.Store(e);
                }
                else
                {
                    UpdateExistingContact(existingContact, e);
                }
            }
            catch (Exception m)
            {
                Logger.WriteLineError($"CreateFriendshipReceived Error{m}");
            }
		}

		/// <summary>
		/// Detaches the five handlers attached in the constructor, so the community client and
		/// message manager stop calling into this instance.
		/// </summary>
		protected override void OnDisposeManagedResource()
		{
			VCloudClientManager.Community.ContactsLoaded -= OnContactsLoaded;
			VCloudClientManager.Community.ApplyBeFriendReceived -= OnApplyBeFriendReceived;
			VCloudClientManager.Community.DeleteFriendReceived -= OnDeleteFriendReceived;
			VCloudClientManager.Community.CreateFriendshipReceived -= OnCreateFriendshipReceived;
			_messageManager.FriendsDeleted -= OnFriendsDeleted;
		}
		/// <summary>
		/// Empties only the in-memory list. Stored contacts and event subscriptions remain, and
		/// LoadDataBeforeShowMainPage can refill the list.
		/// </summary>
		public void ClearCache()
		{
			_contactsAddress.Clear();
		}
	}
}
