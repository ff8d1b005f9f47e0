/*
 * Sends a disconnect request for the task's terminal and returns its result directly, without a
 * version check, progress tracking or a TaskStatus update.
 */
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task
{
    public class DisconnectTask : RmTask
    {
        public DisconnectTask(TerminalDetail terminal) : base(terminal)
        {
        }

        public override async Task<RmTerminalStatus> Excute()
        {
            return await RemoteManager.SendDisconnectRequestAsync(Terminal.Id);
        }
    }
}
