/*
 * Address-book entry for one user: the AddressBaseMessagee fields plus small head image bytes,
 * nick name, remark name, hospital, phone and region. It is the member item type of
 * GetGroupAddressDetailResult and the payload of GetUserAddressResult. Convert wraps
 * DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.UserAddress)]
    internal class UserAddressMessage : AddressBaseMessagee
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
        /// Private here, unlike the public RemarkName of GetUserAddressDetailResult, so outside
        /// code can't read it.
        /// </summary>
        [MessageMember(AddressBookTagId.RemarkName)]
        private string RemarkName
        {
            get;
            set;
        }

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

        public static new UserAddressMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UserAddressMessage>(message);
        }
    }

}
