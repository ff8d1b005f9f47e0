/*
 * Mutable form model for creating a user: identity, contact details, role, password with its
 * confirmation, and the features available for assignment.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Models
{
    public class NewUserInfoModel
    {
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
        /// A new user starts with Low permission unless the form sets another level.
        /// </summary>
        public UserPermissions UserPermission{ get; set; } = UserPermissions.Low;

        public NewUserInfoModel()
        {

        }

        public NewUserInfoModel(IEnumerable<IFeature> applications)
        {
            Applications = applications;
        }
    }
}
