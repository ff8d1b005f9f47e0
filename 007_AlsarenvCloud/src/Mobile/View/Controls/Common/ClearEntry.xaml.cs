/*
 * Gives the entry named TextEntry a clear action: OnTextClearClick sets its text to an empty
 * string.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClearEntry : ContentView
    {
        public ClearEntry()
        {
            InitializeComponent();
        }

        private void OnTextClearClick(object sender, EventArgs e)
        {
            TextEntry.Text = string.Empty;
        }
    }
}
