/*
 * Handles user administration for the admin session by forwarding calls to
 * AdminClient.UserManager; device assignment also asks TerminalManager for organization ids.
 * Create, Delete, paging, FindUserInfoWithExtend and AssignUserDevices catch exceptions, show a
 * hint in Enterprise or Remote mode, log, and return Unknown, false or null. ResetPassword, the
 * application methods and Update let exceptions reach the caller. The async methods run the
 * blocking UserManager calls on the thread pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Models;
using Alsaren.vCloud.Protocol.Infrastructures;
using UserModel = Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Models.UserModel;

namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager
{
    public class UserManagementManger : BasicDataManagerBase<UserModel>, IUserManagementManger
    {
        public async Task<UserInfoStatus> Create(NewUserInfoModel userInfoViewModel)
        {
            try
            {
                // Besides the model's fields, the user is created with an empty string array and a
                // fixed 1, and the permission flags are cast to int.
                return await Task.Run(() => AdminClient.UserManager.CreateUser(userInfoViewModel.Name,
                    userInfoViewModel.Password,
                    userInfoViewModel.FullName,
                    userInfoViewModel.Phone,
                    userInfoViewModel.Email,
                    new string[] { },
                    1,
                    (int)userInfoViewModel.UserPermission,
                    userInfoViewModel.RoleType));
            }
            catch (Exception e)
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Enterprise)
                {
                    uiManager.ShowHintMessage("FailedToCreateUserPleaseRelogin");
                }

                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Remote)
                {
                    uiManager.ShowHintMessage("FailedToCreateUserFromServer");
                }

                Logger.WriteLineError($"Create user exception: {e}");
                return UserInfoStatus.Unknown;
            }
        }

        public bool Delete(string id)
        {
            try
            {
                // The single id is wrapped in an array, and the bool from RemoveUsers is returned
                // unchanged.
                return AdminClient.UserManager.RemoveUsers(new[] { id });
            }
            catch (Exception e)
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Enterprise)
                {
                    uiManager.ShowHintMessage("FailedToDeleteUserPleaseRelogin");
                }

                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Remote)
                {
                    uiManager.ShowHintMessage("FailedToDeleteUserFromServer");
                }

                Logger.WriteLineError($"Create user exception: {e}");
                return false;
            }
        }

        public bool ResetPassword(string id, string newPassword)
        {
            return AdminClient.UserManager.SetUserPassword(id, newPassword);
        }

        public bool AssignUserApplicationId(string userId, IEnumerable<string> applicationIds)
        {
            return AdminClient.UserManager.AssignUserApplications(userId, applicationIds);
        }

        public IEnumerable<AdminClients.IFeature> FindUserApplications(string userId)
        {
            return AdminClient.UserManager.FingUserApplications(userId);
        }

        public async Task<UserInfoStatus> Update(NewUserInfoModel userInfoViewModel)
        {
            // The role is sent as the RoleType the model holds.
            return await Task.Run(() => AdminClient.UserManager.ModifyUser(userInfoViewModel.Id,
              userInfoViewModel.Name,
              userInfoViewModel.FullName,
              userInfoViewModel.Phone,
              userInfoViewModel.Email,
              userInfoViewModel.UserPermission,
              userInfoViewModel.RoleType));
        }

        protected override IPagedEntities<IEntity> GetPagedEntities(int pageIndex, int pageSize, string queryString)
        {
            try
            {
                // Passes true as the fourth argument, as DeleteUserRelationToDeletedTerminal does.
                // On failure, the Enterprise hint depends on IsCarotidOem and null is returned.
                var pEntities = AdminClient.UserManager.FindUsers(pageIndex, pageSize, queryString, true);
                return new PagedEntities<IEntity>(pEntities.TotalCount, pEntities.Entities);
            }
            catch (Exception e)
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Enterprise)
                {
                    if (AppManager.Instance.GetManager<IPlatformManager>().IsCarotidOem)
                    {
                        uiManager.ShowHintMessage("DataOperateRefreshHint");
                    }
                    else
                    {
                        uiManager.ShowHintMessage("FailedToLoadUsersPleaseRelogin");
                    }
                }

                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Remote)
                {
                    uiManager.ShowHintMessage("FailedToLoadUsersFromServer");
                }

                Logger.WriteLineError($"Assign devices exception: {e}");
                return null;
            }
        }

        public async Task<IUserInfo> FindUserInfoWithExtend(string id)
        {
            try
            {
                // The await sits inside the try, so exceptions from the pool task are caught here;
                // the hints shown are the device-loading ones.
                return await Task.Run(() => AdminClient.UserManager.FindUserInfoWithExtend(id));
            }
            catch (Exception e)
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Enterprise)
                {
                    uiManager.ShowHintMessage("FailedToLoadDevicesPleaseRelogin");
                }

                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Remote)
                {
                    uiManager.ShowHintMessage("FailedToLoadDevicesFromServer");
                }

                Logger.WriteLineError($"Load user info exception: {e}");
                return null;
            }
        }

        public bool AssignUserDevices(string userId, IEnumerable<string> devicesIds)
        {
            try
            {
                // organizations is filled in the order of devicesIds, so entry i is the
                // organization of device i. For example, devices [T1, T2] in organizations X and Y
                // send [X, Y] alongside [T1, T2]. An id not found among all terminals throws when
                // Organization is read and ends in the catch, which returns false.
                var organizations = new List<string>();
                var terminals = AdminClient.TerminalManager.FindAllTerminals();
                foreach (var device in devicesIds)
                {
                    organizations.Add(terminals.FirstOrDefault(c => c.Id == device).Organization.Id);
                }
                return AdminClient.UserManager.AssignUserTerminals(userId, organizations, devicesIds);
            }
            catch (Exception e)
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Enterprise)
                {
                    uiManager.ShowHintMessage("FailedToAssignDevicesPleaseRelogin");
                }

                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Remote)
                {
                    uiManager.ShowHintMessage("FailedToAssignDevicesFromServer");
                }

                Logger.WriteLineError($"Assign devices exception: {e}");
                return false;
            }
        }
    }
}
