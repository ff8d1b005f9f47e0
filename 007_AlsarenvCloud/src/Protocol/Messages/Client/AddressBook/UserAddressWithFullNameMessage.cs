/*
 * Full-name member entry used in GetGroupFullDetailResult. It has the UserAddressMessage fields
 * plus first-name and full-name fields, under its own class tag. Convert, declared new, builds it
 * from a raw Message via DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.UserAddressWithFullNameMessage)]
    internal class UserAddressWithFullNameMessage : AddressBaseMessagee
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
        /// Private like RemarkName below, so only this class reaches it. The public name property
        /// is FullName, tagged UserLastName.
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

        [MessageMember(AddressBookTagId.RemarkName)]
        private string RemarkName
        {
            get;
            set;
        }

        /// <summary>
        /// Hospital, Phone and Region use the same tags as in UserAddressMessage and
        /// GetUserAddressDetailResult.
        /// </summary>
        [MessageMember(AddressBookTagId.Hospital)]
        public string Hospital
        {
            get;
            set;
        }

        [MessageMember(AddressBookTagId.UserPhone)]
        public string Phone
        {
            get;
            set;
        }

        [MessageMember(AddressBookTagId.Region)]
        public string Region
        {
            get;
            set;
        }

        public static new UserAddressWithFullNameMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UserAddressWithFullNameMessage>(message);
        }
    }
}
