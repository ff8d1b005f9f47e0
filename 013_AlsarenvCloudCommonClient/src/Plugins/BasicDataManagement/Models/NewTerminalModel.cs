/*
 * Mutable form model for entering a new terminal. It holds plain settable fields for the terminal,
 * its password pair and its organization, plus the list of organizations to choose from.
 */
using System.Collections.Generic;

using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;

namespace Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Models
{
    public class NewTerminalModel
    {
        #region Public Properties

        /// <summary>
        /// Kept separately from ConfirmPassword; nothing here checks that the two match.
        /// </summary>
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

        public string OrganizationDescription { get; set; }

        public string OrganizationName { get; set; }

        public IEnumerable<IOrganization> Organizations { get; set; }

        #endregion Public Properties

        #region Public Constructors

        public NewTerminalModel()
        {
        }

        /// <summary>
        /// Supplies the organization choices; the parameterless constructor leaves Organizations
        /// null.
        /// </summary>
        public NewTerminalModel(IEnumerable<IOrganization> organizations) { Organizations = organizations; }

        #endregion Public Constructors
    }
}
