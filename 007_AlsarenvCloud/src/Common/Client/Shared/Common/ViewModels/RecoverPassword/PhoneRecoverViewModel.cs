/*
 * Phone variant of the password-recovery tab, using a mobile number where the email tab uses an
 * address. The number setter refreshes the send command's can-execute state and the send-button
 * flag. Sending checks the number with Validator.IsMobile, starts the base countdown and asks the
 * account manager for a code. Submitting checks the number, the code and the password again before
 * calling RecoverPassword on the manager.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Managers;
using Alsaren.vCloud.Protocol.Messages.RegisterAccount;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Common.ViewModels.RecoverPassword
{
    internal class PhoneRecoverViewModel: RecoverPasswordBaseViewModel
    {

        private string _phoneNumber;

        public string PhoneNumber
        {
            get => _phoneNumber;
            set
            {
                if (_phoneNumber != value)
                {
                    _phoneNumber = value;
                    OnPropertyChanged(() => PhoneNumber);
                    SendVerifyCommand.OnCanExecuteChanged();
                    // SendVerifyCodeEnable tracks emptiness only, matching
                    // CanSendVerifyCommanExecuted; the number's format is checked only when the
                    // command runs.
                    OnSendVerifyCodeEnableChange();
                }
            }
        }
        
        protected override void OnSendVerifyCodeEnableChange()
        {
            if (String.IsNullOrEmpty(PhoneNumber))
            {
                SendVerifyCodeEnable = false;
                return;
            }

            SendVerifyCodeEnable = true;
        }

        public RecoverPasswordStatus CheckPhoneNnmber()
        {
            // Blank input yields PhoneNumberIsEmpty before the format check, so a number of only
            // spaces is reported as empty, not invalid.
            if (string.IsNullOrWhiteSpace(_phoneNumber))
            {
                return RecoverPasswordStatus.PhoneNumberIsEmpty;
            }
            if (!Validator.IsMobile(_phoneNumber))
            {
                return RecoverPasswordStatus.PhoneNumberIsInvalid;
            }

            return RecoverPasswordStatus.Available;
        }

        protected override bool CanSendVerifyCommanExecuted(object arg)
        {
            return !String.IsNullOrEmpty(PhoneNumber);
        }

        protected override async Task<RecoverPasswordStatus> SendVerifyCode()
        {
            #region 验证手机号

            // Validation comes before the countdown, so an empty or malformed number leaves the
            // send button enabled and only sets the status.
            var status = CheckPhoneNnmber();
            if (status != RecoverPasswordStatus.Available)
                return status;

            //倒计时
            CountDownSendButton();
            try
            {
                IsBusy = true;
                //发送短信验证
                status = await SendPhoneVerifyCode();
            }
            finally
            {
                // Reset in finally; an exception from the manager then reaches the base
                // OnSendVerifyCode and is logged there.
                IsBusy = false;
            }

            #endregion

            return status;
        }

        protected override void OnSubmitCommandIsEnable()
        {
            if (string.IsNullOrEmpty(PhoneNumber) 
                || string.IsNullOrEmpty(VerifyCode)
                || string.IsNullOrEmpty(Password)
                || string.IsNullOrEmpty(ConfirmPassword))
            {
                // Writes false only when submit is currently enabled. The method runs on each
                // change to VerifyCode, Password or ConfirmPassword in the base class.
                if (SubmitCommand.IsEnabled)
                    SubmitCommand.IsEnabled = false;
                return;
            }

            SubmitCommand.IsEnabled = true;
        }

        public async Task<RecoverPasswordStatus> SendPhoneVerifyCode()
        {
            // The manager receives the bare number string through the same method the email tab
            // uses for an address.
            return await RegisterAccountManager.SendRecoverPasswordVerifyCode(_phoneNumber);
        }

        protected override async Task<RecoverPasswordStatus> RecoverPassword()
        {
            RecoverPasswordStatus status = RecoverPasswordStatus.RecoverPasswordFail;

            try
            {
                IsBusy = true;
                status = await SendRecoverPassword();
            }
            finally
            {
                IsBusy = false;
            }

            return status;
        }


        public async Task<RecoverPasswordStatus> SendRecoverPassword()
        {
            // Example: a valid number with a blank code returns VerifyCodeIsInvalid without
            // touching the password fields or the server.
            var status = CheckPhoneNnmber();
            if (status != RecoverPasswordStatus.Available)
                return status;

            //检查验证码是否为空            
            if (string.IsNullOrWhiteSpace(VerifyCode))
            {
                return RecoverPasswordStatus.VerifyCodeIsInvalid;
            }

            //检查密码格式
            status = ProCheck();
            if (status != RecoverPasswordStatus.Available)
                return status;

            return await RegisterAccountManager.RecoverPassword(_phoneNumber, VerifyCode, Password);
        }
    }
}
