/*
 * Switches a chat input area between a text-entry panel and a talk panel by making exactly one of
 * them visible. Focus events from its entry are forwarded to subscribers of EntryFocused.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SendMessageView : Grid
    {
        public event EventHandler<FocusEventArgs> EntryFocused;
        public SendMessageView()
        {
            InitializeComponent();
        }

        private void OnSwitchToSendTextMessage(object sender, EventArgs e)
        {
            SendTextMsgView.IsVisible = true;
            TalkView.IsVisible = false;
        }

        private void OnSwitchToTalk(object sender, EventArgs e)
        {
            SendTextMsgView.IsVisible = false;
            TalkView.IsVisible = true;
        }

        protected override void OnBindingContextChanged()
        {
            // Every new binding context starts in text mode, so the talk panel from the previous
            // context is not left showing.
            OnSwitchToSendTextMessage(null, null);
            base.OnBindingContextChanged();
        }

        private void OnEntryFocused(object sender, FocusEventArgs e)
        {
            // Re-raised with this control as sender, so listeners see the control rather than the
            // inner entry.
            EntryFocused?.Invoke(this, e);
        }
    }
}
