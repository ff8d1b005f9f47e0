/*
 * Detail reply for a group address. It holds the group name, a deleted flag, the creator and
 * master as nested messages, and the members as UserAddressMessage items. Convert is declared new,
 * so it hides any inherited Convert, and it builds the object from a raw Message via
 * DictionaryMessage.ConvertToMessage.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GetGroupAddressDetailResult)]
    internal class GetGroupAddressDetailResult : DictionaryMessage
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

        [MessageMember(AddressBookTagId.GroupCreator)]
        public GroupCreatorMessage Creator
        {
            get;
            set;
        }

        [MessageMember(AddressBookTagId.GroupMaster)]
        public GroupMasterMessage Master
        {
            get;
            set;
        }

        /// <summary>
        /// IReadOnlyList lets callers index and count members directly, unlike the IEnumerable that
        /// GetGroupFullDetailResult uses.
        /// </summary>
        [MessageListMember(AddressBookTagId.GroupMembers, AddressBookTagId.UserAddress)]
        public IReadOnlyList<UserAddressMessage> Members
        {
            get;
            set;
        }
        public static new GetGroupAddressDetailResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetGroupAddressDetailResult>(message);
        }
    }
}
