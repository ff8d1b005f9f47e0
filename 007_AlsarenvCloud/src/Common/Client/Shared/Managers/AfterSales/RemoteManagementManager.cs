/*
 * Wraps the after-sales part of the vCloud client manager for remote maintenance and patch
 * screens. It re-raises that object's events with this manager as sender, turning the two probe
 * XML payloads into typed objects first. It forwards connect, patch, log, script and similar
 * requests unchanged. It also keeps shared state for paging through terminals: a sorted terminal
 * cache, a list of connected terminal ids, and the last search keyword. GetTerminalsAsync or
 * GetTerminalsByKeyWordAsync refills the cache. GetMoreTerminalsByKeyword and MatchTerminalCount
 * only read it, so until one of the fetch methods has run they see an empty list.
 */
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.RemoteControl;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using TaskStatus = Alsaren.vCloud.Protocol.Infrastructures.TaskStatus;

namespace Alsaren.vCloud.Common.Client.Managers.AfterSales
{
    /// <summary>
    /// Subscribes to the after-sales events in the constructor and removes those subscriptions in
    /// OnDisposeManagedResource.
    /// </summary>
    internal class RemoteManagementManager : ClientManager, IRemoteManagementManager
    {

        #region 字段(Fields)
        /// <summary>
        /// Resolved once in the constructor; its AfterSales member is the source of every relayed
        /// event and the target of every request.
        /// </summary>
        private readonly IvCloudClientManager _vCloudClientManager;
        /// <summary>
        /// Replaced on every GetPatchesAsync call with the full, unfiltered patch list from the
        /// server.
        /// </summary>
        private List<PatchInfo> _patchs;
        /// <summary>
        /// Sorted terminal cache, replaced on every fetch; GetMoreTerminalsByKeyword pages through
        /// it and MatchTerminalCount counts it without contacting the server.
        /// </summary>
        private List<TerminalDetail> _terminals;
        /// <summary>
        /// Plain list kept through UpdateConnectTerminal, with no duplicate check; its Count is
        /// compared with the page size when the fetch methods build a page.
        /// </summary>
        private readonly List<string> _connectTerminalIds;
        /// <summary>
        /// Set only by GetTerminalsByKeyWordAsync and starts empty, so MatchTerminalCount filters
        /// with the keyword of the last keyword search, not of the last GetTerminalsAsync call.
        /// </summary>
        private string _keyword;

        #endregion
        #region 公有事件(Public Events)
        /// <summary>
        /// Each of these events is raised by a handler that passes the after-sales arguments
        /// through as they are, with this manager as sender.
        /// </summary>
        public event EventHandler<ApiUpdateArgs> ApiUpdated;
        public event EventHandler<ProcessChangedArgs> ProcessChanged;
        public event EventHandler<DisconnectArgs> TerminalDisconnect;
        public event EventHandler<ProbeApplicationUpdateArgs> ProbeApplicationUpdated;
        public event EventHandler<UpdateTerminalScreenShotArgs> TerminalScreenShotUpdated;

        /// <summary>
        /// Unlike the other relays, the two probe events carry deserialized objects built from the
        /// raw XML content, not the incoming arguments.
        /// </summary>
        public event EventHandler<ProbeApplicationSettingUpdateArgs> ProbeApplicationSettingUpdated;
        public event EventHandler<ApiUpdateArgs> SystemSettingUpdated;
        /// <summary>
        /// Not fed by the after-sales object; it fires only when RaiseCommandExecute is called.
        /// </summary>
        public event EventHandler<CommandExectuedArgs> CommandExectued;


        public event EventHandler<RemoteMaintenanceResultUpdateArgs> RemoteMaintenanceResultUpdated;

        #endregion
        #region 公有属性(Public Properties)

        /// <summary>
        /// 处理中的对象
        /// </summary>
        public System.Collections.Concurrent.ConcurrentDictionary<string, TerminalDetail> WorkTerminals { get; }
        /// <summary>
        /// Changing the id away from a non-empty value first asks the live manager to quit the old
        /// terminal's live session. "A" to "B" quits A, null to "A" quits nothing, and "A" to "A"
        /// does nothing.
        /// </summary>
        public string RemoteControlTerminalId
        {
            get => _remoteControlTerminalId;
            set
            {
                if (_remoteControlTerminalId != value)
                {
                    if (!string.IsNullOrEmpty(_remoteControlTerminalId))
                    {
                        // The quit runs in the background; the setter stores the new id without
                        // waiting for it to finish.
                        RomoteControlTerminalChanging(_remoteControlTerminalId);
                    }
                    _remoteControlTerminalId = value;
                }
            }
        }
        private string _remoteControlTerminalId;

