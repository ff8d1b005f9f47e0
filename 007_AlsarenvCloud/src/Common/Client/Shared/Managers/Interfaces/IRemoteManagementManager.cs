using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    /// <summary>
    /// Remote maintenance of terminals: status events, a shared work-terminal map, and requests
    /// that return RmTerminalStatus.
    /// </summary>
    public interface IRemoteManagementManager : IClientManager
    {
        /// <summary>
        /// 补丁升级事件
        /// </summary>
        event EventHandler<ApiUpdateArgs> ApiUpdated;
        /// <summary>
        /// 进度改变事件
        /// </summary>
        event EventHandler<ProcessChangedArgs> ProcessChanged;
        /// <summary>
        /// 终端断开事件
        /// </summary>
        event EventHandler<DisconnectArgs> TerminalDisconnect;
        /// <summary>
        /// 探头应用升级事件
        /// </summary>
        event EventHandler<ProbeApplicationUpdateArgs> ProbeApplicationUpdated;

        /// <summary>
        /// Setting-change counterpart of ProbeApplicationUpdated.
        /// </summary>
        event EventHandler<ProbeApplicationSettingUpdateArgs> ProbeApplicationSettingUpdated;
        /// <summary>
        /// 终端截图事件
        /// </summary>
        event EventHandler<UpdateTerminalScreenShotArgs> TerminalScreenShotUpdated;
        /// <summary>
        /// 系统升级事件
        /// </summary>
        event EventHandler<ApiUpdateArgs> SystemSettingUpdated;
        /// <summary>
        /// 执行指令事件
        /// </summary>
        event EventHandler<CommandExectuedArgs> CommandExectued;

        /// <summary>
        /// Carries the outcome of RunScriptAsync-style maintenance.
        /// </summary>
        event EventHandler<RemoteMaintenanceResultUpdateArgs> RemoteMaintenanceResultUpdated;

        /// <summary>
        /// 工作列表
        /// </summary>
        ConcurrentDictionary<string, TerminalDetail> WorkTerminals { get; }


        /// <summary>
        /// Id of the terminal now under remote control; UpdateConnectTerminal also takes a terminal
        /// id and a connect flag.
        /// </summary>
        string RemoteControlTerminalId { get; set; }

        /// <summary>
        /// Returns an int count rather than the terminals themselves.
        /// </summary>
        int MatchTerminalCount();

        void SetDefaultRmMessage();

        /// <summary>
        /// Patches are looked up for the given set of terminals.
        /// </summary>
        Task<IEnumerable<PatchInfo>> GetPatchesAsync(IEnumerable<TerminalDetail> terminals);

        /// <summary>
        /// 异步获取终端信息
        /// </summary>
        /// <param name="count">数量</param>
        /// <returns></returns>
        Task<IEnumerable<TerminalDetail>> GetTerminalsAsync(int count);

        /// <summary>
        /// 根据关键字获取终端信息
        /// </summary>
        /// <param name="count"></param>
        /// <param name="keyword"></param>
        /// <returns></returns>
        Task<IEnumerable<TerminalDetail>> GetTerminalsByKeyWordAsync(int count, string keyword);


        /// <summary>
        /// 加载出更多终端
        /// </summary>
        /// <param name="count"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        IEnumerable<TerminalDetail> GetMoreTerminalsByKeyword(int index,int count, string keyword);

        /// <summary>
        /// 获取远程文件
        /// </summary>
        /// <param name="fileToken"></param>
        /// <param name="filePath"></param>
        /// <param name="progress"></param>
        /// <param name="cancelTokenSource"></param>
        /// <returns></returns>
        Task GetFileAsync(string fileToken, string filePath, Action<double> progress = null,
          System.Threading.CancellationTokenSource cancelTokenSource = null);

        /// <summary>
        /// 发送连接终端请求
        /// </summary>
        /// <param name="terminalId"></param>
        /// <returns></returns>
        Task<RmTerminalStatus> SendConnectRequestAsync(string terminalId);

        /// <summary>
        /// 发送断开终端请求
        /// </summary>
        /// <param name="terminalId"></param>
        /// <returns></returns>
        Task<RmTerminalStatus> SendDisconnectRequestAsync(string terminalId);

        /// <summary>
        /// 发送推送补丁请求
        /// </summary>
        /// <param name="terminalIds"></param>
        /// <param name="fileToken"></param>
        /// <param name="patchName"></param>
        /// <returns></returns>
        Task<RmTerminalStatus> SendPushPatchRequest(IEnumerable<string> terminalIds, string fileToken,
            string patchName);

        /// <summary>
        /// 发送获取终端日志请求
        /// </summary>
        /// <param name="terminalId"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        Task<RmTerminalStatus> SendGetLogRequest(string terminalId, DateTime startTime, DateTime endTime);

        /// <summary>
        /// 发送执行指令请求
        /// </summary>
        /// <param name="terminalId"></param>
        /// <param name="path"></param>
        /// <param name="arg"></param>
        /// <param name="loops"></param>
        /// <returns></returns>
        Task<RmTerminalStatus> SendExcuteApiRequest(string terminalId, string path, int arg, int loops);

        /// <summary>
        /// 发送远程取消任务
        /// </summary>
        /// <param name="terminalId"></param>
        /// <param name="taskType"></param>
        /// <param name="taskStatus"></param>
        /// <param name="detailType"></param>
        /// <returns></returns>
        Task SendCancelRequest(string terminalId, Protocol.Infrastructures.TaskType taskType, Protocol.Infrastructures.TaskStatus taskStatus, Protocol.Infrastructures.DetailType detailType);

        /// <summary>
        /// 增加或者更新工作终端
        /// </summary>
        /// <param name="terminal"></param>
        /// <returns></returns>
        void AddOrUpdateWorkTerminal(TerminalDetail terminal);

        /// <summary>
        /// 删除工作终端
        /// </summary>
        /// <param name="terminal"></param>
        /// <returns></returns>
        void DeleteWorkTerminal(TerminalDetail terminal);

        /// <summary>
        /// 更新连接的终端
        /// </summary>
        /// <returns></returns>
        void UpdateConnectTerminal(string terminalId, bool connect);

        /// <summary>
        /// 发送执行脚本请求
        /// </summary>
        /// <param name="terminalId"></param>
        /// <param name="version"></param>
        /// <param name="parameterMessages"></param>
        /// <param name="remoteMaintenanceType"></param>
        Task<RmTerminalStatus> RunScriptAsync(string terminalId, string version,
            IEnumerable<AdditionParameterMessage> parameterMessages,
            Protocol.Infrastructures.RemoteMaintenanceType remoteMaintenanceType);

        /// <summary>
        /// Public raiser so outside code can fire TerminalDisconnect with a DisconnectType.
        /// </summary>
        void RaiseTerminalDisconnect(string terminalId, Protocol.Infrastructures.DisconnectType type);

        /// <summary>
        /// Public raiser for CommandExectued.
        /// </summary>
        void RaiseCommandExecute(CommandExectuedArgs commandExectuedArgs);
        /// <summary>
        /// Returns a bool for the remark update.
        /// </summary>
        Task<bool> UpdateTerminalRemarkAsync(string terminalId, TerminalRemark remarkInfo);
    }
}
