/*
 * Has no members, so its tag alone carries the meaning. Convert still goes through
 * ConvertToMessage to produce a typed instance.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.DuplicatedGroupName)]
    class DuplicatedGroupNameResult : DictionaryMessage
    {
        public static DuplicatedGroupNameResult Convert(Message message)
        {
            return ConvertToMessage<DuplicatedGroupNameResult>(message);
        }
    }
}
