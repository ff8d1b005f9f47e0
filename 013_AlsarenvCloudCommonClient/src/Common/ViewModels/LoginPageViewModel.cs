using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Enums;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels.RecoverPassword;
using Alsaren.vCloud.Common.Client.Common.ViewModels.RegisterAccount;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels
{
    /// <summary>
    /// The login page: account and password (filled from the last login profile), the privacy
    /// agreement check, and the way to register, recover a password or change the server. A
    /// successful login (its own, or the main page's auto-login after a restart) closes the page; a
    /// failed one shows its status.
    /// </summary>
    public class LoginPageViewModel : BasePageViewModel, ILoginPageViewModel
    {
        private readonly IUIManager _uiManager;
        private readonly ILoginManager _loginManager;
        private readonly IPlatformManager _platformManager;
        private string _accountName;
        private string _password;
        private LoginStatus _status = LoginStatus.Success; // no attempt yet: the page shows no message
        private bool _isPasswordVisible;
        private bool _isAgreePrivacyPolicyChecked = true;
        private UserDocumentPageViewModel _userDocumentPageViewModel;

        public string[] StartArgs { get; }

        public bool IsAutoLogin { get; set; }

        public string AccountName
        {
            get => _accountName;
            set
            {
                _accountName = value;
                OnPropertyChanged(() => AccountName);
            }
        }

        public string Password
        {
            get => _password;
            set
            {
                _password = value;
                OnPropertyChanged(() => Password);
            }
        }

        public LoginStatus Status
        {
            get => _status;
            private set
            {
                _status = value;
                OnPropertyChanged(() => Status);
            }
        }

        public bool IsPasswordVisible
        {
            get => _isPasswordVisible;
            set
            {
                _isPasswordVisible = value;
                OnPropertyChanged(() => IsPasswordVisible);
            }
        }

        public bool IsAgreePrivacyPolicyChecked
        {
            get => _isAgreePrivacyPolicyChecked;
            set
            {
                _isAgreePrivacyPolicyChecked = value;
                OnPropertyChanged(() => IsAgreePrivacyPolicyChecked);
            }
        }

        public ButtonCommand LoginCommand { get; }

        public ButtonCommand PasswordVisibleCommand { get; }

        public ButtonCommand RegisterCommand { get; }

        public ButtonCommand RecoverPasswordCommand { get; }

        public ButtonCommand ServerCommand { get; }

        public ButtonCommand ViewUsageProtocolCommand { get; }

        public ButtonCommand ViewPrivacyPolicyCommand { get; }

        public LoginPageViewModel(string[] startArgs = null)
        {
            StartArgs = startArgs;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _loginManager = AppManager.Instance.GetManager<ILoginManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            var profile = AppManager.Instance.GetManager<ILocalDataManager>().ProfileOfLastLogin;
            if (profile != null)
            {
                _accountName = profile.AccountName;
                _password = profile.IsRememberPassword ? profile.AccountPassord : string.Empty;
            }

            LoginCommand = new ButtonCommand(OnLogin, "Login");
            PasswordVisibleCommand = new ButtonCommand(o => IsPasswordVisible = !IsPasswordVisible);
            RegisterCommand = new ButtonCommand(async o => await _uiManager.ShowPageAsync<IRegisterAccountViewModel>(new RegisterAccountPageViewModel()), "RegisterImmediately");
            RecoverPasswordCommand = new ButtonCommand(async o => await _uiManager.ShowPageAsync<IRecoverPasswordPageViewModel>(new RecoverPasswordPageViewModel()), "RecoverPassword");
            ServerCommand = new ButtonCommand(async o => await _uiManager.ShowPageAsync<IServerSettingPageViewModel>(new ServerSettingPageViewModel()), "Server");
            ViewUsageProtocolCommand = new ButtonCommand(o => ShowDocument(UserDocumentTypeEnum.UsageProtocol));
            ViewPrivacyPolicyCommand = new ButtonCommand(o => ShowDocument(UserDocumentTypeEnum.PrivacyPolicy));
            _loginManager.Login += OnAccountLogin;
        }

        // Only the view model the page holds closes it; the page keeps it after a repeated show disposed it.
        private void OnAccountLogin(object sender, LoginArgs e)
        {
            if (e.LoginStatus == LoginStatus.LoginSuccess)
            {
                _loginManager.Login -= OnAccountLogin;
                _platformManager.MainDispatcher.Invoke(OnClosedRequest);
            }
        }

        private async void OnLogin(object o)
        {
            if (!IsAgreePrivacyPolicyChecked)
            {
                _uiManager.ShowHintMessage("HintOfAgreePrivacyPolicy");
                return;
            }

            if (string.IsNullOrWhiteSpace(AccountName) || string.IsNullOrEmpty(Password))
            {
                Status = LoginStatus.WrongAccount;
                return;
            }

            IsBusy = true;
            try
            {
                var accountName = AccountName.Trim();
                await Task.Run(() => _loginManager.AccountLogin(0, accountName, Password, _platformManager.LoginSource, true, IsAutoLogin));
                Status = _loginManager.LoginArgs.LoginStatus;
            }
            catch (System.Exception e)
            {
                Logger.WriteLineError($"Login error: {e}");
                Status = LoginStatus.Unknown;
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void ShowDocument(UserDocumentTypeEnum documentType)
        {
            _userDocumentPageViewModel ??= new UserDocumentPageViewModel { IsVisible = false };
            _userDocumentPageViewModel.DocumentType = documentType;
            if (!_userDocumentPageViewModel.IsVisible)
            {
                await _uiManager.ShowPageAsync<IUserDocumentPageViewModel>(_userDocumentPageViewModel);
            }
        }
    }
}
