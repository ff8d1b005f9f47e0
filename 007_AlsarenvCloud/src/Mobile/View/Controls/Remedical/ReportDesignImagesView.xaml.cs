/*
 * A Xamarin.Forms view that holds a bindable collection of exam images and passes image updates to
 * a child control, ImagesStack, which is declared in its XAML.
 */
using System.Collections.ObjectModel;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ReportDesignImagesView : ContentView
	{
		/// <summary>
		/// OneWay binding, so the source sets Items and the view never writes back.
		/// </summary>
		public static readonly BindableProperty ItemsProperty = BindableProperty.Create("Items",
			typeof(ObservableCollection<ExamImageViewModel>), typeof(ReportDesignImagesView),
			new ObservableCollection<ExamImageViewModel>(), BindingMode.OneWay);

		public ObservableCollection<ExamImageViewModel> Items
		{
			get => (ObservableCollection<ExamImageViewModel>) GetValue(ItemsProperty);
			set => SetValue(ItemsProperty, value);
		}

		public ReportDesignImagesView()
		{
			InitializeComponent();
		}

		public void UpdateImages(System.Collections.Generic.IEnumerable<ExamImageViewModel> items)
		{
			// Updates go straight to ImagesStack and leave Items as it is.
			ImagesStack.UpdateImages(items);
		}
	}
}
