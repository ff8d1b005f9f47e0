/*
 * Payment dialog for a training order. The constructor copies the order's id, currency and total,
 * then builds Alipay and Wechat payment info with QR codes for RMB orders, or PayPal info
 * otherwise. The two RMB choices are kept mutually exclusive through their setters. On Android or
 * iOS the pay command checks that the chosen app is installed, closes this dialog and opens a pay
 * popup with the URL. A matching pay-success event from the training manager shows a hint and
 * closes the dialog, and closing disposes it, which unsubscribes that handler.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Enums;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.OrderForm;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class TrainingPaymentViewModel : ModalPageViewModel, ITrainingPaymentViewModel
    {
        private Managers.Interfaces.ITrainingManager _trainingManager;
        private IUIManager _uiManager;

        private Common.Interfaces.IPlatformManager _platformManager;

        private string _id;
        /// <summary>
        /// Alipay is the default choice. The RMB branch of the constructor overwrites both fields,
        /// and for other currencies they stay at true and false.
        /// </summary>
        private bool _isAlipayPay = true, _isWechatPay;

        private CurrencyType _currencyType;
        private string _currencySymbol;
        private float _totalAmount;
        private TrainingPaymentInfo _alipayInfo, _wechatInfo, _paypalInfo;
        private bool _isAgree;
        private OrderFormInfo _orderFormInfo;

        public string Id
        {
            get => _id;
            set
            {
                if (_id != value)
                {
                    _id = value;
                    OnPropertyChanged(() => Id);
                }
            }
        }

        public string CurrencySymbol
        {
            get => _currencySymbol;
            set
            {
                if (_currencySymbol != value)
                {
                    _currencySymbol = value;
                    OnPropertyChanged(() => CurrencySymbol);
                }
            }
        }

        public float TotalAmount
        {
            get => _totalAmount;
            set
            {
                if (_totalAmount != value)
                {
                    _totalAmount = value;
                    OnPropertyChanged(() => TotalAmount);
                }
            }
        }

        /// <summary>
        /// Set once in the constructor from the currency type; it decides between the Alipay/Wechat
        /// pair and PayPal in the constructor and in OnPayment.
        /// </summary>
        public bool IsRmb { get; set; }

        public TrainingPaymentInfo AlipayInfo
        {
            get => _alipayInfo;
            set
            {
                if (_alipayInfo != value)
                {
                    _alipayInfo = value;
                    OnPropertyChanged(() => AlipayInfo);
                }
            }
        }

        public TrainingPaymentInfo WechatInfo
        {
            get => _wechatInfo;
            set
            {
                if (_wechatInfo != value)
                {
                    _wechatInfo = value;
                    OnPropertyChanged(() => WechatInfo);
                }
            }
        }

        public TrainingPaymentInfo PaypalInfo
        {
            get => _paypalInfo;
            set
            {
                if (_paypalInfo != value)
                {
                    _paypalInfo = value;
                    OnPropertyChanged(() => PaypalInfo);
                }
            }
        }

        public bool IsAlipayPay
        {
            get => _isAlipayPay;
            set
            {
                if (_isAlipayPay != value)
                {
                    // The choice only sticks if Alipay has a URL, and this reads AlipayInfo, which
                    // the constructor assigns only for RMB orders. Example: Wechat is selected and
                    // Alipay is enabled. Setting true stores true and sets IsWechatPay to false,
                    // whose setter sets IsAlipayPay to true; that already matches, so the setter
                    // returns. With Alipay disabled, the stored value becomes false and
                    // IsWechatPay is set to true instead.
                    _isAlipayPay = value && AlipayInfo.IsEnabled;
                    IsWechatPay = !_isAlipayPay;
                    OnPropertyChanged(() => IsAlipayPay);
                }
            }
        }

        public bool IsWechatPay
        {
            get => _isWechatPay;
            set
            {
                if (_isWechatPay != value)
                {
                    // This mirrors IsAlipayPay: the value is kept only when Wechat has a URL, and
                    // the other flag is set to its complement. The equality check in each setter
                    // stops the mutual calls after one round trip.
                    _isWechatPay = value && WechatInfo.IsEnabled;
                    IsAlipayPay = !_isWechatPay;
                    OnPropertyChanged(() => IsWechatPay);
                }
            }
        }
        public bool IsAgree
        {
            get => _isAgree;
            set
            {
                if (_isAgree != value)
                {
                    _isAgree = value;
                    OnPropertyChanged(() => IsAgree);
                }
            }
        }

        public ButtonCommand PaymentCommand { get; }

        public ButtonCommand AlipayPayCommand { get; }

        public ButtonCommand WechatPayCommand { get; }

        public ButtonCommand ServiceAgreementCommand { get; }

        public TrainingPaymentViewModel(OrderFormInfo orderFormInfo)
        {
            _trainingManager = AppManager.Instance.GetManager<Managers.Interfaces.ITrainingManager>();
            // The handler stays subscribed for the life of this view model until DoDispose removes
            // it when the dialog closes.
            _trainingManager.OrderFormPaySuccessed += OnOrderFormPaySuccessed;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _platformManager = AppManager.Instance.GetManager<Common.Interfaces.IPlatformManager>();

            Id = orderFormInfo.Id;
            _currencyType = orderFormInfo.CurrencyType;
            IsRmb = _currencyType == CurrencyType.RMB;
            CurrencySymbol = orderFormInfo.CurrencySymbol;
            TotalAmount = orderFormInfo.TotalAmount;
            _orderFormInfo = orderFormInfo;

            PaymentCommand = new ButtonCommand(OnPayment, "");
            AlipayPayCommand = new ButtonCommand(OnAlipayPay, "");
            WechatPayCommand = new ButtonCommand(OnWechatPay, "");
            ServiceAgreementCommand = new ButtonCommand(ShowServiceAgreement, "");

            if (IsRmb)
            {
                // FirstOrDefault with ?. yields a null URL when the order has no entry for that
                // method, which gives a disabled info with no QR code.
                AlipayInfo = new TrainingPaymentInfo(orderFormInfo.PaymentUrls.FirstOrDefault(x => x.PaymentMethod == PaymentMethod.Alipay)?.Url);
                WechatInfo = new TrainingPaymentInfo(orderFormInfo.PaymentUrls.FirstOrDefault(x => x.PaymentMethod == PaymentMethod.Wechat)?.Url);

                // These fields are written directly, which bypasses the setters' coupling and
                // notifications. Example: with no Alipay URL, _isAlipayPay is false and
                // _isWechatPay is true, so Wechat is preselected.
                _isAlipayPay = AlipayInfo.IsEnabled;
                _isWechatPay = !_isAlipayPay;
            }
            else
            {
                PaypalInfo = new TrainingPaymentInfo(orderFormInfo.PaymentUrls.FirstOrDefault(x => x.PaymentMethod == PaymentMethod.Paypal)?.Url);
            }
        }

        /// <summary>
        /// async void, so an exception from fetching the URL is caught here rather than returned
        /// to the caller, and IsBusy is reset in every case.
        /// </summary>
        protected async void ShowServiceAgreement(object obj)
        {
            IsBusy = true;
            try
            {
                var trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
                var url = await trainingManager.GetCourseAgreementUrl();
                _uiManager.ShowPageAsync<ITrainingServiceAgreementViewModel>(new TrainingServiceAgreementViewModel(url));
            }
            catch (Exception)
            {
                // The agreement page is simply not shown when its link cannot be fetched.
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void OnOrderFormPaySuccessed(object sender, OrderFormPaySuccessedArgs e)
        {
            // The handler reacts only to a success for this order's commodity and commodity id;
            // events for other orders are ignored.
            if (e.Commodity == _orderFormInfo.Commodity && e.CommodityId == _orderFormInfo.CommodityId)
            {
                // The hint and the close run through the platform's main dispatcher rather than
                // directly in the event handler.
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    _uiManager.ShowHintMessage("PaySuccess");
                    OnClosedRequest();
                });
            }
        }

        protected override void DoDispose()
        {
            // Unsubscribing stops pay-success events from reaching a closed dialog;
            // OnClosedRequest calls Dispose.
            _trainingManager.OrderFormPaySuccessed -= OnOrderFormPaySuccessed;
        }

        protected void OnPayment(object obj)
        {
            // On any other operating system this command does nothing.
            if (_platformManager.OSType == Common.Interfaces.OSType.Android || _platformManager.OSType == Common.Interfaces.OSType.IOS)
            {
                var paymentUrl = string.Empty;
                if (IsRmb)
                {
                    if (IsAlipayPay)
                    {
                        if (!_platformManager.IsInstalledApp(AppEnum.Alipay))
                        {
                            _uiManager.ShowHintMessage("NoAlipay");
                            return;
                        }
                        paymentUrl = AlipayInfo.Url;
                    }

                    // Alipay and Wechat are checked one after the other. Because their setters
                    // keep them exclusive, normally only one branch assigns the URL. A missing app
                    // shows a hint and leaves the dialog open.
                    if (IsWechatPay)
                    {
                        if (!_platformManager.IsInstalledApp(AppEnum.Wechat))
                        {
                            _uiManager.ShowHintMessage("NoWechat");
                            return;
                        }
                        paymentUrl = WechatInfo.Url;
                    }
                }
                else
                {
                    // PayPal gets no installed-app check.
                    paymentUrl = PaypalInfo.Url;
                }

                // An empty or null URL, as for a disabled method, leaves the dialog open and does
                // nothing more.
                if (!string.IsNullOrEmpty(paymentUrl))
                {
                    // This dialog is closed and disposed before the popup opens, so its
                    // pay-success handler is already removed. The popup receives the order id,
                    // commodity, referer and callback pattern.
                    OnClosedRequest();
                    ITrainingPayPopupViewModel popupViewModel = new TrainingPayPopupViewModel(Id, _orderFormInfo.Commodity, _orderFormInfo.CommodityId, paymentUrl, _orderFormInfo.Referer, _orderFormInfo.CallbackRegexStr);
                    _uiManager.ShowPageAsync<ITrainingPayPopupViewModel>(popupViewModel);
                }
            }
        }

        protected void OnAlipayPay(object obj)
        {
            IsAlipayPay = true;
        }

        protected void OnWechatPay(object obj)
        {
            IsWechatPay = true;
        }

        protected override void OnClosedRequest()
        {
            // Dispose runs before the base close, so every close path, including pay success and
            // the hand-off to the popup, unsubscribes from the training manager.
            Dispose();
            base.OnClosedRequest();
        }
    }

    /// <summary>
    /// Holds one payment method's URL. IsEnabled is false for a null, empty or whitespace URL, and
    /// QrCode is generated only when enabled, so it stays null otherwise.
    /// </summary>
    public class TrainingPaymentInfo
    {
        public string Url { get; }
        public byte[] QrCode { get; }
        public bool IsEnabled { get; }

        public TrainingPaymentInfo(string url)
        {
            Url = url;
            IsEnabled = !string.IsNullOrWhiteSpace(url);
            if (IsEnabled)
            {
                QrCode = QrCodeGenerator.GenerateImage(url);
            }
        }
    }
}
