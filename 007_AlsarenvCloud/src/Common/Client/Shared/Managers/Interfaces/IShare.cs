/*
 * Declares the share feature. The share setting is read synchronously. Fetching share info by
 * share type, primary key and language, and sending SMS to mobile numbers, are Task-based.
 * isShortLink defaults to false.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Share;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IShare : IFeature
    {
        ShareSetting GetShareSetting();
        Task<ShareInfo> GetShareInfoAsync(ShareType shareType, string primaryKey, string language, bool isShortLink = false);
        Task<SmsShareInfo> SendMessageAsync(IEnumerable<string> mobileNumbers, ShareType shareType, string primaryKey, string language);
    }
}
