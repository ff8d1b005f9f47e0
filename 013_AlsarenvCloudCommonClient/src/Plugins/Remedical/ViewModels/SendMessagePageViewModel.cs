/*
 * Sends a share to one mobile number by SMS. The PhoneNumber setter enables the SendMessage
 * command only while Validator.IsMobile accepts the text. The command calls the share manager with
 * the share type and key given at construction and the current language. The result status either
 * closes the page with a success hint or sets PromptInfo to explain why nothing was sent.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Share;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public class SendMessagePageViewModel : BasePageViewModel, ISendMessagePageViewModel
    {
        private string _phoneNumber;
        private IShareManager _shareManager;
        private ShareType _shareType;
        private string _shareKey;
        private IUIManager _uiManager;
        public string _promptInfo;
        public ButtonCommand SendMessage { get; }


        public string PhoneNumber
        {
            get
            {
                return _phoneNumber;
            }
            // This raises PropertyChanged on every assignment, even for an unchanged value, and
            // re-checks the number each time, so the button follows the text as it is typed.
            set
            {
                _phoneNumber = value;
                base.OnPropertyChanged(() => PhoneNumber);
                if (Validator.IsMobile(_phoneNumber))
                {
                    SendMessage.IsEnabled = true;
                }
                else
                {
                    SendMessage.IsEnabled = false;
                }
            }
        }

        public string PromptInfo
        {
            get => _promptInfo;
            set
            {
                if (_promptInfo != value)
                {
                    _promptInfo = value;
                    base.OnPropertyChanged(() => PromptInfo);
                }
            }
        }

        public SendMessagePageViewModel(ShareType shareType, string shareKey)
        {
            _shareType = shareType;
            _shareKey = shareKey;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _shareManager =
                AppManager.Instance.GetManager<IShareManager>();
            // The command starts disabled because no number has been entered yet.
            SendMessage = new ButtonCommand(OnSendMessageInfo, "OnSendMessageinfo")
            {
                IsEnabled = false
            };
        }

        /// <summary>
        /// This is async void. IsBusy stays set for the whole call and is cleared in finally
        /// whatever happens. Exceptions are only logged and leave PromptInfo unchanged.
        /// </summary>
        private async void OnSendMessageInfo(object obj)
        {
            base.IsBusy = true;
            try
            {
                var phoneSet = new List<string>();
                // A null number sends an empty list rather than a list that holds null.
                if (_phoneNumber != null)
                {
                    phoneSet.Add(_phoneNumber);
                }
                var result = await _shareManager.SendMessageAsync(phoneSet, _shareType, _shareKey, TranslateHelper.CurrentLanguage);
                if (result != null)
                {
                    // Success requests closing before the hint is shown. Fail appends the server
                    // ResultCode in parentheses. Any other status leaves the page unchanged.
                    switch (result.Status)
                    {
                        case SendMessageStatus.Success:
                            OnClosedRequest();
                            _uiManager.ShowHintMessage("SendMessageSuccess");
                            break;
                        case SendMessageStatus.Frequent:
                            PromptInfo = TranslateHelper.Translate("FrequentSMS");
                            break;
                        case SendMessageStatus.Fail:
                            PromptInfo = $"{TranslateHelper.Translate("SendMessageFailure")}({result.ResultCode})";
                            break;
                    }
                }
                else
                {
                    // A null result is treated as a network problem.
                    PromptInfo = TranslateHelper.Translate("AbnormalNetworkHint");
                }
            }
            catch (Exception ex)
            {

                Logger.WriteLineError($@"SendMessage Exception :{ex}");
            }
            finally
            {
                base.IsBusy = false;
            }
        }
    }
}
