/*
 * A menu entry on the account page whose key both supplies its translated caption and selects the
 * page that opens when the entry is activated.
 */
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Account.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels.AssignTerminal;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels
{
    public class MyPageItemDetailViewModel : ItemDetailBaseViewModel
    {
        /// <summary>
        /// Translated from the constructor's key on every read.
        /// </summary>
        public string DisplayContent => TranslateHelper.Translate(Key);
        public MyPageItemDetailViewModel(string key) : base(key)
        {
        }

        /// <summary>
        /// Each page is shown with a loading indicator and is not awaited, so navigation returns
        /// immediately. MyQrCode and any key outside the constants open nothing. Matching is
        /// case-sensitive, so a key must equal a constant's value exactly, for example "MyQRCode".
        /// </summary>
        protected override void OnNavigateCommandExecute(object sender)
        {
            IUIManager uiManager = AppManager.Instance.GetManager<IUIManager>();
            switch (Key)
            {
                case MyPageItemConstant.SystemInfo:
                    uiManager.ShowPageAsync<ISystemInfoPageViewModel>(new SystemInfoPageViewModel(),
                        showLoadingIndicator: true);
                    break;
                case MyPageItemConstant.SystemSetting:
                    uiManager.ShowPageAsync<ISystemSettingPageViewModel>(new SystemSettingPageViewModel(),
                        showLoadingIndicator: true);
                    break;
                case MyPageItemConstant.MyQrCode:
                    break;
                case MyPageItemConstant.UltrasonicMachine:
                    uiManager.ShowPageAsync<IMyTerminalPageViewModel>(new MyTerminalPageViewModel(),
                        showLoadingIndicator: true);
                    break;
            }
        }
    }
}
