/*
 * Declares the contract for the user's contacts. It extends the generic address manager for
 * LocalUserAddress and takes part in loading both before and after the main page appears. It
 * covers friend requests, adding and deleting contacts, user lookups, phone-based matching and
 * finding the chat table for a friend. Contact updates, incoming friend requests and friend
 * deletions are announced through events.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Common.Enums;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IContactsManager : IAddressManager<LocalUserAddress>, ILoadDataBeforeShowMainPageManager, ILoadDataAfterShowMainPageManager
    {
        event EventHandler<IEnumerable<IChangedContactInfo>> ContactInfoUpdated;
        IEnumerable<LocalUserAddress> ContactsAddresses { get; }

        #region 通讯录和好友
        event EventHandler<ApplyBeFriendEventArgs> ApplyBeFriendReceived;
        /// <summary>
        /// Its string payload is a friend id, the same kind of value that DeleteContactAsync and
        /// RemoveFriendRelatedChat take.
        /// </summary>
        event EventHandler<string> DeleteFriendReceived;

        Task<AcceptApplyEnum> AcceptBeFriendAsync(LocalApplyFriendInfo applyInfo);

        /// <summary>
        /// description defaults to an empty string, so callers can send a request without a
        /// message.
        /// </summary>
        Task<ApplyResultInfo> ApplyContactAsync(string friendId,string description="");

        Task<bool> DeleteContactAsync(string friendId);

        Task<UserDetail> GetUserDetailAsync(string userId);
        /// <summary>
        /// A synchronous counterpart to GetUserDetailAsync for the same lookup.
        /// </summary>
        UserDetail GetUserDetail(string userId);

        Task<IEnumerable<LocalUserAddress>> SearchUserAddress(string keyword);

        IEnumerable<LocalApplyFriendInfo> GetAllApplyBeFriendInfoes();

        Task<IEnumerable<ContactInfo>> GetUsersByPhonesAsync(IEnumerable<ContactInfo> contacts);

        void RemoveFriendRelatedChat(string friendId, bool remveChatTableMember = false);

        Task<IEnumerable<string>> GetApplyForms(string accountId, IEnumerable<string> contactIds);

        #endregion

        #region chatTable
        LocalChatTable GetChatTablebyfriendId(string friendId);

        #endregion

    }

}
