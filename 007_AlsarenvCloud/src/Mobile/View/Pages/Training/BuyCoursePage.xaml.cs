/*
 * Compiled XAML page whose back button first clears IsVisible on a bound BuyCourseViewModel, then
 * falls through to the default back handling.
 */
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;

using Xamarin.Forms.Xaml;
namespace Alsaren.vCloud.Mobile.View.Pages.Training;

/// <summary>
/// 购买课程界面
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class BuyCoursePage : PrimaryContentPage
{
    public BuyCoursePage()
    {
        InitializeComponent();
    }

    protected override bool OnBackButtonPressed()
    {
        // A null or differently typed binding context skips the hide.
        if (BindingContext is BuyCourseViewModel viewModel)
        {
            viewModel.IsVisible = false;
        }

        return base.OnBackButtonPressed();
    }
}
