/*
 * Main-menu entry for the shared best-case plugin. Clicking it calls SetUrl(true) on its
 * WonderfulCaseListViewModel and opens the case list page. Its upload command launches video
 * management through the vCloud client manager. Both managers are resolved once in the constructor
 * from AppManager.Instance.
 */
using System;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.BastCase;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.BastCase
{
    public class OverseasWonderfulCaseListViewModel : MainMenuItemViewModel, IOverseasWonderfulCaseListViewModel
    {
        public WonderfulCaseListViewModel WonderfulCaseListViewModel { get; }

        private IvCloudClientManager vCloudClientManager = null;
        private readonly IUIManager _uiManager = null;
        public ButtonCommand UploadCaseCommand { get; }

        public OverseasWonderfulCaseListViewModel()
        {
            PluginType = PluginType.ShareBestCase;
            vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            UploadCaseCommand = new ButtonCommand(this.OnUploadCaseCommand);
            // Created with true; OnClickMenuItem also passes true to SetUrl before each display.
            WonderfulCaseListViewModel = new WonderfulCaseListViewModel(true);
        }

        private void OnUploadCaseCommand(object obj)
        {
            try
            {
              
                // An exception while launching is caught and shown as a hint instead of being
                // propagated.
                this.vCloudClientManager.RunVideoManagement(true, true);
            }
            catch (Exception)
            {
                this._uiManager.ShowHintMessage("打开上传病例界面失败");
            }
        }
   
        /// <summary>
        /// Runs as async void, so failures in SetUrl or page display are only logged and are never
        /// shown to the user.
        /// </summary>
        protected async override void OnClickMenuItem(object o)
        {
            try
            {
                this.WonderfulCaseListViewModel.SetUrl(true);
                await this._uiManager.ShowPageAsync<IWonderfulCaseListViewModel>(this, true, true);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Show teaching page ex :{ex}");
            }
        }
    }
}
