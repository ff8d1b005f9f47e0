/*
 * Group master entry shaped like GroupCreatorMessage: the AddressBaseMessagee fields plus small
 * head image bytes and a nick name, under the GroupMaster class tag. Convert wraps
 * DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GroupMaster)]
    internal class GroupMasterMessage : AddressBaseMessagee
    {
        [MessageMember(AddressBookTagId.SmallHeadImage)]
        public byte[] SmallHeadImage { get; set; }

        [MessageMember(AddressBookTagId.NickName)]
        public string NickName
        {
            get;
            set;
        }

        public static new GroupMasterMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GroupMasterMessage>(message);
        }
    }

}
