/*
 * Defines the client plugin of type My, which is always reserved and owns a MyPageViewModel whose
 * description is the plugin type's name; Reset clears the avatar's name fields.
 */
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Account
{
    internal sealed class MyPlugin : ClientPlugin
    {
        public MyPlugin() : base(PluginType.My)
        {
            Reserved = true;
            ViewModel = new MyPageViewModel { Description = Type.ToString() };
        }

        public void Reset()
        {
            // Reset only acts when the view model is still a MyPageViewModel; otherwise it does
            // nothing.
            if (ViewModel is MyPageViewModel tmp)
            {
                tmp.AvatarInfo.Name = string.Empty;
                tmp.AvatarInfo.NickName = string.Empty;
                tmp.AvatarInfo.FullName = string.Empty;
            }
        }
    }
}
