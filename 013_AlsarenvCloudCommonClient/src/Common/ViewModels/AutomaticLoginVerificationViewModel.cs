/*
 * Modal view model for entering a verification code sent to a phone, reporting the result through
 * VerificationCodeChanged. Submit raises the event with the entered code, or an empty string when
 * none was typed. Close raises it with null, so a listener can tell a cancel from an empty
 * submission. Both then defer to the base modal handling.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels
{
    public  class AutomaticLoginVerificationViewModel : ModalPageViewModel, IAutomaticLoginVerificationViewModel
    {
        private string mPhone = null;
        /// <summary>
        /// Recomputed on every read by inserting the phone number given to the constructor into the
        /// translated message.
        /// </summary>
        public string PromptInformation => string.Format(TranslateHelper.Translate("SuccessedToSendTheVerificationCode"), mPhone);

        public event Action<string> VerificationCodeChanged;

        private string _verificationCode;
        public string VerificationCode
        {
            get
            {
                return _verificationCode;
            }
            set
            {
                if (_verificationCode != value)
                {
                    _verificationCode = value;
                    OnPropertyChanged(() => VerificationCode);
                }
            }
        }

        public AutomaticLoginVerificationViewModel(string phone)
        {
            mPhone = phone;
        }

        protected override void OnExecuteSubmitCommand(object o)
        {

            VerificationCodeChanged?.Invoke(string.IsNullOrEmpty(VerificationCode) ? string.Empty : VerificationCode);
            base.OnExecuteSubmitCommand(o);
        }

        protected override void OnExecuteClose(object o)
        {
            // Null here marks a cancel, as distinct from the empty string sent on submit.
            VerificationCodeChanged?.Invoke(null);
            base.OnExecuteClose(o);
        }

    }
}
