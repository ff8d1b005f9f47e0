/*
 * Text-only chat input that, while bound to a CourseMemberChatViewModel, listens to its
 * MessageSendEvent and puts focus back into ChatEntry when a send reports Error. _viewModel holds
 * the subscribed model so the handler can be removed when the binding context changes.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SendOnlyTextMessageView : Grid
    {
        private BasePageViewModel _viewModel;

        public event EventHandler<FocusEventArgs> EntryFocused;
        public SendOnlyTextMessageView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (_viewModel != null && _viewModel is CourseMemberChatViewModel courseMemberChatViewModel)
            {
                // Detach from the previous model first, otherwise it would keep calling
                // OnMessageSend and keep this view reachable.
                courseMemberChatViewModel.MessageSendEvent -= OnMessageSend;
            }

            if (BindingContext is CourseMemberChatViewModel viewModel)
            {
                _viewModel = viewModel;
                viewModel.MessageSendEvent += OnMessageSend;
            }
            else
            {
                // Cleared for any other context so the next change does not unsubscribe from a
                // stale model.
                _viewModel = null;
            }
        }

        private void OnMessageSend(object sender, SendMessageState e)
        {
            if (e == SendMessageState.Error)
            {
                // Only the Error state returns focus to the entry; other states leave focus as it
                // is.
                ChatEntry.Focus();
            }
        }

        private void OnEntryFocused(object sender, FocusEventArgs e)
        {
            EntryFocused?.Invoke(this, e);
        }
    }
}
