/*
 * Declares the client contract for remote management of terminals: querying and paging terminals,
 * fetching and checking patches, and sending connect, disconnect, patch, log, API, script, restart
 * and cancel requests. Most request methods return Task<RmTerminalStatus>. The current set of
 * working terminals is a shared string-keyed ConcurrentDictionary, and results from terminals come
 * back through the group of EventHandler events. It inherits IClientManager and IDisposable.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.AfterSales;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IRemoteManagementManager : IClientManager, IDisposable
    {
        event EventHandler<ApiUpdateArgs> ApiUpdated;
        event EventHandler<ProcessChangedArgs> ProcessChanged;
        event EventHandler<DisconnectArgs> TerminalDisconnect;
        event EventHandler<ProbeApplicationUpdateArgs> ProbeApplicationUpdated;
        event EventHandler<ProbeApplicationSettingUpdateArgs> ProbeApplicationSettingUpdated;
        event EventHandler<UpdateTerminalScreenShotArgs> TerminalScreenShotUpdated;

        event EventHandler<ApiUpdateArgs> SystemSettingUpdated;
        event EventHandler<CommandExectuedArgs> CommandExectued;
        event EventHandler<RemoteMaintenanceResultUpdateArgs> RemoteMaintenanceResultUpdated;
        /// <summary>
        /// A ConcurrentDictionary exposed directly, so callers can read it safely from several
        /// threads but can also change it without going through AddOrUpdateWorkTerminal or
        /// DeleteWorkTerminal.
        /// </summary>
        ConcurrentDictionary<string, TerminalDetail> WorkTerminals { get; }
        string RemoteControlTerminalId { get; set; }
        int MatchTerminalCount();
        void SetDefaultRmMessage();
        Task<IEnumerable<PatchInfo>> GetPatchesAsync(IEnumerable<TerminalDetail> terminals);
        Task<IEnumerable<TerminalDetail>> GetTerminalsAsync(int count);
        /// <summary>
        /// Like GetTerminalsAsync, but adds a keyword filter.
        /// </summary>
        Task<IEnumerable<TerminalDetail>> GetTerminalsByKeyWordAsync(int count, string keyword);
        Task<CheckPatchResult> CheckPatchAsync(string id, string fileToken);
        /// <summary>
        /// The synchronous paging variant: index is the starting offset and count is the page size.
        /// </summary>
        IEnumerable<TerminalDetail> GetMoreTerminalsByKeyword(int index, int count, string keyword);
        /// <summary>
        /// progress and cancelTokenSource are both optional; it takes a CancellationTokenSource
        /// rather than a CancellationToken, so the method holds the source itself.
        /// </summary>
        Task GetFileAsync(string fileToken, string filePath, Action<double> progress = null, System.Threading.CancellationTokenSource cancelTokenSource = null);
        Task<RmTerminalStatus> SendConnectRequestAsync(string terminalId);
        Task<RmTerminalStatus> SendDisconnectRequestAsync(string terminalId);
        Task<RmTerminalStatus> SendPushPatchRequest(IEnumerable<string> terminalIds, string fileToken, string patchName);
        Task<RmTerminalStatus> SendGetLogRequest(string terminalId, DateTime startTime, DateTime endTime);
        Task<RmTerminalStatus> SendExcuteApiRequest(string terminalId, string path, int arg, int loops);
        /// <summary>
        /// TaskStatus is fully qualified because System.Threading.Tasks, which is imported above,
        /// also defines a TaskStatus, and the bare name would be ambiguous.
        /// </summary>
        Task SendCancelRequest(string terminalId, TaskType taskType, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus taskStatus, DetailType detailType);
        void AddOrUpdateWorkTerminal(TerminalDetail terminal);
        void DeleteWorkTerminal(TerminalDetail terminal);
        void UpdateConnectTerminal(string terminalId, bool connect);
        Task<RmTerminalStatus> RunScriptAsync(string terminalId, string version, IEnumerable<AdditionParameterMessage> parameterMessages, RemoteMaintenanceType remoteMaintenanceType);
        Task<RmTerminalStatus> RestartAsync(string terminalId);

        void RaiseTerminalDisconnect(string terminalId, DisconnectType type);
        void RaiseCommandExecute(CommandExectuedArgs commandExectuedArgs);
        Task<bool> UpdateTerminalRemarkAsync(string terminalId, TerminalRemark remarkInfo);
    }
}
