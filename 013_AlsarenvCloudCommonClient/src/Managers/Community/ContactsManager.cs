/*
 * Keeps an in-memory list of the user's contacts in step with the local store and with events from
 * VCloudClientManager.Community and the message manager. At startup LoadDataBeforeShowMainPage
 * fills the list from stored addresses, and LoadDataAfterShowMainPage asks the server to load
 * addresses and system messages. A server contact list handed to OnContactsLoaded is merged in:
 * new entries are added, changed ones updated and missing ones removed. Friend requests, new
 * friendships and deletions are applied to the store and the list, then re-raised to subscribers.
 * Adds and removes on the list are passed to the base class through OnAddressCollectionChanged,
 * and field changes to known contacts all go through UpdateExistingContact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Enums;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class ContactsManager:AddressManagerBase<LocalUserAddress>,IContactsManager
    {
        /// <summary>
        /// Raised only from UpdateExistingContact after it stores a changed contact. The sequence
        /// can be empty, because token, department, hospital, email, phone and gender changes are
        /// stored without adding a change record.
        /// </summary>
        public event EventHandler<IEnumerable<IChangedContactInfo>> ContactInfoUpdated;

        /// <summary>
        /// Exposes the live list itself, so callers see later adds and removes rather than a
        /// snapshot.
        /// </summary>
        public IEnumerable<LocalUserAddress> ContactsAddresses => _contactsAddress;

        /// <summary>
        /// Every add and remove on this list goes through OncollectionChangedCallback.
        /// </summary>
        private readonly NotificationList<LocalUserAddress> _contactsAddress;
        /// <summary>
        /// Resolved once in the constructor and used both for the FriendsDeleted subscription and
        /// for removing chat tables.
        /// </summary>
        private readonly IMessageManager _messageManager;

        public event EventHandler<ApplyBeFriendEventArgs> ApplyBeFriendReceived;
        public event EventHandler<string> DeleteFriendReceived;

        /// <summary>
        /// The message manager is dereferenced immediately, so GetManager returning null would
        /// throw here. The five subscriptions made here are undone in OnDisposeManagedResource.
        /// </summary>
        public ContactsManager()
        {
            _contactsAddress = new NotificationList<LocalUserAddress>(OncollectionChangedCallback, 4);
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            _messageManager.FriendsDeleted += OnFriendsDeleted;
            VCloudClientManager.Community.ContactsLoaded += OnContactsLoaded;
            VCloudClientManager.Community.ApplyBeFriendReceived += OnApplyBeFriendReceived;
            VCloudClientManager.Community.DeleteFriendReceived += OnDeleteFriendReceived;
            VCloudClientManager.Community.CreateFriendshipReceived += OnCreateFriendshipReceived;

        }

        /// <summary>
        /// Only starts the server loads; it does not touch the in-memory list itself.
        /// </summary>
        public void LoadDataAfterShowMainPage()
        {
            Logger.WriteLineInfo("Begin ContactsManager OnLogin ");
            VCloudClientManager.Community.LoadAllAddresses();
            VCloudClientManager.Community.LoadSystemMessages();
            Logger.WriteLineInfo("End ContactsManager OnLogin ");
        }

        /// <summary>
        /// Reads the local store into the list synchronously, so stored contacts are available
        /// before any server refresh.
        /// </summary>
        public void LoadDataBeforeShowMainPage()
        {
            Logger.WriteLineInfo("Begin ContactsManager OnLogin");
            LoadLocalContacts();
            Logger.WriteLineInfo("End ContactsManager OnLogin");
        }

        /// <summary>
        /// Queries the store on each call and returns requests newest first by CreateTime.
        /// </summary>
        public IEnumerable<LocalApplyFriendInfo> GetAllApplyBeFriendInfoes()
        {
            return LocalDataManager.GetAll<LocalApplyFriendInfo>().OrderByDescending(m => m.CreateTime);
        }

        /// <summary>
        /// Each returned user is reconciled against the list: a friend not yet present is stored
        /// and added, and a non-friend that is present is deleted and removed. The full server
        /// result, non-friends included, is returned. On any exception the error is logged and an
        /// empty list is returned, while changes already made for earlier users stay in place.
        /// </summary>
        public async Task<IEnumerable<ContactInfo>> GetUsersByPhonesAsync(IEnumerable<ContactInfo> contacts)
        {
            try
            {
                var users = (await VCloudClientManager.Community.GetUserByLocalContact(contacts)).ToList();
                foreach (var user in users)
                {
                    var localUserAddress = user.UserAddress;
                    if (user.IsFriend)
                    {
                        // The Id check keeps repeated lookups from adding the same friend twice.
                        if (_contactsAddress.All(u => u.Id != localUserAddress.Id))
                        {
                            LocalDataManager.Store(localUserAddress);
                            _contactsAddress.Add(localUserAddress);
                        }
                    }
                    else
                    {
                        var address = _contactsAddress.FirstOrDefault(x => x.Id == localUserAddress.Id);
                        if (address != null)
                        {
                            LocalDataManager.Delete(localUserAddress);
                            _contactsAddress.Remove(localUserAddress);
                        }
                    }
                }
                return users;
            }
            catch (Exception err)
            {
                Logger.WriteLineError($"GetUsersByPhones, exception:{err}");
            }
            return new List<ContactInfo>();
        }

        /// <summary>
        /// Passes straight through to the server search and does not change the contact list.
        /// </summary>
        public async Task<IEnumerable<LocalUserAddress>> SearchUserAddress(string keyword)
        {
            return await VCloudClientManager.Community.SearchUserAddress(keyword);
        }

        /// <summary>
        /// Finds chats through the friend's table-member records and removes only one-to-one chats,
        /// leaving group chats the friend belongs to. The flag is passed unchanged to
        /// RemoveChatTable.
        /// </summary>
        public void RemoveFriendRelatedChat(string friendId, bool remveChatTableMember = false)
        {
            var tableMembers = LocalDataManager.GetMany<LocalTableMember>(m => m.MemberId == friendId);
            foreach (var tableMember in tableMembers)
            {
                var chatTable = LocalDataManager.Get<LocalChatTable>(tableMember.TableId);
                if (chatTable != null && !chatTable.IsGroup)
                {
                    _messageManager.RemoveChatTable(chatTable.Id, remveChatTableMember);
                }
            }
        }

        /// <summary>
        /// Returns the first non-group chat found through the friend's table-member records, in the
        /// order GetMany yields them, or null when there is none.
        /// </summary>
        public LocalChatTable GetChatTablebyfriendId(string friendId)
        {
            var tableMembers = LocalDataManager.GetMany<LocalTableMember>(m => m.MemberId == friendId);
            if (tableMembers != null)
            {
                foreach (var tableMember in tableMembers)
                {
                    var chatTable = LocalDataManager.Get<LocalChatTable>(tableMember.TableId);
                    if (chatTable != null && !chatTable.IsGroup)
                    {
                        return chatTable;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Passes straight through to the server and returns its result unchanged.
        /// </summary>
        public async Task<IEnumerable<string>> GetApplyForms(string accountId,IEnumerable<string> contactIds)
        {
            return await VCloudClientManager.Community.GetApplyForms(accountId,contactIds);
        }

        /// <summary>
        /// The result starts as Failed and is replaced by the server's answer, so Failed means the
        /// server refused while Error means an exception was caught. Only Success sets the status
        /// to Accept. The record is stored only when SenderName is not blank; otherwise the new
        /// status exists only on the passed object.
        /// </summary>
        public async Task<AcceptApplyEnum> AcceptBeFriendAsync(LocalApplyFriendInfo applyInfo)
        {
            var result = AcceptApplyEnum.Failed;
            try
            {
                result = await VCloudClientManager.Community.AcceptBeFriendAsync(applyInfo.Id);
                if (result == AcceptApplyEnum.Success)
                {
                    applyInfo.ApplyStatus = ApplyStatus.Accept;
                    if (!string.IsNullOrWhiteSpace(applyInfo.SenderName))
                    {
                        LocalDataManager.Store(applyInfo);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Accept be friend error:{e}");
                result = AcceptApplyEnum.Error;
            }
            return result;
        }
        /// <summary>
        /// Always sends a UserAddress-type apply, with an empty description unless one is given.
        /// </summary>
        public async Task<ApplyResultInfo> ApplyContactAsync(string friendId,string description="")
        {
            return await VCloudClientManager.Community.ApplyAsync(Alsaren.vCloud.Protocol.Messages.Client.AddressBook.ApplyType.UserAddress,friendId, description);
        }

        /// <summary>
        /// Local cleanup runs only after the server confirms the deletion. Returns false when the
        /// server refuses or an exception is caught.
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
        /// Chats are removed first because they are found through table-member records for this
        /// friend. Then the stored address and any friend requests from this sender are deleted,
        /// and the list entry is removed. A friend missing from the list is skipped without error.
        /// </summary>
        private void RemoveFriend(string friendId)
        {
            this.RemoveFriendRelatedChat(friendId, true);
            LocalDataManager.Delete<LocalUserAddress>(friendId);
            LocalDataManager.Delete<LocalApplyFriendInfo>(m => m.SenderId == friendId);
            var address = _contactsAddress.FirstOrDefault(m => m.Id == friendId);
            if (address != null)
            {
                _contactsAddress.Remove(address);
            }
        }

        /// <summary>
        /// A user the server reports as deleted is removed locally as a friend. Otherwise only a
        /// contact already in the list is updated; users not in the list are never added here.
        /// Exceptions are logged, and whatever was assigned to userDetail is returned, possibly
        /// null.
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
                        var existingContact = ContactsAddresses.FirstOrDefault(m => m.Id == userDetail.LocalUserAddress.Id);
                        if (existingContact != null)
                        {
                            this.UpdateExistingContact(existingContact, userDetail.LocalUserAddress);
                        }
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
        /// Synchronous counterpart of GetUserDetailAsync, except that a user reported as deleted is
        /// returned without being removed locally.
        /// </summary>
        public UserDetail GetUserDetail(string userId)
        {
            UserDetail userDetail = null;
            try
            {
                userDetail = VCloudClientManager.Community.GetUserDetail(userId);
                if (userDetail != null && !userDetail.IsDeleted)
                {
                    var existingContact = ContactsAddresses.FirstOrDefault(m => m.Id == userDetail.LocalUserAddress.Id);
                    if (existingContact != null)
                    {
                        this.UpdateExistingContact(existingContact, userDetail.LocalUserAddress);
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
        /// Each id is cleaned up locally before DeleteFriendReceived is raised for it, so handlers
        /// see the friend already gone.
        /// </summary>
        private void OnFriendsDeleted(object sender, IEnumerable<string> e)
        {
            foreach (var friendId in e)
            {
                RemoveFriend(friendId);
                this.DeleteFriendReceived?.Invoke(this, friendId);
            }
        }

        /// <summary>
        /// Treats the server list as complete. Example: list {A, B}, server {B, C} gives B updated
        /// in place, C added and stored, and A deleted from the store, removed from the list, its
        /// one-to-one chats dropped and DeleteFriendReceived raised for it. contactIds is a
        /// deferred query, so it is re-evaluated over contacts for each check below.
        /// </summary>
        private void OnContactsLoaded(object sender, IList<LocalUserAddress> contacts)
        {
            var contactIds = contacts.Select(n => n.Id);
            // All adds and removes of this merge happen inside this LockOnCollectionChanged scope.
            using (_contactsAddress.LockOnCollectionChanged())
            {
                foreach (var contact in contacts)
                {
                    var existingContact = _contactsAddress.FirstOrDefault(m => m.Id == contact.Id);
                    if (existingContact != null)
                    {
                        UpdateExistingContact(existingContact, contact);
                        continue;
                    }

                    _contactsAddress.Add(contact);
                    LocalDataManager.Store(contact);
                }

                // ToList materializes the result so the removals below do not run while the query
                // is still enumerating the list.
                var deletedAddresses = _contactsAddress.Where(m => !contactIds.Contains(m.Id)).ToList();
                if (deletedAddresses.Any())
                {
                    LocalDataManager.DeleteMany<LocalUserAddress>(deletedAddresses.Select(m => m.Id).ToList());
                    deletedAddresses.ForEach(m => _contactsAddress.Remove(m));
                    // All chat tables are read once and filtered in memory for each deleted
                    // contact.
                    var chatTables = LocalDataManager.GetAll<LocalChatTable>();
                    deletedAddresses.ForEach(c =>
                    {
                        // Only non-group tables with the deleted contact among their members are
                        // deleted; group chats survive.
                        var deleteTables = chatTables.Where(t => !t.IsGroup
                            && t.TableMembers.Any(m => m.Id == c.Id));
                        LocalDataManager.DeleteMany(deleteTables);
                    });
                    // Goes through the same path as a server-side deletion, which runs
                    // RemoveFriend and raises DeleteFriendReceived for each removed id.
                    OnFriendsDeleted(sender, deletedAddresses.Select(x => x.Id));
                }
            }
        }

        /// <summary>
        /// Copies changed fields into the existing object rather than replacing it, so the list
        /// entry keeps its identity. Example: an incoming NickName that differs is copied, a
        /// ChangedContactDisplayName record with the incoming DisplayName is added, and the contact
        /// is stored with the event raised at the end.
        /// </summary>
        private void UpdateExistingContact(LocalUserAddress existingContact, LocalUserAddress newContact)
        {
            var needToStoreExisting = false;
            var changedContacts=new List<IChangedContactInfo>();
            // A display name change is also written to every stored table-member record of this
            // contact, so chat member names follow.
            if (existingContact.DisplayName!=newContact.DisplayName)
            {
                var tableMembers = LocalDataManager.GetMany<LocalTableMember>(m => m.MemberId == existingContact.Id).ToList();
                tableMembers.ForEach(m=>m.MemberName=newContact.DisplayName);
                LocalDataManager.StoreMany(tableMembers);
            }

            if (existingContact.DisplayName != newContact.DisplayName || existingContact.NickName != newContact.NickName)
            {
                needToStoreExisting = true;
                existingContact.NickName = newContact.NickName;
                changedContacts.Add(new ChangedContactDisplayName(existingContact.Id, newContact.DisplayName));
            }
            // A null incoming FullName means no data and keeps the stored value.
            if (newContact.FullName!=null&&existingContact.FullName != newContact.FullName)
            {
                needToStoreExisting = true;
                existingContact.FullName = newContact.FullName;
                changedContacts.Add(new ChangedContactFullName(existingContact.Id, existingContact.FullName));
            }
            // An empty incoming avatar is ignored. Otherwise the bytes are compared by content,
            // and a new avatar is also copied into the contact's table-member records.
            if (newContact.SmallAvatar.Any() && !existingContact.SmallAvatar.SequenceEqual(newContact.SmallAvatar))
            {
                needToStoreExisting = true;
                existingContact.SmallAvatar = newContact.SmallAvatar;
                changedContacts.Add(new ChangedContactAvatar(existingContact.Id, existingContact.SmallAvatar));

                var tableMembers = LocalDataManager.GetMany<LocalTableMember>(m => m.MemberId == existingContact.Id).ToList();
                tableMembers.ForEach(m => m.SmallAvatar = existingContact.SmallAvatar);
                LocalDataManager.StoreMany(tableMembers);
            }
            // A changed token is stored but produces no change record.
            if (newContact.AvatarImageToken != null && existingContact.AvatarImageToken != newContact.AvatarImageToken)
            {
                existingContact.AvatarImageToken = newContact.AvatarImageToken;
                needToStoreExisting = true;
            }
            // The && binds tighter than ||, so either a new non-null department or a new non-null
            // hospital that differs triggers the update. Each field is then copied only when the
            // incoming value is not null.
            if (newContact.Department != null && existingContact.Department != newContact.Department ||
                newContact.Hospital != null && existingContact.Hospital != newContact.Hospital)
            {
                existingContact.Department = newContact.Department ?? existingContact.Department;
                existingContact.Hospital = newContact.Hospital ?? existingContact.Hospital;
                needToStoreExisting = true;
            }
            // This follows the same rule as department and hospital: one differing non-null value
            // copies both fields, except that a null incoming value keeps the stored one.
            if (newContact.Email != null && existingContact.Email != newContact.Email ||
                newContact.Phone != null && existingContact.Phone != newContact.Phone)
            {
                existingContact.Email = newContact.Email ?? existingContact.Email;
                existingContact.Phone = newContact.Phone ?? existingContact.Phone;
                needToStoreExisting = true;
            }
            // Unlike the fields above, gender has no null guard and is copied whenever it differs.
            if (existingContact.GenderType != newContact.GenderType)
            {
                existingContact.GenderType = newContact.GenderType;
                needToStoreExisting = true;
            }
            // All changes are saved with one store call and reported with one event.
            if (needToStoreExisting)
            {
                LocalDataManager.Store(existingContact);
                this.ContactInfoUpdated?.Invoke(this, changedContacts);
            }
        }
        /// <summary>
        /// Adds new LocalUserAddress objects holding only the listed fields, not the stored
        /// instances. No Id check is made, so entries already in the list are not replaced.
        /// </summary>
        private void LoadLocalContacts()
        {
            var contacts = LocalDataManager.GetAll<LocalUserAddress>();
            using (_contactsAddress.LockOnCollectionChanged())
            {
                foreach (var contact in contacts)
                {
                    _contactsAddress.Add(new LocalUserAddress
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
                        FullName=contact.FullName
                    });
                }
            }
        }

        /// <summary>
        /// Forwards the added and removed items to the base class handler.
        /// </summary>
        private void OncollectionChangedCallback(object sender, CollectionChangedArgs<LocalUserAddress> e)
        {
            this.OnAddressCollectionChanged(e.AddedItems, e.RemovedItems);
        }

        /// <summary>
        /// Records the request as Unhandle with the local time as CreateTime, stores it, then
        /// re-raises the original arguments.
        /// </summary>
        private void OnApplyBeFriendReceived(object sender,ApplyBeFriendEventArgs e)
        {
            Logger.WriteLineInfo($"Store LocalApplyFriendInfo : Id:{e.AppllyId} ; SenderName:{e.SenderName} ; OnApplyBeFriendReceived");
            var applyInfo = new LocalApplyFriendInfo
            {
                Id = e.AppllyId,
                SenderId = e.SenderId,
                CreateTime = DateTime.Now,
                ApplyStatus = ApplyStatus.Unhandle,
                RequestMessage = e.ApplyMessage,
                SenderName = e.SenderName,
                SmallAvatar = e.SenderSmallAvatar
            };
            LocalDataManager.Store(applyInfo);
            Logger.WriteLineInfo($"Store LocalApplyFriendInfo : Id:{e.AppllyId} ; SenderName:{e.SenderName} ; ApplyStatus:{ applyInfo.ApplyStatus}");
            this.ApplyBeFriendReceived?.Invoke(this,e);
        }

        /// <summary>
        /// Applies the same cleanup as OnFriendsDeleted for a single id before notifying
        /// subscribers.
        /// </summary>
        private void OnDeleteFriendReceived(object sender, string friendId)
        {
            this.RemoveFriend(friendId);
            this.DeleteFriendReceived?.Invoke(this, friendId);
        }
        /// <summary>
        /// Marks the sender's latest request as accepted, then adds the new friend or updates the
        /// existing entry. Exceptions are logged and not rethrown.
        /// </summary>
        private void OnCreateFriendshipReceived(object sender, LocalUserAddress e)
        {
            try
            {
                // Sorting newest first makes FirstOrDefault pick the most recent request when a
                // sender has several.
                var p = LocalDataManager.GetAll<LocalApplyFriendInfo>().OrderByDescending(x => x.CreateTime).FirstOrDefault(m => m.SenderId == e.Id);
                if (p != null)
                {
                    p.ApplyStatus = ApplyStatus.Accept;
                    LocalDataManager.Store(p);
                }
                var existingContact = this._contactsAddress.FirstOrDefault(m => m.Id == e.Id);
                if (existingContact == null)
                {
                    this._contactsAddress.Add(e);
                    LocalDataManager.Store(e);
                }
                else
                {
                    this.UpdateExistingContact(existingContact, e);
                }
            }
            catch (Exception ee)
            {
                Logger.WriteLineError($"CreateFriendshipReceived Error{ee}");
            }
        }



        /// <summary>
        /// Undoes exactly the five subscriptions made in the constructor.
        /// </summary>
        protected override void OnDisposeManagedResource()
        {
            VCloudClientManager.Community.ContactsLoaded -= OnContactsLoaded;
            VCloudClientManager.Community.ApplyBeFriendReceived -= OnApplyBeFriendReceived;
            VCloudClientManager.Community.DeleteFriendReceived -= OnDeleteFriendReceived;
            VCloudClientManager.Community.CreateFriendshipReceived -= OnCreateFriendshipReceived;
            _messageManager.FriendsDeleted -=OnFriendsDeleted;
        }

        /// <summary>
        /// Clears only the in-memory list; stored addresses stay in the local store.
        /// </summary>
        public void ClearCache()
        {
            _contactsAddress.Clear();
        }
    }
}
