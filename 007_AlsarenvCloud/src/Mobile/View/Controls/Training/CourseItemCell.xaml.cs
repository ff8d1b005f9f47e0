/*
 * Code-behind for a TabbedView-derived cell whose layout comes from its XAML, compiled at build
 * time.
 */
using SkiaSharp.Views.Forms;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Training
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CourseItemCell : TabbedView
	{
		public CourseItemCell ()
		{
			// Builds the controls declared in the XAML, so it must run before they are used.
			InitializeComponent ();
		}
	}
}
