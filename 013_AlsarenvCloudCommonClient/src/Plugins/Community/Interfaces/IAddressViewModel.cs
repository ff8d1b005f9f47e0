/*
 * Selectable address entry for a user picker: it exposes an icon, names and an id, commands to
 * check and uncheck it, and flags for added and grouped state.
 */
using System.Windows.Input;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces
{
    public interface IAddressViewModel
    {
        /// <summary>
        /// 用户头像
        /// </summary>
        byte[] Icon { get; }

        /// <summary>
        /// 账户显示名
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// 用户编号
        /// </summary>
        string Id { get; }

        /// <summary>
        /// 账户名称
        /// </summary>
        string Name { get; }

        /// <summary>
        /// 是否选中
        /// </summary>
        bool Checked { get; }

        ICommand CheckedCommand { get; }

        ICommand UnCheckedCommand { get; }

        /// <summary>
        /// Settable by callers, unlike the read-only Checked flag.
        /// </summary>
        bool HasBeenAdded { get; set; }

        /// <summary>
        /// Returns the underlying address object that this entry shows.
        /// </summary>
        IAddress GetAddress();
        bool HasGroup { get; set; }
    }
}
