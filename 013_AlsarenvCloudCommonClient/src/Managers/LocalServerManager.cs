/*
 * Starts a local server process, unless one is already running, and logs an admin client into the
 * server the client is connected to. At construction the manager first rewrites the server's
 * setting file so that its default storage and display server hosts become the local IP, then
 * launches the server executable on a thread-pool task. On Unix it kills old server and mongod
 * processes before launching and logs the server's standard output. LoginManagement, also run
 * lazily by the AdminClient getter, needs the IvCloudClientManager's Leaf; after login, each added
 * terminal assignment assigns every terminal to the current account.
 */
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Network.Leaf;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using System.IO;
using Alsaren.IUS.Common.Log;
using System.Text.RegularExpressions;
using Alsaren.vCloud.Common.Client.Helpers;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace Alsaren.vCloud.Common.Client.Managers
{
    /// <summary>
    /// Immutable pair of a spend time and a server URL, set only through the constructor.
    /// </summary>
    class ConnectServerResult
    {
        public int SpendTime { get; private set; }
        public string ServerUrl { get; private set; }
        public ConnectServerResult(int spendTime, string serverUrl)
        {
            this.SpendTime = spendTime;
            this.ServerUrl = serverUrl;
        }
    }
    public class LocalServerManager : ILocalServerManager
    {
        /// <summary>
        /// Evaluated once per instance; it picks the executable path and whether stdio is
        /// redirected or the shell is used.
        /// </summary>
        private bool _isUnixEnvironment = Environment.OSVersion.Platform == PlatformID.Unix;
        private string _zipOutPutPath = AppDomain.CurrentDomain.BaseDirectory + "/ZipOutPut";

        private string _unixRunablePath = "/Users/Shared/Alsaren.VCloud/PersonalFenritorDependencies/vCloud.Server.Core";
        private string _winRunablePath = AppDomain.CurrentDomain.BaseDirectory + "PersonalFenritorDependencies\\vCloud.Server.Core.exe";
        private ProcessStartInfo _startInfo;
        private AdminClient _adminClient;
        private IClientConfigurationManager _clientConfiguration;
        private ClientLeaf _clientleaf;
        public event EventHandler LocalServerStarted;
        public LocalServerManager()
        {
            this.Intialize();
        }
        private void Intialize()
        {
            // Must be fetched before CreateServer, because the already-running branch sets
            // IsLocalServerStarted on it.
            _clientConfiguration = AppManager.Instance.GetManager<IClientConfigurationManager>();
            this.CreateServer();
        }
        private void CreateServer()
        {
            // A running process named vCloud.Server.Core is reused: nothing is launched or
            // rewritten. In this file this is the only branch that sets IsLocalServerStarted.
            if (this.HasLocalServerInMemory())
            {
                LocalServerStarted?.Invoke(this, new EventArgs());
                this._clientConfiguration.IsLocalServerStarted = true;
                return;
            }
            // Runs on the thread pool so the constructor returns at once. Settings are rewritten
            // before launch so the new server reads them. The task is not kept, so an exception
            // rethrown by ProcessServer does not reach the caller.
            Task.Run(() =>
            {
                this.ChangeServerConfigFiles();
                this.ProcessServer();
            });
        }

        private void ProcessServer()
        {
            // Redirecting stdin and stdout requires UseShellExecute to be false, so both flags
            // follow the platform together.
            this._startInfo = new ProcessStartInfo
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
                    // Kills every server and mongod process by name before starting a fresh one.
                    this.Dispose();
                    Process serverProcess = null;
                    using (serverProcess = Process.Start(_startInfo))
                    {
                        if (serverProcess != null)
                        {
                            LocalServerStarted?.Invoke(this, new EventArgs());
                            Logger.WriteLineInfo("Begin write serverInfo");
                            // ReadToEnd blocks until the server closes its output, so the whole
                            // output is logged at once and this task stays busy until then.
                            Logger.WriteLineInfo(serverProcess.StandardOutput.ReadToEnd());
                        }
                    }
                }
                else
                {
                    // The process handle is not kept, and the event fires as soon as Start
                    // returns, not when the server is ready.
                    Process.Start(_startInfo);
                    LocalServerStarted?.Invoke(this, new EventArgs());
                }
                Logger.WriteLineInfo("Local server started.");
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Start local server process failed,error:{e}");
                throw;
            }
        }
        public void Dispose()
        {
            try
            {
                // Matches by name, so it also kills instances this manager did not start. The
                // first failing Kill ends both loops, and the error is only logged.
                foreach (Process p in Process.GetProcessesByName("vCloud.Server.Core"))
                {
                    p.Kill();
                }
                foreach (Process p in Process.GetProcessesByName("mongod"))
                {
                    p.Kill();
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Can not kill server process correctly {e}");
            }
        }
        private bool HasLocalServerInMemory()
        {
            return Process.GetProcessesByName("vCloud.Server.Core").Length >= 1;
        }
        /// <summary>
        /// Errors are logged and swallowed, so _adminClient can still be null afterwards.
        /// </summary>
        public void LoginManagement()
        {
            try
            {
                this._clientleaf = AppManager.Instance.GetManager<IvCloudClientManager>().Leaf;
                this.LoginAdminAccount();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Admin login {e}");
            }
        }

        /// <summary>
        /// The first read triggers a blocking login; a failed login makes the getter return null.
        /// </summary>
        public AdminClient AdminClient
        {
            get
            {
                if (_adminClient == null)
                    this.LoginManagement();
                return _adminClient;
            }
        }
        private void LoginAdminAccount()
        {
            var ivccm = AppManager.Instance.GetManager<IvCloudClientManager>();
            // On re-login the previous client is released and the handler detached, so the handler
            // stays subscribed exactly once.
            if (this._adminClient != null)
            {
                _adminClient.DisposeResources();
                ivccm.AssignTerminal.AssignTerminalChanged -= OnAssignTerminalChanged;
            }
            // Connects to the same remote address and port as the leaf's main input channel.
            this._adminClient = new AdminClient(new TcpCreator(this._clientleaf.MainInputChannel.Remote.Address.ToString(), this._clientleaf.MainInputChannel.Remote.Port), 5);
            // The inspection version logs in as admin; otherwise it uses the PersonalFenritor
            // account.
            if (AppManager.Instance.GetManager<IClientConfigurationManager>().IsInspectionVersion)
            {
                this._adminClient.Login("admin", "<ADMIN_PASSWORD>", Protocol.Infrastructures.LoginSource.Management, true);
            }
            else
            {
                this._adminClient.Login("PersonalFenritor", "<PERSONAL_ACCOUNT_PASSWORD>", Protocol.Infrastructures.LoginSource.Management, true);
            }
            ivccm.AssignTerminal.AssignTerminalChanged += OnAssignTerminalChanged;
        }

        /// <summary>
        /// Only additions are handled; every known terminal is assigned to the current account's
        /// user, together with each terminal's organization id.
        /// </summary>
        private void OnAssignTerminalChanged(object sender, Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal.AssignTerminalChangedArgs e)
        {
            if (e.IsAdd)
            {
                string userId = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail.Id;
                // This is a deferred query, so enumerating it in the loop below calls
                // FindAllTerminals again.
                var enumOfDevices = this._adminClient.TerminalManager.FindAllTerminals().Select(c => c.Id);
                var orgIds = new List<string>();
                var devices = this._adminClient.TerminalManager.FindAllTerminals();
                foreach (var device in enumOfDevices)
                {
                    // Builds orgIds in the same order as the ids; terminals A in org1 and B in
                    // org2 give ids [A, B] and orgIds [org1, org2].
                    orgIds.Add(devices.FirstOrDefault(c => c.Id == device).Organization.Id);
                }
                this._adminClient.UserManager.AssignUserTerminals(userId, orgIds, enumOfDevices);
            }
        }

        private void ChangeServerConfigFiles()
        {
            // Same path as the one read by GetValueFromServerSetting.
            var settingFile = Environment.OSVersion.Platform == PlatformID.Unix ? 
                $"/Users/Shared/Alsaren.VCloud/PersonalFenritorDependencies/Settings/Server/Setting.conf" : 
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"PersonalFenritorDependencies\\Settings\\Server\\Setting.conf");
            if (File.Exists(settingFile))
            {
                var txt = File.ReadAllText(settingFile);
                var storageIp = this.GetValueFromServerSetting("DefaultStorageServer");
                var displayIp = this.GetValueFromServerSetting("DefaultDisplayServer");
                var localIp = LocalIpHelper.GetLocalIP();
                if (localIp != storageIp || localIp != displayIp)
                {
                    if (txt.Contains(storageIp) || txt.Contains(displayIp))
                    {
                        txt = Regex.Replace(txt, storageIp, localIp);
                        txt = Regex.Replace(txt, displayIp, localIp);
                        File.WriteAllText(settingFile, txt);
                    }
                }
            }
        }

        private string GetValueFromServerSetting(string key)
        {
            using (StreamReader file = File.OpenText(Environment.OSVersion.Platform == PlatformID.Unix ?
                $"/Users/Shared/Alsaren.VCloud/PersonalFenritorDependencies/Settings/Server/Setting.conf" :
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"PersonalFenritorDependencies\\Settings\\Server\\Setting.conf")))
            using (JsonTextReader reader2 = new JsonTextReader(file))
            {
                var obj = (JObject)JToken.ReadFrom(reader2);
                var url = obj["Remedical"][key].ToString().Split(':');
                return url[0];
            }
        }
    }
}
