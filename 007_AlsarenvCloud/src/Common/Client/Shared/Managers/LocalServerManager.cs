/*
 * Starts and supervises a local server process and logs an administrator client into it. On
 * construction it checks for a running vCloud.Server.Core process and, if one exists, reports the
 * server as started. Otherwise a background task rewrites the server's Setting.conf to point its
 * storage and display servers at this machine, then launches the executable for the current OS.
 * AdminClient is created on first access by logging in at the address of the main client's leaf
 * channel, and it then reacts to terminal assignments for the current account. Dispose kills every
 * process named vCloud.Server.Core or mongod.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Helpers;
using Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers
{
    public class LocalServerManager : ILocalServerManager
    {
        private ProcessStartInfo _startInfo;
        private AdminClient _adminClient;
        /// <summary>
        /// The getter logs in on first use. If the login fails, the error is only logged and null
        /// is returned, so callers must handle null.
        /// </summary>
        public AdminClient AdminClient
        {
            get
            {
                //在set前尝试下再次获取
                if (_adminClient == null)
                {
                    LoginManagement();
                }
                return _adminClient;
            }
        }

        private IClientConfigurationManager _clientConfiguration;
        private ClientLeaf _clientleaf;
        public event EventHandler LocalServerStarted;

        /// <summary>
        /// Any platform reported as Unix, Mac included, uses the fixed shared path. Otherwise the
        /// executable is looked for under the application base directory.
        /// </summary>
        private bool _isUnixEnvironment = Environment.OSVersion.Platform == PlatformID.Unix;
        private string _zipOutPutPath = AppDomain.CurrentDomain.BaseDirectory + "/ZipOutPut";


        private string _unixRunablePath = "/Users/Shared/Alsaren.VCloud/PersonalFenritorDependencies/vCloud.Server.Core";
        private string _winRunablePath = AppDomain.CurrentDomain.BaseDirectory + "PersonalFenritorDependencies\\vCloud.Server.Core.exe";

        public LocalServerManager()
        {
            Intialize();
        }

        private void Intialize()
        {
            _clientConfiguration = AppManager.Instance.GetManager<IClientConfigurationManager>();
            CreateServer();
        }

        /// <summary>
        /// Only the already-running branch sets IsLocalServerStarted, which raises the
        /// configuration manager's ServerStarted; the launch branch raises only LocalServerStarted.
        /// The config rewrite finishes before the process starts, so the server reads the replaced
        /// addresses.
        /// </summary>
        private void CreateServer()
        {
            if (HasLocalServerInMemory())
            {
                LocalServerStarted?.Invoke(this, new EventArgs());
                _clientConfiguration.IsLocalServerStarted = true;
            }
            else
            {
                Task.Run(() =>
                {
                    ChangeServerConfigFiles();
                    ProcessServer();
                });
            }
        }

        private void ProcessServer()
        {
            // Redirecting standard streams requires UseShellExecute to be false, so on Unix the
            // shell is turned off and output is redirected. On Windows the shell is used with a
            // hidden window and no redirection.
            _startInfo = new ProcessStartInfo
            {
                FileName = _isUnixEnvironment ? _unixRunablePath : _winRunablePath,
                Arguments = "True",
                WindowStyle = ProcessWindowStyle.Hidden,
                RedirectStandardInput = _isUnixEnvironment,
                RedirectStandardOutput = _isUnixEnvironment,
                UseShellExecute = !_isUnixEnvironment
            };
            try
            {
                if (_isUnixEnvironment)
                {
                    //启动前杀死进程占用
                    this.Dispose();

                    //以unix方式创建进程
                    Process process = null;
                    using (process = Process.Start(_startInfo))
                    {
                        if (process != null)
                        {
                            LocalServerStarted?.Invoke(this, new EventArgs());
                            Logger.WriteLineInfo("Begin write serverInfo");
                            // ReadToEnd blocks until the server closes its output, normally when
                            // it exits. On Unix this task therefore stays busy for the server's
                            // lifetime, and the following log line appears only then.
                            Logger.WriteLineInfo(process.StandardOutput.ReadToEnd());
                        }
                    }
                }
                else
                {
                    Process.Start(_startInfo);
                    LocalServerStarted?.Invoke(this, new EventArgs());
                }
                Logger.WriteLineInfo("Local server started.");
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("Start local server process failed,error:{0}", e));
                // The exception is rethrown after logging. Because this runs inside Task.Run, it
                // lands on that task rather than reaching the constructor's caller.
                throw;
            }
        }


        /// <summary>
        /// Kills by process name, so it also ends instances this manager did not start.
        /// </summary>
        public void Dispose()
        {
            //Kill运行中的进程
            var processes = Process.GetProcessesByName("vCloud.Server.Core");
            foreach (var process in processes)
            {
                process.Kill();
            }
            //杀死独立的mongod
            var mongodProcess = Process.GetProcessesByName("mongod");
            foreach (var mongodP in mongodProcess)
            {
                mongodP.Kill();
            }
        }

        private bool HasLocalServerInMemory()
        {
            return Process.GetProcessesByName("vCloud.Server.Core").Length >= 1;
        }

        #region 本地服务器管理端登陆 账户分配给终端
        public void LoginManagement()
        {
            try
            {
                _clientleaf = AppManager.Instance.GetManager<IvCloudClientManager>().Leaf;
                LoginAdminAccount();
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("Admin login {0}", e));
            }
        }

        /// <summary>
        /// Disposes any earlier admin client and detaches the handler before creating a new one, so
        /// repeated logins leave a single subscription. The client connects to the same remote
        /// address and port as the main client's input channel, and IsInspectionVersion decides
        /// which account is used. If Login throws, the handler stays detached.
        /// </summary>
        private void LoginAdminAccount()
        {
            var manager = AppManager.Instance.GetManager<IvCloudClientManager>();
            if (_adminClient != null)
            {
                _adminClient.DisposeResources();
                manager.AssignTerminal.AssignTerminalChanged -= OnAssignTerminalChanged;
            }
            _adminClient = new AdminClient(new TcpCreator(_clientleaf.MainInputChannel.Remote.Address, _clientleaf.MainInputChannel.Remote.Port), 5);


            if (AppManager.Instance.GetManager<IClientConfigurationManager>().IsInspectionVersion)
            {
                _adminClient.Login("admin", "<admin-password>", LoginSource.PersonalComputer, true);
            }
            else
            {
                _adminClient.Login("PersonalFenritor", "<local-password>", LoginSource.PersonalComputer, true);
            }
            manager.AssignTerminal.AssignTerminalChanged += OnAssignTerminalChanged;
        }

        /// <summary>
        /// Only additions are handled. Every terminal known to the admin client is assigned to the
        /// current account, together with each terminal's organization id.
        /// </summary>
        private void OnAssignTerminalChanged(object sender, AssignTerminalChangedArgs e)
        {
            if (e.IsAdd)
            {
                string UserID = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail.Id;

                var terminaListIds = _adminClient.TerminalManager.FindAllTerminals().Select(c => c.Id);
                var orgTags = new List<string>();

                var terminaList = _adminClient.TerminalManager.FindAllTerminals();
                foreach (string device in terminaListIds)
                {
                    // The id comes from the same terminal list, so each entry in orgTags lines up
                    // with the terminal id at the same position.
                    orgTags.Add(terminaList.FirstOrDefault(c => c.Id == device).Organization.Id);
                }
                _adminClient.UserManager.AssignUserTerminals(UserID, orgTags, terminaListIds);
            }
        }
        #endregion

        #region StorageServer和DisplayServer是同一个框体，强制替换为本机地址

        /// <summary>
        /// Reads the host parts of DefaultStorageServer and DefaultDisplayServer, replaces their
        /// occurrences in the file text with this machine's IPv4 address, and writes the file back.
        /// If the file is missing, nothing changes.
        /// </summary>
        private void ChangeServerConfigFiles()
        {
            string serverFilePath;

            //本机为Window环境时(Windows_NT)
            serverFilePath = Environment.OSVersion.Platform == PlatformID.Unix
              ? @"/Users/Shared/Alsaren.VCloud/PersonalFenritorDependencies/Settings/Server/Setting.conf" : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"PersonalFenritorDependencies\Settings\Server\Setting.conf");

            if (File.Exists(serverFilePath))
            {
                string content = File.ReadAllText(serverFilePath);

                //读取配置中的defaultstorageserver 和defaultdisplayserver
                var defaultStorageServerIp = GetValueFromServerSetting("DefaultStorageServer");
                var displayServerIp = GetValueFromServerSetting("DefaultDisplayServer");
                //获取本机ipv4
                var ipv4Str = LocalIpHelper.GetLocalIP();
                if (ipv4Str != defaultStorageServerIp || ipv4Str != displayServerIp)
                {
                    //若具有默认值（192.168.10.2）则替换为本机
                    if (content.Contains(defaultStorageServerIp) || content.Contains(displayServerIp))
                    {
                        content = Regex.Replace(content, defaultStorageServerIp, ipv4Str);
                        content = Regex.Replace(content, displayServerIp, ipv4Str);
                        File.WriteAllText(serverFilePath, content);
                    }
                }
            }
        }

        private string GetValueFromServerSetting(string key)
        {
            //本机为Window环境时(Windows_NT)
            var serverFilePath = Environment.OSVersion.Platform == PlatformID.Unix
                          ? @"/Users/Shared/Alsaren.VCloud/PersonalFenritorDependencies/Settings/Server/Setting.conf" : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"PersonalFenritorDependencies\Settings\Server\Setting.conf");

            using (StreamReader file = File.OpenText(serverFilePath))
            using (Newtonsoft.Json.JsonTextReader reader = new Newtonsoft.Json.JsonTextReader(file))
            {
                JObject jsonObject = (JObject)JToken.ReadFrom(reader);
                var str = jsonObject["Remedical"][key].ToString().Split(':')[0];
                return str;
            }
        }

        #endregion
    }
}
