/*
 * Contract for managing users: asynchronous create and update, delete, password reset, application
 * and device assignment, and reading a user's applications and extended info.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Models;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Adds user-specific operations to the generic basic-data manager for UserModel.
    /// </summary>
    public interface IUserManagementManger : IBasicDataManagerBase<UserModel>, IClientManager
    {
        /// <summary>
        /// Create and Update return a UserInfoStatus, while Delete, ResetPassword and the two
        /// assignment methods return only a bool.
        /// </summary>
        Task<UserInfoStatus> Create(NewUserInfoModel userInfoViewModel);
        bool Delete(string id);

        bool AssignUserApplicationId(string userId, IEnumerable<string> applicationIds);

        bool AssignUserDevices(string userId, IEnumerable<string> devicesIds);
        Task<UserInfoStatus> Update(NewUserInfoModel userInfoViewModel);

        bool ResetPassword(string id, string newPassword);
        IEnumerable<Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients.IFeature> FindUserApplications(string userId);

        Task<Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients.IUserInfo> FindUserInfoWithExtend(string id);
    }
}
