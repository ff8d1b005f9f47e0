/*
 * View model for a slidable grid of group members. It raises one change event for member view
 * models and a separate one for member button view models, and its data is loaded through
 * InitDatas.
 */
using System;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface ISlidableGridViewModel
    {
        event EventHandler<GroupMemberChangedArgs<GroupMemberViewModel>> GroupMemberViewModelChanged;

        event EventHandler<GroupMemberChangedArgs<GroupMemberButtonViewModel>> GroupMemberButtonViewModelChanged;

        /// <summary>
        /// 初始化数据的方法
        /// </summary>
        void InitDatas();
    }
}
