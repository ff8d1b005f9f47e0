/*
 * Draws a black grid with one centred RotateView on top, whose text, size and spinning follow
 * LoadingText, RotateWidth and IsLoading. The RotateView's visibility comes from IsActivite
 * through BoolInvertConverter, so the indicator and its text are shown or hidden together.
 */
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    /// <summary>
    /// The frame of a live picture: black while no picture comes, with LoadingText and a busy
    /// indicator until the live is active (IsActivite).
    /// </summary>
    public class LivePlayerView : Grid
    {
        /// <summary>
        /// Binds two-way by default, so a change made on this control flows back to a bound source
        /// without a mode being given.
        /// </summary>
        public static readonly BindableProperty IsActiviteProperty = BindableProperty.Create(nameof(IsActivite), typeof(bool), typeof(LivePlayerView), false, BindingMode.TwoWay);
        /// <summary>
        /// Defaults to true, so the indicator spins from the start until IsLoading is cleared.
        /// </summary>
        public static readonly BindableProperty IsLoadingProperty = BindableProperty.Create(nameof(IsLoading), typeof(bool), typeof(LivePlayerView), true);
        public static readonly BindableProperty LoadingTextProperty = BindableProperty.Create(nameof(LoadingText), typeof(string), typeof(LivePlayerView), string.Empty);
        public static readonly BindableProperty HideErrorTextProperty = BindableProperty.Create(nameof(HideErrorText), typeof(bool), typeof(LivePlayerView), false);
        public static readonly BindableProperty IsSwitchVisibleProperty = BindableProperty.Create(nameof(IsSwitchVisible), typeof(bool), typeof(LivePlayerView), true);
        /// <summary>
        /// The 40-unit default matches RotateView's own default and is passed on as the indicator's
        /// width and height.
        /// </summary>
        public static readonly BindableProperty RotateWidthProperty = BindableProperty.Create(nameof(RotateWidth), typeof(double), typeof(LivePlayerView), 40d);

        public bool IsActivite { get => (bool)GetValue(IsActiviteProperty); set => SetValue(IsActiviteProperty, value); }
        public bool IsLoading { get => (bool)GetValue(IsLoadingProperty); set => SetValue(IsLoadingProperty, value); }
        public string LoadingText { get => (string)GetValue(LoadingTextProperty); set => SetValue(LoadingTextProperty, value); }
        public bool HideErrorText { get => (bool)GetValue(HideErrorTextProperty); set => SetValue(HideErrorTextProperty, value); }
        public bool IsSwitchVisible { get => (bool)GetValue(IsSwitchVisibleProperty); set => SetValue(IsSwitchVisibleProperty, value); }
        public double RotateWidth { get => (double)GetValue(RotateWidthProperty); set => SetValue(RotateWidthProperty, value); }

        public LivePlayerView()
        {
            BackgroundColor = Color.Black;
            // The text is white so that LoadingText shows against the black background.
            var busy = new RotateView { TextColor = Color.White };
            busy.SetBinding(RotateView.TextProperty, new Binding(nameof(LoadingText), source: this));
            busy.SetBinding(RotateView.RotateWidthProperty, new Binding(nameof(RotateWidth), source: this));
            busy.SetBinding(RotateView.IsRunningProperty, new Binding(nameof(IsLoading), source: this));
            // A new converter instance is created for each view. The binding source is this
            // control, not its BindingContext.
            busy.SetBinding(IsVisibleProperty, new Binding(nameof(IsActivite), source: this, converter: new Utilities.Converts.BoolInvertConverter()));
            Children.Add(busy);
        }
    }
}
