/*
 * Account registration and password recovery contract. CurrentRegistCategory is settable state
 * shared by the calls. The verify-code methods return status enums rather than throwing.
 * OnRegisterSuccessful and OnRecoverPasswordSuccessful take the same arguments as the matching
 * events.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Account;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Messages.RegisterAccount;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IRegisterAccountManager : IClientManager
    {
        CurrentRegistCategory CurrentRegistCategory { get; set; }

        Task<RegistAccountStatus> SendVerifyCodeAsync(string registInfo);

        Task<RegistAccountStatus> RegistAccountAsync(string registInfo, string verifyCode, string userName, string password);

        event EventHandler<CurrentRegisterAccount> RegisterSuccessful;

        event EventHandler RecoverPasswordSuccessful;

        void OnRegisterSuccessful(CurrentRegisterAccount account);

        void OnRecoverPasswordSuccessful();

        Task<RecoverPasswordStatus> SendRecoverPasswordVerifyCode(string registInfo);

        /// <summary>
        /// Two overloads: this one takes a verifyCode, and the next takes only registInfo and the
        /// new password.
        /// </summary>
        Task<RecoverPasswordStatus> RecoverPassword(string registInfo, string verifyCode, string password);

        Task<RecoverPasswordStatus> RecoverPassword(string registInfo, string password);
    }
}
