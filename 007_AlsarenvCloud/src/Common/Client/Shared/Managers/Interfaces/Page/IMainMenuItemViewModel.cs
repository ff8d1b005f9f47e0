/*
 * Main menu entry view model: a click command, image bytes, and the plugin type it stands for.
 */
using System.Windows.Input;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Page
{
    public interface IMainMenuItemViewModel : IPageViewModel
    {
        ICommand ClickCommand { get; }
        byte[] ImageSource { get; }
        PluginType PluginType { get; }
    }
}
