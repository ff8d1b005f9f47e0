/*
 * Represents one group in a group list: display name, its pinyin form, the default group avatar, a
 * tap command and asynchronous deletion. Tapping shows a GroupInfoPageViewModel and then loads it
 * with InitDatasAsync. Deleting fetches the group detail, dismisses the group when the current
 * account created it and otherwise exits it, raising HandleDeleteGroup with true before and false
 * after.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.Utilities;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class GroupListCellViewModel : DeletedViewModel
    {
        private readonly IGroupManager _groupManager;
        private readonly IUIManager _uiManager;
        public LocalGroupAddress GroupAddress { get; }
        public string Name => this.GroupAddress.DisplayName;

        public string Id => this.GroupAddress.Id;

        public byte[] Avatar => LoadImageHelper.LoadDefaultGroupAvatar();

        public string DisplayPinYinName => PinYinConverter.Get(this.GroupAddress.DisplayName);

        public ICommand TappedCommand { get; }

        /// <summary>
        /// Raised with true when deletion starts and with false when it ends, including when it
        /// fails.
        /// </summary>
        public event EventHandler<bool> HandleDeleteGroup;

        public GroupListCellViewModel(LocalGroupAddress address, Action beginAction, Action endAction) : base(beginAction, endAction)
        {
            this.GroupAddress = address;
            _groupManager = AppManager.Instance.GetManager<IGroupManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            this.TappedCommand = new RelayCommand(this.OnTappedCommand);
            this.IsAsyncDelete = true;

        }

        private async void OnTappedCommand()
        {
            var viewModel = new GroupInfoPageViewModel(this.GroupAddress.Id, this.GroupAddress.DisplayName);
            await _uiManager.ShowPageAsync<IGroupInfoPageViewModel>(viewModel, false, false);
            // The page is shown before its data loads, so it fills in after it appears.
            await viewModel.InitDatasAsync();
        }

        protected override async Task ExecuteDeleteAsync()
        {
            try
            {
                var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
                this.OnHandleDeleteGroup(true);
                // A null detail falls through to leaving the group instead of dismissing it.
                GroupDetail groupDetail = await _groupManager.GetGroupDetailAsync(this.GroupAddress.Id);
                if (groupDetail != null && groupDetail.Creator.Id == localDataManager.AccountId)
                {
                    await _groupManager.DismissGroupAsync(this.GroupAddress.Id);
                }
                else
                {
                    await _groupManager.ExitGroupAsync(this.GroupAddress.Id);
                }
            }
            finally
            {
                // Sits in finally so the false notification goes out even when a manager call
                // throws; the exception still reaches the caller.
                this.OnHandleDeleteGroup(false);
            }

        }

        private void OnHandleDeleteGroup(bool status)
        {
            this.HandleDeleteGroup?.Invoke(this, status);
        }
    }
}
