/*
 * Read-only display view of one IUserInfo. The constructor decrypts the phone number with
 * DesBuilder, and every other property reads the entity as it is.
 */
using System;

using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Helpers.Extensions;
using Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Models
{
    public class UserModel : EntityModel<IUserInfo>
    {
        public string Id => Entity.Id;

        /// <summary>
        /// 创建时间 
        /// </summary>
        public DateTime CreateTime
        {
            // Local time is computed on each read, not stored.
            get => Entity.CreateTime.ToLocalTime();
        }

        public string Name => Entity.Name;

        public string FullName => Entity.FullName;

        public string Phone => Entity.Phone;

        public string Email => Entity.Email;

        public UserPermissions UserPermissions => Entity.UserPermission;

        /// <summary>
        /// 创建人
        /// </summary>
        public string Creator => Entity.CreateAccount;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="entity"></param>
        public UserModel(IUserInfo entity): base(entity)
        {
            // Decrypts in place on the wrapped entity, so after construction the entity's Phone
            // holds the decrypted text and the Phone property returns it.
            Entity.Phone = DesBuilder.Decrypt(Entity.Phone);
        }
    }
}
