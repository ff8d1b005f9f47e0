/*
 * Interprets scanned QR text and turns it into either events for the page or direct server
 * actions. FinishScanQrCode picks a handler by the scan mode fixed at construction and, in Auto
 * mode, by the text's prefix. Terminal and account codes end in ValidQrCodeScand,
 * ValidAccountQrCodeScand or InvalidQrCodeScaned for the page to handle. Teaching and login codes
 * are handled here through managers fetched from AppManager, and their outcome is shown as UI hint
 * messages. The login and teaching handlers are async void, so FinishScanQrCode returns before
 * they finish.
 */
using System;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Mobile.Interface.ViewModel;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Mobile.ViewModel
{
    internal class ScanQrCodePageViewModel : BasePageViewModel, IScanQrCodePageViewModel
    {
        /// <summary>
        /// Fixed at construction; it decides how FinishScanQrCode treats every scan.
        /// </summary>
        private readonly ScanMode _scanMode;

        /// <summary>Raised with the hint to show for a code that is none of the app's.</summary>
        public event EventHandler<string> InvalidQrCodeScaned;

        /// <summary>
        /// Raised with the token taken after :// in a terminal code.
        /// </summary>
        public event EventHandler<ScanTerminalQrCodeArgs> ValidQrCodeScand;

        /// <summary>
        /// Raised with the id and name read from an account code.
        /// </summary>
        public event EventHandler<ScanAccountQrCodeArgs> ValidAccountQrCodeScand;

        public ScanViewLayoutViewModel ScanViewViewModel { get; }

        public ScanQrCodePageViewModel(ScanMode scanMode = ScanMode.Auto)
        {
            _scanMode = scanMode;
            // The scan view's label starts hidden.
            ScanViewViewModel = new ScanViewLayoutViewModel { IsLableVisible = false};
        }

        public void FinishScanQrCode(string content)
        {
            Logger.WriteLineInfo("Scan content:" + content);
            // Only the three listed modes are handled; any other value does nothing.
            switch (_scanMode)
            {
                case ScanMode.Auto:
                    // Prefixes are checked in this order, and text that matches none of them falls
                    // through to the account parser.
                    if (content.StartsWith("VCloudTerminal"))
                    {
                        ScanTerminalQrCode(content);
                    }
                    else if(content.StartsWith("VCloudTeaching"))
                    {
                        ScanTeachingQrcode(content);
                    }
                    else if(content.StartsWith("TAG_QRLogin"))
                    {
                        ScanLoginQrcode(content);
                    }
                    else
                    {
                        ScanAccountQeCode(content);
                    }
                    break;
                case ScanMode.ScanFriend:
                    ScanAccountQeCode(content);
                    break;
                case ScanMode.ScanTerminal:
                    ScanTerminalQrCode(content);
                    break;
            }
        }

        private async void ScanLoginQrcode(string content)
        {
            string[] loginInfo = content.Split('|');
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            // Example: TAG_QRLogin|abc123 splits into two parts, and abc123 is sent to
            // SendQRLoginAsync after the user confirms. Text with no | shows UnknownQRCode.
            if (loginInfo[0].Contains("TAG_QRLogin") && loginInfo.Length > 1)
            {
                Logger.WriteLineInfo($"Scan loginInfo[0]:{loginInfo[0]},loginInfo[1]:{loginInfo[1]}");
                var accoutManager = AppManager.Instance.GetManager<IAccountManager>();
                var accountDetail = accoutManager.CurrentAccountDetail;
                // Accounts with any consultation role, or holding a SuperUser or QualityControl
                // feature, are refused before any prompt is shown.
                if (accountDetail.ConsultationRoleType != ConsultationRoleType.None ||
                    accountDetail.Features.FirstOrDefault(
                        f => f.Name == "SuperUser" || f.Name == "QualityControl") != null)
                {
                    uiManager.ShowHintMessage("CurrentAccountDoesNotSupportScanningLogin");
                    return;
                }
                Logger.WriteLineInfo("accoutManager.CurrentAccountDetail.DisplayName:"+accoutManager.CurrentAccountDetail.DisplayName);
                MessageBoxResult result = await uiManager.ShowMessageBoxAsync("Prompt",
                    Alsaren.IUS.Common.Utilities.TranslateHelper.Translate($"ConfirmAccountNumber") + ":" + accoutManager.CurrentAccountDetail.DisplayName + " " + Alsaren.IUS.Common.Utilities.TranslateHelper.Translate($"Login") + " V10?",
                    MessageBoxButtonEnum.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    await accoutManager.SendQRLoginAsync(loginInfo[1]);
                }

            }
            else
            {
                uiManager.ShowHintMessage("UnknownQRCode");
            }
        }

        private async void ScanTeachingQrcode(string content)
        {
            try
            {
                var urlParts = content.Split(new[] { "://" }, StringSplitOptions.RemoveEmptyEntries);
                var result = urlParts[1].Split('&');
                string unique = result[0];
                string loginSource = result[1];
                string additionalInfo = result[2];
                // Sources other than UT are ignored with no message.
                if (loginSource.Equals("UT"))
                {
                    var teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
                    var uiManager = AppManager.Instance.GetManager<IUIManager>();
                    ScanResult scanResult = await teachingManager.TeachingScanLogin(unique, additionalInfo);
                    // Results other than Success and LackRight show the Unknow hint.
                    if (scanResult == ScanResult.Success)
                    {
                        uiManager.ShowHintMessage("ScanTeachingQrcodeSuccess");
                    }
                    else if (scanResult == ScanResult.LackRight)
                    {
                        uiManager.ShowHintMessage("WrongRoleType");
                    }
                    else
                    {
                        uiManager.ShowHintMessage("Unknow");
                    }


                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"ScanTeachingQrcode Error:{e}");
            }
        }

        private void ScanTerminalQrCode(string content)
        {
            var token = string.Empty;
            
            // In ScanTerminal mode, text without this prefix leaves the token empty, so the code
            // is reported invalid.
            if (content.StartsWith("VCloudTerminal"))
            {
                var urlParts = content.Split(new []{"://"} , StringSplitOptions.RemoveEmptyEntries);
                token = urlParts.Length > 1 ? urlParts[1] : string.Empty;
            }

            if (string.IsNullOrWhiteSpace(token))
            {
                this.InvalidQrCodeScaned?.Invoke(this, "InvalidQRCode");
                return;
            }

            this.ValidQrCodeScand?.Invoke(this, new ScanTerminalQrCodeArgs(token));
        }

        private void ScanAccountQeCode(string content)
        {
            QrCodeParameter qrCodeParameter = QrCodeParameter.Deserialize(content);
            string accountId = qrCodeParameter.GetDecodeValue("AccountId");
            string accountName = qrCodeParameter.GetValue("AccountName");
            // Only the account id is required; the name is passed on even if it is empty.
            if (string.IsNullOrWhiteSpace(accountId))
            {
                this.InvalidQrCodeScaned?.Invoke(this, "InvalidQRCode");
                return;
            }
            this.ValidAccountQrCodeScand?.Invoke(this, new ScanAccountQrCodeArgs(accountId, accountName));
        }
    }
}
