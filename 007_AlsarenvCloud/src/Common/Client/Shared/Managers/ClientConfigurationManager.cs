/*
 * Holds client-wide configuration flags and login-lock state. The constructor reads version flags
 * from the VersionInfo section of Setting.conf and from a CartSystem environment variable, but
 * only on PC or Mac. On any other platform all three version flags stay false. SetSeverAddress
 * records the server address and picks Local or Remote mode, and that address also forms part of
 * the fallback key used by InvokeCurrentAccountLock. Account locks live in an in-memory map from
 * key to lock-time text. LoadAccountLockInfo fills that map from accountlock.lock and Dispose
 * writes it back, both only for all-in-one builds or when IsCarotidOem is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Alsaren.IUS.Common.Locale.Operation;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.AppConfiguraitons;
using Alsaren.IUS.Common.Setting.DataStore.Xml.ConfigModel;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Serializable.Implement;
using Alsaren.IUS.Common.Setting.Shared.DataStores.Implements;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Helpers;
using Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Parameter;
using Alsaren.vCloud.Protocol.Domain.App;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers
{
    public class ClientConfigurationManager : IClientConfigurationManager
    {
        private ILocalDataManager _localDataManager;
        private readonly IPlatformManager _platformManager;
        private bool _isServerStarted;
        private readonly bool _isAllInOneVersion;
        private string _serverInfo;
        private readonly bool _isInspectionVersion;
        /// <summary>
        /// Set only by SetSeverAddress. InvokeCurrentAccountLock appends it to the account name to
        /// form the lock key for remote logins.
        /// </summary>
        private string _serverAddress;

        /// <summary>
        /// 服务器启动时触发
        /// </summary>
        public event Action ServerStarted;

        /// <summary>
        /// 框体出厂年限达到上限时触发
        /// </summary>
        public event EventHandler<string> ServerExpired;

        /// <summary>
        /// 登陆账户是否被锁定
        /// </summary>
        public event EventHandler<string> AccountLockChanged;

        /// <summary>
        /// 用于CarotidView区分AllInOne还是Major，以区分在局域网内还是局域网外模式
        /// </summary>
        public AllInOneClientMode AllInOneClientMode { get; set; }

        /// <summary>
        /// key=userid  value=锁定时间
        /// </summary>
        private IDictionary<string, string> _accountLockTime;


        public ClientConfigurationManager()
        {
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();

            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _accountLockTime = new Dictionary<string, string>();
            // Only PC and Mac builds read Setting.conf and the CartSystem variable. On other OS
            // types IsAllInOneVersion, IsInspectionVersion and IsCartSystemVersion all remain
            // false.
            if (_platformManager.OSType == OSType.PC || _platformManager.OSType == OSType.Mac)
            {
                var configuration = _localDataManager.Get<SectionParameters>("Setting.conf").Sections;
                var sectionParameter = configuration.FirstOrDefault(c => c.Name == "VersionInfo");
                if (sectionParameter != null)
                {
                    // Both flags are read with bool.Parse from the parameter text, so the value
                    // must be "True" or "False" in any letter case. If the VersionInfo section is
                    // absent, both flags keep their default of false.
                    _isAllInOneVersion = bool.Parse(sectionParameter.Parameters.FirstOrDefault(c => c.Name == "IsAllInOneVersion")?.Value.ToString());
                    _isInspectionVersion = bool.Parse(sectionParameter.Parameters.FirstOrDefault(c => c.Name == "IsInspectionVersion")?.Value.ToString());
                }


                var cartStr = Environment.GetEnvironmentVariable("CartSystem");
                // Any non-blank value of the variable, not only "true", marks a cart-system build.
                if (!string.IsNullOrWhiteSpace(cartStr))
                {
                    IsCartSystemVersion = true;
                }
            }
        }

        /// <summary>
        /// 框体是否为一体机（否则为逻辑上连接服务器的简易客户端）
        /// </summary>
        public bool IsAllInOneVersion => _isAllInOneVersion;

        public bool IsInspectionVersion => _isInspectionVersion;

        public bool IsCartSystemVersion { get; }

        public string AccountName { get; set; }

        /// <summary>
        /// 本地账户admin并且本地服务器模式时拥有配置服务器的权限
        /// </summary>
        public bool HasServerManagementPermission => AllInOneClientMode == AllInOneClientMode.Local && AccountName?.ToLower() == "admin" && IsAllInOneVersion;

        /// <summary>
        /// Raises ServerStarted only on a change from false to true. Setting true again, or setting
        /// false, raises nothing.
        /// </summary>
        public bool IsLocalServerStarted
        {
            get { return _isServerStarted; }
            set
            {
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
        /// <summary>
        /// The inverse of IsAllInOneVersion, so on platforms other than PC and Mac it is always
        /// true.
        /// </summary>
        public bool IsCloudVersion => !_isAllInOneVersion;

        public string ServerInfo => _serverInfo;

        /// <summary>
        /// 用于判断是否是首次登录
        /// </summary>
        public bool IsFirstLogin { get; set; }

        /// <summary>
        /// Looks for LicenseStatus.txt under the application base directory. If the file is missing
        /// or lacks the ServerLicenseExpired marker, no event is raised.
        /// </summary>
        public void CheckLicense()
        {
            string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                @"PersonalFenritorDependencies\LicenseStatus.txt");

            if (File.Exists(filePath))
            {
                string logText = File.ReadAllText(filePath);

                if (logText.Contains("ServerLicenseExpired"))
                {
                    //ServerLicenseExpired,规定使用时间：70年,失效日期：2037/05/21 23:46:03 五
                    string[] strtemparray = logText.Split(new[] { ',' });
                    // ServerStarted is raised before ServerExpired, so startup listeners proceed
                    // and then receive the expiry message. The message joins translated labels
                    // with the second and third comma-separated fields of the file text, so the
                    // text needs at least three fields or the array index throws.
                    ServerStarted?.Invoke();
                    ServerExpired?.Invoke(this, TranslateHelper.Translate("LicenseValidPeriod") + strtemparray[1] + "\r\n" + TranslateHelper.Translate("LicenseInvalidDate") + strtemparray[2]);
                }
            }

        }
        /// <summary>
        /// Writes the lock map to accountlock.lock as one "key,lockTime" line per entry, dropping
        /// entries locked more than 600 seconds ago. For example, an entry locked 420 s before
        /// Dispose is written, while one locked 660 s before is not. The file is overwritten even
        /// when no entries remain.
        /// </summary>
        public void Dispose()
        {
            if (IsAllInOneVersion || _platformManager.IsCarotidOem)
            {
                string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "PersonalFenritorDependencies\\accountlock.lock");

                //下次加载时清除10分钟前的锁定账户信息
                List<string> list = new List<string>();
                foreach (var pair in _accountLockTime)
                {
                    //获取当前时间
                    DateTime dateTime = DateTime.Now;
                    TimeSpan ts3 = new TimeSpan(dateTime.Ticks);

                    //对比历史时间
                    dateTime = DateTime.Parse(pair.Value);
                    ts3 = ts3.Subtract(new TimeSpan(dateTime.Ticks));

                    double totalSeconds = ts3.TotalSeconds;
                    if (totalSeconds > 600)
                    {
                        //移除过期
                        continue;
                    }
                    list.Add(pair.Key + "," + pair.Value);
                }
                File.WriteAllLines(filePath, list.ToArray());
            }
        }

        /// <summary>
        /// Replaces the in-memory map with the file contents, so it must run before
        /// InvokeCurrentAccountLock for saved locks to apply. Lines that are empty, contain no
        /// comma, or split into anything other than two fields are skipped.
        /// </summary>
        public void LoadAccountLockInfo()
        {
            if (IsAllInOneVersion || _platformManager.IsCarotidOem)
            {
                //读取当前锁定信息
                _accountLockTime = new Dictionary<string, string>();
                string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
              "PersonalFenritorDependencies\\accountlock.lock");

                if (File.Exists(filePath))
                {
                    string[] fileLines = File.ReadAllLines(filePath);
                    foreach (var line in fileLines)
                    {
                        if (!string.IsNullOrEmpty(line) && line.Contains(","))
                        {
                            var splitArray = line.Split(new[] { ',' });
                            //解析一行数据
                            if (splitArray.Length == 2)
                            {
                                string key = splitArray[0];
                                string value = splitArray[1];

                                _accountLockTime.Add(key, value);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the lock under accountId first, otherwise under accountName plus the stored
        /// server address. An active lock, at most 600 s old, raises AccountLockChanged with the
        /// remaining whole seconds: 123.7 s elapsed leaves 476.3, reported as "476". An expired
        /// lock is removed and raises nothing.
        /// </summary>
        public void InvokeCurrentAccountLock(string accountId, string accountName, bool createNew = false)
        {
            //如果发起远程登陆，那个AccountID是无法确定的，因此使用accountname+ipaddress作为键
            var serverIp = this._serverAddress;
            var accountLockKey = accountName + serverIp;

            string containsKey = _accountLockTime.ContainsKey(accountId) ? accountId : accountLockKey;
            if (_accountLockTime.ContainsKey(containsKey))
            {
                //存在，获取时间
                var lockTime = _accountLockTime[containsKey];

                double totalSeconds;
                //获取当前时间
                DateTime dateTime = DateTime.Now;
                TimeSpan ts3 = new TimeSpan(dateTime.Ticks);

                //对比历史时间
                dateTime = DateTime.Parse(lockTime);
                ts3 = ts3.Subtract(new TimeSpan(dateTime.Ticks));

                totalSeconds = ts3.TotalSeconds;
                if (totalSeconds <= 600)
                {
                    //触发充值登陆按钮状态事件
                    AccountLockChanged?.Invoke(this, ((600 - totalSeconds)).ToString().Split('.')[0]);
                }
                else
                {
                    //移除过期
                    _accountLockTime.Remove(containsKey);
                }
            }

            // createNew records the lock under accountId rather than the name-plus-address key,
            // stamps it with the current time, and reports the full 600 seconds.
            if (createNew)
            {
                //新增登陆锁定
                string curtime = DateTime.Now.ToString();
                _accountLockTime.Add(accountId, curtime);

                //触发充值登陆按钮状态事件
                AccountLockChanged?.Invoke(this, "600");
            }


        }


        public void SetSeverAddress(string serverIp)
        {
            this._serverAddress = serverIp;
            if (serverIp == LocalIpHelper.GetLocalIP() || serverIp == "127.0.0.1")
            {
                AllInOneClientMode = AllInOneClientMode.Local;
            }
            else
            {
                AllInOneClientMode = AllInOneClientMode.Remote;
            }
        }
    }
}
