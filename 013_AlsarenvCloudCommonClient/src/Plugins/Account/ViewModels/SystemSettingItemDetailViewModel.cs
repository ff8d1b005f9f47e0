using System;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    /// <summary>
    /// An entry of the settings page (SystemSettingPageViewModel builds the entries by
    /// key): it shows the translated key and, when tapped, opens the page of the key, clears the cache or logs off.
    /// </summary>
    public class SystemSettingItemDetailViewModel : ItemDetailBaseViewModel
    {
        /// <summary>Raised with true while a long action (logging off) runs and false when it ends.</summary>
        public event EventHandler<bool> StatusChangeEvent;

        public string DisplayContent => Key.Translate();

        /// <summary>Whether the entry leads to another page (the page shows an arrow).</summary>
        public bool HasNextPage { get; }

        public SystemSettingItemDetailViewModel(string key, bool hasNextPage = false) : base(key)
        {
            HasNextPage = hasNextPage;
        }

        protected override async void OnNavigateCommandExecute(object obj)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            try
            {
                switch (Key)
                {
                    case "AlterPassword":
                        await uiManager.ShowPageAsync<IAlterPasswordPageViewModel>(new AlterPasswordViewModel(), false, true);
                        break;
                    case "Server":
                        await uiManager.ShowPageAsync<IServerSettingPageViewModel>(new ServerSettingPageViewModel(true), false, true);
                        break;
                    case "AfterSales":
                        var afterSales = new AfterSalesPageViewModel();
                        await uiManager.ShowPageAsync<IAfterSalesPageViewModel>(afterSales, false, true);
                        await afterSales.Initialize();
                        break;
                    case "ClearCache":
                        ClearCacheHelper.ClearCache();
                        uiManager.ShowHintMessage("ClearCacheSuccess");
                        break;
                    case "Quit":
                        StatusChangeEvent?.Invoke(this, true);
                        try
                        {
                            await AppManager.Instance.GetManager<ILoginManager>().LogOffAsync();
                        }
                        finally
                        {
                            StatusChangeEvent?.Invoke(this, false);
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Setting item {Key} failed: {e}");
            }
        }
    }

    /// <summary>The settings entry that looks for a newer version of the app.</summary>
    public class CheckNewVersionItemVewiModel : SystemSettingItemDetailViewModel
    {
        public CheckNewVersionItemVewiModel(string key) : base(key)
        {
        }

        // Under the "getting new version info" pop-up, which the answer's handler closes.
        protected override void OnNavigateCommandExecute(object obj)
        {
            AppManager.Instance.GetManager<IPlatformManager>().MainDispatcher.CheckUpgrade(
                () => AppManager.Instance.GetManager<IvCloudClientManager>().Upgrader.StartCheckNewVersion(true));
        }
    }

    /// <summary>The settings entry that opens the about page.</summary>
    public class AboutSystemItemVewiModel : SystemSettingItemDetailViewModel
    {
        public AboutSystemItemVewiModel(string key, bool hasNextPage = false) : base(key, hasNextPage)
        {
        }

        protected override async void OnNavigateCommandExecute(object obj)
        {
            await AppManager.Instance.GetManager<IUIManager>().ShowPageAsync<ISystemInfoPageViewModel>(new SystemInfoPageViewModel(), false, true);
        }
    }
}
