/*
 * Email variant of the password-recovery tab. It tracks the address and keeps the send-code button
 * enabled whenever the address is non-empty. Before asking the account manager to send a code, or
 * before submitting the code with the new password, it checks the address format. Busy state wraps
 * each server call, and the password rules come from the base class ProCheck.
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
    internal class EmailRecoverViewModel: RecoverPasswordBaseViewModel
    {
        #region 字段属性

        private string _emailAddress;
        #endregion

        public string EmailAddress
        {
            get { return _emailAddress; }
            set
            {
                if (_emailAddress != value)
                {
                    _emailAddress = value;
                    OnPropertyChanged(() => EmailAddress);
                    // Raises CanExecuteChanged so the command re-queries
                    // CanSendVerifyCommanExecuted with the new address.
                    SendVerifyCommand.OnCanExecuteChanged();
                    OnSendVerifyCodeEnableChange();
                }
            }
        }

        protected override void OnSendVerifyCodeEnableChange()
        {
            // Only emptiness matters here. A whitespace-only address still enables the button, and
            // CheckEmailAddress later rejects it as EmailAddressIsEmpty.
            if (string.IsNullOrEmpty(_emailAddress))
            {
                SendVerifyCodeEnable = false;
                return;
            }

            SendVerifyCodeEnable = true;
        }

        private async Task<RecoverPasswordStatus> SendEmailVerifyCode()
        {
            return await RegisterAccountManager.SendRecoverPasswordVerifyCode(_emailAddress);
        }

        protected override async Task<RecoverPasswordStatus> SendVerifyCode()
        {
            #region 验证邮箱

            var status = CheckEmailAddress();
            if (status != RecoverPasswordStatus.Available)
                return status;
            
            //倒计时
            CountDownSendButton();
            // The countdown starts before the code is sent and is not awaited, so the send button
            // stays disabled for the full interval even if the send fails.
            try
            {
                IsBusy = true;
                //发送邮箱验证
                status = await SendEmailVerifyCode();
            }
            finally
            {
                // Cleared in finally so an exception from the manager still resets IsBusy; the
                // exception then reaches the base OnSendVerifyCode, which logs it.
                IsBusy = false;
            }

            #endregion

            return status;
        }

        protected override async Task<RecoverPasswordStatus> RecoverPassword()
        {
            RecoverPasswordStatus status = RecoverPasswordStatus.RecoverPasswordFail;

            try
            {
                IsBusy = true;
                // Any exception passes through after IsBusy is reset, and the base
                // OnRecoverPassword logs it and reports ConnectFail.
                status =await SendRecoverPassword();
            }
            finally
            {
                IsBusy = false;
            }

            return status;
        }


        public async Task<RecoverPasswordStatus> SendRecoverPassword()
        {
            // Checks stop at the first failure: the address, then a non-blank code, then ProCheck
            // for the password rules and the confirmation match. Only after all of these does the
            // server call run.
            var status = CheckEmailAddress();

            if(status != RecoverPasswordStatus.Available)
                return status;
       
            //检查验证码是否为空            
            if (string.IsNullOrWhiteSpace(VerifyCode))
            {
                return RecoverPasswordStatus.VerifyCodeIsInvalid;
            }    

            //检查密码格式
            status = ProCheck();

            if(status != RecoverPasswordStatus.Available)
                return status;

            return await RegisterAccountManager.RecoverPassword(EmailAddress, VerifyCode, Password);
        }

        protected override bool CanSendVerifyCommanExecuted(object arg)
        {
            return !string.IsNullOrEmpty(_emailAddress);   
        }
        public RecoverPasswordStatus CheckEmailAddress()
        {
            if (string.IsNullOrWhiteSpace(_emailAddress))
            {
                return RecoverPasswordStatus.EmailAddressIsEmpty;
            }
            if (!Validator.IsEmail(_emailAddress))
            {
                return RecoverPasswordStatus.EmailAddressIsInvalid;
            }

            return RecoverPasswordStatus.Available;
        }

        /// <summary>
        /// Called from the base class setters of VerifyCode, Password and ConfirmPassword. Submit
        /// is enabled only when all four fields are non-empty, and the IsEnabled test avoids
        /// writing false when it is already false.
        /// </summary>
        protected override void OnSubmitCommandIsEnable()
        {
            if (string.IsNullOrEmpty(EmailAddress) 
                || string.IsNullOrEmpty(VerifyCode)
                || string.IsNullOrEmpty(Password)
                || string.IsNullOrEmpty(ConfirmPassword))
            {
                if (SubmitCommand.IsEnabled)
                    SubmitCommand.IsEnabled = false;
                return;
            }

            SubmitCommand.IsEnabled = true;
        }
    }
}
