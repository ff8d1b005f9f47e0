/*
 * Defines a page derived from PrimaryContentPage whose layout comes from compiled XAML.
 */
namespace Alsaren.vCloud.Mobile.View.Pages.Chat {
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.CompilerServices;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	
	
	[global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class ShareExamRecordToFriendsPage : Alsaren.vCloud.Mobile.View.Pages.PrimaryContentPage {

		public ShareExamRecordToFriendsPage() {
			// Builds the XAML-declared content; named elements stay null until this call runs.
			this.InitializeComponent();
		}
	}
}
