/*
 * Switches a password recovery page between phone and email input and keeps the bound view model
 * in step with that choice. The view model is captured when the binding context changes, and the
 * label click handler depends on it being set. The soft keyboard resizes the layout while the page
 * is shown and pans once it leaves.
 */
using System;
using System.Linq;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels.RecoverPassword;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.RecoverPassword
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecoverPasswordPage : PrimaryContentPage
    {
        private readonly IPlatformManager _platformManager;
        private RecoverPasswordPageViewModel _registerViewModel;

        public RecoverPasswordPage()
        {
            InitializeComponent();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The as cast leaves the field null when the context is not a
            // RecoverPasswordPageViewModel.
            _registerViewModel = this.BindingContext as RecoverPasswordPageViewModel;
        }

        private void OnLabelClick(object sender, EventArgs e)
        {
            // Phone entry visibility is the toggle state: visible switches to email (tab item 1,
            // category 1), hidden returns to phone (item 0, category 0).
            if (PhoneEntry.IsVisible)
            {
                PhoneEntry.IsVisible = false;
                EmailEntry.IsVisible = true;

                // Indexing the tab items at 1 requires the collection to hold at least two items.
                RegisterGrid.BindingContext = _registerViewModel.RecoverPasswordTabItems.ToList()[1];
                _registerViewModel.SelectedRegistCategory = 1;
            }
            else
            {
                PhoneEntry.IsVisible = true;
                EmailEntry.IsVisible = false;

                RegisterGrid.BindingContext = _registerViewModel.RecoverPasswordTabItems.ToList()[0];
                _registerViewModel.SelectedRegistCategory = 0;
            }
        }

        protected override void OnAppearing()
        {
            _platformManager.KeyboardHelper.SetInputMode(SoftInputMode.AdjustResize);
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            _platformManager.KeyboardHelper.SetInputMode(SoftInputMode.AdjustPan);
            base.OnDisappearing();
        }
    }
}
