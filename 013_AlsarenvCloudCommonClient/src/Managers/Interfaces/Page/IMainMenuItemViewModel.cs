/*
 * Contract for one main-menu entry's page model: an image as raw bytes, a command that runs on
 * click, and the plugin kind the entry belongs to.
 */
using System.Windows.Input;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Page
{
    /// <summary>
    /// 主菜单中的菜单项ViewModel
    /// </summary>
    public interface IMainMenuItemViewModel : IPageViewModel
    {
        #region 接口成员
        /// <summary>
        /// 图片来源
        /// </summary>
        byte[] ImageSource { get; }

        /// <summary>
        /// 点击命令
        /// </summary>
        ICommand ClickCommand { get; }
        /// <summary>
        /// Plugin kind tied to this menu entry.
        /// </summary>
        PluginType PluginType { get; }
        #endregion
    }
}
