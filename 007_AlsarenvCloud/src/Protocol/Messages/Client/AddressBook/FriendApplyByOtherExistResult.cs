/*
 * Carries a single application id under the FriendApplyByOtherExistResult tag. ConvertToMessage
 * rebuilds it from a received message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.FriendApplyByOtherExistResult)]
    class FriendApplyByOtherExistResult : DictionaryMessage
    {
        [MessageMember(AddressBookTagId.ApplyId)]
        public string ApplyId { get; set; }

        public static FriendApplyByOtherExistResult Convert(Message message)
        {
            return ConvertToMessage<FriendApplyByOtherExistResult>(message);
        }
    }
}
