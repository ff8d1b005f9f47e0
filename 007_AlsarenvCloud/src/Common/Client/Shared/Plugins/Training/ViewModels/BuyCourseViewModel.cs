/*
 * Shows a purchase page for one fee course and starts its payment. The constructor copies a
 * snapshot of course, teacher and price data into its own properties, so later changes to the
 * LocalCourse are not reflected, and subscribes to the training manager's OrderFormPaySuccessed
 * event. PayCommand creates an order form and, when the page is still visible, swaps this modal
 * for the payment page; a pay-success event for the same course closes the page instead.
 * OnClosedRequest disposes first, which detaches the event handler.
 */
using System;
using Xamarin.Forms;
using Alsaren.IUS.Common.Client.Resources;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Client.Plugins.Signin;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Client.Utilities;
using Alsaren.IUS.Common.Client.Controls;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.OrderForm;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public class BuyCourseViewModel : ModalPageViewModel, IBuyCourseViewModel
    {
        /// <summary>
        /// Together with _commodityId this identifies the order target; the pay-success handler
        /// matches on the course commodity and this id.
        /// </summary>
        private Commodity _commodity;
        private string _commodityId;
        private CurrencyType _currencyType;
        private string _name;
        private string _information;
        private ITrainingManager _trainingManager;
        private IUIManager _uiManager;
        private IPlatformManager _platformManager;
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
        /// Get-only values fixed at construction; they never raise change notifications.
        /// </summary>
        public string TeacherName { get; }
        public byte[] TeacherAvatar { get; }
        public string TeacherIntroduction { get; }
        public DateTime StartTime { get; }
        public int Duration { get; }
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

        public BuyCourseViewModel(LocalCourse course, byte[] posterBytes)
        {
            _trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _commodity = Commodity.Course;
            _commodityId = course.Id;
            _currencyType = course.CurrencyType;
            CurrencySymbol = _currencyType.GetCurrencySymbol();
            Price = course.Price;
            Name = course.Name;
            Information = course.Information;
            PosterBytes = posterBytes;
            // Falls back to Teacher.Name when NickName is null or empty.
            TeacherName = string.IsNullOrEmpty(course.Teacher.NickName) ? course.Teacher.Name : course.Teacher.NickName;
            TeacherIntroduction = course.Teacher.Introduction;
            // A null or zero-length avatar array is replaced by the default user avatar.
            TeacherAvatar = course.Teacher.SmallAvatar != null && course.Teacher.SmallAvatar.Length > 0
                ? course.Teacher.SmallAvatar
                : LoadImageHelper.LoadDefaultUserAvatar();
            StartTime = course.StarTime;
            Duration = course.Duration;
            PayCommand = new ButtonCommand(ToPay, "");
            ServiceAgreementCommand = new ButtonCommand(ShowServiceAgreement, "");

            // DoDispose removes this handler, and OnClosedRequest disposes before closing.
            _trainingManager.OrderFormPaySuccessed += OnPaySuccessed;
        }

        protected async void ToPay(object obj)
        {
            IsBusy = true;
            try
            {
                // A translated title string goes into the order form; a null result is treated as
                // failure and shown as the CreateOrderFail hint.
                var currentCourse = await _trainingManager.CreateOrderForm(_commodity, _commodityId, TranslateHelper.Translate("FeeCourseTitle"));
                if (currentCourse != null)
                {
                    // If the page was closed while the order was being created, the order result
                    // is dropped and no payment page opens.
                    if (IsVisible)
                    {
                        // This modal is closed, and so disposed, before the payment page is shown,
                        // so its pay-success handler is detached first.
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
                Logger.WriteLineError($"Enter course error:{e}");
            }
            finally
            {
                // Reset in finally so the busy state clears on success, on a null order and on an
                // exception.
                IsBusy = false;
            }
        }

        private void OnPaySuccessed(object sender, OrderFormPaySuccessedArgs args)
        {
            // The event covers any order; only one for a Course commodity with this course id
            // closes the page.
            if (args.Commodity == Commodity.Course && args.CommodityId == _commodityId)
            {
                // Hint and close go through the main dispatcher because this handler is not
                // assumed to run on the UI thread.
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    _uiManager.ShowHintMessage("PaySuccess");
                    OnClosedRequest();
                });
            }
        }

        /// <summary>
        /// Exceptions are only logged and IsBusy is always reset.
        /// </summary>
        protected async void ShowServiceAgreement(object obj)
        {
            IsBusy = true;
            try
            {
                // The URL returned by the training manager is handed unchanged to the agreement
                // page.
                var trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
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

        #endregion CTORs

        protected override void DoDispose()
        {
            _trainingManager.OrderFormPaySuccessed -= OnPaySuccessed;
            base.DoDispose();
        }

        protected override void OnClosedRequest()
        {
            // Dispose runs first so the pay-success handler is removed before the base class
            // closes the page, and a later success event cannot call close again.
            Dispose();
            base.OnClosedRequest();
        }
    }
}
