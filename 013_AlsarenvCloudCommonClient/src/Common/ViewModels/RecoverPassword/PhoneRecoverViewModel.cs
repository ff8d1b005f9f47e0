/*
 * Drives phone-based password recovery on top of RecoverPasswordBaseViewModel, mirroring the email
 * flow with a phone number as the account key. PhoneNumber edits refresh the send-code command and
 * flag. SendVerifyCode validates the number, starts the base countdown and requests a code.
 * RecoverPassword wraps SendRecoverPassword in IsBusy. SendRecoverPassword checks the number, then
 * the presence of a code, then the base ProCheck password rules, in that order, before calling
 * RegisterAccountManager.RecoverPassword with the number.
 */
using System.Linq.Expressions;
using System.Threading.Tasks;
using Alsaren.vCloud.Protocol.Messages.RegisterAccount;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels.RecoverPassword
{
    public class PhoneRecoverViewModel : RecoverPasswordBaseViewModel
    {
        #region Property

        private string _phoneNumber;

        public string PhoneNumber
        {
            get => _phoneNumber;
            set
            {
                if (_phoneNumber != value)
                {
                    _phoneNumber = value;
                    OnPropertyChanged<string>(() => PhoneNumber);//MVVMLIGHT需要从对象中获取当前属性
                    SendVerifyCommand.OnCanExecuteChanged();
                    OnSendVerifyCodeEnableChange();
                }
            }
        }

        protected override void OnSendVerifyCodeEnableChange()
        {
            if (string.IsNullOrEmpty(PhoneNumber))
            {
                SendVerifyCodeEnable = false;
                return;
            }

            SendVerifyCodeEnable = true;
        }

        /// <summary>
        /// A null or whitespace number gives PhoneNumberIsRequired. A number that fails
        /// Validator.IsNumber or has fewer than 11 characters gives IncorrectPhoneNumber, so a
        /// 10-digit number is rejected while numbers of 11 or more digits pass. Success is reported
        /// as EmailAddressIsValid, the value both callers compare against.
        /// </summary>
        public RecoverPasswordStatus CheckPhoneNnmber()
        {
            if (string.IsNullOrWhiteSpace(_phoneNumber))
                return RecoverPasswordStatus.PhoneNumberIsRequired;

            if (!Utilities.Validator.IsNumber(_phoneNumber) || _phoneNumber.Length < 11)
                return RecoverPasswordStatus.IncorrectPhoneNumber;

            return RecoverPasswordStatus.EmailAddressIsValid;

        }


        protected override bool CanSendVerifyCommanExecuted(object arg)
        {
            // Only emptiness decides whether the command can run; the number's format is checked
            // when SendVerifyCode executes.
            return !string.IsNullOrEmpty(PhoneNumber);
        }

        protected override async Task<RecoverPasswordStatus> SendVerifyCode()
        {
            var state = CheckPhoneNnmber();

            if (state == RecoverPasswordStatus.EmailAddressIsValid)
            {
                // The countdown starts without being awaited and before the request, so it runs
                // its full interval even when the request fails.
                CountDownSendButton();
                try
                {
                    IsBusy = true;
                    state = await SendPhoneVerifyCode();
                }
                finally
                {
                    IsBusy = false;
                }
            }

            return state;
        }

        protected override void OnSubmitCommandIsEnable()
        {
            // Whitespace-only values count as filled here, unlike in SendRecoverPassword, which
            // rejects a whitespace verify code.
            if (string.IsNullOrEmpty(PhoneNumber) || string.IsNullOrEmpty(VerifyCode) || string.IsNullOrEmpty(Password) || string.IsNullOrEmpty(ConfirmPassword))
            {
                if (SubmitCommand.IsEnabled)
                    SubmitCommand.IsEnabled = false;
            }
            else
            {
                SubmitCommand.IsEnabled = true;
            }
        }

        public async Task<RecoverPasswordStatus> SendPhoneVerifyCode()
        {
            return await RegisterAccountManager.SendRecoverPasswordVerifyCode(_phoneNumber);
        }

        protected override async Task<RecoverPasswordStatus> RecoverPassword()
        {
            // ServerError stays only if SendRecoverPassword throws; the exception still propagates
            // after IsBusy is cleared.
            RecoverPasswordStatus result = RecoverPasswordStatus.ServerError;
            try
            {
                IsBusy = true;
                result = await SendRecoverPassword();
            }
            finally
            {
                IsBusy = false;
            }

            return result;
        }

        public async Task<RecoverPasswordStatus> SendRecoverPassword()
        {
            var status = CheckPhoneNnmber();
            if (status != RecoverPasswordStatus.EmailAddressIsValid)
                return status;

            if (string.IsNullOrWhiteSpace(VerifyCode))
                return RecoverPasswordStatus.VerifyCodeIsRequired;

            // ProCheck also returns EmailAddressIsValid on success, so the same comparison covers
            // the password rules.
            status = ProCheck();
            if (status != RecoverPasswordStatus.EmailAddressIsValid)
                return status;
            return await RegisterAccountManager.RecoverPassword(_phoneNumber, VerifyCode, Password);
        }

        #endregion
    }
}
