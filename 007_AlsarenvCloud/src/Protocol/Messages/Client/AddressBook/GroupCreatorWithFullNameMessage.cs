/*
 * Creator entry for the full-detail reply. Like GroupCreatorMessage it has a small head image and
 * a nick name, and it adds first-name and full-name fields under its own class tag. Convert builds
 * it via DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GroupCreatorWithFullNameMessage)]
    internal class GroupCreatorWithFullNameMessage : AddressBaseMessagee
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

        public static new GroupCreatorWithFullNameMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GroupCreatorWithFullNameMessage>(message);
        }
    }
}
