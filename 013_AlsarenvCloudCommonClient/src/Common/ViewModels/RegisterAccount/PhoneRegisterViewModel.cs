using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Protocol.Messages.RegisterAccount;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels.RegisterAccount
{
    /// <summary>
    /// The phone tab of the register page (RegisterAccountPageViewModel): the user types
    /// a phone, asks for a verify code sent there, then registers with account name, password and code
    /// through IRegisterAccountManager.
    /// </summary>
    public class PhoneRegisterViewModel : RegisterBaseViewModel
    {
        private string _phoneNumber;

        public string PhoneNumber
        {
            get => _phoneNumber;
            set
            {
                if (_phoneNumber == value)
                {
                    return;
                }
                _phoneNumber = value;
                OnPropertyChanged(nameof(PhoneNumber));
                RegisterPhoneOreEmailChanged();
                SendVerifyCommand?.OnCanExecuteChanged();
                OnSendVerifyCodeEnableChange();
                OnSubmitCommandIsEnable();
            }
        }

        protected override void OnSendVerifyCodeEnableChange()
        {
            SendVerifyCodeEnable = !string.IsNullOrEmpty(PhoneNumber);
        }

        protected override void OnSubmitCommandIsEnable()
        {
            // Submit is enabled once every entry of the page holds text; the checks run when it is pressed.
            SubmitCommand.IsEnabled = !string.IsNullOrEmpty(PhoneNumber) && !string.IsNullOrEmpty(VerifyCode)
                && !string.IsNullOrEmpty(Password) && !string.IsNullOrEmpty(ConfirmPassword);
        }

        protected override bool CanSendVerifyCommanExecuted(object arg)
        {
            return !string.IsNullOrEmpty(PhoneNumber) && (IsForeign || Validator.IsMobile(PhoneNumber));
        }

        protected override async Task<RegistAccountStatus> SendVerifyCode()
        {
            if (string.IsNullOrEmpty(PhoneNumber))
            {
                return RegistAccountStatus.PhoneNumberIsEmpty;
            }
            if (!((IsForeign || Validator.IsMobile(PhoneNumber))))
            {
                return RegistAccountStatus.PhoneNumberIsInvalid;
            }
            var status = await RegisterAccountManager.SendVerifyCodeAsync(PhoneNumber);
            if (status == RegistAccountStatus.SendVerifyCodeSuccess || status == RegistAccountStatus.SendEmailSuccess || status == RegistAccountStatus.SendOk)
            {
                CountDownSendButton();
            }
            return status;
        }

        protected override async Task<RegistAccountStatus> Register()
        {
            // The register views have no account name entry: the phone number is the account name then.
            if (string.IsNullOrWhiteSpace(AccountName))
            {
                AccountName = PhoneNumber;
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
            var status = await RegisterAccountManager.RegistAccountAsync(PhoneNumber, VerifyCode, AccountName, Password);
            return status == RegistAccountStatus.RegistSuccessful ? RegistAccountStatus.RegisterSuccess : status;
        }
    }
}
