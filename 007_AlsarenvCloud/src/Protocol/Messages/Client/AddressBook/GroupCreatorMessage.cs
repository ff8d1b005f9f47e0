/*
 * Group creator entry: the AddressBaseMessagee fields plus a small head image as bytes and a nick
 * name. Convert builds it from a raw Message via DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GroupCreator)]
    internal class GroupCreatorMessage : AddressBaseMessagee
    {
        [MessageMember(AddressBookTagId.SmallHeadImage)]
        public byte[] SmallHeadImage { get; set; }

        [MessageMember(AddressBookTagId.NickName)]
        public string NickName
        {
            get;
            set;
        }
        public static new GroupCreatorMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GroupCreatorMessage>(message);
        }

    }

}
