/*
 * Contract for a client manager that logs users in by account, as a visitor or by a scanned code,
 * logs them off and removes saved account profiles, reporting outcomes through events.
 */
using Alsaren.IUS.Common.Client;
using System;
using System.Threading.Tasks;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface ILoginManager : IClientManager
    {
        LoginArgs LoginArgs { get; }

        /// <summary>
        /// Handlers receive whether the session is offline and the resulting LoginStatus.
        /// </summary>
        event EventHandler<LoginArgs> Login;

        /// <summary>
        /// Handlers receive the LogoffStatus and whether the logoff comes with a server address
        /// change.
        /// </summary>
        event EventHandler<LogOffArgs> Logoff;

        /// <summary>
        /// Declared with plain EventArgs, so handlers get no details with it.
        /// </summary>
        event EventHandler ScanLoginSuccess;
        /// <summary>
        /// 帐号登录
        /// </summary>
        void AccountLogin(int processId, string accountName, string password, LoginSource loginSource, bool rememberPassword = true, bool autoLogin = true, bool isOffine = false);

        /// <summary>
        /// 退出登录
        /// </summary>
        Task<LogoffStatus> LogOffAsync(bool removeProfile = false, bool needKeepConnection = false, bool needChangeServer = false);

        /// <summary>
        /// 移除帐户信息
        /// </summary>
        /// <param name="accountId">Account identifier.</param>
        void RemoveAccountProfile(string accountId);


        /// <summary>
        ///游客登录
        /// </summary>
        /// <param name="loginSource">Login source.</param>
        Task VisitorLoginAsync(LoginSource loginSource);

        /// <summary>
        /// 扫描二维码登录
        /// </summary>
        /// <param name="uniqueCode">扫描出来的二维码</param>
        /// <param name="loginSource">登录来源</param>
        /// <param name="additionalInformation">额外的内容</param>
        bool ScanLogin(string uniqueCode, LoginSource loginSource, string additionalInformation);
    }
}
