/*
 * Detail item whose key serves two purposes. It is the displayed text, translated on each read of
 * DisplayContent. It also selects where the navigate command goes, opening the page that matches
 * one of the MyPageItemConstant keys.
 */
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    public class MyPageItemDetailViewModel : ItemDetailBaseViewModel
    {
        public string DisplayContent
        {
            get
            {
                // This is recomputed on every read, and no change notification is raised for it.
                return this.Key.Translate();
            }
        }

        public MyPageItemDetailViewModel(string key) : base(key)
        {
        }

        protected override void OnNavigateCommandExecute(object sender)
        {
            IUIManager manager = AppManager.Instance.GetManager<IUIManager>();
            // A string switch compares exactly and case-sensitively. The MyQrCode key and any
            // unknown key do nothing.
            switch (Key)
            {
                case MyPageItemConstant.SystemInfo:
                    // Each case opens a freshly created page view model, and all three cases pass
                    // the same false and true arguments.
                    manager.ShowPageAsync<ISystemInfoPageViewModel>(new SystemInfoPageViewModel(), false,true);
                    break;
                case MyPageItemConstant.SystemSetting:
                    manager.ShowPageAsync<ISystemSettingPageViewModel>(new SystemSettingPageViewModel(), false,true);
                    break;
                case MyPageItemConstant.MyQrCode:
                    break;
                case MyPageItemConstant.UltrasonicMachine:
                    manager.ShowPageAsync<IMyTerminalPageViewModel>(new MyTerminalPageViewModel(), false,true);
                    break;
                default:
                    break;
            }
        }
    }
}
