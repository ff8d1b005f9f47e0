/*
 * Mutable form model for creating a terminal. It holds name, description, serial number, model,
 * password with its confirmation, live support and the chosen organization id. The overload that
 * takes organizations supplies the list to choose from, and OrganizationName and
 * OrganizationDescription carry display values next to OrganizationId.
 */
using System.Collections.Generic;

using Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Models
{
    public class NewTerminalModel
    {
        public string Password { get; set; }

        public string ConfirmPassword { get; set; }

        public bool AssignedToUser { get; set; }

        public string Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string SerialNumber { get; set; }

        public string Model { get; set; }

        public string OrganizationId { get; set; }

        public bool SupportLive { get; set; }


        public IEnumerable<IOrganization> Organizations { get; set; }
        #region 显示备用参数

        public string OrganizationDescription { get; set; }

        public string OrganizationName { get; set; }
        #endregion

        public NewTerminalModel()
        {

        }

        /// <summary>
        /// Stores the sequence as given; it is neither copied nor enumerated here.
        /// </summary>
        public NewTerminalModel(IEnumerable<IOrganization> organizations)
        {
            Organizations = organizations;
        }
    }
}
