/*
 * Page for sending a share link by SMS. The user types a phone number, and the send button is
 * enabled only while Validator.IsMobile accepts it. Pressing the button sends the share type,
 * share key and current UI language through the share manager. On success the page closes and a
 * hint is shown; on failure the result is written to PromptInfo for display.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Resources;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Share;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Models;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Share;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels
{
    public class SendMessagePageViewModel : BasePageViewModel, ISendMessagePageViewModel
    {
        #region 变量

        private string _phoneNumber;
        private IShareManager _shareManager;
        private ShareType _shareType;
        private string _shareKey;
        private IUIManager _uiManager;

        #endregion

        #region 属性

        /// <summary>
        /// Message按钮命令。
        /// </summary>
        public ButtonCommand SendMessage { get; }

        /// <summary>
        /// 联系电话。
        /// </summary>
        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set
            {
                // Notifies first, then re-checks the number on every assignment, so the button
                // state always follows the latest text.
                _phoneNumber = value;
                this.OnPropertyChanged(() => this.PhoneNumber);
                if (Validator.IsMobile(this._phoneNumber))
                {
                    this.SendMessage.IsEnabled = true;
                }
                else
                {
                    this.SendMessage.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// A public field backing PromptInfo; writing to it directly bypasses the change
        /// notification.
        /// </summary>
        public string _promptInfo;

        /// <summary>
        /// 提示信息。
        /// </summary>
        public string PromptInfo
        {
            get => this._promptInfo;
            set
            {
                if (this._promptInfo != value)
                {
                    this._promptInfo = value;
                    this.OnPropertyChanged(() => this.PromptInfo);
                }
            }
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// The send button starts disabled until a number passes validation.
        /// </summary>
        public SendMessagePageViewModel(ShareType shareType, string shareKey
        )
        {
            this._shareType = shareType;
            this._shareKey = shareKey;
            this._uiManager = AppManager.Instance.GetManager<IUIManager>();
            this._shareManager = AppManager.Instance.GetManager<IShareManager>();
            this.SendMessage = new ButtonCommand(this.OnSendMessageInfo, "OnSendMessageinfo")
            {
                IsEnabled = false
            };
        }

        #endregion

        #region 命令处理

        /// <summary>
        /// 点击发送按钮触发事件。
        /// </summary>
        /// <param name="obj"></param>
        private async void OnSendMessageInfo(object obj)
        {
            // IsBusy is reset in the finally block, so the busy state ends even when sending
            // throws.
            IsBusy = true;
            try
            {
                var mobileNumbers = new List<string>();
                // A null number sends an empty recipient list instead of a list holding null.
                if (_phoneNumber != null)
                    mobileNumbers.Add(this._phoneNumber);
                var result = await this._shareManager.SendMessageAsync(mobileNumbers, this._shareType, _shareKey, TranslateHelper.CurrentLanguage);
                // A null result is treated as a network problem rather than as a send failure.
                if (result != null)
                {
                    switch (result.Status)
                    {
                        case SendMessageStatus.Success:
                            // The close request is raised before the success hint is shown.
                            this.OnClosedRequest();
                            this._uiManager.ShowHintMessage("SendMessageSuccess");
                            break;
                        case SendMessageStatus.TooOften:
                            this.PromptInfo = TranslateHelper.Translate("FrequentSMS");
                            break;
                        case SendMessageStatus.Fail:
                            // Appends the server result code in parentheses after the translated
                            // failure text, for example "...(42)" when ResultCode is 42.
                            this.PromptInfo = $"{TranslateHelper.Translate("SendMessageFailure")}({result.ResultCode})";
                            break;
                    }
                }
                else
                {
                    this.PromptInfo = TranslateHelper.Translate("AbnormalNetworkHint");
                }
            }
            catch (Exception ee)
            {
                // Exceptions are only logged, so PromptInfo keeps its previous text.
                Logger.WriteLineError($"SendMessage Exception :{ee}");
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion
    }
}
