using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Account
{
    /// <summary>
    /// Logs in and off through the vCloud client manager, keeps the login profile of each server
    /// in the local data and reports the outcome through the Login and Logoff events.
    /// </summary>
    public class LoginManager : ClientManager, ILoginManager
    {
        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly ILocalDataManager _localDataManager;

        public LoginArgs LoginArgs { get; private set; }

        public event EventHandler<LoginArgs> Login;

        public event EventHandler<LogOffArgs> Logoff;

        public event EventHandler ScanLoginSuccess;

        public LoginManager()
        {
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
        }

        public void AccountLogin(int processId, string accountName, string password, LoginSource loginSource,
            bool rememberPassword = true, bool autoLogin = true, bool isOffine = false, string tokenId = "", bool authType = false, string verifyCode = "")
        {
            var profileConfig = _localDataManager.AccountProfileConfig;
            // One client id per server profile; the login sends it with the account name appended.
            var clientId = profileConfig.AccountProfileItem?.ClientId ?? Guid.NewGuid().ToString("N");
            var status = _vCloudClientManager.Login(accountName, password, loginSource, clientId + "_" + accountName,
                isOffine, tokenId, authType, verifyCode);
            Logger.WriteLineInfo($"AccountLogin {accountName}: {status}");
            if (status == LoginStatus.LoginSuccess)
            {
                profileConfig.AddOrUpate(processId, _vCloudClientManager.Account.AccountId, accountName, password,
                    rememberPassword, autoLogin, clientId);
                _localDataManager.Store(profileConfig);
            }

            LoginArgs = new LoginArgs(isOffine, status);
            Login?.Invoke(this, LoginArgs);
        }

        public async Task<LogoffStatus> LogOffAsync(bool removeProfile = false, bool needKeepConnection = false, bool needChangeServer = false)
        {
            var accountManager = AppManager.Instance.GetManager<IAccountManager>();
            var status = accountManager.IsVisitor
                ? await _vCloudClientManager.VisitorLogoutAsync(needKeepConnection)
                : await _vCloudClientManager.LogoutAsync(needKeepConnection);
            if (removeProfile && !string.IsNullOrEmpty(_localDataManager.AccountId))
            {
                RemoveAccountProfile(_localDataManager.AccountId);
            }

            LoginArgs = null;
            Logoff?.Invoke(this, new LogOffArgs(status, needChangeServer));
            return status;
        }

        public void RemoveAccountProfile(string accountId)
        {
            var profileConfig = _localDataManager.AccountProfileConfig;
            profileConfig.Remove(accountId);
            _localDataManager.Store(profileConfig);
        }

        public async Task VisitorLoginAsync(LoginSource loginSource)
        {
            var status = await Task.Run(() => _vCloudClientManager.VisitorLogin(loginSource));
            AppManager.Instance.GetManager<IAccountManager>().IsVisitor = status == LoginStatus.LoginSuccess;
            LoginArgs = new LoginArgs(false, status);
            Login?.Invoke(this, LoginArgs);
        }

        public bool ScanLogin(string uniqueCode, LoginSource loginSource, string additionalInformation)
        {
            var success = _vCloudClientManager.ScanLogin(uniqueCode, loginSource, additionalInformation);
            if (success)
            {
                ScanLoginSuccess?.Invoke(this, EventArgs.Empty);
            }

            return success;
        }
    }
}
