using System;
using System.Reflection;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    public class AboutViewModel : SettingOptionGroupViewModel
    {
        #region Property
        public string Version { get; }
        public string License { get; }
        public string Contact { get; }
        public string Copyright { get; }
        public bool IsCloudVersion { get; private set; }

        public ButtonCommand CheckNewVersionCommand { get; }
        #endregion

        #region constructor
        public AboutViewModel(ISystemManager systemManager)
        {
            var configurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            Version = configurationManager == null || !configurationManager.IsAllInOneVersion
                ? Assembly.GetExecutingAssembly().GetName().Version.ToString()
                : "1.0.0.0";
            License = systemManager.GetValue(nameof(License), (string)null);
            Contact = systemManager.GetValue(nameof(Contact), (string)null);
            Copyright = systemManager.GetValue(nameof(Copyright), (string)null);
            CheckNewVersionCommand = new ButtonCommand(ExecuteAction, "CheckNewVersion");

            var configuration = AppManager.Instance.GetManager<IClientConfigurationManager>();
            // True only for a cloud version that is not also a cart-system version.
            IsCloudVersion = !configuration.IsCartSystemVersion && configuration.IsCloudVersion;
        }

        #endregion

        #region private method
        /// <summary>
        /// Resolves the client manager on each run and asks its Upgrader to begin the check,
        /// passing true.
        /// </summary>
        private void ExecuteAction(object obj)
        {
            var manager = AppManager.Instance.GetManager<IvCloudClientManager>();
            manager.Upgrader.StartCheckNewVersion(true);
        }
        #endregion
    }
}
