/*
 * Drives email-based password recovery on top of RecoverPasswordBaseViewModel, which owns the
 * verify code, the password fields, the commands and the countdown. Editing EmailAddress refreshes
 * whether the send-code button can run. Pressing it reaches SendVerifyCode, which validates the
 * address, starts the base countdown and asks RegisterAccountManager to mail a code. Submitting
 * reaches RecoverPassword, which wraps SendRecoverPassword in IsBusy; that method checks the
 * address, the presence of a code and then the base ProCheck password rules before the server
 * call. EmailAddressIsValid is the pass value of every local check.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Protocol.Messages.RegisterAccount;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels.RecoverPassword
{
    public class EmailRecoverViewModel : RecoverPasswordBaseViewModel
    {
        #region Property

        private string _emailAddress;

        public string EmailAddress
        {
            get => _emailAddress;
            set
            {
                if (_emailAddress != value)
                {
                    _emailAddress = value;
                    OnPropertyChanged<string>(() => EmailAddress);//MVVMLIGHT需要从对象中获取当前属性
                    // Makes the command re-query CanSendVerifyCommanExecuted, which only tests for
                    // a non-empty address; the format is checked later, in SendVerifyCode. Only
                    // send-code state is refreshed here, while SubmitCommand is recomputed from
                    // the base VerifyCode, Password and ConfirmPassword setters.
                    SendVerifyCommand.OnCanExecuteChanged();
                    OnSendVerifyCodeEnableChange();
                }
            }
        }

        protected override void OnSendVerifyCodeEnableChange()
        {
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

        #endregion

        protected override async Task<RecoverPasswordStatus> SendVerifyCode()
        {
            var state = CheckEmailAddress();

            if (state == RecoverPasswordStatus.EmailAddressIsValid)
            {
                // The countdown starts without being awaited and before the request, so the button
                // stays disabled for the whole interval even when sending fails or returns an
                // error status.
                CountDownSendButton();
                try
                {
                    IsBusy = true;
                    state = await SendEmailVerifyCode();
                }
                finally
                {
                    IsBusy = false;
                }
            }

            return state;
        }

        protected override async Task<RecoverPasswordStatus> RecoverPassword()
        {
            // ServerError is returned only if SendRecoverPassword throws, because the finally
            // block still clears IsBusy before the exception leaves.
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
            var status = CheckEmailAddress();
            if (status != RecoverPasswordStatus.EmailAddressIsValid)
                return status;

            if (string.IsNullOrWhiteSpace(VerifyCode))
                return RecoverPasswordStatus.VerifyCodeIsRequired;

            // ProCheck reports a good password as EmailAddressIsValid, the same value
            // CheckEmailAddress uses, so one comparison covers both checks.
            status = ProCheck();
            if (status != RecoverPasswordStatus.EmailAddressIsValid)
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
                return RecoverPasswordStatus.EmailAddressIsRequired;

            if (!Validator.IsEmail(_emailAddress))
                return RecoverPasswordStatus.IncorrectEmailFormat;

            return RecoverPasswordStatus.EmailAddressIsValid;
        }

        protected override void OnSubmitCommandIsEnable()
        {
            // IsNullOrEmpty counts a whitespace-only verify code as filled, so submit becomes
            // enabled, and SendRecoverPassword then answers VerifyCodeIsRequired for it.
            if (string.IsNullOrEmpty(EmailAddress) || string.IsNullOrEmpty(VerifyCode) || string.IsNullOrEmpty(Password) || string.IsNullOrEmpty(ConfirmPassword))
            {
                // Writes IsEnabled only when it is currently true.
                if (SubmitCommand.IsEnabled)
                    SubmitCommand.IsEnabled = false;
            }
            else
            {
                SubmitCommand.IsEnabled = true;
            }
        }
    }
}
