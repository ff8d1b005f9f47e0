/*
 * Backs the modal dialog for buying a course. The constructor copies the course's price, text,
 * poster and teacher details into bindable properties and subscribes to the training manager's
 * pay-success event. PayCommand asks the manager for an order form, then closes this dialog and
 * opens the payment page. When a payment for this course succeeds, the event handler shows a hint
 * and closes the dialog on the main dispatcher. Closing always disposes first, and disposing
 * removes the event subscription.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.OrderForm;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class BuyCourseViewModel : ModalPageViewModel, IBuyCourseViewModel
    {
      
        /// <summary>
        /// The commodity kind and id are the key this dialog uses both to create the order form and
        /// to recognise its own pay-success events.
        /// </summary>
        private Commodity _commodity;
        private string _commodityId;
        private CurrencyType _currencyType;
        private string _name;
        private string _information;
        private byte[] _posterBytes;
        private bool _isAgree;
        private ITrainingManager _trainingManager;
        private IUIManager _uiManager;
        private IPlatformManager _platformManager;

        /// <summary>
        /// The setter compares the arrays by reference, so assigning a new array with the same
        /// bytes still raises PropertyChanged.
        /// </summary>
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
        /// <summary>
        /// These values are set once in the constructor and never change, so they raise no change
        /// notifications.
        /// </summary>
        public string TeacherName { get;}
        public byte[] TeacherAvatar { get;}
        public string TeacherIntroduction { get;}
        public DateTime StartTime { get;  }
        public int Duration { get;}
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
        /// The properties with setters are assigned through those setters here, so each raises
        /// PropertyChanged once during construction.
        /// </summary>
        public BuyCourseViewModel(LocalCourse course, byte[] posterBytes) {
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
            // The teacher's nickname is shown if it has text; otherwise the full name is used, so
            // a null or empty nickname both fall back.
            TeacherName = string.IsNullOrEmpty(course.Teacher.NickName) ? course.Teacher.Name : course.Teacher.NickName;
            TeacherIntroduction = course.Teacher.Introduction;
            // A null or zero-length avatar is replaced with the default user avatar, so
            // TeacherAvatar is never left empty from this path.
            if (course.Teacher.SmallAvatar != null && course.Teacher.SmallAvatar.Length != 0)
            {
                TeacherAvatar = course.Teacher.SmallAvatar;
            }
            else
            {
                TeacherAvatar = LoadImageHelper.LoadDefaultUserAvatar();
            }
            StartTime = course.StarTime;
            Duration = course.Duration;

            PayCommand = new ButtonCommand(ToPay);
            ServiceAgreementCommand = new ButtonCommand(ShowServiceAgreement);
            // The subscription lives until DoDispose removes it, which happens whenever the dialog
            // closes through OnClosedRequest.
            _trainingManager.OrderFormPaySuccessed += OnPaySuccessed;
        }
      

        /// <summary>
        /// IsBusy stays true for the whole order-form request and is cleared in finally, whether
        /// the request succeeds, returns null or throws. Exceptions are only logged, so the user
        /// sees no hint in that case.
        /// </summary>
        protected async void ToPay(object obj)
        {
            this.IsBusy = true;
            try
            {
                OrderFormInfo orderFormInfo = await _trainingManager.CreateOrderForm(_commodity, _commodityId, TranslateHelper.Translate("FeeCourseTitle"));
                if (orderFormInfo != null)
                {
                    // If the dialog was hidden while the request was pending, the order is created
                    // but no payment page opens. Otherwise this dialog closes, and is disposed,
                    // before the payment page is shown.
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
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Enter course error:{0}", ex));
            }
            finally
            {
                this.IsBusy = false;
            }
        }
        /// <summary>
        /// The event may be raised for any purchase, so only a course payment whose id matches this
        /// dialog's course is handled. The hint and close go through the main dispatcher because
        /// the event may arrive off the UI thread.
        /// </summary>
        private void OnPaySuccessed(object sender, OrderFormPaySuccessedArgs args)
        {
            if (args.Commodity == Commodity.Course && args.CommodityId == _commodityId)
            {
                _platformManager.MainDispatcher.Invoke(() => {
                    _uiManager.ShowHintMessage("PaySuccess");
                    this.OnClosedRequest();
                });
            }
        }
        /// <summary>
        /// The agreement URL is fetched each time it is shown; IsBusy covers the wait, and a failed
        /// fetch is only logged.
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
        /// <summary>
        /// Unsubscribes before the base cleanup so a later payment event cannot reach a disposed
        /// dialog.
        /// </summary>
        protected override void DoDispose()
        {
            _trainingManager.OrderFormPaySuccessed -= OnPaySuccessed;
            base.DoDispose();
        }
        /// <summary>
        /// Disposing before the base close means every close path, including a successful payment,
        /// also drops the event subscription.
        /// </summary>
        protected override void OnClosedRequest()
        {
            Dispose();
            base.OnClosedRequest();
        }
    }
}
