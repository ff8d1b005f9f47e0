using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Share;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// 分享管理器
    /// </summary>
    public interface IShareManager : IClientManager,
        IDisposable
    {
        /// <summary>
        /// Check this before calling SendMessageAsync.
        /// </summary>
        bool IsCanUseSms { get; }
        /// <summary>
        /// 获得分享的信息。
        /// </summary>
        /// <param name="shareType">分享类型</param>
        /// <param name="primaryKey">针对分享类型的主键值</param>
        /// <param name="language">语言。标准的BCP47代码。</param>
        /// <param name="isShortLink">是否需要短链接</param>
        /// <returns>分享的信息</returns>
        Task<ShareInfo> GetShareInfoAsync(ShareType shareType, string primaryKey, string language, bool isShortLink = false);

        Task<ShareInfo> GetBestCaseInfoAsync(string bestCaseInfoId);

        /// <summary>
        /// 发送短信
        /// </summary>
        /// <param name="mobileNubers">手机号</param>
        /// <param name="shareType">分享类型</param>
        /// <param name="primaryKey">针对分享类型的主键值</param>
        /// <param name="language">语言。标准的BCP47代码。</param>
        /// <returns></returns>
        Task<SmsShareInfo> SendMessageAsync(IEnumerable<string> mobileNubers, ShareType shareType, string primaryKey, string language);
    }
}
