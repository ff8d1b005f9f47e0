/*
 * Code-behind for a TabbedView subclass whose content is defined in its compiled XAML file.
 */
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Training
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyCourseItemCell : TabbedView
	{
		public MyCourseItemCell()
		{
			// Builds the elements declared in the XAML, so named elements are unset before this
			// call.
			InitializeComponent();
		}
	}
}
