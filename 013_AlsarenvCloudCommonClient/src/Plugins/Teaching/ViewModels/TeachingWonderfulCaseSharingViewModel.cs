/*
 * Teaching tab that hosts a wonderful-case list page and an upload command. The constructor
 * creates the list view model and builds its web address at once. Uploading opens video management
 * through the client manager, and any exception there is shown as a hint message instead of being
 * thrown on.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class TeachingWonderfulCaseSharingViewModel : AbstractTeachingTabItemViewModel
    {
        public WonderfulCaseListViewModel WonderfulCaseListViewModel { get; }
        public ButtonCommand RefreshCommand { get; }
        public ButtonCommand UploadCaseCommand { get; }
        private readonly IvCloudClientManager vCloudClientManager;
        public TeachingWonderfulCaseSharingViewModel(string actionDescription) : base(actionDescription)
        {
            this.vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            UploadCaseCommand = new ButtonCommand(OnUploadCaseCommand);
            WonderfulCaseListViewModel = new WonderfulCaseListViewModel(false);
            // SetUrl runs with its default argument, so the address carries c=2 whatever was
            // passed to the list view model's constructor.
            WonderfulCaseListViewModel.SetUrl();
        }
        private void OnUploadCaseCommand(object obj)
        {
            try
            {
                vCloudClientManager.RunVideoManagement(true, false);
            }
            catch (Exception)
            {
                UIManager.ShowHintMessage("打开上传病例界面失败");
            }
        }
    }
}
