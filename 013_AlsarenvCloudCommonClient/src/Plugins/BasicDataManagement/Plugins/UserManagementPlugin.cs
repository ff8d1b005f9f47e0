/*
 * Client plugin for the UserManagement type. It is marked Reserved, and its constructor creates
 * the UserManagementViewModel that lists and edits users.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Plugins
{
    public class UserManagementPlugin : ClientPlugin
    {
        #region Public Constructors

        public UserManagementPlugin() : base(Managers.PluginType.UserManagement)
        {
            Reserved = true;
            ViewModel = new UserManagementViewModel();
        }
        #endregion Public Constructors
    }
}
