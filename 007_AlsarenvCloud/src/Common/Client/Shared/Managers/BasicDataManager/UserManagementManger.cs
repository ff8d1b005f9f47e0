/*
 * User administration through AdminClient.UserManager, with TerminalManager used to resolve each
 * device's organization when assigning devices. Create, Update and FindUserInfoWithExtend run
 * their blocking calls on Task.Run. Create, Delete, paging, lookup and device assignment catch
 * failures, show a hint chosen by ClientConfiguration.AllInOneClientMode, log, and return Unknown,
 * false or null. Update, ResetPassword and the application calls let exceptions reach the caller.
 */
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager
{
    public class UserManagementManger : BasicDataManagerBase<UserModel>, IUserManagementManger
    {
        public async Task<UserInfoStatus> Create(NewUserInfoModel userInfoViewModel)
        {
            try
            {
                // Sends an empty id array, the literal 1 and the permission cast to int. The await
                // inside the try makes exceptions from the task land in the catch below.
                return await Task.Run(() => AdminClient.UserManager.CreateUser(userInfoViewModel.Name,
                userInfoViewModel.Password, userInfoViewModel.FullName, userInfoViewModel.Phone, userInfoViewModel.Email,
                new string[0], 1, (int)userInfoViewModel.UserPermission, userInfoViewModel.RoleType));
            }
            catch (Exception e)
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Local)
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
                // The single id is wrapped in an array, as RemoveUsers takes a set of ids.
                var users = new[] { id};
                return AdminClient.UserManager.RemoveUsers(users);
            }
            catch (Exception e)
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Local)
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
            // Exceptions from SetUserPassword reach the caller.
            return AdminClient.UserManager.SetUserPassword(id, newPassword);
        }

        public bool AssignUserApplicationId(string userId, IEnumerable<string> applicationIds)
        {
            // No catch; exceptions propagate.
            return AdminClient.UserManager.AssignUserApplications(userId, applicationIds);
        }

        public IEnumerable<IFeature> FindUserApplications(string userId)
        {
            // Forwards to UserManager's FingUserApplications without a catch.
            return AdminClient.UserManager.FingUserApplications(userId);
        }

        public async Task<UserInfoStatus> Update(NewUserInfoModel userInfoViewModel)
        {
            // The role is sent as the RoleType the model holds; exceptions
            // reach the caller.
            return await Task.Run(() => AdminClient.UserManager.ModifyUser(userInfoViewModel.Id,
                userInfoViewModel.Name, userInfoViewModel.FullName, userInfoViewModel.Phone,
                userInfoViewModel.Email, userInfoViewModel.UserPermission, userInfoViewModel.RoleType));
        }

        protected override IPagedEntities<IEntity> GetPagedEntities(int pageIndex, int pageSize, string queryString)
        {
            try
            {
                // The true flag matches the one used in the device-deletion cleanup.
                var entities = AdminClient.UserManager.FindUsers(pageIndex,pageSize, queryString, true);
                return new PagedEntities<IEntity>(entities.TotalCount, entities.Entities);
            }
            catch (Exception ex)
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Local)
                {
                    var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                    if (platformManager.IsCarotidOem)
                    {
                        uiManager.ShowHintMessage("DataOperateRefreshHint");
                    }
                    else
                    {
                        uiManager.ShowHintMessage("FailedToLoadUsersPleaseRelogin");
                    }
                }

                if(ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Remote)
                {
                    uiManager.ShowHintMessage("FailedToLoadUsersFromServer");
                }
                Logger.WriteLineError($"Assign devices exception: {ex}");
                return null;
            }
        }
        
        /// <summary>
        /// Returns null after a hint and a log entry when the lookup throws.
        /// </summary>
        public async Task<IUserInfo> FindUserInfoWithExtend(string id)
        {
            try
            {
                return await Task.Run(() => AdminClient.UserManager.FindUserInfoWithExtend(id));
            }
            catch (Exception e)
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Local)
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

        /// <summary>
        /// Maps each device id to its organization id from the full terminal list and sends both
        /// lists in matching order, so position i pairs device i with its organization. Example:
        /// [t1, t2] with t1 in orgA and t2 in orgB sends [orgA, orgB] and [t1, t2]. An empty input
        /// sends two empty lists. An unknown device id makes FirstOrDefault return null, and the
        /// resulting exception leads to the catch, which returns false.
        /// </summary>
        public bool AssignUserDevices(string userId, IEnumerable<string> devicesIds)
        {
            try
            {
                var orgIds = new List<string>();
                var devices = AdminClient.TerminalManager.FindAllTerminals();
                foreach (var device in devicesIds)
                {
                    orgIds.Add(devices.FirstOrDefault(c => c.Id == device).Organization.Id);
                }
                return AdminClient.UserManager.AssignUserTerminals(userId, orgIds, devicesIds);
            }
            catch (Exception ex)
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Local)
                {
                    uiManager.ShowHintMessage("FailedToAssignDevicesPleaseRelogin");
                }

                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Remote)
                {
                    uiManager.ShowHintMessage("FailedToAssignDevicesFromServer");
                }

                Logger.WriteLineError($"Assign devices exception: {ex}");
                return false;
            }
        }
    }
}
