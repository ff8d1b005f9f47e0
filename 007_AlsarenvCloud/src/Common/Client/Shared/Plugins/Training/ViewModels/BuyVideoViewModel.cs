/*
 * Shows a purchase page for one fee video, following the same flow as the course purchase page.
 * The constructor subscribes to OrderFormPaySuccessed first, then copies title, description,
 * price, currency symbol and a formatted duration from the LocalVideo. PayCommand creates an order
 * form for the video and replaces this modal with the payment page while it is still visible; a
 * matching pay-success event shows a hint and closes it. OnClosedRequest disposes first, which
 * detaches the event handler.
 */
using System;
using Xamarin.Forms;
using Alsaren.IUS.Common.Client.Resources;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Client.Plugins.Signin;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.IUS.Common.Client.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.IUS.Common.Client.Controls;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Resources;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.OrderForm;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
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
            get { return _posterBytes; }
            set
            {
                if (_posterBytes != value)
                {
                    _posterBytes = value;
                    OnPropertyChanged(() => PosterBytes);
                }
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(() => Name);
                }
            }
        }

        public string Information
        {
            get { return _information; }
            set
            {
                if (_information != value)
                {
                    _information = value;
                    OnPropertyChanged(() => Information);
                }
            }
        }

        /// <summary>
        /// Formatted text rather than seconds; it stays null when the video has no positive
        /// duration.
        /// </summary>
        public string Duration { get; }
        public string CurrencySymbol { get; }
        public float Price { get; }

        #region Properties

        public bool IsAgree
        {
            get { return _isAgree; }
            set
            {
                if (_isAgree != value)
                {
                    _isAgree = value;
                    OnPropertyChanged(() => IsAgree);
                }
            }
        }

        #endregion Properties

        #region Commands

        public ButtonCommand PayCommand { get; }
        public ButtonCommand ServiceAgreementCommand { get; }

        #endregion Commands

        #region CTORs

        public BuyVideoViewModel(LocalVideo video, byte[] posterBytes)
        {
            _trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            // Attached at the very start of construction; DoDispose removes it.
            _trainingManager.OrderFormPaySuccessed += OnOrderFormPaySuccessed;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _commodity = Commodity.Video;
            _commodityId = video.Id;
            _currencyType = video.CurrencyType;
            CurrencySymbol = _currencyType.GetCurrencySymbol();
            Price = video.Price;
            Name = video.Title;
            if (video.Duration > 0)
            {
                // Example: 3725 seconds gives second "05" (3725 % 60), minute "02" (125 / 60) and
                // hour "01", so "01:02:05"; 125 seconds has hour "00", which is dropped, giving
                // "02:05".
                var second = (video.Duration % 60).ToString().PadLeft(2, '0');
                var minute = (video.Duration % 3600 / 60).ToString().PadLeft(2, '0');
                // Hours are not capped at 24, so 90000 seconds gives hour "25".
                var hour = (video.Duration / 3600).ToString().PadLeft(2, '0');
                Duration = (hour == "00" ? string.Empty : hour + ":") + minute + ":" + second;
            }

            Information = video.Description;
            PosterBytes = posterBytes;
            PayCommand = new ButtonCommand(ToPay, "");
            ServiceAgreementCommand = new ButtonCommand(ShowServiceAgreement, "");
        }

        protected async void ToPay(object obj)
        {
            IsBusy = true;
            try
            {
                // Same order call as the course page, but with Commodity.Video and the video id;
                // the translated title key is the same.
                var currentCourse = await _trainingManager.CreateOrderForm(_commodity, _commodityId, TranslateHelper.Translate("FeeCourseTitle"));
                if (currentCourse != null)
                {
                    // If the page was closed while the order was being created, the result is
                    // dropped and no payment page opens.
                    if (IsVisible)
                    {
                        // Closing disposes this modal and detaches its pay-success handler before
                        // the payment page is shown.
                        OnClosedRequest();
                        _uiManager.ShowPageAsync<ITrainingPaymentViewModel>(
                            new TrainingPaymentViewModel(currentCourse));
                    }
                }
                else
                {
                    _uiManager.ShowHintMessage("CreateOrderFail");
                }
            }
            catch (Exception e)
            {
                // Exceptions are only logged, and the user gets no hint, unlike the null-order
                // case.
                Logger.WriteLineError($"Enter course error:{e}");
            }
            finally
            {
                // Reset in finally so the busy state clears on every outcome.
                IsBusy = false;
            }
        }

        /// <summary>
        /// If the URL fetch throws, the error is logged and IsBusy is reset.
        /// </summary>
        protected async void ShowServiceAgreement(object obj)
        {
            IsBusy = true;
            try
            {
                var trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
                // Videos use the same course agreement URL.
                var url = await trainingManager.GetCourseAgreementUrl();
                _uiManager.ShowPageAsync<ITrainingServiceAgreementViewModel>(new TrainingServiceAgreementViewModel(url));
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Show service agreement error:{e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void OnOrderFormPaySuccessed(object sender, OrderFormPaySuccessedArgs e)
        {
            // Both commodity kind and id must match, so a success for another order, or for a
            // course with the same id, is ignored.
            if (e.Commodity == _commodity && e.CommodityId == _commodityId)
            {
                // Hint and close go through the main dispatcher so they run on the UI thread.
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    _uiManager.ShowHintMessage("PaySuccess");
                    OnClosedRequest();
                });
            }
        }

        #endregion CTORs

        protected override void DoDispose()
        {
            _trainingManager.OrderFormPaySuccessed -= OnOrderFormPaySuccessed;
        }

        protected override void OnClosedRequest()
        {
            // Dispose runs first so the pay-success handler is removed before the base class
            // closes the page, and a repeated success event cannot close it again.
            Dispose();
            base.OnClosedRequest();
        }
    }
}
