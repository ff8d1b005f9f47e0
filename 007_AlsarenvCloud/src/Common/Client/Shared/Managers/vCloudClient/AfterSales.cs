/*
 * Implements IAfterSales on top of a ClientLeaf. Each public operation takes a pooled request from
 * MessagePool, sends it through the leaf, and turns the reply into a bool, a status enum, a result
 * object or an exception. Initialize must run first: it stores the account id and the leaf that
 * every call uses, and it subscribes OnMessageArrived, which routes incoming notifications to the
 * public events. Patch and printer driver uploads follow one flow: a duplicate check, a storage
 * server URL fetched on demand and cached in _storageServer, a file upload through StorageHelper,
 * and then a create request that carries the returned file token. GetFileAsync uses the same
 * cached URL for downloads.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Common.Storage;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    internal class AfterSales : IAfterSales
    {
        /// <summary>
        /// Set by Initialize and sent as the user id in patch, patch listing, terminal listing and
        /// remark requests. Dispose resets it to an empty string.
        /// </summary>
        private string _accountId;
        /// <summary>
        /// Every request goes through this leaf, and its MessageArrived and OnlineChanged events
        /// drive the public events. Dispose sets it to null, so members that send after that have
        /// no leaf to use until Initialize runs again.
        /// </summary>
        private ClientLeaf _leaf;
        /// <summary>
        /// Cached storage server URL, empty until the first upload or download fetches it. A failed
        /// fetch returns an empty string, which is not treated as cached, so the next upload or
        /// download asks the server again.
        /// </summary>
        private string _storageServer;

        /// <summary>
        /// These events are raised synchronously from OnMessageArrived through the private helpers
        /// below, on whatever thread the leaf uses to raise MessageArrived.
        /// </summary>
        public event EventHandler<ApiUpdateArgs> ApiUpdatedEvent;
        public event EventHandler<ProcessChangedArgs> ProcessChangedEvent;
        public event EventHandler<DisconnectArgs> TerminalDisconnectEvent;
        public event EventHandler<ProbeApplicationContentUpdateArgs> ProbeApplicationUpdated;
        public event EventHandler<UpdateTerminalScreenShotArgs> TerminalScreenShotUpdated;
        public event EventHandler<ProbeApplicationContentUpdateArgs> ProbeApplicationSettingUpdated;
        /// <summary>
        /// SystemSettingUpdated uses ApiUpdateArgs, the same type as ApiUpdatedEvent, and
        /// ProbeApplicationSettingUpdated uses the same type as ProbeApplicationUpdated.
        /// Subscribers tell these notifications apart only by which event fired.
        /// </summary>
        public event EventHandler<ApiUpdateArgs> SystemSettingUpdated;
        public event EventHandler<RemoteMaintenanceResultUpdateArgs> RemoteMaintenanceResultUpdated;
        public event EventHandler<bool> OnLeafOnlineChanged;

        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            // Each call adds both handlers again. Calling Initialize twice on the same leaf
            // therefore raises every notification twice.
            _accountId = accountId;
            _leaf = clientLeaf;
            _leaf.MessageArrived += OnMessageArrived;
            // The bool passed on is the leaf's Online property, read at the moment OnlineChanged
            // fires, not a value taken from the leaf's own event arguments.
            _leaf.OnlineChanged += (sender, e) => OnLeafOnlineChanged?.Invoke(this, _leaf.Online);
        }

        /// <summary>
        /// 上传补丁文件
        /// </summary>
        /// <param name="patch">补丁对象</param>
        /// <param name="progress">进度条对象</param>
        /// <param name="cancelTokenSource">token对象</param>
        /// <return>返回上传结果</return>
        public UploadPatchResult UploadPatch(PatchInfo patch, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null, bool isNeedCut = false)
        {
            // The steps run in a fixed order, and each failure returns its own result before any
            // later step: the name check, the storage URL, the file upload, then patch creation.
            using (var request = MessagePool.GetMessage<CheckPatchNameRequest>())
            {
                request.PatchName = patch.PatchName;
                var response = _leaf.Send(request);
                // A reply that converts to DuplicatedNameResult means the name is taken. Any other
                // reply lets the upload go on.
                var nameResult = DuplicatedNameResult.Convert(response);
                if (nameResult != null)
                {
                    return UploadPatchResult.DuplicatedName;
                }

                // The URL is fetched only when none is cached. Once fetched, it is reused by later
                // uploads and by GetFileAsync.
                if (string.IsNullOrEmpty(_storageServer))
                {
                    _storageServer = GetStorageServerUrl();
                }

                if (string.IsNullOrEmpty(_storageServer))
                {
                    return UploadPatchResult.GetStorageServerUrlFailed;
                }
                // UploadFile throws InvalidOperationException when storage returns no token, so
                // that case leaves this method as an exception, and the check below only ever sees
                // non-empty tokens.
                var fileToken = UploadFile(patch.FilePath, progress, cancelTokenSource);
                if (string.IsNullOrEmpty(fileToken))
                {
                    return UploadPatchResult.UploadFileFailed;
                }

                // The result is Successful only when the NewPatchRequest reply converts to a
                // ResultMessage whose ResultCode equals CCR.OK's. Any other reply gives
                // UploadPatchFailed.
                return CreatePatch(patch, fileToken) ? UploadPatchResult.Successful : UploadPatchResult.UploadPatchFailed;
            }
        }

        /// <summary>
        /// 获取文件服务器的地址
        /// </summary>
        /// <return>返回文件服务器的地址</return>
        private string GetStorageServerUrl()
        {
            // Returns ServerUrl when the reply converts to GetAfterSalesStorageServerResult, and
            // an empty string for any other reply. Callers treat the empty string as failure.
            using (var request = MessagePool.GetMessage<GetAfterSalesStorageServerRequest>())
            {
                var response = _leaf.Send(request);
                var result = GetAfterSalesStorageServerResult.Convert(response);
                if (result != null)
                {
                    return result.ServerUrl;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="filePath">封包文件路径</param>
        /// <param name="progress">进度条对象</param>
        /// <param name="cancelTokenSource">token对象</param>
        /// <return>返回上传文件的结果</return>
        private string UploadFile(string filePath, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null)
        {
            // The file is stored under the id of the account manager's current account, not under
            // _accountId. CreatePatch uses _accountId for the patch record.
            var accountManager = AppManager.Instance.GetManager<IAccountManager>();
            var tcpCreator = new TcpCreator(_storageServer);
            var fileToken = StorageHelper.UploadFile(tcpCreator, filePath, accountManager.CurrentAccountDetail.Id, progress, cancelTokenSource);
            if (!string.IsNullOrEmpty(fileToken))
            {
                // When the token has exactly one slash, only the part after it is kept: "a/b"
                // gives "b". A token with no slash, or with two or more such as "a/b/c" (three
                // parts), is returned whole.
                var strs = fileToken.Split('/');
                if (strs.Length == 2)
                {
                    return strs[1];
                }
                else
                {
                    return fileToken;
                }
            }
            else
            {
                // A null or empty token from StorageHelper is reported by throwing, so callers get
                // either a non-empty token or an exception.
                throw new InvalidOperationException("Upload file failed.");
            }
        }

        /// <summary>
        /// 处理消息侦听器的
        /// </summary>
        private void OnMessageArrived(object sender, Message message)
        {
            // Each incoming message is tried against every known notification type in turn, and
            // there is no early return. The built ClientLeaf raises MessageArrived with the bare Message and no
            // reply channel (as 013's other vCloudClient parts read it), so the older event's e.Reply(CCR.OK)
            // acknowledgements are not sent.
            var apiNotification = UpdateApiNotification.Convert(message);
            if (apiNotification != null)
            {
                OnApiUpdatedEvent(new ApiUpdateArgs(apiNotification.TerminalId, apiNotification.ApiContent, apiNotification.Failed));
            }

            var processNotification = ProcessNotification.Convert(message);
            if (processNotification != null)
            {
                // The process notification is copied field by field into ProcessChangedArgs, with
                // its sender id, task type, status, detail, percent and file token passed through
                // unchanged.
                OnProcessChangedEvent(new ProcessChangedArgs(processNotification.SenderId,
                                                             processNotification.RunTaskType,
                                                             processNotification.RunTaskStatus,
                                                             processNotification.Detail,
                                                             processNotification.Percent,
                                                             processNotification.FileToken));
            }

            // A forced disconnect is reported with only the terminal id and the disconnect type,
            // and carries no content or failure flag.
            var disconnectResult = TerminalForceDisconnectNotification.Convert(message);
            if (disconnectResult != null)
            {

                var args = new DisconnectArgs(disconnectResult.TerminalId,
                                              disconnectResult.Type);
                OnTerminalDisconnectEvent(args);
            }

            var probeApplicationContent = UpdateProbeApplicationNotification.Convert(message);
            if (probeApplicationContent != null)
            {
                OnProbeApplicationUpdatedEvent(new
                        ProbeApplicationContentUpdateArgs(probeApplicationContent.TerminalId, probeApplicationContent.Content, probeApplicationContent.Failed));
            }

            var screenShotResult = UpdateTerminalScreenShotNotification.Convert(message);
            if (screenShotResult != null)
            {
                OnTerminalScreenShotUpdatedEvent(new
                    UpdateTerminalScreenShotArgs(screenShotResult.TerminalId, screenShotResult.FileData, screenShotResult.Failed));
            }

            var probeApplicationContentSetting = UpdateProbeApplicationSettingNotification.Convert(message);
            if (probeApplicationContentSetting != null)
            {
                OnProbeApplicationSettingUpdatedEvent(new
                        ProbeApplicationContentUpdateArgs(probeApplicationContentSetting.TerminalId, probeApplicationContentSetting.Content,
                        probeApplicationContentSetting.Failed));
            }

            var systemSettingContent = UpdateSystemSettingNotification.Convert(message);
            if (systemSettingContent != null)
            {
                OnSystemSettingUpdatedEvent(new ApiUpdateArgs(systemSettingContent.TerminalId, systemSettingContent.Content,
                     systemSettingContent.Failed));
            }

            var remoteMaintenanceResult = UpdateRemoteMaintenanceResultNotification.Convert(message);
            if (remoteMaintenanceResult != null)
            {
                // This is the only notification in this method whose arguments carry an action
                // type besides the terminal id, content and failure flag.
                OnRemoteMaintenanceResultUpdatedEvent(new
                RemoteMaintenanceResultUpdateArgs(remoteMaintenanceResult.TerminalId, remoteMaintenanceResult.Content,
                     remoteMaintenanceResult.Failed, remoteMaintenanceResult.RemoteMaintenanceActionType));
            }
        }

        /// <summary>
        /// 远程维护结果更新事件
        /// </summary>
        /// <param name="args">概要数据</param>
        private void OnRemoteMaintenanceResultUpdatedEvent(RemoteMaintenanceResultUpdateArgs args)
        {
            // The null-conditional Invoke means nothing happens while no handler is attached. The
            // same pattern holds for every raise helper in this class.
            RemoteMaintenanceResultUpdated?.Invoke(this, args);
        }

        /// <summary>
        /// 设置系统事件
        /// </summary>
        /// <param name="apiUpdateArgs">概要数据</param>
        private void OnSystemSettingUpdatedEvent(ApiUpdateArgs apiUpdateArgs)
        {
            SystemSettingUpdated?.Invoke(this, apiUpdateArgs);
        }

        /// <summary>
        /// 应用截屏事件
        /// </summary>
        /// <param name="updateTerminalScreenShotArgs">概要数据</param>
        private void OnTerminalScreenShotUpdatedEvent(UpdateTerminalScreenShotArgs updateTerminalScreenShotArgs)
        {
            TerminalScreenShotUpdated?.Invoke(this, updateTerminalScreenShotArgs);
        }

        /// <summary>
        /// 创建补丁消息
        /// </summary>
        /// <param name="patch">补丁对象</param>
        /// <param name="fileToken">文件Token</param>
        /// <return>返回消息</return>
        private bool CreatePatch(PatchInfo patch, string fileToken)
        {
            // Via UploadPatch this guard never fires, because empty tokens are stopped earlier. It
            // keeps a direct call from creating a patch with no file.
            if (string.IsNullOrEmpty(fileToken))
            {
                throw new InvalidOperationException("Store file failed.");
            }
            using (var customRequest = MessagePool.GetMessage<NewPatchRequest>())
            {
                // The creator is the account id stored by Initialize. The size, name, version
                // range and flag are taken from the PatchInfo as given.
                customRequest.CreateUserId = _accountId;
                customRequest.PatchName = patch.PatchName;
                customRequest.MinVersion = patch.MinVersion;
                customRequest.MaxVersion = patch.MaxVersion;
                customRequest.Description = patch.Description;
                customRequest.FileToken = fileToken;
                customRequest.Size = patch.Size;
                customRequest.IsSonopost = patch.IsSonopost;

                var result = _leaf.Send(customRequest);
                var resultMessage = ResultMessage.Convert(result);
                // Result codes are compared rather than message instances, so any reply with OK's
                // code counts. A reply that is not a ResultMessage gives false.
                return resultMessage != null && resultMessage.ResultCode == CCR.OK.ResultCode;
            }
        }

        /// <summary>
        /// 获取补丁参数
        /// </summary>
        /// <param name="keyword">搜索关键字</param>
        /// <return>返回补丁列表</return>
        public async Task<IEnumerable<PatchInfo>> GetPatches(string keyword)
        {
            using (var request = MessagePool.GetMessage<FindPatchesByUserIdRequest>())
            {
                request.UserId = _accountId;
                request.Keyword = keyword;

                // The request is awaited inside the using block, so the pooled request is disposed
                // only after the reply has arrived.
                var result = await _leaf.SendAsync(request);
                var findResult = FindPatchesByUserIdResult.Convert(result);
                if (findResult != null)
                {
                    // Select is deferred, so the PatchInfo objects are built when the caller
                    // enumerates the result. Each creation time is converted with ToLocalTime.
                    var patches = findResult.Patches.Select(m => new PatchInfo(
                        m.Id,
                        m.PatchName,
                        m.MinVersion,
                        m.MaxVersion,
                        m.Description,
                        m.CreateTime.ToLocalTime(),
                        m.Size,
                        m.FileToken,
                        m.IsSonopost));

                    return patches;
                }
                else
                {
                    // Unlike GetTerminalsAsync, which returns an empty list, an unrecognised reply
                    // here throws.
                    throw new InvalidOperationException("Get Patches failed.");
                }
            }
        }

        /// <summary>
        /// 移除补丁
        /// </summary>
        /// <param name="patchId">补丁Id</param>
        /// <return>返回是否删除成功</return>
        public async Task<bool> RemovePatches(string patchId)
        {
            using (var request = MessagePool.GetMessage<RemovePatchRequest>())
            {
                // The request field takes an array of ids. This method always sends a one-element
                // array.
                request.PatchIds = new[] { patchId };
                var result = await _leaf.SendAsync(request);
                var resultMessage = ResultMessage.Convert(result);
                return resultMessage != null && resultMessage.ResultCode == CCR.OK.ResultCode;
            }
        }

        /// <summary>
        /// 更新补丁
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="patchName">补丁名</param>
        /// <param name="minVersion">最小版本号</param>
        /// <param name="maxVersion">最大版本号</param>
        /// <param name="description">描述</param>
        /// <param name="isSonopost">是否是索诺</param>
        public async Task<bool> UodatePatchInfoAsync(string id, string patchName, string minVersion, string maxVersion, string description, bool isSonopost)
        {
            // All editable fields are sent together, so a caller changing one field must still
            // pass the current values of the others. The file token and size are not set here.
            using (var request = MessagePool.GetMessage<UpdatePatchInfoRequest>())
            {
                request.Id = id;
                request.PatchName = patchName;
                request.MinVersion = minVersion;
                request.MaxVersion = maxVersion;
                request.Description = description;
                request.IsSonopost = isSonopost;
                var result = await _leaf.SendAsync(request);
                var resultMessage = ResultMessage.Convert(result);
                return resultMessage != null && resultMessage.ResultCode == CCR.OK.ResultCode;
            }
        }

        /// <summary>
        /// 根据FileToken获取文件
        /// </summary>
        /// <param name="fileToken">文件Token</param>
        /// <param name="filePath">文件路径</param>
        /// <param name="progress">进度条对象</param>
        /// <param name="cancelTokenSource">toke对象</param>
        public async Task GetFileAsync(string fileToken, string filePath, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null)
        {
            // Uses the same on-demand URL lookup as the uploads, but a failure throws instead of
            // returning a status value.
            if (string.IsNullOrEmpty(_storageServer))
            {
                _storageServer = GetStorageServerUrl();
            }

            if (string.IsNullOrEmpty(_storageServer))
            {
                throw new InvalidOperationException("Get storage server url failed.");
            }

            var tcpCreator = new TcpCreator(_storageServer);
            // The progress callback and cancellation source are passed straight to StorageHelper.
            // This method adds no handling of its own for them.
            await StorageHelper.GetFileAsync(tcpCreator, fileToken, filePath, progress, cancelTokenSource);
        }

        /// <summary>
        /// 发送远程请求
        /// </summary>
        /// <param name="terminalIds">终端ID</param>
        /// <param name="parameters">请求参数</param>
        /// <return>返回发送状态</return>
        public async Task<RmTerminalStatus> SendRequestAsync(IEnumerable<string> terminalIds, byte[] parameters)
        {
            // The parameters are opaque bytes for the terminals. RestartAsync and CheckPatchAsync
            // build them from UTF-8 text.
            using (var request = MessagePool.GetMessage<RemoteControlRequest>())
            {
                // The terminal sequence is copied to an array once. A null sequence makes ToArray
                // throw ArgumentNullException.
                request.TerminalIds = terminalIds.ToArray();
                request.Parameters = parameters;
                var result = await _leaf.SendAsync(request);
                var resultMessage = ResultMessage.Convert(result);
                if (resultMessage != null)
                {
                    // Known codes are checked one by one, each mapped to its own status. A reply
                    // with any other code, or one that is not a ResultMessage, falls through to
                    // UnknownError.
                    if (resultMessage.ResultCode == CCR.NoTerminalsProvider.ResultCode)
                    {
                        return RmTerminalStatus.NoTerminalsProvider;
                    }
                    if (resultMessage.ResultCode == CCR.GetUserByRequestFailed.ResultCode)
                    {
                        return RmTerminalStatus.GetUserByRequestFailed;
                    }
                    if (resultMessage.ResultCode == CCR.HaveNotReadyTerminal.ResultCode)
                    {
                        return RmTerminalStatus.HaveNotReadyTerminal;
                    }
                    if (resultMessage.ResultCode == CCR.OK.ResultCode)
                    {
                        return RmTerminalStatus.Success;
                    }
                }

                return RmTerminalStatus.UnknownError;
            }
        }

        /// <summary>
        /// Asks the terminal, through a remote control request, to restart.
        /// </summary>
        public Task<RmTerminalStatus> RestartAsync(string terminalId)
        {
            return SendRequestAsync(new[] { terminalId }, Encoding.UTF8.GetBytes("Restart"));
        }

        /// <summary>
        /// Asks the terminal, through a remote control request, whether the patch file of the token
        /// has reached it; the terminal answers OK when it has.
        /// </summary>
        public async Task<CheckPatchResult> CheckPatchAsync(string terminalId, string patchToken)
        {
            // The payload is the UTF-8 text "CheckPatch:" followed by the token, so token "abc" is
            // sent as the bytes of "CheckPatch:abc".
            var status = await SendRequestAsync(new[] { terminalId }, Encoding.UTF8.GetBytes("CheckPatch:" + patchToken));
            // Only Success counts as patched. Every other status, including NoTerminalsProvider
            // and HaveNotReadyTerminal, becomes Fail, so a request that never reached the terminal
            // looks the same as an unpatched terminal.
            return status == RmTerminalStatus.Success ? CheckPatchResult.HasPatched : CheckPatchResult.Fail;
        }

        /// <summary>
        /// 远程控制完成
        /// </summary>
        /// <param name="terminalId">终端ID</param>
        public async Task RemoteControlCompleteAsync(string terminalId)
        {
            using (var request = MessagePool.GetMessage<RemoteControlCompleteRequest>())
            {
                request.TerminalId = terminalId;
                var result = await _leaf.SendAsync(request);
                var resultMessage = ResultMessage.Convert(result);
                // Any code other than OK throws. The method returns normally only when the reply
                // carries OK's code.
                if (resultMessage.ResultCode != CCR.OK.ResultCode)
                {
                    throw new InvalidOperationException("Send complete message failed.");
                }
            }
        }

        /// <summary>
        /// 获取终端
        /// </summary>
        /// <return>返回终端列表</return>
        public async Task<IEnumerable<TerminalDetail>> GetTerminalsAsync()
        {
            // Builds one TerminalDetail for each entity in the reply, splitting the version string
            // into app and OS versions, then sorts the list.
            using (var request = MessagePool.GetMessage<FindTerminalsBySalesUserRequest3>())
            {
                request.UserId = _accountId;
                var result = await _leaf.SendAsync(request);
                var findResult = FindTerminalsBySalesUserResult3.Convert(result);
                if (findResult != null)
                {
                    var listTerminas = new List<TerminalDetail>();

                    foreach (var message in findResult.EntityMessages)
                    {
                        // The remark fields are copied into the client-side TerminalRemark.
                        // UpdateTerminalRemarkAsync performs the reverse mapping.
                        var remarkInfo = new TerminalRemark
                        {
                            Country = message.RemarkInfo.Country,
                            Province = message.RemarkInfo.Province,
                            AgentName = message.RemarkInfo.AgentName,
                            HospitalName = message.RemarkInfo.HospitalName,
                            OtherRemark = message.RemarkInfo.OtherRemark
                        };

                        // When there is no version string, both the app version and the OS version
                        // are empty strings.
                        if (string.IsNullOrEmpty(message.SoftwareVersion))
                        {
                            listTerminas.Add(new TerminalDetail(
                                message.Id,
                                message.Name,
                                message.Description,
                                (TerminalStatus)message.TerminalState,
                                message.OrganizationDescription,
                                string.Empty,
                                message.Model,
                                string.Empty,
                                message.IsSonopost,
                                remarkInfo, message.SerialNumber));
                        }
                        else
                        {
                            string appVersion = string.Empty;
                            string osVersion = string.Empty;
                            // For terminals flagged IsSonopost, the whole string is the app
                            // version and the OS version stays empty.
                            if (message.IsSonopost)
                            {
                                appVersion = message.SoftwareVersion;
                            }
                            else
                            {
                                // Other terminals send "os;app": "10.0;2.3" gives OS "10.0" and
                                // app "2.3". A string without exactly one semicolon, such as "2.3"
                                // or "a;b;c", leaves both versions empty.
                                var versions = message.SoftwareVersion.Split(';');
                                if (versions.Length == 2)
                                {
                                    appVersion = versions[1];
                                    osVersion = versions[0];
                                }
                            }

                            listTerminas.Add(new TerminalDetail(
                                message.Id,
                                message.Name,
                                message.Description,
                                (TerminalStatus)message.TerminalState,
                                message.OrganizationDescription,
                                appVersion,
                                message.Model,
                                osVersion,
                                message.IsSonopost,
                                remarkInfo, message.SerialNumber));
                        }
                    }

                    // Terminals are sorted by the numeric order of the TerminalStatus enum first,
                    // then by Description. The sort is deferred until the caller enumerates.
                    return listTerminas.OrderBy(x => x.Status).ThenBy(x => x.Description);
                }
                else
                {
                    // An unrecognised reply gives an empty list, not an exception, so callers
                    // cannot tell a failed query from having no terminals.
                    return new List<TerminalDetail>(0);
                }
            }
        }

        /// <summary>
        /// 发送终端连接请求
        /// </summary>
        /// <param name="terminalId">终端ID</param>
        /// <return>返回终端状态</return>
        public async Task<RmTerminalStatus> SendConnectRequestAsync(string terminalId)
        {
            using (var request = MessagePool.GetMessage<ConnectRequest>())
            {
                request.TerminalId = terminalId;
                var result = await _leaf.SendAsync(request);
                var resultMessage = ResultMessage.Convert(result);
                if (resultMessage != null)
                {
                    // The reply is compared with the CCR values using == rather than by
                    // ResultCode. A reply matching neither TerminalBusy nor OK becomes
                    // UnknownError.
                    if (resultMessage == CCR.TerminalBusy)
                    {
                        return RmTerminalStatus.TerminalBusy;
                    }
                    else if (resultMessage == CCR.OK)
                    {
                        return RmTerminalStatus.Success;
                    }
                }
                return RmTerminalStatus.UnknownError;
            }
        }

        /// <summary>
        /// 发送终端断开连接请求
        /// </summary>
        /// <param name="terminalId">终端ID</param>
        /// <return>返回发送状态</return>
        public async Task<RmTerminalStatus> SendDisconnectRequestAsync(string terminalId)
        {
            using (var request = MessagePool.GetMessage<DisconnectRequest>())
            {
                request.TerminalId = terminalId;
                // The reply is not inspected. Once SendAsync completes without throwing, the
                // result is Success.
                await _leaf.SendAsync(request);
                return RmTerminalStatus.Success;
            }
        }

        /// <summary>
        /// 推送补丁请求
        /// </summary>
        /// <param name="terminalIds">终端Ids</param>
        /// <param name="fileToken">文件token</param>
        /// <param name="patchName">补丁名</param>
        public async Task<RmTerminalStatus> SendPushPatchRequest(IEnumerable<string> terminalIds, string fileToken, string patchName)
        {
            using (var request = MessagePool.GetMessage<PushPatchByNameRequest>())
            {
                // A null terminal list is sent as null rather than causing an exception.
                request.TerminalIds = terminalIds?.ToList();
                request.FileToken = fileToken;
                request.PatchName = patchName;
                var result = await _leaf.SendAsync(request);
                var resultMessage = ResultMessage.Convert(result);
                // Only an OK reply succeeds. Every other reply becomes UnknownError, including
                // codes that SendRequestAsync reports separately.
                if (resultMessage != null && resultMessage == CCR.OK)
                {
                    return RmTerminalStatus.Success;
                }

                return RmTerminalStatus.UnknownError;
            }
        }

        /// <summary>
        /// 获取日志
        /// </summary>
        /// <param name="terminalId">终端ID</param>
        /// <param name="startTime">起始时间</param>
        /// <param name="endTime">结束时间</param>
        public async Task<RmTerminalStatus> SendGetLogRequest(string terminalId, DateTime startTime, DateTime endTime)
        {
            using (var request = MessagePool.GetMessage<GetLogRequest>())
            {
                // The start and end times are sent as given, with no time-zone conversion, while
                // the listing methods convert received times to local time.
                request.StartTime = startTime;
                request.EndTime = endTime;
                request.TerminalId = terminalId;
                var result = await _leaf.SendAsync(request);
                var resultMessage = ResultMessage.Convert(result);
                if (resultMessage != null && resultMessage == CCR.OK)
                {
                    return RmTerminalStatus.Success;
                }

                return RmTerminalStatus.UnknownError;
            }
        }

        /// <summary>
        /// 执行API命令
        /// </summary>
        /// <param name="terminalId">终端ID</param>
        /// <param name="path">路径</param>
        /// <param name="arg">参数</param>
        /// <param name="loops">循环次数</param>
        public async Task<RmTerminalStatus> SendExcuteApiRequest(string terminalId, string path, int arg, int loops)
        {
            using (var request = MessagePool.GetMessage<ExcuteApiRequest>())
            {
                // The path, argument and loop count are passed through unchecked. Success reflects
                // only an OK reply to this request.
                request.TerminalId = terminalId;
                request.Path = path;
                request.Arg = arg;
                request.Loops = loops;
                var result = await _leaf.SendAsync(request);
                var resultMessage = ResultMessage.Convert(result);
                if (resultMessage != null && resultMessage == CCR.OK)
                {
                    return RmTerminalStatus.Success;
                }

                return RmTerminalStatus.UnknownError;
            }
        }

        /// <summary>
        /// 发送取消命令命令
        /// </summary>
        /// <param name="terminalId">终端ID</param>
        /// <param name="taskType">任务类型</param>
        /// <param name="taskStatus">任务状态</param>
        /// <param name="detailType">状态详情</param>
        public async Task SendCancelRequest(string terminalId, Protocol.Infrastructures.TaskType taskType, Protocol.Infrastructures.TaskStatus taskStatus, Protocol.Infrastructures.DetailType detailType)
        {
            using (var customRequest = MessagePool.GetMessage<Alsaren.vCloud.Protocol.Messages.Client.AfterSales.ProcessReslut>())
            {
                // Cancellation is requested by sending a ProcessReslut message addressed to the
                // terminal, marked ProcessSource.FromClient, with percent 0 and an empty file
                // token.
                customRequest.TargetId = terminalId;
                customRequest.RunTaskType = taskType;
                customRequest.RunTaskStatus = taskStatus;
                customRequest.Detail = detailType;
                customRequest.Percent = 0;
                customRequest.Source = Protocol.Infrastructures.ProcessSource.FromClient;
                customRequest.FileToken = string.Empty;

                // Any reply is not examined, so the caller is not told whether the cancel was
                // accepted.
                await _leaf.SendAsync(customRequest);
            }
        }

        /// <summary>
        /// API更新事件
        /// </summary>
        /// <param name="e">概要数据</param>
        private void OnApiUpdatedEvent(ApiUpdateArgs e)
        {
            ApiUpdatedEvent?.Invoke(this, e);
        }

        /// <summary>
        /// API探针应用更新事件
        /// </summary>
        /// <param name="e">概要数据</param>
        private void OnProbeApplicationUpdatedEvent(ProbeApplicationContentUpdateArgs e)
        {
            ProbeApplicationUpdated?.Invoke(this, e);
        }

        /// <summary>
        /// API探针应用设置更新事件
        /// </summary>
        /// <param name="e">概要数据</param>
        private void OnProbeApplicationSettingUpdatedEvent(ProbeApplicationContentUpdateArgs e)
        {
            ProbeApplicationSettingUpdated?.Invoke(this, e);
        }

        /// <summary>
        /// 进度条更新事件
        /// </summary>
        /// <param name="e">概要数据</param>
        private void OnProcessChangedEvent(ProcessChangedArgs e)
        {
            ProcessChangedEvent?.Invoke(this, e);
        }

        /// <summary>
        /// 终端断开连接事件
        /// </summary>
        private void OnTerminalDisconnectEvent(DisconnectArgs args)
        {
            TerminalDisconnectEvent?.Invoke(this, args);
        }

        /// <summary>
        /// 执行脚本
        /// </summary>
        /// <param name="terminalId">终端ID</param>
        /// <param name="version">脚本版本</param>
        /// <param name="parameterMessages">附加参数</param>
        /// <param name="remoteMaintenanceType">远程维护类型</param>
        public async Task<RmTerminalStatus> RunScriptAsync(string terminalId, string version, IEnumerable<AdditionParameterMessage> parameterMessages, Protocol.Infrastructures.RemoteMaintenanceType remoteMaintenanceType)
        {
            using (var request = Alsaren.IUS.Common.Transfer.MessagePool.GetMessage<RunScriptRequest>())
            {
                request.TerminalId = terminalId;
                request.ScriptVersion = version;
                request.RemoteMaintenanceType = remoteMaintenanceType;
                // The parameter sequence is assigned as given, without being copied to an array
                // first.
                request.Parameters = parameterMessages;
                var result = await _leaf.SendAsync(request);
                // The reply is checked for null before conversion. A null reply, a reply that is
                // not a ResultMessage, and a non-OK reply all give UnknownError.
                if (result != null)
                {
                    var resultMessage = ResultMessage.Convert(result);
                    if (resultMessage != null && resultMessage == Alsaren.vCloud.Protocol.Messages.Client.CCR.OK)
                    {
                        return RmTerminalStatus.Success;
                    }
                }

                return RmTerminalStatus.UnknownError;
            }
        }

        public void Dispose()
        {
            // After this, methods that send through the leaf no longer have one, so Initialize
            // must run again before the instance is reused.
            _accountId = string.Empty;
            _leaf = null;
        }

        public async Task<IEnumerable<PrinterDrive>> GetPrinterDrivesAsync(string keyword, int startIndex, int pageSize)
        {
            using (var request = MessagePool.GetMessage<FindPrinterDrivesRequest1>())
            {
                // Converts a start offset into a page index by rounding the division up:
                // startIndex 20 with pageSize 10 gives 2, startIndex 25 gives 2 + 1 = 3, and
                // startIndex 0 gives 0. A pageSize of 0 throws DivideByZeroException in the
                // modulo.
                int pageIndex = startIndex % pageSize == 0 ? startIndex / pageSize : startIndex / pageSize + 1;
                request.Keyword = keyword;
                request.PageIndex = pageIndex;
                request.PageSize = pageSize;
                var result = await _leaf.SendAsync(request);
                var findResult = FindPrinterDrivesResult1.Convert(result);
                if (findResult != null)
                {
                    // The projection is deferred, as in GetPatches, and each creation time is
                    // converted to local time.
                    IEnumerable<PrinterDrive> printerDrives = findResult.PrinterDrives.Select(m => new PrinterDrive
                    {
                        Id = m.Id,
                        Name = m.Name,
                        CreateTime = m.CreateTime.ToLocalTime(),
                        Size = m.Size,
                        FileToken = m.FileToken,
                        Manufacturer = m.Manufacturer,
                        SupportedPrinterModels = m.SupportedPrinterModels,
                        Version = m.Version,
                        SupportedPlatform = m.SupportedPlatform,
                    });

                    return printerDrives;
                }
                else
                {
                    // An unrecognised reply throws, matching GetPatches rather than
                    // GetTerminalsAsync.
                    throw new InvalidOperationException("Get printer drives failed.");
                }
            }
        }

        public UploadPrinterDriveResultInfo UploadPrinterDrive(PrinterDrive printerDrive, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null)
        {
            // Follows the same flow as UploadPatch, with three differences: the check also sends
            // manufacturer, printer models and version; cancellation is tested between steps; and
            // success returns the caller's PrinterDrive.
            using (var request = MessagePool.GetMessage<CheckPrinterDriveRequest>())
            {
                request.Name = printerDrive.Name;
                request.Manufacturer = printerDrive.Manufacturer;
                request.SupportedPrinterModels = printerDrive.SupportedPrinterModels;
                request.Version = printerDrive.Version;
                var response = _leaf.Send(request);

                // Cancellation is polled only between blocking steps, so a cancel during the check
                // takes effect only once its reply has arrived.
                if (cancelTokenSource?.IsCancellationRequested == true)
                {
                    return new UploadPrinterDriveResultInfo(UploadPrinterDriveResult.UploadCancelled, null);
                }

                // The duplicate name result is tested before duplicate printer models. A reply
                // that converts to DuplicatedNameResult is always reported as DuplicatedName.
                var nameResult = DuplicatedNameResult.Convert(response);
                if (nameResult != null)
                {
                    return new UploadPrinterDriveResultInfo(UploadPrinterDriveResult.DuplicatedName, null);
                }

                var printerModelResult = DuplicatedPrinterModelsResult.Convert(response);
                if (printerModelResult != null)
                {
                    return new UploadPrinterDriveResultInfo(UploadPrinterDriveResult.DuplicatedPrinterModels, null);
                }

                if (string.IsNullOrEmpty(_storageServer))
                {
                    _storageServer = GetStorageServerUrl();
                }

                if (cancelTokenSource?.IsCancellationRequested == true)
                {
                    return new UploadPrinterDriveResultInfo(UploadPrinterDriveResult.UploadCancelled, null);
                }

                if (string.IsNullOrEmpty(_storageServer))
                {
                    return new UploadPrinterDriveResultInfo(UploadPrinterDriveResult.GetStorageServerUrlFailed, null);
                }

                // Cancellation during the transfer itself is left to StorageHelper through the
                // token source. An empty token ends up as an exception thrown from UploadFile.
                var fileToken = UploadFile(printerDrive.FilePath, progress, cancelTokenSource);
                if (string.IsNullOrEmpty(fileToken))
                {
                    return new UploadPrinterDriveResultInfo(UploadPrinterDriveResult.UploadFileFailed, null);
                }

                using (var customRequest = MessagePool.GetMessage<CreatePrinterDriveRequest1>())
                {
                    customRequest.Name = printerDrive.Name;
                    customRequest.FileToken = fileToken;
                    customRequest.Size = printerDrive.Size;
                    customRequest.Manufacturer = printerDrive.Manufacturer;
                    customRequest.SupportedPrinterModels = printerDrive.SupportedPrinterModels;
                    customRequest.Version = printerDrive.Version;
                    customRequest.SupportedPlatform = printerDrive.SupportedPlatform;
                    var result = _leaf.Send(customRequest);

                    // A cancel noticed at this point still returns UploadCancelled, even though
                    // the create request has already been sent and answered.
                    if (cancelTokenSource?.IsCancellationRequested == true)
                    {
                        return new UploadPrinterDriveResultInfo(UploadPrinterDriveResult.UploadCancelled, null);
                    }

                    var resultMessage = ResultMessage.Convert(result);

                    // Success requires the create reply to equal CCR.OK. The PrinterDrive passed
                    // in is returned as the same object, with no values from the server applied to
                    // it.
                    return request != null && resultMessage == CCR.OK ?
                        new UploadPrinterDriveResultInfo(UploadPrinterDriveResult.Successful, printerDrive) :
                        new UploadPrinterDriveResultInfo(UploadPrinterDriveResult.UploadFailed, null);
                }
            }
        }

        public async Task<bool> DeletePrinterDriveAsync(string printerDriveId)
        {
            // Any exception, including one from sending, is logged and reported as false, so
            // callers cannot tell an error from a refused delete.
            try
            {
                using (var request = MessagePool.GetMessage<RemovePrinterDriveRequest>())
                {
                    request.PrinterDriveId = printerDriveId;
                    var result = await _leaf.SendAsync(request);
                    var resultMessage = ResultMessage.Convert(result);
                    return resultMessage != null && resultMessage.ResultCode == CCR.OK.ResultCode;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"DeletePrinterDriveAsync error {ex}");
                return false;
            }
        }

        public async Task<bool> UpdateTerminalRemarkAsync(string terminalId, TerminalRemark remarkInfo)
        {
            // A null remarkInfo throws NullReferenceException inside the try, which is caught,
            // logged and returned as false, like any send failure.
            try
            {
                using (var request = MessagePool.GetMessage<UpdateTerminalRemarkRequest>())
                {
                    request.UserId = _accountId;
                    request.TerminalId = terminalId;
                    // The remark is copied field by field into the message type, the reverse of
                    // the mapping in GetTerminalsAsync.
                    request.RemarkInfo = new TerminalRemarkMessage
                    {
                        Country = remarkInfo.Country,
                        Province = remarkInfo.Province,
                        AgentName = remarkInfo.AgentName,
                        HospitalName = remarkInfo.HospitalName,
                        OtherRemark = remarkInfo.OtherRemark,
                    };
                    var result = await _leaf.SendAsync(request);
                    var resultMessage = ResultMessage.Convert(result);
                    return resultMessage != null && resultMessage.ResultCode == CCR.OK.ResultCode;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"UpdateTerminalRemarkAsync error {ex}");
                return false;
            }
        }
    }
}
