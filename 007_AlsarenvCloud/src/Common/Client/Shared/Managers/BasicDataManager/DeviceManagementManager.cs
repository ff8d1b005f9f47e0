/*
 * Device (terminal) administration on top of AdminClient's TerminalManager, with UserManager and
 * OrganizationManager used for cleanup after a delete. Failures in Delete, Update and paging are
 * caught. They show a hint chosen by ClientConfiguration.AllInOneClientMode, Local or Remote, and
 * return false, Unknown or null. Create and ResetPassword let exceptions reach the caller. After a
 * successful delete, a background task rewrites every listed user's terminal assignments without
 * the removed id and then removes the organization the terminal belonged to.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager
{
    public class DeviceManagementManager : BasicDataManagerBase<TerminalModel>, IDeviceManagementManager
    {
        /// <summary>
        /// No catch here, so an exception from CreateTerminal surfaces when the returned task is
        /// awaited. The literal true is passed unchanged.
        /// </summary>
        public async Task<CreateTerminalResult> Create(NewTerminalModel entity)
        {
            return await Task.Run(() => AdminClient.TerminalManager.CreateTerminal(entity.Name, entity.Password,
                entity.Description, entity.SerialNumber, entity.Model, entity.OrganizationId, true, entity.AssignedToUser));
        }

        public bool Delete(string id)
        {
            try
            {
                // The organization id is read before removal. It is null if the terminal or its
                // organization is not found.
                var orgId = AdminClient.TerminalManager.FindAllTerminals().FirstOrDefault(x => x.Id == id)?.Organization?.Id;
                var removed = AdminClient.TerminalManager.RemoveTerminal(new[] {id});
                // Started without awaiting once the removal succeeds; its exceptions are logged by
                // its continuation and never reach the catch below.
                if (removed)
                {
                    Task.Run(() => DeleteUserRelationToDeletedTerminal(id, orgId)).ContinueWith(
                        t => Logger.WriteLineError($"Delete device relations exception: {t.Exception}"), TaskContinuationOptions.OnlyOnFaulted);
                }
                return removed;
            }
            catch (Exception ex)
            {
                // Each mode gets its own hint key; any other mode shows no hint, but the exception
                // is still logged.
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Local)
                {
                    uiManager.ShowHintMessage("FailedToDeleteDevicePleaseRelogin");
                }

                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Remote)
                {
                    uiManager.ShowHintMessage("FailedToDeleteDeviceFromServer");
                }
                Logger.WriteLineError($"Delete device exception: {ex}");
                return false;
            }
        }

        public bool ResetPassword(string id, string newPassword)
        {
            // Exceptions from SetTerminalPassword reach the caller.
            return AdminClient.TerminalManager.SetTerminalPassword(id, newPassword);
        }

        public async Task<TerminalStatus> Update(NewTerminalModel terminalViewModel)
        {
            try
            {
                // The organization id comes from the stored terminal, not from the model. If the
                // lookup yields null, the resulting exception is caught below. Exceptions from
                // ModifyTerminal are caught too, because the await sits inside the try.
                var orgId = AdminClient.TerminalManager.FindTerminal(terminalViewModel.Id).Organization.Id;
                return await Task.Run(() => AdminClient.TerminalManager.ModifyTerminal(terminalViewModel.Id, terminalViewModel.Description, terminalViewModel.Name,
                terminalViewModel.SerialNumber, terminalViewModel.Model, orgId, terminalViewModel.SupportLive));
            }
            catch (Exception)
            {
                // Unlike Delete, this path returns Unknown without logging.
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Local)
                {
                    uiManager.ShowHintMessage("FailedToUpdatedDevicePleaseRelogin");
                }

                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Remote)
                {
                    uiManager.ShowHintMessage("FailedToUpdateDeviceFromServer");
                }
                return TerminalStatus.Unknown;
            }
        }

        /// <summary>
        /// For each user, removes the deleted terminal id from that user's terminal list and
        /// rebuilds the matching organization list from all terminals, then reassigns both.
        /// Example: a user holding [a, b, id] ends with terminals [a, b] and organizations [org(a),
        /// org(b)].
        /// </summary>
        private void DeleteUserRelationToDeletedTerminal(string id, string orgId)
        {
            var devices = AdminClient.TerminalManager.FindAllTerminals();
            // Reads a single page, index 0 and size 150, with the same true flag used by paging
            // elsewhere.
            var users = AdminClient.UserManager.FindUsers(0, 150, string.Empty, true);
            foreach (var user in users.Entities)
            {
                var newIdsList = new List<string>();
                var newOrgIdsList = new List<string>();
                // In this loop, newOrgIdsList collects terminal ids and newIdsList collects the
                // organization id of each of them, in the same order.
                newOrgIdsList.AddRange(AdminClient.UserManager.FindUserInfoWithExtend(user.Id).TerminalIds);
                newOrgIdsList.Remove(id);
                foreach (var device in newOrgIdsList)
                {
                    // A remaining id missing from devices makes FirstOrDefault return null, and
                    // the resulting exception faults the task. Delete's continuation then logs it.
                    newIdsList.Add(devices.FirstOrDefault(c => c.Id == device).Organization.Id);
                }

                AdminClient.UserManager.AssignUserTerminals(user.Id, newIdsList, newOrgIdsList);
            }

            // The organization id was read before removal; if it was not found, null is passed on.
            AdminClient.OrganizationManager.RemoveOrganizations(new[] { orgId });
        }

        /// <summary>
        /// Returns null on failure. In Local mode, the hint key depends on IsCarotidOem.
        /// </summary>
        protected override IPagedEntities<IEntity> GetPagedEntities(int pageIndex, int pageSize, string queryString)
        {
            try
            {
                var entities = AdminClient.TerminalManager.FindTerminals(pageIndex, pageSize, queryString);
                // TotalCount and the entity sequence are passed through unchanged.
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
                        uiManager.ShowHintMessage("FailedToLoadDevicesPleaseRelogin");
                    }
                }

                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Remote)
                {
                    uiManager.ShowHintMessage("FailedToLoadDevicesFromServer");
                }
                return null;
            }
        }
    }
}
