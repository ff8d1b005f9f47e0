/*
 * Contract for registering accounts and recovering passwords through a verification code tied to a
 * registration string: a Send call requests the code, and a later call submits it with the new
 * credentials. Each step returns a status enum rather than a bool, and successes are broadcast
 * through two events.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Account;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Messages.RegisterAccount;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IRegisterAccountManager : IClientManager, IDisposable
    {
        /// <summary>
        /// Read-write, so the current registration category is state held on the manager rather
        /// than passed to each call.
        /// </summary>
        CurrentRegistCategory CurrentRegistCategory { get; set; }

        /// <summary>
        /// 发送注册验证码
        /// </summary>
        /// <param name="registInfo"></param>
        /// <returns></returns>
        Task<RegistAccountStatus> SendVerifyCodeAsync(string registInfo);

        /// <summary>
        /// 注册账号
        /// </summary>
        /// <param name="registInfo"></param>
        /// <param name="verifyCode"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        Task<RegistAccountStatus> RegistAccountAsync(string registInfo, string verifyCode, string userName, string password);

        event EventHandler<CurrentRegisterAccount> RegisterSuccessful;

        event EventHandler RecoverPasswordSuccessful;

        /// <summary>
        /// Exposed on the interface alongside the events, so code outside the manager may invoke
        /// them; the account argument has the same type as RegisterSuccessful's payload.
        /// </summary>
        void OnRegisterSuccessful(CurrentRegisterAccount account);

        void OnRecoverPasswordSuccessful();

        /// <summary>
        /// 发送id验证码
        /// </summary>
        /// <returns></returns>
        Task<RecoverPasswordStatus> SendRecoverPasswordVerifyCode(string registInfo);
        /// <summary>
        /// 找回密码
        /// </summary>
        /// <returns></returns>
        Task<RecoverPasswordStatus> RecoverPassword(string registInfo, string verifyCode, string password);

        /// <summary>
        /// 找回密码
        /// </summary>
        /// <returns></returns>
        Task<RecoverPasswordStatus> RecoverPassword(string registInfo, string password);

    }
}
