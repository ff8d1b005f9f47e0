/*
 * Chat text-input bar that hides the on-screen keyboard before switching to hold-to-talk or
 * opening more features, and reports entry focus to listeners while closing the more-features
 * panel on a bound ChatTablePageViewModel.
 */
using System;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SendTextMessageView : Grid
    {
        public event EventHandler SwitchToHoldToTalk;
        public event EventHandler<FocusEventArgs> EntryFocused;

        public SendTextMessageView()
        {
            InitializeComponent();
        }

        private async void OnSwitchToHoldToTalk(object sender, EventArgs e)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            platformManager.KeyboardHelper.HideKeyboard();
            // The short pause gives the keyboard time to start hiding before subscribers swap the
            // input mode.
            await Task.Delay(100);
            SwitchToHoldToTalk?.Invoke(this, EventArgs.Empty);
        }

        private void OnMoreFeatureCommandClicked(object sender, EventArgs e)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            platformManager.KeyboardHelper.HideKeyboard();
        }

        private void OnChatEntryFocus(object sender, FocusEventArgs e)
        {
            EntryFocused?.Invoke(this, e);
            // Listeners are notified first; if the binding context is not a
            // ChatTablePageViewModel, the cast yields null and the panel is left unchanged.
            var viewModel = this.BindingContext as ChatTablePageViewModel;
            viewModel?.HideChatMoreFeatureViewModel();
        }
    }
}
