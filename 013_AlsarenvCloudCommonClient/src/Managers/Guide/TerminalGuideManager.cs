/*
 * Decides whether the client should show its first-run terminal guide, and assigns a demo terminal
 * to the current account. The constructor gets the account, system, platform and server-config
 * managers from the shared AppManager and keeps the server address config. NeedShowGuide and
 * AddDemoTerminal both read the default server name from that config. A fixed server-name prefix,
 * or a "<serverName>Demo" system parameter, turns on the guide and supplies the demo terminal's
 * credentials.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Guide;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Guide
{
    public class TerminalGuideManager : ClientManager, ITerminalGuideManager
    {
        private readonly IPlatformManager _platformManager;

        private readonly IAccountManager _accountManager;
        private readonly ISystemManager _systemManager;
        private readonly IClientServerConfigManager _serverManager;

        private Interfaces.Data.ServerAddressConfig _addressConfig; 

        public TerminalGuideConfig GuideConfig { get; set; }

        public TerminalGuideManager()
        {
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _serverManager = AppManager.Instance.GetManager<IClientServerConfigManager>();

            _addressConfig = _serverManager.ServerConfig;
            GuideConfig = new TerminalGuideConfig(_platformManager.LoginSource);
        }

        public bool NeedShowGuide()
        {
            var ignoreGuide = false;

            // A missing "IgnoreGuide" parameter counts as false, so the guide is not suppressed.
            if (_systemManager.GetParameter<BoolParameter>("IgnoreGuide") != null)
                ignoreGuide = _systemManager.GetParameter<BoolParameter>("IgnoreGuide").Value;

            // The guide shows only when the server enables it, the account has no terminals and it
            // is not ignored, so assigning any terminal stops it.
            return IsServerShowGuide()&& _accountManager.Terminals.Count == 0 && !ignoreGuide;
        }

        public async Task<AssignResult> AddDemoTerminal()
        {
            var serverName = _addressConfig.DedaultServerUrl.ServerName;
            string terminalStr = string.Empty;

            // One fixed server prefix uses a built-in credential pair; any other server reads them
            // from "<serverName>Demo", e.g. server "abc" reads parameter "abcDemo".
            if (serverName.StartsWith("rd.demo-server.example"))
            {
                terminalStr = "DEMO_TERMINAL_ID:DEMO_TERMINAL_PASSWORD";
            }
            else
            {
                StringParameter demoParameter = _systemManager.GetParameter<StringParameter>(serverName + "Demo");
                if (demoParameter != null)
                {
                    terminalStr = demoParameter.Value;
                }
            }

            if (string.IsNullOrEmpty(terminalStr))
                return AssignResult.FAIL;

            // The value must be exactly "id:password"; "a:b:c" splits into three parts and fails.
            string[] terminalInfos = terminalStr.Split(':');
            if (terminalInfos.Length != 2)
                return AssignResult.FAIL;

            await _accountManager.IsTerminalExistingAsync(terminalInfos[0]);
            return await _accountManager.AssignTerminalAsync(terminalInfos[0], terminalInfos[1]);
        }

        private bool IsServerShowGuide()
        {
            var serverName = _addressConfig.DedaultServerUrl.ServerName;
            if (serverName.StartsWith("guide-server.example"))
            {
                return true;
            }
            // Any "<serverName>Demo" parameter turns on the guide, even one whose empty value
            // makes AddDemoTerminal return FAIL.
            if (_systemManager.GetParameter<StringParameter>(serverName + "Demo") != null)
            {
                return true;
            }
            return false;
        }
    }
}
