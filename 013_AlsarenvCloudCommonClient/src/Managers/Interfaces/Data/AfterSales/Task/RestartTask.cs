/*
 * Restarts one terminal through the remote management manager, which is resolved from AppManager
 * at construction. It does not derive from RmTask, so there is no status, event or no-response
 * watchdog; the returned RmTerminalStatus is the only result.
 */
using System;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task
{
    using System.Threading.Tasks;

    /// <summary>
    /// 重启任务相关类
    /// </summary>
    public class RestartTask
    {
        private TerminalDetail _terminal;

        protected IRemoteManagementManager RemoteManager;

        public RestartTask(TerminalDetail terminal)
        {
            _terminal = terminal;

            RemoteManager = AppManager.Instance.GetManager<IRemoteManagementManager>();
        }

        /// <summary>
        /// 处理重启流程
        /// </summary>
        /// <returns></returns>
        public async Task<RmTerminalStatus> Restart()
        {
            try
            {
                // Any exception, whether from the manager or from a null terminal, is turned into
                // UnknownError instead of propagating.
                return await RemoteManager.RestartAsync(_terminal.Id);
            }
            catch (Exception)
            {
                return RmTerminalStatus.UnknownError;
            }
        }
    }
}
