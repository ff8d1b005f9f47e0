/*
 * Holds client-side configuration and session state: version flags read from local settings at
 * construction, the server address and whether it points to this machine, and per-account lock
 * timers. Lock entries map an account key to the time its lock began, stored as a DateTime string,
 * and a lock lasts 600 seconds. LoadAccountLockInfo reads entries from a lock file,
 * InvokeCurrentAccountLock checks or starts locks and reports the remaining seconds through
 * AccountLockChanged, and Dispose writes still-active entries back, so locks carry across
 * sessions. The file steps run only in all-in-one or IsCarotidOem builds. Server start and license
 * expiry are reported through ServerStarted and ServerExpired.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Parameter;
using Alsaren.vCloud.Common.Client.Helpers;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Managers
{
    public class ClientConfigurationManager : IClientConfigurationManager
    {
        ILocalDataManager _localDataManager;
        readonly IPlatformManager _platformManager;
        bool _isServerStarted = false;
        readonly bool _isAllInOneVersion;
        string _serverInfo;
        readonly bool _isInspectionVersion;
        string _serverAddress;
        /// <summary>
        /// Maps an account id, or account name joined with the server address, to the lock start
        /// time as text; LoadAccountLockInfo replaces the whole dictionary.
        /// </summary>
        IDictionary<string, string> _accountLockTime;
        public event Action ServerStarted;
        public event EventHandler<string> ServerExpired;
        public event EventHandler<string> AccountLockChanged;

        public AllInOneClientMode AllInOneClientMode { get; set; }

        public ClientConfigurationManager()
        {
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();


            _accountLockTime = new Dictionary<string, string>();
            // Only PC and Mac read Setting.conf and the CartSystem variable; on other platforms
            // all three version flags stay false.
            if (_platformManager.OSType == OSType.PC || _platformManager.OSType == OSType.Mac)
            {
                var localVersionParameters = _localDataManager.Get<SectionParameters>("Setting.conf");
                var versionInfoParameter = localVersionParameters.Sections.FirstOrDefault(c => c.Name == "VersionInfo");
                if (versionInfoParameter != null)
                {
                    // Both flags are read from the VersionInfo section; if that section is absent
                    // they keep their default of false.
                    _isAllInOneVersion = bool.Parse(versionInfoParameter.Parameters.FirstOrDefault(c => c.Name == "IsAllInOneVersion")?.Value.ToString());
                    _isInspectionVersion = bool.Parse(versionInfoParameter.Parameters.FirstOrDefault(c => c.Name == "IsInspectionVersion")?.Value.ToString());
                }
                // Any non-blank value of the CartSystem environment variable turns on the
                // cart-system flag, whatever the value is.
                if (!string.IsNullOrWhiteSpace(Environment.GetEnvironmentVariable("CartSystem")))
                {
                    IsCartSystemVersion = true;
                }
            }

        }

        public bool IsAllInOneVersion => _isAllInOneVersion;

        public bool IsInspectionVersion => _isInspectionVersion;

        public bool IsCartSystemVersion { get; }

        public string AccountName { get; set; }

        public string NewPassword { get; set; }

        public bool HasServerManagementPermission
        {
            get
            {
                // IsLocalServer also refreshes the server address and AllInOneClientMode as a side
                // effect, so reading this property updates that state.
                if (IsLocalServer())
                {
                    // Permission needs all three: a local server, the account named admin in any
                    // letter case, and an all-in-one build.
                    if (AccountName?.ToLower() == "admin")
                    {
                        return IsAllInOneVersion;
                    }
                }
                return false;
            }
        }

        public bool IsLocalServerStarted
        {
            get
            {
                return _isServerStarted;
            }

            set
            {
                // ServerStarted fires only on a change from false to true; setting true again or
                // setting false raises nothing.
                if (_isServerStarted != value)
                {
                    _isServerStarted = value;
                    if (_isServerStarted)
                    {
                        ServerStarted?.Invoke();
                    }
                }
            }
        }
        public bool IsCloudVersion => !_isAllInOneVersion;

        public string ServerInfo => _serverInfo;

        public bool IsFirstLogin { get; set; }
        public string TokenId => "<TOKEN_ID>";

        public bool IsSingleLogin { get; set; }
        public int SingleMode { get; set; }
        public void CheckLicense()
        {
            var filePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PersonalFenritorDependencies\\LicenseStatus.txt");
            if (File.Exists(filePath))
            {
                var content = File.ReadAllText(filePath);
                // The status file is comma-separated, with the second field read as the valid
                // period and the third as the expiry date.
                if (content.Contains("ServerLicenseExpired"))
                {
                    var strs = content.Split(',');
                    // ServerStarted is raised before ServerExpired, so subscribers see the server
                    // as started before the expiry message arrives.
                    ServerStarted?.Invoke();
                    ServerExpired?.Invoke(this, $"{TranslateHelper.Translate("LicenseValidPeriod")}{strs[1]}\r\n{TranslateHelper.Translate("LicenseInvalidDate")}{strs[2]}");
                }
            }

        }

        public void Dispose()
        {
            //订阅者登出时，如果不是正式登出，将账已锁定时间写入（重新登入可验证是否仍然需要锁定)
            if (IsAllInOneVersion || _platformManager.IsCarotidOem)
            {
                var filePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PersonalFenritorDependencies\\accountlock.lock");
                var lockersToSave = new List<string>();
                foreach (var item in _accountLockTime)
                {
                    DateTime lockTime = DateTime.Now;
                    TimeSpan timeSpan = new TimeSpan(lockTime.Ticks);
                    lockTime = DateTime.Parse(item.Value);
                    timeSpan = timeSpan.Subtract(new TimeSpan(lockTime.Ticks));
                    double timespan = timeSpan.TotalSeconds;
                    // Only locks started at most 600 seconds ago are kept; for example, a lock set
                    // 700 seconds before disposal is dropped, and the file is rewritten even when
                    // nothing is kept.
                    if (timespan <= 600)
                    {
                        lockersToSave.Add(item.Key + "," + item.Value);
                    }
                }
                File.WriteAllLines(filePath, lockersToSave.ToArray());
            }
        }

        public void LoadAccountLockInfo()
        {
            //用户进入系统时，将之前用户的锁定时间读入
            if (IsAllInOneVersion || _platformManager.IsCarotidOem)
            {
                _accountLockTime = new Dictionary<string, string>();
                var filePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PersonalFenritorDependencies\\accountlock.lock");
                if (File.Exists(filePath))
                {
                    foreach (var item in File.ReadAllLines(filePath))
                    {
                        // Lines are kept only if they split into exactly two comma-separated
                        // parts, the key and the lock time, matching what Dispose writes.
                        if (!string.IsNullOrEmpty(item) && item.Contains(","))
                        {
                            var pairs = item.Split(',');
                            if (pairs.Length == 2)
                            {
                                var account = pairs[0];
                                var last = pairs[1];
                                _accountLockTime.Add(account, last);
                            }
                        }
                    }
                }
            }
        }



        public void InvokeCurrentAccountLock(string accountId, string accountName, bool createNew = false)
        {
            string accountInplatformName = accountName + _serverAddress;
            // An entry stored under the account id is preferred; otherwise the name joined with
            // the current server address is tried.
            string actualUsedIndex = _accountLockTime.ContainsKey(accountId) ? accountId : accountInplatformName;


            if (_accountLockTime.ContainsKey(actualUsedIndex))
            {
                var lockTime = _accountLockTime[actualUsedIndex];
                DateTime nowTime = DateTime.Now;
                TimeSpan two = new TimeSpan(nowTime.Ticks);
                nowTime = DateTime.Parse(lockTime);
                two = two.Subtract(new TimeSpan(nowTime.Ticks));
                double timespan = two.TotalSeconds;
                //将续线过期了的账户锁定信息删除
                if (timespan <= 600)
                {
                    // Reports whole seconds left by cutting off the fraction: a lock set 150.7
                    // seconds ago gives 449.3 and is sent as "449".
                    AccountLockChanged?.Invoke(this, (600 - timespan).ToString().Split('.')[0]);
                }
                else
                {
                    // An expired entry is removed so the same account can be locked again under
                    // that key.
                    _accountLockTime.Remove(actualUsedIndex);
                }
            }
            if (createNew == true)
            {
                string timeNow = DateTime.Now.ToString();
                // New locks are always keyed by account id; Dictionary.Add throws if that key is
                // still present, so a fresh lock expects no unexpired entry under it.
                _accountLockTime.Add(accountId, timeNow);
                AccountLockChanged?.Invoke(this, "600");
            }
        }

        public void SetSeverAddress(string serverIp)
        {
            _serverAddress = serverIp;
            // The address counts as local when it equals this machine's IP from LocalIpHelper or
            // the loopback address; any other value, including null, gives Remote.
            if (serverIp == LocalIpHelper.GetLocalIP() || serverIp == "127.0.0.1")
            {
                this.AllInOneClientMode = AllInOneClientMode.Local;
            }
            else
            {
                this.AllInOneClientMode = AllInOneClientMode.Remote;
            }
        }

        private bool IsLocalServer()
        {
            var serverCfgManager = AppManager.Instance.GetManager<IClientServerConfigManager>();
            // The address is read from the server config manager on every call, so the result
            // follows its current value.
            SetSeverAddress(serverCfgManager.ServerAddress);
            return this.AllInOneClientMode == AllInOneClientMode.Local;
        }
    }
}
