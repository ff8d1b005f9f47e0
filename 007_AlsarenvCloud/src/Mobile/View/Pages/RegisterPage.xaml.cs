/*
 * Sets the platform keyboard to resize mode while this registration page is shown and back to
 * default when it leaves, and forwards the XAML switch event to the bound view model's
 * SwitchCommand.
 */
using System;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Common.ViewModels.RegisterAccount;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterPage : PrimaryContentPage
    {
        private readonly IPlatformManager _platformManager;

        public RegisterPage()
        {
            InitializeComponent();
            // Resolved once from the AppManager singleton; both lifecycle overrides rely on it
            // being set.
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        protected override void OnAppearing()
        {
            _platformManager.KeyboardHelper.SetInputMode(SoftInputMode.Resize);
            base.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            // Restores the mode chosen on appearing, so other pages keep default keyboard
            // behaviour.
            _platformManager.KeyboardHelper.SetInputMode(SoftInputMode.Default);
            base.OnDisappearing();
        }

        private void OnSwitch(object sender, EventArgs e)
        {
            // Any other binding context gives null here, and the event is then ignored.
            var model = BindingContext as RegisterAccountPageViewModel;
            model?.SwitchCommand.Execute(null);
        }
    }
}
