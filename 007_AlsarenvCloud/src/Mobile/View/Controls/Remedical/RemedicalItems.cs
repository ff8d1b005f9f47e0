/*
 * Holds small views for a report preview and its rating. ReportPatientSummaryView and
 * PreviewImageCell bind by path to their BindingContext (Summary; PreviewImageBytes, OpenCommand,
 * IsSelected), while StarsView is driven only by its own Score. The cell's picture bytes pass
 * through a converter to become an ImageSource, and its switch writes the selection back to the
 * item two-way.
 */
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Mobile.Utilities.Converts;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    /// <summary>
    /// The summary part of a previewed report: a title and the report's Summary.
    /// </summary>
    public class ReportPatientSummaryView : ContentView
    {
        public ReportPatientSummaryView()
        {
            var summary = new Label { FontSize = 11, TextColor = Color.FromHex("#9B9B9B"), LineBreakMode = LineBreakMode.WordWrap };
            summary.SetBinding(Label.TextProperty, "Summary");
            Content = new StackLayout
            {
                Spacing = 10,
                Margin = new Thickness(10, 10, 10, 0),
                Children = { new Label { Text = TranslateHelper.Translate("Summary"), FontSize = 15, TextColor = Color.FromHex("#323232"), Margin = new Thickness(0, 10, 0, 0) }, summary }
            };
        }
    }

    /// <summary>
    /// One exam picture of a report preview (ExamDataViewModel): the picture, with a check mark
    /// for IsSelected when IsCheckBoxVisible; a tap on the picture runs OpenCommand.
    /// </summary>
    public class PreviewImageCell : Grid
    {
        private readonly Switch _check;

        /// <summary>
        /// Visibility lives on the switch itself rather than in a bindable property, so it can be
        /// set in code but not bound.
        /// </summary>
        public bool IsCheckBoxVisible { get => _check.IsVisible; set => _check.IsVisible = value; }

        public PreviewImageCell()
        {
            Padding = 2;
            var image = new Image { Aspect = Aspect.AspectFill, HeightRequest = 120 };
            // The converter turns the raw picture bytes into an ImageSource each time
            // PreviewImageBytes changes.
            image.SetBinding(Image.SourceProperty, new Binding("PreviewImageBytes", converter: new BytesToImageSourceConvertExtension()));
            var tap = new TapGestureRecognizer();
            // The command is bound on the picture's own gesture, so only taps on the picture open
            // it, not taps on the switch.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, "OpenCommand");
            image.GestureRecognizers.Add(tap);
            _check = new Switch { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start, IsVisible = false };
            // TwoWay: toggling the switch sets IsSelected on the item, and changes to IsSelected
            // move the switch.
            _check.SetBinding(Switch.IsToggledProperty, "IsSelected", BindingMode.TwoWay);
            Children.Add(image);
            Children.Add(_check);
        }
    }
}

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical.Measure
{
    /// <summary>
    /// Five stars for a score of 0 to 5; tapping star n sets Score to n.
    /// </summary>
    public class StarsView : StackLayout
    {
        /// <summary>
        /// Binds two-way by default, so a tap that sets Score also updates the bound source; each
        /// change redraws the stars.
        /// </summary>
        public static readonly BindableProperty ScoreProperty = BindableProperty.Create(nameof(Score), typeof(int), typeof(StarsView), 0, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((StarsView)b).UpdateStars());

        public int Score { get => (int)GetValue(ScoreProperty); set => SetValue(ScoreProperty, value); }

        public StarsView()
        {
            Orientation = StackOrientation.Horizontal;
            HorizontalOptions = LayoutOptions.Center;
            for (var i = 1; i <= 5; i++)
            {
                var star = new Label { FontSize = 28, TextColor = Color.Orange };
                // A for-loop variable is shared across iterations, so without this copy every
                // star's handler would set Score to 6.
                var value = i;
                var tap = new TapGestureRecognizer();
                tap.Tapped += (s, e) => Score = value;
                star.GestureRecognizers.Add(tap);
                Children.Add(star);
            }
            UpdateStars();
        }

        private void UpdateStars()
        {
            for (var i = 0; i < Children.Count; i++)
                ((Label)Children[i]).Text = i < Score ? "★" : "☆";
        }
    }
}
