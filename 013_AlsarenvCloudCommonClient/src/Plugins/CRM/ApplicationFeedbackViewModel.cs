/*
 * Opens a CRM feedback page when this main-menu item is clicked. The click handler builds a URL
 * from the configured "CrmFeedback" base, the current account name, a fixed "0003" segment and an
 * MD5 hex digest, then shows that URL in a new CrmViewModel through the UI manager. The three
 * managers are fetched once in the constructor, so the app manager must already hold them when
 * this view model is created.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.CRM
{
    public class ApplicationFeedbackViewModel : MainMenuItemViewModel
    {
        private readonly IUIManager _uiManager;
        private readonly IAccountManager _accountManager;
        private readonly IvCloudClientManager _vCloudClientManager;
        public ApplicationFeedbackViewModel()
        {
            PluginType = PluginType.ApplicationFeedback;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
        }

        protected override async void OnClickMenuItem(object o)
        {
            // The digest input is the UTC date as "yyyy-MM-dd-", then the account name, then
            // "-0003", so the token changes once per UTC day.
            var tsMd5 = MD5Encrypt(DateTime.UtcNow.ToString("yyyy-MM-dd-") + _accountManager.CurrentAccountDetail.Name + "-0003", 32);
            // The language is "ZHCN" only when CurrentLanguage is exactly "Chinese"; every other
            // value gives "ENUS".
            var crm = new CrmViewModel(_vCloudClientManager.RegisterConfigs["CrmFeedback"] + "/pc/" + _accountManager.CurrentAccountDetail.Name + "/0003/" + tsMd5 + "?lang=" + (TranslateHelper.CurrentLanguage == "Chinese" ? "ZHCN" : "ENUS"));
            await _uiManager.ShowPageAsync<ICrmViewModel>(crm);
        }

        public string MD5Encrypt(string encryptedField, int bit)
        {
            var md5 = new MD5CryptoServiceProvider();
            // The string is turned into bytes with gb2312 before hashing, so a matching digest
            // must hash the same encoding.
            var hash = md5.ComputeHash(Encoding.GetEncoding("gb2312").GetBytes(encryptedField));

            var result = new StringBuilder();
            foreach (var t in hash)
            {
                result.Append(t.ToString("x2"));
            }

            // A bit value of 16 returns the 16 hex characters starting at index 8 of the
            // 32-character digest, 32 returns all of them, and any other value returns an empty
            // string.
            return bit == 16 ? result.ToString().Substring(8, 16) : (bit == 32 ? result.ToString() : string.Empty);
        }
    }
}
