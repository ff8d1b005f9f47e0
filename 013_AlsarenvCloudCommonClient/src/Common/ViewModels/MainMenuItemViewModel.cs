using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels
{
    /// <summary>
    /// An entry of the main menu: its plugin type, icon and the click command, which runs
    /// OnClickMenuItem of the plugin's view model.
    /// </summary>
    public abstract class MainMenuItemViewModel : BasePageViewModel, IMainMenuItemViewModel
    {
        public byte[] ImageSource { get; protected set; }

        public ICommand ClickCommand { get; }

        public PluginType PluginType { get; protected set; }

        protected MainMenuItemViewModel()
        {
            ClickCommand = new ButtonCommand(OnClickMenuItem);
        }

        protected virtual void OnClickMenuItem(object o)
        {
        }
    }
}
