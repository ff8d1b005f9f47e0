/*
 * Backs the modal dialog for buying a video. Either of two video descriptions fills the bindable
 * title, description, poster, price and formatted duration, and each constructor subscribes to the
 * training manager's pay-success event. PayCommand creates an order form, closes this dialog and
 * opens the payment page. A matching pay-success event shows a hint and closes the dialog on the
 * main dispatcher, and closing disposes the dialog, which unsubscribes from the event.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.OrderForm;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class BuyVideoViewModel : ModalPageViewModel, IBuyVideoViewModel
    {
        private Commodity _commodity;
        private string _commodityId;
        private CurrencyType _currencyType;
        private string _name;
        private string _information;
        private ITrainingManager _trainingManager;
        private IPlatformManager _platformManager;
        private IUIManager _uiManager;
        private byte[] _posterBytes;
        private bool _isAgree;

        public byte[] PosterBytes
        {
            get
            {
                return _posterBytes;
            }
            set
            {
                if (_posterBytes != value)
                {
                    _posterBytes = value;
                    this.OnPropertyChanged(() => this.PosterBytes);
                }
            }
        }
        public string Name
        {
            get { return this._name; }
            set
            {
                if (this._name != value)
                {
                    this._name = value;
                    this.OnPropertyChanged(() => this.Name);
                }
            }
        }
        public string Information
        {
            get { return this._information; }
            set
            {
                if (this._information != value)
                {
                    this._information = value;
                    this.OnPropertyChanged(() => this.Information);
                }
            }
        }
        public string Duration { get; }
        public string CurrencySymbol { get; }
        public float Price { get; }
        public bool IsAgree
        {
            get
            {
                return _isAgree;
            }
            set
            {
                if (_isAgree != value)
                {
                    _isAgree = value;
                    this.OnPropertyChanged(() => this.IsAgree);
                }
            }
        }
        public ButtonCommand PayCommand { get; }
        public ButtonCommand ServiceAgreementCommand { get; }
        /// <summary>
        /// Builds the dialog from a LocalVideo, keeping the video's own currency and price.
        /// </summary>
        public BuyVideoViewModel(LocalVideo video, byte[] posterBytes) {
            _trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            // This subscribes before the other managers are fetched. DoDispose removes it when the
            // dialog is closed through OnClosedRequest.
            _trainingManager.OrderFormPaySuccessed += OnOrderFormPaySuccessed;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _commodity = Commodity.Video;
            _commodityId = video.Id;
            _currencyType = video.CurrencyType;
            CurrencySymbol = _currencyType.GetCurrencySymbol();
            Price = video.Price;
            Name = video.Title;
            // Duration is in seconds and is shown as mm:ss, with an hh: prefix only when the hour
            // part is not zero. For example, 3725 gives second 05, minute (125/60)=02 and hour 01,
            // which makes "01:02:05", while 125 gives "02:05". A duration of zero or less leaves
            // Duration null.
            if (video.Duration > 0)
            {
                string second = (video.Duration % 60).ToString().PadLeft(2, '0');
                string minute = ((video.Duration % 3600) / 60).ToString().PadLeft(2, '0');
                string hour = (video.Duration / 3600).ToString().PadLeft(2, '0');
                Duration = (hour == "00" ? string.Empty : (hour + ":")) + (minute + ":" + second);
            }
            Information = video.Description;
            PosterBytes = posterBytes;
            PayCommand = new ButtonCommand(ToPay);
            ServiceAgreementCommand = new ButtonCommand(ShowServiceAgreement);
        }
        /// <summary>
        /// Builds the same dialog from a ShowVideoInfo, which is keyed by VideoId and has a
        /// nullable price.
        /// </summary>
        public BuyVideoViewModel(ShowVideoInfo video, byte[] posterBytes)
        {
            _trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            _trainingManager.OrderFormPaySuccessed += OnOrderFormPaySuccessed;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _commodity = Commodity.Video;
            _commodityId = video.VideoId; 
            // This description carries no currency, so the symbol always comes from CNY.
            _currencyType = CurrencyType.CNY;
            CurrencySymbol = _currencyType.GetCurrencySymbol();
            // A missing price is shown as 0. A present price is cast down to float.
            Price = video.Price == null ? 0f : (float)video.Price.Value;
            Name = video.VideoName;
            if (video.Duration > 0)
            {
                string second = (video.Duration % 60).ToString().PadLeft(2, '0');
                string minute = ((video.Duration % 3600) / 60).ToString().PadLeft(2, '0');
                string hour = (video.Duration / 3600).ToString().PadLeft(2, '0');
                Duration = (hour == "00" ? string.Empty : (hour + ":")) + (minute + ":" + second);
            }
            Information = video.Description;
            PosterBytes = posterBytes;
            PayCommand = new ButtonCommand(ToPay);
            ServiceAgreementCommand = new ButtonCommand(ShowServiceAgreement);
        }

        /// <summary>
        /// IsBusy covers the whole order-form request and is cleared in finally on every outcome.
        /// Exceptions are only logged, while a null order form shows the CreateOrderFail hint.
        /// </summary>
        protected async void ToPay(object obj)
        {
            this.IsBusy = true;
            try
            {
                OrderFormInfo orderFormInfo = await _trainingManager.CreateOrderForm(_commodity, _commodityId, TranslateHelper.Translate("FeeCourseTitle"));
                if (orderFormInfo != null)
                {
                    // The payment page opens only if this dialog is still visible when the request
                    // returns. The dialog closes and disposes first, then the payment page is
                    // shown.
                    if (this.IsVisible)
                    {
                        OnClosedRequest();
                        _uiManager.ShowPageAsync<ITrainingPaymentViewModel>(new TrainingPaymentViewModel(orderFormInfo));
                    }
                }
                else
                {
                    _uiManager.ShowHintMessage("CreateOrderFail");
                }

            }
            catch(Exception ex)
            {
                Logger.WriteLineError(string.Format("Enter course error:{0}", ex));
            }
            finally
            {
                this.IsBusy = false;
            }
        }
        /// <summary>
        /// The agreement URL is fetched each time the page is opened. IsBusy covers the wait, and a
        /// failed fetch is only logged.
        /// </summary>
        protected async void ShowServiceAgreement(object obj)
        {
            IsBusy = true;
            try
            {
                string url = await AppManager.Instance.GetManager<ITrainingManager>().GetCourseAgreementUrl();
                _uiManager.ShowPageAsync<ITrainingServiceAgreementViewModel>(new TrainingServiceAgreementViewModel(url));
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Show service agreement error:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }
        private void OnOrderFormPaySuccessed(object sender, OrderFormPaySuccessedArgs e)
        {
            Logger.WriteLineInfo("6666");
            // Both the commodity kind and the id must match, so payments for other items do not
            // close this dialog. The work is marshalled to the main dispatcher before touching the
            // UI.
            if (e.Commodity == _commodity && e.CommodityId == _commodityId)
            {
                _platformManager.MainDispatcher.Invoke(() => {
                    _uiManager.ShowHintMessage("PaySuccess");
                    OnClosedRequest();
                });
            }
        }
        /// <summary>
        /// Removes the pay-success handler added in whichever constructor ran.
        /// </summary>
        protected override void DoDispose()
        {
            _trainingManager.OrderFormPaySuccessed -= OnOrderFormPaySuccessed;
        }
        /// <summary>
        /// Disposing before the base close makes every close path drop the event subscription.
        /// </summary>
        protected override void OnClosedRequest()
        {
            Dispose();
            base.OnClosedRequest();
        }
    }
}
