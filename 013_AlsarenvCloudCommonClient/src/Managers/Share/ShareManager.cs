/*
 * Passes share operations through to the Share service of the vCloud client manager: creating
 * share info, looking up best-case info and sending SMS shares. Each async method awaits and
 * returns the matching service call. Whether SMS can be used is fetched on first read of
 * IsCanUseSms and cached in _shareSetting.
 */
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Share;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Managers.Share
{
    public class ShareManager : ClientManager, IShareManager
    {
        readonly IvCloudClientManager _vCloudClientManager;

        /// <summary>
        /// Stays null until IsCanUseSms is first read.
        /// </summary>
        ShareSetting _shareSetting;

        public bool IsCanUseSms
        {
            get
            {
                // If the fetch yields null, it is repeated on each later read.
                if (_shareSetting == null)
                {
                    GetShareSetting();
                }
                // Reads as false when no setting could be obtained.
                return _shareSetting != null && _shareSetting.IsCanUseSms;
            }
        }

        public ShareManager()
        {
            // Resolved once at construction, so IvCloudClientManager must already be registered
            // with AppManager before this manager is created.
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
        }

        void GetShareSetting()
        {
            _shareSetting = _vCloudClientManager.Share.GetShareSetting();
        }

        public async Task<ShareInfo> GetShareInfoAsync(ShareType shareType, string primaryKey, string language, bool isShortLink = false)
        {
            // Sends TranslateHelper.CurrentLanguage as the request language.
            return await _vCloudClientManager.Share.GetShareInfoAsync(shareType, primaryKey, TranslateHelper.CurrentLanguage, isShortLink);
        }

        public async Task<ShareInfo> GetBestCaseInfoAsync(string bestCaseInfoId)
        {
            return await _vCloudClientManager.Share.GetBestCaseInfoAsync(bestCaseInfoId);
        }

        public async Task<SmsShareInfo> SendMessageAsync(IEnumerable<string> mobileNumbers, ShareType shareType,
            string primaryKey, string language)
        {
            return await _vCloudClientManager.Share.SendMessageAsync(mobileNumbers, shareType, primaryKey, language);
        }
    }
}
