/*
 * Client plugin for the DeviceManagement type. It is marked Reserved and gets a new
 * DeviceManagementViewModel as its view model at construction.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Plugins
{
    public class DeviceManagementPlugin : ClientPlugin
    {
        #region Public Constructors

        public DeviceManagementPlugin() : base(Managers.PluginType.DeviceManagement)
        {
            Reserved = true;
            ViewModel = new DeviceManagementViewModel();
        }

        #endregion Public Constructors
    }
}
