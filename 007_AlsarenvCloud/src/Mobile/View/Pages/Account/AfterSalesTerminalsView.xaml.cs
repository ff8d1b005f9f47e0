/*
 * Xamarin.Forms page that sets the soft keyboard to resize the layout while it is shown and sets
 * it back to no adjustment when it goes away, through the platform manager fetched once at
 * construction.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AfterSalesTerminalsView : PrimaryContentPage
    {
        #region Fields

        private readonly IPlatformManager _platformManager;

        #endregion Fields

        #region Constructors

        public AfterSalesTerminalsView()
        {
            InitializeComponent();

            // Both lifecycle overrides use this manager, so it must be resolved here before the
            // page can appear.
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        #endregion Constructors

        #region Methods

        protected override void OnAppearing()
        {
            _platformManager.KeyboardHelper.SetInputMode(SoftInputMode.SoftInputAdjustResize);

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // Sets the input mode to no adjustment when the page leaves, reversing the resize mode
            // set in OnAppearing.
            _platformManager.KeyboardHelper.SetInputMode(SoftInputMode.SoftInputAdjustNothing);

            base.OnDisappearing();
        }

        #endregion Methods
    }
}
