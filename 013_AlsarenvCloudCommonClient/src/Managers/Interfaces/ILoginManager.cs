/*
 * Declares the login client manager. It covers account, visitor and scan logins, asynchronous
 * log-off returning a LogoffStatus, profile removal and the current LoginArgs, and it raises
 * Login, Logoff and ScanLoginSuccess events.
 */
using System;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Protocol.Infrastructures;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface ILoginManager : IClientManager, IDisposable
    {
        LoginArgs LoginArgs { get; }

        event EventHandler<LoginArgs> Login;

        event EventHandler<LogOffArgs> Logoff;

        event EventHandler ScanLoginSuccess;

        /// <summary>
        /// Only the first four arguments are required. By default rememberPassword and autoLogin
        /// are true, isOffine and authType are false, and tokenId and verifyCode are empty.
        /// </summary>
        void AccountLogin(int processId, string accountName, string password, LoginSource loginSource,
            bool rememberPassword = true, bool autoLogin = true, bool isOffine = false, string tokenId = "", bool authType = false, string verifyCode="");

        /// <summary>
        /// All three flags default to false, so a plain call passes none of them.
        /// </summary>
        Task<LogoffStatus> LogOffAsync(bool removeProfile = false, bool needKeepConnection = false, bool needChangeServer = false);

        void RemoveAccountProfile(string accountId);

        Task VisitorLoginAsync(LoginSource loginSource);

        /// <summary>
        /// 扫码登录
        /// </summary>
        /// <param name="uniqueCode">扫码唯一码</param>
        /// <param name="loginSource">请求来源</param>
        /// <param name="additionalInformation">附录</param>
        /// <returns></returns>
        bool ScanLogin(string uniqueCode, LoginSource loginSource, string additionalInformation);
    }
}
