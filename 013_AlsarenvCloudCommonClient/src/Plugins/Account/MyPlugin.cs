/*
 * Sets up the account page plugin as a reserved plugin whose view model is a MyPageViewModel
 * described by the plugin type; Reset blanks the avatar names shown on it.
 */
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Account
{
    /// <summary>
    /// account plugin class
    /// </summary>
    internal sealed class MyPlugin : ClientPlugin
    {
        public MyPlugin() : base(PluginType.My)
        {
            Reserved = true;
            ViewModel = new MyPageViewModel { Description = Type.ToString() };
        }

        public void Reset()
        {
            // If ViewModel has been replaced by another type, the cast yields null and Reset does
            // nothing.
            var myPageViewModel = ViewModel as MyPageViewModel;
            if (myPageViewModel != null) // myplugin page
            {
                myPageViewModel.AvatarInfo.Name =  string.Empty;
                myPageViewModel.AvatarInfo.NickName = string.Empty;
                myPageViewModel.AvatarInfo.FullName =  string.Empty;
            }
        }
    }
}
