using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Common;
using Alsaren.vCloud.Protocol.Messages.Client.Live;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Its Id is AccountTagId.GetAccountDetailInfoSuccess3.
    /// </summary>
    [MessageClass(AccountTagId.GetAccountDetailInfoSuccess3)]
    internal class GetAccountDetailInfoSuccess3
    {
        /// <summary>
        /// Gets or sets account Id.
        /// </summary>
        [MessageMember(RemedicalTagId.ID)]
        public string Id { get; set; }
        /// <summary>
        /// Gets or sets account name.
        /// </summary>
        [MessageMember(RemedicalTagId.Name)]
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets account password.
        /// </summary>
        [MessageMember(RemedicalTagId.Password)]
        public string Password { get; set; }
        /// <summary>
        /// Gets or sets account nick name.
        /// </summary>
        [MessageMember(RemedicalTagId.NickName)]
        public string NickName { get; set; }
        /// <summary>
        /// Gets or sets first name.
        /// </summary>
        [MessageMember(RemedicalTagId.FirstName)]
        private string FirstName { get; set; }
        /// <summary>
        /// Gets or sets account last name.
        /// </summary>
        [MessageMember(RemedicalTagId.LastName)]
        public string FullName { get; set; }
        /// <summary>
        /// Gets or sets account type.
        /// </summary>
        [MessageMember(RemedicalTagId.UserType)]
        public UserTypes UserType { get; set; }
        /// <summary>
        /// Gets or sets user permission.
        /// </summary>
        [MessageMember(RemedicalTagId.UserPermission)]
        public UserPermissions UserPermission { get; set; }
        /// <summary>
        /// Gets or sets account Avatar.
        /// </summary>
        [MessageMember(AddressBookTagId.HeadImage)]
        public string Avatar { get; set; }
        /// <summary>
        /// Gets or sets account Small Avatar stream.
        /// </summary>
        [MessageMember(AddressBookTagId.SmallHeadImage)]
        public byte[] SmallAvatar { get; set; }
        /// <summary>
        /// Gets or sets account phone.
        /// </summary>
        [MessageMember(AddressBookTagId.UserPhone)]
        public string Phone { get; set; }
        /// <summary>
        /// Gets or sets account email.
        /// </summary>
        [MessageMember(AddressBookTagId.UserEmail)]
        public string Email { get; set; }
        /// <summary>
        /// Gets or sets account gender type.
        /// </summary>
        [MessageMember(AddressBookTagId.GenderType)]
        public GenderType GenderType { get; set; }
        /// <summary>
        /// Gets or sets account hospital region.
        /// </summary>
        [MessageMember(AddressBookTagId.Region)]
        public string Region { get; set; }
        /// <summary>
        /// Gets or sets account hospital.
        /// </summary>
        [MessageMember(AddressBookTagId.Hospital)]
        public string Hospital { get; set; }
        /// <summary>
        /// Gets or sets account department.
        /// </summary>
        [MessageMember(AddressBookTagId.Department)]
        public string Department { get; set; }
        /// <summary>
        /// Gets or sets account role type.
        /// </summary>
        [MessageMember(AddressBookTagId.RoleType)]
        public RoleType RoleType { get; set; }
        /// <summary>
        /// Gets or sets account organizations.
        /// </summary>
        [MessageListMember(RemedicalTagId.Organizations, CommonTagId.OrganizationInfo)]
        public IEnumerable<OrganBaseInfoMessage> AssignedOrganizations { get; set; }
        /// <summary>
        /// Gets or sets account terminals.
        /// </summary>
        [MessageListMember(RemedicalTagId.Terminals, LiveVideoTagId.TerminalInfoMessage)]
        public IEnumerable<TerminalInfoMessage> AssignedTerminals { get; set; }
        /// <summary>
        /// Gets or sets account application infomation,such as id,name.
        /// </summary>
        [MessageListMember(AccountTagId.ApplicationInfoMessages, AccountTagId.ApplicationInfoMessage)]
        public IEnumerable<ApplicationInfoMessage> AssignedFeatures { get; set; }
    }
}
