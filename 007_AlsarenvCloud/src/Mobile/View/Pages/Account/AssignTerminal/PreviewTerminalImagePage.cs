/*
 * Defines a PrimaryContentPage subclass with compiled XAML, muting missing-XML-doc warning 1591
 * for its public members.
 */
#pragma warning disable 1591

namespace Alsaren.vCloud.Mobile.View.Pages.Account.AssignTerminal {
	[global::Xamarin.Forms.Xaml.XamlCompilationAttribute (global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class PreviewTerminalImagePage : global::Alsaren.vCloud.Mobile.View.Pages.PrimaryContentPage {
		public PreviewTerminalImagePage ()
		{
			// Builds the XAML-declared layout during construction.
			InitializeComponent ();
		}
	}
}

#pragma warning restore 1591
