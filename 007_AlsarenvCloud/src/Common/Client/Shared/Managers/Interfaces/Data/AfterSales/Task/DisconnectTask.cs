/*
 * Sends a disconnect request for the task's terminal and hands the manager's status straight back,
 * with no event subscription, countdown or TaskStatus change of its own, so any failure reporting
 * is left to the caller.
 */
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Enum;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Task
{
    /// <summary>
    /// Disconnect任务
    /// </summary>
    public class DisconnectTask : RmTask
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="terminal">数据模型</param>
        public DisconnectTask(TerminalDetail terminal)
            : base(terminal)
        {
        }

        /// <summary>
        /// 执行任务
        /// </summary>
        /// <returns>执行任务返回的状态</returns>
        public override async Task<RmTerminalStatus> Excute()
        {
            return await RemoteManager.SendDisconnectRequestAsync(Terminal.Id);
        }
    }
}
