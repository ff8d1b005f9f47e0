/*
 * Detailed profile of one user address: id, name, contact data, two head images, nick name,
 * gender, region, hospital, department, remark name and a deleted flag. Convert, declared new,
 * builds it from a raw Message via DictionaryMessage.ConvertToMessage. That call is the only step;
 * the class adds no validation or defaults of its own.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    [MessageClass(AddressBookTagId.GetUserAddressDetailResult)]
    internal class GetUserAddressDetailResult : DictionaryMessage
    {
        [MessageMember(AddressBookTagId.AddressId)]
        public string Id
        {
            get;
            set;
        }

        [MessageMember(AddressBookTagId.AddressName)]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Private, so only this class can reach it. The public name property is FullName, which is
        /// paired with the UserLastName tag.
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

        [MessageMember(AddressBookTagId.UserPhone)]
        public string Phone
        {
            get;
            set;
        }

        [MessageMember(AddressBookTagId.UserEmail)]
        public string Email
        {
            get;
            set;
        }

        /// <summary>
        /// The small head image is held as raw bytes, while HeadImage below is a string.
        /// </summary>
        [MessageMember(AddressBookTagId.SmallHeadImage)]
        public byte[] SmallHeadImage
        {
            get;
            set;
        }
        [MessageMember(AddressBookTagId.HeadImage)]
        public string HeadImage
        {
            get;
            set;
        }

        /// <summary>
        /// As a bool it reads false unless set.
        /// </summary>
        [MessageMember(AddressBookTagId.IsDeleted)]
        public bool IsDeleted
        {
            get;
            set;
        }

        [MessageMember(AddressBookTagId.NickName)]
        public string NickName
        {
            get;
            set;
        }

        [MessageMember(AddressBookTagId.GenderType)]
        public GenderType GenderType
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

        [MessageMember(AddressBookTagId.Hospital)]
        public string Hospital
        {
            get;
            set;
        }

        [MessageMember(AddressBookTagId.Department)]
        public string Department
        {
            get;
            set;
        }

        /// <summary>
        /// RemarkName is public here, while UserAddressMessage keeps its RemarkName private.
        /// </summary>
        [MessageMember(AddressBookTagId.RemarkName)]
        public string RemarkName
        {
            get;
            set;
        }
        public static new GetUserAddressDetailResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetUserAddressDetailResult>(message);
        }
    }
}
