/*
 * Changes a group's membership in one message: a group id plus separate lists of member ids to add
 * and to remove. Convert rebuilds it with ConvertToMessage.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.ChangeGroupMembers)]
    class ChangeGroupMembersRequest:ClientRequestMessage
    {
        [MessageMember(AddressBookTagId.GroupId)]
        public string GroupId
        {
            get;set;
        }

        /// <summary>
        /// Both lists use the same UserAddressId element tag, so only the outer AddMemberIds or
        /// RemoveMemberIds tag tells additions from removals.
        /// </summary>
        [MessageListMember(AddressBookTagId.AddMemberIds,AddressBookTagId.UserAddressId)]
        public IReadOnlyList<string> AddMemberIds { get; set; }

        [MessageListMember(AddressBookTagId.RemoveMemberIds, AddressBookTagId.UserAddressId)]
        public IReadOnlyList<string> RemoveMemberIds
        {
            get;set;
        }

        public static ChangeGroupMembersRequest Convert(Message message)
        {
            return ConvertToMessage<ChangeGroupMembersRequest>(message);
        }


    }
}
