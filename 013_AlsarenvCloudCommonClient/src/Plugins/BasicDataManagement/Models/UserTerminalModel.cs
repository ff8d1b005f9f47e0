/*
 * Plain data holder that pairs a user, by name and id, with full terminal and organization lists
 * and with two id lists, UserOrganizationIds and UserTerminalIds. Nothing here fills or checks
 * them.
 */
using System.Collections.Generic;

using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;

namespace Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Models
{
    public class UserTerminalModel
    {
        #region Public Properties

        public string Name { get; set; }

        public string UserId { get; set; }

        public IEnumerable<ITerminal> AllTerminals { get; set; }

        public IEnumerable<IOrganization> AllOrganizations { get; set; }

        public IEnumerable<string> UserOrganizationIds { get; set; }

        public IEnumerable<string> UserTerminalIds { get; set; }

        #endregion Public Properties

        #region Public Constructors

        public UserTerminalModel()
        {
        }

        #endregion Public Constructors
    }
}
