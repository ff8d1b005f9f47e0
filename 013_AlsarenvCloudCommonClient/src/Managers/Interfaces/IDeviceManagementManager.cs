/*
 * Terminal device management contract that builds on the basic-data manager for TerminalModel, is
 * a client manager and must be disposed. Create and Update run asynchronously and return result
 * objects, while Delete and ResetPassword return a bool directly.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Models;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using TerminalInfo = Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients.TerminalInfo;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IDeviceManagementManager : IBasicDataManagerBase<TerminalModel>, IClientManager, System.IDisposable
    {
        Task<CreateTerminalResult> Create(NewTerminalModel newTerminal);

        bool Delete(string id);

        Task<BasicDataManager.AdminClients.TerminalStatus> Update(NewTerminalModel terminalViewModel);

        /// <summary>
        /// The event after this method spells out the Data namespace because this file's
        /// TerminalInfo alias names the admin-client type instead.
        /// </summary>
        bool ResetPassword(string id, string newPassword);
        /// <summary>
        /// 终端在线情况更改
        /// </summary>
        event EventHandler<Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.TerminalInfo> TerminalInfoUpdated;
    }
}
