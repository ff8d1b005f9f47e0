/*
 * Declares terminal management on top of the basic-data base manager for TerminalModel. Create and
 * Update are asynchronous and return typed outcomes. Delete and ResetPassword are synchronous and
 * report only a bool.
 */
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Models;

using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IDeviceManagementManager : IBasicDataManagerBase<TerminalModel>, IClientManager
    {
        Task<CreateTerminalResult> Create(NewTerminalModel newTerminal);

        bool Delete(string id);

        Task<TerminalStatus> Update(NewTerminalModel terminalViewModel);

        bool ResetPassword(string id, string newPassword);
    }
}
