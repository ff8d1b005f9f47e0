/*
 * Full-detail variant of the group reply. It keeps the same name and deleted flag as
 * GetGroupAddressDetailResult, but creator, master and members use the WithFullName message types,
 * which add first-name and full-name fields. Convert builds it from a raw Message through
 * DictionaryMessage.ConvertToMessage.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GetGroupFullDetailResult)]
    internal class GetGroupFullDetailResult : DictionaryMessage
    {
        [MessageMember(AddressBookTagId.GroupName)]
        public string Name
        {
            get;
            set;
        }

        [MessageMember(AddressBookTagId.IsDeleted)]
        public bool IsDelete
        {
            get;
            set;
        }

        /// <summary>
        /// Creator and Master sit under their own WithFullName tags rather than the GroupCreator
        /// and GroupMaster tags.
        /// </summary>
        [MessageMember(AddressBookTagId.GroupCreatorWithFullNameMessage)]
        public GroupCreatorWithFullNameMessage Creator
        {
            get;
            set;
        }

        [MessageMember(AddressBookTagId.GroupMasterWithFullNameMessage)]
        public GroupMasterWithFullNameMessage Master
        {
            get;
            set;
        }

        [MessageListMember(AddressBookTagId.GroupMembers, AddressBookTagId.UserAddressWithFullNameMessage)]
        public IEnumerable<UserAddressWithFullNameMessage> Members
        {
            get;
            set;
        }
        public static new GetGroupFullDetailResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetGroupFullDetailResult>(message);
        }
    }
}
