/*
 * Wraps the client manager's share service: it tells whether SMS sharing is allowed, fetches share
 * info and sends share messages to phone numbers. The share setting is fetched lazily on the first
 * read of IsCanUseSms and then kept; if the fetch yields null, the next read fetches again.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Share;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Share
{
    public class ShareManager : ClientManager, IShareManager
    {
        private readonly IvCloudClientManager _vCloudClientManager;

        /// <summary>
        /// Cached share setting; null until a fetch returns one.
        /// </summary>
        private ShareSetting _shareSetting;

        /// <summary>
        /// 取得是否能發簡訊訊息
        /// </summary>
        public bool IsCanUseSms
        {
            get
            {
                // Fetched on demand; a null setting makes the property return false, and the next
                // read tries again.
                if (_shareSetting == null)
                {
                    GetShareSetting();
                }
                return _shareSetting != null && _shareSetting.IsCanUseSms;
            }
        }

        public ShareManager()
        {
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
        }

        private void GetShareSetting()
        {
            _shareSetting = _vCloudClientManager.Share.GetShareSetting();
        }

        /// <summary>
        /// 取得分享資訊
        /// </summary>
        /// <param name="shareType">分享類型</param>
        /// <param name="primaryKey">分享資料Key</param>
        /// <param name="language">分享資料的語系</param>
        /// <param name="isShortLink">是否為短連結</param>
        /// <returns>分享資訊</returns>
        public async Task<ShareInfo> GetShareInfoAsync(ShareType shareType, string primaryKey, string language, bool isShortLink = false)
        {
            return await _vCloudClientManager.Share.GetShareInfoAsync(shareType, primaryKey, TranslateHelper.CurrentLanguage, isShortLink);
        }

        /// <summary>
        /// 發送訊息
        /// </summary>
        public async Task<SmsShareInfo> SendMessageAsync(IEnumerable<string> mobileNumbers, ShareType shareType, string primaryKey, string language)
        {
            // Forwards every argument unchanged to the client's share service and returns its SMS
            // share result.
            return await _vCloudClientManager.Share.SendMessageAsync(mobileNumbers, shareType, primaryKey, language);
        }
    }
}
