/*
 * Public reply that names, through UserAddressId, the user address reported under the
 * UserAddressNotExist tag. Convert, declared new, rebuilds it via
 * DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.UserAddressNotExist)]
    public class UserAddressNotExistResult : DictionaryMessage
    {
        [MessageMember(AddressBookTagId.UserAddressId)]
        public string UserAddressId
        {
            get;
            set;
        }

        public static new UserAddressNotExistResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UserAddressNotExistResult>(message);
        }
    }
}
