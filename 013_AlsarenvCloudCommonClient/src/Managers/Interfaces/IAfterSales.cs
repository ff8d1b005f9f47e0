using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// 售后接口
    /// </summary>
    public interface IAfterSales : IFeature
    {
        /// <summary>
        /// Raised when an API result reported by a terminal arrives; the same args type is reused
        /// by SystemSettingUpdated.
        /// </summary>
        event EventHandler<ApiUpdateArgs> ApiUpdatedEvent;

        /// <summary>
        /// Raised as a remote maintenance task moves between stages on a terminal.
        /// </summary>
        event EventHandler<ProcessChangedArgs> ProcessChangedEvent;

        /// <summary>
        /// Raised when a terminal connection ends, so subscribers can release state tied to that
        /// terminal.
        /// </summary>
        event EventHandler<DisconnectArgs> TerminalDisconnectEvent;


        #region 探头应用


        /// <summary>
        /// The probe application events below share one args type; subscribers must tell them apart
        /// by which event fired, not by the payload.
        /// </summary>
        event EventHandler<ProbeApplicationContentUpdateArgs> ProbeApplicationUpdated;

        /// <summary>
        /// Raised when a new screenshot from a terminal is available.
        /// </summary>
        event EventHandler<UpdateTerminalScreenShotArgs> TerminalScreenShotUpdated;

        /// <summary>
        /// Carries the same args type as ProbeApplicationUpdated but signals a settings change
        /// rather than a content change.
        /// </summary>
        event EventHandler<ProbeApplicationContentUpdateArgs> ProbeApplicationSettingUpdated;

        /// <summary>
        /// Reuses ApiUpdateArgs, so a handler written for ApiUpdatedEvent can be attached here too.
        /// </summary>
        event EventHandler<ApiUpdateArgs> SystemSettingUpdated;

        /// <summary>
        /// Raised when a remote maintenance run reports its outcome.
        /// </summary>
        event EventHandler<RemoteMaintenanceResultUpdateArgs> RemoteMaintenanceResultUpdated;
        #endregion


        /// <summary>
        /// The bool is the new online state: true when online, false when offline.
        /// </summary>
        event EventHandler<bool> OnLeafOnlineChanged;
        
        #region 补丁模块
        /// <summary>
        /// 上传补丁
        /// </summary>
        /// <param name="patch"> 补丁内容</param>
        /// <param name="progress">文件上传进度</param>
        /// <param name="cancelTokenSource">文件上传取消标志</param>
        /// <param name="isNeedCut">补丁是否需要分包</param>
        /// <returns>补丁上传结果</returns>
        UploadPatchResult UploadPatch(PatchInfo patch, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null, bool isNeedCut = false);

        /// <summary>
        /// 获取所有补丁信息
        /// </summary>
        /// <param name="keyword">查询值</param>
        Task<IEnumerable<PatchInfo>> GetPatches(string keyword);

        /// <summary>
        /// 根据Id删除补丁
        /// </summary>
        /// <param name="patchId">补丁Id</param>
        Task<bool> RemovePatches(string patchId);

        /// <summary>
        /// 异步下载文件
        /// </summary>
        /// <param name="fileToken">补丁Id</param>
        /// <param name="filePath">导出路径</param>
        /// <param name="progress">文件下载进度</param>
        /// <param name="cancelTokenSource">文件下载取消标志</param>
        Task GetFileAsync(string fileToken, string filePath, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null);

        /// <summary>
        /// 修改补丁信息
        /// </summary>
        /// <param name="id">补丁Id</param>
        /// <param name="patchName">补丁名字</param>
        /// <param name="minVersion">最小版本</param>
        /// <param name="maxVersion">最大版本</param>
        /// <param name="description">补丁描述</param>
        /// <param name="isSonopost">是否为超星补丁</param>
        Task<bool> UodatePatchInfoAsync(string id, string patchName, string minVersion, string maxVersion, string description, bool isSonopost);

        /// <summary>
        /// 推送补丁
        /// </summary>
        /// <param name="terminalIds">推送补丁的终端列表</param>
        /// <param name="fileToken">补丁文件Id</param>
        /// <param name="patchName">补丁文件名</param>
        Task<RmTerminalStatus> SendPushPatchRequest(IEnumerable<string> terminalIds, string fileToken, string patchName);
        #endregion
 
        #region 终端模块

        /// <summary>
        ///  发起远程运维请求
        /// </summary>
        /// <param name="terminalIds"> 终端Id列表</param>
        /// <param name="parameters">参数</param>
        /// <returns>请求操作是否成功</returns>
        Task<RmTerminalStatus> SendRequestAsync(IEnumerable<string> terminalIds, byte[] parameters);


        /// <summary>
        ///  发起连接终端请求
        /// </summary>
        /// <param name="terminalId">终端Id</param>
        /// <returns>请求操作是否成功</returns>
        Task<RmTerminalStatus> SendConnectRequestAsync(string terminalId);

        /// <summary>
        /// 发起断开终端请求
        /// </summary>
        /// <param name="terminalId">终端Id</param>
        Task<RmTerminalStatus> SendDisconnectRequestAsync(string terminalId);

        /// <summary>
        ///  发起取Dump请求
        /// </summary>
        /// <param name="terminalId">终端名称</param>
        /// <param name="startTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <returns>请求操作是否成功</returns>
        Task<RmTerminalStatus> SendGetLogRequest(string terminalId, DateTime startTime, DateTime endTime);

        /// <summary>
        ///  发起执行API请求
        /// </summary>
        /// <param name="terminalId">终端名称</param>
        /// <param name="path">API Path</param>
        /// <param name="arg">API 参数</param>
        /// <param name="loops">API 是否执行</param>
        /// <returns>请求操作是否成功</returns>
        Task<RmTerminalStatus> SendExcuteApiRequest(string terminalId, string path, int arg, int loops);

        /// <summary>
        /// 发起取消任务请求
        /// </summary>
        /// <param name="terminalId">终端Id</param>
        /// <param name="taskType">任务类型</param>
        /// <param name="taskStatus">任务状态</param>
        /// <param name="detailType">详细类型</param>
        Task SendCancelRequest(string terminalId, TaskType taskType, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus taskStatus, DetailType detailType);

        /// <summary>
        /// 获取终端列表
        /// </summary>
        /// <returns>终端列表</returns>
        Task<IEnumerable<TerminalDetail>> GetTerminalsAsync();

        /// <summary>
        /// 远程运维完成
        /// </summary>
        Task RemoteControlCompleteAsync(string terminalId);

        /// <summary>
        ///  执行远程脚本文件
        /// </summary>
        /// <param name="terminalId">终端名称</param>
        /// <param name="version">版本号</param>
        /// <param name="parameterMessages">额外参数列表</param>
        /// <param name="remoteMaintenanceType">远程维护类型</param>
        /// <returns>请求是否成功</returns>
        Task<RmTerminalStatus> RunScriptAsync(string terminalId, string version, IEnumerable<AdditionParameterMessage> parameterMessages, RemoteMaintenanceType remoteMaintenanceType);

        /// <summary>
        /// 重启 2018.6月
        /// </summary>
        /// <param name="terminalId">终端名称</param>
        Task<RmTerminalStatus> RestartAsync(string terminalId);
        #endregion

        #region 打印机
        /// <summary>
        /// 查询驱动列表
        /// </summary>
        /// <param name="keyword">关键字</param>
        /// <param name="startIndex">起始索引</param>
        /// <param name="pageSize">每页数量</param>
        /// <returns>列表</returns>
        Task<IEnumerable<PrinterDrive>> GetPrinterDrivesAsync(string keyword, int startIndex, int pageSize);

        /// <summary>
        /// 上传驱动
        /// </summary>
        /// <param name="progress">回调</param>
        /// <param name="cancelTokenSource">取消标志</param>
        UploadPrinterDriveResultInfo UploadPrinterDrive(PrinterDrive printerDrive, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null);

        /// <summary>
        /// 删除驱动
        /// </summary>
        /// <param name="printerDriveId">驱动Id</param>
        Task<bool> DeletePrinterDriveAsync(string printerDriveId);
        #endregion

        /// <summary>
        /// 更新终端自定义名字
        /// </summary>
        /// <param name="terminalId">终端Id</param>
        /// <param name="remarkInfo">终端备注信息</param>
        Task<bool> UpdateTerminalRemarkAsync(string terminalId,TerminalRemark remarkInfo);

        /// <summary>
        /// 检查终端补丁是否需要升级
        /// </summary>
        /// <param name="terminalId">终端Id</param>
        /// <param name="patchToken">补丁Token</param>
        Task<CheckPatchResult> CheckPatchAsync(string terminalId, string patchToken);
    }
}
