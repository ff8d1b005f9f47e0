/*
 * A client request carrying an account id and a sequence of contact ids, each under the ContactId
 * element tag inside ContactIds. The list is typed as IEnumerable, not a read-only list.
 * ConvertToMessage builds it.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GetApplyFormsRequest)]
    public class GetApplyFormsRequest : ClientRequestMessage
    {
        [MessageMember(AddressBookTagId.AccountId)]
        public string AccountId { get; set; }

        [MessageListMember(AddressBookTagId.ContactIds,AddressBookTagId.ContactId)]
        public IEnumerable<string> ContactIds { get; set; }

        public static GetApplyFormsRequest Convert(Message message)
        {
            return ConvertToMessage<GetApplyFormsRequest>(message);
        }
    }
}
