/*
 * User account entity that extends IAccountBase with organization and terminal id lists, a creator
 * account, permissions and a role.
 */
using Alsaren.vCloud.Protocol.Infrastructures;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    /// <summary>
    /// 用户账户
    /// </summary>
    public interface IUserInfo : IAccountBase
    {
        /// <summary>
        /// Organizations and terminals are referenced here by id strings, not by objects.
        /// </summary>
        IEnumerable<string> OrganizationIds { get; set; }

        IEnumerable<string> TerminalIds { get; set; }

        /// <summary>
        /// 获取或设置账户的创建者
        /// </summary>
        string CreateAccount { get; set; }

        UserPermissions UserPermission { get; set; }

        RoleType RoleType { get; set; }
    }
}
