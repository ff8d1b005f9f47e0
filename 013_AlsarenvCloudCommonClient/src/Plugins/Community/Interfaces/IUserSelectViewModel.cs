using System.Collections.ObjectModel;
using System.Windows.Input;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces
{
    /// <summary>
    /// User picker with search. CheckedAddresses holds the entries chosen from Addresses;
    /// IsDeleteStatus and IsAddGroupMember switch the picker between removing members and inviting
    /// new ones.
    /// </summary>
    public interface IUserSelectViewModel : ISearchViewModel
    {
        #region 接口成员
        /// <summary>
        /// 第一行的描述
        /// </summary>
        string HeaderDescription { get; }

        /// <summary>
        /// 确认命令
        /// </summary>
        ICommand ConfirmCommand { get; }

        /// <summary>
        /// 地址集合
        /// </summary>
        ObservableCollection<IAddressViewModel> Addresses { get; }

        /// <summary>
        /// 选中的地址集合
        /// </summary>
        ObservableCollection<IAddressViewModel> CheckedAddresses { get; }

        /// <summary>
        /// 已选者存放描述
        /// </summary>
        string SelectedAddressDescription { get; }

        /// <summary>
        /// 是否为删除状态
        /// </summary>
        bool IsDeleteStatus { get; set; }

        /// <summary>
        /// 是否为邀请新成员
        /// </summary>
        bool IsAddGroupMember { get; set; }
        #endregion
    }
}
