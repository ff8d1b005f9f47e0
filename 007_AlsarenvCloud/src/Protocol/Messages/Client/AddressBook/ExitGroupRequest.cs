/*
 * A client request to leave a group, carrying the group id and the member id. The member id uses
 * the UserAddressId tag. ConvertToMessage builds it.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.ExitGroup)]
    public class ExitGroupRequest : ClientRequestMessage
    {
        [MessageMember(AddressBookTagId.UserAddressId)]
        public string MemberId { get; set; }

        [MessageMember(AddressBookTagId.GroupId)]
        public string GroupId { get; set; }

        public static ExitGroupRequest Convert(Message message)
        {
            return ConvertToMessage<ExitGroupRequest>(message);
        }
    }
}
