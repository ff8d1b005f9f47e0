/*
 * Declares a client manager with the same two Task-based share calls as IShare. In place of
 * IShare's share setting getter it has a read-only IsCanUseSms flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Share;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IShareManager : IClientManager
    {
        bool IsCanUseSms { get; }

        Task<ShareInfo> GetShareInfoAsync(ShareType shareType, string primaryKey, string language, bool isShortLink = false);
        /// <summary>
        /// The parameter is named mobileNubers here rather than IShare's mobileNumbers, which
        /// matters to callers that pass it by name.
        /// </summary>
        Task<SmsShareInfo> SendMessageAsync(IEnumerable<string> mobileNubers, ShareType shareType, string primaryKey, string language);
    }
}
