/*
 * Wraps the account registration and password recovery calls of the client manager obtained from
 * AppManager, turning each call into a status value. The constructor picks a category (mobile or
 * email) from the current language, and every request that takes a category casts the stored value
 * to the protocol's RegistInfoCategory. Each request first checks the connection and returns
 * ConnectFail if it is down. Otherwise it runs the call on a thread-pool task, logs any exception
 * and returns UnKnown. The two success events fire only when callers invoke the On methods, never
 * from the requests themselves.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Messages.RegisterAccount;

namespace Alsaren.vCloud.Common.Client.Managers.Account
{
    public class RegisterAccountManager: ClientManager, IRegisterAccountManager
    {
        /// <summary>
        /// Resolved once in the constructor and reused by every request, so each status comes from
        /// this one instance.
        /// </summary>
        private readonly IvCloudClientManager _vCloudClientManager;
        /// <summary>
        /// The cast to RegistInfoCategory maps by underlying numeric value, so both enums must keep
        /// matching values for Mobile and Email.
        /// </summary>
        private CurrentRegistCategory _currentRegistCategory;

        public event EventHandler<CurrentRegisterAccount> RegisterSuccessful;
        public event EventHandler RecoverPasswordSuccessful;

        public CurrentRegistCategory CurrentRegistCategory
        {
            get => _currentRegistCategory;
            set
            {
                // Assignment has no other side effect, so this guard only skips a redundant write.
                if (_currentRegistCategory == value) return;
                _currentRegistCategory = value;
            }
        }

        public RegisterAccountManager()
        {
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();            
            // The comparison is exact and case-sensitive: "Chinese" selects Mobile, while any
            // other value, including null or "chinese", selects Email.
            CurrentRegistCategory = TranslateHelper.CurrentLanguage == "Chinese"
                                        ? CurrentRegistCategory.Mobile
                                        : CurrentRegistCategory.Email;
        }

        public Task<RegistAccountStatus> SendVerifyCodeAsync(string registInfo)
        {
            // Connection state is read once, synchronously, before any task starts; the returned
            // task is already completed work that yields ConnectFail without contacting the client
            // manager.
            if (!_vCloudClientManager.IsConnected) return Task.Run(() => RegistAccountStatus.ConnectFail);
            return Task.Run(() =>
            {
                try
                {
                    // Besides the category, the current language is sent along with the target
                    // address or number.
                    return _vCloudClientManager.SendVerifyCode(registInfo, (RegistInfoCategory)_currentRegistCategory, TranslateHelper.CurrentLanguage);
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"SendVerifyCode error:{e}");
                }
                // Reached only after an exception was caught, so the returned task completes with
                // UnKnown rather than faulting.
                return RegistAccountStatus.UnKnown;
            });
        }

        public Task<RegistAccountStatus> RegistAccountAsync(string registInfo, string verifyCode, string userName, string password)
        {
            if (!_vCloudClientManager.IsConnected) return Task.Run(() => RegistAccountStatus.ConnectFail);
            return Task.Run(() =>
            {
                try
                {
                    return _vCloudClientManager.RegistAccount(registInfo, verifyCode, userName, password, (RegistInfoCategory)_currentRegistCategory);
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"RegistAccount error:{e}");
                }
                return RegistAccountStatus.UnKnown;
            });
        }

        /// <summary>
        /// Synchronous counterpart of RegistAccountAsync with the same connection check and error
        /// mapping, but it blocks the calling thread for the whole request.
        /// </summary>
        public RegistAccountStatus RegistAccount(string registInfo, string verifyCode, string userName, string password)
        {
            if (!_vCloudClientManager.IsConnected) return RegistAccountStatus.ConnectFail;
            try
            {
                return _vCloudClientManager.RegistAccount(registInfo, verifyCode, userName, password, (RegistInfoCategory)_currentRegistCategory);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"RegistAccount error:{e}");
            }
            return RegistAccountStatus.UnKnown;
        }

        public Task<RecoverPasswordStatus> SendRecoverPasswordVerifyCode(string registInfo)
        {
            if (!_vCloudClientManager.IsConnected) return Task.Run(() => RecoverPasswordStatus.ConnectFail);
            return Task.Run(() =>
            {
                try
                {
                    return _vCloudClientManager.SendRecoverPasswordVerifyCode(registInfo, (RegistInfoCategory)_currentRegistCategory, TranslateHelper.CurrentLanguage);
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"RegistAccount error:{e}");
                }
                return RecoverPasswordStatus.UnKnown;
            });
        }

        /// <summary>
        /// Recovery by verify code: it uses the stored category but, unlike
        /// SendRecoverPasswordVerifyCode, sends no language.
        /// </summary>
        public Task<RecoverPasswordStatus> RecoverPassword(string registInfo, string verifyCode, string password)
        {
            if (!_vCloudClientManager.IsConnected) return Task.Run(() => RecoverPasswordStatus.ConnectFail);
            return Task.Run(() =>
            {
                try
                {
                    return _vCloudClientManager.RecoverPassword(registInfo, verifyCode, password, (RegistInfoCategory)_currentRegistCategory);
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"RegistAccount error:{e}");
                }
                return RecoverPasswordStatus.UnKnown;
            });
        }

        /// <summary>
        /// Overload that sends neither a verify code nor a category, only the target and the new
        /// password.
        /// </summary>
        public Task<RecoverPasswordStatus> RecoverPassword(string registInfo, string password)
        {
            if (!_vCloudClientManager.IsConnected) return Task.Run(() => RecoverPasswordStatus.ConnectFail);
            return Task.Run(() =>
            {
                try
                {
                    return _vCloudClientManager.RecoverPassword(registInfo, password);
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"RegistAccount error:{e}");
                }
                return RecoverPasswordStatus.UnKnown;
            });
        }

        /// <summary>
        /// Nothing in this class calls it; a caller raises it after seeing a successful recovery
        /// status.
        /// </summary>
        public void OnRecoverPasswordSuccessful()
        {
            RecoverPasswordSuccessful?.Invoke(this, EventArgs.Empty);
        }

        public void OnRegisterSuccessful(CurrentRegisterAccount account)
        {
            // Handlers receive null as the sender here, unlike RecoverPasswordSuccessful, so they
            // must read everything they need from the account argument.
            RegisterSuccessful?.Invoke(null, account);
        }
    }
}
