using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Protocol.Messages.RegisterAccount;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels.RegisterAccount
{
    /// <summary>
    /// The e-mail tab of the register page (RegisterAccountPageViewModel): the user types
    /// an e-mail, asks for a verify code sent there, then registers with account name, password and code
    /// through IRegisterAccountManager.
    /// </summary>
    public class EmailRegisterViewModel : RegisterBaseViewModel
    {
        private string _emailAddress;

        public string EmailAddress
        {
            get => _emailAddress;
            set
            {
                if (_emailAddress == value)
                {
                    return;
                }
                _emailAddress = value;
                OnPropertyChanged(nameof(EmailAddress));
                RegisterPhoneOreEmailChanged();
                SendVerifyCommand?.OnCanExecuteChanged();
                OnSendVerifyCodeEnableChange();
                OnSubmitCommandIsEnable();
            }
        }

        protected override void OnSendVerifyCodeEnableChange()
        {
            SendVerifyCodeEnable = !string.IsNullOrEmpty(EmailAddress);
        }

        protected override void OnSubmitCommandIsEnable()
        {
            // Submit is enabled once every entry of the page holds text; the checks run when it is pressed.
            SubmitCommand.IsEnabled = !string.IsNullOrEmpty(EmailAddress) && !string.IsNullOrEmpty(VerifyCode)
                && !string.IsNullOrEmpty(Password) && !string.IsNullOrEmpty(ConfirmPassword);
        }

        protected override bool CanSendVerifyCommanExecuted(object arg)
        {
            return !string.IsNullOrEmpty(EmailAddress) && Validator.IsEmail(EmailAddress);
        }

        protected override async Task<RegistAccountStatus> SendVerifyCode()
        {
            if (string.IsNullOrEmpty(EmailAddress))
            {
                return RegistAccountStatus.EmailAddressIsEmpty;
            }
            if (!(Validator.IsEmail(EmailAddress)))
            {
                return RegistAccountStatus.EmailAddressIsInvalid;
            }
            var status = await RegisterAccountManager.SendVerifyCodeAsync(EmailAddress);
            if (status == RegistAccountStatus.SendVerifyCodeSuccess || status == RegistAccountStatus.SendEmailSuccess || status == RegistAccountStatus.SendOk)
            {
                CountDownSendButton();
            }
            return status;
        }

        protected override async Task<RegistAccountStatus> Register()
        {
            // The register views have no account name entry: the e-mail address is the account name then.
            if (string.IsNullOrWhiteSpace(AccountName))
            {
                AccountName = EmailAddress;
            }
            var check = ProCheck();
            if (check != RegistAccountStatus.CheckOk)
            {
                return check;
            }
            if (string.IsNullOrEmpty(VerifyCode))
            {
                return RegistAccountStatus.VerifyCodeIsInvalid;
            }
            var status = await RegisterAccountManager.RegistAccountAsync(EmailAddress, VerifyCode, AccountName, Password);
            return status == RegistAccountStatus.RegistSuccessful ? RegistAccountStatus.RegisterSuccess : status;
        }
    }
}
