/*
 * Mutable form model for creating or editing a user. The user detail dialog fills it and sends it
 * to the user management manager's Create or Update.
 */
using System.Collections.Generic;

using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Models
{
    public class NewUserInfoModel
    {
        #region Public Properties

        public string Id { get; set; }

        public string Name { get; set; }

        public string FullName { get; set; }

        public string Phone { get; set; }

        public string Email { get; set; }

        public RoleType RoleType { get; set; }

        public string Password { get; set; }

        public string ConfirmPassword { get; set; }

        public IEnumerable<IFeature> Applications { get; set; }

        /// <summary>
        /// New users get Imaging permission unless the form sets another value.
        /// </summary>
        public UserPermissions UserPermission { get; set; } = UserPermissions.Imaging;

        #endregion Public Properties

        #region Public Constructors

        public NewUserInfoModel()
        {
        }

        /// <summary>
        /// Only sets the feature list; the parameterless constructor leaves Applications null.
        /// </summary>
        public NewUserInfoModel(IEnumerable<IFeature> applications) { Applications = applications; }

        #endregion Public Constructors
    }
}
