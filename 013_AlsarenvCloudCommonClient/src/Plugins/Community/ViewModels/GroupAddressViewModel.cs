/*
 * Wraps a LocalGroupAddress as an address entry that shows the default group avatar and the
 * group's name. Touching it opens a GroupInfoPageViewModel for the group.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class GroupAddressViewModel : AddressViewModelBase<LocalGroupAddress>
    {
        public GroupAddressViewModel(LocalGroupAddress groupAddress, Func<bool> checkFunc = null)
            : base(groupAddress, checkFunc)
        {
            this.Icon = LoadImageHelper.LoadDefaultGroupAvatar();
            this.DisplayName = groupAddress.Name;
        }
        protected override async void OnTouchCommandExecute(object obj)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            var viewModel = new GroupInfoPageViewModel(this.Id, this.Name);

            await uiManager.ShowPageAsync<IGroupInfoPageViewModel>(viewModel);
            // Loading starts only after ShowPageAsync completes, so the page appears first and
            // fills in its members and detail afterwards.
            await viewModel.InitDatasAsync();
        }
    }
}
