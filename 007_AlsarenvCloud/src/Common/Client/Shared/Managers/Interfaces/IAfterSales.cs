/*
 * Declares the after-sales feature used to maintain terminals remotely. It covers patch and
 * printer-driver libraries, file download with progress, and requests sent to one or more
 * terminals. Most request methods return an RmTerminalStatus. Separate events report process
 * changes, disconnects, screenshots, probe application content and maintenance results, so a
 * caller that needs later updates subscribes to them as well. The two upload methods are
 * synchronous and take an optional progress callback and CancellationTokenSource. The other
 * operations return tasks.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.ClientTask;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.ProbeHealthyBase;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IAfterSales : IFeature
    {
        /// <summary>
        /// ApiUpdatedEvent and SystemSettingUpdated share ApiUpdateArgs, and the two probe
        /// application events share ProbeApplicationContentUpdateArgs. A handler attached to both
        /// events of a pair therefore cannot tell them apart by argument type alone.
        /// </summary>
        event EventHandler<ApiUpdateArgs> ApiUpdatedEvent;
        event EventHandler<ProcessChangedArgs> ProcessChangedEvent;
        event EventHandler<DisconnectArgs> TerminalDisconnectEvent;
        event EventHandler<ProbeApplicationContentUpdateArgs> ProbeApplicationUpdated;
        event EventHandler<UpdateTerminalScreenShotArgs> TerminalScreenShotUpdated;
        event EventHandler<ProbeApplicationContentUpdateArgs> ProbeApplicationSettingUpdated;
        event EventHandler<ApiUpdateArgs> SystemSettingUpdated;
        event EventHandler<RemoteMaintenanceResultUpdateArgs> RemoteMaintenanceResultUpdated;
        /// <summary>
        /// 上传补丁信息。
        /// </summary>
        /// <param name="patch">补丁信息</param>
        /// <param name="progress">上传进度回调</param>
        /// <param name="cancelTokenSource">上传任务取消标识</param>
        /// <returns>上传结果</returns>
        UploadPatchResult UploadPatch(PatchInfo patch, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null);

        /// <summary>
        /// Takes a search keyword and returns the matching patches as a sequence.
        /// </summary>
        Task<IEnumerable<PatchInfo>> GetPatches(string keyword);

        Task<bool> RemovePatches(string patchId);

        /// <summary>
        /// Returns a plain Task, so completion is the only result the signature gives. Progress is
        /// reported as a double, and both optional arguments default to null.
        /// </summary>
        Task GetFileAsync(string fileToken, string filePath, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null);

        /// <summary>
        /// Identifies the patch by id and passes the minimum and maximum versions as strings
        /// together with the isSonopost flag.
        /// </summary>
        Task<bool> UodatePatchInfoAsync(string id, string patchName, string minVersion, string maxVersion, string description, bool isSonopost);

        /// <summary>
        /// Sends raw parameter bytes to several terminals at once. The connect, disconnect, log and
        /// API requests that follow each target one terminal.
        /// </summary>
        Task<RmTerminalStatus> SendRequestAsync(IEnumerable<string> terminalIds, byte[] parameters);

        Task<RmTerminalStatus> SendConnectRequestAsync(string terminalId);

        Task<RmTerminalStatus> SendDisconnectRequestAsync(string terminalId);

        /// <summary>
        /// Targets several terminals with one patch, identified by a file token and a name.
        /// </summary>
        Task<RmTerminalStatus> SendPushPatchRequest(IEnumerable<string> terminalIds, string fileToken, string patchName);

        /// <summary>
        /// The log request bounds the wanted time range by startTime and endTime.
        /// </summary>
        Task<RmTerminalStatus> SendGetLogRequest(string terminalId, DateTime startTime, DateTime endTime);

        /// <summary>
        /// The API path is sent with two integers, arg and loops.
        /// </summary>
        Task<RmTerminalStatus> SendExcuteApiRequest(string terminalId, string path, int arg, int loops);

        /// <summary>
        /// Unlike the other Send methods, this returns no status. TaskStatus is fully qualified
        /// because System.Threading.Tasks, which is also imported, has a type of the same name.
        /// </summary>
        Task SendCancelRequest(string terminalId, TaskType taskType,
            Alsaren.vCloud.Protocol.Infrastructures.TaskStatus taskStatus, DetailType detailType);
        /// <summary>
        /// 获取终端设备信息
        /// </summary>
        Task<IEnumerable<TerminalDetail>> GetTerminalsAsync();
        /// <summary>
        /// 远控完成
        /// </summary>
        /// <param name="terminalId"></param>
        /// <returns></returns>
        Task RemoteControlCompleteAsync(string terminalId);

        /// <summary>
        /// Sends one request to one terminal that combines a version string, extra parameter
        /// messages and a RemoteMaintenanceType.
        /// </summary>
        Task<RmTerminalStatus> RunScriptAsync(string terminalId, string version, IEnumerable<AdditionParameterMessage> parameterMessages, RemoteMaintenanceType remoteMaintenanceType);

        #region 关于打印机驱动的库管理和下载
        /// <summary>
        /// 获取指定打印机驱动信息。
        /// </summary>
        /// <param name="keyword">待搜索的关键字。</param>
        /// <param name="startIndex">偏移量</param>
        /// <param name="pageSize">每页记录数量</param>
        /// <returns></returns>
        Task<IEnumerable<PrinterDrive>> GetPrinterDrivesAsync(string keyword, int startIndex, int pageSize);

        /// <summary>
        /// 上传打印机驱动。
        /// </summary>
        /// <param name="printerDrive">打印机驱动信息</param>
        /// <param name="progress">上传进度回调</param>
        /// <param name="cancelTokenSource">上传任务取消标识</param>
        /// <returns>上传结果</returns>
        UploadPrinterDriveResultInfo UploadPrinterDrive(PrinterDrive printerDrive, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null);

        /// <summary>
        /// 删除打印机驱动
        /// </summary>
        /// <param name="printerDriveId"></param>
        /// <returns></returns>
        Task<bool> DeletePrinterDriveAsync(string printerDriveId);
        #endregion

        /// <summary>
        /// Attaches a TerminalRemark to one terminal by id and returns a bool.
        /// </summary>
        Task<bool> UpdateTerminalRemarkAsync(string terminalId, TerminalRemark remarkInfo);
    }
}
