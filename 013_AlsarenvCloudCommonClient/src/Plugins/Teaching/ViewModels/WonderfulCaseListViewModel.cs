/*
 * Builds the address of a mobile wonderful-case web page for the current account, and opens that
 * address in a separate page when the address set into Url contains "entrycase". SetUrl assembles
 * query parameters from the domain, the region flag, the login source, the account name and id,
 * and the UI language, then assigns Url, which raises change notification. WonderfulCaseViewModel
 * wraps one such address together with a share page view model and a command that shows its share
 * popup.
 */
using System;
using System.Linq;
using System.Text;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    /// <summary>
    /// 精彩病例分享ListViewModel
    /// </summary>
    public class WonderfulCaseListViewModel : ModalPageViewModel, IWonderfulCaseListViewModel
    {
        public IUIManager _uiManager;
        public IPlatformManager _platformManager;
        public IAccountManager _accountManager;
        public IvCloudClientManager _vCloudClientManager;
        private string _url;

        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                // Null is ignored; the entrycase check runs on every non-null assignment, even an
                // unchanged one, so setting the same entry address twice opens the page twice.
                if (value == null)
                {
                    return;
                }
                if (_url != value)
                {
                    _url = value;
                    OnPropertyChanged(() => Url);
                }
                if (_url.Contains("entrycase"))
                {
                    ShowWonderfulCaseView(value);
                }
            }
        }
        /// <summary>
        /// The isOverseas argument is not stored; the region comes from the SetUrl argument.
        /// </summary>
        public WonderfulCaseListViewModel(bool isOverseas)
        {

            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
        }
        public void SetUrl(bool isOverseas = false)
        {
            // Example: a PC login, not overseas, an account named Li with id 7 and Chinese as the
            // language gives
            // {domain}/mobile/wonderfulcase/index.html?c=2&t=pc&u=%4c%69&a=7&z=true; a missing
            // account detail leaves u and a empty.
            string url = _vCloudClientManager.CurrentDomainName + "/mobile/wonderfulcase/index.html";
            if (isOverseas) { url += "?c=1"; } else { url += "?c=2"; }
            if (_platformManager.LoginSource == LoginSource.Pc)
            {
                url += "&t=pc";
            }
            else
            {
                url += "&t=phone";
            }
            url = url + "&u=" + UrlEncode(_accountManager.CurrentAccountDetail?.Name) + "&a=" + _accountManager.CurrentAccountDetail?.Id;
            if (TranslateHelper.CurrentLanguage == "Chinese")
            {
                url += "&z=true";
            }
            else
            {
                url += "&z=false";
            }
            Url = url;
        }
        /// <summary>
        /// Percent-encodes every UTF-8 byte, letters and digits included, writing each as %
        /// followed by Convert.ToString's lowercase hex; null or empty input yields an empty
        /// string.
        /// </summary>
        private string UrlEncode(string str)
        {
            StringBuilder sb = new StringBuilder();
            if (string.IsNullOrEmpty(str))
            {
                return sb.ToString();
            }
            byte[] byStr = global::System.Text.Encoding.UTF8.GetBytes(str);
            for (int i = 0; i < byStr.Length; i++)
            {
                sb.Append(@"%" + Convert.ToString(byStr[i], 16));
            }

            return (sb.ToString());
        }
        private void ShowWonderfulCaseView(string url)
        {
            // Creating and showing the page is marshalled to the main dispatcher.
            _platformManager.MainDispatcher.Invoke(async () =>
            {
                WonderfulCaseViewModel vm = new WonderfulCaseViewModel(url);
                await _uiManager.ShowPageAsync<IWonderfulCaseViewModel>(vm, false, true);
            });

        }
    }


    /// <summary>
    /// Holds one case address for display and sharing; its Url setter always raises notification,
    /// unlike the list view model's.
    /// </summary>
    public class WonderfulCaseViewModel : ModalPageViewModel, IWonderfulCaseViewModel
    {
        private string _url;
        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
                OnPropertyChanged(() => Url);
            }
        }
        private ShareRemedicalPageViewModel _shareRemedicalViewModel;
        /// <summary>
        /// 分享
        /// </summary>
        public ButtonCommand ShareCommand { get; }
        /// <summary>
        /// 分享
        /// </summary>
        public ShareRemedicalPageViewModel ShareRemedicalViewModel
        {
            get { return _shareRemedicalViewModel; }
            set
            {
                if (_shareRemedicalViewModel == value)
                {
                    return;
                }
                _shareRemedicalViewModel = value;
                OnPropertyChanged(() => ShareRemedicalViewModel);
            }
        }
        public WonderfulCaseViewModel(string url)
        {
            this.Url = url;
            ShareCommand = new ButtonCommand(OnShareCommand);
            // Built after Url is assigned, so the share view model receives the case address
            // together with share type WonderfulCase.
            ShareRemedicalViewModel = new ShareRemedicalPageViewModel(Protocol.Infrastructures.ShareType.WonderfulCase, Url);
        }
        /// <summary>
        /// 分享
        /// </summary>
        private async void OnShareCommand(object obj)
        {
            await ShareRemedicalViewModel.ShowSharePopupAsync();
        }
    }
}
