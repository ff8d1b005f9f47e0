/*
 * Sizes a XAML-defined cell so that three fit across a tablet screen and two across other devices,
 * with the width fixed once at construction.
 */
using System.Windows.Input;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels;
using Alsaren.vCloud.Mobile.Utilities;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Live
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TerminalColumnCell : ContentView
    {
        private TerminalViewModel _terminalViewModel;
        public TerminalColumnCell()
        {
            InitializeComponent();

            // Example for a non-tablet: App.ScreenWidth 1080 over App.Density 3 gives 360, halved
            // to 180, minus 20 gives 160.
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                WidthRequest = (App.ScreenWidth / App.Density) / 3 - 30;
            }
            else
            {
                WidthRequest = (App.ScreenWidth / App.Density) / 2 - 20;
            }
        }
    }
}
