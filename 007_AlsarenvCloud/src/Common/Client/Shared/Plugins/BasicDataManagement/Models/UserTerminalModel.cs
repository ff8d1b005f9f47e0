/*
 * Carries the data for assigning terminals and organizations to one user, named by UserId and
 * Name. It pairs the full lists of terminals and organizations with the ids already linked to that
 * user.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Models
{
    public class UserTerminalModel
    {
        public string Name { get; set; }

        /// <summary>
        /// 当前用户的id
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 所有终端设备信息
        /// </summary>
        public IEnumerable<ITerminal> AllTerminals { get; set; }

        /// <summary>
        /// 所有组织机构信息
        /// </summary>
        public IEnumerable<IOrganization> AllOrganizations { get; set; }

        /// <summary>
        /// 该用户拥有的组织机构Ids
        /// </summary>
        public IEnumerable<string> UserOrganizationIds { get; set; }

        /// <summary>
        /// 该用户拥有的终端设备IDs
        /// </summary>
        public IEnumerable<string> UserTerminalIds { get; set; }
    }
}
