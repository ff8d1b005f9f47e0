/*
 * Admin contract for user records, built on IBasicDataManagerBase of UserModel. Creating and
 * updating users return a UserInfoStatus asynchronously, while deleting, resetting a password and
 * assigning applications or devices return a bool synchronously.
 */
using Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Models;
using Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using BasicDataManager.AdminClients;

    public interface IUserManagementManger : IBasicDataManagerBase<UserModel>
    {

        Task<UserInfoStatus> Create(NewUserInfoModel userInfoViewModel);

        bool Delete(string id);

        bool AssignUserApplicationId(string userId, IEnumerable<string> applicationIds);

        bool AssignUserDevices(string userId, IEnumerable<string> devicesIds);

        Task<UserInfoStatus> Update(NewUserInfoModel userInfoViewModel);

        bool ResetPassword(string id, string newPassword);

        /// <summary>
        /// The full name picks the IFeature from BasicDataManager.AdminClients over any other
        /// IFeature in scope.
        /// </summary>
        IEnumerable<BasicDataManager.AdminClients.IFeature> FindUserApplications(string userId);

        Task<IUserInfo> FindUserInfoWithExtend(string id);
    }
}
