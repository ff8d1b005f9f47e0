/*
 * Manages terminals for the admin session through AdminClient.TerminalManager; Delete and Update
 * also touch users, organizations and the account's cached terminal list. Create and ResetPassword
 * let exceptions reach the caller. Delete, Update and paging catch them, show a hint chosen by
 * AllInOneClientMode (Enterprise or Remote only), and return false, TerminalStatus.Unknown or
 * null. A successful Delete starts a background task that removes the terminal from every user's
 * assignment and then removes the terminal's organization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Models;
using TerminalInfo = Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients.TerminalInfo;
using TerminalModel = Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Models.TerminalModel;

namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager
{
    public class DeviceManagementManager : BasicDataManagerBase<TerminalModel>, IDeviceManagementManager
    {
        /// <summary>
        /// Runs the blocking CreateTerminal on the thread pool with a fixed true argument;
        /// exceptions surface from the awaited task.
        /// </summary>
        public async Task<CreateTerminalResult> Create(NewTerminalModel entity)
        {
            return await Task.Run(() => AdminClient.TerminalManager.CreateTerminal(
                entity.Name,
                entity.Password,
                entity.Description,
                entity.SerialNumber,
                entity.Model,
                entity.OrganizationId,
                true,
                entity.AssignedToUser));
        }

        public bool Delete(string id)
        {
            try
            {
                // Read before RemoveTerminal, while FindAllTerminals still returns the terminal.
                // It is null if no terminal matches or the terminal has no organization.
                var orgId = AdminClient.TerminalManager.FindAllTerminals().FirstOrDefault(x => x.Id == id)?.Organization?.Id;
                var removed = AdminClient.TerminalManager.RemoveTerminal(new[] { id });
                // The relation cleanup is started without awaiting once the removal succeeds; an
                // exception it throws is logged by its continuation, not by the catch block here.
                if (removed)
                {
                    Task.Run(() => DeleteUserRelationToDeletedTerminal(id, orgId)).ContinueWith(
                        t => Logger.WriteLineError($"Delete device relations exception: {t.Exception}"), TaskContinuationOptions.OnlyOnFaulted);
                }
                return removed;
            }
            catch (Exception e)
            {
                // A hint is shown only in Enterprise and Remote modes; in every mode the error is
                // logged and false is returned.
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Enterprise)
                {
                    uiManager.ShowHintMessage("FailedToDeleteDevicePleaseRelogin");
                }

                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Remote)
                {
                    uiManager.ShowHintMessage("FailedToDeleteDeviceFromServer");
                }

                Logger.WriteLineError($"Delete device exception: {e}");
                return false;
            }
        }

        /// <summary>
        /// Runs on a pool thread after a successful removal. It asks for users with page index 0
        /// and page size 150, in the argument order GetPagedEntities uses, then rewrites each
        /// returned user's terminal assignment.
        /// </summary>
        private void DeleteUserRelationToDeletedTerminal(string id, string orgId)
        {
            var terminals = AdminClient.TerminalManager.FindAllTerminals();
            var users = AdminClient.UserManager.FindUsers(0, 150, string.Empty, true);

            foreach (var user in users.Entities)
            {
                var organizationIds = new List<string>();
                var devices = new List<string>();
                var userInfoWithExtend = AdminClient.UserManager.FindUserInfoWithExtend(user.Id);
                devices.AddRange(userInfoWithExtend.TerminalIds);
                // Remove drops only the first occurrence of the id. Users who never held it keep
                // the same list and are still reassigned.
                devices.Remove(id);
                // organizationIds is built in step with devices, so entry i is the organization of
                // terminal i. For example, terminals [A, B, C] with B deleted give devices [A, C]
                // and organizations [orgA, orgC]. If a remaining id is missing from the terminal
                // list, FirstOrDefault returns null and the Organization access throws, which
                // faults the task before the later users are processed.
                foreach (var device in devices)
                {
                    organizationIds.Add(terminals.FirstOrDefault(c => c.Id == device).Organization.Id);
                }
                AdminClient.UserManager.AssignUserTerminals(user.Id, organizationIds, devices);
            }

            // The organization id was read before the removal; if it was not found the array
            // passed on holds null.
            AdminClient.OrganizationManager.RemoveOrganizations(new[] { orgId });
        }

        public bool ResetPassword(string id, string newPassword)
        {
            return AdminClient.TerminalManager.SetTerminalPassword(id, newPassword);
        }

        public async Task<BasicDataManager.AdminClients.TerminalStatus> Update(NewTerminalModel terminalViewModel)
        {
            try
            {
                // Looked up outside Task.Run but inside the try, so a failed lookup also ends in
                // the hint and Unknown. The terminal is sent with its current organization; the
                // model's organization id is not used.
                var orId = AdminClient.TerminalManager.FindTerminal(terminalViewModel.Id).Organization.Id;
                return await Task.Run(() =>
                 {
                     var result = AdminClient.TerminalManager.ModifyTerminal(terminalViewModel.Id,
                                                terminalViewModel.Description,
                                                terminalViewModel.Name,
                                                terminalViewModel.SerialNumber,
                                                terminalViewModel.Model,
                                                orId,
                                                terminalViewModel.SupportLive);
                     if (result == BasicDataManager.AdminClients.TerminalStatus.Ok)
                     {
                         // On success, the matching entry in IAccountManager.Terminals is edited
                         // in place and TerminalInfoUpdated is raised on the pool thread. If the
                         // account does not list the terminal, no event fires.
                         var terminals = AppManager.Instance.GetManager<IAccountManager>().Terminals;
                         var terminalInfo = terminals.FirstOrDefault(x => x.Id == terminalViewModel.Id);
                         if (terminalInfo != null)
                         {
                             terminalInfo.Description = terminalViewModel.Description;
                             terminalInfo.OrganizationDecription = terminalViewModel.OrganizationDescription;
                             TerminalInfoUpdated?.Invoke(this, terminalInfo);
                         }
                     }

                     return result;
                 });
            }
            catch (Exception)
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Enterprise)
                {
                    uiManager.ShowHintMessage("FailedToUpdatedDevicePleaseRelogin");
                }

                if (ClientConfiguration.AllInOneClientMode == AllInOneClientMode.Remote)
                {
                    uiManager.ShowHintMessage("FailedToUpdateDeviceFromServer");
                }

                return BasicDataManager.AdminClients.TerminalStatus.Unknown;
            }
        }

        public event EventHandler<Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.TerminalInfo> TerminalInfoUpdated;

        /// <summary>
        /// Wraps the terminal page in PagedEntities&lt;IEntity&gt;. On failure, the Enterprise hint
        /// depends on IsCarotidOem, and null is returned without logging.
        /// </summary>
        protected override IPagedEntities<IEntity> GetPagedEntities(int pageIndex, int pageSize, string queryString)
        {
            try
            {
                var pageEntities = AdminClient.TerminalManager.FindTerminals(pageIndex, pageSize, queryString);
                return new PagedEntities<IEntity>(pageEntities.TotalCount, pageEntities.Entities);
            }
            catch (Exception)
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
