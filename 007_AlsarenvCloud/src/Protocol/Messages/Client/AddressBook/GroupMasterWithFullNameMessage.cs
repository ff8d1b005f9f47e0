/*
 * Master entry for the full-detail reply, mirroring GroupCreatorWithFullNameMessage field for
 * field under the GroupMasterWithFullNameMessage tag. Convert builds it from a raw Message via
 * DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GroupMasterWithFullNameMessage)]
    internal class GroupMasterWithFullNameMessage : AddressBaseMessagee
    {
        [MessageMember(AddressBookTagId.SmallHeadImage)]
        public byte[] SmallHeadImage { get; set; }

        [MessageMember(AddressBookTagId.NickName)]
        public string NickName
        {
            get;
            set;
        }

        /// <summary>
        /// Private, so outside code can't reach it. Callers read the name through FullName, which
        /// is tagged UserLastName.
        /// </summary>
        [MessageMember(AddressBookTagId.UserFirstName)]
        private string FirstName
        {
            get;
            set;
        }

        [MessageMember(AddressBookTagId.UserLastName)]
        public string FullName
        {
            get;
            set;
        }

        public static new GroupMasterWithFullNameMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GroupMasterWithFullNameMessage>(message);
        }
    }
}
