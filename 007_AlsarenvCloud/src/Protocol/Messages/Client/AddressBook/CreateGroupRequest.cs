/*
 * Asks for a new group with a name, the creating user's id and the first member ids. MemberIds
 * uses the same AddMemberIds list tag and UserAddressId element tag as ChangeGroupMembersRequest.
 * Convert goes through ConvertToMessage.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.CreateGroup)]
    public class CreateGroupRequest : ClientRequestMessage
    {
        [MessageMember(AddressBookTagId.GroupName)]
        public string Name { get; set; }

        [MessageMember(AddressBookTagId.CreatorId)]
        public string CreateUserId { get; set; }

        [MessageListMember(AddressBookTagId.AddMemberIds, AddressBookTagId.UserAddressId)]
        public IReadOnlyList<string> MemberIds { get; set; }

        public static CreateGroupRequest Convert(Message message)
        {
            return ConvertToMessage<CreateGroupRequest>(message);
        }
    }
}
