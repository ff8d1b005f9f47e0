/*
 * Public reply under the GetApplyFormsResult tag, carrying a list of contact id strings. Convert
 * produces the typed form from a raw Message by calling DictionaryMessage.ConvertToMessage.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GetApplyFormsResult)]
    public class GetApplyFormsResult : DictionaryMessage
    {
        [MessageListMember(AddressBookTagId.ContactIds, AddressBookTagId.ContactId)]
        public IEnumerable<string> ContactIds
        {
            get;
            set;
        }
        public static GetApplyFormsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetApplyFormsResult>(message);
        }
    }
}
