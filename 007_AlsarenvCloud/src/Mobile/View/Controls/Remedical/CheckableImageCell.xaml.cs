/*
 * Code-behind for a content view whose layout comes entirely from its XAML, compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
	/// <summary>
	/// 图片选择cell
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CheckableImageCell : ContentView
	{
		public CheckableImageCell()
		{
			// Builds the child elements declared in the XAML.
			InitializeComponent();
		}
	}
}
