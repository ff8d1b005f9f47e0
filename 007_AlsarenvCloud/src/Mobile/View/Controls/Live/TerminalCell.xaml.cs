/*
 * Xamarin.Forms content view whose layout is defined in XAML and compiled at build time.
 */
using System.Diagnostics.CodeAnalysis;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alsaren.vCloud.Mobile.Utilities.Converts;

namespace Alsaren.vCloud.Mobile.View.Controls.Live
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class TerminalCell : ContentView
    {
        public TerminalCell()
        {
            // Builds the XAML-defined children; named elements stay unset until this call.
            this.InitializeComponent();
        }
    }
}