        #endregion
        #region 构造与析构(Constructors and Destructors)

        public RemoteManagementManager()
        {
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();

            // The returned manager is not kept.
            AppManager.Instance.GetManager<IPlatformManager>();

            _patchs = new List<PatchInfo>();

            // Every handler added here has a matching removal in OnDisposeManagedResource; a
            // handler added without one keeps this instance reachable from AfterSales.
            _vCloudClientManager.AfterSales.ApiUpdatedEvent += OnApiUpdated;
            _vCloudClientManager.AfterSales.ProcessChangedEvent += OnProcessChanged;
            _vCloudClientManager.AfterSales.TerminalDisconnectEvent += OnTerminalDisconnect;
            _vCloudClientManager.AfterSales.ProbeApplicationUpdated += OnProbeApplicationUpdated;
            _vCloudClientManager.AfterSales.ProbeApplicationSettingUpdated += OnProbeApplicationSettingUpdated;
            _vCloudClientManager.AfterSales.TerminalScreenShotUpdated += OnTerminalScreenShotUpdated;
            _vCloudClientManager.AfterSales.SystemSettingUpdated += OnSystemSettingUpdated;
            _vCloudClientManager.AfterSales.RemoteMaintenanceResultUpdated += OnRemoteMaintenanceResultUpdated;
            WorkTerminals = new ConcurrentDictionary<string, TerminalDetail>();
            _terminals = new List<TerminalDetail>();
            _connectTerminalIds = new List<string>();
            _keyword = string.Empty;
        }

        private void OnRemoteMaintenanceResultUpdated(object sender, RemoteMaintenanceResultUpdateArgs e)
        {
            RemoteMaintenanceResultUpdated?.Invoke(this, e);
        }

        private void OnSystemSettingUpdated(object sender, ApiUpdateArgs e)
        {
            SystemSettingUpdated?.Invoke(this, e);
        }

        /// <summary>
        /// Empty or null content gives a null setting object, but the event is still raised,
        /// carrying the terminal id and the Failed flag.
        /// </summary>
        private void OnProbeApplicationSettingUpdated(object sender, ProbeApplicationContentUpdateArgs e)
        {
            ProbeApplicationSettingInfo probeApplicationSettingInfo = null;
            if (!string.IsNullOrEmpty(e.Content))
            {
                // DTDs are prohibited and no resolver is set, so the reader fetches no external
                // entities while parsing.
                using (StringReader reader = new StringReader(e.Content))
                using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    XmlSerializer bookSerializer = new XmlSerializer(typeof(ProbeApplicationSettingInfo));
                    // A root of another type yields null through "as"; malformed XML throws from
                    // Deserialize, and then the event is not raised.
                    probeApplicationSettingInfo = bookSerializer.Deserialize(xmlReader) as ProbeApplicationSettingInfo;
                }
            }
            ProbeApplicationSettingUpdateArgs probeApplicationUpdateArgs =
                new ProbeApplicationSettingUpdateArgs(e.TerminalId, probeApplicationSettingInfo, e.Failed);
            ProbeApplicationSettingUpdated?.Invoke(this, probeApplicationUpdateArgs);
        }

        private void OnTerminalScreenShotUpdated(object sender, UpdateTerminalScreenShotArgs e)
        {
            TerminalScreenShotUpdated?.Invoke(this, e);
        }

