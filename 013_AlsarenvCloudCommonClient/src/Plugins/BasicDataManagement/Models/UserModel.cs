/*
 * Read-only view of a user entity. Its constructor decrypts the phone number in place on the
 * wrapped entity, so the entity itself changes and every later read of Phone gets the decrypted
 * value.
 */
using System;

using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Models
{
    public class UserModel : EntityModel<IUserInfo>
    {
        #region Public Constructors

        public UserModel(IUserInfo entity) : base(entity)
        {
            Entity.Phone= DesBuilder.Decrypt(Entity.Phone);
        }
        #endregion Public Constructors

        #region Public Properties

        public string Id => Entity.Id;

        /// <summary>
        /// Converted to local time on every read.
        /// </summary>
        public DateTime CreateTime => Entity.CreateTime.ToLocalTime();

        public string Name => Entity.Name;

        public string FullName => Entity.FullName;

        public string Phone => Entity.Phone;

        public string Email => Entity.Email;

        /// <summary>
        /// Exposed under the plural name, but read from the entity's UserPermission.
        /// </summary>
        public UserPermissions UserPermissions => Entity.UserPermission;

        public string Creator => Entity.CreateAccount;

        #endregion Public Properties
    }
}
