/*
 * Decides whether the first-run terminal guide is shown and, on request, assigns a demo terminal
 * to the account. Both steps read the default server's name from the server config captured at
 * construction. A fixed name prefix, or a string parameter named after the server plus "Demo",
 * marks a server as guide-capable. NeedShowGuide combines that with the account having no
 * terminals and the IgnoreGuide flag. AddDemoTerminal turns the matching parameter, or a built-in
 * value for another prefix, into an id and password and passes them to the account manager.
 */
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Guide;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Guide
{
    public class TerminalGuideManager : ClientManager, ITerminalGuideManager        
    {
        private readonly IPlatformManager _platformManager;
        private readonly IAccountManager _accountManager;
        private readonly ISystemManager _systemManager;
        private ServerAddressConfig _addressConfig;

        public TerminalGuideConfig GuideConfig { get; set; }

        /// <summary>
        /// Resolves its collaborators from AppManager, so those managers must be registered before
        /// this one is created; the server config is read once here and not refreshed afterwards.
        /// </summary>
        public TerminalGuideManager()
        {
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _addressConfig = _systemManager.ServerConfig;
            GuideConfig = new TerminalGuideConfig(_platformManager.LoginSource);
        }

        public bool NeedShowGuide()
        {
            var ignoreGuide = false;
            // A missing IgnoreGuide parameter leaves ignoreGuide false, so the guide is not
            // suppressed.
            if (_systemManager.GetParameter<BoolParameter>("IgnoreGuide") != null)
            {
               ignoreGuide= _systemManager.GetParameter<BoolParameter>("IgnoreGuide").Value;
            }
            var isServerShowGuide = IsServerShowGuide();
            // Example: a guide-capable server, zero terminals and no IgnoreGuide gives true; one
            // existing terminal gives false.
            var isShowGuide = isServerShowGuide && _accountManager.Terminals.Count == 0 && !ignoreGuide;
            return isShowGuide;
        }

        public async Task<AssignResult> AddDemoTerminal()
        {
            var serverName = _addressConfig.DedaultServerUrl.ServerName;
            var terminalInfo = string.Empty;
            if (serverName.StartsWith("rd.demo-server.example"))
            {
                terminalInfo = "<demo-terminal-id>:<demo-terminal-password>";
            }
            else
            {
                // The parameter key is the server name with "Demo" appended, e.g. server name
                // "abc" looks up "abcDemo".
                var demoParameter = _systemManager.GetParameter<StringParameter>(serverName+"Demo");
                if (demoParameter != null)
                {
                    terminalInfo = demoParameter.Value;
                }
            }

            if (string.IsNullOrEmpty(terminalInfo))
            {
                return AssignResult.Fail;
            }

            // Expects exactly one colon, with the id before it and the password after it; a value
            // with no colon or with extra colons gives a part count other than two and returns
            // Fail.
            var terminalInfos = terminalInfo.Split(':');
            if (terminalInfos.Length != 2)
            {
                return AssignResult.Fail;
            }

            await _accountManager.IsTerminalExistingAsync(terminalInfos[0]);
            var result = await _accountManager.AssignTerminalAsync(terminalInfos[0], terminalInfos[1]);
            return result;
        }

        /// <summary>
        /// Returns true when the parameter merely exists, even with an empty value, in which case
        /// AddDemoTerminal still returns Fail.
        /// </summary>
        private bool IsServerShowGuide()
        {
            var serverName = _addressConfig.DedaultServerUrl.ServerName;
            if (serverName.StartsWith("guide-server.example"))
            {
                return true;
            }

            var demoParameter = _systemManager.GetParameter<StringParameter>(serverName + "Demo");
            if (demoParameter != null)
            {
                return true;
            }

            return false;
        }
    }
}
