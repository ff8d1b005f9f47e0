/*
 * Data holder for a user: contact details, the organization and terminal ids linked to the user,
 * the creating account, permissions and role type.
 */
using Alsaren.vCloud.Protocol.Infrastructures;
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients
{
    public class UserInfo : IUserInfo
    {
        public string Id { get; set; }
        public DateTime CreateTime { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public IEnumerable<string> OrganizationIds { get; set; }
        public IEnumerable<string> TerminalIds { get; set; }
        public string CreateAccount { get; set; }
        public UserPermissions UserPermission { get; set; }
        public RoleType RoleType { get; set; }
    }
}
