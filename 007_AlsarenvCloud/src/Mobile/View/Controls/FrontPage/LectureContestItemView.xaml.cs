/*
 * Sizes the card to about a third of the screen width on tablets and half on phones, then gives
 * its poster a 16:9 height.
 */
using Alsaren.vCloud.Mobile.Utilities.Converts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Border;
using Alsaren.vCloud.Mobile.Utilities;

namespace Alsaren.vCloud.Mobile.View.Controls.FrontPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LectureContestItemView : ContentView
    {
	public LectureContestItemView ()
	{

            InitializeComponent();

            if (Device.Idiom == TargetIdiom.Tablet)
            {
                WidthRequest = App.ScreenWidth / App.Density / 3 - 30;
            }
            else
            {
                WidthRequest = App.ScreenWidth / App.Density / 2 - 20;
            }

            // This depends on WidthRequest already being set above, so a width of 160 gives a
            // poster height of 90.
            Poster.HeightRequest = WidthRequest * 9 / 16;


        }

    }
}
