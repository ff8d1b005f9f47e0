/*
 * Declares the contacts manager over LocalUserAddress items. It inherits AddressCollectionChanged
 * and both main-page loading contracts. It adds contact updates, friend application and deletion
 * notices, accepting, applying and deleting friends, user lookups, phone matching and removal of
 * chats tied to a friend.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Common.Enums;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IContactsManager : IAddressManager<LocalUserAddress>, ILoadDataAfterShowMainPageManager, ILoadDataBeforeShowMainPageManager
    {
        event EventHandler<IEnumerable<IChangedContactInfo>> ContactInfoUpdated;

        IEnumerable<LocalUserAddress> ContactsAddresses { get; }
        event EventHandler<ApplyBeFriendEventArgs> ApplyBeFriendReceived;
        event EventHandler<string> DeleteFriendReceived;

        Task<AcceptApplyEnum> AcceptBeFriendAsync(LocalApplyFriendInfo applyInfo);

        /// <summary>
        /// description defaults to the empty string, so a call may pass only friendId.
        /// </summary>
        Task<ApplyResultInfo> ApplyContactAsync(string friendId, string description = "");

        Task<bool> DeleteContactAsync(string friendId);

        Task<UserDetail> GetUserDetailAsync(string userId);

        /// <summary>
        /// The blocking counterpart of GetUserDetailAsync.
        /// </summary>
        UserDetail GetUserDetail(string userId);

        Task<IEnumerable<LocalUserAddress>> SearchUserAddress(string keyword);

        IEnumerable<LocalApplyFriendInfo> GetAllApplyBeFriendInfoes();

        /// <summary>
        /// Takes contacts and returns contacts, matched to users by phone.
        /// </summary>
        Task<IEnumerable<ContactInfo>> GetUsersByPhonesAsync(IEnumerable<ContactInfo> contacts);

        /// <summary>
        /// 删除好友关联的组对话，以及组联系人
        /// </summary>
        /// <param name="friendId"></param>
        /// <param name="remveChatTableMember"></param>
        void RemoveFriendRelatedChat(string friendId, bool remveChatTableMember = false);

        Task<IEnumerable<string>> GetApplyForms(string accountId, IEnumerable<string> contactIds);

        /// <summary>
        /// Looks up the chat table tied to a friend id.
        /// </summary>
        Data.LocalChatTable GetChatTablebyfriendId(string friendId);
    }
}
