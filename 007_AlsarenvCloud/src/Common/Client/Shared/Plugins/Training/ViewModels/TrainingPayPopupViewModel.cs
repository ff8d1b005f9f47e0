/*
 * Backs a popup page that shows a payment URL for one order and waits for the result. It keeps the
 * URL, a referer and a callback regex for the page to use, and subscribes to OrderFormPaySuccessed
 * so that a matching success shows a hint and closes the popup. RefreshCommand asks the training
 * manager for the pay result and warns when the order is not yet paid.
 */
using System;
using System.Text.RegularExpressions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;
using Xamarin.Forms;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class TrainingPayPopupViewModel : ModalPageViewModel, ITrainingPayPopupViewModel, IDisposable
    {
        private ITrainingManager _trainingManager;
        private IUIManager _uiManager;
        private IPlatformManager _platformManager;
        private Commodity _commodity;
        private string _commodityId;
        private string _url;
        private string _id;

        public ButtonCommand RefreshCommand { get; set; }

        public string Url
        {
            get { return _url; }
            set
            {
                if (_url != value)
                {
                    _url = value;
                    OnPropertyChanged(() => Url);
                }
            }

        }

        public string Referer { get; }

        /// <summary>
        /// Built from callbackRegexStr in the constructor; a null or invalid pattern makes the
        /// Regex constructor throw before the event subscription happens.
        /// </summary>
        public Regex CallbackRegex { get; }

        public TrainingPayPopupViewModel(string id, Commodity commodity, string commodityId, string url, string referer, string callbackRegexStr)
        {
            Url = url;
            _id = id;
            _commodity = commodity;
            _commodityId = commodityId;
            Referer = referer;
            CallbackRegex = new Regex(callbackRegexStr);

            _trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            _trainingManager.OrderFormPaySuccessed += OnOrderFormPaySuccessed;

            RefreshCommand = new ButtonCommand(OnRefreshCommand, "");
        }

        protected override void DoDispose()
        {
            // Detaches the handler added in the constructor; OnClosedRequest calls Dispose before
            // closing.
            _trainingManager.OrderFormPaySuccessed -= OnOrderFormPaySuccessed;
        }

        private void OnOrderFormPaySuccessed(object sender, OrderFormPaySuccessedArgs e)
        {
            // Only a success for this commodity kind and id closes the popup, and the dispatcher
            // call keeps the hint and the close on the UI thread.
            if (e.Commodity == _commodity && e.CommodityId == _commodityId)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    _uiManager.ShowHintMessage("PaySuccess");
                    OnClosedRequest();
                });
            }
        }
        private async void OnRefreshCommand(object o)
        {
            var payResult = await _trainingManager.RefreshPayResult(_commodity, _commodityId);
            // A null result or any state other than Paid shows OrderNotPaid; a Paid result shows
            // nothing here, and the popup closes only through the pay-success handler.
            if (payResult?.PaymentState != PaymentState.Paid)
            {
                _uiManager.ShowHintMessage("OrderNotPaid");
            }
        }

        protected override void OnClosedRequest()
        {
            Dispose();
            base.OnClosedRequest();
        }
    }
}
