/*
 * Grid view loaded from compiled XAML that relays a click as the SwitchToSendText event.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HoldToTalkView : Grid
    {
        public HoldToTalkView()
        {
            InitializeComponent();
        }

        public event EventHandler SwitchToSendText;

        private void OnSwitchToSendTextClicked(object sender, EventArgs e)
        {
            // Does nothing without subscribers; reports this view, not the clicked control, as
            // sender.
            this.SwitchToSendText?.Invoke(this, EventArgs.Empty);
        }
    }
}
