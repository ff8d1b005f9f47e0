/*
 * Picks the server address the client should use at startup and keeps that choice in the user
 * common settings. The constructor reads the stored candidate list, the selected name, the
 * version, the last local IP, the last check date and the check frequency, and trims the list. It
 * then calls GetDefaultServerUrl, which either returns the selected server or, when a refresh is
 * due, times every candidate host in parallel and stores the quickest as "FenritorServer".
 * GetFastestServerUrl and GetConnectServerSpeed share a result list, a counter and a reset event
 * for that timing. Every value written goes through UpdateServerParameter, which saves the
 * settings on each call.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Setting.ConfigModel;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Helpers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Local;
using Alsaren.vCloud.Protocol.Initializers;
using Alsaren.vCloud.Protocol.Messages.ServerRegistry;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers
{
    /// <summary>
    /// Chooses which server the client connects to: user-selected custom servers, the automatic
    /// "FenritorServer" entry picked by timing the candidates, or the master server as the last
    /// fallback.
    /// </summary>
    public class ClientServerConfigManager : ClientManager, IClientServerConfigManager
    {
        private readonly ILocalDataManager _localDataManager;
        /// <summary>
        /// Candidate hosts with any ":port" suffix removed. It stays null when no FenritorServers
        /// parameter exists.
        /// </summary>
        public List<string> FenritorServerUrls { get; private set; }
        public ServerUrlItem AutoConfigurationServer => _autoConfigurationServer;
        public ServerAddressConfig ServerConfig { get; set; }
        public string ServerAddress => ServerConfig.ServerAddress;
        public int Port => ServerConfig.Port;

        private ServerUrlItem _masterServerUrlItem;
        private readonly ISystemManager _systemManager;
        protected readonly IPlatformManager _platformManager;
        private EnumStringParameter _customServerParameter;
        private  EnumStringParameter _serverParameter;
        private string _versionNumberInSetting;
        private  bool _isForcePing;

        private ServerUrlItem _autoConfigurationServer;
        private string _lastTimeLocalIp;
        private DateTime _lastTimeDate;
        /// <summary>
        /// Days between automatic re-timings, compared with TotalDays since _lastTimeDate. It is 0
        /// when unset, which makes every start due for a re-timing.
        /// </summary>
        private int _checkFrequency;
        private string _fasterUrl;
        /// <summary>
        /// Number of hosts that have finished timing in the current run. The parallel iterations
        /// increment it atomically and compare it with FenritorServerUrls.Count.
        /// </summary>
        private int _connectTime = 0;
        private int _fasterTime = int.MaxValue;
        /// <summary>
        /// Successful timings of the current run. Several parallel iterations write to it, which is
        /// why GetConnectServerSpeed adds under a lock.
        /// </summary>
        private IList<ConnectServerResult> _connectServerResults = new List<ConnectServerResult>();
        /// <summary>
        /// Signalled once every host has reported, which releases the waiting iteration in
        /// GetFastestServerUrl.
        /// </summary>
        private ManualResetEvent _event = new ManualResetEvent(false);
        public ClientServerConfigManager()
        {
            
            Logger.WriteLineInfo("start init ClientServerConfigManager");
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            ClientTagsInitializer.Initialize(); 
            var serverList = _systemManager.GetParameter<EnumStringParameter>("FenritorServers");
            if (serverList != null)
            {
                var urls = serverList.Source.ToList();
                FenritorServerUrls = urls?.Select(x =>GetOnlyAddressStr(x))?.ToList();
            }
          
            _serverParameter = _systemManager.GetParameter<EnumStringParameter>("Server");
            _versionNumberInSetting = _systemManager.GetParameter<Alsaren.IUS.Common.Setting.ConfigModel.Parameters.StringParameter>("VersionNumber")?.Value;
            // A null stored VersionNumber also differs from a non-null current version, so it also
            // forces a re-timing in CheckIsNeedGetAutoAllocatedServer.
            _isForcePing = _systemManager.CurrentVersion != _versionNumberInSetting;
            // GetCustomerServers edits and returns the same object, so _customServerParameter and
            // _serverParameter refer to one parameter from here on. This must run before
            // InitalzeUserCommonConfig, because LoadProfileConfigs reads _customServerParameter.
            _customServerParameter = GetCustomerServers(_serverParameter);
            // Must come before GetDefaultServerUrl, which relies on the master server item, last
            // local IP, last check date and frequency loaded here.
            InitalzeUserCommonConfig();
            _autoConfigurationServer = GetDefaultServerUrl();
            ServerConfig = new ServerAddressConfig(_customServerParameter, this);
            var localIp = LocalIpHelper.GetLocalIP();
            
            Logger.WriteLineInfo("ClientServerConfigManager localIp:" + localIp);
            // The new IP is written only after the server choice, so
            // CheckIsNeedGetAutoAllocatedServer compared the current IP against the one from the
            // previous run.
            UpdateServerParameter("LocalIp", localIp, false);
            _systemManager.SaveUserCommonSetting();
            Logger.WriteLineInfo("ClientServerConfigManager init end;");
        }

        /// <summary>
        /// Re-times the candidates without asking about a dedicated server and replaces the value
        /// exposed by AutoConfigurationServer.
        /// </summary>
        public void ReloadAutoServer()
        {
            _autoConfigurationServer = GetFenritorServer(false);
        }

        private void InitalzeUserCommonConfig()
        {
            // The selection is seeded from saved login profiles only when the
            // UserCommonSetting.conf section is absent.
            if (_localDataManager.Get<Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Parameter.SectionParameters>("UserCommonSetting.conf") == null)
            {
                LoadProfileConfigs();
            }
            var masterServer = _systemManager.GetParameter<StringParameter>("MasterServer");
            if (masterServer != null)
                _masterServerUrlItem = new ServerUrlItem(masterServer.Name, masterServer.Value, false);
            var localIp = _systemManager.GetParameter<StringParameter>("LocalIp");
            if (localIp != null)
            {
                _lastTimeLocalIp = localIp?.Value;
            }
            var updateTime = _systemManager.GetParameter<StringParameter>("UpdateTime");
            // A missing or unparsable date leaves _lastTimeDate at DateTime.MinValue, so the
            // elapsed-days check always asks for a re-timing.
            if (updateTime != null && DateTime.TryParse(updateTime.Value, out var userUpdateTime))
            {
                _lastTimeDate = userUpdateTime;
            }
            var checkFrequency = _systemManager.GetParameter<IntParameter> ("CheckFrequency");
            if (checkFrequency != null)
            {
                _checkFrequency = checkFrequency.Value;
            }
        }
        /// <summary>
        /// Stores the candidate list. It then merges every login profile whose address matches one
        /// of the candidate hosts into a single "FenritorServer" profile entry. This happens only
        /// while no such entry exists, so later calls add nothing.
        /// </summary>
        private void UpdateServerUrlsParameter(List<string> urls)
        { 
            try
            {
                var serverParameters = _systemManager.GetParameter<EnumStringParameter>("FenritorServers");
                var enumParameter = serverParameters;
                // Hosts without ports, because login profiles are matched by host. For example,
                // "host1:9000" becomes "host1".
                var serverAddress = urls.Select(x => GetOnlyAddressStr(x)).ToList();
                if (enumParameter == null)
                {
                    var serverParaneter = new EnumStringParameter()
                    {
                        Name = "FenritorServers",
                        Value = "FenritorServer",
                        Source = urls,
                        Section = "UserCommonSetting"
                    };
                    _systemManager.AddServerItemParameter(serverParaneter); 
                }
                else
                {
                    // Replaces the stored list and selects "FenritorServer", matching the values
                    // given to a newly created parameter above.
                    serverParameters.ChangeSource(urls,"FenritorServer");
                }
                //循环遍历所有登录配置，更新有匹配配置的serveraddress 数据
                var config = _localDataManager.AccountProfileConfig;
                // A lazy query over AccountProfileItems, so Count, LastOrDefault and the loop
                // below each evaluate it again.
                var accountProfiles = config.AccountProfileItems.Where(x => serverAddress.Contains(x.ServerAddress));//登录配置是否有匹配的服务器地址
                if (accountProfiles.Count() == 0)
                {
                    return;
                }
                var accountProfileItem = config.AccountProfileItems.FirstOrDefault(x => x.ServerAddress == "FenritorServer");
                if (accountProfileItem == null)
                {
                    // The last matching profile supplies the last-login profile and the client id
                    // for the merged entry.
                    var accountProfile = accountProfiles.LastOrDefault();
                    accountProfileItem = new AccountProfileItem("FenritorServer", accountProfile.ProfileOfLastLogin, accountProfile.ClientId); 
                    // Removal waits for a second loop because accountProfiles is a live query over
                    // the same AccountProfileItems being enumerated here.
                    List<AccountProfileItem> removeItems = new List<AccountProfileItem>();
                    foreach (var item in accountProfiles)
                    {
                        foreach (var profile in item.Profiles)
                        {
                            accountProfileItem.AddOrUpate(profile.ProcessId, profile.AccountId, profile.AccountName, profile.AccountPassord, profile.IsRememberPassword, profile.AutoLogin,false);
                        }
                        removeItems.Add(item);
                    }
                    foreach (var item in removeItems)
                    {
                        config.AccountProfileItems.Remove(item);
                    }
                    config.AccountProfileItems.Add(accountProfileItem);
                    // Persists the merged profile list once. The catch below logs and swallows any
                    // failure, and the candidate list already stored stays in place.
                    _localDataManager.Store(config);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"UpdateServerUrlsParameter error:{e}");
            }
              
        
        }
        /// <summary>
        /// Creates or updates a string setting in the UserCommonSetting section and saves the
        /// settings on every call. isDefaultValue defaults to true, so a caller that omits it also
        /// makes name the selected server.
        /// </summary>
        public void UpdateServerParameter(string name,string value,bool isDefaultValue=true)
        {
            var parameter = _systemManager.GetParameter<StringParameter>(name);
            if (parameter == null)
            {
                _systemManager.AddServerItemParameter(new StringParameter()
                {
                    Name = name,
                    Value = value,
                    Section="UserCommonSetting",
                });
            }
            else
            {
                parameter.ChangeParameterValue(new StringParameter()
                {
                    Name = name,
                    Value = value,
                    Section = "UserCommonSetting"
                });
            }
            if (isDefaultValue)
            {
                _customServerParameter.Value = name;
            }
            _systemManager.SaveUserCommonSetting();
            
        }


        /// <summary>
        /// Times the candidates and returns the fastest one as "FenritorServer". With
        /// isNeedCheckIp, it first asks the fastest server whether a customer-dedicated server
        /// applies and returns that instead. With no candidates, or on any exception, it falls back
        /// to the master server.
        /// </summary>
        private ServerUrlItem GetFenritorServer(bool isNeedCheckIp=false)
        {
            try
            {
                Logger.WriteLineInfo($"Start get auto server list form server,isNeedCheckIp:{isNeedCheckIp}");
                var updateTime = DateTime.Now.ToShortDateString();
                // The check date is refreshed before timing, so even a failed run restarts the
                // CheckFrequency interval.
                UpdateServerParameter("UpdateTime", updateTime, false);
                var fasterUrls=string.Empty;
                var serverParameters = _systemManager.GetParameter<EnumStringParameter>("FenritorServers");
                if (serverParameters!=null&&serverParameters.Source.Count() > 0)
                {
                    var urls = serverParameters.Source.ToList();
                    UpdateServerUrlsParameter(urls);
                    // Timing uses the port-less hosts, and the full "host:port" entry is then
                    // found by substring. For example, a fastest "host1" picks "host1:9000".
                    var fasterUrlAddress= GetFastestServerUrl(FenritorServerUrls);
                    fasterUrls=urls.FirstOrDefault(x => x.Contains(fasterUrlAddress));
                    Logger.WriteLineInfo("get auto server form server end,faster ServerUrl:" + fasterUrls);
                    if (isNeedCheckIp)
                    {
                        var customServer = GetCustomServer(fasterUrls);
                        // A reply that is not a dedicated server falls through to the timed
                        // result.
                        if (customServer != null && customServer.IsCustomServer == true)
                        {
                            var defaultFasterSeverName = customServer.ServerName;
                            // Stores the dedicated address under its own name and, with
                            // isDefaultValue true, selects that name.
                            UpdateServerParameter(defaultFasterSeverName, customServer.ServerAddress, true);
                            if (!_customServerParameter.Source.Contains(defaultFasterSeverName))
                                _customServerParameter.Source.Add(defaultFasterSeverName);
                            return customServer;
                        }
                    }
                    var defaultServerName = "FenritorServer";
                    if (!_customServerParameter.Source.Contains(defaultServerName))
                        _customServerParameter.Source.Add(defaultServerName);
                    // Makes "FenritorServer" the selected value while keeping the list.
                    _customServerParameter.ChangeSource(_customServerParameter.Source, defaultServerName);
                    // isDefaultValue is false here because the ChangeSource call above has already
                    // selected the entry.
                    UpdateServerParameter(defaultServerName, fasterUrls, false);
                    return new ServerUrlItem(defaultServerName, fasterUrls,false);
                }
                Logger.WriteLineInfo("get auto server form server end,faster url is empty,login master server:" + _masterServerUrlItem.ServerAddress);
                return _masterServerUrlItem;
            }
            catch (Exception e)
            {
                Logger.WriteLineError("get auto server error:" + e?.ToString());
            }
            return _masterServerUrlItem;



        }
        private ServerUrlItem GetCustomServer(string url)
        {
            try
            {
                // Opens a TCP leaf to the fastest candidate. An offline connection yields null,
                // and the caller keeps the timed server.
                var tcpCreator = new TcpCreator(url);
                var testClient = new ClientLeaf(new LeafIdContext(), LeafMode.Independent, tcpCreator, null);
                if (testClient.Online == false) return null;
                var checkIpIsCustomServerRequest = new CheckIpIsCustomServerRequest();
                // Waits with a 10000 timeout, and a null transfer counts as no dedicated server.
                var transfer = testClient.Send(new TransferToken(IdHelper.Generate<string>()), checkIpIsCustomServerRequest, 10000);
                if (transfer == null) return null;
                var checkIpIsCustomServerResult = CheckIpIsCustomServerResult.Convert(transfer);
                if (checkIpIsCustomServerResult != null)
                {
                    var serverInfo = checkIpIsCustomServerResult.ServerInfo;
                    var isCustomServer = checkIpIsCustomServerResult.IsCustomServer;
                    Logger.WriteLineInfo($"checkIpIsCustomServerResult,IsCustomServer:{isCustomServer},CustomSerrver Url:{serverInfo?.ServerAddress}");
                    // Returned whether or not IsCustomServer is set, because GetFenritorServer
                    // checks the flag itself.
                    return new ServerUrlItem(serverInfo.Name, serverInfo.ServerAddress, isCustomServer);
                }
                testClient?.Close();
                return null;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetCustomServer by url:{url} exception:{e}");
                return null;
            }
        }
        private string GetFastestServerUrl(List<string> urls)
        {
            // Runs one iteration per host plus one extra index. That extra index waits on the
            // event for up to 10 seconds, then calls Stop so no further iterations start.
            var urlsCount = urls.Count();
            var ThreadList = new List<Thread>();
            // Clears the shared result list, event and counter from any earlier run before the
            // parallel iterations begin.
            _connectServerResults.Clear();
            _event.Reset();
            Interlocked.Exchange(ref _connectTime, 0);
            Parallel.For(0, urlsCount + 1, (index, loopState) =>
              {
                  if (index == urlsCount)
                  {
                      _event.WaitOne(10000);
                      loopState.Stop();
                      return;
                  }
                  ThreadList.Add(Thread.CurrentThread);
                  GetConnectServerSpeed(urls[index]);
              });
            // With no successful timing, it falls back to the address stored under the currently
            // selected name, and then to the master address.
            if (_connectServerResults == null || _connectServerResults.Count() == 0)
            {
                var serverAddres = _systemManager.GetParameter<StringParameter>(_serverParameter.Value);
                if (serverAddres != null)
                {
                    return serverAddres.Value;
                }
                return _masterServerUrlItem.ServerAddress;
            }
            else {
                // The lowest SpendTime wins. For example, results of 120 and 45 return the host
                // timed at 45.
                var theFastestServerByConnectTime = _connectServerResults.OrderBy(x => x.SpendTime).FirstOrDefault();
                return theFastestServerByConnectTime.ServerUrl;
            }
        }
        private void GetConnectServerSpeed(object url)
        {
            // The helper returns -1 for a failed connection. Such a host counts toward completion
            // but is not recorded as a result.
            var connectTime = ConnectServerHomePageHelpler.GetConnectServerSpeed(url.ToString());
            if (connectTime != -1)
            {
                lock (_connectServerResults)
                {
                    _connectServerResults.Add(new ConnectServerResult(connectTime, url.ToString()));
                }
            }
            // The count is compared with FenritorServerUrls, not with the list passed in, so the
            // two must hold the same number of hosts. The counter is reset for the next run.
            if (Interlocked.Increment(ref _connectTime) == FenritorServerUrls.Count())
            {
                _connectTime = 0;
                _event.Set();
            }
        }
        /// <summary>
        /// Builds the selectable list. The China, Brazil and Germany entries are dropped, and
        /// "RomaniaServer" is kept only while it is the current selection. If the current selection
        /// is no longer in the list, "FenritorServer" becomes the selection.
        /// </summary>
        private EnumStringParameter GetCustomerServers(EnumStringParameter serverParameters)
        {
            List<string> customersServer = new List<string>();
            foreach (var server in serverParameters.Source) {
                // For example, Source [ChinaServer, FenritorServer, RomaniaServer, X] with X
                // selected becomes [FenritorServer, X], and X stays selected.
                if (server == "ChinaServer" || server == "BrazilServer" || server == "GermanyServer")
                {
                    continue;
                }
                customersServer.Add(server);
            } 
            if (serverParameters.Value != "RomaniaServer" &&  customersServer.Contains("RomaniaServer"))
            {
                customersServer.Remove("RomaniaServer");
            }
            var defaultServer = customersServer.FirstOrDefault(x => x == serverParameters.Value);
            if (!string.IsNullOrEmpty(defaultServer))
            {
                serverParameters.ChangeSource(customersServer, defaultServer);
            }
            else {
                // A selection removed above, such as "ChinaServer", falls back to
                // "FenritorServer".
                defaultServer = "FenritorServer";
                serverParameters.ChangeSource(customersServer, defaultServer);
            }
            return serverParameters;
        }
        private ServerUrlItem GetDefaultServerUrl()
        {
            ObservableCollection<ServerUrlItem> serverUrlItems = new ObservableCollection<ServerUrlItem>();
            foreach (var serverItem in _customServerParameter.Source)
            {
                // Skips duplicate names and names with no stored address, so neither becomes a
                // candidate item.
                if (serverUrlItems.FirstOrDefault(x => x.ServerName == serverItem) == null)
                {
                    var serverAddress = _systemManager.GetParameter<StringParameter>(serverItem);
                    if (serverAddress != null)
                    {
                        var url = serverAddress.Value;
                        var item = new ServerUrlItem(serverItem, url, true);
                        serverUrlItems.Add(item);
                    }
                }
            }
            var defaultServer = serverUrlItems.FirstOrDefault(x => x.ServerName == "FenritorServer");
            if (defaultServer == null)
            {
                // Ensures a "FenritorServer" entry always exists. It is seeded with the master
                // address and added to the list without changing the selected value.
                serverUrlItems.Add(new ServerUrlItem("FenritorServer", _masterServerUrlItem.ServerAddress, false));
                UpdateServerParameter("FenritorServer", _masterServerUrlItem.ServerAddress, false);
                _customServerParameter.ChangeSource(serverUrlItems.Select(x => x.ServerName), _customServerParameter.Value);
            }
            // A specifically selected server with a stored address wins over any timing.
            if (_customServerParameter.Value != "FenritorServer")
            {
                var specifyServer = serverUrlItems.FirstOrDefault(x => x.ServerName == _customServerParameter.Value);
                if (specifyServer != null) return specifyServer;
            }
            // With no saved login profiles, timing also asks the fastest server about a dedicated
            // server.
            var isFirstInstaller = CheckIsFirstInstallerByLoginProfile();
            if (isFirstInstaller)
            {
                return GetFenritorServer(isFirstInstaller);
            }
            if (CheckIsNeedGetAutoAllocatedServer())
            {
                return GetFenritorServer(isFirstInstaller);
            }
            // When no refresh is due, it reuses the address saved under the selected name, such as
            // the address an earlier run stored for "FenritorServer".
            var result = _systemManager.GetParameter<StringParameter>(_serverParameter.Value);
            if (result != null)
            {
                return new ServerUrlItem(result.Name, result.Value, false);
            }
            return _masterServerUrlItem;
        }
        private bool CheckIsNeedGetAutoAllocatedServer()
        {
            if (_isForcePing)
            {
                Logger.WriteLineInfo($"Force ping is enabled to select a faster server after client updated from {_versionNumberInSetting} to {_systemManager.CurrentVersion}");
                return true;
            }
            var serverName = _serverParameter.Value;
            // A "MasterServer" selection always triggers a re-timing.
            if (serverName == "MasterServer") return true ;
            if (serverName == "FenritorServer")
            {
                var lastTimeLocalIp = LocalIpHelper.GetLocalIP();
                if (_lastTimeLocalIp != lastTimeLocalIp)
                    return true;
                // For example, a last check 3 days ago with CheckFrequency 7 gives no refresh,
                // while 7 or more days triggers a re-timing.
                var totalDays = (DateTime.Now - _lastTimeDate).TotalDays;
                if (totalDays>= _checkFrequency) {
                    return true;
                }
            }
            return false;
        }
        private bool CheckIsFirstInstallerByLoginProfile()
        {
            var config = _localDataManager.AccountProfileConfig;
            // A missing config and an empty profile list both count as a first install.
            if (config != null && config.AccountProfileItems.Count > 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the part after the colon only when there is exactly one colon. For example,
        /// "host1:8080" gives "8080", while no colon, several colons, null or empty input give an
        /// empty string.
        /// </summary>
        private string GetOnlyPortStr(string serverAddress)
        {
            try
            {
                if (!string.IsNullOrEmpty(serverAddress))
                {
                    var strings = serverAddress.Split(':');
                    if (strings != null && strings.Length == 2)
                    {
                        return strings[1];
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetOnlyAddress error:{e}");
            }
            return string.Empty;
        }
        /// <summary>
        /// Uses the same split but returns the host, so "host1:8080" gives "host1". Any other input
        /// is returned unchanged, including null.
        /// </summary>
        private string GetOnlyAddressStr(string serverAddress)
        {
            try
            {
                if (!string.IsNullOrEmpty(serverAddress))
                {
                    var strings = serverAddress.Split(':');
                    if (strings != null && strings.Length == 2)
                    {
                        return strings[0];
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetOnlyAddress error:{e}");
            }
            return serverAddress;
        }
        private void LoadProfileConfigs()
        {
            var config = _localDataManager.AccountProfileConfig;
            if (config != null && config.AccountProfileItems.Count > 0)
            {
                foreach (var accountProfile in config.AccountProfileItems)
                {
                    var lastSevrer = accountProfile.ServerAddress;
                    // Contains is a substring test, so a listed name that contains the profile's
                    // address becomes the selection. The first profile with a match wins.
                    var customServer = _customServerParameter.Source.FirstOrDefault(x => x.Contains(lastSevrer));
                    if (!string.IsNullOrEmpty(customServer))
                    {
                        _customServerParameter.Value = customServer;
                        break;
                    }
                }
            }
        }
    }
}