        /// <summary>
        /// Same steps as the settings handler: null for empty content, otherwise XML
        /// deserialization, then the event is raised with the Failed flag.
        /// </summary>
        private void OnProbeApplicationUpdated(object sender, ProbeApplicationContentUpdateArgs e)
        {
            ProbeApplicationInfo probeApplicationInfo = null;
            if (!string.IsNullOrEmpty(e.Content))
            {
                using (StringReader reader = new StringReader(e.Content))
                using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    XmlSerializer bookSerializer = new XmlSerializer(typeof(ProbeApplicationInfo));
                    probeApplicationInfo = bookSerializer.Deserialize(xmlReader) as ProbeApplicationInfo;
                }
            }
            ProbeApplicationUpdateArgs probeApplicationUpdateArgs =
                new ProbeApplicationUpdateArgs(e.TerminalId, probeApplicationInfo, e.Failed);
            ProbeApplicationUpdated?.Invoke(this, probeApplicationUpdateArgs);
        }

        /// <summary>
        /// Flattens each probe's application objects to their names. A probe "P1" with applications
        /// named "Abd" and "OB" becomes a ProbeInfo named "P1" with Applications ["Abd", "OB"]. A
        /// null Probes or Applications collection throws.
        /// </summary>
        private ProbeApplicationInfo ConvertProbeAppSettingInfoToProbeAppInfo(ProbeApplicationSettingInfo probeApplicationSettingInfo)
        {
            ProbeApplicationInfo probeApplicationInfo = new ProbeApplicationInfo();
            probeApplicationInfo.ActiveApplication = probeApplicationSettingInfo.ActiveApplication;
            probeApplicationInfo.ActiveProbe = probeApplicationSettingInfo.ActiveProbe;
            List<ProbeInfo> probeInfos = new List<ProbeInfo>();
            foreach (var probeSetting in probeApplicationSettingInfo.Probes)
            {
                var probeInfo = new ProbeInfo();
                probeInfo.Name = probeSetting.Name;
                probeInfo.Applications = probeSetting.Applications.Select(a => a.Name).ToList();
                probeInfos.Add(probeInfo);
            }
            probeApplicationInfo.Probes = probeInfos;
            return probeApplicationInfo;
        }

        /// <summary>
        /// Because it is async void, the setter cannot await it, and an exception from QuitLive is
        /// not returned to the setter.
        /// </summary>
        private async void RomoteControlTerminalChanging(string terminalId)
        {
            await Task.Run(() =>
            {
                var liveUSManager = AppManager.Instance.GetManager<ILiveUSManager>();
                liveUSManager.UltrasonicMachineLive.QuitLive(terminalId, vCloud.Protocol.Infrastructures.FeatureSource.Service);
            });
        }

        #endregion
        #region 公有方法(Public Methods)

        /// <summary>
        /// Counts every cached connected terminal plus the disconnected ones that match _keyword,
        /// with no page-size cap. Example: 3 connected and 10 disconnected, of which 4 match, gives
        /// 7.
        /// </summary>
        public int MatchTerminalCount()
        {
            var terminals = new List<TerminalDetail>();
            var connectTerminal = _terminals.Where(x => x.IsConnected).ToList();
            terminals.AddRange(connectTerminal);
            // With the initial empty keyword, Contains("") is true, so every disconnected terminal
            // with non-null fields counts.
            var noConnectTerminal = _terminals.Where(x => !x.IsConnected && ContainKeyWord(x, _keyword)).ToList();
            terminals.AddRange(noConnectTerminal);

            return terminals.Count;
        }

        private void OnTerminalDisconnect(object sender, DisconnectArgs arg)
        {
            TerminalDisconnect?.Invoke(this, arg);
        }
        private void OnProcessChanged(object sender, ProcessChangedArgs e)
        {
            ProcessChanged?.Invoke(this, e);
        }
        private void OnApiUpdated(object sender, ApiUpdateArgs e)
        {
            ApiUpdated?.Invoke(this, e);
        }

        /// <summary>
        /// 設置默認遠程控制資訊
        /// </summary>
        public void SetDefaultRmMessage()
        {
            try
            {
                var accountManager = AppManager.Instance.GetManager<IAccountManager>();
                RmControlMessage.SetDefaultSenderAccount(accountManager.CurrentAccountDetail.Name);
                RmControlMessage.SetDefaultSenderMessageId(accountManager.CurrentAccountDetail.Id);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"RemoteManagementManager SetDefaultRmMessage error:{ex}");
            }
        }

        /// <summary>
        /// 得到所有 Patch 列表
        /// </summary>
        /// <returns>所有 Patch 列表</returns>
        public async Task<IEnumerable<PatchInfo>> GetPatchesAsync(IEnumerable<TerminalDetail> terminals)
        {
            // Always asks the server for patches with an empty string as the argument; any
            // narrowing happens locally below.
            var infos = await _vCloudClientManager.AfterSales.GetPatches(string.Empty);
            // The cache holds all returned patches, not just the ones this method returns.
            _patchs = infos.ToList();
            // Keeps a patch only if IsMatchTask is true and some given terminal's Type equals its
            // TerminalType. Because the check sits inside Any, an empty terminal list returns no
            // patches.
            return _patchs.Where(p => terminals.Any(t => t.Type == p.TerminalType && p.IsMatchTask == true)).ToList();
        }

        /// <summary>
        /// 取得檔案
        /// </summary>
        public async Task GetFileAsync(string fileToken, string filePath, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null)
        {
            // GetDirectoryName returns null for a root path or a null path, which is handled just
            // below.
            var updateFilePath = Path.GetDirectoryName(filePath);
            Logger.WriteLineInfo("Create file: " + filePath);
            // Returns without downloading and without throwing, so the caller gets a completed
            // task either way.
            if (updateFilePath == null)
            {
                Logger.WriteLineError("directoryName is null: filePath=" + filePath);
                return;
            }
            // The parent directory must exist before the download writes the file.
            if (!Directory.Exists(updateFilePath))
                Directory.CreateDirectory(updateFilePath);

            await _vCloudClientManager.AfterSales.GetFileAsync(fileToken, filePath, progress, cancelTokenSource);
        }

        /// <summary>
        /// 得到所有的儀器(遠程維護頁面使用)
        /// </summary>
        public async Task<IEnumerable<TerminalDetail>> GetTerminalsAsync(int count)
        {
            // Refetches the whole terminal list on every call; an empty result clears nothing and
            // returns an empty list, leaving the previous cache in place.
            var result = await _vCloudClientManager.AfterSales.GetTerminalsAsync();
            if (result.Any())
            {
                //修改資料庫裡記錄的連線狀態
                var sortResult = ChangeTermianlConnectStatus(result);
                //數據排序 為了把已連線的展示在最前面
                _terminals = sortResult.OrderBy(x => x.Status).ThenBy(x => x.Description).ToList();
                //如果超過會在手動按加載則返回已連線儀器
                if (_connectTerminalIds.Count > count)
                {
                    // When more connections are tracked than the page size, only connected
                    // terminals are returned; disconnected ones are then loaded through
                    // GetMoreTerminalsByKeyword.
                    return _terminals.Where(x => x.IsConnected).ToList();
                }
                var needTerminals = new List<TerminalDetail>();
                // 界面裡是按照已連線與未連線分兩個組別加載
                // 初始化時會先返回在線儀器 再返回離線儀器
                var connectTerminals = _terminals.Where(x => x.IsConnected).ToList();
                needTerminals.AddRange(connectTerminals);
                // The quota comes from the tracked id count, not from how many terminals in the
                // result are connected. With count 20 and 5 tracked ids, up to 15 disconnected
                // terminals follow; with equal numbers, Take(0) adds none.
                var matchTerminals = _terminals.Where(x => !x.IsConnected).Take(count - _connectTerminalIds.Count);
                needTerminals.AddRange(matchTerminals);
                return needTerminals;
            }
            else
                return new List<TerminalDetail>();
        }

        /// <summary>
        /// 遠程維護 嘗試連線
        /// </summary>
        public async Task<RmTerminalStatus> SendConnectRequestAsync(string terminalId)
        {
            // These forwarders add no logic; results and exceptions from AfterSales reach the
            // caller unchanged.
            return await _vCloudClientManager.AfterSales.SendConnectRequestAsync(terminalId);
        }

        /// <summary>
        /// 遠程維護 斷開連線
        /// </summary>
        public async Task<RmTerminalStatus> SendDisconnectRequestAsync(string terminalId)
        {
            return await _vCloudClientManager.AfterSales.SendDisconnectRequestAsync(terminalId);
        }

        /// <summary>
        /// 下發補丁
        /// </summary>
        public async Task<RmTerminalStatus> SendPushPatchRequest(IEnumerable<string> terminalIds, string fileToken, string patchName)
        {
            return await _vCloudClientManager.AfterSales.SendPushPatchRequest(terminalIds, fileToken, patchName);
        }

        /// <summary>
        /// 抓取日誌
        /// </summary>
        public async Task<RmTerminalStatus> SendGetLogRequest(string terminalId, DateTime startTime, DateTime endTime)
        {
            return await _vCloudClientManager.AfterSales.SendGetLogRequest(terminalId, startTime, endTime);
        }

        /// <summary>
        /// 執行接口
        /// </summary>
        public async Task<RmTerminalStatus> SendExcuteApiRequest(string terminalId, string path,int arg,int loops)
        {
            return await _vCloudClientManager.AfterSales.SendExcuteApiRequest(terminalId, path, arg, loops);
        }

        /// <summary>
        /// 執行取消
        /// </summary>
        public async Task SendCancelRequest(string terminalId, TaskType taskType, TaskStatus taskStatus, DetailType detailType)
        {
            await _vCloudClientManager.AfterSales.SendCancelRequest(terminalId, taskType, taskStatus, detailType);
        }

        /// <summary>
        /// 創建或更新當前儀器列表
        /// </summary>
        public void AddOrUpdateWorkTerminal(TerminalDetail terminal)
        {
            // Keyed by terminal Id, so a later call with the same Id replaces the stored terminal;
            // the last write wins.
            WorkTerminals.AddOrUpdate(terminal.Id, k => terminal, (k, existTerminal) => terminal);
        }

        /// <summary>
        /// 刪除當前儀器列表
        /// </summary>
        public void DeleteWorkTerminal(TerminalDetail terminal)
        {
            // A missing Id is a no-op, and the removed value is discarded.
            WorkTerminals.TryRemove(terminal.Id, out var removedTerminal);
        }

        /// <summary>
        /// 得到所有的儀器(不分遠程維護/補丁派送頁面使用)
        /// </summary>
        public async Task<IEnumerable<TerminalDetail>> GetTerminalsByKeyWordAsync(int count, string keyword)
        {
            // Stored before the await, so MatchTerminalCount uses the new keyword even if the
            // fetch throws.
            _keyword = keyword;
            var result = await _vCloudClientManager.AfterSales.GetTerminalsAsync();
            if (result.Any())
            {
                //修改資料庫裡記錄的連線狀態
                var sortResult = ChangeTermianlConnectStatus(result);
                //數據排序 為了把已連線的展示在最前面
                _terminals = sortResult.OrderBy(x => x.Status).ThenBy(x => x.Description).ToList();
                //如果超過會在手動按加載則返回已連線儀器
                if (_connectTerminalIds.Count > count)
                {
                    return _terminals.Where(x => x.IsConnected).ToList();
                }
                var needTerminals = new List<TerminalDetail>();
                // 界面裡是按照已連線與未連線分兩個組別加載
                // 初始化時會先返回在線儀器 再返回離線儀器
                var connectTerminals = _terminals.Where(x => x.IsConnected).ToList();
                needTerminals.AddRange(connectTerminals);

                // Only disconnected terminals are filtered by keyword; connected ones are always
                // included in the page.
                var matchTerminals = _terminals.Where(x => !x.IsConnected && ContainKeyWord(x, keyword)).Take(count - _connectTerminalIds.Count);
                needTerminals.AddRange(matchTerminals);
                return needTerminals;
            }
            else
                return new List<TerminalDetail>();
        }

        /// <summary>
        /// 加載更多離線儀器
        /// </summary>
        public IEnumerable<TerminalDetail> GetMoreTerminalsByKeyword(int index, int count, string keyword)
        {
            // Reads only the cache, with no server call. The index is an offset into the filtered
            // disconnected list, not into the cache: index 15 and count 10 return matches 16 to
            // 25.
            if (_terminals.Any())
            {
                return _terminals.Where(x => !x.IsConnected && ContainKeyWord(x, keyword)).Skip(index).Take(count).ToList();
            }
            else
                return new List<TerminalDetail>();
        }
        /// <summary>
        /// 該儀器是否含有指定的關鍵字
        /// </summary>
        private bool ContainKeyWord(TerminalDetail terminal, string keyword)
        {
            // SerialNumber is preferred, and Name is used only when the serial number is null or
            // empty.
            var name = string.IsNullOrEmpty(terminal.SerialNumber) ? terminal.Name : terminal.SerialNumber;
            // The terminal fields and the keyword are lowercased, so matching ignores case.
            // A null field here throws.
            keyword = keyword?.ToLower();
            var contain = terminal.Description.ToLower().Contains(keyword)
                              || terminal.Model.ToLower().Contains(keyword)
                              || terminal.AppVersion.ToLower().Contains(keyword)
                              || terminal.OsVersion.ToLower().Contains(keyword)
                              || name.ToLower().Contains(keyword)
                              || terminal.RemarkInfo.Contains(keyword);
            return contain;
        }
        /// <summary>
        /// Connecting the same id twice adds it twice and counts twice toward the page quota; a
        /// disconnect removes one occurrence.
        /// </summary>
        public void UpdateConnectTerminal(string terminalId, bool connect)
        {
            if (connect)
            {
                _connectTerminalIds.Add(terminalId);
            }
            else
            {
                _connectTerminalIds.Remove(terminalId);
            }
        }

        public async Task<RmTerminalStatus> RunScriptAsync(string terminalId, string version, IEnumerable<AdditionParameterMessage> parameterMessages,RemoteMaintenanceType remoteMaintenanceType)
        {
            return await _vCloudClientManager.AfterSales.RunScriptAsync(terminalId, version, parameterMessages, remoteMaintenanceType);
        }

        /// <summary>
        /// Returns the AfterSales task directly rather than awaiting it.
        /// </summary>
        public Task<RmTerminalStatus> RestartAsync(string terminalId)
        {
            return _vCloudClientManager.AfterSales.RestartAsync(terminalId);
        }

        public Task<CheckPatchResult> CheckPatchAsync(string id, string fileToken)
        {
            return _vCloudClientManager.AfterSales.CheckPatchAsync(id, fileToken);
        }

        /// <summary>
        /// Goes through the same relay as disconnects from AfterSales, so subscribers tell them
        /// apart only by the arguments.
        /// </summary>
        public void RaiseTerminalDisconnect(string terminalId,DisconnectType type)
        {
            OnTerminalDisconnect(this,new DisconnectArgs(terminalId, type));
        }

        /// <summary>
        /// The only place CommandExectued is raised.
        /// </summary>
        public void RaiseCommandExecute(CommandExectuedArgs commandExectuedArgs)
        {
            CommandExectued?.Invoke(this, commandExectuedArgs);
        }

        /// <summary>
        /// 连接状态转换
        /// </summary>
        private IEnumerable<TerminalDetail> ChangeTermianlConnectStatus(IEnumerable<TerminalDetail> terminalDetails)
        {
            // Only ever sets IsConnected to true, on the objects from the server result; a
            // terminal the server already reported as connected stays connected.
            foreach (var terminalId in _connectTerminalIds)
            {
                // Tracked ids absent from the result are skipped.
                var terminalDetail = terminalDetails.FirstOrDefault(x => x.Id == terminalId);
                if (terminalDetail != null)
                {
                    terminalDetail.IsConnected = true;
                }
            }

            // Puts disconnected terminals before connected ones. Callers then re-sort by Status
            // and Description, and because LINQ OrderBy is stable, this order survives only among
            // terminals tied on both keys.
            var result = terminalDetails.OrderBy(x => x.IsConnected).ToList();

            return result;
        }
        #endregion
        #region 受保護方法(Protected Methods)

        /// <summary>
        /// Removes the same eight handlers the constructor added.
        /// </summary>
        protected override void OnDisposeManagedResource()
        {
            _vCloudClientManager.AfterSales.ApiUpdatedEvent -= OnApiUpdated;
            _vCloudClientManager.AfterSales.ProcessChangedEvent -= OnProcessChanged;
            _vCloudClientManager.AfterSales.ProbeApplicationUpdated -= OnProbeApplicationUpdated;
            _vCloudClientManager.AfterSales.TerminalDisconnectEvent -= OnTerminalDisconnect;
            _vCloudClientManager.AfterSales.TerminalScreenShotUpdated -= OnTerminalScreenShotUpdated;
            _vCloudClientManager.AfterSales.ProbeApplicationSettingUpdated -= OnProbeApplicationSettingUpdated;
            _vCloudClientManager.AfterSales.SystemSettingUpdated -= OnSystemSettingUpdated;
            _vCloudClientManager.AfterSales.RemoteMaintenanceResultUpdated -= OnRemoteMaintenanceResultUpdated;
        }

        /// <summary>
        /// Forwards the remark to AfterSales and returns its boolean result unchanged.
        /// </summary>
        public async Task<bool> UpdateTerminalRemarkAsync(string terminalId, TerminalRemark remarkInfo)
        {
            return await _vCloudClientManager.AfterSales.UpdateTerminalRemarkAsync(terminalId, remarkInfo);
        }
        #endregion
    }
}
