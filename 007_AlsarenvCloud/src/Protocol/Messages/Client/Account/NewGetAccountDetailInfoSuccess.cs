using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Common;
using Alsaren.vCloud.Protocol.Messages.Client.Live;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Its Id is AccountTagId.NewGetAccountDetailInfoSuccess.
    /// </summary>
    [MessageClass(AccountTagId.NewGetAccountDetailInfoSuccess)]
    internal class NewGetAccountDetailInfoSuccess : DictionaryMessage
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
        /// Gets or sets account user permission.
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
        /// <summary>
        /// Convert Message to NewGetAccountDetailInfoSuccess
        /// </summary>
        /// <param name="message"></param>
        /// <returns>NewGetAccountDetailInfoSuccess</returns>
        public static NewGetAccountDetailInfoSuccess Convert(Message message)
        {
            // Builds the typed view from a raw message through the shared dictionary converter, so
            // each property is filled from the tag named in its attribute rather than from its own
            // name. That matters here because FullName is bound to the LastName tag and FirstName
            // is private, so callers only ever see the last-name value under FullName.
            // AssignedOrganizations, AssignedTerminals and AssignedFeatures are list members: each
            // is read from an outer list tag whose items carry the inner tag given second in the
            // attribute. Unlike GetAccountDetailInfoSuccess this type also maps RoleType, so the
            // two are not interchangeable even though most tags match. Renaming a property is
            // harmless, but changing a tag constant changes what is read and must match the
            // sender.
            return DictionaryMessage.ConvertToMessage<NewGetAccountDetailInfoSuccess>(message);
        }
    }
}
